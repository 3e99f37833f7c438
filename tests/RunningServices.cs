using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

// The add-in and the services read one process-wide configuration that some tests set: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts stubs/Services in this process on a free loopback port; Dispose stops it.</summary>
    public sealed class RunningServices : IDisposable
    {
        private readonly HttpListener listener;

        public RunningServices(params string[] args)
        {
            Port = FreePort();
            listener = Services.Program.Start(new[] { Port.ToString() }.Concat(args).ToArray());
        }

        public int Port { get; }

        public string BaseUrl => "http://127.0.0.1:" + Port;

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => listener.Close();
    }
}
