// Stand-in for the devices and servers the program talks to over HTTP: base of a small HttpListener server on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
    public abstract class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public string Url { get; }

        protected LocalServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        // The reply body for a request, or null when the path is unknown (404).
        protected abstract string Answer(string method, string path, string body);

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                try
                {
                    c = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string reply;
                    try
                    {
                        reply = Answer(c.Request.HttpMethod, c.Request.Url.AbsolutePath, new StreamReader(c.Request.InputStream).ReadToEnd());
                        c.Response.StatusCode = reply == null ? 404 : 200;
                    }
                    catch (Exception e)
                    {
                        reply = e.Message;
                        c.Response.StatusCode = 400;
                    }
                    c.Response.ContentType = "application/json";
                    c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply ?? ""));
                    c.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
