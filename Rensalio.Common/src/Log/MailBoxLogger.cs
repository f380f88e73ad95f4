using System;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// Stamps the mailbox and the current check session on each message and hands it to the inner logger.
    /// </summary>
    public class MailBoxLogger : ILogger
    {
        private ILogger _logger;
        private Guid _mailBoxId = Guid.Empty;
        private Guid _sessionGuid = Guid.Empty;

        public MailBoxLogger(ILogger logger)
        {
            _logger = logger;
        }

        public Guid MailBoxId
        {
            get { return _mailBoxId; }
            set { _mailBoxId = value; }
        }

        public Guid SessionGuid
        {
            get { return _sessionGuid; }
            set { _sessionGuid = value; }
        }

        #region ILogger Members

        public void Write(LogMes mes)
        {
            mes.MailboxId = _mailBoxId;
            mes.SessionID = _sessionGuid;
            _logger.Write(mes);
        }

        public event EventHandler<LogEventArgs> MessageLogged
        {
            add { _logger.MessageLogged += value; }
            remove { _logger.MessageLogged -= value; }
        }

        #endregion
    }
}
