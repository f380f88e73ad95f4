/*
 * A serializable log record that carries both session and mail details, exposed through
 * IReportSessionInfo and IReportMailInfo, plus a free-text message, a detail and a message type.
 * Every property is a plain get/set over its own field with no validation, so nulls can be
 * assigned despite the empty-string defaults. The constructors chain: the message-only one sets
 * the text, and the detail and type variants build on it, so a record can be created with any
 * combination of type, detail and text.
 */
using System;
using System.Diagnostics;
using Rensalio.Common.Log.enums;
using Rensalio.Common.Log.Interfaces;

namespace Rensalio.Common.Log
{
    [Serializable]
    public class LogMes : IReportSessionInfo, IReportMailInfo
    {
        /// <summary>
        /// Hidden from the debugger's variable view, like the other backing fields, so inspection
        /// shows the properties instead of duplicates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _deleted;
        /// <summary>
        /// Ids default to Guid.Empty until a caller sets them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Guid _mailboxId = Guid.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Guid _mailId = Guid.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LogAction _logAction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _mailboxName = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Guid _projectId = Guid.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Guid _sessionId = Guid.Empty;
        /// <summary>
        /// Set from local DateTime.Now when the instance is constructed, whichever constructor
        /// runs; the Time setter can overwrite it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime _time = DateTime.Now;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _tableName = "";
        /// <summary>
        /// Enum fields start at their zero value unless a constructor or setter changes them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LogSenderType _logSenderType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LogMessageType _logMessageType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _from = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _subject = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LogDetail _detail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _message = "";

        #region IReportSessionInfo Members

        public Guid ProjectID
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        public Guid MailboxId
        {
            get { return _mailboxId; }
            set { _mailboxId = value; }
        }

        public Guid SessionID
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        public string MailBoxName
        {
            get { return _mailboxName; }
            set { _mailboxName = value; }
        }

        #endregion

        #region IReportMailInfo Members

        public Guid MailID
        {
            get { return _mailId; }
            set { _mailId = value; }
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }


        public LogAction LogAction
        {
            get { return _logAction; }
            set { _logAction = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public LogSenderType LogSenderType
        {
            get { return _logSenderType; }
            set { _logSenderType = value; }
        }

        public LogMessageType LogMessageType
        {
            get { return _logMessageType; }
            set { _logMessageType = value; }
        }


        public LogDetail Detail
        {
            get { return _detail; }
            set { _detail = value; }
        }

        #endregion

       
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

       
        #region Construstors

        /// <summary>
        /// Leaves every field at its initializer or default: empty ids and strings, the
        /// construction time and zero-valued enums.
        /// </summary>
        public LogMes()
        {
        }

        public LogMes(string str)
        {
            _message = str;
        }

        /// <summary>
        /// Chains to the string constructor first, so the message is set before the detail.
        /// </summary>
        public LogMes(LogDetail detail, string mes):this(mes)
        {
            _detail = detail;
        }

        public LogMes(LogMessageType type, string mes):this(mes)
        {
            _logMessageType = type;
        }

        /// <summary>
        /// Goes through the detail-and-message constructor, which in turn sets the message, then
        /// adds the type.
        /// </summary>
        public LogMes(LogMessageType type,LogDetail detail,string mes):this(detail,mes)
        {
            _logMessageType = type;
        }
        #endregion

    }
}
