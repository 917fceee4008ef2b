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
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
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
            Open(host);

            ServiceHost mex = new ServiceHost(new MetadataAnswer(host.Description.Endpoints[0]));
            mex.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), mexBase + "/mex");
            Open(mex);
        }

        /// <summary>
        /// Opens a host that takes any number of sessions and calls: Mono's default limit of ten
        /// sessions would refuse new clients while sessions that clients dropped without a close
        /// wait out their receive timeout.
        /// </summary>
        private static void Open(ServiceHost host)
        {
            host.Description.Behaviors.Remove<ServiceThrottlingBehavior>();
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior
            {
                MaxConcurrentSessions = int.MaxValue,
                MaxConcurrentCalls = int.MaxValue,
                MaxConcurrentInstances = int.MaxValue
            });
            host.Open();
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
            {
                if (Type.GetType("Mono.Runtime") != null && dispatcher.Listener.Uri.Scheme == "net.tcp")
                {
                    MendTcpListener(dispatcher.Listener);
                }
            }
        }

        /// <summary>
        /// Mends two races in Mono's net.tcp listener that lose a new connection, so that its
        /// client waits until it gives up. The listener compares each new connection with the
        /// channels it has accepted before, and a channel that is closing or aborting just then
        /// makes that comparison throw: here it keeps no channels, which it needs for nothing else.
        /// And a connection that arrives after the listener found none queued, but before it hung
        /// up its wait handle, wakes nobody: here a handle is set as it is hung up if a connection
        /// is already queued.
        /// </summary>
        private static void MendTcpListener(object listener)
        {
            const BindingFlags Fields = BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo accepted;
            while ((accepted = listener.GetType().GetField("accepted_channels", Fields)) == null)
            {
                listener = listener.GetType().GetField("inner_listener", Fields).GetValue(listener);
            }
            Type channel = accepted.FieldType.GetGenericArguments()[0];
            accepted.SetValue(listener, Activator.CreateInstance(typeof(NoChannels<>).MakeGenericType(channel)));
            ICollection clients = (ICollection)listener.GetType().GetField("accepted_clients", Fields).GetValue(listener);
            listener.GetType().GetField("accept_handles", Fields).SetValue(listener, new AcceptHandles(clients));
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
    /// The wait handles of Mono's net.tcp listener (see Program.MendTcpListener): a handle is set
    /// as it is added if a connection is already queued.
    /// </summary>
    public class AcceptHandles : SynchronizedCollection<ManualResetEvent>
    {
        private readonly ICollection clients;

        public AcceptHandles(ICollection clients)
        {
            this.clients = clients;
        }

        protected override void InsertItem(int index, ManualResetEvent item)
        {
            base.InsertItem(index, item);
            if (clients.Count > 0)
            {
                item.Set();
            }
        }
    }

    /// <summary>
    /// The channels that Mono's net.tcp listener has accepted (see Program.MendTcpListener): it
    /// keeps none.
    /// </summary>
    public class NoChannels<T> : SynchronizedCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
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
