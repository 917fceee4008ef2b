// Test helper: starts the middleware server stand-in (stubs/MesServer) once for a test assembly,
// on a free port of 127.0.0.1, and points the proxies at it. A test project links this file
//   <Compile Include="..\Shared\MesServerFixture.cs" Link="MesServerFixture.cs" />
// references stubs/MesServer (which puts MesServer.exe beside the tests) and marks its classes
// [Collection(MesServerCollection.Name)]; a derived fixture can load a data file at start.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NordaLix.Server.Proxies;
using Xunit;

namespace MesServer.Testing
{
    public class MesServerFixture : IDisposable
    {
        private readonly Process _server;

        public MesServerFixture() : this(null)
        {
        }

        protected MesServerFixture(string dataFile) : this(dataFile, 0)
        {
        }

        /// <summary>
        /// Starts the stand-in on the port given, or on a free one for 0.
        /// </summary>
        protected MesServerFixture(string dataFile, int port)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, port);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MesServer.exe");
            string args = Port + (dataFile == null ? "" : " \"" + dataFile + "\"");
            bool onMono = Type.GetType("Mono.Runtime") != null;
            _server = new Process();
            _server.StartInfo = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            ManualResetEventSlim ready = new ManualResetEventSlim();
            _server.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("MesServer ready"))
                {
                    ready.Set();
                }
            };
            _server.Start();
            _server.BeginOutputReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(60)))
            {
                Dispose();
                throw new InvalidOperationException("The MesServer stand-in did not start");
            }

            SyncCmdProxy.SetDefaultEndpointConfiguration("127.0.0.1", Port, MWProtocolType.Tcp);
            EventBrokerProxy.SetDefaultEndpointConfiguration("127.0.0.1", Port, MWProtocolType.Tcp);
        }

        /// <summary>
        /// The server's http port: its services are under http://127.0.0.1:Port/NordaLix.Server.Host/.
        /// </summary>
        public int Port { get; private set; }

        public void Dispose()
        {
            if (!_server.HasExited)
            {
                _server.Kill();
            }
            _server.Dispose();
        }
    }

    /// <summary>
    /// One server per test assembly: the proxies keep the first endpoint they find.
    /// </summary>
    [CollectionDefinition(Name)]
    public class MesServerCollection : ICollectionFixture<MesServerFixture>
    {
        public const string Name = "MesServer";
    }
}
