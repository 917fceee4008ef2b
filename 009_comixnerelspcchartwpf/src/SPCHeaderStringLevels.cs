namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// How many header strings SPCChartBase puts above the table (HeaderStringsLevel); 0 shows none.
    /// </summary>
    public enum SPCHeaderStringLevels
    {
        /// <summary>Title, part number, chart number and date.</summary>
        LEVEL1 = 1,
        /// <summary>Adds part name, operation, operator and machine.</summary>
        LEVEL2 = 2,
        /// <summary>Adds specification limits, units, gage and zero-equals.</summary>
        LEVEL3 = 3
    }
}
