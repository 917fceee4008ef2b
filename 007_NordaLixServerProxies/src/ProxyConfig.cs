/*
 * Fetches a string-to-string configuration map from the middleware server over an unsecured
 * WS-HTTP channel, which is built on each call from a host and an HTTP port. GetConfigData opens
 * the channel, makes one contract call, closes the channel and returns the map. On any exception
 * it logs a warning, tries to close a channel left open or opening, and returns an empty
 * dictionary instead of rethrowing. Callers therefore get an empty map both when the server is
 * unreachable and when it has no settings.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using ArchestrA.Diagnostics;

using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// Ultily class to retrieve common config settings from Middleware server.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    class ProxyConfig
    {
        private const string _endpointName = @"/NordaLix.Server.Host/ProxyConfigSvc";
        #region constructors

        /// <summary>
        /// Private, so the class is used only through its static method.
        /// </summary>
        private ProxyConfig()
        {
        }

        #endregion

        #region static methods

        public static IDictionary<string, string> GetConfigData(string host, int httpPort)
        {
            Logger.LogEntryExit("ENTER ProxyConfig.GetConfigData");
            EndpointAddress address = new EndpointAddress(new Uri("http://" + host + ":" + httpPort.ToString() + _endpointName));

            WSHttpBinding httpBinding = new WSHttpBinding(SecurityMode.None);
            httpBinding.Name = "NordaLix.Server.Services.ProxyConfigSvc";
            // Closing waits at most 5 seconds, and opening, sending and receiving 20 seconds each,
            // which bounds how long a caller blocks when the server is down.
            httpBinding.CloseTimeout = new TimeSpan(0, 0, 5);
            httpBinding.OpenTimeout = new TimeSpan(0, 0, 20);
            httpBinding.ReceiveTimeout = new TimeSpan(0, 0, 20);
            httpBinding.SendTimeout = new TimeSpan(0, 0, 20);

            IProxyConfigContract proxy = null;

            try
            {
                proxy = proxy = new ChannelFactory<IProxyConfigContract>(httpBinding, address).CreateChannel(address);
                ((ICommunicationObject)proxy).Open();
                IDictionary<string, string> retVal = proxy.GetConfigData();
                ((ICommunicationObject)proxy).Close();
                Logger.LogEntryExit("EXIT ProxyConfig.GetConfigData");
                return retVal;
            }
            catch (Exception ex)
            {
                Logger.LogWarning(string.Format("Proxy failed to connect to Middleware Server configuration endpoint (non-MEX)."
                    + " This can happen if your Middleware Service is not available or if there is a network/firewall issue keeping you from reaching"
                    + " Host: [{0}] HttpPort: [{1}]\r\nREASON: {2}",
                    host, httpPort, ex.Message));
                if (proxy != null)
                {
                    try
                    {
                        ICommunicationObject channel = (ICommunicationObject)proxy;
                        // Only an opened or opening channel is closed here; if closing fails, the
                        // failure is logged and swallowed so the empty result is still returned.
                        if (channel.State == CommunicationState.Opened || channel.State == CommunicationState.Opening)
                        {
                            channel.Close();
                        }
                    }
                    catch (Exception ex2)
                    {
                        Logger.LogWarning("Had trouble closing connection after initial failure - " + ex2.Message);
                    }
                }
                Logger.LogEntryExit("EXIT ProxyConfig.GetConfigData");
                return new Dictionary<string, string>();
            }

        }

        #endregion
    }
}
