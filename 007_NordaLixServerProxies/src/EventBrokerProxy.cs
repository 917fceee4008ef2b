/*
 * Keeps a client-side duplex WCF connection to an event broker service, through which callers
 * register data-change or deletion subscriptions and receive results back through their own
 * delegate. Each subscription goes into a per-instance list together with its callback and the
 * last record time and id it has received. The server pushes results through the
 * IDataChangeNotification methods, which look the subscription up by id and invoke its delegate.
 * CheckSubscriptions asks the server whether it still holds each subscription and resubscribes
 * from the stored position when it does not. On a communication failure the channel and a static
 * endpoint and config cache, shared by every instance, are dropped, and ReconnectIfNeeded rebuilds
 * them lazily before the next call. lock(this) guards the subscription list, and a lock on the
 * generic base type guards the shared cache and initialization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using ArchestrA.Diagnostics;

using Fact.Common;

using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// WCF callbacks into this class run concurrently and without a synchronization context, so
    /// DataChange, SubscriptionError and subscribe calls can overlap on different threads; list
    /// lookups and changes therefore take lock(this).
    /// </summary>
    [ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class EventBrokerProxy : ProxyBase<IEventBrokerContract>, IDataChangeNotification
    {
        /// <summary>
        /// Relative endpoint path that every constructor hands to the base class.
        /// </summary>
        private const string _endpointName = "/NordaLix.Server.Host/EventBrokerSvc";

        // once this is set once, then we'll never have to re-do it
        private static ServiceEndpoint _ContractCachedEndpoint;
        /// <summary>
        /// Config items shared by all instances, kept under the same lock as the endpoint and
        /// nulled together with it in ClearConfigCache.
        /// </summary>
        private static IDictionary<string, string> _ContractConfigItems;

        /// <summary>
        /// Sent on every server call to identify this proxy; it is set once in ConstructorHelper
        /// and never changed afterwards.
        /// </summary>
        private string _ClientId;
        /// <summary>
        /// Holds only subscriptions the server accepted, because each add happens after the server
        /// call returns without throwing. Adds and removes take lock(this); the entries also hold
        /// the resume positions used when resubscribing.
        /// </summary>
        private List<Subscription> _subscriptions = new List<Subscription>();

        #region Constructors

        /// <summary>
        /// Each of the five constructors passes the same endpoint path to the base, differing only
        /// in which host, port and protocol arguments reach it, and then runs ConstructorHelper.
        /// </summary>
        public EventBrokerProxy() : base(_endpointName, default(MWProtocolType?))
        {
            ConstructorHelper();
        }

        public EventBrokerProxy(string host) : base(_endpointName, host)
        {
            ConstructorHelper();
        }

        public EventBrokerProxy(string host, MWProtocolType type) : base(_endpointName, host, type)
        {
            ConstructorHelper();
        }

        public EventBrokerProxy(string host, int httpPort) : base(_endpointName, host, httpPort)
        {
            ConstructorHelper();
        }

        public EventBrokerProxy(string host, int httpPort, MWProtocolType type) :
            base(_endpointName, host, httpPort, type)
        {
            ConstructorHelper();
        }

        /// <summary>
        /// Registration ties this instance to EventBrokerHeartbeat until Dispose unregisters it,
        /// whichever constructor was used.
        /// </summary>
        private void ConstructorHelper() // to prevent duplicated code
        {
            // register ourselves with the broker heartbeat sender
            //
            EventBrokerHeartbeat.RegisterEventBroker(this);

            // The id is BaseClientId, a dot and the current process id; for process id 4312 it
            // ends in ".4312".
            _ClientId = BaseClientId + "." + Process.GetCurrentProcess().Id;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Redirects the base class's endpoint cache to the static field, so each instance reads
        /// and writes the one shared value under the same lock that ClearConfigCache and
        /// ReconnectIfNeeded use.
        /// </summary>
        protected override ServiceEndpoint ContractCachedEndpoint
        {
            get { lock (typeof (ProxyBase<IEventBrokerContract>)) return _ContractCachedEndpoint; }
            set { lock (typeof (ProxyBase<IEventBrokerContract>)) _ContractCachedEndpoint = value; }
        }

        /// <summary>
        /// Same redirection as ContractCachedEndpoint, but for the cached config items.
        /// </summary>
        protected override IDictionary<string, string> ContractConfigItems
        {
            get { lock (typeof (ProxyBase<IEventBrokerContract>)) return _ContractConfigItems; }
            set { lock (typeof (ProxyBase<IEventBrokerContract>)) _ContractConfigItems = value; }
        }

        public override string ClientId
        {
            get { return _ClientId; }
        }
        #endregion


        #region Event Broker Implementation

        /// <summary>
        /// Verifies each local subscription against the server and recovers any that are lost. It
        /// never throws: a reconnect failure or a failing server call turns into error callbacks on
        /// the affected subscriptions instead of an exception. A later call that finds the
        /// connection working sends those subscriptions a recovery callback.
        /// </summary>
        public void CheckSubscriptions()
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.CheckSubscriptions - ClientId [{0}]", ClientId));

            // Passing false makes ReconnectIfNeeded return true instead of throwing when
            // reconnection fails; it returns false when a channel already existed or Initialize
            // succeeded.
            bool communicationError = ReconnectIfNeeded(false);

            // The current thread's culture name and the local time-zone id are sent with any
            // resubscription in this pass.
            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string regionname = TimeZoneInfo.Local.Id;

            try
            {
                // With no subscriptions, a single check with a null id still contacts the server
                // for this ClientId; it is skipped when reconnection has just failed.
                if (_subscriptions.Count == 0 && ! communicationError)
                {
                    Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                     String.Format(
                                         "EventBrokerProxy.CheckSubscriptions - Checking EMPTY subscription - ClientId [{0}]",
                                         ClientId));

                    Channel.SubscriptionCheck(null, ClientId);

                    Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                        String.Format(
                            "EventBrokerProxy.CheckSubscriptions - ...done",
                            ClientId));
                }

                // Each subscription is handled in its own try block. Once one fails,
                // communicationError stays true, so the remaining ones in this pass skip the
                // server and take the error branch.
                for(int i = 0; i < _subscriptions.Count(); i++)
                {
                    Subscription subscription = _subscriptions[i];

                    try
                    {
                        Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                        String.Format(
                                            "EventBrokerProxy.CheckSubscriptions - Checking subscription [{9}] - TableOrView [{0}] ClientId [{1}] Culture [{2}] Region [{3}]" +
                                            "\r\nDataChange Column [{4}] DataChange Type [{5}] UTC Start Time [{6}] Start Id: [{7}] Filters:{8}",
                                            subscription.TableOrView, ClientId, culture, regionname,
                                            subscription.DataChangeColumnName, subscription.DataChangeColumnType.ToString(), subscription.LastRetrievedRecordTime, subscription.LastRetrievedRecordId,
                                            Filters2String(subscription.Filters), i));

                        // Because of short-circuit evaluation, SubscriptionCheck runs only while
                        // communication is good. A false result means the server lacks this id, so
                        // the subscription is re-registered under the same id, starting from the
                        // stored last time and id so delivery resumes after the last record
                        // already passed to the callback.
                        if (!communicationError && !Channel.SubscriptionCheck(subscription.SubscriptionId, ClientId))
                        {
                            // server doesn't know about it, perform historical subscription again

                            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                             String.Format(
                                                 "EventBrokerProxy.CheckSubscriptions - Resubscribing as historical - TableOrView [{0}] ClientId [{1}] Culture [{2}] Region [{3}]" +
                                                 "\r\nDataChange Column [{4}] DataChange Type [{5}] UTC Start Time [{6}] Start Id: [{7}] Filters:{8}",
                                                 subscription.TableOrView, ClientId, culture, regionname,
                                                 subscription.DataChangeColumnName, subscription.DataChangeColumnType.ToString(), subscription.LastRetrievedRecordTime, subscription.LastRetrievedRecordId,
                                                 Filters2String(subscription.Filters)));

                            // Deletion subscriptions resume from the stored record id only;
                            // data-change subscriptions also resend their filters, the change
                            // column name and its type, and the stored time.
                            if (subscription.IsDeletion)
                            {
                                Channel.SubscribeToDataDeletion(subscription.SubscriptionId, subscription.TableOrView,
                                                                subscription.LastRetrievedRecordId, ClientId, culture,
                                                                regionname, 1d);
                            }
                            else
                            {
                                Channel.SubscribeToDataChange(subscription.SubscriptionId, subscription.TableOrView,
                                                              subscription.Filters, subscription.DataChangeColumnName,
                                                              subscription.DataChangeColumnType, subscription.LastRetrievedRecordTime,
                                                              subscription.LastRetrievedRecordId, 
                                                              ClientId, culture, regionname,
                                                              1d);
                            }

                            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                             String.Format(
                                                 "EventBrokerProxy.CheckSubscriptions - ...done with resubscribe",
                                                 ClientId));

                        }
                        else if (communicationError)
                        {

                            // The flag is set before SubscriptionError runs, so the callback
                            // arguments carry CommunicationError = true, and a later good pass can
                            // detect the recovery.
                            subscription.CommunicationError = true;

                            SubscriptionError(subscription.SubscriptionId,
                                              "Lost communication with Middleware Server - retrying",
                                              subscription.IsHistorical);

                            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                             String.Format(
                                                 "EventBrokerProxy.CheckSubscriptions - ...done, but sent Error to ErrorHandler",
                                                 ClientId));
                        }
                        else
                        {
                            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                        String.Format(
                                            "EventBrokerProxy.CheckSubscriptions - ...done",
                                            ClientId));
                        }


                        // Recovery step. Example: pass 1 fails to reconnect, so the flag is set
                        // and an error callback goes out. Pass 2 reconnects, SubscriptionCheck
                        // returns false and the subscription is re-registered, and then this block
                        // clears the flag and calls DataChange with null data. The client gets a
                        // no-data callback carrying the unchanged last time and id, because
                        // DataChange updates positions only when rows arrive.
                        if (!communicationError && subscription.CommunicationError)
                        {
                            // processing through communication recovery... it has changed
                            //
                            subscription.CommunicationError = false;

                            DataChange(subscription.SubscriptionId, null, subscription.IsHistorical,
                                       subscription.LastRetrievedRecordTime,
                                       subscription.LastRetrievedRecordId);

                            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                             String.Format(
                                                 "EventBrokerProxy.CheckSubscriptions - ...done, but sent Error recovery to ErrorHandler",
                                                 ClientId));
                        }
                    }
                    catch (Exception ee)
                    {
                        // Marking the connection lost makes the rest of this pass skip server
                        // calls. Nulling Channel and clearing the shared cache make the next
                        // ReconnectIfNeeded run Initialize again.
                        communicationError = true;

                        // assume we lost all communications
                        Channel = null;

                        ClearConfigCache();

                        subscription.CommunicationError = true;

                        SubscriptionError(subscription.SubscriptionId, "Lost communication with Middleware Server - retrying",
                                          subscription.IsHistorical);

                        Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                            "EventBrokerProxy.CheckSubscriptions (inner) - failed to communicate with Middleware Service, will attempt to reconnect. Error --> " + ee.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // Handles failures outside the per-subscription blocks, such as the empty-list
                // SubscriptionCheck, with the same drop-channel-and-clear-cache reset.
                communicationError = true;

                // assume we lost all communications
                Channel = null;

                ClearConfigCache();

                Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag,
                                 "EventBrokerProxy.CheckSubscriptions (outer) - failed to communicate with Middleware Service, will attempt to reconnect. Error --> " + e.Message);
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.CheckSubscriptions - ClientId [{0}]", ClientId));


        }

        /// <summary>
        /// Subscribes from the current end of the data: the server returns its last row id, which
        /// becomes the resume point for later resubscriptions. A null or empty table name throws
        /// ArgumentNullException, and a null column name becomes "". A failed reconnect throws
        /// MiddlewareException. If the server call fails, the subscription is never added to the
        /// list, and the caller gets the exception that ProcessException produces.
        /// </summary>
        public string SubscribeToDataChange(string tableOrView, IList<Filter> filters,
                                            string dataChangeColumnName,
                                            DataChangeColumnType dataChangeColumnType,
                                            DataChangeCallback clientDelegate)
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.SubscribeToDataChange - ClientId [{0}]", ClientId));

            if(String.IsNullOrEmpty(tableOrView))
            {
                throw new ArgumentNullException("tableOrView");
            }
            if(dataChangeColumnName == null)
            {
                dataChangeColumnName = "";
            }
            if(clientDelegate == null)
            {
                throw new ArgumentNullException("clientDelegate");
            }

            ReconnectIfNeeded(true);

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string regionname = TimeZoneInfo.Local.Id;

            string subscriptionId = "";

            try
            {
                Logger.LogTrace(String.Format("EventBrokerProxy.SubscribeToDataChange - TableOrView [{0}] ClientId [{1}] Culture [{2}] Region [{3}]" +
                                              "\r\nDataChangeColumnName [{4}] DataChangeColumnType [{5}] Filters:{6}",
                                              tableOrView, ClientId, culture, regionname, dataChangeColumnName,
                                              dataChangeColumnType.ToString(), Filters2String(filters)));

                // The Subscription object creates the id that the server and all later callbacks
                // use to refer to this subscription.
                Subscription subscription = new Subscription(tableOrView, dataChangeColumnName, dataChangeColumnType,
                                                             filters, clientDelegate);
                subscriptionId = subscription.SubscriptionId;

                int lastRowId;
                Channel.SubscribeToDataChange(subscriptionId, tableOrView, filters, dataChangeColumnName, dataChangeColumnType,
                                              ClientId, culture, regionname, 1d, out lastRowId);

                // Stored before the subscription enters the list, so a CheckSubscriptions pass
                // that sees it already has a valid resume id.
                subscription.LastRetrievedRecordId = lastRowId;

                lock (this)
                {
                    _subscriptions.Add(subscription);
                }

                Logger.LogTrace(String.Format("...EventBrokerProxy.SubscribeToDataChange - ClientId [{0}] SubscriptionId [{1}]",
                                ClientId, subscriptionId));
            }
            catch (Exception e)
            {
                // What reaches the caller is ProcessException's result: the deserialized server
                // fault, or a Server_Temporarily_not_available exception wrapping the original.
                // The second case also drops the channel.
                MiddlewareException ee = ProcessException(e, "SubscribeToDataChange", ClientId);
                throw ee;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.SubscribeToDataChange - ClientId [{0}]", ClientId));
            return subscriptionId;

        }

        /// <summary>
        /// Historical subscription keyed by record id: it forwards IdColumn, DateTime.MinValue as
        /// the start time, and the given startId.
        /// </summary>
        public string SubscribeToDataChange(string tableOrView, IList<Filter> filters,
                                            string dataChangeColumnName, int startId,
                                            DataChangeCallback clientDelegate)
        {
            return SubscribeToDataChange(tableOrView, filters, dataChangeColumnName,
                                         DataChangeColumnType.IdColumn,
                                         DateTime.MinValue, startId,
                                         clientDelegate);
        }

        /// <summary>
        /// Historical subscription keyed by time: it forwards TimeColumn, the given UTC start time,
        /// and -1 as the start id.
        /// </summary>
        public string SubscribeToDataChange(string tableOrView, IList<Filter> filters,
                                            string dataChangeColumnName, DateTime utcStartTime,
                                            DataChangeCallback clientDelegate)
        {
            return SubscribeToDataChange(tableOrView, filters, dataChangeColumnName,
                                         DataChangeColumnType.TimeColumn,
                                         utcStartTime, -1,
                                         clientDelegate);
        }

        /// <summary>
        /// Shared body of the two historical overloads. Validation, reconnection and error handling
        /// match the public overload, but the start time and id come from the caller and go both to
        /// the Subscription constructor and to the server, so no last row id is read back.
        /// </summary>
        private string SubscribeToDataChange(string tableOrView, IList<Filter> filters,
                                            string dataChangeColumnName, DataChangeColumnType dataChangeColumnType, DateTime utcStartTime, int startId,
                                            DataChangeCallback clientDelegate)
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.SubscribeToDataChange - ClientId [{0}]", ClientId));

            if(String.IsNullOrEmpty(tableOrView))
            {
                throw new ArgumentNullException("tableOrView");
            }
            if(dataChangeColumnName == null)
            {
                dataChangeColumnName = "";
            }
            if(clientDelegate == null)
            {
                throw new ArgumentNullException("clientDelegate");
            }

            ReconnectIfNeeded(true);

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string regionname = TimeZoneInfo.Local.Id;

            string subscriptionId = "";

            try
            {
                Logger.LogTrace(String.Format("EventBrokerProxy.SubscribeToDataChange - TableOrView [{0}] ClientId [{1}] Culture [{2}] Region [{3}]" +
                                              "\r\nDataChangeColumnName [{4}] DataChangeColumnType [{5}] UTC StartTime [{6}] StartId [{7}] Filters:{8}",
                                              tableOrView, ClientId, culture, regionname, dataChangeColumnName, dataChangeColumnType.ToString(), utcStartTime, startId, Filters2String(filters)));

                Subscription subscription = new Subscription(tableOrView, dataChangeColumnName, dataChangeColumnType, filters, clientDelegate, utcStartTime, startId);
                subscriptionId = subscription.SubscriptionId;

                Channel.SubscribeToDataChange(subscriptionId, tableOrView, filters, dataChangeColumnName, dataChangeColumnType, utcStartTime, startId,
                                              ClientId, culture, regionname, 1d);

                lock (this)
                {
                    _subscriptions.Add(subscription);
                }

                Logger.LogTrace(String.Format("...EventBrokerProxy.SubscribeToDataChange - ClientId [{0}] SubscriptionId [{1}]",
                                ClientId, subscriptionId));
            }
            catch (Exception e)
            {
                MiddlewareException ee = ProcessException(e, "SubscribeToDataChange", ClientId);
                throw ee;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.SubscribeToDataChange - ClientId [{0}]", ClientId));
            return subscriptionId;

        }

        /// <summary>
        /// Current-data deletion subscription: rowId -1 with isHistorical false, so the resume id
        /// comes from the server.
        /// </summary>
        public string SubscribeToDataDeletion(string table, DataChangeCallback clientDelegate)
        {
            return SubscribeToDataDeletion(table, -1, false, clientDelegate);
        }

        /// <summary>
        /// Historical deletion subscription starting at the caller's row id.
        /// </summary>
        public string SubscribeToDataDeletion(string table, int startId,
                                            DataChangeCallback clientDelegate)
        {
            return SubscribeToDataDeletion(table, startId, true, clientDelegate);
        }

        /// <summary>
        /// For historical subscriptions the caller's rowId becomes the stored resume id; otherwise
        /// the id the server returns is used. Example: SubscribeToDataDeletion("T", 120, cb) stores
        /// 120. The list add and error handling follow the same rules as SubscribeToDataChange.
        /// </summary>
        private string SubscribeToDataDeletion(string table, int rowId, bool isHistorical,
                                            DataChangeCallback clientDelegate)
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.SubscribeToDataDeletion - ClientId [{0}]", ClientId));

            if(String.IsNullOrEmpty(table))
            {
                throw new ArgumentNullException("table");
            }
            if(clientDelegate == null)
            {
                throw new ArgumentNullException("clientDelegate");
            }

            ReconnectIfNeeded(true);

            string culture = Thread.CurrentThread.CurrentCulture.Name;
            string regionname = TimeZoneInfo.Local.Id;

            string subscriptionId = "";

            try
            {
                Logger.LogTrace(String.Format("EventBrokerProxy.SubscribeToDataDeletion - TableOrView [{0}] ClientId [{1}] Culture [{2}] Region [{3}]" +
                                              "\r\n",
                                              table, ClientId, culture, regionname));

                Subscription subscription = new Subscription(table, isHistorical, clientDelegate);
                subscriptionId = subscription.SubscriptionId;

                if(isHistorical)
                {
                    Channel.SubscribeToDataDeletion(subscriptionId, table, rowId, ClientId, culture, regionname, 1d);

                    subscription.LastRetrievedRecordId = rowId;
                }
                else
                {
                    int lastRowId;
                    Channel.SubscribeToDataDeletion(subscriptionId, table, ClientId, culture, regionname, 1d, out lastRowId);

                    subscription.LastRetrievedRecordId = lastRowId;
                }
                lock (this)
                {
                    _subscriptions.Add(subscription);
                }

                Logger.LogTrace(String.Format("...EventBrokerProxy.SubscribeToDataDeletion - ClientId [{0}] SubscriptionId [{1}]",
                                ClientId, subscriptionId));
            }
            catch (Exception e)
            {
                MiddlewareException ee = ProcessException(e, "SubscribeToDataDeletion", ClientId);
                throw ee;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.SubscribeToDataDeletion - ClientId [{0}]", ClientId));
            return subscriptionId;
        }

        /// <summary>
        /// The server is told first and the local entry is removed only after that call succeeds;
        /// if it throws, the entry stays and later CheckSubscriptions passes keep checking it. An
        /// id unknown locally is still sent to the server and raises no local error.
        /// </summary>
        public void UnsubscribeToDataChange(string subscriptionId)
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.UnsubscribeToDataChange - ClientId [{0}]", ClientId));

            if(String.IsNullOrEmpty(subscriptionId))
            {
                throw new ArgumentNullException("subscriptionId");
            }

            ReconnectIfNeeded(true);

            try
            {
                Logger.LogTrace(String.Format("EventBrokerProxy.UnsubscribeToDataChange - ClientId [{0}] SubscriptionId [{1}]",
                                              ClientId, subscriptionId));

                Channel.UnsubscribeToDataChange(subscriptionId, ClientId);

                Subscription subscription = FindSubscription(subscriptionId);
                if (subscription != null)
                {
                    lock (this)
                    {
                        _subscriptions.Remove(subscription);
                    }
                }
            }
            catch (Exception e)
            {
                MiddlewareException ee = ProcessException(e, "UnsubscribeToDataChange", ClientId);
                throw ee;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.UnsubscribeToDataChange - ClientId [{0}]", ClientId));
        }

        /// <summary>
        /// Forwards the request for this ClientId after making sure a channel exists; failures go
        /// through ProcessException and are rethrown.
        /// </summary>
        public void DoEventDetection()
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.DoEventDetection - ClientId [{0}]", ClientId));

            ReconnectIfNeeded(true);

            try
            {
                Logger.LogTrace(String.Format("EventBrokerProxy.DoEventDetection - ClientId [{0}]",
                                              ClientId));
                Channel.DoEventDetection(ClientId);
            }
            catch (Exception e)
            {
                MiddlewareException ee = ProcessException(e, "DoEventDetection", ClientId);
                throw ee;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.DoEventDetection - ClientId [{0}]", ClientId));
        }

        /// <summary>
        /// Static, so it clears the endpoint and config cache for every instance at once. It is
        /// called on each connection-failure path, and the next Initialize started by
        /// ReconnectIfNeeded begins without them.
        /// </summary>
        public static void ClearConfigCache()
        {
            ArchestrA.Diagnostics.Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.ClearConfigCache"));

            // tell our base class to clear it's config cache
            lock (typeof(ProxyBase<IEventBrokerContract>))
            {
                _ContractCachedEndpoint = null;
                _ContractConfigItems    = null;
            }

            ArchestrA.Diagnostics.Logger.LogEntryExit("EXIT EventBrokerProxy.ClearConfigCache");
        }

        #endregion
  
        #region IDissposable
        /// <summary>
        /// Unregistering from the heartbeat sender happens on every path, including disposing ==
        /// false. Server unsubscribes run only when disposing and a channel exists; the first
        /// failure ends the loop and is ignored. The local list itself is not cleared here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // unregister ourselves with the broker heartbeat sender
            //
            EventBrokerHeartbeat.UnregisterEventBroker(this);

            // unsubscribe to everything if the connection is good
            //
            if(disposing && Channel != null)
            {
                try
                {
                    lock (this)
                    {
                        foreach (Subscription subscription in _subscriptions)
                        {
                            Logger.LogTrace(String.Format("EventBrokerProxy.Dispose - Unsubscribing - ClientId [{0}] SubscriptionId [{1}]",
                                            ClientId, subscription.SubscriptionId));

                            Channel.UnsubscribeToDataChange(subscription.SubscriptionId, ClientId);
                        }
                    }
                }
                catch (Exception)
                {
                    // don't care if we are going away already...
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region IDataChangeNotification
        /// <summary>
        /// Server callback that delivers rows, or a no-data notice, for one subscription. Unknown
        /// ids, such as ones already removed by UnsubscribeToDataChange, are logged and dropped.
        /// </summary>
        public void DataChange(string subscriptionId, DataSet data, bool isHistorical,
                               DateTime lastRetrievedRecordTime, int lastRetrievedRecordId)
        {
            Subscription subscription = FindSubscription(subscriptionId);
            if(subscription == null)
            {
                Logger.LogWarning("EventBrokerProxy.DataChange - ignoring unknown subscriptionId - " + subscriptionId);
                return;
            }

            // if we've recovered from the historical dump, flip the flag
            //
            if(subscription.IsHistorical && !isHistorical)
            {
                subscription.IsHistorical = false;
            }

            // update our starting point for recoveries
            //
            if (data != null && data.Tables.Count > 0  && data.Tables[0].Rows.Count > 0)
            {
                if (subscription.DataChangeColumnType == DataChangeColumnType.TimeColumn)
                {
                    subscription.LastRetrievedRecordTime = lastRetrievedRecordTime;
                }
                else
                {
                    subscription.LastRetrievedRecordId = lastRetrievedRecordId;
                }
            }

            // hasData is used only in the log entry below.
            bool hasData = true; if (data == null) { hasData = false; }

            Logger.LogCustom(CustomLogFlags.LogDataChangeEvtFlag,
                             String.Format(
                                 "DATACHANGE EVENT: TableOrView [{0}] IsHistorical [{1}] HasData [{2}] SubscriptionId [{3}] Filters:\r\n{4}",
                                subscription.TableOrView, subscription.IsHistorical, hasData, subscriptionId,
                                Filters2String(subscription.Filters)));

            // construct the parameters the client wants us to pass back on their callback
            //
            DataChangeCallbackArgs dccba = new DataChangeCallbackArgs(data, isHistorical)
            {
                SubscriptionId = subscriptionId,
                TableOrView = subscription.TableOrView,
                IsDeletion = subscription.IsDeletion,
                DataChangeColumnType = subscription.DataChangeColumnType,
                LastRetrievedRecordId = subscription.LastRetrievedRecordId,
                LastRetrievedRecordTime = subscription.LastRetrievedRecordTime,
            };

            // invoke the client callback
            //
            try
            {
                subscription.ClientDelegate(this, dccba);
            }
            catch (Exception e)
            {
                Logger.LogWarning(String.Format("EventBrokerProxy.DataChange [client_id={0}] - Caught an exception when calling client supplied callback --> {1}" +
                        "\r\n\r\nStack Trace:\r\n{2}", ClientId, e.Message, e.StackTrace));
            }

        }

        /// <summary>
        /// Reports an error to the subscription's delegate with null data and IsError set. Unknown
        /// ids are logged and ignored.
        /// </summary>
        public void SubscriptionError(string subscriptionId, string errorMessage, bool isHistorical)
        {
            Subscription subscription = FindSubscription(subscriptionId);
            if (subscription == null)
            {
                Logger.LogWarning("EventBrokerProxy.DataChange - ignoring unknown subscriptionId - " + subscriptionId);
                return;
            }

            Logger.LogCustom(CustomLogFlags.LogDataChangeEvtFlag,
                 String.Format(
                    "ERROR EVENT: TableOrView [{0}] IsHistorical [{1}] CommunicationError [{2}] SubscriptionId [{3}]",
                    subscription.TableOrView, subscription.IsHistorical, 
                    subscription.CommunicationError, subscriptionId));

            // construct the parameters the client wants us to pass back on their callback
            //
            DataChangeCallbackArgs dccba = new DataChangeCallbackArgs(null, isHistorical)
            {
                IsError = true,
                SubscriptionId = subscriptionId,
                TableOrView = subscription.TableOrView,
                IsDeletion = subscription.IsDeletion,
                DataChangeColumnType = subscription.DataChangeColumnType,
                LastRetrievedRecordId = subscription.LastRetrievedRecordId,
                LastRetrievedRecordTime = subscription.LastRetrievedRecordTime
            };

            // CommunicationError is copied from the subscription. CheckSubscriptions sets it
            // before calling here; for errors sent by the server it is true only if an earlier
            // failure is still unrecovered.
            if (subscription.CommunicationError)
            {
                dccba.CommunicationError = true;
            }

            dccba.ErrorMessage = errorMessage;

            // invoke the client callback
            //
            try
            {
                // As in DataChange, exceptions from the client delegate are logged and swallowed.
                subscription.ClientDelegate(this, dccba);
            }
            catch (Exception e)
            {
                Logger.LogWarning("EventBrokerProxy.SubscriptionError - Caught an exception when calling client supplied callback --> " + e.Message);
            }
        }

        /// <summary>
        /// A heartbeat from the server produces only a log entry; it changes no connection or
        /// subscription state.
        /// </summary>
        public void Heartbeat()
        {
            Logger.LogCustom(CustomLogFlags.LogEvtBrokerHeartbeatFlag, "SERVER to PROXY HEARTBEAT - client_id: " + ClientId);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Builds the duplex channel from the shared cached endpoint's binding, with this instance
        /// as the callback target. When the cache is empty or the factory throws, Channel is left
        /// null.
        /// </summary>
        protected override void CreateChannel(EndpointAddress address)
        {
            Logger.LogEntryExit(String.Format("ENTER EventBrokerProxy.CreateChannel - ClientId: [{0}]", ClientId));

            try
            {
                ServiceEndpoint ep = ContractCachedEndpoint;
                if (ep != null)
                {
                    Channel = new DuplexChannelFactory<IEventBrokerContract>(this, ep.Binding, address).CreateChannel(address);
                }
                else
                {
                    Channel = null;
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("EventBrokerProxy Failed to create Duplex Channel Factory.\r\nREASON: " + e.Message);
                Channel = null;
            }

            Logger.LogEntryExit(String.Format("EXIT EventBrokerProxy.CreateChannel - ClientId: [{0}]", ClientId));
        }

        /// <summary>
        /// Linear search under lock(this) that returns the first entry with an equal id, or null
        /// when none matches.
        /// </summary>
        private Subscription FindSubscription(string subscriptionId)
        {
            lock (this)
            {
                foreach (Subscription subscription in _subscriptions)
                {
                    if (subscription.SubscriptionId == subscriptionId)
                    {
                        return subscription;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Formats filters for log messages, each on its own line indented by two spaces; null
        /// gives "".
        /// </summary>
        private static string Filters2String(IList<Filter> filters)
        {
            if (filters == null) { return ""; }

            StringBuilder sb = new StringBuilder();

            foreach (Filter filter in filters)
            {
                sb.Append("\r\n  " + filter.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only an exception whose exact type is FaultException&lt;string&gt; counts as a server
        /// fault; its Detail is deserialized into a MiddlewareException and the channel is kept.
        /// Any other exception, including subclasses, becomes Server_Temporarily_not_available with
        /// the original as inner exception, and the channel and shared cache are dropped.
        /// </summary>
        private MiddlewareException ProcessException(Exception ee, string methodName, string ClientId)
        {
            MiddlewareException e = null;

            if(ee.GetType() == typeof (FaultException<string>))
            {
                e =
                    MiddlewareException.DeSerialize(((FaultException<string>) ee).Detail);
            }
            else
            {
                e = new MiddlewareException(StringResource.ProxyLostConnError,
                                            MiddlewareExceptionType.Server_Temporarily_not_available,
                                            ee);

                Channel = null;

                ClearConfigCache();
            }

            Logger.LogWarning(string.Format("EventBrokerProxy.{0} - ClientId [{1}] --> {2}",
                methodName, ClientId, e.VerboseMessage));

            return e;
        }

        /// <summary>
        /// Returns true only when a reconnect was attempted, failed, and throwOnError is false;
        /// with throwOnError true the failure becomes a MiddlewareException. Initialize runs under
        /// the static lock, so instances reconnecting at the same time do not rebuild the shared
        /// cache concurrently.
        /// </summary>
        private bool ReconnectIfNeeded(bool throwOnError)
        {
            // no need to reconnect if a connection already exists
            //
            if(Channel != null)
            {
                return false;
            }

            try
            {
                lock (typeof(ProxyBase<IEventBrokerContract>))
                {
                    Initialize();
                }
                
            }
            catch (Exception e)
            {
                if(throwOnError)
                {
                    throw new MiddlewareException(StringResource.ProxyLostConnError,
                                                         MiddlewareExceptionType.Server_Temporarily_not_available,
                                                         e);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the list count directly, without taking lock(this).
        /// </summary>
        private int GetSubscriptionCount()
        {
            return _subscriptions.Count;
        }
        #endregion






    }
}
