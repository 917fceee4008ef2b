using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Settings shared by the batch attribute charts.
    /// </summary>
    public static class SPCConstants
    {
        /// <summary>
        /// X axis by sample index (batch number) rather than by time.
        /// </summary>
        public const int X_BY_INDEX = CartesianCoordinates.GENERIC;
        /// <summary>
        /// Chart value source of an attribute chart: its values are the calculated attribute
        /// statistics, not the sampled counts.
        /// </summary>
        public const int CHART_VALUE_ATTRIBUTE = SPCChartObjects.CALCULATED_VALUE_SOURCE;
        /// <summary>
        /// Index of the calculated value that holds the attribute statistic (p, np, c, u ...).
        /// </summary>
        public const int ATTRIBUTE_PBAR = 0;
    }
}
