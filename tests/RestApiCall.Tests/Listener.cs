/*
 * Fakes an HTTP server for tests. The constructor starts the listener and launches Serve without
 * awaiting it, so requests are answered in the background while the test runs. Each request gets
 * the current Status and Body and overwrites the recorded fields, so a test reads them after its
 * call returns. Dispose closes the listener, and Serve's catch then ends the loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace RestApiCall.Tests
{
    /// <summary>
    /// An HttpListener on a free localhost port that answers every request with the status and
    /// body a test sets, and records the method, path, content type and body of the last one.
    /// </summary>
    sealed class Listener : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// FreePort runs during field initialization, before the constructor registers this URL as
        /// a prefix.
        /// </summary>
        public readonly string Url = "http://localhost:" + FreePort();
        public int Status = 200;
        public string Body = "";
        public string Method, Path, ContentType, Received;

        public Listener()
        {
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _ = Serve();
        }

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port. The probe is stopped again so the listener can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                Method = context.Request.HttpMethod;
                Path = context.Request.RawUrl;
                ContentType = context.Request.ContentType;
                using (var reader = new StreamReader(context.Request.InputStream))
                    Received = reader.ReadToEnd();
                // The status must be set before the body is written, because the first write sends
                // the headers.
                context.Response.StatusCode = Status;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Body));
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
