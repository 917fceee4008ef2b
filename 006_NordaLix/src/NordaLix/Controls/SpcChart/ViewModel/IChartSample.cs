/*
 * Defines one chart sample (id, timestamp, optional primary and secondary mean and deviation,
 * size, results) and a factory that builds it from summary values, with results added afterward.
 */
using System;

namespace NordaLix.Controls.SpcChart.ViewModel
{
    /// <summary>
    /// Automatic is explicitly 0, so a default value is Automatic; Compute is 1 and Preset is 2.
    /// </summary>
    internal enum ControlLimitSource
    {
        Automatic = 0,
        Compute,
        Preset
    }

    internal interface IChartSample
    {
        int SampleId { get; }

        DateTime TimeStamp { get; }

        double? PrimaryMean { get; }

        double? PrimaryStandardDeviation { get; }

        double? SecondaryMean { get; }

        double? SecondaryStandardDeviation { get; }

        int SampleSize { get; }

        double[] Results { get; }

        void AddResults(double result);

        void AddResults(double result, int sampleSize);

        void NormalizeResults(int maxSampleSize);

        void ClearResults();
    }

    internal interface IChartSampleFactory
    {
        IChartSample CreateChartSample(int sampleId, DateTime timeStamp, double? primaryMean, double? PrimaryStandardDeviation, double? SecondaryMean, double? SecondaryStandardDeviation);
    }
}
