using System;
using System.Text;
using System.Reflection;
using System.Windows;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Class used to keep track of the history of Process Capability Values
    /// and generate process capability data for the QCChart2D SPC control charts.
    /// </summary>
    public class SPCProcessCapabilityRecord : ChartObj
    {

        #region Fields
        /*
         * Calculation types used to calculate overall process performance.
         * Normalized definitions of process capability statistics are:
         * Cp = (usl-lsl)/6sigma
         * Cpl = (mu-lsl)/3sigma
         * Cpu = (usl-mu)/3sigma
         * Cpk = min(cpu,cpl)
         * Cpm = (usl-lsl)/(6tau) where
         * tau = sqrt((1+((mu-(usl+lsl)/2)/sigma)^2))
         */
        public const Int32 SPC_CUSTOM_PC_CALC = 0;
        public const Int32 SPC_CP_CALC = 1;
        public const Int32 SPC_CPL_CALC = 2;
        public const Int32 SPC_CPU_CALC = 3;
        public const Int32 SPC_CPK_CALC = 4;
        public const Int32 SPC_CPM_CALC = 5;
        public const Int32 SPC_PP_CALC = 6;
        public const Int32 SPC_PPL_CALC = 7;
        public const Int32 SPC_PPU_CALC = 8;
        public const Int32 SPC_PPK_CALC = 9;
        /*
         * These variables contain overall average and process capability
         * parameters to be plotted.
         */
        internal string valueDescription = "";
        internal Int32 calculationType = SPC_CPK_CALC;
        /// <summary>
        /// Only uSLValue is initialized to 1.0 here; lSLValue starts at the default 0.0.
        /// </summary>
        internal Double lSLValue, uSLValue = 1.0;
        /// <summary>
        /// Number of samples to use for calculating items.
        /// </summary>
        internal Int32 sampleSize = 1;
        /// <summary>
        /// The next item to be plotted.
        /// </summary>
        internal Double currentValue;
        /// <summary>
        /// Storage for process capability history.
        /// </summary>
        internal DoubleArray currentValues = new DoubleArray();
        
        /// <summary>
        /// Used to indicate whether the delete and edit functions are available
        /// for the samples in the tracker.
        /// </summary>
        internal BoolArray validValueFlags = new BoolArray();

        /// <summary>
        /// Control chart data the process capability values are calculated from.
        /// </summary>
        protected SPCControlChartData spcDataVar;

        /// <summary>
        /// Calculated value record that supplies the process mean.
        /// </summary>
        protected SPCCalculatedValueRecord calculatedValueMeanSrc;

        /// <summary>
        /// Calculated value record that supplies the range used to estimate sigma.
        /// </summary>
        protected SPCCalculatedValueRecord calculatedValueSigmaSrc;

        /// <summary>
        /// Pointer back to the calcualted value for this object. Need
        /// to that calculated array so the chart will scale depending on the
        /// data contained in it.
        /// </summary>

        internal SPCCalculatedValueRecord calculatedValueWrapper;
        /// <summary>
        /// Default labels for the given calculation type. Used when no
        /// labels are provided by the user.
        /// </summary>
        internal static String [] defaultProcessCapabilityStrings =
            new String[]{"","Cp","Cpl","Cpu","Cpk","Cpm","Pp","Pl","Pu","Ppk"};

        #endregion
        #region Methods

        /// <summary>
        /// Overwrites entries of the shared static label array with localized strings, so every
        /// instance construction rewrites the same array that DefaultProcessCapabilityStrings hands
        /// out. Index 0 (custom) is left as the empty label.
        /// </summary>
        private void InitDefaults()
        {
            defaultProcessCapabilityStrings[SPC_CP_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultCp);
            defaultProcessCapabilityStrings[SPC_CPL_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultCpl);
            defaultProcessCapabilityStrings[SPC_CPU_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultCpu);
            defaultProcessCapabilityStrings[SPC_CPK_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultCpk);
            defaultProcessCapabilityStrings[SPC_CPM_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultCpm);
            defaultProcessCapabilityStrings[SPC_PP_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultPp);
            defaultProcessCapabilityStrings[SPC_PPL_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultPl);
            defaultProcessCapabilityStrings[SPC_PPU_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultPu);
            defaultProcessCapabilityStrings[SPC_PPK_CALC] = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultPpk);
        }
        /// <summary>
        /// This function copies the SPCProcessCapabilityRecord object.
        /// </summary>
        /// <param name="source">source object to be copied.</param>
        public void Copy(SPCProcessCapabilityRecord source)
        {
            if (source != null)
            {
                this.valueDescription = source.valueDescription;
                this.calculationType = source.calculationType;
                this.lSLValue = source.lSLValue;
                this.uSLValue = source.uSLValue;
                this.sampleSize = source.sampleSize;
                // The history and flag arrays are cloned so the copy owns its own history, while
                // the chart data and the mean and sigma sources below are shared by reference with
                // the source object.
                currentValues = (DoubleArray)source.currentValues.Clone();
                validValueFlags = (BoolArray)source.validValueFlags.Clone();
                this.currentValue = source.currentValue;
                // A null reference in the source leaves this object's existing reference unchanged
                // rather than clearing it.
                if (source.spcDataVar != null)
                {
                    spcDataVar = source.spcDataVar;
                }
                if (source.calculatedValueMeanSrc != null)
                {
                    calculatedValueMeanSrc = source.calculatedValueMeanSrc;
                }
                if (source.calculatedValueSigmaSrc != null)
                {
                    calculatedValueSigmaSrc = source.calculatedValueSigmaSrc;
                }
            }
        }
        /// <summary>
        /// Class independent copy method. Calls the Copy function.
        /// </summary>
        /// <returns>Copy of object as a generic ChartObj</returns> 
        public override Object Clone()
        {
            SPCProcessCapabilityRecord t = new SPCProcessCapabilityRecord();
            t.Copy(this);
            return (t);
        }

        /// <summary>
        /// Resets the SPCProcessCapabilityRecord Value and The CalculatedValue History to their initial conditions.
        /// </summary>
        public void Reset()
        {
            if (currentValues != null)
            {
                currentValues.Clear();
            }
            if (validValueFlags != null)
            {
                validValueFlags.Clear();
            }
            if (calculatedValueMeanSrc != null)
            {
                calculatedValueMeanSrc.Reset();
            }
            if (calculatedValueSigmaSrc != null)
            {
                calculatedValueSigmaSrc.Reset();
            }
        }
        /// <summary>
        /// Chooses the statistics that feed the mean and sigma: individuals and moving range for an
        /// xMaR chart, subgroup mean and range for every other chart type.
        /// </summary>
        private void InitializeCalculatedValues(SPCControlChartData processvar)
        {
            if (processvar.SPCChartType == SPCControlChartData.SPC_xMaR_PLOT)
            {
                calculatedValueMeanSrc = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_INDIVIDUAL_COPY_VALUE, "PC Mean");
                calculatedValueSigmaSrc = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_INDIVIDUAL_ABS_RANGE_CALC, "PC_RANGE");
            }
            else
            {
                calculatedValueMeanSrc = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_MEAN_CALC, "PC Mean");
                calculatedValueSigmaSrc = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_RANGE_CALC, "PC_RANGE");
            }
        }
        /// <summary>
        /// Parameterized constructor for SPCProcessCapabilityRecord class.
        /// </summary>
        /// <param name="processvar">SPCControlChartData chart object to be tracked.</param>
        /// <param name="lsl">lower specification limit</param>
        /// <param name="usl">upper specification limit</param>
        /// <param name="calctype">Calculation type to be tracked.</param>
        /// <param name="samplesize">Number of samples in rational subgroup used to calculate statistic.</param>
        /// <param name="description">A string to identify track item.</param>
        public SPCProcessCapabilityRecord(SPCControlChartData processvar, Double lsl,
            Double usl, Int32 calctype, Int32 samplesize, String description)
        {
            // Labels are set first; InitializeCalculatedValues needs processvar to be non-null
            // because it reads its chart type.
            InitDefaults();
            spcDataVar = processvar;
            InitializeCalculatedValues(spcDataVar);

            calculationType = calctype;
            this.uSLValue = usl;
            this.lSLValue = lsl;
            this.sampleSize = samplesize;
            valueDescription = description;
        }

        /// <summary>
        /// Default constructor for SPCProcessCapabilityRecord class.
        /// </summary>
        public SPCProcessCapabilityRecord()
        {
            // The default constructor creates no chart data or mean and sigma sources, so the
            // calculation, Set and Delete methods dereference null until Copy supplies them.
            InitDefaults();
        }


        /// <summary>
        /// Calculates process capability value for the given sample size.
        /// </summary>
        /// <param name="lsl">lower specification limit</param>
        /// <param name="usl">upper specification limit</param>
        /// <param name="samplesize">Number of samples in rational subgroup used to calculate statistic.</param>
        /// <param name="calctype">Calculation type to be tracked.</param>
        /// <returns>process capability value</returns>
        public Double CalculateProcessCapabilityValue(Double lsl, Double usl,
            Int32 calctype, Int32 samplesize)
        {
            Double retvalue = (0.0);
            Double sigma, mean;
            /*
             * Read appropriate constants from tables.
             */
            Double referencesigma = SPCControlParameters.GetSPCControlParameter(samplesize,
                SPCControlParameters.SPC_D2_CONTROL_PARAMETER);
            // Plotted statistic for individuals chart is at different index
            Int32 firstsubscript = SPCCalculatedValueRecord.SPC_MEAN_CALC;
            if (spcDataVar.spcChartType == SPCControlChartData.SPC_xMaR_PLOT)
            {
                // Individuals/moving-range charts read the range statistic from subscript 39 of
                // the sigma source instead of the Xbar subscript used for subgrouped charts; both
                // the single and the batch calculations must agree on this choice.
                firstsubscript = 39;
            }

            Double cpl, cpu;
            Int32 calcflag = calctype;
            switch (calcflag)
            {
                case SPC_CP_CALC:
                    /* 
                     * Calculate within subgroup Cp value. If sample size = 1,
                     * 5-6 means::
                     *   sigma = range/d2
                     */
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    
                    // Within-subgroup sigma is estimated as the average range divided by the d2
                    // constant for the sample size. For example, with a range of 4.652 and d2 of
                    // 2.326 (sample size 5), sigma is 2.0, and with limits 10 and 22 Cp is 12 / 12
                    // = 1.0.
                    sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
                    // If the estimated sigma is within the tolerance of zero, no division is done
                    // and the result stays 0.0, so a zero result can mean either a zero value or
                    // an unusable sigma.
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        retvalue = ((usl - lsl) / (6.0 * sigma));
                    }
                    break;

                case SPC_CPL_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                   
                    /* 
                     * Calculate within subgroup Cp value. If sample size = 1,
                     * 5-6 means::
                     *   sigma = range/d2
                     */
                    sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        retvalue = ((mean - lsl) / (3.0 * sigma));
                    }
                    break;

                case SPC_CPU_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    /* 
                     * Calculate within subgroup Cp value. If sample size = 1,
                     * 5-6 means::
                     *   sigma = range/d2
                     */
                    sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        retvalue = ((usl - mean) / (3.0 * sigma));
                    }
                    break;

                case SPC_CPK_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    /* 
                     * Calculate within subgroup Cp value. If sample size = 1,
                     * 5-6 means:
                     *   sigma = range/d2
                     */
                    sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        // Cpk is the smaller of the one-sided indices, so it reflects the
                        // specification limit closest to the mean. For example, mean 17, limits 10
                        // and 22, sigma 1 gives Cpl 7/3 and Cpu 5/3, so Cpk is 5/3.
                        cpl = ((mean - lsl) / (3.0 * sigma));
                        cpu = ((usl - mean) / (3.0 * sigma));
                        retvalue = Math.Min(cpl, cpu);
                    }
                    break;

                case SPC_CPM_CALC:
                {
                        mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                        /* 
                         * Calculate within subgroup Cp value. If sample size = 1,
                         * 5-6 means:
                         *   sigma = range/d2
                         */
                        sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
                        if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                        {
                            // Cpm divides Cp by sqrt(1 + tau^2), where tau is the offset of the
                            // mean from the midpoint of the limits in units of sigma. For example,
                            // limits 10 and 22, sigma 2 and mean 18 give Cp 1.0 and tau (18 - 16)
                            // / 2 = 1, so Cpm is 1 / sqrt(2), about 0.707.
                            Double normalizedValue = (usl - lsl) / (6.0 * sigma);
                            Double tau = (mean - (usl + lsl) / 2.0) / sigma;
                            Double retval = normalizedValue / Math.Sqrt(1.0 + tau * tau);
                            retvalue = retval;
                        }
                    }
                    break;

                case SPC_PP_CALC:
                { 
                        mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                        // The Pp family uses the total sample sigma over all data instead of the
                        // within-subgroup range estimate, which is what separates performance
                        // indices from capability indices.
                        sigma = spcDataVar.GetTotalSampleSigma();
                        if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                        {
                            retvalue = ((usl - lsl) / (6.0 * sigma));
                        }
                    }
                    break;

                case SPC_PPL_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    sigma = spcDataVar.GetTotalSampleSigma();
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        retvalue = ((mean - lsl) / (3.0 * sigma));
                    }
                    break;

                case SPC_PPU_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    sigma = spcDataVar.GetTotalSampleSigma();
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        retvalue = ((usl - mean) / (3.0 * sigma));
                    }
                    break;

                case SPC_PPK_CALC:
                    mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    sigma = spcDataVar.GetTotalSampleSigma();
                    if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
                    {
                        cpl = ((mean - lsl) / (3.0 * sigma));
                        cpu = ((usl - mean) / (3.0 * sigma));
                        retvalue = Math.Min(cpl, cpu);
                    }
                    break;

                // SPC_CUSTOM_PC_CALC and any unknown type fall through here and return 0.0.
                default:
                    break;
            }
            return (retvalue);
        }

        /// <summary>
        /// Calculates all process capability values (Cp, Cpl, Cpu, Cpk, Pp, Ppl, Ppu, and Ppk) for the given sample size.
        /// </summary>
        /// <param name="lsl">lower specification limit</param>
        /// <param name="usl">upper specification limit</param>
        /// <param name="samplesize">Number of samples in rational subgroup used to calculate statistic.</param>
        /// <returns>array of process capability values, indexed by calculation type</returns>
        public Double[] CalculateProcessCapabilityValues(Double lsl, Double usl, Int32 samplesize)
        {
            Double bigsigma, sigma, mean;
            /*
             * Read appropriate constants from tables.
             */
            Double referencesigma = SPCControlParameters.GetSPCControlParameter(samplesize,
                SPCControlParameters.SPC_D2_CONTROL_PARAMETER);
            // Plotted statistic for individuals chart is at different index
            Int32 firstsubscript = SPCCalculatedValueRecord.SPC_MEAN_CALC;
            if (spcDataVar.spcChartType == SPCControlChartData.SPC_xMaR_PLOT)
            {
                firstsubscript = 39;
            }
            // The array holds one slot per calculation type constant (0 to 9), so results are
            // indexed by SPC_CP_CALC and the rest. The SPC_CUSTOM_PC_CALC and SPC_CPM_CALC slots
            // stay 0.0.
            Double[] results = new Double[10];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = 0.0;
            }

            /* 
             * Calculate within subgroup Cp value. If sample size = 1,
             * 5-6 means:
             *   sigma = range/d2
             */
            mean = this.calculatedValueMeanSrc.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
            sigma = this.calculatedValueSigmaSrc.GetCalculatedValueStatistic(firstsubscript) / referencesigma;
            // The Cp group and the Pp group are guarded separately, so a zero within-subgroup
            // sigma leaves the Cp entries at 0.0 while the Pp entries may still be filled in.
            if (Math.Abs(sigma) > SPCControlChartData.SPC_TOLERANCE)
            {
                //Cp
                results[SPC_CP_CALC] = ((usl - lsl) / (6.0 * sigma));
                //Cpl
                results[SPC_CPL_CALC] = ((mean - lsl) / (3.0 * sigma));
                //Cpu
                results[SPC_CPU_CALC] = ((usl - mean) / (3.0 * sigma));
                //Cpk
                results[SPC_CPK_CALC] = Math.Min(results[SPC_CPL_CALC], results[SPC_CPU_CALC]);
            }
            /*
             * Calculate across subgroup Pp value using the total sample sigma.
             */
            bigsigma = spcDataVar.GetTotalSampleSigma();
            if (Math.Abs(bigsigma) > SPCControlChartData.SPC_TOLERANCE)
            {
                //Pp
                results[SPC_PP_CALC] = ((usl - lsl) / (6.0 * bigsigma));
                //Ppl
                results[SPC_PPL_CALC] = ((mean - lsl) / (3.0 * bigsigma));
                //Ppu
                results[SPC_PPU_CALC] = ((usl - mean) / (3.0 * bigsigma));
                //Ppk
                results[SPC_PPK_CALC] = Math.Min(results[SPC_PPL_CALC], results[SPC_PPU_CALC]);
            }
            return (results);
        }

        /// <summary>
        /// Calculates the process capability statistic based on the given database and
        /// the appropriate control chart parameters. Then updates the statistic along with
        /// the SPCCalculatedValueRecord objects associated with this control line. This function
        /// must be called within the SPCControlChartData::SetSPCDatabase function or some functions
        /// that call it.
        /// </summary>
        /// <param name="samples">sample (sample size doesn't have to = n) drawn from the population</param>
        /// <returns>process capability statistic</returns>
        public Double SetProcessCapabilityValue(DoubleArray samples)
        {
            /*
             * Use Mean and R for sample size > 1 and I and MR for sample
             * size = 1.
             */
            calculatedValueMeanSrc.SetCalculatedValue(samples,samples.Length);
            // Both sources have to be updated with the new samples before the statistic is
            // calculated, because the calculation reads their latest statistics.
            calculatedValueSigmaSrc.SetCalculatedValue(samples, samples.Length);
            Double statistic;
            statistic = CalculateProcessCapabilityValue(lSLValue,
                uSLValue, calculationType, sampleSize);
            currentValue = statistic;
            // Every new value is appended together with a true flag, keeping currentValues and
            // validValueFlags the same length. Delete depends on this when it removes the same
            // index from both.
            currentValues.Add(currentValue);
            validValueFlags.Add(true);
            if (this.calculatedValueWrapper != null)
            {
                // The wrapper also receives the value so that the chart scaling includes it.
                calculatedValueWrapper.SaveCalculatedValue(currentValue);
            }
            return (statistic);
        }

        /// <summary>
        /// Deletes the last set of points on plot from the database.
        /// </summary>
        /// <returns>index in the database that was used to delete the last set of points.</returns>
        public Int32 Delete() 
        {
            // With an empty history nothing is removed and 0 is returned, the same value as when
            // the only element at index 0 is deleted.
            if (currentValues.Length <= 0)
            {
                return (0);
            }
            // The last entry is removed from the mean source, the sigma source, the history and
            // the flags at one shared index, which assumes all four are the same length.
            Int32 index = currentValues.Length - 1;
            calculatedValueMeanSrc.calculatedValues.Delete(index);
            calculatedValueSigmaSrc.calculatedValues.Delete(index);
            currentValues.Delete(index);
            validValueFlags.Delete(index);
            return (index);
        }

        /// <summary>
        /// Used to determine whether the track item at the given index is valid.
        /// Valid means that the value was not obtained from out of control process.
        /// </summary>
        /// <param name="index">query index</param>
        /// <returns>true if it is valid</returns>
        public Boolean IsValueValid(Int32 index)
        {
            Boolean retvalue = (true);
            // An index outside the flag array is reported as valid instead of raising an error.
            if (index >= (0) && index < validValueFlags.Length)
            {
                retvalue = validValueFlags[index];
            }
            return (retvalue);
        }
        #endregion

        #region Properties

        /// <summary>
        /// User supplied string to identify the process capability value.
        /// </summary>
        public String ValueDescription
        {
            get
            {
                return valueDescription;
            }
            set
            {
                valueDescription = value;
            }
        }
        /// <summary>
        /// Sets and Gets the calculation type for a given tracked value
        /// </summary>
        public Int32 CalculationType
        {
            get
            {
                return (calculationType);
            }
            set
            {
                calculationType = value;
            }
        }
        /// <summary>
        /// Sets and Gets the current calculated value.
        /// </summary>
        public Double CurrentValue
        {
            get
            {
                return (currentValue);
            }
            set
            {
                currentValue = value;
                // Setting CurrentValue also appends to the history without adding a flag, so the
                // history and validValueFlags can differ in length after this setter is used.
                currentValues.Add(currentValue);
            }
        }

        /// <summary>
        /// Sets and Gets the historical values.
        /// </summary>
        public Double[] CurrentValues
        {
            get
            {
                // Returns the elements of the history array, so callers see the values rather than
                // the DoubleArray itself.
                return (currentValues.GetElements());
            }

            set
            {
                // Only positions that already exist are overwritten; extra input values are
                // ignored and the history never grows or shrinks here.
                for (Int32 i = 0; i < (Int32)(value.Length); i++)
                {
                    if (i < currentValues.Length)
                    {
                        currentValues[i] = value[i];
                    }
                }

            }
        }

        /// <summary>
        /// Gets a value indicating if the current process capability value is valid.
        /// </summary>
        public BoolArray ValidValueFlags 
        {
            get
            {
                // Returns the live flag array, so changes made by callers affect IsValueValid.
                return (validValueFlags);
            }
        }

        /// <summary>
        /// Sets and Gets the LSLvalue for a given tracked value
        /// </summary>
        public Double LSLValue
        {
            get
            {
                return (lSLValue);
            }
            set
            {
                lSLValue = value;
            }
        }
        /// <summary>
        /// Sets and Gets the USLvalue for a given tracked value
        /// </summary>
        public Double USLValue
        {
            get
            {
                return (uSLValue);
            }
            set
            {
                uSLValue = value;
            }
        }

        /// <summary>
        /// Textlabel that identifies the calculation defined by this tracking record.
        /// </summary>
        public static String[] DefaultProcessCapabilityStrings
        {
            get
            {
                // Returns the shared static array itself, so changing an element changes the
                // default labels for all instances until the next construction rewrites them.
                return (defaultProcessCapabilityStrings);
            }
            
             
        }

        #endregion
    }
}
