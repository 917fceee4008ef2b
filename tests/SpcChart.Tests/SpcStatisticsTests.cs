using com.ixnerel.chart2dwpf;
using com.ixnerel.spcchartwpf;
using Xunit;

namespace SpcChart.Tests
{
    /// <summary>
    /// The SPC library's statistics, which run without WPF: array statistics, the normal
    /// distribution, the bounds of the control chart factor table and the X-bar and range values
    /// of subgroups.
    /// </summary>
    public class SpcStatisticsTests
    {
        [Fact]
        public void ArrayStatistics_SumMeanRangeAndStandardDeviation()
        {
            double[] data = { 2, 4, 4, 4, 5, 5, 7, 9 };

            Assert.Equal(40.0, SPCArrayStatistics.GetSum(data), 10);
            // double.MaxValue marks a missing value, also in the first place.
            Assert.Equal(6.0, SPCArrayStatistics.GetSum(new double[] { double.MaxValue, 2, 4 }), 10);
            Assert.Equal(5.0, SPCArrayStatistics.GetMean(data), 10);
            Assert.Equal(7.0, SPCArrayStatistics.GetRange(data), 10);
            // Population (divide by n) and sample (n - 1) standard deviation: sum of squares 32.
            Assert.Equal(2.0, SPCArrayStatistics.GetStandardDeviation(data, true), 10);
            Assert.Equal(System.Math.Sqrt(32.0 / 7.0), SPCArrayStatistics.GetStandardDeviation(data, false), 10);
        }

        [Fact]
        public void NormalDistribution_CdfAndInverse()
        {
            Assert.Equal(0.5, SPCArrayStatistics.NormCDF(0.0), 7);
            Assert.Equal(0.9750021, SPCArrayStatistics.NormCDF(1.96), 6);
            Assert.Equal(0.0249979, SPCArrayStatistics.NormCDF(-1.96), 6);
            Assert.Equal(0.8413447, SPCArrayStatistics.NormP(1.0), 7);
            Assert.Equal(0.1586553, SPCArrayStatistics.NormP(-1.0), 7);
            // The inverse is a rational approximation good to 4.5e-4, clamped beyond 0.001/0.999.
            Assert.InRange(SPCArrayStatistics.InverseNormP(0.975), 1.9595, 1.9605);
            Assert.InRange(SPCArrayStatistics.InverseNormP(0.025), -1.9605, -1.9595);
            Assert.Equal(-3.09052, SPCArrayStatistics.InverseNormP(0.0001), 5);
        }

        [Fact]
        public void FactorTable_IndividualsAndSizesPastTheTableAreClamped()
        {
            // Individuals read the row of 2; sizes past the table read the row of 25.
            Assert.Equal(1.128, Factor(1, SPCControlParameters.SPC_D2_CONTROL_PARAMETER), 3);
            Assert.Equal(3.931, Factor(40, SPCControlParameters.SPC_D2_CONTROL_PARAMETER), 3);
        }

        [Fact]
        public void XBarAndRange_SubgroupValuesAndTheirMeans()
        {
            // The records an X-bar and range chart calculates, fed the way the chart data feeds them.
            SPCCalculatedValueRecord xbar = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_MEAN_CALC, "MEAN");
            SPCCalculatedValueRecord range = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_RANGE_CALC, "RANGE");
            double[][] subgroups =
            {
                new double[] { 10, 12, 11, 13, 9 },
                new double[] { 11, 11, 12, 10, 11 },
                new double[] { 14, 12, 13, 12, 14 }
            };
            foreach (double[] subgroup in subgroups)
            {
                DoubleArray samples = new DoubleArray(subgroup);
                xbar.SetCalculatedValue(samples, samples.Length);
                range.SetCalculatedValue(samples, samples.Length);
            }

            Assert.Equal(new double[] { 11, 11, 13 }, xbar.CalculatedValues);
            Assert.Equal(new double[] { 4, 2, 2 }, range.CalculatedValues);
            Assert.Equal(35.0 / 3.0, xbar.GetCalculatedValueStatistic(ChartCalcEngine.MEAN), 10);
            Assert.Equal(8.0 / 3.0, range.GetCalculatedValueStatistic(ChartCalcEngine.MEAN), 10);
        }

        /// <summary>
        /// History statistics over the values the records store: a percent stays a percent, a
        /// pooled range is in the units of the ranges, and a weighted mean pairs each value with
        /// its own group size after the newest value is deleted.
        /// </summary>
        [Fact]
        public void HistoryStatistics_PercentPooledRangeAndWeightedMeanAfterDelete()
        {
            SPCCalculatedValueRecord percent = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_PERCENT_DEFECTIVE_PARTS_CALC, "PCT");
            percent.SetCalculatedValue(new DoubleArray(new double[] { 1 }), 10);
            percent.SetCalculatedValue(new DoubleArray(new double[] { 3 }), 10);
            Assert.Equal(20.0, percent.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_PERCENT_DEFECTIVE_PARTS_CALC), 10);

            // Ranges 2 (n = 2) and 4 (n = 3): sqrt((4 * 1 + 16 * 2) / (5 - 2)).
            SPCCalculatedValueRecord range = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_RANGE_VSS_CALC, "RANGE");
            range.SetCalculatedValue(new DoubleArray(new double[] { 0, 2 }), 2);
            range.SetCalculatedValue(new DoubleArray(new double[] { 0, 4, 4 }), 3);
            Assert.Equal(System.Math.Sqrt(12.0), range.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_RANGE_VSS_CALC), 10);

            // Means 10 (n = 4) and 13 (n = 2), after a mean of 6 values was added and deleted.
            SPCCalculatedValueRecord mean = new SPCCalculatedValueRecord(SPCCalculatedValueRecord.SPC_MEAN_VSS_CALC, "MEAN");
            mean.SetCalculatedValue(new DoubleArray(new double[] { 10, 10, 10, 10 }), 4);
            mean.SetCalculatedValue(new DoubleArray(new double[] { 1, 1, 1, 1, 1, 1 }), 6);
            mean.Delete();
            mean.SetCalculatedValue(new DoubleArray(new double[] { 13, 13 }), 2);
            Assert.Equal(11.0, mean.GetCalculatedValueStatistic(SPCCalculatedValueRecord.SPC_MEAN_VSS_CALC), 10);
        }

        private static double Factor(int samplesize, int parameter)
        {
            return SPCControlParameters.GetSPCControlParameter(samplesize, parameter);
        }
    }
}
