/*
 * Reads mail from an Exchange mailbox folder over WebDAV with NTLM credentials and feeds it into
 * the ReceiveClient pipeline. Connect builds the folder URL, checks it with one authenticated
 * request and keeps the credential cache. GetMessagesSizeAndUidl then sends a SEARCH query that
 * lists the folder's visible items and records each Message-ID with its item URL. GetMessages and
 * DeleteMessage look messages up in that map, so they act only on messages listed since the last
 * search. Every request reuses the shared _request and _response fields, so one client handles one
 * operation at a time.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Pop3;

namespace Rensalio.Mail.MapiWebDav
{
    public sealed class MAPIClientWebDav : ReceiveClient
    {
        /// <summary>
        /// Set by Connect and reused as the SEARCH target, the query scope and the credential cache
        /// key.
        /// </summary>
        private string _pathToMailBox = "";
        private HttpWebRequest _request;
        private WebResponse _response;
        // ReSharper disable InconsistentNaming
        private readonly Dictionary<string, string> _uidlPathCollections = new Dictionary<string, string>();
        /// <summary>
        /// Built in Connect; messages are fetched under the folder URL, and CredentialCache matches
        /// credentials by URI prefix.
        /// </summary>
        private CredentialCache _cache;

        private string _server = "";
        private string _mailbox = "";
        private string _password = "";
        private string _inbox = "Inbox";
        // ReSharper restore InconsistentNaming

        private int _timeout = 20000;

        #region Properties

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public string MailBox
        {
            get { return _mailbox; }
            set { _mailbox = value; }
        }

        public string Inbox
        {
            get { return _inbox; }
            set { _inbox = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private bool _isConnected = false;

        public override bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Milliseconds, passed to HttpWebRequest.Timeout. In this class only the connect probe
        /// uses it; the search, fetch and delete requests keep the default timeout.
        /// </summary>
        public int TimeOut
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        #endregion

        public MAPIClientWebDav()
        {
        }

        public override bool Connect()
        {
            // Clears a stop request left by an earlier run so the next GetMessages loop is not cut
            // short.
            _doStop = false;

            _pathToMailBox = "http://" + _server + @"/" + @"Exchange" + @"/" + _mailbox + @"/" + _inbox;

            ConnectionTo(_pathToMailBox);

            try
            {
                _cache = new CredentialCache {{new Uri(_pathToMailBox), "NTLM", new NetworkCredential(_mailbox, _password)}};

                _request = (HttpWebRequest) WebRequest.Create(_pathToMailBox);
                _request.Credentials = _cache;
                _request.Timeout = TimeOut;

                // The response is only a reachability and login check, so it is closed at once. A
                // 401 or any other error status surfaces as a WebException.
                _request.GetResponse().Close();

                _isConnected = true;
            }
            catch (UriFormatException e)
            {
                FailedConnection(e);
            }
            catch (WebException e)
            {
                FailedConnection(e);
            }

            // On failure FailedConnection throws, so control reaches the return only after a
            // successful probe, which is why the method returns true unconditionally.
            if (_isConnected)
                ConnectionSuccess();

            return true;
        }

        /// <summary>
        /// Marks the client disconnected and raises the failure event before rethrowing the cause
        /// wrapped in a MailException.
        /// </summary>
        private void FailedConnection(Exception ex)
        {
            _isConnected = false;

            ConnectionFailed();

            throw new MailException(ex.Message, ex);
        }

        public override void Close()
        {
            // Dropping the request and closing any open response is all the teardown WebDAV needs,
            // because no socket is held between calls.
            _request = null;

            if (_response != null)
                _response.Close();

            _response = null;
            _isConnected = false;

            ConnectionClosed();
        }

        public override void ShutDown()
        {
            base.ShutDown();

            Close();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<MailMessage> GetMessages(MessageInfoCollection infos)
        {
            if (infos == null)
                throw new ArgumentNullException();

            var res = new List<MailMessage>();

            // Held reset while the loop runs and set again once it finishes.
            _stopEvent.Reset();

            foreach (var info in infos)
            {
                // A stop request ends the loop early and is consumed here, so the next call runs
                // normally.
                if (_doStop)
                {
                    _doStop = false;
                    break;
                }

                _logger.Write(new LogMes(
                                     LogMessageType.Info,
                                     LogDetail.Fundamental,
                                     "Receive " + (info.Key + 1) + " message"));

                // Entries whose Message-ID was not recorded by the last listing are skipped
                // silently.
                if (_uidlPathCollections.ContainsKey(info.Value.Uidl))
                {
                    _request = (HttpWebRequest) WebRequest.Create(_uidlPathCollections[info.Value.Uidl]);
                    _request.Credentials = _cache;
                    _request.Method = "GET";
                    // "Translate: F" asks the server for the item's raw source instead of a
                    // rendered page, which is what MailMessage.Parse expects.
                    _request.Headers.Add("Translate", "F");

                    _response = _request.GetResponse();

                    var messageText = "";

                    using (var sr = new StreamReader(_response.GetResponseStream()))
                    {
                        messageText = sr.ReadToEnd();
                    }

                    var message = new MailMessage();

                    // Only messages that parse are returned and announced; a parse failure is
                    // logged and the message is dropped.
                    try
                    {
                        message.Parse(new ByteString(messageText));
                        res.Add(message);
                        // Converts the zero-based collection key into a one-based number, so key 0
                        // becomes "1".
                        message.ActionInfo.NumberInMailBox = (info.Key + 1).ToString();
                        message.ActionInfo.UidlInMailBox = info.Value.Uidl;
                        OnMessageReceived(message);
                    }
                    catch (ParsingException)
                    {
                        _logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "Parsing error."));
                    }
                }
            }

            _stopEvent.Set();

            return new System.Collections.ObjectModel.ReadOnlyCollection<MailMessage>(res);
        }

        public void GetMessagesSizeAndUidl(MessageInfoCollection infos)
        {
            if (infos == null)
                throw new ArgumentNullException();

            // Clearing first keeps the map in step with the folder as it stands now, so deleted
            // items cannot be fetched by stale URLs.
            _uidlPathCollections.Clear();

            // Asks for each non-hidden, non-folder item directly in the folder (shallow traversal,
            // no subfolders), returning its URL, subject and Message-ID.
            string request =
                "<?xml version='1.0' ?>" +
                @"<a:searchrequest xmlns:a='DAV:'>" +
                @"<a:sql>SELECT ""DAV:href"",""urn:schemas:httpmail:subject"",""urn:schemas:mailheader:message-id"" FROM scope('shallow traversal of """ + _pathToMailBox + @"""') WHERE ""DAV:ishidden""=False AND ""DAV:isfolder""=False</a:sql></a:searchrequest>";

            _request = (HttpWebRequest) WebRequest.Create(_pathToMailBox);
            _request.Credentials = _cache;
            _request.Method = "SEARCH";
            _request.ContentType = @"text/xml";

            using (StreamWriter sw = new StreamWriter(_request.GetRequestStream()))
            {
                sw.Write(request);
                sw.Flush();
            }

            _response = _request.GetResponse();
            // Without a response there is nothing to parse, so infos is left unchanged.
            if (_response == null) return;

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, the loader does not fetch any DTD or external entity that the
            // response refers to.
            xdoc.XmlResolver = null;
            xdoc.Load(_response.GetResponseStream());
            _response.Close();

            XmlElement root = xdoc.DocumentElement;

            XmlNamespaceManager mgr = new XmlNamespaceManager(xdoc.NameTable);
            mgr.AddNamespace("a", @"DAV:");
            mgr.AddNamespace("d", @"http://schemas.microsoft.com/mapi/proptag/");
            mgr.AddNamespace("e", @"urn:schemas:mailheader:");

            // Each propstat holds one item's returned properties; its prop child carries href and
            // message-id.
            XmlNodeList propstats = root.SelectNodes("//a:propstat", mgr);
            if (propstats == null) return;

            // The key advances only for entries that are added, so keys stay contiguous: three
            // items with one repeated Message-ID get keys 0 and 1.
            var i = 0;
            foreach (XmlNode propstat in propstats)
            {
                var prop = propstat.SelectSingleNode("a:prop", mgr);
                if (prop == null) continue;

                var msgID = prop.SelectSingleNode("e:message-id", mgr);
                var href = prop.SelectSingleNode("a:href", mgr);

                // Items without a Message-ID or URL are left out, and on a repeated Message-ID the
                // first item's URL is kept.
                if (msgID != null && href != null && !_uidlPathCollections.ContainsKey(msgID.InnerText))
                {
                    _uidlPathCollections.Add(msgID.InnerText, href.InnerText);
                    infos.Add(i, new MessageInfo(msgID.InnerText));
                    i++;
                }
            }
        }

        /// <summary>
        /// Unknown ids are ignored. The entry stays in the map after deletion, so a later fetch
        /// before a new listing would ask for an item that no longer exists.
        /// </summary>
        public void DeleteMessage(string uidl)
        {
            if (!_uidlPathCollections.ContainsKey(uidl))
                return;

            CredentialCache cache = new CredentialCache { { new Uri(_pathToMailBox), "NTLM", new NetworkCredential(_mailbox, _password) } };

            _request = (HttpWebRequest)WebRequest.Create(_uidlPathCollections[uidl]);
            _request.Credentials = cache;
            _request.Method = "DELETE";
            _response = _request.GetResponse();
            _response.Close();
        }
    }
}
