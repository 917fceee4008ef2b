/*
 * Client proxy for the synchronous command contract. Each public call logs entry and exit, then
 * sends its request over the base class's Channel with this thread's ClientId and a fixed message
 * version of 1.0. Failures go to ProcessException. It rebuilds a MiddlewareException from a SOAP
 * string fault; any other error is wrapped, the channel is dropped and the shared endpoint and
 * configuration cache is cleared. IsRetryCondition then decides whether the call loop tries again
 * or throws, within the configured deadlock retry count. GetMessageDetails inspects command XML so
 * that heartbeat and password-bearing commands stay out of the trace log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using ArchestrA.Diagnostics;
using Fact.Common;
using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SyncCmdProxy : ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>
    {
        /// <summary>
        /// Endpoint path that every constructor passes to the base class.
        /// </summary>
        const string _endpointName = "/NordaLix.Server.Host/SyncCmdSvc";

        /// <summary>
        /// Static, so one cached endpoint and one set of config items serve every SyncCmdProxy
        /// instance on every thread. Every read and write locks the Type object of
        /// ProxyBase&lt;ISyncCmdContract&gt;, and ClearConfigCache nulls both fields under that
        /// same lock.
        /// </summary>
        private static ServiceEndpoint _ContractCachedEndpoint;
        private static IDictionary<string, string> _ContractConfigItems;

        #region Properties and Private Methods

        protected override ServiceEndpoint ContractCachedEndpoint
        {
            get 
            {
                ServiceEndpoint value;
                // The property uses the same lock as ClearConfigCache, so a read never interleaves
                // with a clear made from another thread.
                lock (typeof(ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>))
                {
                    value = _ContractCachedEndpoint;
                }
                return value;
            }

            set
            {
                lock (typeof(ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>))
                {
                    _ContractCachedEndpoint = value;
                }
            }
        }

        protected override IDictionary<string, string> ContractConfigItems
        {
            get 
            {
                IDictionary<string, string> value;
                lock (typeof(ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>)) 
                {
                    value = _ContractConfigItems;
                }
                return value;
            }

            set 
            {
                lock (typeof(ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>)) 
                {
                    _ContractConfigItems = value;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// default(MWProtocolType?) is a typed null. It makes the compiler pick the base
        /// constructor that takes a nullable protocol instead of the one that takes a string host.
        /// </summary>
        public SyncCmdProxy() : base(_endpointName, default(MWProtocolType?))
        {
        }

        public SyncCmdProxy(string host) : base(_endpointName, host)
        {
        }

        public SyncCmdProxy(string host, MWProtocolType type) : base(_endpointName, host, type)
        {
        }

        public SyncCmdProxy(string host, int httpPort) : base(_endpointName, host, httpPort)
        {
        }

        public SyncCmdProxy(string host, int httpPort, MWProtocolType type) : base(_endpointName, host, httpPort, type)
        {
        }

        #endregion 

        #region ClientId

        public override string ClientId
        {
            get
            {
                // Appends the managed thread id. For example, a base id "Client7" read on thread
                // 12 gives "Client7.12". The same proxy used from two threads therefore sends two
                // different ids, so calls that belong together, such as StartTransaction followed
                // by CommitTransaction, must run on one thread to carry the same id.
                return BaseClientId + "." + Thread.CurrentThread.ManagedThreadId.ToString();
            }
        }

        #endregion

        #region Public Methods

        //+************************************
        //+ ISynchCmdContract Methods
        //+************************************
        public double GetServerMsgVersion()
        {
            // Unlike the other calls, this one has no retry loop and never drops the channel or
            // clears the cache. A string fault is rebuilt and rethrown, and any other error is
            // wrapped as Critical and thrown.
            Logger.LogEntryExit("ENTER SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "]");

            double serverMsgVersion = 0.0;
            try
            {                
                Logger.LogTrace("SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "] Client Version [" + 1.0 + "]");
                serverMsgVersion = Channel.GetServerMsgVersion(ClientId);
                Logger.LogTrace("SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "] Returned Server Version [" + serverMsgVersion + "]");
            }
            catch (FaultException<string> mwSoapFaultEx)
            {
                // The fault detail carries a serialized MiddlewareException, which is rebuilt here
                // so the caller gets the server's own error type and message.
                MiddlewareException mwEx = MiddlewareException.DeSerialize(mwSoapFaultEx.Detail);
                Logger.LogWarning("SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "] --> " + mwEx.VerboseMessage);
                throw mwEx;
            }
            catch (Exception ex)
            {
                MiddlewareException mwEx = new MiddlewareException("Failed to send request to Middleware Server. This can happen if there are network issues or if the server is unavailable.", MiddlewareExceptionType.Critical, ex);
                Logger.LogWarning("SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "] --> " + mwEx.VerboseMessage);
                throw mwEx;
            }

            Logger.LogEntryExit("EXIT SyncCmdProxy.GetServerMsgVersion - ClientId [" + ClientId + "]");
            return serverMsgVersion;
        }

        /// <summary>
        /// All the retrying calls share this loop shape. The loop ends only by break after a
        /// successful call, or by throwing the non-null exception that ProcessException returns. A
        /// null return means retry, and retryCount counts the failed attempts before the current
        /// one.
        /// </summary>
        public void StartTransaction()
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.StartTransaction - ClientId [" + ClientId + "]");
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace("SyncCmdProxy.StartTransaction - ClientId [" + ClientId + "]");
                    Channel.StartTransaction(ClientId, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    // The command text is passed as empty, so ProcessException and
                    // IsRetryCondition never write an XML line for transaction failures.
                    MiddlewareException mwEx = ProcessException(ex, "StartTransaction", "", ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.StartTransaction - ClientId [" + ClientId + "]");
        }

        /// <summary>
        /// Uses the same retry loop as StartTransaction and sends the same ClientId, so it must run
        /// on the thread that started the transaction.
        /// </summary>
        public void CommitTransaction()
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.CommitTransaction - ClientId [" + ClientId + "]");
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace("SyncCmdProxy.CommitTransaction - ClientId [" + ClientId + "]");
                    Channel.CommitTransaction(ClientId, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    MiddlewareException mwEx = ProcessException(ex, "CommitTransaction", "", ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.CommitTransaction - ClientId [" + ClientId + "]");
        }

        /// <summary>
        /// Uses the same retry loop and thread rule as CommitTransaction.
        /// </summary>
        public void AbortTransaction()
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.AbortTransaction - ClientId [" + ClientId + "]");
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace("SyncCmdProxy.AbortTransaction - ClientId [" + ClientId + "]");
                    Channel.AbortTransaction(ClientId, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    MiddlewareException mwEx = ProcessException(ex, "AbortTransaction", "", ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.AbortTransaction - ClientId [" + ClientId + "]");
        }

        public string ExecCmd(string xmlRequest)
        {
            // Passing null for both values makes the full overload fill them in from the calling
            // thread's culture and the local time zone.
            return ExecCmd(xmlRequest, null, null);
        }

        public string ExecCmd(string xmlRequest, string culture, string region)
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.ExecCmd - ClientId [" + ClientId + "]");

            // The check comes before any server call, so an empty command fails at once, with no
            // retry and no exit log entry.
            if (string.IsNullOrEmpty(xmlRequest))
            {
                throw new MiddlewareException("XML command must not be null or empty", MiddlewareExceptionType.Critical);
            }

            // Only null is replaced. An empty string is sent to the server as it is.
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentCulture.Name;
            }

            if (region == null)
            {
                region = TimeZoneInfo.Local.Id;
            }

            // Computed once, outside the loop, so every attempt, the server call and the failure
            // logging all use the same logging decision.
            MessageDetails details = GetMessageDetails(xmlRequest);

            string response = "";
            int retryCount = 0;
            do
            {
                try
                {
                    if (!details.HasFlag(MessageDetails.IsNonVerboseLog))
                    {
                        Logger.LogTrace(string.Format("SyncCmdProxy.ExecCmd - ClientId [{0}] Culture [{1}] Region [{2}]\r\n\r\nCOMMAND XML: {3}", ClientId, culture, region, xmlRequest));
                    }
                    // The details flags go to the server as well as steering local logging.
                    response = Channel.ExecCmd(xmlRequest, ClientId, culture, region, 1.0, details);
                    //If we get back a null, just return a blank string
                    if (response == null)
                    {
                        response = "";
                    }
                    if (!details.HasFlag(MessageDetails.IsNonVerboseLog))
                    {
                        Logger.LogTrace("SyncCmdProxy.ExecCmd - ClientId [" + ClientId + "]" + "\r\n\r\n" + "RESPONSE XML: " + response);
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // Passing details keeps the XML of a heartbeat or password command out of the
                    // failure log.
                    MiddlewareException mwEx = ProcessException(ex, "ExecCmd", xmlRequest, ClientId, retryCount, details);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);

            Logger.LogEntryExit("EXIT SyncCmdProxy.ExecCmd - ClientId [" + ClientId + "]");
            return response;
        }

        /// <summary>
        /// Culture and region always come from the calling thread and the local time zone. The
        /// DataSet returned by the channel is passed back unchanged, so it may be null.
        /// </summary>
        public DataSet GetDSbySQL(string sql)
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.GetDSbySQL - ClientId [" + ClientId + "]");

            if (string.IsNullOrEmpty(sql))
            {
                throw new MiddlewareException("SQL argument must not be null or empty", MiddlewareExceptionType.Critical);
            }

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string region = TimeZoneInfo.Local.Id;

            DataSet ds = null;
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace(string.Format("SyncCmdProxy.GetDSbySQL - ClientId [{0}] Culture [{1}] Region [{2}]\r\n\r\nSQL: {3}", ClientId, culture, region, sql));
                    ds = Channel.GetDSbySQL(sql, ClientId, culture, region, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    // This overload uses MessageDetails.None, so on final failure the SQL text is
                    // written to the error XML log.
                    MiddlewareException mwEx = ProcessException(ex, "GetDSbySQL", sql, ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.GetDSbySQL - ClientId [" + ClientId + "]");
            return ds;
        }

        /// <summary>
        /// Same flow as GetDSbySQL, but the result is the string the channel returns, passed back
        /// unchanged.
        /// </summary>
        public string GetDSbySQLasXML(string sql)
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.GetDSbySQLasXML - ClientId [" + ClientId + "]");

            if (string.IsNullOrEmpty(sql))
            {
                throw new MiddlewareException("SQL argument must not be null or empty", MiddlewareExceptionType.Critical);
            }

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string region = TimeZoneInfo.Local.Id;

            string dataSet = "";
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace(string.Format("SyncCmdProxy.GetDSbySQLasXML - ClientId [{0}] Culture [{1}] Region [{2}]\r\n\r\nSQL: {3}", ClientId, culture, region, sql));
                    dataSet = Channel.GetDSbySQLasXML(sql, ClientId, culture, region, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    MiddlewareException mwEx = ProcessException(ex, "GetDSbySQLasXML", sql, ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.GetDSbySQLasXML - ClientId [" + ClientId + "]");
            return dataSet;
        }

        /// <summary>
        /// Unlike ExecCmd, the request is not run through GetMessageDetails, so its XML is traced
        /// on every attempt and logged on final failure.
        /// </summary>
        public DataSet GetDS(string xmlRequest)
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.GetDS - ClientId [" + ClientId + "]");

            if (string.IsNullOrEmpty(xmlRequest))
            {
                throw new MiddlewareException("XML command must not be null or empty", MiddlewareExceptionType.Critical);
            }

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string region = TimeZoneInfo.Local.Id;

            DataSet ds = null;
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace(string.Format("SyncCmdProxy.GetDS - ClientId [{0}] Culture [{1}] Region [{2}]\r\n\r\nREQUEST XML: {3}", ClientId, culture, region, xmlRequest));
                    ds = Channel.GetDS(xmlRequest, ClientId, culture, region, 1.0);
                    
                    break;
                }
                catch (Exception ex)
                {
                    MiddlewareException mwEx = ProcessException(ex, "GetDS", xmlRequest, ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.GetDS - ClientId [" + ClientId + "]");
            return ds;
        }

        /// <summary>
        /// Same flow as GetDS, but the result is the string the channel returns.
        /// </summary>
        public string GetDSasXML(string xmlRequest)
        {
            Logger.LogEntryExit("ENTER SyncCmdProxy.GetDSBAsXML - ClientId [" + ClientId + "]");

            if (string.IsNullOrEmpty(xmlRequest))
            {
                throw new MiddlewareException("XML command must not be null or empty", MiddlewareExceptionType.Critical);
            }

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string region = TimeZoneInfo.Local.Id;

            string dataSet = "";
            int retryCount = 0;
            do
            {
                try
                {
                    Logger.LogTrace(string.Format("SyncCmdProxy.GetDSasXML - ClientId [{0}] Culture [{1}] Region [{2}]\r\n\r\nREQUEST XML: {3}", ClientId, culture, region, xmlRequest));
                    dataSet = Channel.GetDSasXML(xmlRequest, ClientId, culture, region, 1.0);
                    break;
                }
                catch (Exception ex)
                {
                    MiddlewareException mwEx = ProcessException(ex, "GetDSasXML", xmlRequest, ClientId, retryCount);
                    if (mwEx != null)
                    {
                        throw mwEx;
                    }
                }

                retryCount++;

            } while (true);
            Logger.LogEntryExit("EXIT SyncCmdProxy.GetDSBAsXML - ClientId [" + ClientId + "]");
            return dataSet;
        }

        /// <summary>
        /// Static and public, and it clears the cache for every SyncCmdProxy instance, not only the
        /// caller. ProcessException also calls it after any error that is not a string fault.
        /// </summary>
        public static void ClearConfigCache()
        {
            Logger.LogEntryExit(string.Format("ENTER SyncCmdProxy.ClearConfigCache"));

            lock (typeof(ProxyBase<NordaLix.Server.Contracts.ISyncCmdContract>))
            {
                _ContractCachedEndpoint = null;
                _ContractConfigItems = null;
            }

            Logger.LogEntryExit(string.Format("EXIT SyncCmdProxy.ClearConfigCache"));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Process the exception.
        /// </summary>
        private MiddlewareException ProcessException(Exception ee, string methodName, string cmd, string ClientId, int retryCnt)
        {
            // MessageDetails.None means a non-empty cmd is always written to the error XML log
            // when the call gives up.
            return ProcessException(ee, methodName, cmd, ClientId, retryCnt, MessageDetails.None);
        }

        /// <summary>
        /// Process the exception.
        /// </summary>
        private MiddlewareException ProcessException(Exception ee, string methodName, string cmd, string ClientId, int retryCnt, MessageDetails messageDetails)
        {
            // Turns a caught exception into a MiddlewareException. It returns null to tell the
            // calling loop to try again, or the exception, already logged, for the caller to
            // throw.
            MiddlewareException mwEx = null;

            // This is an exact type test, so a subclass of FaultException<string>, or a fault with
            // another detail type, falls into the lost-connection branch.
            if (ee.GetType() == typeof(FaultException<string>))
            {
                FaultException<string> mwSoapFaultEx = (FaultException<string>)ee;
                mwEx = MiddlewareException.DeSerialize(mwSoapFaultEx.Detail);
            }
            else
            {
                // Any other error is treated as a lost connection. The channel is set to null and
                // the shared static cache is cleared, which affects every instance of this proxy.
                mwEx = new MiddlewareException(StringResource.ProxyLostConnError, MiddlewareExceptionType.Critical, ee);
                Channel = null;
                ClearConfigCache();
            }

            // The retry decision uses the converted exception, so wrapped connection errors are
            // also judged by MiddlewareException.IsRetryCondition.
            if (false == IsRetryCondition(mwEx, retryCnt, cmd, messageDetails))
            {
                string bodyText =  "SyncCmdProxy." + methodName + " - ClientId [" + ClientId + "] --> " + mwEx.VerboseMessage;
                string xmlText = "-->XML: " + cmd;
                // Exceptions that carry an MES exception type go to the validation error log flag
                // instead of a plain warning.
                if (mwEx.MESExceptionType != MESExceptionType.None)
                {
                    Logger.LogCustom(CustomLogFlags.LogValidationErrorFlag, bodyText);
                }
                else
                {
                    Logger.LogWarning(bodyText);
                }
                // The XML is written only when there is command text and the message is not marked
                // non-verbose.
                if (cmd.Length > 0 && (!messageDetails.HasFlag(MessageDetails.IsNonVerboseLog)))
                {
                    Logger.LogCustom(CustomLogFlags.LogErrorXMLFlag, xmlText);
                }

                return mwEx;
            }

            return null;
        }

        /// <summary>
        /// Is this a retry condition?
        /// </summary>
        /// <returns>True or False</returns>
        private bool IsRetryCondition(MiddlewareException mex, int curRetryCnt, string xml, MessageDetails messageDetails)
        {
            // Configuration item for retry - max and wait
            int maxRetryCnt = GetConfigItemAsInteger(ConfigItemKey.DeadlockRetryCount, ConfigItemDefault.DeadlockRetryCount, 0, int.MaxValue);
            // Both limits are read again on every failure through GetConfigItemAsInteger, with the
            // ConfigItemDefault values and the range 0 to int.MaxValue. With a count of 6,
            // failures at curRetryCnt 0 to 5 may retry and the failure at 6 stops, so at most
            // seven attempts are made. A count of 0 allows no retry.
            int maxWaitTime = GetConfigItemAsInteger(ConfigItemKey.DeadlockRetryWaitMax, ConfigItemDefault.DeadlockRetryWaitMax, 0, int.MaxValue);

            // Max retry's have occurred
            if (curRetryCnt >= maxRetryCnt)
            {
                // Once the limit is reached, the method always returns false. The deadlock warning
                // is logged only when mex.IsRetryCondition(0) holds.
                if (mex.IsRetryCondition(0))
                {
                    Logger.LogWarning("Deadlock detected. The retry count has exceeded the limit of " + maxRetryCnt + ". Returning an error to caller. - ClientId [" + ClientId + "]");

                    if (xml.Length > 0 && (!messageDetails.HasFlag(MessageDetails.IsNonVerboseLog)))
                    {
                        Logger.LogCustom(CustomLogFlags.LogErrorXMLFlag, "-->XML: " + xml);
                    }
                }
                return false;
            }

            // Do we meet the retry conditions?
            if (mex.IsRetryCondition(maxWaitTime) && mex.ExceptionType != MiddlewareExceptionType.PipeConnectionClosed)
            {
                // A PipeConnectionClosed exception is never retried, even if it otherwise
                // qualifies. The log counts from one: curRetryCnt 0 with the default limit logs
                // "Retrying 1 of 6".
                Logger.LogCustom(CustomLogFlags.LogDeadlocksFlag, "Deadlock detected. Retrying " + (curRetryCnt + 1) + " of " + maxRetryCnt + " times. - ClientId [" + ClientId + "]");

                if (xml.Length > 0 && (!messageDetails.HasFlag(MessageDetails.IsNonVerboseLog)))
                {
                    Logger.LogCustom(CustomLogFlags.LogDeadlocksFlag, "-->XML: " + xml);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns IsNonVerboseLog when the text of any cmd element equals refreshheartbeat,
        /// ignoring case, or when any of the four password elements appears anywhere in the
        /// document; otherwise it returns None. All branches set the same flag, so the else-if
        /// order changes nothing in the result. Any exception while parsing leaves None, so
        /// malformed XML is logged in full.
        /// </summary>
        private static MessageDetails GetMessageDetails(string xmlRequest)
        {
            MessageDetails details = MessageDetails.None;
            try
            {
                XMLParser parser = new XMLParser();
                parser.LoadDoc(xmlRequest);
                // ToLowerInvariant makes "RefreshHeartbeat" and "REFRESHHEARTBEAT" match too.
                if (parser.GetElemText("//cmd", "").ToLowerInvariant() == "refreshheartbeat")
                {
                    details |= MessageDetails.IsNonVerboseLog;
                }

                if (parser.DoesElementExist("//user_pw") == true)
                {
                    details |= MessageDetails.IsNonVerboseLog;
                }
                else if (parser.DoesElementExist("//new_password") == true)
                {
                    details |= MessageDetails.IsNonVerboseLog;
                }
                else if (parser.DoesElementExist("//password") == true)
                {
                    details |= MessageDetails.IsNonVerboseLog;
                }
                else if (parser.DoesElementExist("//email_pw") == true)
                {
                    details |= MessageDetails.IsNonVerboseLog;
                }
            }
            catch
            {
            	// bad xml, cannot do anything here.
            }
            return details;
        }

        #endregion
    }
}
