using System;
using System.Diagnostics;

namespace Rensalio.Common.Log.Report
{
    /// <summary>
    /// A row of the Mails table.
    /// </summary>
    public sealed class Mails
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _sessionID = Guid.Empty;
        public Guid SessionID
        {
            get { return _sessionID; }
            set { _sessionID = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _mailID = Guid.Empty;
        public Guid MailID
        {
            get { return _mailID; }
            set { _mailID = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _from = "";
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _subject = "";
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _deleted;
        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
    }
}
