// Stand-in for the remote servers (licence server and the routes later files register): one HTTP listener on 127.0.0.1.
using System;
using System.Net;
using System.Threading;

namespace Services
{
    public static class Program
    {
        /// <summary>mono Services.exe &lt;port&gt; [arguments the route files read]; runs until the process is stopped (Ctrl+C).</summary>
        public static int Main(string[] args)
        {
            using (HttpListener listener = Start(args))
            {
                Console.WriteLine("Listening on " + string.Join(" ", listener.Prefixes));
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }

        /// <summary>Registers every route file's routes and serves them on http://127.0.0.1:&lt;args[0]&gt;/ until the listener is closed.</summary>
        public static HttpListener Start(string[] args)
        {
            var routes = new Routes();
            LicenseRoutes.Register(routes, args);
            PowerBIRoutes.Register(routes, args);
            LeadsRoutes.Register(routes, args);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            listener.BeginGetContext(result => OnRequest(result, listener, routes), null);
            return listener;
        }

        private static void OnRequest(IAsyncResult result, HttpListener listener, Routes routes)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(next => OnRequest(next, listener, routes), null);
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }

            try
            {
                routes.Dispatch(context);
            }
            catch (Exception ex)
            {
                Routes.Reply(context, 500, ex.Message);
            }
        }
    }
}
