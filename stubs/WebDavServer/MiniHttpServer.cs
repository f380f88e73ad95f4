// Part of the test stand-in servers (Exchange WebDAV mailbox, Express HTTP service): a minimal HTTP/1.1 server
// on 127.0.0.1 over TcpListener (keep-alive, Content-Length and chunked bodies, 100-continue, per-connection state).
// Also compiled into stubs/ExpressServer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Rensalio.Stubs.Http
{
    internal sealed class MiniHttpRequest
    {
        public string Method = "";
        public string Target = "";
        public string Path = "";
        public string Query = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Header(string name)
        {
            string v;
            return Headers.TryGetValue(name, out v) ? v : null;
        }
    }

    internal sealed class MiniHttpResponse
    {
        public int StatusCode = 200;
        public string Reason = "OK";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public MiniHttpResponse(int statusCode, string reason)
        {
            StatusCode = statusCode;
            Reason = reason;
        }

        public MiniHttpResponse(int statusCode, string reason, string contentType, string body)
            : this(statusCode, reason)
        {
            Headers["Content-Type"] = contentType;
            Body = Encoding.UTF8.GetBytes(body);
        }
    }

    internal delegate MiniHttpResponse MiniHttpHandler(MiniHttpRequest request, Dictionary<string, object> connectionState);

    internal sealed class MiniHttpServer : IDisposable
    {
        private readonly MiniHttpHandler _handler;
        private TcpListener _listener;
        private Thread _acceptThread;
        private volatile bool _stopped;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>
        /// Port the server listens on (127.0.0.1).
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 on the given port (0: a free one).
        /// </summary>
        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            _acceptThread = new Thread(AcceptLoop);
            _acceptThread.IsBackground = true;
            _acceptThread.Start();
        }

        public void Stop()
        {
            if (_stopped || _listener == null)
                return;
            _stopped = true;
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient c in _clients)
                    c.Close();
                _clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// handler answers one request; its state lives as long as the connection.
        /// </summary>
        public MiniHttpServer(MiniHttpHandler handler)
        {
            _handler = handler;
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_clients)
                    _clients.Add(client);
                Thread t = new Thread(delegate() { Serve(client); });
                t.IsBackground = true;
                t.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            Dictionary<string, object> state = new Dictionary<string, object>();
            try
            {
                using (NetworkStream stream = client.GetStream())
                {
                    while (!_stopped)
                    {
                        MiniHttpRequest request = ReadRequest(stream);
                        if (request == null)
                            break;

                        MiniHttpResponse response;
                        try
                        {
                            response = _handler(request, state);
                        }
                        catch (Exception x)
                        {
                            response = new MiniHttpResponse(500, "Internal Server Error", "text/plain", x.Message);
                        }

                        bool close = string.Equals(request.Header("Connection"), "close", StringComparison.OrdinalIgnoreCase);
                        WriteResponse(stream, request, response, close);
                        if (close)
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (_clients)
                    _clients.Remove(client);
                client.Close();
            }
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return sb.Length == 0 ? null : sb.ToString();
                if (b == '\n')
                    break;
                if (b != '\r')
                    sb.Append((char)b);
            }
            return sb.ToString();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buf = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buf, read, count - read);
                if (n <= 0)
                    throw new IOException("Connection closed while reading the body.");
                read += n;
            }
            return buf;
        }

        private static MiniHttpRequest ReadRequest(Stream stream)
        {
            string line = ReadLine(stream);
            while (line != null && line.Length == 0)
                line = ReadLine(stream);
            if (line == null)
                return null;

            string[] parts = line.Split(' ');
            if (parts.Length < 3)
                throw new IOException("Bad request line.");

            MiniHttpRequest request = new MiniHttpRequest();
            request.Method = parts[0];
            request.Target = parts[1];

            while ((line = ReadLine(stream)) != null && line.Length > 0)
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            // A proxy request names the absolute URI; a plain one only the path.
            string target = request.Target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri = new Uri(target);
                request.Headers["Host"] = uri.Authority;
                target = uri.PathAndQuery;
            }
            int q = target.IndexOf('?');
            request.Path = Uri.UnescapeDataString(q >= 0 ? target.Substring(0, q) : target);
            request.Query = q >= 0 ? target.Substring(q + 1) : "";

            if (string.Equals(request.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }

            if (string.Equals(request.Header("Transfer-Encoding"), "chunked", StringComparison.OrdinalIgnoreCase))
            {
                MemoryStream body = new MemoryStream();
                while (true)
                {
                    string size = ReadLine(stream);
                    if (size == null)
                        throw new IOException("Connection closed in a chunked body.");
                    int semi = size.IndexOf(';');
                    int n = Convert.ToInt32((semi >= 0 ? size.Substring(0, semi) : size).Trim(), 16);
                    if (n == 0)
                    {
                        while ((line = ReadLine(stream)) != null && line.Length > 0)
                        {
                        }
                        break;
                    }
                    byte[] chunk = ReadExactly(stream, n);
                    body.Write(chunk, 0, n);
                    ReadLine(stream);
                }
                request.Body = body.ToArray();
            }
            else
            {
                string length = request.Header("Content-Length");
                if (!string.IsNullOrEmpty(length))
                    request.Body = ReadExactly(stream, int.Parse(length));
            }
            return request;
        }

        private static void WriteResponse(Stream stream, MiniHttpRequest request, MiniHttpResponse response, bool close)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("HTTP/1.1 ").Append(response.StatusCode).Append(' ').Append(response.Reason).Append("\r\n");
            foreach (KeyValuePair<string, string> h in response.Headers)
                sb.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
            sb.Append("Content-Length: ").Append(response.Body.Length).Append("\r\n");
            if (close)
                sb.Append("Connection: close\r\n");
            sb.Append("\r\n");

            byte[] head = Encoding.ASCII.GetBytes(sb.ToString());
            stream.Write(head, 0, head.Length);
            if (request.Method != "HEAD" && response.Body.Length > 0)
                stream.Write(response.Body, 0, response.Body.Length);
            stream.Flush();
        }
    }
}
