namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Display settings of numeric table cells.
    /// </summary>
    public static class TableDisplayDoublePlotData
    {
        /// <summary>
        /// Text shown in a table cell whose sampled value is missing or invalid.
        /// </summary>
        public const string INVALID_STRING = "-";
    }
}
