/*
 * Tests three parts of the server proxies. The sequence manager numbers each key on its own and
 * makes callers wait while a number is locked. ProxyHelper stores the proxy host, port and
 * protocol in the registry. LegacyDirectorProxy converts a DataSet into an ADODB Recordset. The
 * recordset test reaches its private conversion by reflection.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ADODB;
using NordaLix.Server.Proxies;
using Xunit;

namespace ServerProxies.Tests
{
    public class ServerProxiesTests
    {
        [Fact]
        public void SequencesIncreasePerKeyWaitWhileLockedAndRevert()
        {
            // All calls share one timestamp.
            DateTime now = DateTime.UtcNow;
            // seqA and seqB each start at 1; asking for "SEQA" after an unlock without revert
            // gives 2, so keys match regardless of case.
            Assert.Equal(1, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 100, now));
            Assert.Equal(1, SequenceManagerClient.CreateNextSequenceAndLock("seqB", 100, now));
            SequenceManagerClient.UnlockSequence("seqA", false);
            Assert.Equal(2, SequenceManagerClient.CreateNextSequenceAndLock("SEQA", 100, now));

            // Locked: the caller waits out its time and gets 0.
            Assert.Equal(0, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 150, now));

            // Unlocked with revert while the caller waits: the caller gets the reverted number again.
            new Thread(() => { Thread.Sleep(150); SequenceManagerClient.UnlockSequence("seqA", true); }).Start();
            // The 5000 wait outlasts the 150 ms the thread sleeps before it reverts, so the number
            // 2 is handed out again.
            Assert.Equal(2, SequenceManagerClient.CreateNextSequenceAndLock("seqA", 5000, now));
        }

        [Fact]
        public void ProxyHelperWritesReadsAndReportsRegistrySettings()
        {
            // Mono keeps its registry in files; point it at a folder of this test.
            string dir = Path.Combine(Path.GetTempPath(), "mesreg" + Guid.NewGuid().ToString("N"));
            // Every registry read and write below then goes to the new empty folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
            try
            {
                string host;
                int port;
                MWProtocolType protocol;
                // With nothing stored, Get reports the defaults localhost, 80 and Tcp.
                Assert.False(ProxyHelper.DoProxyConfigRegistryValuesExist());
                ProxyHelper.GetProxyConfigRegistryValues(out host, out port, out protocol);
                Assert.Equal(Tuple.Create("localhost", 80, MWProtocolType.Tcp), Tuple.Create(host, port, protocol));

                // Values that were set read back exactly as written.
                ProxyHelper.SetProxyConfigRegistryValues("127.0.0.1", 8081, MWProtocolType.Http);
                Assert.True(ProxyHelper.DoProxyConfigRegistryValuesExist());
                ProxyHelper.GetProxyConfigRegistryValues(out host, out port, out protocol);
                Assert.Equal(Tuple.Create("127.0.0.1", 8081, MWProtocolType.Http), Tuple.Create(host, port, protocol));
            }
            finally
            {
                // Set may have created the folder, so it is removed recursively.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DataSetBecomesRecordsetWithAdoTypesAndFractionalDecimalsAsDouble()
        {
            // The columns are int, decimal with a fraction, whole decimal beyond int range, and
            // Guid.
            DataTable table = new DataTable("t");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Qty", typeof(decimal));
            table.Columns.Add("Whole", typeof(decimal));
            table.Columns.Add("Key", typeof(Guid));
            // A whole decimal past the range of int, and a column of a type read as text.
            table.Rows.Add(1, 2.5m, 5000000000m, Guid.NewGuid());
            // The second row leaves the whole and Guid columns null.
            table.Rows.Add(2, 3m, DBNull.Value, DBNull.Value);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);

            // The public calls fetch the DataSet from the server first, so the conversion is
            // reached through its private step.
            Recordset rs = (Recordset)typeof(LegacyDirectorProxy).GetMethod("ConvertToRecordset", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { ds });

            // The expected mapping is int to adInteger, fractional decimal to adDouble, large
            // whole decimal to adDecimal and Guid to text.
            Assert.Equal(new[] { "adInteger", "adDouble", "adDecimal", "adVarWChar" },
                         new[] { "id", "qty", "whole", "key" }.Select(name => FieldType(rs.Fields[name]).ToString()));
            Assert.Equal(2, rs.RecordCount);
            // The current record after conversion is the first row.
            Assert.Equal(new object[] { 1, 2.5m, 5000000000m }, new object[] { rs.Fields["id"].Value, rs.Fields["qty"].Value, rs.Fields["whole"].Value });
        }

        private static DataTypeEnum FieldType(Field field)
        {
            // The Field type's Type property is not public, so it is read by reflection.
            return (DataTypeEnum)field.GetType().GetProperty("Type", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field);
        }
    }
}
