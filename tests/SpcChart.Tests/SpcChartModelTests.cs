/*
 * Tests the SPC chart model against a test server loaded with SpcChartData.xml, and the chart
 * samples that ChartSampleFactory makes. The model tests look characteristics up by name and run
 * chart polling. Polling raises OnChartUpdateCheck repeatedly with the rows created after a given
 * time. The test gathers those updates in a ConcurrentQueue so that the handler and the test
 * thread can share them. The sample tests check how results set a sample's size, which sizes are
 * refused, and how a short sample is padded.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Fact.Common;
using MesServer.Testing;
using NordaLix.Client.MiddlewareAccess;
using NordaLix.Controls.SpcChart.Model;
using NordaLix.Controls.SpcChart.ViewModel;
using Xunit;

namespace SpcChart.Tests
{
    /// <summary>
    /// The stand-in with the rows of SpcChartData.xml.
    /// </summary>
    public class SpcChartServerFixture : MesServerFixture
    {
        /// <summary>
        /// Only the data file is passed, so the base constructor uses port 0 and picks a free port.
        /// </summary>
        public SpcChartServerFixture()
            : base(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SpcChartData.xml"))
        {
        }
    }

    [CollectionDefinition(Name)]
    public class SpcChartCollection : ICollectionFixture<SpcChartServerFixture>
    {
        public const string Name = "SpcChart";
    }

    /// <summary>
    /// The SPC chart model's reads and polling, through the quality API against the stand-in.
    /// </summary>
    [Collection(SpcChartCollection.Name)]
    public class SpcChartModelTests
    {
        /// <summary>
        /// ToString turns DBNull into "" instead of throwing.
        /// </summary>
        private static string[] Column(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void CharacteristicIdIsFoundByName()
        {
            using (SpcChartModel model = new SpcChartModel())
            {
                // "shaft" maps to 8 in the data, while an unknown or empty name gives null.
                Assert.Equal(8, model.GetCharacteristicId("shaft"));
                Assert.Null(model.GetCharacteristicId("no such characteristic"));
                Assert.Null(model.GetCharacteristicId(""));
            }
        }

        [Fact]
        public void PollingRaisesUpdatesOfTheLaterSamplesAtTheRateGivenUntilEnded()
        {
            using (SpcChartModel model = new SpcChartModel())
            {
                ConcurrentQueue<DataSet> updates = new ConcurrentQueue<DataSet>();
                // The handler is attached before polling starts, so no update is missed.
                model.OnChartUpdateCheck += (sender, e) => updates.Enqueue(e.Data);

                // As the view model does: the chart's data is read first, then polled for the
                // samples created after the newest one shown.
                Assert.Equal(new[] { "1", "2" }, Column(model.GetChartDataByFilter(7, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 1), "sample_id"));
                // Polling runs from an hour ago at a rate of 200; 1000 ms of waiting should give
                // about five updates, and 3 to 7 are accepted below.
                model.StartChartDataPolling(7, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 1, DateTime.UtcNow.AddHours(-1), 200);
                Assert.True(SpinWait.SpinUntil(() => updates.Count > 0, 5000));
                int first = updates.Count;
                Thread.Sleep(1000);
                int polled = updates.Count - first;
                // Until a newer sample exists, every update is empty.
                Assert.All(updates, data => Assert.Empty(data.Tables[0].Rows));

                // The stand-in keeps a named command's rows as the rows of the read of that name:
                // this adds sample 4, created now.
                XMLExecBuilder sample = new XMLExecBuilder(1, "sample", "GetChartDataByFilter");
                sample.AddParam("char_id", 7);
                sample.AddParam("chart_type", 1);
                sample.AddParam("sample_id", 4);
                sample.AddParam("created_at_utc", DateTime.UtcNow);
                MiddlewareAccessFactory.CreateInstance().SendXMLCmd(sample.Xml);
                // Waits up to five seconds for an update that carries rows.
                Assert.True(SpinWait.SpinUntil(() => updates.Any(data => data.Tables[0].Rows.Count > 0), 5000));
                model.EndChartDataPolling();
                // After 500 ms for any poll still in progress, the count must stay the same for
                // another 600 ms.
                Thread.Sleep(500);
                int ended = updates.Count;
                Thread.Sleep(600);

                Assert.InRange(polled, 3, 7);
                Assert.Equal(ended, updates.Count);
                // A non-empty update may carry only sample 4.
                Assert.All(updates.Where(data => data.Tables[0].Rows.Count > 0), data => Assert.Equal(new[] { "4" }, Column(data, "sample_id")));
            }
        }
    }

    /// <summary>
    /// A chart sample's results, made through the factory as the view model makes them.
    /// </summary>
    public class ChartSampleTests
    {
        private static IChartSample NewSample()
        {
            return new ChartSampleFactory().CreateChartSample(1, DateTime.Now, null, null, null, null);
        }

        [Fact]
        public void ResultsSetTheSizeAndShortSamplesArePaddedWithTheirMean()
        {
            IChartSample sample = NewSample();
            // Two unsized results set the size to 2; normalizing to 4 pads with their mean, (2 +
            // 4) / 2 = 3.
            sample.AddResults(2);
            sample.AddResults(4);
            Assert.Equal(2, sample.SampleSize);

            sample.NormalizeResults(4);
            Assert.Equal(new[] { 2.0, 4.0, 3.0, 3.0 }, sample.Results);
        }

        [Fact]
        public void SizedResultAfterOthersOrSizeZeroIsRefused()
        {
            IChartSample sample = NewSample();
            sample.AddResults(2);
            // A sized result after unsized ones throws, and so does a size of 0.
            Assert.Throws<ChartSampleException>(() => sample.AddResults(3, 5));
            Assert.Throws<ChartSampleException>(() => NewSample().AddResults(3, 0));

            IChartSample sized = NewSample();
            // A sized result sets the size to 5, and a later unsized result is then refused.
            sized.AddResults(3, 5);
            Assert.Equal(5, sized.SampleSize);
            Assert.Throws<ChartSampleException>(() => sized.AddResults(4));
        }
    }
}
