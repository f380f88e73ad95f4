// Stand-in for LumiSoft.Net's IMAP_Client (the LumiSoft.Net library is not served):
// only the members Rensalio.Mail's IMAPClient calls, each handing the work on to MailKit's ImapClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;

namespace LumiSoft.Net.IMAP.Client
{
    public class IMAP_Client : IDisposable
    {
        private ImapClient _client;
        private IMailFolder _folder;
        private bool _disposed;
        private string _host;
        private int _port;

        public IMAP_Client()
        {
            _client = new ImapClient();
            // The old library took whatever certificate the server showed.
            _client.ServerCertificateValidationCallback = delegate { return true; };
        }

        /// <summary>
        /// Gets whether the client is connected to the server.
        /// </summary>
        public bool IsConnected
        {
            get { return !_disposed && _client.IsConnected; }
        }

        /// <summary>
        /// Connects to the IMAP server; ssl: TLS from the start (IMAPS), else a plain connection.
        /// </summary>
        public void Connect(string host, int port, bool ssl)
        {
            CheckDisposed();
            if (_client.IsConnected)
                throw new InvalidOperationException("IMAP client is already connected.");

            try
            {
                _client.Connect(host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
                _host = host;
                _port = port;
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Starts TLS on the plain connection (STARTTLS). MailKit starts TLS only while connecting,
        /// so the connection is made again to the same server with STARTTLS.
        /// </summary>
        public void StartTls()
        {
            CheckConnected();
            try
            {
                _client.Disconnect(true);
                _client.Connect(_host, _port, SecureSocketOptions.StartTls);
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Logs in with the user name and password (the LOGIN command, as the old library did).
        /// </summary>
        public void Authenticate(string userName, string password)
        {
            CheckConnected();
            try
            {
                _client.AuthenticationMechanisms.Clear();
                _client.Authenticate(userName, password);
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Selects the folder that the next commands work on (read-write).
        /// </summary>
        public void SelectFolder(string folder)
        {
            CheckAuthenticated();
            try
            {
                IMailFolder f = _client.GetFolder(folder);
                f.Open(FolderAccess.ReadWrite);
                _folder = f;
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Writes the whole message with the given UID into storeStream.
        /// </summary>
        public void FetchMessage(int uid, Stream storeStream)
        {
            CheckSelected();
            if (storeStream == null)
                throw new ArgumentNullException("storeStream");

            try
            {
                using (Stream s = _folder.GetStream(new UniqueId((uint)uid)))
                {
                    s.CopyTo(storeStream);
                }
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Fetches the asked items of the messages in the set (UIDs when uidFetch, else sequence numbers).
        /// </summary>
        public IMAP_FetchItem[] FetchMessages(IMAP_SequenceSet sequence_set, IMAP_FetchItem_Flags fetchFlags, bool setSeenFlag, bool uidFetch)
        {
            CheckSelected();
            if (sequence_set == null)
                throw new ArgumentNullException("sequence_set");

            MessageSummaryItems items = MessageSummaryItems.UniqueId;
            if ((fetchFlags & IMAP_FetchItem_Flags.Size) != 0)
                items |= MessageSummaryItems.Size;
            if ((fetchFlags & IMAP_FetchItem_Flags.MessageFlags) != 0)
                items |= MessageSummaryItems.Flags;
            if ((fetchFlags & IMAP_FetchItem_Flags.InternalDate) != 0)
                items |= MessageSummaryItems.InternalDate;
            if ((fetchFlags & IMAP_FetchItem_Flags.Envelope) != 0)
                items |= MessageSummaryItems.Envelope;

            try
            {
                List<IMAP_FetchItem> res = new List<IMAP_FetchItem>();
                if (_folder.Count == 0)
                    return res.ToArray();

                IList<IMessageSummary> summaries;
                if (uidFetch)
                {
                    summaries = _folder.Fetch(ToUids(sequence_set), items);
                }
                else
                {
                    summaries = _folder.Fetch(ToIndexes(sequence_set, _folder.Count), items);
                }

                foreach (IMessageSummary s in summaries)
                {
                    res.Add(new IMAP_FetchItem(s.Index + 1, (int)s.UniqueId.Id, s.Size.HasValue ? (int)s.Size.Value : 0));
                }
                res.Sort(delegate(IMAP_FetchItem a, IMAP_FetchItem b) { return a.MessageNumber.CompareTo(b.MessageNumber); });

                if (setSeenFlag && res.Count > 0)
                {
                    List<UniqueId> seen = new List<UniqueId>();
                    foreach (IMAP_FetchItem item in res)
                        seen.Add(new UniqueId((uint)item.UID));
                    _folder.AddFlags(seen, MessageFlags.Seen, true);
                }

                return res.ToArray();
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Marks the messages of the set deleted and expunges them.
        /// </summary>
        public void DeleteMessages(IMAP_SequenceSet sequence_set, bool uidSet)
        {
            CheckSelected();
            if (sequence_set == null)
                throw new ArgumentNullException("sequence_set");

            try
            {
                if (_folder.Count == 0)
                    return;

                if (uidSet)
                {
                    _folder.AddFlags(ToUids(sequence_set), MessageFlags.Deleted, true);
                }
                else
                {
                    _folder.AddFlags(ToIndexes(sequence_set, _folder.Count), MessageFlags.Deleted, true);
                }
                _folder.Expunge();
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        /// <summary>
        /// Logs out and closes the connection.
        /// </summary>
        public void Disconnect()
        {
            CheckDisposed();
            if (!_client.IsConnected)
                throw new InvalidOperationException("IMAP client is not connected.");

            _folder = null;
            try
            {
                _client.Disconnect(true);
            }
            catch (Exception x)
            {
                throw Translate(x);
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            _folder = null;
            try
            {
                if (_client.IsConnected)
                    _client.Disconnect(true);
            }
            catch (Exception)
            {
            }
            _client.Dispose();
        }

        #region Helpers

        private static UniqueIdSet ToUids(IMAP_SequenceSet set)
        {
            UniqueIdSet uids = new UniqueIdSet();
            foreach (long[] range in set.Ranges)
            {
                uint start = (uint)Math.Min(range[0], uint.MaxValue);
                uint end = range[1] == IMAP_SequenceSet.Last ? UniqueId.MaxValue.Id : (uint)Math.Min(range[1], uint.MaxValue);
                uids.AddRange(new UniqueIdRange(new UniqueId(start), new UniqueId(end)));
            }
            return uids;
        }

        private static IList<int> ToIndexes(IMAP_SequenceSet set, int count)
        {
            SortedDictionary<int, bool> indexes = new SortedDictionary<int, bool>();
            foreach (long[] range in set.Ranges)
            {
                long end = range[1] == IMAP_SequenceSet.Last ? count : range[1];
                long start = range[0] == IMAP_SequenceSet.Last ? count : range[0];
                if (start > count || end > count)
                    throw new ArgumentException("Message sequence number out of range.");
                for (long i = start; i <= end; i++)
                    indexes[(int)(i - 1)] = true;
            }
            return new List<int>(indexes.Keys);
        }

        // A connection the server dropped reads as SocketClosed, the way the old library reported it.
        private static Exception Translate(Exception x)
        {
            if (x is ReadException)
                return x;
            if (x is ImapProtocolException || x is IOException || x is SocketException || x is ServiceNotConnectedException)
            {
                if (x is SocketException && ((SocketException)x).SocketErrorCode == SocketError.TimedOut)
                    return new ReadException(ReadReplyCode.TimeOut, x.Message, x);
                if (x is ImapProtocolException || x is IOException || x is ServiceNotConnectedException)
                    return new ReadException(ReadReplyCode.SocketClosed, x.Message, x);
            }
            return x;
        }

        private void CheckDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void CheckConnected()
        {
            CheckDisposed();
            if (!_client.IsConnected)
                throw new InvalidOperationException("IMAP client is not connected.");
        }

        private void CheckAuthenticated()
        {
            CheckConnected();
            if (!_client.IsAuthenticated)
                throw new InvalidOperationException("IMAP client is not authenticated.");
        }

        private void CheckSelected()
        {
            CheckAuthenticated();
            if (_folder == null || !_folder.IsOpen)
                throw new InvalidOperationException("No folder is selected.");
        }

        #endregion
    }
}
