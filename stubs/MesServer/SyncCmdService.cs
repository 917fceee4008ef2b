// Part of the middleware server stand-in (see Program.cs): SyncCmdSvc, the synchronous command
// service. Commands answer with the reply XML (an error as result -1); a read or transaction that
// fails answers with a fault carrying the serialized MiddlewareException, as the proxies expect.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using Fact.Common;
using NordaLix.Server.Contracts;

namespace MesServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SyncCmdService : ISyncCmdContract
    {
        /// <summary>
        /// The message version this server speaks, the one the proxies send.
        /// </summary>
        private const double MessageVersion = 1.0;

        private readonly Store _store;

        public SyncCmdService(Store store)
        {
            _store = store;
        }

        public double GetServerMsgVersion(string clientId)
        {
            return MessageVersion;
        }

        public void StartTransaction(string clientId, double ver)
        {
            _store.StartTransaction(clientId);
        }

        public void CommitTransaction(string clientId, double ver)
        {
            Guard(() => { _store.EndTransaction(clientId, true); return 0; });
        }

        public void AbortTransaction(string clientId, double ver)
        {
            Guard(() => { _store.EndTransaction(clientId, false); return 0; });
        }

        public string ExecCmd(string xmlRequest, string clientId, string culture, string region, double ver, MessageDetails details)
        {
            return _store.Exec(xmlRequest, clientId, Store.Culture(culture));
        }

        public DataSet GetDS(string xmlRequest, string clientId, string culture, string region, double ver)
        {
            return Guard(() => _store.Read(xmlRequest, Store.Culture(culture)));
        }

        public string GetDSasXML(string xmlRequest, string clientId, string culture, string region, double ver)
        {
            return AsXml(GetDS(xmlRequest, clientId, culture, region, ver));
        }

        public DataSet GetDSbySQL(string sql, string clientId, string culture, string region, double ver)
        {
            return Guard(() => _store.Sql(sql));
        }

        public string GetDSbySQLasXML(string sql, string clientId, string culture, string region, double ver)
        {
            return AsXml(GetDSbySQL(sql, clientId, culture, region, ver));
        }

        /// <summary>
        /// Turns a failure into the fault the proxies read: FaultException&lt;string&gt; whose
        /// detail is the serialized MiddlewareException.
        /// </summary>
        private static T Guard<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (Exception e)
            {
                MiddlewareException error = new MiddlewareException(e.Message, MiddlewareExceptionType.General);
                throw new FaultException<string>(MiddlewareException.Serialize(error), e.Message);
            }
        }

        private static string AsXml(DataSet set)
        {
            StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
            set.WriteXml(writer, XmlWriteMode.WriteSchema);
            return writer.ToString();
        }
    }
}
