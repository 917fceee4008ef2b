using System;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Control chart factors by subgroup size, and the plot object types that
    /// SPCControlPlotObjectData styles its lines by.
    /// </summary>
    public static class SPCControlParameters
    {
        /// <summary>
        /// Number of standard deviations a control limit lies from the target unless told otherwise.
        /// </summary>
        public const double defaultControlLimitSigmaLevel = 3.0;

        // Plot object types. They are the line types that SPCChartObjects hands to its plot
        // objects, so each line gets the style of its kind.
        public const int TARGETX_PLOT = SPCChartObjects.SPC_CONTROL_TARGET;
        public const int LCLX_PLOT = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_3;
        public const int UCLX_PLOT = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_3;
        public const int LCLR_PLOT = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_2;
        public const int UCLR_PLOT = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_2;
        public const int LCLRM2_PLOT = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_1;
        public const int UCLRM2_PLOT = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_1;
        public const int LCLRMR4_PLOT = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_0;
        public const int UCLRMR4_PLOT = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_0;
        public const int LCLRS3_PLOT = SPCChartObjects.SPC_LOWER_SPEC_LIMIT;
        public const int UCLRS3_PLOT = SPCChartObjects.SPC_UPPER_SPEC_LIMIT;
        public const int MEASURED_DATA = SPCChartObjects.SPC_MEASURED_VARIABLE;
        public const int SAMPLE_DATA = SPCChartObjects.SPC_SAMPLED_DATA;

        // Columns of the factor table.
        /// <summary>A2: X-bar limits are the grand mean +- A2 * mean range.</summary>
        public const int SPC_A2_CONTROL_PARAMETER = 0;
        /// <summary>A3: X-bar limits are the grand mean +- A3 * mean standard deviation.</summary>
        public const int SPC_A3_CONTROL_PARAMETER = 1;
        /// <summary>B4: the upper limit of a sigma chart is B4 * mean standard deviation.</summary>
        public const int SPC_B4_CONTROL_PARAMETER = 2;
        /// <summary>D4: the upper limit of a range chart is D4 * mean range.</summary>
        public const int SPC_D4_CONTROL_PARAMETER = 3;
        /// <summary>d2: the mean range of a subgroup is d2 * sigma.</summary>
        public const int SPC_D2_CONTROL_PARAMETER = 4;

        /// <summary>
        /// Factors for subgroups of 2 to 25, one row per size, columns A2, A3, B4, D4, d2 as
        /// published in the control chart factor tables (ASTM Manual on Presentation of Data and
        /// Control Chart Analysis; Montgomery, Introduction to Statistical Quality Control,
        /// Appendix VI).
        /// </summary>
        static readonly double[,] spcFactorTable =
        {
            // A2     A3     B4     D4     d2
            { 1.880, 2.659, 3.267, 3.267, 1.128 }, // n = 2
            { 1.023, 1.954, 2.568, 2.574, 1.693 }, // 3
            { 0.729, 1.628, 2.266, 2.282, 2.059 }, // 4
            { 0.577, 1.427, 2.089, 2.114, 2.326 }, // 5
            { 0.483, 1.287, 1.970, 2.004, 2.534 }, // 6
            { 0.419, 1.182, 1.882, 1.924, 2.704 }, // 7
            { 0.373, 1.099, 1.815, 1.864, 2.847 }, // 8
            { 0.337, 1.032, 1.761, 1.816, 2.970 }, // 9
            { 0.308, 0.975, 1.716, 1.777, 3.078 }, // 10
            { 0.285, 0.927, 1.679, 1.744, 3.173 }, // 11
            { 0.266, 0.886, 1.646, 1.717, 3.258 }, // 12
            { 0.249, 0.850, 1.618, 1.693, 3.336 }, // 13
            { 0.235, 0.817, 1.594, 1.672, 3.407 }, // 14
            { 0.223, 0.789, 1.572, 1.653, 3.472 }, // 15
            { 0.212, 0.763, 1.552, 1.637, 3.532 }, // 16
            { 0.203, 0.739, 1.534, 1.622, 3.588 }, // 17
            { 0.194, 0.718, 1.518, 1.608, 3.640 }, // 18
            { 0.187, 0.698, 1.503, 1.597, 3.689 }, // 19
            { 0.180, 0.680, 1.490, 1.585, 3.735 }, // 20
            { 0.173, 0.663, 1.477, 1.575, 3.778 }, // 21
            { 0.167, 0.647, 1.466, 1.566, 3.819 }, // 22
            { 0.162, 0.633, 1.455, 1.557, 3.858 }, // 23
            { 0.157, 0.619, 1.445, 1.548, 3.895 }, // 24
            { 0.153, 0.606, 1.435, 1.541, 3.931 }  // 25
        };

        /// <summary>
        /// Returns a control chart factor for a subgroup size. Sizes below 2 read the row of 2 (an
        /// individuals chart works from the moving range of two values); sizes above 25 read the
        /// row of 25.
        /// </summary>
        /// <param name="samplesize">Number of samples per subgroup.</param>
        /// <param name="parameter">One of the SPC_..._CONTROL_PARAMETER columns.</param>
        /// <returns>The factor.</returns>
        public static double GetSPCControlParameter(int samplesize, int parameter)
        {
            int row = Math.Min(Math.Max(samplesize, 2), 25) - 2;
            return spcFactorTable[row, parameter];
        }
    }
}
