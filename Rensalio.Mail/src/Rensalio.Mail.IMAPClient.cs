/*
 * Receives mail from an IMAP server through the LumiSoft IMAP_Client, fitted to the ReceiveClient
 * connect, list, fetch and close pattern. Connect opens the socket as implicit SSL, plain or
 * STARTTLS according to SecuritySettings, then logs in and selects the configured folder.
 * GetMessagesSizeAndUidl fills a MessageInfo collection with each message's UID and size, and
 * GetMessages fetches by those UIDs and parses each message into a MailMessage. A socket closed
 * while connecting is reported as a login failure by returning false, and other errors become
 * MailException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Security.Authentication;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.TCP;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Pop3;

namespace Rensalio.Mail
{
    public sealed class IMAPClient : ReceiveClient
    {
        # region Properties

        // ReSharper disable InconsistentNaming
        private string _host = "";
        /// <summary>
        /// 143 is the standard plain IMAP port; set it yourself when connecting with implicit SSL.
        /// </summary>
        private int _port = 143;
        private string _folder = "INBOX";

        /// <summary>
        /// Replaced on every Connect; all fetch and delete calls go through it, so Connect must
        /// succeed first.
        /// </summary>
        private IMAP_Client _client;
        private NetworkCredential _credential;
        private SecuritySettings _securitySettings = new SecuritySettings();
        // ReSharper restore InconsistentNaming

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public int Port
        {
            get { return _port; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                _port = value;
            }
        }

        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public NetworkCredential Credential
        {
            get { return _credential; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _credential = value;
            }
        }

        private int _timeout = 10000;

        public int TimeOut
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public SecuritySettings SecuritySettings
        {
            get { return _securitySettings; }
            set { _securitySettings = value; }
        }

        public override bool IsConnected
        {
            get
            {
                // Reports the underlying socket state, so a dropped connection shows as
                // disconnected with no Close call.
                return (_client != null && _client.IsConnected);
            }
        }

        #endregion

        public IMAPClient()
        {
        }

        /// <summary>
        /// Disconnect errors are swallowed, including the NullReferenceException thrown when
        /// Connect never created a client, so Close can always be called during cleanup.
        /// </summary>
        public override void Close()
        {
            try
            {
                _client.Disconnect();
            }
            catch (Exception)
            {
            }

            ConnectionClosed();
        }

        public override bool Connect()
        {
            var isLoginPasswordError = false;

            try
            {
                _doStop = false;

                // Disposes any client left from a previous connection before a new one replaces
                // it.
                if (_client != null)
                    _client.Dispose();

                _client = new IMAP_Client();

                ConnectionTo(_host);

                _client.Connect(_host, _port, UseSsl());

                // Tls means upgrading a plain connection with STARTTLS; other non-None protocols
                // already connected over SSL through UseSsl.
                if (_securitySettings.SslProtocols == SslProtocols.Tls)
                    _client.StartTls();

                _client.Authenticate(
                    _credential.UserName,
                    _credential.Password);

                _client.SelectFolder(_folder);
            }
            catch(ReadException e)
            {
                 // The server dropping the socket is taken as a rejected login: no events fire and
                 // Connect returns false instead of throwing.
                 if (e.ReadReplyCode == ReadReplyCode.SocketClosed)
                {
                    isLoginPasswordError = true;
                }
                else
                {
                    ConnectionFailed();

                    Close();

                    throw new MailException(e.Message, e);
                }
            }
             catch (Exception ex)
            {
                 // Any other error raises the failure event, tears down the client and is rethrown
                 // as a MailException.
                 if (!isLoginPasswordError)
                 {
                    ConnectionFailed();

                    Close();

                    throw new MailException(ex.Message, ex);
                 }
            }

            if (isLoginPasswordError)
                return false;

            ConnectionSuccess();

            return true;
        }

        public override void ShutDown()
        {
            base.ShutDown();

            if (_client != null)
                _client.Dispose();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<MailMessage> GetMessages(MessageInfoCollection infos)
        {
            if (infos == null)
                throw new ArgumentNullException();

            var res = new List<MailMessage>();

            _stopEvent.Reset();

            try
            {
            foreach (var info in infos)
            {
                if (_doStop)
                {
                    _doStop = false;
                    break;
                }

                _logger.Write(new LogMes(
                             LogMessageType.Info,
                             LogDetail.Fundamental,
                             "Receive " + (info.Key + 1) + " message"));

                using (var stream = new MemoryStream())
                {
                    int uid;

                    // The Uidl must be the numeric UID written by GetMessagesSizeAndUidl; any
                    // other value is skipped.
                    if (!int.TryParse(info.Value.Uidl, out uid)) continue;
                    
                    _client.FetchMessage(uid, stream);
                    
                    stream.Position = 0;

                    var message = stream.ToArray();

                    var mes = new MailMessage();
                    // The message is added before parsing, so a message that fails to parse is
                    // still returned and announced, only without parsed content.
                    res.Add(mes);

                    try
                    {
                        mes.Parse((ByteString)message);
                    }
                    catch (ParsingException)
                    {
                        _logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "Parsing error."));
                    }

                    mes.ActionInfo.NumberInMailBox = (info.Key + 1).ToString();
                    mes.ActionInfo.UidlInMailBox = uid.ToString();

                    OnMessageReceived(mes);
                }
            }

            }
            finally
            {
                // Runs even if a fetch throws, so code waiting on the stop event is not left
                // blocked.
                _stopEvent.Set();
            }

            return new System.Collections.ObjectModel.ReadOnlyCollection<MailMessage>(res);
        }

        public void GetMessagesSizeAndUidl(MessageInfoCollection infos)
        {
            if (infos == null)
                throw new ArgumentNullException();

            var set = new IMAP_SequenceSet();
            // "1:*" covers every message in the selected folder, from the first to the last.
            set.Parse("1:*");

            var items = _client.FetchMessages(set, IMAP_FetchItem_Flags.UID | IMAP_FetchItem_Flags.Size, true, false);
            
            for (var i = 0; i < items.Length; i++)
            {
                // Keys are zero-based positions in the fetch result; GetMessages turns them into
                // one-based numbers for logging and ActionInfo.
                infos.Add(i, new MessageInfo(items[i].Size, items[i].UID.ToString()));
            }
        }

        public void DeleteMessage(string uidl)
        {
            var set = new IMAP_SequenceSet();
            // The Uidl is parsed as a sequence set, so one UID such as "42" selects a single
            // message.
            set.Parse(uidl);

            _client.DeleteMessages(set, true);
        }

        public void DeleteMessages(MessageInfoCollection infos)
        {
            if (infos == null)
                throw new ArgumentNullException();

            foreach (var info in infos)
            {
                _logger.Write(
                new LogMes(
                    LogMessageType.Info,
                    LogDetail.Fundamental,
                    "Delete " + (info.Key + 1) + " messages."));
            }
        }

        /// <summary>
        /// Implicit SSL applies only to a protocol that is neither None nor Tls: Ssl3 gives true,
        /// while Tls gives false so Connect can start plain and issue STARTTLS.
        /// </summary>
        private bool UseSsl()
        {
            return _securitySettings.SslProtocols != SslProtocols.None
                && _securitySettings.SslProtocols != SslProtocols.Tls;
        }
    }
}
