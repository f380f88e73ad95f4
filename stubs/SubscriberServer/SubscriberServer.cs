// Stand-in for the Mailer's subscriber server (its upload.php), which 006 ManageM5SubscriberAction
// posts a subscriber to; the real server can't be had here. Listens on 127.0.0.1 only. Takes the
// action's multipart POST (Account, Password, Subscriber, Mode, email, Preference, Submit), checks the
// account, keeps the address with its email preference and answers "100 ..." when it stored it, or an
// error line ("401 ...", "400 ...") when it didn't.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SubscriberServer
{
    public sealed class M5SubscriberServer : IDisposable
    {
        private const string Boundary = "----------M5Expressbdry";

        private readonly string _account;
        private readonly string _password;
        private readonly Dictionary<string, string> _subscribers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly object _sync = new object();
        private HttpListener _listener;
        private Thread _thread;
        private int _port;

        /// <summary>
        /// The server accepts posts of this account only.
        /// </summary>
        public M5SubscriberServer(string account, string password)
        {
            _account = account;
            _password = password;
        }

        /// <summary>
        /// Starts on 127.0.0.1 on the port (0: a free one).
        /// </summary>
        public void Start(int port = 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, port);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            _listener.Start();
            _thread = new Thread(Serve);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// The address the action's server setting takes (it posts to Url + "/upload.php").
        /// </summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + _port; }
        }

        /// <summary>
        /// The stored subscribers: address and email preference.
        /// </summary>
        public Dictionary<string, string> Subscribers
        {
            get
            {
                lock (_sync)
                    return new Dictionary<string, string>(_subscribers, StringComparer.OrdinalIgnoreCase);
            }
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string answer;
                int status = 200;
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/upload.php"))
                {
                    status = 404;
                    answer = "Not found";
                }
                else
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.Default))
                        body = reader.ReadToEnd();
                    answer = Store(ParseForm(body));
                }
                byte[] bytes = Encoding.ASCII.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Store(Dictionary<string, string> form)
        {
            string account = Field(form, "Account");
            string password = Field(form, "Password");
            string email = Field(form, "email");
            if (account != _account || password != _password)
                return "401 Login failed";
            if (email.Length == 0 || email.IndexOf('@') < 1)
                return "400 No valid email";
            lock (_sync)
                _subscribers[email] = Field(form, "Preference");
            return "100 Subscriber " + email + " stored";
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// Splits the multipart body at the boundary; each part is a Content-Disposition header with
        /// the field name, an empty line and the value.
        /// </summary>
        private static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string part in body.Split(new string[] { "--" + Boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0)
                    continue;
                string header = part.Substring(0, headerEnd);
                int nameStart = header.IndexOf("name=\"", StringComparison.Ordinal);
                if (nameStart < 0)
                    continue;
                nameStart += 6;
                int nameEnd = header.IndexOf('"', nameStart);
                if (nameEnd < 0)
                    continue;
                string value = part.Substring(headerEnd + 4);
                if (value.EndsWith("\r\n"))
                    value = value.Substring(0, value.Length - 2);
                form[header.Substring(nameStart, nameEnd - nameStart)] = value;
            }
            return form;
        }
    }
}
