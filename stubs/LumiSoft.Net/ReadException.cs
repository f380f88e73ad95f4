// Stand-in for LumiSoft.Net's ReadException/ReadReplyCode (the LumiSoft.Net library is not served):
// only the members Rensalio.Mail's IMAPClient uses.
using System;

namespace LumiSoft.Net
{
    /// <summary>
    /// Reply code of a failed read from the server.
    /// </summary>
    public enum ReadReplyCode
    {
        Ok,
        TimeOut,
        LengthExceeded,
        SocketClosed,
        UnKnownError
    }

    /// <summary>
    /// Thrown when reading from the server fails.
    /// </summary>
    public class ReadException : Exception
    {
        private ReadReplyCode _replyCode;

        public ReadException(ReadReplyCode replyCode, string message) : base(message)
        {
            _replyCode = replyCode;
        }

        public ReadException(ReadReplyCode replyCode, string message, Exception inner) : base(message, inner)
        {
            _replyCode = replyCode;
        }

        public ReadReplyCode ReadReplyCode
        {
            get { return _replyCode; }
        }
    }
}
