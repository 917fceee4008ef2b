using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using NordaLix.Server.Proxies;
using Xunit;

namespace ServerProxies.Tests
{
    public class ServerProxiesTests
    {
        [Fact]
        public void SequencesIncreasePerKeyWaitWhileLockedAndRevert()
        {
            DateTime now = DateTime.UtcNow;
            Assert.Equal(1, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 100, now));
            Assert.Equal(1, SequenceManagerClient.CreateNextSequenceAndLock("seqB", 100, now));
            SequenceManagerClient.UnlockSequence("seqA", false);
            Assert.Equal(2, SequenceManagerClient.CreateNextSequenceAndLock("SEQA", 100, now));

            // Locked: the caller waits out its time and gets 0.
            Assert.Equal(0, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 150, now));

            // Unlocked with revert while the caller waits: the caller gets the reverted number again.
            new Thread(() => { Thread.Sleep(150); SequenceManagerClient.UnlockSequence("seqA", true); }).Start();
            Assert.Equal(2, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 5000, now));
        }

        [Fact]
        public void ProxyHelperWritesReadsAndReportsRegistrySettings()
        {
            // Mono keeps its registry in files; point it at a folder of this test.
            string dir = Path.Combine(Path.GetTempPath(), "mesreg" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
            try
            {
                string host;
                int port;
                MWProtocolType protocol;
                Assert.False(ProxyHelper.DoProxyConfigRegistryValuesExist());
                ProxyHelper.GetProxyConfigRegistryValues(out host, out port, out protocol);
                Assert.Equal(Tuple.Create("localhost", 80, MWProtocolType.Tcp), Tuple.Create(host, port, protocol));

                ProxyHelper.SetProxyConfigRegistryValues("127.0.0.1", 8081, MWProtocolType.Http);
                Assert.True(ProxyHelper.DoProxyConfigRegistryValuesExist());
                ProxyHelper.GetProxyConfigRegistryValues(out host, out port, out protocol);
                Assert.Equal(Tuple.Create("127.0.0.1", 8081, MWProtocolType.Http), Tuple.Create(host, port, protocol));
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DataSetBecomesAdoRowsetXml()
        {
            DataTable table = new DataTable("t");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Qty", typeof(decimal));
            table.Columns.Add("At", typeof(DateTime));
            table.Columns.Add("Done", typeof(bool));
            table.Rows.Add(1, "first", 2.5m, new DateTime(2012, 3, 4, 5, 6, 7), true);
            table.Rows.Add(2, DBNull.Value, 3m, new DateTime(2012, 3, 5), false);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);

            // The public calls fetch the DataSet from the server first, so the conversion is
            // reached through its two private steps.
            Type proxy = typeof(LegacyDirectorProxy);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            object rs = proxy.GetMethod("ConvertToRecordset", flags).Invoke(null, new object[] { ds });
            string xml = (string)proxy.GetMethod("RecordsetToXml", flags).Invoke(null, new[] { rs });

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882");
            ns.AddNamespace("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            ns.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
            ns.AddNamespace("z", "#RowsetSchema");
            string types = "";
            foreach (XmlElement column in doc.SelectNodes("//s:AttributeType", ns))
            {
                types += column.GetAttribute("name") + ":" + column.SelectSingleNode("s:datatype/@dt:type", ns).Value + " ";
            }
            Assert.Equal("id:int name:string qty:float at:dateTime done:boolean ", types);

            XmlNodeList rows = doc.SelectNodes("/xml/rs:data/z:row", ns);
            Assert.Equal(2, rows.Count);
            Assert.Equal("1|first|2.5|2012-03-04T05:06:07|True", Row((XmlElement)rows[0]));
            Assert.Equal("2||3|2012-03-05T00:00:00|False", Row((XmlElement)rows[1]));
            Assert.False(((XmlElement)rows[1]).HasAttribute("name"));
        }

        private static string Row(XmlElement row)
        {
            return string.Join("|", row.GetAttribute("id"), row.GetAttribute("name"), row.GetAttribute("qty"),
                row.GetAttribute("at"), row.GetAttribute("done"));
        }
    }
}
