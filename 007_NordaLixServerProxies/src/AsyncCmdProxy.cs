/*
 * Sends XML commands one way to the server over an MSMQ binding, stamping each with the caller's
 * culture, time zone, a UTC timestamp and, when a source key is given, a sequence number per
 * client and key. The endpoint and config dictionary are static fields shared by all instances,
 * read and written under a lock on the ProxyBase<IAsyncCmdContract> type object. CustomInitialize
 * builds them only while the endpoint is null, and ClearConfigCache resets them so the next
 * initialization rebuilds them. When a send fails, ExecCmd drops the channel and clears that cache
 * before wrapping the exception.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Collections.Generic;
using NordaLix.Server.Contracts;
using Fact.Common;

namespace NordaLix.Server.Proxies
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AsyncCmdProxy : ProxyBase<IAsyncCmdContract>
    {
        private const string _endpointName = "/NordaLix.Server.Host/AsyncCmdSvc";
        /// <summary>
        /// Set by both constructors to BaseClientId, a dot and the process id, for example
        /// "Client.4321" for base "Client" and process 4321.
        /// </summary>
        private string _ClientId = "";

        private static ServiceEndpoint _ContractCachedEndpoint = null;
        private static IDictionary<string, string> _ContractConfigItems = null;

        public AsyncCmdProxy() : base(_endpointName, MWProtocolType.Default) 
        {
            this._ClientId = BaseClientId + "." + System.Diagnostics.Process.GetCurrentProcess().Id;
        }

        public AsyncCmdProxy(string host) : base(_endpointName, host, MWProtocolType.Default)
        {
            this._ClientId = BaseClientId + "." + System.Diagnostics.Process.GetCurrentProcess().Id;
        }

        protected sealed override void CustomInitialize(string host, int httpPort, MWProtocolType protocolType)
        {
            // An earlier instance already built the shared endpoint, so the config items are left
            // as they are too.
            if (_ContractCachedEndpoint != null)
                return;

            #region Compute ContractCachedEndpoint

            // The queue address is the host with the shared queue path appended; the binding uses
            // no MSMQ security.
            EndpointAddress endpointAddress = new EndpointAddress("net.msmq://" + host + ContractCommon.QUEUEPATH);

            System.ServiceModel.Channels.Binding binding = new NetMsmqBinding(NetMsmqSecurityMode.None);

            binding.Name = "NordaLix.Server.Services.AsyncCmdSvc";

            ContractDescription contractDescription = new ContractDescription("NordaLix.Server.Contracts.IAsyncCmdContract");
          

            _ContractCachedEndpoint = new ServiceEndpoint(contractDescription, binding, endpointAddress);

            #endregion

            // Starts as an empty dictionary before SetClientProperties runs.
            _ContractConfigItems = new Dictionary<string, string>();

            #region Generate configData entries

            SetClientProperties();

            #endregion
        }

        /// <summary>
        /// Exposes the static field, so a value set through any instance is seen by all of them.
        /// </summary>
        protected override System.ServiceModel.Description.ServiceEndpoint ContractCachedEndpoint
        {
            get
            {
                lock (typeof(ProxyBase<IAsyncCmdContract>))
                {
                    return _ContractCachedEndpoint;
                }
            }
            set
            {
                lock (typeof(ProxyBase<IAsyncCmdContract>))
                {
                    _ContractCachedEndpoint = value;
                }
            }
        }

        protected override IDictionary<string, string> ContractConfigItems
        {
            get
            {
                lock (typeof(ProxyBase<IAsyncCmdContract>))
                {
                    return _ContractConfigItems;
                }
            }
            set
            {
                lock (typeof(ProxyBase<IAsyncCmdContract>))
                {
                    _ContractConfigItems = value;
                }
            }
        }

        private static IDictionary<string, string> InternalGetConfigData(string host, int httpPort)
        {
            return ProxyConfig.GetConfigData(host, httpPort);
        }

        public override string ClientId
        {
            get { return this._ClientId; }
        }

        public void ExecCmd(string xmlRequest)
        {
            ExecCmd(xmlRequest, "", "");
        }

        public void ExecCmd(string xmlRequest, string msgSourceKey, string msgSubSourceKey)
        {

            // Captured once so that the sequence request and the sent message carry the same
            // timestamp.
            string currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            string currentTimeZone = System.TimeZoneInfo.Local.Id;
            DateTime eventTimestamp = DateTime.UtcNow;
          
            string sequenceName = "";
            long sequence = 0;
            // With an empty or null source key, no sequence is taken: sequence stays 0,
            // sequenceName stays empty, and both unlock calls below are skipped because they test
            // sequence > 0.
            if(!string.IsNullOrEmpty(msgSourceKey))
            {
                
                // For example, client "Client.4321" and key "Orders" give the sequence name
                // "Client.4321_Orders".
                sequenceName = ClientId + "_" + msgSourceKey; 
                sequence = SequenceManagerClient.CreateNextSequenceAndLock(sequenceName, 
                                                                           2000,
                                                                           eventTimestamp
                                                                          );
                // A returned zero is treated as failure, and in that case no unlock is attempted.
                if (sequence == 0)
                    throw new MiddlewareException("Failed to get a sequence number to execute command", 
                                                   MiddlewareExceptionType.AsyncCommandExecFailed);
            }
            try
            {
                // Suppress makes the send run outside any ambient transaction the caller may have
                // open.
                using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
                {

                    Channel.ExecCmd(xmlRequest, 
                                    ClientId, 
                                    currentCulture, 
                                    currentTimeZone, 
                                    1,
                                    msgSourceKey, 
                                    msgSubSourceKey,
                                    sequence,
                                    eventTimestamp    
                                   );
                }

                // The success path passes false; the catch path passes true for the same sequence.
                if (sequence > 0)
                    SequenceManagerClient.UnlockSequence(sequenceName, false);
            }
            catch (Exception ex)
            {
                // This also runs when the success-path UnlockSequence call itself throws, so the
                // same sequence can then be unlocked a second time with true.
                if (sequence > 0)
                    SequenceManagerClient.UnlockSequence(sequenceName, true);
                Channel = null;  // we create a new binding next time
                ClearConfigCache(); // need to get refreshed service address info
                throw new MiddlewareException(ex, MiddlewareExceptionType.AsyncCommandExecFailed);
            }
        }

        /// <summary>
        /// Because this is static, it resets the shared state for every instance, and the next
        /// CustomInitialize rebuilds the endpoint.
        /// </summary>
        public static void ClearConfigCache()
        {
            lock (typeof(ProxyBase<IAsyncCmdContract>))
            {
                _ContractCachedEndpoint = null;
                _ContractConfigItems = null;
            }
        }
    }
}
