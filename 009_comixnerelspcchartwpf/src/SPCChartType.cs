namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Chart type numbers that SPCChartBase.SPCChartType and SPCControlChartData take. The variable
    /// chart types are the numbers the chart classes switch on (1 to 14); the attribute types are
    /// 21 and up. SPCControlChartData decides from this number which values it calculates for each
    /// sample and how it works out the control limits.
    /// </summary>
    public enum SPCChartType
    {
        /// <summary>X-bar chart (subgroup means) over a range chart.</summary>
        XBAR_AND_RANGE = 1,
        /// <summary>X-bar chart over a sigma (subgroup standard deviation) chart.</summary>
        XBAR_AND_SIGMA = 3,
        /// <summary>Individual values over the moving range of two consecutive values.</summary>
        INDIVIDUAL_RANGE = 5,
        /// <summary>X-bar and sigma chart for subgroups of variable size.</summary>
        XBAR_AND_SIGMA_VSS = 6,
        /// <summary>Upper and lower cumulative sums (C+ and C-) of the subgroup means.</summary>
        CUSUM = 12,
        /// <summary>Moving average over the moving range of the last MA_w values.</summary>
        MA_AND_MR = 13,
        /// <summary>Moving average over the moving standard deviation of the last MA_w values.</summary>
        MA_AND_MS = 14,
        /// <summary>Fraction defective (p chart).</summary>
        P = 21,
        /// <summary>Number defective (np chart).</summary>
        NP = 23,
        /// <summary>Number of defects (c chart).</summary>
        C = 24,
        /// <summary>Defects per unit (u chart).</summary>
        U = 27,
        /// <summary>Percent defective (p chart in percent).</summary>
        PERCENT_DEFECTIVE = 28,
        /// <summary>Defects per million opportunities.</summary>
        DPMO = 30,
        /// <summary>Pre-control chart of attribute data.</summary>
        PRECONTROL_ATTRIBUTES = 31,
        /// <summary>np chart variant; calculated like NP.</summary>
        NPUltraPlane = 32,
        /// <summary>p chart variant; calculated like P.</summary>
        PUltraPlane = 33,
        /// <summary>c chart variant; calculated like C.</summary>
        CUltraPlane = 34
    }
}
