// Stand-in for the Exchange server's WebDAV access to a mailbox (Exchange can't be had here).
// Serves <root>/<mailbox>/<folder>/*.eml at http://127.0.0.1:<port>/Exchange/<mailbox>/<folder>/ the way
// Rensalio.Mail's MAPIClientWebDav asks: NTLM login, GET of the folder, SEARCH (DAV:href and the asked
// mail properties of each message), GET of a message (its source), DELETE of a message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Rensalio.Stubs.Http;

namespace WebDavServer
{
    public sealed class ExchangeWebDavServer : IDisposable
    {
        private const string DavNamespace = "DAV:";

        private readonly string _root;
        private readonly string _password;
        private readonly MiniHttpServer _http;
        private readonly object _sync = new object();

        /// <summary>
        /// rootFolder holds a folder per mailbox; every mailbox logs in with password.
        /// </summary>
        public ExchangeWebDavServer(string rootFolder, string password)
        {
            _root = rootFolder;
            _password = password;
            _http = new MiniHttpServer(Handle);
        }

        /// <summary>
        /// Starts on 127.0.0.1 on the port (0: a free one).
        /// </summary>
        public void Start(int port = 0)
        {
            Directory.CreateDirectory(_root);
            _http.Start(port);
        }

        public int Port
        {
            get { return _http.Port; }
        }

        /// <summary>
        /// Host and port as the client's Server setting takes it.
        /// </summary>
        public string Server
        {
            get { return "127.0.0.1:" + Port; }
        }

        /// <summary>
        /// Folder on disk that holds the messages of a mailbox folder (made if missing).
        /// </summary>
        public string FolderPath(string mailbox, string folder)
        {
            string path = Path.Combine(Path.Combine(_root, mailbox), folder);
            Directory.CreateDirectory(path);
            return path;
        }

        public void Stop()
        {
            _http.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        #region Request handling

        private MiniHttpResponse Handle(MiniHttpRequest request, Dictionary<string, object> connection)
        {
            MiniHttpResponse denied = Authenticate(request, connection);
            if (denied != null)
                return denied;

            // /Exchange/<mailbox>/<folder>[/<message>]
            string[] parts = request.Path.Trim('/').Split('/');
            if (parts.Length < 3 || parts.Length > 4 || !string.Equals(parts[0], "Exchange", StringComparison.OrdinalIgnoreCase))
                return new MiniHttpResponse(404, "Not Found");

            string mailbox = parts[1];
            if (!string.Equals(mailbox, (string)connection["user"], StringComparison.OrdinalIgnoreCase))
                return new MiniHttpResponse(403, "Forbidden");

            if (!SafeName(mailbox) || !SafeName(parts[2]))
                return new MiniHttpResponse(404, "Not Found");

            string folder = Path.Combine(Path.Combine(_root, mailbox), parts[2]);
            if (!Directory.Exists(folder))
                return new MiniHttpResponse(404, "Not Found");

            string folderUrl = "http://" + request.Header("Host") + "/Exchange/" + Uri.EscapeDataString(mailbox) + "/" + Uri.EscapeDataString(parts[2]);

            lock (_sync)
            {
                if (parts.Length == 3 || parts[3].Length == 0)
                {
                    if (request.Method == "GET")
                        return FolderPage(folder, folderUrl);
                    if (request.Method == "SEARCH")
                        return Search(request, folder, folderUrl);
                    return new MiniHttpResponse(405, "Method Not Allowed");
                }

                if (!SafeName(parts[3]))
                    return new MiniHttpResponse(404, "Not Found");
                string file = Path.Combine(folder, parts[3]);
                if (!File.Exists(file))
                    return new MiniHttpResponse(404, "Not Found");

                if (request.Method == "GET")
                {
                    MiniHttpResponse res = new MiniHttpResponse(200, "OK");
                    res.Headers["Content-Type"] = "message/rfc822";
                    res.Body = File.ReadAllBytes(file);
                    return res;
                }
                if (request.Method == "DELETE")
                {
                    File.Delete(file);
                    return new MiniHttpResponse(204, "No Content");
                }
                return new MiniHttpResponse(405, "Method Not Allowed");
            }
        }

        private static bool SafeName(string name)
        {
            return name.Length > 0 && name != "." && name != ".." && name.IndexOfAny(new char[] { '/', '\\' }) < 0;
        }

        // NTLM, kept for the connection once it succeeded (as IIS does).
        private MiniHttpResponse Authenticate(MiniHttpRequest request, Dictionary<string, object> connection)
        {
            if (connection.ContainsKey("user"))
                return null;

            string auth = request.Header("Authorization");
            byte[] token = null;
            if (auth != null && auth.StartsWith("NTLM ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    token = Convert.FromBase64String(auth.Substring(5).Trim());
                }
                catch (FormatException)
                {
                }
            }

            int type = Ntlm.MessageType(token);
            if (type == 1)
            {
                byte[] challenge = new byte[8];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(challenge);
                connection["challenge"] = challenge;
                return Unauthorized("NTLM " + Convert.ToBase64String(Ntlm.CreateChallengeMessage(challenge)));
            }
            if (type == 3 && connection.ContainsKey("challenge"))
            {
                string user;
                bool ok = Ntlm.Verify(token, (byte[])connection["challenge"], _password, out user);
                connection.Remove("challenge");
                if (ok)
                {
                    connection["user"] = user;
                    return null;
                }
            }
            return Unauthorized("NTLM");
        }

        private static MiniHttpResponse Unauthorized(string challenge)
        {
            MiniHttpResponse res = new MiniHttpResponse(401, "Unauthorized");
            res.Headers["WWW-Authenticate"] = challenge;
            return res;
        }

        private static MiniHttpResponse FolderPage(string folder, string folderUrl)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><body><ul>");
            foreach (string file in Messages(folder))
            {
                string name = Path.GetFileName(file);
                sb.Append("<li><a href=\"").Append(folderUrl).Append('/').Append(Uri.EscapeDataString(name)).Append("\">")
                  .Append(WebUtility.HtmlEncode(name)).Append("</a></li>");
            }
            sb.Append("</ul></body></html>");
            return new MiniHttpResponse(200, "OK", "text/html", sb.ToString());
        }

