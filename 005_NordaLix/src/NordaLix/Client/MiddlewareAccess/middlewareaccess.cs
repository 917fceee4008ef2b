/*
 * Hands callers an IMiddlewareAccess. The factory returns a test mock when one is set; otherwise
 * it builds a WcfMiddlewareAccess from a command helper, synchronous or asynchronous, and the
 * process-wide event broker helper. EventBrokerProxyHelper is a lazily created, lock-guarded
 * singleton that owns one EventBrokerProxy. Only its data change subscription forwards to that
 * proxy; the other subscriptions do nothing.
 */
using System;
using System.Collections.Generic;
using ArchestrA.Diagnostics;

using NordaLix.Client.Interfaces;
using NordaLix.Server.Contracts;

namespace NordaLix.Client.MiddlewareAccess
{
    //=============================================
    //
    //  A Factory for IMiddlewareAccess interface.
    //
    //=============================================
    public sealed class MiddlewareAccessFactory
    {
        // private constructor. Instance creation shall not be allowed.
        private MiddlewareAccessFactory() { }

        // Unit test points to a mock object implementing IMiddlewareAccess
        // by assigning to this varialbe.
        public static IMiddlewareAccess TestMock
        {
            // The field is static, so a mock set here affects every later CreateInstance call in
            // the process until it is set back to null.
            set { _testMock = value; }
            get { return _testMock; }
        }

        public static IMiddlewareAccess
            CreateInstance()
        {
            // Defaults to the synchronous helper with no message source.
            return CreateInstance( false, null );
        }

        public static IMiddlewareAccess
            CreateInstance( bool useAsyncProxy, string messageSource )
        {
            // A set mock is returned as is, and useAsyncProxy and messageSource are ignored.
            if ( null == _testMock )
            {
                ICmdProxyHelper cmdProxyHelper;
                // Every instance, synchronous or not, shares this one broker helper, and so one
                // EventBrokerProxy.
                EventBrokerProxyHelper eventBrokerProxyHelper = EventBrokerProxyHelper.Instance;

                // Create proxies for MW access components.
                if ( useAsyncProxy == true )
                {
                    // messageSource is used only on this path, since the synchronous helper takes
                    // no arguments.
                    cmdProxyHelper = new AsyncCmdProxyHelper( messageSource );
                }
                else
                {
                    cmdProxyHelper = new SyncCmdProxyHelper();
                }

                // A new WcfMiddlewareAccess is built on each call, while the broker helper inside
                // it is the same object every time.
                return new WcfMiddlewareAccess( cmdProxyHelper, eventBrokerProxyHelper );
            }
            else
            {
                return _testMock;
            }
        }

        public static ITransactionalMiddlewareAccess
            CreateTransactionalInstance()
        {
            IMiddlewareAccess middlewareAccess = CreateInstance();
            // The as cast yields null instead of throwing when the instance, for example a mock,
            // does not implement ITransactionalMiddlewareAccess.
            return middlewareAccess as ITransactionalMiddlewareAccess;
        }

        private static IMiddlewareAccess _testMock = null;
    }

    //====================================================
    //
    //  Singleton for Event Broker proxy.
    //
    //====================================================

    public sealed class EventBrokerProxyHelper : IEventBrokerProxyHelper, IDisposable
    {
        public static EventBrokerProxyHelper Instance
        {
            get
            {
                // The lock ensures creation happens once even when several threads ask at the same
                // time; every later read also takes the lock.
                lock ( padlock )
                {
                    if ( instance == null )
                    {
                        instance = new EventBrokerProxyHelper();
                    }
                    return instance;
                }
            }
        }

        private EventBrokerProxyHelper()
        {
            if ( null == m_eventBrokerProxy )
            {
                // The proxy is created with the singleton and lives as long as it does.
                m_eventBrokerProxy = new Server.Proxies.EventBrokerProxy();
            }
        }

        // No-ops. No active subscription now.
        public void SubscribeToDataLogUpdates( CallBackDelegate callbackDelegate, string siteName,
                                               string entName, int entId, int jobPos )
        {
        }

        public void SubscribeToJobExecUpdates( CallBackDelegate callbackDelegate, string siteName,
                                               string entName, int entId, int jobPos )
        {
        }

        public void SubscribeToOEEExecUpdates( CallBackDelegate callbackDelegate, string siteName,
                                               string entName, int entId )
        {
        }

        public void SubscribeToRunningJobUpdates( CallBackDelegate callbackDelegate, string siteName,
                                                  string entName, int entId, int jobPos )
        {
        }

        public void SubscribeToUtilExecUpdates( CallBackDelegate callbackDelegate, string siteName,
                                                string entName, int entId )
        {
        }

        // Subscribe to DataChange
        public string SubscribeToDataChange( string tableOrView,
                                             IList<Filter> filters,
                                             string dataChangeColumnName,
                                             DataChangeColumnType dataChangeColumnType,
                                             Server.Proxies.DataChangeCallback clientDelegate )
        {
            // Returns whatever string the event broker proxy returns for this subscription.
            return m_eventBrokerProxy.SubscribeToDataChange( tableOrView, filters, dataChangeColumnName,
                                            dataChangeColumnType, clientDelegate );
        }

        public void Dispose()
        {
            // Disposes the shared proxy, but Instance still returns this same object afterwards,
            // so every holder of the singleton is affected.
            m_eventBrokerProxy.Dispose();
        }

        /// <summary>
        /// Guards only instance creation in the Instance getter.
        /// </summary>
        private static readonly object padlock = new object();
        private static EventBrokerProxyHelper instance;
        private Server.Proxies.EventBrokerProxy m_eventBrokerProxy;
    }
}
