// Stand-in for the MES middleware server (NordaLix.Server.Host), a whole server program of the
// product with its database, which is not to be had here. It lets the client libraries run: it
// hosts on 127.0.0.1 the services that NordaLix.Server.Proxies looks for under
// http://127.0.0.1:<port>/NordaLix.Server.Host/<Svc>, each with a metadata endpoint at <Svc>/mex,
// and keeps its rows in memory (Store.cs).
//
//   mono MesServer.exe <http port> [data.xml]
//
// SyncCmdSvc and EventBrokerSvc are net.tcp (security None), each on a free port of its own that
// its metadata names; ProxyConfigSvc is WSHttp (security None) and hands out the appSettings of
// MesServer.exe.config; QualitySvc (QualityService.cs) is BasicHttp. data.xml is a DataSet XML
// file whose tables are loaded at start.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using NordaLix.Server.Contracts;

namespace MesServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: MesServer.exe <http port> [data.xml]");
                return 2;
            }

            Store store = new Store(args.Length > 1 ? args[1] : null);
            EventBrokerService broker = new EventBrokerService(store);
            store.Changed += broker.Changed;

            string http = "http://127.0.0.1:" + port + "/NordaLix.Server.Host/";
            Host(new SyncCmdService(store), typeof(ISyncCmdContract), TcpBinding(), TcpAddress("SyncCmdSvc"), http + "SyncCmdSvc");
            Host(broker, typeof(IEventBrokerContract), TcpBinding(), TcpAddress("EventBrokerSvc"), http + "EventBrokerSvc");
            Host(new ProxyConfigService(), typeof(IProxyConfigContract), new WSHttpBinding(SecurityMode.None), http + "ProxyConfigSvc", http + "ProxyConfigSvc");
            Host(new QualityService(store), typeof(NordaLix.API.Quality.IContract), new BasicHttpBinding(), http + "QualitySvc", http + "QualitySvc");

            Console.WriteLine("MesServer ready on " + http);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Opens a singleton service at its address and, beside it, the metadata endpoint
        /// &lt;mexBase&gt;/mex that describes it.
        /// </summary>
        public static void Host(object service, Type contract, Binding binding, string address, string mexBase)
        {
            ServiceHost host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, binding, address);
            host.Open();

            ServiceHost mex = new ServiceHost(new MetadataAnswer(host.Description.Endpoints[0]));
            mex.AddServiceEndpoint(typeof(System.ServiceModel.Description.IMetadataExchange),
                                   System.ServiceModel.Description.MetadataExchangeBindings.CreateMexHttpBinding(), mexBase + "/mex");
            mex.Open();
        }

        /// <summary>
        /// A net.tcp binding without security, sized by the MAXMESSAGESIZE setting (megabytes).
        /// </summary>
        public static NetTcpBinding TcpBinding()
        {
            int size = int.Parse(ConfigurationManager.AppSettings["MAXMESSAGESIZE"] ?? "20") * 1024 * 1024;
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = size;
            binding.MaxBufferSize = size;
            binding.ReaderQuotas.MaxStringContentLength = size;
            binding.ReaderQuotas.MaxArrayLength = size;
            return binding;
        }

        /// <summary>
        /// net.tcp://127.0.0.1:&lt;a free port&gt;/NordaLix.Server.Host/&lt;service&gt;: there is no
        /// port sharing here, so each net.tcp service listens on a port of its own.
        /// </summary>
        public static string TcpAddress(string service)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "net.tcp://127.0.0.1:" + port + "/NordaLix.Server.Host/" + service;
        }
    }

    /// <summary>
    /// Hands the proxies this server's settings: the appSettings of MesServer.exe.config.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ProxyConfigService : IProxyConfigContract
    {
        public IDictionary<string, string> GetConfigData()
        {
            return ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]);
        }
    }
}
