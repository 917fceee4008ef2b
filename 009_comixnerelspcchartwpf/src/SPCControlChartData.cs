using System;
using System.Collections;
using com.ixnerel.chart2dwpf;
using ChartTypes = com.ixnerel.spcchartwpf.SPCChartType;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// The data engine behind every SPC chart. It stores the samples (one SPCSampledValueRecord per
    /// sample category), the values calculated from each sample for the chart type (one
    /// SPCCalculatedValueRecord per value), the control limit records (0 to 2 are the primary
    /// chart's target, LCL and UCL, 3 to 5 the secondary chart's; rules add more), process
    /// capability records, and per sample the time stamp, batch number, subgroup size, notes and
    /// the alarm state of both charts.
    /// <para>It holds no WPF types, so the statistics work without a display. The alarm index
    /// arrays hold positions in controlLimitValues; ChartCalcEngine.NO_ALARM (record 0, the primary
    /// target) marks a sample without an alarm.</para>
    /// </summary>
    public class SPCControlChartData
    {
        #region Constants
        /// <summary>
        /// Chart type of the individuals and moving range chart.
        /// </summary>
        public const int SPC_xMaR_PLOT = (int)ChartTypes.INDIVIDUAL_RANGE;

        /// <summary>
        /// A standard deviation at or below this value counts as zero.
        /// </summary>
        public const double SPC_TOLERANCE = 1.0e-10;
        #endregion

        #region Fields
        internal int spcChartType = (int)ChartTypes.XBAR_AND_RANGE;
        internal int numSampleCategories = 1;
        internal int numRecordsPerChart = 20;
        internal int sampleSubgroupSize = 1;
        internal double sampleSubgroupSize_VSS = 1;
        internal int chartSubgroupSize = 1;
        internal double timeIncrementMinutes = 1.0;
        internal int currentNumberRecords;
        internal int numControlCharts = 2;
        internal int primaryCalculatedVariableIndex;
        internal int secondaryCalculatedVariableIndex = 1;
        internal int updateIndex;

        internal ArrayList sampledValues = new ArrayList();
        internal ArrayList calculatedValues = new ArrayList();
        internal ArrayList controlLimitValues = new ArrayList();
        internal ArrayList processCapabilityValues = new ArrayList();

        /// <summary>
        /// Per-sample arrays. They are kept longer than the number of records, by at least one
        /// chart width, so a table or axis window that runs past the newest sample still finds a
        /// slot; slots without a sample hold null times, empty strings and the default subgroup
        /// size.
        /// </summary>
        internal ChartCalendar[] timeStampValues;
        internal double[] batchNumberValues;
        internal double[] numberSamplesPerSubgroup;
        internal string[] axisUserDefinedStrings;
        internal IntArray primaryControlLimitAlarms = new IntArray();
        internal IntArray secondaryControlLimitAlarms = new IntArray();
        /// <summary>
        /// One entry per sample; NotesToolTip writes edited notes back into it.
        /// </summary>
        internal StringArray notesString = new StringArray();

        internal ChartCalendar chartStartTime = new ChartCalendar(DateTime.Now);
        internal ChartCalendar timeStamp;
        internal int datatableStartIndex;
        internal int datatableStopIndex;
        internal bool autoLogAlarmsAsNotes = true;

        internal double processMean;
        internal double cusumKValue = 0.5;
        internal double cusumHValue = 5.0;
        internal int ma_w = 5;
        internal int defectOpportunitiesPerUnit = 1;

        internal int calculatedValueDecimalPrecision = ChartObj.DECIMAL_POINT_AUTO;
        internal int defectiveDecimalPrecision = ChartObj.DECIMAL_POINT_AUTO;
        internal int processCapabilityDecimalPrecision = ChartObj.DECIMAL_POINT_AUTO;

        internal string title = "";
        internal string titleHeader = "";
        internal string partNumber = "";
        internal string partNumberHeader = "";
        internal string chartNumber = "";
        internal string chartNumberHeader = "";
        internal string partName = "";
        internal string partNameHeader = "";
        internal string operation = "";
        internal string operationHeader = "";
        internal string theOperator = "";
        internal string operatorHeader = "";
        internal string machine = "";
        internal string machineHeader = "";
        internal string dateString = "";
        internal string dateHeader = "";
        internal string specificationLimits = "";
        internal string specificationLimitsHeader = "";
        internal string gage = "";
        internal string gageHeader = "";
        internal string unitOfMeasure = "";
        internal string unitOfMeasureHeader = "";
        internal string zeroEquals = "";
        internal string zeroEqualsHeader = "";
        internal string timeValueRowHeader = "";
        internal string alarmStatusValueRowHeader = "";
        internal string numberSamplesValueRowHeader = "";
        internal string notesHeader = "";

        /// <summary>
        /// The tooltips are WPF mouse listeners; they are held as object so that this class loads
        /// where WPF does not exist.
        /// </summary>
        internal object alarmStatusToolTips;
        internal object notesToolTips;
        internal object columnAlarmToolTips;

        /// <summary>
        /// Attribute center values (pbar, cbar, ubar and the mean subgroup size) from the last
        /// full pass over the data; the per-sample limit calls of variable subgroup size charts
        /// reuse them.
        /// </summary>
        double attributeRate;
        double attributeMeanCount;
        double attributeMeanSubgroupSize = 1;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the user clicks a table column whose sample is in alarm (ColumnAlarmToolTip).
        /// </summary>
        public event SPCControlLimitAlarmEventDelegate ColumnAlarmToolTipEvent;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the sample, calculated value and control limit records for a chart type.
        /// </summary>
        /// <param name="charttype">An SPCChartType number.</param>
        /// <param name="numcategories">Number of sample categories (values per sample).</param>
        /// <param name="numdatapointsinview">Number of samples one chart width shows.</param>
        /// <param name="numsamplespersubgroup">Number of samples per subgroup.</param>
        /// <param name="timeincrementminutes">Expected time between samples, in minutes.</param>
        public SPCControlChartData(int charttype, int numcategories, int numdatapointsinview, int numsamplespersubgroup, double timeincrementminutes)
        {
            spcChartType = charttype;
            numSampleCategories = numcategories;
            numRecordsPerChart = numdatapointsinview;
            sampleSubgroupSize = numsamplespersubgroup;
            sampleSubgroupSize_VSS = numsamplespersubgroup;
            chartSubgroupSize = numsamplespersubgroup;
            timeIncrementMinutes = timeincrementminutes;
            InitHeaderStrings();
            InitSampledValues();
            InitCalculatedValues();
            InitControlLimitRecords();
            EnsureCapacity(numRecordsPerChart + 1);
        }

        /// <summary>
        /// Header texts come from SPCChartStrings as they stand now; changed strings take effect
        /// for the next chart data object.
        /// </summary>
        void InitHeaderStrings()
        {
            title = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.sPCControlChartDataTitle);
            titleHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.titleHeader);
            partNumberHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.partNumberHeader);
            chartNumberHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartNumberHeader);
            partNameHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.partNameHeader);
            operationHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.operationHeader);
            operatorHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.operatorHeader);
            machineHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.machineHeader);
            dateHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.dateHeader);
            specificationLimitsHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.specificationLimitsHeader);
            gageHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.gageHeader);
            unitOfMeasureHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.unitOfMeasureHeader);
            zeroEqualsHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.zeroEqualsHeader);
            zeroEquals = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.zeroEqualsZero);
            timeValueRowHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.timeValueRowHeader);
            alarmStatusValueRowHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.alarmStatusValueRowHeader);
            numberSamplesValueRowHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.numberSamplesValueRowHeader);
            notesHeader = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.notesColumn);
        }

        void InitSampledValues()
        {
            SPCChartStrings.SPCStringEnum prefix = IsAttributeChart() ? SPCChartStrings.SPCStringEnum.defaultDefectRowHeaderPrefix : SPCChartStrings.SPCStringEnum.defaultSampleRowHeaderPrefix;
            for (int i = 0; i < numSampleCategories; i++)
                sampledValues.Add(new SPCSampledValueRecord(SPCChartStrings.GetString(prefix) + (i + 1).ToString()));
        }

        /// <summary>
        /// The values each sample yields, by chart type. Index 0 is what the primary chart plots;
        /// index 1 (2 for the cumulative sum chart) what the secondary chart plots. Attribute charts
        /// have one chart; where their statistic is not itself a count, index 1 holds the count.
        /// </summary>
        void InitCalculatedValues()
        {
            switch ((ChartTypes)spcChartType)
            {
                case ChartTypes.XBAR_AND_SIGMA:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MEAN_CALC, SPCChartStrings.SPCStringEnum.defaultMean);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_STD_DEVIATION_CALC, SPCChartStrings.SPCStringEnum.defaultSigma);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_SUM_CALC, SPCChartStrings.SPCStringEnum.defaultSum);
                    break;
                case ChartTypes.XBAR_AND_SIGMA_VSS:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MEAN_VSS_CALC, SPCChartStrings.SPCStringEnum.defaultMean);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_STD_DEVIATION_VSS_CALC, SPCChartStrings.SPCStringEnum.defaultSigma);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_SUM_CALC, SPCChartStrings.SPCStringEnum.defaultSum);
                    break;
                case ChartTypes.INDIVIDUAL_RANGE:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_INDIVIDUAL_COPY_VALUE, SPCChartStrings.SPCStringEnum.defaultSampleValue);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_INDIVIDUAL_ABS_RANGE_CALC, SPCChartStrings.SPCStringEnum.defaultAbsRange);
                    break;
                case ChartTypes.MA_AND_MR:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MA_CALC, SPCChartStrings.SPCStringEnum.defaultMovingAverage);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MR_CALC, SPCChartStrings.SPCStringEnum.defaultAbsMovingRange);
                    break;
                case ChartTypes.MA_AND_MS:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MA_CALC, SPCChartStrings.SPCStringEnum.defaultMovingAverage);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MS_CALC, SPCChartStrings.SPCStringEnum.defaultAbsMovingSigma);
                    break;
                case ChartTypes.CUSUM:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_CUSUM_CPLUS_CALC, SPCChartStrings.SPCStringEnum.defaultCusumCPlus);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_CUSUM_CMINUS_CALC, SPCChartStrings.SPCStringEnum.defaultCusumCMinus);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_MEAN_CALC, SPCChartStrings.SPCStringEnum.defaultMean);
                    secondaryCalculatedVariableIndex = 2;
                    break;
                case ChartTypes.NP:
                case ChartTypes.NPUltraPlane:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTIVE_PARTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefective);
                    break;
                case ChartTypes.C:
                case ChartTypes.CUltraPlane:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefects);
                    break;
                case ChartTypes.U:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_FRACTION_DEFECTS_VSS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefectsPerUnit);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefects);
                    break;
                case ChartTypes.PERCENT_DEFECTIVE:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC, SPCChartStrings.SPCStringEnum.defaultPercentDefective);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTIVE_PARTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefective);
                    break;
                case ChartTypes.DPMO:
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_NUMBER_DEFECTS_PER_MILLION_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefectsPerMillion);
                    AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefects);
                    break;
                default:
                    if (IsAttributeChart())
                    {
                        // p chart, its variant and any other attribute type: fraction defective.
                        AddCalculatedValue(SPCCalculatedValueRecord.SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC, SPCChartStrings.SPCStringEnum.defaultFractionDefective);
                        AddCalculatedValue(SPCCalculatedValueRecord.SPC_TOTAL_DEFECTIVE_PARTS_CALC, SPCChartStrings.SPCStringEnum.defaultNumberDefective);
                    }
                    else
                    {
                        // X-bar and range, and any other variable type.
                        AddCalculatedValue(SPCCalculatedValueRecord.SPC_MEAN_CALC, SPCChartStrings.SPCStringEnum.defaultMean);
                        AddCalculatedValue(SPCCalculatedValueRecord.SPC_RANGE_CALC, SPCChartStrings.SPCStringEnum.defaultRange);
                        AddCalculatedValue(SPCCalculatedValueRecord.SPC_SUM_CALC, SPCChartStrings.SPCStringEnum.defaultSum);
                    }
                    break;
            }
            if (IsAttributeChart())
            {
                numControlCharts = 1;
                secondaryCalculatedVariableIndex = 0;
            }
        }

        void AddCalculatedValue(int calctype, SPCChartStrings.SPCStringEnum description)
        {
            SPCCalculatedValueRecord rec = new SPCCalculatedValueRecord(calctype, SPCChartStrings.GetString(description));
            rec.MA_w = ma_w;
            rec.DefectOpportunitiesPerUnit = defectOpportunitiesPerUnit;
            rec.processMean = processMean;
            rec.cusumKValue = cusumKValue;
            calculatedValues.Add(rec);
        }

        /// <summary>
        /// Records 0 to 2 (primary) and 3 to 5 (secondary): target, lower and upper control limit,
        /// each tested against the calculated value its chart plots.
        /// </summary>
        void InitControlLimitRecords()
        {
            for (int chart = 0; chart < 2; chart++)
            {
                int calcindex = (chart == 0) ? primaryCalculatedVariableIndex : secondaryCalculatedVariableIndex;
                SPCCalculatedValueRecord src = (SPCCalculatedValueRecord)calculatedValues[calcindex];
                string target = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultTarget);
                AddDefaultControlLimit(SPCControlLimitRecord.SPC_NOTA_LIMIT, target, target, src);
                // The cumulative sum chart's lower limit (-h) tests C-, its upper limit C+.
                bool cminus = chart == 0 && spcChartType == (int)ChartTypes.CUSUM;
                AddDefaultControlLimit(SPCControlLimitRecord.SPC_LOWERTHAN_LIMIT,
                    SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultLowControlLimit),
                    SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultLowAlarmMessage),
                    cminus ? (SPCCalculatedValueRecord)calculatedValues[1] : src);
                AddDefaultControlLimit(SPCControlLimitRecord.SPC_GREATERTHAN_LIMIT,
                    SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultUpperControlLimit),
                    SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultHighAlarmMessage), src);
            }
        }

        void AddDefaultControlLimit(int limittype, string text, string alarmmessage, SPCCalculatedValueRecord src)
        {
            SPCControlLimitRecord rec = new SPCControlLimitRecord(this, limittype, 0.0, text, alarmmessage);
            rec.calculatedValueSrc = src;
            rec.spcControlLimitIndex = controlLimitValues.Add(rec);
        }

        /// <summary>
        /// Grows the per-sample arrays to hold at least needed samples.
        /// </summary>
        void EnsureCapacity(int needed)
        {
            int oldsize = (numberSamplesPerSubgroup == null) ? 0 : numberSamplesPerSubgroup.Length;
            if (needed <= oldsize)
                return;
            int newsize = Math.Max(needed, 2 * oldsize);
            Array.Resize(ref timeStampValues, newsize);
            Array.Resize(ref batchNumberValues, newsize);
            Array.Resize(ref numberSamplesPerSubgroup, newsize);
            Array.Resize(ref axisUserDefinedStrings, newsize);
            for (int i = oldsize; i < newsize; i++)
            {
                numberSamplesPerSubgroup[i] = sampleSubgroupSize;
                axisUserDefinedStrings[i] = "";
                primaryControlLimitAlarms.Add(ChartCalcEngine.NO_ALARM);
                secondaryControlLimitAlarms.Add(ChartCalcEngine.NO_ALARM);
            }
        }
        #endregion

        #region Samples
        /// <summary>
        /// Adds a sample: stores its values, time and batch number, calculates the chart type's
        /// values from it, extends the history of every control limit with the limit now in force
        /// and checks the sample against the limits of both charts.
        /// </summary>
        /// <param name="batchnumber">Batch (sample) number.</param>
        /// <param name="timestamp">Time of the sample.</param>
        /// <param name="samples">The measured values, one per category; an attribute chart takes
        /// the counted defectives or defects, with SampleSubgroupSize_VSS as the number of units
        /// inspected.</param>
        public void AddNewSampleRecord(int batchnumber, ChartCalendar timestamp, DoubleArray samples)
        {
            int index = currentNumberRecords;
            EnsureCapacity(index + 1 + numRecordsPerChart);
            timeStampValues[index] = timestamp;
            batchNumberValues[index] = batchnumber;
            axisUserDefinedStrings[index] = batchnumber.ToString();
            int subgroupsize = IsAttributeChart() ? (int)sampleSubgroupSize_VSS : samples.Length;
            // A size set for this sample is its own: the next sample has the chart's size unless
            // it is given one.
            sampleSubgroupSize_VSS = chartSubgroupSize;
            numberSamplesPerSubgroup[index] = subgroupsize;

            // A category without a value gets double.MaxValue, which marks it as not sampled.
            for (int i = 0; i < sampledValues.Count; i++)
                ((SPCSampledValueRecord)sampledValues[i]).SetSampledValue(i < samples.Length ? samples[i] : double.MaxValue);
            for (int i = 0; i < calculatedValues.Count; i++)
                ((SPCCalculatedValueRecord)calculatedValues[i]).SetCalculatedValue(samples, subgroupsize);
            for (int i = 0; i < processCapabilityValues.Count; i++)
                ((SPCProcessCapabilityRecord)processCapabilityValues[i]).SetProcessCapabilityValue(samples);

            notesString.Add("");
            timeStamp = timestamp;
            currentNumberRecords++;
            CheckSampleAlarms(index, timestamp);
        }

        /// <summary>
        /// Extends each limit's history to the new sample and records the sample's alarms. A limit
        /// counts only on the chart it is drawn on; of several alarms the lowest lower limit and
        /// the highest upper limit are reported, other rules only if nothing else is.
        /// </summary>
        void CheckSampleAlarms(int index, ChartCalendar timestamp)
        {
            primaryControlLimitAlarms[index] = ChartCalcEngine.NO_ALARM;
            secondaryControlLimitAlarms[index] = ChartCalcEngine.NO_ALARM;
            for (int i = 0; i < controlLimitValues.Count; i++)
            {
                SPCControlLimitRecord limit = (SPCControlLimitRecord)controlLimitValues[i];
                // A limit added after earlier samples gets its current value for those samples.
                while (limit.controlLimitValues.Length < index)
                    limit.controlLimitValues.Add(limit.controlLimitValue);
                limit.AddControlLimitHistoryValue(limit.controlLimitValue);

                if (limit.spcChartObject == null || limit.controlLimitType == SPCControlLimitRecord.LIMIT_NONE || limit.calculatedValueSrc == null)
                    continue;
                double[] values = limit.calculatedValueSrc.CalculatedValues;
                if (index >= values.Length || !limit.CheckAlarm(values[index], index))
                    continue;
                IntArray alarms = (limit.spcChartObject.chartPosition == SPCChartObjects.PRIMARY_CHART) ? primaryControlLimitAlarms : secondaryControlLimitAlarms;
                int current = alarms[index];
                if (limit.controlLimitType == SPCControlLimitRecord.LIMIT_LSL)
                {
                    if (current == ChartCalcEngine.NO_ALARM || limit.controlLimitValue < GetControlLimitValue(current))
                        alarms[index] = i;
                }
                else if (limit.controlLimitType == SPCControlLimitRecord.LIMIT_USL)
                {
                    if (current == ChartCalcEngine.NO_ALARM || limit.controlLimitValue > GetControlLimitValue(current))
                        alarms[index] = i;
                }
                else if (current == ChartCalcEngine.NO_ALARM)
                    alarms[index] = i;
                if (autoLogAlarmsAsNotes)
                    AddAlarmToNotes(index, timestamp, limit);
            }
        }

        /// <summary>
        /// Removes all samples, calculated values, limit histories, notes and alarms; the records
        /// and their settings stay.
        /// </summary>
        public void ResetSPCChartData()
        {
            for (int i = 0; i < sampledValues.Count; i++)
                ((SPCSampledValueRecord)sampledValues[i]).Reset();
            for (int i = 0; i < calculatedValues.Count; i++)
                ((SPCCalculatedValueRecord)calculatedValues[i]).Reset();
            for (int i = 0; i < controlLimitValues.Count; i++)
                ((SPCControlLimitRecord)controlLimitValues[i]).Reset();
            for (int i = 0; i < processCapabilityValues.Count; i++)
                ((SPCProcessCapabilityRecord)processCapabilityValues[i]).Reset();
            currentNumberRecords = 0;
            datatableStartIndex = 0;
            datatableStopIndex = 0;
            timeStamp = null;
            notesString.Clear();
            Array.Clear(timeStampValues, 0, timeStampValues.Length);
            for (int i = 0; i < numberSamplesPerSubgroup.Length; i++)
            {
                numberSamplesPerSubgroup[i] = sampleSubgroupSize;
                axisUserDefinedStrings[i] = "";
                batchNumberValues[i] = 0;
            }
            primaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
            secondaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
        }

        public double GetSampledValue(int category, int index)
        {
            return ((SPCSampledValueRecord)sampledValues[category]).sampledValues[index];
        }

        /// <summary>
        /// False for a category the sample had no value for (double.MaxValue) or a value that is
        /// not a number.
        /// </summary>
        public bool IsSampledValueValid(int category, int index)
        {
            double value = GetSampledValue(category, index);
            return value != double.MaxValue && !double.IsNaN(value);
        }

        /// <summary>
        /// Time of a sample. Past the newest sample the time is carried on in steps of
        /// timeIncrementMinutes, from the newest sample or, with none, from chartStartTime.
        /// </summary>
        public ChartCalendar GetTimeValue(int index)
        {
            if (index >= 0 && index < currentNumberRecords)
                return timeStampValues[index];
            ChartCalendar basetime = (currentNumberRecords > 0) ? timeStampValues[currentNumberRecords - 1] : chartStartTime;
            int steps = (currentNumberRecords > 0) ? index - (currentNumberRecords - 1) : index;
            ChartCalendar result = (ChartCalendar)basetime.Clone();
            result.Add(ChartCalendar.SECOND, steps * timeIncrementMinutes * 60.0);
            return result;
        }

        /// <summary>
        /// Batch number of a sample; past the newest sample the numbers count on by one.
        /// </summary>
        public double GetBatchNumberValue(int index)
        {
            if (index >= 0 && index < currentNumberRecords)
                return batchNumberValues[index];
            if (currentNumberRecords == 0)
                return index;
            return batchNumberValues[currentNumberRecords - 1] + (index - (currentNumberRecords - 1));
        }

        /// <summary>
        /// Standard deviation (n - 1) of every valid sampled value of every category: the overall
        /// sigma that the process performance indices (Pp, Ppk) use.
        /// </summary>
        public double GetTotalSampleSigma()
        {
            return SPCArrayStatistics.GetStandardDeviation(GetAllSampledValues(), false);
        }

        DoubleArray GetAllSampledValues()
        {
            DoubleArray values = new DoubleArray();
            for (int j = 0; j < currentNumberRecords; j++)
                for (int i = 0; i < sampledValues.Count; i++)
                    if (IsSampledValueValid(i, j))
                        values.Add(GetSampledValue(i, j));
            return values;
        }
        #endregion

        #region Calculated values and capability
        public SPCCalculatedValueRecord GetCalculatedValueRecord(int index)
        {
            return (SPCCalculatedValueRecord)calculatedValues[index];
        }

        public double GetCalculatedValue(int valueindex, int index)
        {
            SPCCalculatedValueRecord rec = GetCalculatedValueRecord(valueindex);
            if (rec.processCapabilitySrc != null)
                return rec.processCapabilitySrc.currentValues[index];
            return rec.calculatedValues[index];
        }

        public SPCProcessCapabilityRecord GetProcessCapabilityRecord(int index)
        {
            return (SPCProcessCapabilityRecord)processCapabilityValues[index];
        }

        public double GetProcessCapabilityValue(int pcindex, int index)
        {
            return GetProcessCapabilityRecord(pcindex).currentValues[index];
        }

        /// <summary>
        /// Axis title of a chart: the description of the calculated or sampled value it plots.
        /// </summary>
        public string GetYAxisTitle(int valuesource, int index)
        {
            ArrayList list = (valuesource == SPCChartObjects.CALCULATED_VALUE_SOURCE) ? calculatedValues : sampledValues;
            if (index < 0 || index >= list.Count)
                return "";
            if (valuesource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                return ((SPCCalculatedValueRecord)list[index]).ValueDescription;
            return ((SPCSampledValueRecord)list[index]).ValueDescription;
        }

        /// <summary>
        /// Sets the target mean, k value (slack) and decision interval h of the cumulative sum.
        /// Values already calculated are not recalculated.
        /// </summary>
        public void UpdateCusumParams(double mean, double kvalue, double hvalue)
        {
            processMean = mean;
            cusumKValue = kvalue;
            cusumHValue = hvalue;
            for (int i = 0; i < calculatedValues.Count; i++)
            {
                SPCCalculatedValueRecord rec = GetCalculatedValueRecord(i);
                rec.processMean = mean;
                rec.cusumKValue = kvalue;
            }
        }

        /// <summary>
        /// Decimal places that suit a value's size: about four significant digits, 0 to 6 places.
        /// </summary>
        public static int CalcRangeBasedDecimalPos(double value)
        {
            double absvalue = Math.Abs(value);
            if (absvalue < SPC_TOLERANCE || double.IsNaN(absvalue) || double.IsInfinity(absvalue))
                return 2;
            int decimals = 3 - (int)Math.Floor(Math.Log10(absvalue));
            return Math.Min(6, Math.Max(0, decimals));
        }
        #endregion

        #region Control limits
        public SPCControlLimitRecord GetControlLimitRecord(int index)
        {
            return (SPCControlLimitRecord)controlLimitValues[index];
        }

        public double GetControlLimitValue(int index)
        {
            return GetControlLimitRecord(index).ControlLimitValue;
        }

        public void SetControlLimitValue(int index, double value)
        {
            GetControlLimitRecord(index).ControlLimitValue = value;
        }

        public bool IsControlLimit(ChartObj limit)
        {
            return controlLimitValues.Contains(limit);
        }

        /// <summary>
        /// The first control limit record that carries the rule of a rule set, or null.
        /// </summary>
        public SPCControlLimitRecord GetNamedControlRuleRecord(int ruleset, int rulenum)
        {
            for (int i = 0; i < controlLimitValues.Count; i++)
            {
                SPCControlLimitRecord rec = GetControlLimitRecord(i);
                if (rec.controlRuleSet == ruleset && rec.controlRuleNum == rulenum)
                    return rec;
            }
            return null;
        }

        /// <summary>
        /// Sets the sigma-based limits of one chart from a known mean and standard deviation of
        /// the plotted value: each limit lies LimitSigmaNum (signed) standard deviations from the
        /// mean, so the target gets the mean, LCL mean - 3 sigma and UCL mean + 3 sigma. Samples
        /// added from now on are tested against these values.
        /// </summary>
        /// <param name="chart">0 for the primary chart, 1 for the secondary chart.</param>
        public void UpdateControlLimitsUsingMeanAndSigma(int chart, double mean, double sigma)
        {
            for (int i = 0; i < controlLimitValues.Count; i++)
            {
                SPCControlLimitRecord rec = GetControlLimitRecord(i);
                int position;
                if (rec.spcChartObject != null)
                    position = rec.spcChartObject.chartPosition;
                else if (i < 6)
                    position = i / 3;
                else
                    continue;
                if (position != chart || !rec.IsSigmaBasedLimit)
                    continue;
                rec.ControlLimitValue = mean + rec.limitSigmaNum * sigma;
                rec.centerlineValue = mean;
            }
        }

        public void GetPrimaryControlLimits(int primaryindex, int secondaryindex, double sigmalevel, out double target, double[] lcl, double[] ucl)
        {
            double sigma, lowerbound;
            CalcLimitBase(true, primaryindex, secondaryindex, sigmalevel, DefaultSubgroupSize(), true, out target, out sigma, out lowerbound);
            FillLimits(target, sigma, lowerbound, sigmalevel, lcl, ucl);
        }

        public void GetSecondaryControlLimits(int primaryindex, int secondaryindex, double sigmalevel, out double target, double[] lcl, double[] ucl)
        {
            double sigma, lowerbound;
            CalcLimitBase(false, primaryindex, secondaryindex, sigmalevel, DefaultSubgroupSize(), true, out target, out sigma, out lowerbound);
            FillLimits(target, sigma, lowerbound, sigmalevel, lcl, ucl);
        }

        /// <summary>
        /// Limits for one subgroup size, for charts whose subgroup size varies. With init the
        /// center values are worked out from all samples; without, those of the last init call are
        /// used, so a pass over the samples does not repeat the work for each one.
        /// </summary>
        public void GetPrimaryControlLimits_VSS(int primaryindex, int secondaryindex, double sigmalevel, out double target, out double twosigma, out double limitsigma, double[] lcl, double[] ucl, double subgroupsize, bool init)
        {
            double sigma, lowerbound;
            CalcLimitBase(true, primaryindex, secondaryindex, sigmalevel, subgroupsize, init, out target, out sigma, out lowerbound);
            FillLimits(target, sigma, lowerbound, sigmalevel, lcl, ucl);
            twosigma = 2.0 * sigma;
            limitsigma = sigmalevel * sigma;
        }

        public void GetSecondaryControlLimits_VSS(int primaryindex, int secondaryindex, double sigmalevel, out double target, out double twosigma, out double limitsigma, double[] lcl, double[] ucl, double subgroupsize, bool init)
        {
            double sigma, lowerbound;
            CalcLimitBase(false, primaryindex, secondaryindex, sigmalevel, subgroupsize, init, out target, out sigma, out lowerbound);
            FillLimits(target, sigma, lowerbound, sigmalevel, lcl, ucl);
            twosigma = 2.0 * sigma;
            limitsigma = sigmalevel * sigma;
        }

        /// <summary>
        /// lcl and ucl get the limits at 1, 2 and sigmalevel standard deviations, in that order;
        /// lower limits do not go below lowerbound.
        /// </summary>
        static void FillLimits(double target, double sigma, double lowerbound, double sigmalevel, double[] lcl, double[] ucl)
        {
            for (int k = 0; k < 3; k++)
            {
                double multiple = (k < 2) ? k + 1 : sigmalevel;
                lcl[k] = Math.Max(lowerbound, target - multiple * sigma);
                ucl[k] = target + multiple * sigma;
            }
        }

        /// <summary>
        /// Subgroup size for the fixed-size limits: the chart's subgroup size, or for attribute
        /// charts the mean number inspected per sample.
        /// </summary>
        double DefaultSubgroupSize()
        {
            if (!IsAttributeChart())
                return sampleSubgroupSize;
            CalcAttributeCenters();
            return attributeMeanSubgroupSize;
        }

        /// <summary>
        /// The trailing center line and standard deviation of the value a chart plots, from the
        /// samples so far and the control chart factors (SPCControlParameters). Dispersion and
        /// attribute charts have a lower bound of 0.
        /// </summary>
        void CalcLimitBase(bool primary, int primaryindex, int secondaryindex, double sigmalevel, double subgroupsize, bool recalc,
            out double center, out double sigma, out double lowerbound)
        {
            int n = (int)subgroupsize;
            SPCCalculatedValueRecord prec = GetCalculatedValueRecord(primaryindex);
            SPCCalculatedValueRecord srec = GetCalculatedValueRecord(secondaryindex);
            lowerbound = primary ? double.MinValue : 0.0;
            if (IsAttributeChart())
            {
                lowerbound = 0.0;
                if (!primary)
                {
                    center = srec.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    sigma = 0.0;
                    return;
                }
                if (recalc)
                    CalcAttributeCenters();
                CalcAttributeLimitBase(n, out center, out sigma);
                return;
            }
            double spread;
            switch ((ChartTypes)spcChartType)
            {
                case ChartTypes.XBAR_AND_SIGMA:
                case ChartTypes.XBAR_AND_SIGMA_VSS:
                    bool vss = spcChartType == (int)ChartTypes.XBAR_AND_SIGMA_VSS;
                    spread = srec.GetCalculatedValueStatistic(vss ? SPCCalculatedValueRecord.SPC_STD_DEVIATION_VSS_CALC : SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    if (primary)
                    {
                        center = prec.GetCalculatedValueStatistic(vss ? SPCCalculatedValueRecord.SPC_MEAN_VSS_CALC : SPCCalculatedValueRecord.SPC_MEAN_CALC);
                        sigma = SPCControlParameters.GetSPCControlParameter(n, SPCControlParameters.SPC_A3_CONTROL_PARAMETER) * spread / 3.0;
                    }
                    else
                    {
                        center = spread;
                        sigma = (SPCControlParameters.GetSPCControlParameter(n, SPCControlParameters.SPC_B4_CONTROL_PARAMETER) - 1.0) * spread / 3.0;
                    }
                    break;
                case ChartTypes.INDIVIDUAL_RANGE:
                    // The first moving range has no earlier value and is left out.
                    spread = MeanFrom(srec, 1);
                    if (primary)
                    {
                        center = prec.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                        sigma = spread / SPCControlParameters.GetSPCControlParameter(2, SPCControlParameters.SPC_D2_CONTROL_PARAMETER);
                    }
                    else
                    {
                        center = spread;
                        sigma = (SPCControlParameters.GetSPCControlParameter(2, SPCControlParameters.SPC_D4_CONTROL_PARAMETER) - 1.0) * spread / 3.0;
                    }
                    break;
                case ChartTypes.MA_AND_MR:
                case ChartTypes.MA_AND_MS:
                    // The moving range or sigma of a full window of MA_w values is treated as that of
                    // a subgroup of MA_w; the moving average has the spread of a mean of MA_w values.
                    bool ranges = spcChartType == (int)ChartTypes.MA_AND_MR;
                    spread = MeanFrom(srec, ma_w - 1);
                    if (primary)
                    {
                        center = SPCArrayStatistics.GetMean(GetAllSampledValues());
                        sigma = SPCControlParameters.GetSPCControlParameter(ma_w, ranges ? SPCControlParameters.SPC_A2_CONTROL_PARAMETER : SPCControlParameters.SPC_A3_CONTROL_PARAMETER) * spread / 3.0;
                    }
                    else
                    {
                        center = spread;
                        sigma = (SPCControlParameters.GetSPCControlParameter(ma_w, ranges ? SPCControlParameters.SPC_D4_CONTROL_PARAMETER : SPCControlParameters.SPC_B4_CONTROL_PARAMETER) - 1.0) * spread / 3.0;
                    }
                    break;
                case ChartTypes.CUSUM:
                    // The cumulative sums are tested against +-h; the secondary value is the mean
                    // the sums are taken about.
                    if (primary)
                    {
                        center = 0.0;
                        sigma = cusumHValue / sigmalevel;
                        lowerbound = double.MinValue;
                    }
                    else
                    {
                        center = processMean;
                        sigma = 0.0;
                    }
                    break;
                default:
                    spread = srec.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                    if (primary)
                    {
                        center = prec.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
                        sigma = SPCControlParameters.GetSPCControlParameter(n, SPCControlParameters.SPC_A2_CONTROL_PARAMETER) * spread / 3.0;
                    }
                    else
                    {
                        center = spread;
                        sigma = (SPCControlParameters.GetSPCControlParameter(n, SPCControlParameters.SPC_D4_CONTROL_PARAMETER) - 1.0) * spread / 3.0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Mean of the valid values of a record from index first on, or of all of them while there
        /// are no more than first values.
        /// </summary>
        static double MeanFrom(SPCCalculatedValueRecord rec, int first)
        {
            double sum = 0.0;
            int count = 0;
            for (int i = Math.Max(0, first); i < rec.calculatedValues.Length; i++)
            {
                if (rec.IsValueValid(i))
                {
                    sum += rec.calculatedValues[i];
                    count++;
                }
            }
            if (count == 0)
                return rec.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_CALC);
            return sum / count;
        }

        /// <summary>
        /// Counts over all samples: defectives (p and np charts: the last sampled category) or
        /// defects (c, u and DPMO charts: all categories), and the units inspected.
        /// </summary>
        void CalcAttributeCenters()
        {
            double totalcount = 0.0;
            double totalunits = 0.0;
            for (int j = 0; j < currentNumberRecords; j++)
            {
                double count = 0.0;
                for (int i = 0; i < sampledValues.Count; i++)
                {
                    if (!IsSampledValueValid(i, j))
                        continue;
                    if (IsDefectChart())
                        count += GetSampledValue(i, j);
                    else
                        count = GetSampledValue(i, j);
                }
                totalcount += count;
                totalunits += numberSamplesPerSubgroup[j];
            }
            attributeRate = (totalunits > 0) ? totalcount / totalunits : 0.0;
            attributeMeanCount = (currentNumberRecords > 0) ? totalcount / currentNumberRecords : 0.0;
            attributeMeanSubgroupSize = (currentNumberRecords > 0) ? totalunits / currentNumberRecords : sampleSubgroupSize;
        }

        /// <summary>
        /// Binomial (p, np) and Poisson (c, u) center and standard deviation for n units.
        /// </summary>
        void CalcAttributeLimitBase(int n, out double center, out double sigma)
        {
            double p = attributeRate;
            double units = Math.Max(1, n);
            switch ((ChartTypes)spcChartType)
            {
                case ChartTypes.NP:
                case ChartTypes.NPUltraPlane:
                    center = units * p;
                    sigma = Math.Sqrt(units * p * (1.0 - p));
                    break;
                case ChartTypes.C:
                case ChartTypes.CUltraPlane:
                    center = attributeMeanCount;
                    sigma = Math.Sqrt(attributeMeanCount);
                    break;
                case ChartTypes.U:
                    center = p;
                    sigma = Math.Sqrt(p / units);
                    break;
                case ChartTypes.DPMO:
                    double scale = 1000000.0 / Math.Max(1, defectOpportunitiesPerUnit);
                    center = scale * p;
                    sigma = scale * Math.Sqrt(p / units);
                    break;
                case ChartTypes.PERCENT_DEFECTIVE:
                    center = 100.0 * p;
                    sigma = 100.0 * Math.Sqrt(p * (1.0 - p) / units);
                    break;
                default:
                    center = p;
                    sigma = Math.Sqrt(p * (1.0 - p) / units);
                    break;
            }
        }
        #endregion

        #region Alarms and notes
        /// <summary>
        /// True when an alarm index of the primary chart names an alarm.
        /// </summary>
        public bool IsPrimaryChartAlarm(int alarmindex)
        {
            return alarmindex != ChartCalcEngine.NO_ALARM;
        }

        public bool IsSecondaryChartAlarm(int alarmindex)
        {
            return alarmindex != ChartCalcEngine.NO_ALARM;
        }

        /// <summary>
        /// Text that describes an alarm of a sample: its time and the limit's alarm message.
        /// </summary>
        public string GetAlarmNotesString(int index, ChartCalendar timestamp, ChartObj limit)
        {
            SPCControlLimitRecord rec = (SPCControlLimitRecord)limit;
            string timestring = timestamp.GetDateTimeValue().ToString(SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultTimeStampFormat));
            return timestring + " - " + rec.AlarmMessage;
        }

        /// <summary>
        /// Adds the alarm text to the sample's notes, once.
        /// </summary>
        public void AddAlarmToNotes(int index, ChartCalendar timestamp, ChartObj limit)
        {
            if (index < 0 || index >= notesString.Length)
                return;
            string alarmtext = GetAlarmNotesString(index, timestamp, limit);
            string notes = notesString[index] ?? "";
            if (notes.Contains(alarmtext))
                return;
            notesString[index] = (notes.Length > 0) ? notes + "\n" + alarmtext : alarmtext;
        }

        public string GetNotesString(int index)
        {
            if (index < 0 || index >= notesString.Length || notesString[index] == null)
                return "";
            return notesString[index];
        }

        /// <summary>
        /// Hands a clicked alarm column (the limit and the sample index) to ColumnAlarmToolTipEvent.
        /// </summary>
        public void OnColumnAlarmToolTipEvent(ChartObj limit, int index)
        {
            SPCControlLimitRecord rec = (SPCControlLimitRecord)limit;
            if (ColumnAlarmToolTipEvent != null)
                ColumnAlarmToolTipEvent(this, new SPCControlLimitAlarmArgs(rec.calculatedValueSrc, rec, index));
        }
        #endregion

        #region Helpers
        bool IsAttributeChart()
        {
            return spcChartType >= (int)ChartTypes.P;
        }

        bool IsDefectChart()
        {
            return spcChartType == (int)ChartTypes.C || spcChartType == (int)ChartTypes.CUltraPlane
                || spcChartType == (int)ChartTypes.U || spcChartType == (int)ChartTypes.DPMO;
        }
        #endregion

        #region Properties
        public int SPCChartType
        {
            get { return spcChartType; }
        }

        public int NumSampleCategories
        {
            get { return numSampleCategories; }
        }

        public int NumCalculatedValues
        {
            get { return calculatedValues.Count; }
        }

        public int NumProcessCapabilityValues
        {
            get { return processCapabilityValues.Count; }
        }

        public int CurrentNumberRecords
        {
            get { return currentNumberRecords; }
        }

        public int NumRecordsPerChart
        {
            get { return numRecordsPerChart; }
        }

        /// <summary>
        /// Time of the newest sample, or chartStartTime before the first.
        /// </summary>
        public ChartCalendar TimeStamp
        {
            get { return timeStamp ?? chartStartTime; }
        }

        /// <summary>
        /// Number of samples per subgroup that the fixed-size limits are worked out for.
        /// </summary>
        public int SampleSubgroupSize
        {
            get { return sampleSubgroupSize; }
            set { sampleSubgroupSize = value; }
        }

        /// <summary>
        /// Subgroup size of the sample being added (units inspected, for attribute charts) or of
        /// the sample whose variable size limits are being worked out. Each sample added sets it
        /// back to the subgroup size the chart was made with.
        /// </summary>
        public int SampleSubgroupSize_VSS
        {
            get { return (int)sampleSubgroupSize_VSS; }
            set { sampleSubgroupSize_VSS = value; }
        }

        /// <summary>
        /// Index of the sample whose variable size limits are being worked out.
        /// </summary>
        public int UpdateIndex
        {
            get { return updateIndex; }
            set { updateIndex = value; }
        }

        /// <summary>
        /// Number of values the moving average, moving range and moving sigma span.
        /// </summary>
        public int MA_w
        {
            get { return ma_w; }
            set
            {
                ma_w = value;
                for (int i = 0; i < calculatedValues.Count; i++)
                    GetCalculatedValueRecord(i).MA_w = value;
            }
        }

        public int DefectOpportunitiesPerUnit
        {
            get { return defectOpportunitiesPerUnit; }
            set
            {
                defectOpportunitiesPerUnit = Math.Max(1, value);
                for (int i = 0; i < calculatedValues.Count; i++)
                    GetCalculatedValueRecord(i).DefectOpportunitiesPerUnit = value;
            }
        }

        public int CalculatedValueDecimalPrecision
        {
            get { return calculatedValueDecimalPrecision; }
            set { calculatedValueDecimalPrecision = value; }
        }

        public int DefectiveDecimalPrecision
        {
            get { return defectiveDecimalPrecision; }
            set { defectiveDecimalPrecision = value; }
        }

        public int ProcessCapabilityDecimalPrecision
        {
            get { return processCapabilityDecimalPrecision; }
            set { processCapabilityDecimalPrecision = value; }
        }

        public AlarmStatusToolTip AlarmStatusToolTips
        {
            get { return (AlarmStatusToolTip)alarmStatusToolTips; }
            set { alarmStatusToolTips = value; }
        }

        public NotesToolTip NotesToolTips
        {
            get { return (NotesToolTip)notesToolTips; }
            set { notesToolTips = value; }
        }

        public ColumnAlarmToolTip ColumnAlarmToolTips
        {
            get { return (ColumnAlarmToolTip)columnAlarmToolTips; }
            set { columnAlarmToolTips = value; }
        }

        public string NotesHeader
        {
            get { return notesHeader; }
            set { notesHeader = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string TitleHeader
        {
            get { return titleHeader; }
            set { titleHeader = value; }
        }

        public string PartNumber
        {
            get { return partNumber; }
            set { partNumber = value; }
        }

        public string PartNumberHeader
        {
            get { return partNumberHeader; }
            set { partNumberHeader = value; }
        }

        public string ChartNumber
        {
            get { return chartNumber; }
            set { chartNumber = value; }
        }

        public string ChartNumberHeader
        {
            get { return chartNumberHeader; }
            set { chartNumberHeader = value; }
        }

        public string PartName
        {
            get { return partName; }
            set { partName = value; }
        }

        public string PartNameHeader
        {
            get { return partNameHeader; }
            set { partNameHeader = value; }
        }

        public string Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public string OperationHeader
        {
            get { return operationHeader; }
            set { operationHeader = value; }
        }

        public string TheOperator
        {
            get { return theOperator; }
            set { theOperator = value; }
        }

        public string OperatorHeader
        {
            get { return operatorHeader; }
            set { operatorHeader = value; }
        }

        public string Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        public string MachineHeader
        {
            get { return machineHeader; }
            set { machineHeader = value; }
        }

        public string DateString
        {
            get { return dateString; }
            set { dateString = value; }
        }

        public string SpecificationLimits
        {
            get { return specificationLimits; }
            set { specificationLimits = value; }
        }

        public string SpecificationLimitsHeader
        {
            get { return specificationLimitsHeader; }
            set { specificationLimitsHeader = value; }
        }
        #endregion
    }
}
