/*
 * Runs the quality API's static wrappers end to end against the test server that the Quality
 * collection fixture starts once for all its classes. The definition tests create characteristics,
 * inspection specs, sampling plans and frequencies, mostly through Api.Call, and read them back
 * through the wrappers' own GetByKey and GetAll. The sample tests run a sample's steps and then
 * use Read to fetch the rows the server kept for each exec command, which shows the parameters
 * each wrapper sent. The chart tests compare single columns of the rows held for fixed filters,
 * most of them as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fact.Common;
using NordaLix.API.Quality;
using NordaLix.Client.MiddlewareAccess;
using Xunit;

namespace QualityAPI.Tests
{
    /// <summary>
    /// The quality API's jobs, through MiddlewareAccessFactory as the wrappers use it, against the
    /// server stand-in.
    /// </summary>
    [Collection(QualityCollection.Name)]
    public class QualityApiTests
    {
        #region Definitions

        [Fact]
        public void CharacteristicIsDefinedReadBackUpdatedAndDeleted()
        {
            // The Guid suffix keeps the name unique on the shared server, so the GetAll by name
            // below can match only this row.
            string name = "bore-" + Guid.NewGuid();
            // Api.Call fills every unnamed argument with null or a default and returns the out
            // values charId and lastEditAt by name.
            var added = Api.Call(typeof(Characteristic), "Add", new { sessionId = 1, charName = name, uomId = 3 });
            int charId = (int)added["charId"];

            Assert.Equal(name, Characteristic.GetByKey(charId).Tables[0].Rows[0]["char_name"]);
            // Only charName is set as a filter; the wrapper's DataSet comes back under the
            // "return" key.
            var byName = (DataSet)Api.Call(typeof(Characteristic), "GetAll", new { charName = name })["return"];
            Assert.Equal(new[] { charId }, byName.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r["char_id"]));

            // The previous lastEditAt goes in with the update, and MethodInfo.Invoke applies no
            // user-defined conversions, so charDesc must already be a DBString.
            var updated = Api.Call(typeof(Characteristic), "Update",
                new { sessionId = 1, charId, charName = name, charDesc = (DBString)"deep", uomId = 3, lastEditAt = added["lastEditAt"] });
            // The new timestamp may equal the old one but must not be earlier.
            Assert.True((DateTime)updated["lastEditAt"] >= (DateTime)added["lastEditAt"]);
            Assert.Equal("deep", Characteristic.GetByKey(charId).Tables[0].Rows[0]["char_desc"]);

            // After the delete, GetByKey returns an empty table rather than throwing.
            Characteristic.Delete(1, charId);
            Assert.Empty(Characteristic.GetByKey(charId).Tables[0].Rows);
        }

        [Fact]
        public void InspectionSpecIsLinkedToACharacteristicAndItsPlanUpdated()
        {
            int charId = (int)Api.Call(typeof(Characteristic), "Add", new { sessionId = 1, charName = "bore-" + Guid.NewGuid(), uomId = 1 })["charId"];
            int qmSpecId = (int)Api.Call(typeof(QmSpec), "Add", new { sessionId = 1, qmSpecName = "spec-" + Guid.NewGuid(), verId = "1", startEffLocal = DateTime.Now })["qmSpecId"];

            // The plan is set to 4 on the link, then changed to 5; DBInt is cast explicitly for
            // the same reflection reason.
            Api.Call(typeof(QmSpecCharLink), "Add", new { sessionId = 1, qmSpecId, charId, planId = (DBInt)4 });
            Api.Call(typeof(QmSpecCharLink), "UpdateSpecific", new { sessionId = 1, qmSpecId, charId, planId = (DBInt)5 });

            // Single also asserts that the spec and characteristic pair has exactly one link.
            DataRow link = QmSpecCharLink.GetByKey(qmSpecId, charId).Tables[0].Rows.Cast<DataRow>().Single();
            // plan_id comes back as text.
            Assert.Equal("5", link["plan_id"]);
        }

        [Fact]
        public void SamplingPlanGetsAFrequency()
        {
            int planId = (int)Api.Call(typeof(SamplePlan), "Add", new { sessionId = 1, planName = "plan-" + Guid.NewGuid(), sampleName = "S" })["planId"];
            // Each value is cast to the parameter's exact type, because reflection will not
            // convert it.
            int freqId = (int)Api.Call(typeof(SampleFreq), "Add", new { sessionId = 1, freqName = "hourly", freqType = (int?)1, interval = (DBDouble)1.0 })["freqId"];
            DateTime lastEditAt;
            SamplePlanFreqLink.Add(1, planId, freqId, null, out lastEditAt);

            // Only the plan is filtered on; the new plan must have exactly one frequency link.
            DataRow link = SamplePlanFreqLink.GetAll(planId, null, null, null).Tables[0].Rows.Cast<DataRow>().Single();
            // The id is formatted invariantly so that it matches the text column.
            Assert.Equal(freqId.ToString(CultureInfo.InvariantCulture), link["freq_id"]);
            Assert.Equal("hourly", SampleFreq.GetByKey(freqId).Tables[0].Rows[0]["freq_name"]);
        }

        #endregion

        #region Samples and results

        [Fact]
        public void SampleIsAddedPulledFinalizedAndCanceled()
        {
            var added = AddSample();
            int sampleId = (int)added["sampleId"];
            Assert.True(sampleId > 0);

            // Pulled, then final, then cancel; Cancel takes the add's lastEditAt by ref.
            Sample.SetSamplePulled(1, sampleId, "op", null);
            Sample.ToggleSampleFinalFlag(1, sampleId, true, "op", null);
            DateTime? lastEditAt = (DateTime)added["lastEditAt"];
            Sample.Cancel(1, sampleId, ref lastEditAt);

            // Each Read returns the rows kept for the named command, such as sample.pull, so the
            // operator shows as pulled_by.
            Assert.Equal("op", Read("sample", "pull", sampleId).Rows[0]["pulled_by"]);
            Assert.Equal("True", Read("sample", "final", sampleId).Rows[0]["final"]);
            // After the cancel, the sample's status reads "8".
            Assert.Equal("8", Sample.GetByKey(sampleId).Tables[0].Rows[0]["sample_status"]);

            int generated;
            // Only the line, spec and name are given; the out id must be greater than the first
            // sample's.
            Sample.GenerateSample(1, "line 1", null, "spec", "S-2", null, null, null, null, null, null, null, null, null, out generated);
            Assert.True(generated > sampleId);
            Assert.Equal("S-2", Read("sample", "generateasample", generated).Rows[0]["sample_name"]);
        }

        [Fact]
        public void ResultsAreRecordedForASample()
        {
            int sampleId = (int)AddSample()["sampleId"];
            int rowId;
            DateTime lastEditAt;
            // 12.5 must read back as text that matches 12.5.ToString() in the current culture.
            Result.Add(1, sampleId, 7, 1, 12.5, null, "op", DateTime.Now, null, null, out rowId, out lastEditAt);
            Assert.Equal(12.5.ToString(), Result.GetByKey(rowId).Tables[0].Rows[0]["result_value"]);

            string violations;
            // The first ResultAttribute has no third argument, and the second has 3.
            Result.RecordResultData(sampleId, "bore", "op", new[] { new ResultAttribute(1, 1.25f), new ResultAttribute(2, 2.5f, 3) }, out violations);

            XmlDocument sent = new XmlDocument();
            // The results are sent as one XML string in the resultsxml parameter, which is parsed
            // here.
            sent.LoadXml((string)Read("result", "recordresultdata", sampleId).Rows[0]["resultsxml"]);
            var results = sent.SelectNodes("//result").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "1", "2" }, results.Select(r => r.GetAttribute("value_order")));
            // The values are parsed with the current culture, so this assertion also checks the
            // culture they were written in.
            Assert.Equal(new[] { 1.25f, 2.5f }, results.Select(r => float.Parse(r.GetAttribute("result_value"), CultureInfo.CurrentCulture)));
            // GetAttribute returns "" when the attribute is missing, so the unsized result may
            // carry no act_sample_size at all.
            Assert.Equal(new[] { "", "3" }, results.Select(r => r.GetAttribute("act_sample_size")));
        }

        #endregion

        #region Chart reads

        [Fact]
        public void ChartReadsReturnTheRowsHeldForTheirFilters()
        {
            // The name overload takes one more argument than the id overload: 16 against 15.
            Assert.Equal(new[] { "1" }, Column(Sample.GetChartTypeByFilter(7, null, null, null, null, null, null, null, null, null, null, null, null, null, null), "chart_type"));
            Assert.Equal(new[] { "2" }, Column(Sample.GetChartTypeByFilter("shaft", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null), "chart_type"));
            Assert.Equal(new[] { "1", "2" }, Column(Sample.GetChartDataByFilter(7, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 1), "sample_id"));
            Assert.Equal(new[] { "1" }, Column(Sample.GetChartDataByFilter("bore", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 1), "sample_id"));
            Assert.Equal(new[] { "1", "4" }, Column(Sample.GetControlRules(3, 7), "rule_id"));
            Assert.Equal(new[] { "2.326" }, Column(Factor.GetByKey(5), "d2"));
        }

        #endregion

        /// <summary>
        /// Adds sample "S-1" with status 1; its out values sampleId and lastEditAt come back in the
        /// dictionary.
        /// </summary>
        private static Dictionary<string, object> AddSample()
        {
            return Api.Call(typeof(Sample), "Add", new { sessionId = 1, entId = 2, sampleName = (DBString)"S-1", requestedTimeLocal = DateTime.Now, sampleStatus = 1 });
        }

        /// <summary>
        /// The rows that the stand-in keeps for a sample's exec command "&lt;object&gt;.&lt;cmd&gt;".
        /// </summary>
        private static DataTable Read(string objectName, string cmd, int sampleId)
        {
            // Builds a read of the object and command, filtered on the sample id, and returns the
            // first table of the result.
            XMLReadBuilder read = new XMLReadBuilder(objectName, cmd);
            read.AddFilter("sample_id", sampleId);
            return MiddlewareAccessFactory.CreateInstance().GetDS(read.Xml).Tables[0];
        }

        private static string[] Column(DataSet data, string column)
        {
            // The explicit string cast throws on a DBNull or non-text value, so a missing column
            // fails the test.
            return data.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[column]).ToArray();
        }
    }
}
