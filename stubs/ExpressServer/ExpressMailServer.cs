// Stand-in for the Mailer Express HTTP sending service that Rensalio.Mail's ExpressSender posts to.
// Reached as the HTTP proxy (the client names the service's own host; the standard .NET proxy setting points
// at this server on 127.0.0.1). /express/integration.php logs an account in and answers the ExpressURL,
// SendKey and SendID lines; /express/websmtp.php takes the multipart form of one message, checks its
// password (SendID + "." + the first three hex digits of MD5(SendKey + To)) and keeps what it received.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Rensalio.Stubs.Http;

namespace ExpressServer
{
    /// <summary>
    /// One message the service accepted.
    /// </summary>
    public sealed class ExpressMessage
    {
        private readonly Dictionary<string, string> _fields;

        internal ExpressMessage(Dictionary<string, string> fields)
        {
            _fields = fields;
        }

        public string Account
        {
            get { return Field("Account"); }
        }

        public string To
        {
            get { return Field("To"); }
        }

        public string From
        {
            get { return Field("From"); }
        }

        public string Headers
        {
            get { return Field("Headers"); }
        }

        public string Body
        {
            get { return Field("Body"); }
        }

        private string Field(string name)
        {
            string v;
            return _fields.TryGetValue(name, out v) ? v : null;
        }
    }

    public sealed class ExpressMailServer : IDisposable
    {
        private readonly string _password;
        private readonly MiniHttpServer _http;
        private readonly object _sync = new object();
        private readonly Dictionary<string, string[]> _sessions = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly List<ExpressMessage> _messages = new List<ExpressMessage>();
        private int _nextId = 1000;

        /// <summary>
        /// Every account logs in with password.
        /// </summary>
        public ExpressMailServer(string password)
        {
            _password = password;
            _http = new MiniHttpServer(Handle);
        }

        /// <summary>
        /// Starts on 127.0.0.1 on the port (0: a free one).
        /// </summary>
        public void Start(int port = 0)
        {
            _http.Start(port);
        }

        public int Port
        {
            get { return _http.Port; }
        }

        /// <summary>
        /// The messages accepted so far.
        /// </summary>
        public IList<ExpressMessage> Messages
        {
            get
            {
                lock (_sync)
                    return new List<ExpressMessage>(_messages).AsReadOnly();
            }
        }

        public void Stop()
        {
            _http.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private MiniHttpResponse Handle(MiniHttpRequest request, Dictionary<string, object> connection)
        {
            if (request.Method != "POST")
                return new MiniHttpResponse(405, "Method Not Allowed");

            if (request.Path == "/express/integration.php")
                return Login(request);
            if (request.Path == "/express/websmtp.php")
                return Send(request);
            return new MiniHttpResponse(404, "Not Found");
        }

        private MiniHttpResponse Login(MiniHttpRequest request)
        {
            System.Collections.Specialized.NameValueCollection form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(request.Body));
            string account = form["Account"];
            if (string.IsNullOrEmpty(account) || form["Password"] != _password)
                return new MiniHttpResponse(200, "OK", "text/plain", "Error: login failed\r\n");

            string sendKey;
            string sendId;
            lock (_sync)
            {
                byte[] key = new byte[8];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(key);
                sendKey = BitConverter.ToString(key).Replace("-", "").ToLowerInvariant();
                sendId = (++_nextId) + "." + (account.Length * 100 + _nextId % 100);
                _sessions[account] = new string[] { sendKey, sendId };
            }

            string url = "http://" + request.Header("Host") + "/express/" + sendId + "/smtp/";
            return new MiniHttpResponse(200, "OK", "text/plain",
                "ExpressURL: " + url + "\r\nSendKey: " + sendKey + "\r\nSendID: " + sendId + "\r\n");
        }

        private MiniHttpResponse Send(MiniHttpRequest request)
        {
            Match b = Regex.Match(request.Header("Content-Type") ?? "", @"multipart/form-data;\s*boundary=""?(?<b>[^"";]+)""?", RegexOptions.IgnoreCase);
            if (!b.Success)
                return new MiniHttpResponse(400, "Bad Request", "text/plain", "Error: no form\r\n");

            Dictionary<string, string> fields = ParseMultipart(Encoding.UTF8.GetString(request.Body), b.Groups["b"].Value);

            string account;
            string password;
            string to;
            fields.TryGetValue("Account", out account);
            fields.TryGetValue("Password", out password);
            fields.TryGetValue("To", out to);

            lock (_sync)
            {
                string[] session;
                if (account == null || to == null || !_sessions.TryGetValue(account, out session) || password != SendPassword(session[0], session[1], to))
                    return new MiniHttpResponse(403, "Forbidden", "text/plain", "Error: not logged in\r\n");

                _messages.Add(new ExpressMessage(fields));
            }
            return new MiniHttpResponse(200, "OK", "text/plain", "OK\r\n");
        }

        private static string SendPassword(string sendKey, string sendId, string to)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(sendKey + to));
                return sendId + "." + BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant().Substring(0, 3);
            }
        }

        // Parts are separated by CRLF "--" boundary; each has its headers, an empty line and the value.
        private static Dictionary<string, string> ParseMultipart(string text, string boundary)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string delimiter = "--" + boundary;
            string[] parts = ("\r\n" + text).Split(new string[] { "\r\n" + delimiter }, StringSplitOptions.None);
            for (int i = 1; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part.StartsWith("--"))
                    break;
                if (part.StartsWith("\r\n"))
                    part = part.Substring(2);
                int split = part.IndexOf("\r\n\r\n");
                if (split < 0)
                    continue;
                Match name = Regex.Match(part.Substring(0, split), "name=\"(?<n>[^\"]*)\"", RegexOptions.IgnoreCase);
                if (name.Success)
                    fields[name.Groups["n"].Value] = part.Substring(split + 4);
            }
            return fields;
        }
    }
}
