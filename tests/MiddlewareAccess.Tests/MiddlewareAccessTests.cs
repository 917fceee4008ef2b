/*
 * Drives the middleware client against the shared test server of the MesServer collection:
 * commands go out as XML through SendXMLCmd, reads come back as DataSets through GetDS, and errors
 * surface as MiddlewareException. The XML comes from the builder classes, with small helpers for
 * single adds and raw SQL reads. Each test adds a Guid to its names so its filters match only its
 * own rows, even with rows left by other tests or earlier runs on the same server.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Xml;
using Fact.Common;
using MesServer.Testing;
using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;
using NordaLix.Server.Proxies;
using Xunit;

namespace MiddlewareAccess.Tests
{
    /// <summary>
    /// The middleware jobs of 005/007, through MiddlewareAccessFactory as 003 uses it, against the
    /// server stand-in.
    /// </summary>
    [Collection(MesServerCollection.Name)]
    public class MiddlewareAccessTests
    {
        [Fact]
        public void WriteReturnsIdentityAndLastEditAtAndGetDSReturnsTheRows()
        {
            // A plain instance with no transaction, so each command takes effect on its own.
            IMiddlewareAccess access = MiddlewareAccessFactory.CreateInstance();
            string name = "diameter-" + Guid.NewGuid();
            int first, second;
            DateTime lastEditAt;
            // Both adds use the same name, so the read below can find both of them by that name.
            access.SendXMLCmd(AddCharacteristic(name), out first, out lastEditAt);
            access.SendXMLCmd(AddCharacteristic(name), out second, out lastEditAt);

            Assert.True(second > first);
            // lastEditAt holds the value from the second add and is checked against the local
            // clock with a minute either way.
            Assert.InRange(lastEditAt, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            // A batch runs each of its requests; one that fails undoes the others.
            XMLBatchExecBuilder batch = new XMLBatchExecBuilder(1);
            batch.AddRequest("characteristic", StdWriteCommands.Add);
            batch.AddParam("char_name", name);
            batch.AddRequest("characteristic", StdWriteCommands.Add);
            batch.AddParam("char_name", name);
            access.SendXMLCmd(batch.Xml);
            // The builder still holds the two adds, so the second send carries three requests. The
            // update of id int.MaxValue fails, which undoes the two new adds of that send.
            batch.AddRequest("characteristic", StdWriteCommands.Update);
            batch.AddParam("char_id", int.MaxValue);
            Assert.Throws<MiddlewareException>(() => access.SendXMLCmd(batch.Xml));

            XMLReadBuilder read = new XMLReadBuilder("characteristic", "getall");
            read.AddFilter("char_name", name);
            DataTable rows = access.GetDS(read.Xml).Tables[0];
            // Four ids: the two single adds, then the two adds of the batch that committed, which
            // the test expects right after second, for example 10, 11, 12, 13. The batch that
            // failed adds none.
            Assert.Equal(new[] { first, second, second + 1, second + 2 }, rows.Rows.Cast<DataRow>().Select(r => (int)r["char_id"]).OrderBy(i => i));
            // The same rows are read again by raw SQL. The name is quoted straight into the SQL
            // and holds only letters, digits and hyphens.
            Assert.Equal(4, access.GetDS(BySql("select * from characteristic where char_name = '" + name + "'")).Tables[0].Rows.Count);
        }

        [Fact]
        public void ErrorsArriveAsMiddlewareExceptionWithTheirDescription()
        {
            IMiddlewareAccess access = MiddlewareAccessFactory.CreateInstance();

            // An error reply (result -1) to a command.
            XMLExecBuilder update = new XMLExecBuilder(1, "characteristic", StdWriteCommands.Update);
            update.AddParam("char_id", int.MaxValue);
            // A reply with result -1 shows up as the exception, and its message carries the
            // server's description.
            MiddlewareException replyError = Assert.Throws<MiddlewareException>(() => access.SendXMLCmd(update.Xml));
            Assert.Contains("No characteristic row", replyError.Message);

            // A fault to a read.
            MiddlewareException fault = Assert.Throws<MiddlewareException>(() => access.GetDS("<request><cmd>getall</cmd></request>"));
            Assert.Contains("has no object", fault.Message);
        }

        [Fact]
        public void CommittedTransactionKeepsItsRowsAndAbortedLeavesNone()
        {
            ITransactionalMiddlewareAccess transaction = MiddlewareAccessFactory.CreateTransactionalInstance();
            // Transaction control and the commands run on the same instance, so the adds below
            // join the open transaction.
            IMiddlewareAccess access = (IMiddlewareAccess)transaction;
            string plan = "plan-" + Guid.NewGuid();

            transaction.StartTransaction();
            access.SendXMLCmd(AddPlan(plan, "kept"));
            transaction.CommitTransaction();

            transaction.StartTransaction();
            access.SendXMLCmd(AddPlan(plan, "dropped"));
            access.SendXMLCmd(AddPlan(plan, "dropped too"));
            // Both adds of this transaction are dropped, so only the committed "kept" row stays
            // under the plan name.
            transaction.AbortTransaction();

            XMLReadBuilder read = new XMLReadBuilder("sample_plan", "getall");
            read.AddFilter("plan_name", plan);
            DataTable rows = access.GetDS(read.Xml).Tables[0];
            Assert.Equal(new[] { "kept" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["plan_desc"]));
        }

        [Fact]
        public void LiveSubscriptionGetsTheMatchingRowThatChanged()
        {
            IMiddlewareAccess access = MiddlewareAccessFactory.CreateInstance();
            BlockingCollection<DataSet> received = new BlockingCollection<DataSet>();
            // The filter ends in entity 71, so only changes to job_exec rows for that entity are
            // delivered.
            access.SubscribeToJobExecUpdates((sender, args) => received.Add(args.Element), "site", "line 1", 71, 0);
            // An instance that sends through the asynchronous proxy subscribes through the same broker.
            MiddlewareAccessFactory.CreateInstance(true, "tests").SubscribeToJobExecUpdates((sender, args) => received.Add(args.Element), "site", "line 1", 71, 0);

            // Entity 72 falls outside the filter and is written first, so any delivery for it
            // would appear before or among the two that are expected.
            access.SendXMLCmd(AddJobExec(72));
            access.SendXMLCmd(AddJobExec(71));

            DataSet data;
            for (int i = 0; i < 2; i++)
            {
                // Each take waits up to 20 seconds, since the updates arrive from the broker on
                // another thread.
                Assert.True(received.TryTake(out data, TimeSpan.FromSeconds(20)));
                Assert.Equal("71", data.Tables[0].Rows[0]["ent_id"]);
            }
            // No third DataSet, from the entity 72 row or elsewhere, has arrived by this point.
            Assert.Empty(received);
        }

        [Fact]
        public void LegacyDirectorReturnsTheRowsAsRowsetXml()
        {
            IMiddlewareAccess access = MiddlewareAccessFactory.CreateInstance();
            string type = "type-" + Guid.NewGuid();
            foreach (string freq in new[] { "hourly", "daily" })
            {
                XMLExecBuilder add = new XMLExecBuilder(1, "sample_freq", StdWriteCommands.Add);
                add.AddParam("freq_name", freq);
                add.AddParam("freq_type", type);
                access.SendXMLCmd(add.Xml);
            }

            XMLReadBuilder read = new XMLReadBuilder("sample_freq", "getall");
            read.AddFilter("freq_type", type);
            XmlDocument rowset = new XmlDocument();
            XmlDocument bySql = new XmlDocument();
            // The proxy is disposed once both replies are loaded.
            using (LegacyDirectorProxy director = new LegacyDirectorProxy())
            {
                rowset.LoadXml(director.GetRSasXML(read.Xml));
                bySql.LoadXml(director.GenericXMLRequest(BySql("select * from sample_freq where freq_type = '" + type + "' order by freq_id")));
            }

            foreach (XmlDocument doc in new[] { rowset, bySql })
            {
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                // The rowset XML puts its row elements in the "#RowsetSchema" namespace, so XPath
                // needs a prefix bound to it.
                ns.AddNamespace("z", "#RowsetSchema");
                // The SQL read sorts by freq_id, which is the order the rows were added. The
                // getall read is expected to return the same order.
                Assert.Equal(new[] { "hourly", "daily" },
                             doc.SelectNodes("//z:row", ns).Cast<XmlElement>().Select(r => r.GetAttribute("freq_name")));
            }
        }

        private static string BySql(string sql)
        {
            // The request is a GetBySQL message whose only content is the SQL text.
            XMLSPBuilder request = new XMLSPBuilder(SPMessageTypes.GetBySQL, 1);
            request.AddSQL(sql);
            return request.Xml;
        }

        private static string AddCharacteristic(string name)
        {
            XMLExecBuilder add = new XMLExecBuilder(1, "characteristic", StdWriteCommands.Add);
            add.AddParam("char_name", name);
            return add.Xml;
        }

        private static string AddPlan(string name, string description)
        {
            XMLExecBuilder add = new XMLExecBuilder(1, "sample_plan", "add");
            add.AddParam("plan_name", name);
            add.AddParam("plan_desc", description);
            return add.Xml;
        }

        private static string AddJobExec(int entId)
        {
            XMLExecBuilder add = new XMLExecBuilder(1, "job_exec", StdWriteCommands.Add);
            add.AddParam("ent_id", entId);
            add.AddParam("job_pos", 0);
            return add.Xml;
        }
    }
}
