/*
 * Models one chart sample, with an identifier, a timestamp and optional statistics set at
 * construction, plus a list of results. Results are added either one at a time or as a single
 * result with an explicit sample size. NormalizeResults pads them with their average, and
 * ClearResults empties them.
 */
using System;
using System.Collections.Generic;

namespace NordaLix.Controls.SpcChart.ViewModel
{
  internal class ChartSample : IChartSample
  {
    /// <summary>
    /// Slots from numberOfResults onward are padding written by NormalizeResults; later additions
    /// overwrite them instead of appending.
    /// </summary>
    List<double> _Results;
    int numberOfResults;
    bool sampleSizeSet;

    public ChartSample(int sampleId, DateTime timeStamp, double? primaryMean, double? primaryStandardDeviation, double? secondaryMean, double? secondaryStandardDeviation)
    {
      this.SampleId = sampleId;
      this.TimeStamp = timeStamp;
      this.PrimaryMean = primaryMean;
      this.PrimaryStandardDeviation = primaryStandardDeviation;
      this.SecondaryMean = secondaryMean;
      this.SecondaryStandardDeviation = secondaryStandardDeviation;
      _Results = new List<double>();
    }

    public int SampleId { get; private set; }
    public DateTime TimeStamp { get; private set; }
    public double? PrimaryMean { get; private set; }
    public double? PrimaryStandardDeviation { get; private set; }
    public double? SecondaryMean { get; private set; }
    public double? SecondaryStandardDeviation { get; private set; }
    public int SampleSize { get; private set; }
    public double[] Results
    {
      get { return _Results.ToArray(); }
    }
    /// <summary>
    /// Each call counts as one observation, so SampleSize grows with every result; it throws once
    /// the two-argument overload has fixed the size.
    /// </summary>
    public void AddResults(double result)
    {
      if (sampleSizeSet)
        throw new ChartSampleException("No more results can be added if a sample size has been specified");
      if (numberOfResults == _Results.Count)
        _Results.Add(result);
      else
        _Results[numberOfResults] = result;
      numberOfResults++;
      this.SampleSize++;
    }
    public void AddResults(double result, int sampleSize)
    {
      // Only allowed while SampleSize is zero, so this must be the first result added; after it,
      // the one-argument overload throws as well.
      if (SampleSize != 0)
        throw new ChartSampleException("No more results can be added if a sample size has been specified");
      if (sampleSize == 0)
        throw new ChartSampleException("The sample size may not be zero");
      if (numberOfResults == _Results.Count)
        _Results.Add(result);
      else
        _Results[numberOfResults] = result;
      numberOfResults++;
      this.SampleSize = sampleSize;
      sampleSizeSet = true;
    }
    public void NormalizeResults(int maxSampleSize)
    {
      // Example: results 2 and 4 with maxSampleSize 4 become [2, 4, 3, 3] while numberOfResults
      // stays 2, so a following AddResults(5) overwrites slot 2; with no results the average is
      // 0/0, NaN.
      if (numberOfResults < maxSampleSize)
      {
        double average = 0.0d;
        int i;
        for (i = 0; i < numberOfResults; i++)
        {
          average += _Results[i];
        }
        average /= numberOfResults;
        for (int j = numberOfResults; j < _Results.Count; j++)
          _Results[j] = average;
        for (int k = _Results.Count; k < maxSampleSize; k++)
          _Results.Add(average);
      }
    }
    public void ClearResults()
    {
      _Results.Clear();
      numberOfResults = 0;
    }
  }
}
