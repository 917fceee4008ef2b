using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using ArchestrA.Diagnostics;
using Microsoft.Win32;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// Supports various proxy needs.
    /// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public sealed class ProxyHelper
    {
        /// <summary>
        /// The registry key where proxy information is stored.
        /// </summary>
        public const string ProxyConfigRegKey = @"Software\Galleto\MES\MWClientCfg";

        private ProxyHelper() {}

        /// <summary>
        /// Registry value names under ProxyConfigRegKey. The port value name is "HttpPort", but it
        /// is read and written for both protocols.
        /// </summary>
        private const string _regValHost = "Host";
        private const string _regValPort = "HttpPort";
        private const string _regValProtocol = "Protocol";
        public const string ProtocolTcp = "tcp";
        public const string ProtocolHttp = "http";

        /// <summary>
        /// Sets the registry values to contain the specified values.
        /// </summary>
        /// <param name="host">The value "localhost" will be used if the host is empty.</param>
        /// <param name="port">The value 80 will be used if the port is negative or zero.</param>
        /// <param name="protocol">Specifies the protocol for clients to access connect.</param>
        static public void SetProxyConfigRegistryValues(string host, int port, MWProtocolType protocol)
        {
            // Null and empty hosts both become "localhost", so an empty host is never written.
            if (null == host || host.Length == 0) host = "localhost";
            // Zero or negative ports become 80, so the stored port is always positive.
            if (port <= 0) port = 80;
            string protocolString = ProtocolTcp;
            // Any protocol other than Http is stored as "tcp", which matches how the reader falls
            // back to Tcp.
            if (protocol == MWProtocolType.Http) protocolString = ProtocolHttp;

            RegistryKey rk = null;

            try
            {
                // CreateSubKey opens the key if it exists or creates it, so repeat calls overwrite
                // the values in place.
                rk = Registry.LocalMachine.CreateSubKey(ProxyConfigRegKey);
                rk.SetValue(_regValHost, host, RegistryValueKind.String);
                // The port is stored as a string because GetProxyConfigRegistryValues casts the
                // value to string before parsing it.
                rk.SetValue(_regValPort, port.ToString(), RegistryValueKind.String);
                rk.SetValue(_regValProtocol, protocolString.ToString(), RegistryValueKind.String);
            }
            finally
            {
                // The key is closed before LocalMachine is flushed, so the flush covers values
                // already written. This runs even when a write throws.
                if (null != rk) rk.Close();
                Registry.LocalMachine.Flush();
            }
        }


        /// <summary>
        /// Gets the registry values and returns them.
        /// </summary>
        /// <param name="host">The host where the server is located.</param>
        /// <param name="port">The port where the http server is running.</param>
        /// <param name="protocol">The protocol a client will use to connect. If no protocol is specified, tcp is used.</param>
        static public void GetProxyConfigRegistryValues(out string host, out int port, out MWProtocolType protocol)
        {
            RegistryKey rk = null;
            try
            {
                rk = Registry.LocalMachine.OpenSubKey(ProxyConfigRegKey);
                // Return localhost by default if the key does not exist.
                if (rk == null)
                {
                    host = "localhost";
                    port = 80;
                    protocol = MWProtocolType.Tcp;
                    return;
                }


                // Each value falls back to its default on its own, so a key with only some values
                // still yields a host, port and protocol.
                host = (string)rk.GetValue(_regValHost, "localhost");
                port = 80;
                int.TryParse((string)rk.GetValue(_regValPort, "80"), out port);
                string protocolRead = (string)rk.GetValue(_regValProtocol, ProtocolTcp);
                // Only the exact lowercase "http" selects Http. Any other stored text, including
                // "HTTP", gives Tcp.
                if (protocolRead == ProtocolHttp)
                {
                    protocol = MWProtocolType.Http;
                }
                else
                {
                    protocol = MWProtocolType.Tcp;
                }

            }
            finally
            {
                if (null != rk) rk.Close();
            }
        }


        /// <summary>
        /// Gets whether the registry key exists or not.
        /// </summary>
        /// <returns>Gets whether registry keys exist, which would indicate an MES proxy install has been performed on the machine.</returns>
        static public bool DoProxyConfigRegistryValuesExist()
        {
            RegistryKey rk = null;
            try
            {
                // A missing key makes OpenSubKey return null. The Close call then throws, and the
                // catch turns that into false.
                rk = Registry.LocalMachine.OpenSubKey(ProxyConfigRegKey);
                rk.Close();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }

}