        private static List<string> Messages(string folder)
        {
            List<string> files = new List<string>(Directory.GetFiles(folder, "*.eml"));
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        // <a:searchrequest><a:sql>SELECT "p1","p2" FROM scope('shallow traversal of "url"') WHERE ...</a:sql>
        private static MiniHttpResponse Search(MiniHttpRequest request, string folder, string folderUrl)
        {
            string sql;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(Encoding.UTF8.GetString(request.Body));
                XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("a", DavNamespace);
                XmlNode node = doc.SelectSingleNode("/a:searchrequest/a:sql", mgr);
                if (node == null)
                    return new MiniHttpResponse(400, "Bad Request");
                sql = node.InnerText;
            }
            catch (XmlException)
            {
                return new MiniHttpResponse(400, "Bad Request");
            }

            Match m = Regex.Match(sql, @"^\s*SELECT\s+(?<props>.+?)\s+FROM\s+scope\(\s*'shallow traversal of\s+""(?<scope>[^""]+)""\s*'\s*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
                return new MiniHttpResponse(400, "Bad Request");
            if (!string.Equals(m.Groups["scope"].Value.TrimEnd('/'), folderUrl, StringComparison.OrdinalIgnoreCase))
                return new MiniHttpResponse(400, "Bad Request");

            List<string> props = new List<string>();
            foreach (Match p in Regex.Matches(m.Groups["props"].Value, "\"([^\"]+)\""))
                props.Add(p.Groups[1].Value);

            MemoryStream xml = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter w = XmlWriter.Create(xml, settings))
            {
                w.WriteStartElement("a", "multistatus", DavNamespace);
                foreach (string file in Messages(folder))
                {
                    string href = folderUrl + "/" + Uri.EscapeDataString(Path.GetFileName(file));
                    Dictionary<string, string> headers = ReadHeaders(file);

                    List<string> found = new List<string>();
                    List<string> missing = new List<string>();
                    Dictionary<string, string> values = new Dictionary<string, string>();
                    foreach (string prop in props)
                    {
                        string value = PropertyValue(prop, href, headers);
                        if (value == null)
                            missing.Add(prop);
                        else
                        {
                            found.Add(prop);
                            values[prop] = value;
                        }
                    }

                    w.WriteStartElement("response", DavNamespace);
                    w.WriteElementString("href", DavNamespace, href);
                    WritePropstat(w, "HTTP/1.1 200 OK", found, values);
                    if (missing.Count > 0)
                        WritePropstat(w, "HTTP/1.1 404 Resource Not Found", missing, values);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }

            MiniHttpResponse res = new MiniHttpResponse(207, "Multi-Status");
            res.Headers["Content-Type"] = "text/xml; charset=utf-8";
            res.Body = xml.ToArray();
            return res;
        }

        private static void WritePropstat(XmlWriter w, string status, List<string> props, Dictionary<string, string> values)
        {
            w.WriteStartElement("propstat", DavNamespace);
            w.WriteElementString("status", DavNamespace, status);
            w.WriteStartElement("prop", DavNamespace);
            foreach (string prop in props)
            {
                int cut = prop.LastIndexOf(':') + 1;
                string value;
                values.TryGetValue(prop, out value);
                w.WriteElementString(prop.Substring(cut), prop.Substring(0, cut), value ?? "");
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        // DAV:href, urn:schemas:httpmail:subject and urn:schemas:mailheader:<any header>.
        private static string PropertyValue(string prop, string href, Dictionary<string, string> headers)
        {
            string value;
            if (prop == "DAV:href")
                return href;
            if (prop == "urn:schemas:httpmail:subject")
                return headers.TryGetValue("subject", out value) ? value : null;
            if (prop.StartsWith("urn:schemas:mailheader:", StringComparison.Ordinal))
                return headers.TryGetValue(prop.Substring("urn:schemas:mailheader:".Length).ToLowerInvariant(), out value) ? value : null;
            return null;
        }

        private static Dictionary<string, string> ReadHeaders(string file)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string last = null;
            using (StreamReader r = new StreamReader(file, Encoding.UTF8))
            {
                string line;
                while ((line = r.ReadLine()) != null && line.Length > 0)
                {
                    if ((line[0] == ' ' || line[0] == '\t') && last != null)
                    {
                        headers[last] += " " + line.Trim();
                        continue;
                    }
                    int colon = line.IndexOf(':');
                    if (colon <= 0)
                        continue;
                    last = line.Substring(0, colon).Trim().ToLowerInvariant();
                    if (!headers.ContainsKey(last))
                        headers[last] = line.Substring(colon + 1).Trim();
                }
            }
            return headers;
        }

        #endregion
    }
}
