// Part of the remote-servers stand-in: the route table every route file registers into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Services
{
    /// <summary>One server's routes; the first route whose method and path match handles the request.</summary>
    public class Routes
    {
        private readonly List<Tuple<string, Regex, Action<HttpListenerContext, Match>>> table = new List<Tuple<string, Regex, Action<HttpListenerContext, Match>>>();

        /// <summary>Adds a route: the HTTP method and a regular expression matched against the whole path (without the query).</summary>
        public void Add(string method, string pathPattern, Action<HttpListenerContext, Match> handler)
        {
            table.Add(Tuple.Create(method, new Regex("^" + pathPattern + "$", RegexOptions.IgnoreCase), handler));
        }

        public void Dispatch(HttpListenerContext context)
        {
            foreach (var route in table)
            {
                Match match = route.Item2.Match(context.Request.Url.AbsolutePath);
                if (match.Success && string.Equals(route.Item1, context.Request.HttpMethod, StringComparison.OrdinalIgnoreCase))
                {
                    route.Item3(context, match);
                    return;
                }
            }

            Reply(context, 404, "No route for " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
        }

        public static string ReadBody(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                return reader.ReadToEnd();
        }

        public static void Reply(HttpListenerContext context, int status, string body, string contentType = "text/plain; charset=utf-8")
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
