/*
 * Builds chart samples behind the IChartSample interface by passing every argument straight to the
 * ChartSample constructor, which starts each sample with an empty result list.
 */
using System;

namespace NordaLix.Controls.SpcChart.ViewModel
{
  class ChartSampleFactory : IChartSampleFactory
  {
    public IChartSample CreateChartSample(int sampleId, DateTime timeStamp, double? primaryMean, double? primaryStandardDeviation, double? secondaryMean, double? secondaryStandardDeviation)
    {
      return new ChartSample(sampleId, timeStamp, primaryMean, primaryStandardDeviation, secondaryMean, secondaryStandardDeviation);
    }
  }
}
