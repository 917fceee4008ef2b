/*
 * Keeps the SPC chart's display strings in one array indexed by SPCStringEnum. InitSPCChartStrings
 * chooses which table currentDefaultStrings refers to. GetString and SetString read or replace one
 * entry after a bounds check, and the array-based members copy the whole table out or copy a
 * caller's array in. currentDefaultStrings refers to the usEnglishStrings array itself, so every
 * write changes that array. Values captured elsewhere at type initialization, such as
 * AlarmStatusToolTip's yes and no strings, reflect only edits made before that moment.
 */
using com.ixnerel.chart2dwpf;
namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// The default strings used by the SPC charts. Changing a SPC chart display string requires re-instantiating the 
    /// SPC chart.
    /// </summary>
    public static class SPCChartStrings
    {
        /// <summary>
        /// Each member's numeric value is the index of its string, so members and array entries
        /// must stay in the same order. chartFont is pinned to 1 and each later member takes the
        /// next integer, so a new member needs its string inserted at the matching position before
        /// "end".
        /// </summary>
        public enum SPCStringEnum
        {
            start = 0,        // do not modify
            chartFont = 1,
            highAlarmStatus,
            lowAlarmStatus,
            shortStringNo,
            shortStringYes,
            dataLogUserString,
            sPCControlChartDataTitle,
            zeroEqualsZero,
            timeValueRowHeader,
            alarmStatusValueRowHeader,
            numberSamplesValueRowHeader,
            titleHeader,
            partNumberHeader,
            chartNumberHeader,
            partNameHeader,
            operationHeader,
            operatorHeader,
            machineHeader,
            dateHeader,
            specificationLimitsHeader,
            gageHeader,
            unitOfMeasureHeader,
            zeroEqualsHeader,
            defaultMean,
            defaultMedian,
            defaultRange,
            defaultVariance,
            defaultSigma,
            defaultSum,
            defaultSampleValue,
            defaultAbsRange,
            defaultMovingAverage,
            defaultCusumCPlus,
            defaultCusumCMinus,
            defaultEWMA,
            defaultPercentDefective,
            defaultFractionDefective,
            defaultNumberDefective,
            defaultNumberDefects,
            defaultNumberDefectsPerUnit,
            defaultNumberDefectsPerMillion,
            defaultPBar,
            defaultAttributeLCL,
            defaultAttributeUCL,
            defaultAbsMovingRange,
            defaultAbsMovingSigma,
            defaultX,
            defaultXBar,
            defaultRBar,
            defaultTarget,
            defaultLowControlLimit,
            defaultLowAlarmMessage,
            defaultUpperControlLimit,
            defaultHighAlarmMessage,
            defaultSampleRowHeaderPrefix,
            defaultDefectRowHeaderPrefix,
            batchColumnHead,
            timeStampColumn,
            sampleValueColumn,
            notesColumn,
            defaultDateFormat,
            defaultTimeStampFormat,
            defaultDataLogFilenameRoot,
            dataLogFilename,
            frequencyHistogramXAxisTitle,
            frequencyHistogramYAxisTitle,
            frequencyHistogramMainTitle,
            paretoChartXAxisTitle,
            paretoChartYAxis1Title,
            paretoChartYAxis2Title,
            paretoChartMainTitle,
            probabilityChartXAxisTitle,
            probabilityChartYAxisTitle,
            probabilityChartMainTitle,
            basic,
            weco,
            wecowsupp,
            nelson,
            aiag,
            juran,
            hughes,
            gitlow,
            duncan,
            westgard,
            primarychart,
            secondarychart,
            greaterthan,
            lessthan,
            above,
            below,
            increasing,
            decreasing,
            trending,
            within,
            outside,
            alternating,
            centerline,
            r2s,
            sigmaShort,
            beyondAlarmStatus,
            trendingAlarmStatus,
            stratificationAlarmStatus,
            oscillationAlarmStatus,
            r4sAlarmStatus,
            rule,
            violation,
            sigma,
            target,
            ucl,
            lcl,
            defaultCp,
            defaultCpl,
            defaultCpu,
            defaultCpk,
            defaultCpm,
            defaultPp,
            defaultPl,
            defaultPu,
            defaultPpk,
            /// <summary>
            /// The getters copy up to and including (int)end, so the table must hold at least
            /// (int)end + 1 entries.
            /// </summary>
            end        // do not modify
        }
        /// <summary>
        /// Entries are matched to SPCStringEnum by position only. Repeated texts such as "NO. DEF."
        /// or "Sample #" are separate entries belonging to separate members. The date entries are
        /// .NET custom format patterns: "M/dd/yyyy HH:mm:ss" gives month, two-digit day, four-digit
        /// year and 24-hour time.
        /// </summary>
        private static string[] usEnglishStrings = 
        {
            "start",	// do not modify
            "Microsoft Sans Serif",	
            "H",	
            "L",	
            "N",	
            "Y",
            "",
            "Variable Control Chart (X-Bar & R)",	
            "zero",	
            "TIME",            
            "ALARM",
            "NO. INSP.",
            "Title: ", 	
            "Part No.: ",	
            "Chart No.: ",	
            "Part Name: ",	
            "Operation:", 	
            "Operator:",	
            "Machine: ",
            "Date: ",	
            "Spec. Limits: ",	
            "Gage: ",	
            "Units: ",	
            "Zero Equals: ",
            "MEAN",	
            "MEDIAN",	
            "RANGE",	
            "VARIANCE",	
            "SIGMA",
            "SUM",  
            "SAMPLE VALUE",	
            "ABS(RANGE)",	
             "MA",       
             "C+",       
            "C-",       
            "EWMA",     
            "% DEF.",       
            "FRACT. DEF.", 
            "NO. DEF.",     
            "NO. DEF.",     
            "NO. DEF./UNIT",
            "DPMO",
            "PBAR",
           "LCLP",
           "UCLP",
            "MR",	
            "MS",	
            "X",	
            "XBAR",	
            "RBAR",	
            "Target",	
            "LCL",	
            "Low Alarm",   
            "UCL",	
            "High Alarm",	
            "Sample #",	
            "Defect #",	
            "Batch #",
            "Time Stamp",	
            "Sample #",	
            "Notes",	
            "M/dd/yyyy", 	
            "M/dd/yyyy HH:mm:ss", 	
            "SPCDataLog",
            "SPCDataLog",
            "Measurements",	
            "Frequency",	
            "Frequency Histogram",	
            "Defect Category", 
            "Frequency",	
            "Cumulative %",	
            "Pareto Diagram",	
            "Frequency Bin",	
            "% Population Under",
            "Normal Probability Plot",	
            "Basic",	
            "WECO",	
            "WECO+SUPPLEMENTAL",	
            "Nelson",	
            "AIAG",	
            "Juran",	
            "Hughes",	
            "Gitlow",	
            "Duncan",	
            "Westgard",
            "Primary chart",	
            "Secondary chart",
            "greater than",	
            "less than",	
            "above",	
            "below",	
            "increasing",	
            "decreasing",	
            "trending",	
            "within",	
            "outside",	
            "alternating",	
            "center line",	
            "R2s",	
            "S",
            "B",	
            "T",	
            "S",	
            "O",
            "R", 
            "Rule", 
            "violation", 
            "sigma",
            "Target", 
            "UCL",	
            "LCL",
            "Cp",	
            "Cpl",	
            "Cpu",	
            "Cpk",	
            "Cpm",	
            "Pp",	
            "Pl",	
            "Pu",	
            "Ppk",
            "end"	// do not modify
         };

        /// <summary>
        /// This field holds the same array reference as usEnglishStrings, not a copy of it.
        /// </summary>
        private static string[] currentDefaultStrings = usEnglishStrings;
        /// <summary>
        /// Every listed language code assigns usEnglishStrings, and any other code leaves the
        /// current table unchanged. Because the same array is reused, edits made earlier through
        /// SetString or the setters remain in effect after this call.
        /// </summary>
        public static void InitSPCChartStrings(int i)
        {
            switch (i)
            {
                case ChartObj.CHART_LANGUAGE_US_ENGLISH:
                    currentDefaultStrings = usEnglishStrings;
                    break;
                case ChartObj.CHART_LANGUAGE_LATIN_EUROPEAN:
                    currentDefaultStrings = usEnglishStrings;
                    break;
                case ChartObj.CHART_LANGUAGE_JAPANESE:
                    currentDefaultStrings = usEnglishStrings;
                    break;
                case ChartObj.CHART_LANGUAGE_RUSSIAN:
                    currentDefaultStrings = usEnglishStrings;
                    break;
                case ChartObj.CHART_LANGUAGE_THAI:
                    currentDefaultStrings = usEnglishStrings;
                    break;
                case ChartObj.CHART_LANGUAGE_SIMPLIFIED_CHINESE:
                    currentDefaultStrings = usEnglishStrings;
                    break;
            }
        }
        /// <summary>
        ///  Gets a copy of the current default strings, or assigns values from the passed string array
        ///  to the current default strings.
        /// </summary>
        public static string[] CurrentDefaultStrings
        {
            get
            {
                // A new array is returned so callers can change the result without touching the
                // table. Entries 0 through (int)end are copied, which throws
                // IndexOutOfRangeException if the table is shorter than that.
                string[] defaultstrings = new string[currentDefaultStrings.Length];
                // Incrementing the enum steps through 0, 1, 2 up to (int)end. This reaches every
                // index only because the members are numbered without gaps.
                for (SPCStringEnum i = SPCStringEnum.start; i <= SPCStringEnum.end; i++)
                {
                    defaultstrings[(int)i] = SPCChartStrings.currentDefaultStrings[(int)i];
                }
                return defaultstrings;
            }
            set
            {
                // Only the shorter of the two lengths is copied. A three-element array replaces
                // entries 0 to 2 and leaves the rest, while extra entries in a longer array are
                // ignored. A null value throws at value.Length.
                int mlength = System.Math.Min(value.Length, currentDefaultStrings.Length);
                for (int i = 0; i < mlength; i++)
                {
                    SPCChartStrings.currentDefaultStrings[i] = value[i];
                }

            }
        }
        /// <summary>
        /// Assigns values from passed string array to the current default strings used for SPC chart
        /// display. The array passed must contain indices defined in the SPCStringEnum.
        /// </summary>
        /// <param name="value"></param>
        public static void SetCurrentDefaultStrings(string[] value)
        {
            // Uses the same copy rule as the CurrentDefaultStrings setter, writing into the shared
            // usEnglishStrings array.
            int mlength = System.Math.Min(value.Length, currentDefaultStrings.Length);
            for (int i = 0; i < mlength; i++)
            {
                SPCChartStrings.currentDefaultStrings[i] = value[i];
            }

        }
        /// <summary>
        /// Returns a string array of the current default strings used for
        /// SPC chart display
        /// </summary>
        /// <returns></returns>
        public static string[] GetCurrentDefaultStrings()
        {
            // Makes the same fresh, enum-bounded copy as the CurrentDefaultStrings getter.
            string[] defaultstrings = new string[currentDefaultStrings.Length];
            for (SPCStringEnum i = SPCStringEnum.start; i <= SPCStringEnum.end; i++)
            {
                defaultstrings[(int)i] = SPCChartStrings.currentDefaultStrings[(int)i];
            }
            return defaultstrings;
        }
        /// <summary>
        /// Returns the string associated with the index value the passed SPCStringEnum
        /// X = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultXBar);
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetString(SPCStringEnum value)
        {

            string returnvalue = "";
            // The bounds check makes a cast outside the table, such as (SPCStringEnum)500, return
            // an empty string instead of throwing.
            if (((int)value >= 0) && ((int)value < currentDefaultStrings.Length))
            {
                returnvalue = currentDefaultStrings[(int)value];
            }
            return returnvalue;
        }
        /// <summary>
        /// Sets the value of the default SPC string at the specified enum index.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string SetString(SPCStringEnum value, string s)
        {
            // Returns the value being replaced. For an index outside the table, nothing is stored
            // and an empty string is returned.
            string returnvalue = "";
            if (((int)value >= 0) && ((int)value < currentDefaultStrings.Length))
            {
                returnvalue = currentDefaultStrings[(int)value];
                currentDefaultStrings[(int)value] = s;
            }
            return returnvalue;
        }


    }
}
