/*
 * A single background thread, started by the static constructor, calls CheckSubscriptions on every
 * registered EventBrokerProxy every 10 seconds while HeartbeatEnabled is true. Registering,
 * unregistering and sweeping all lock the class type object, so list changes wait for any sweep in
 * progress. Failures are logged as warnings and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fact.Common;
using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    public static class EventBrokerHeartbeat
    {
        static List<EventBrokerProxy> _proxies = new List<EventBrokerProxy>();
        static bool _heartbeatEnabled = true;
        static Thread _heartbeatThread;

        static EventBrokerHeartbeat()
        {
            _heartbeatThread = new Thread(new ParameterizedThreadStart(HeartbeatThread));
            // As a background thread, it does not keep the process alive.
            _heartbeatThread.IsBackground = true;
            _heartbeatThread.Start();
        }

        public static bool HeartbeatEnabled
        {
            get { return _heartbeatEnabled; }
            set { _heartbeatEnabled = value; }
        }

        public static void RegisterEventBroker(EventBrokerProxy proxy)
        {
            lock (typeof(EventBrokerHeartbeat))
            {
                try
                {
                    // List.Add accepts duplicates, and a proxy added twice is checked twice per
                    // sweep.
                    _proxies.Add(proxy);
                }
                catch (Exception ex)
                {
                    ArchestrA.Diagnostics.Logger.LogWarning("Failed to add proxy to heartbeat service - " + ex.Message);
                }
            }
        }

        public static void UnregisterEventBroker(EventBrokerProxy proxy)
        {
            lock (typeof(EventBrokerHeartbeat))
            {
                try
                {
                    // Removes only the first matching entry.
                    _proxies.Remove(proxy);
                }
                catch (Exception ex)
                {
                    ArchestrA.Diagnostics.Logger.LogWarning("Failed to remove proxy from heartbeat service - " + ex.Message);
                }
            }
        }

        private static void HeartbeatThread(object ctx)
        {
            while (true)
            {
                Thread.Sleep(10000);

                // When the flag is false, the thread keeps looping and sleeping but skips sweeps.
                if (_heartbeatEnabled)
                    DoHeartbeat();
            }
        }

        public static void DoHeartbeat()
        {
            lock (typeof(EventBrokerHeartbeat))
            {
                try
                {
                    // The try surrounds the whole loop, so one proxy that throws ends the sweep
                    // for the proxies after it.
                    foreach (EventBrokerProxy proxy in _proxies)
                    {
                        proxy.CheckSubscriptions();
                    }
                }
                catch (Exception ex)
                {
                    ArchestrA.Diagnostics.Logger.LogWarning("Unexpected exception caught by EventBrokerHeartbeat thread - " + ex.Message);
                }
            }
        }
    }
}
