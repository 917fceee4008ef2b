namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Constants of the calculation engine that SPCChartBase reads when it lays out the table.
    /// </summary>
    public static class ChartCalcEngine
    {
        /// <summary>
        /// Statistic type for the mean of a value history (GetCalculatedValueStatistic).
        /// </summary>
        public const int MEAN = SPCCalculatedValueRecord.SPC_MEAN_CALC;
        /// <summary>
        /// Alarm index of a sample without an alarm. It is index 0 of the control limit records,
        /// the primary target record, whose limit type is LIMIT_NONE and never alarms.
        /// </summary>
        public const int NO_ALARM = 0;
    }
}
