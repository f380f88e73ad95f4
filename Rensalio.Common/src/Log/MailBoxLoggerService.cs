/*
 * Wraps another logger service so that GetLogger returns one MailBoxLogger built around the inner
 * service's logger. Setting MailBoxID or SessionID stores the value and also copies it into that
 * logger.
 */
using System;
using Rensalio.Common.Log.Interfaces;

namespace Rensalio.Common.Log
{
    public class MailBoxLoggerService : LoggerServiceDecarator
    {
        private MailBoxLogger _mailBoxLogger;
        private Guid _mailBoxId;
        private Guid _sessionID;
        private Guid _taskID;
        private Guid _actionID;

        #region IMailBoxLoggerService Members

        public Guid MailBoxID
        {
            get { return _mailBoxId; }
            set
            {
                _mailBoxId = value;
                _mailBoxLogger.MailBoxId = value;
            }
        }

        public Guid SessionID
        {
            get { return _sessionID; }
            set
            {
                _sessionID = value;
                _mailBoxLogger.SessionGuid = value;
            }
        }

        public Guid TaskID
        {
            get { return _taskID; }
        }

        #endregion

        public MailBoxLoggerService(ILoggerService service) : base(service)
        {
            // Created once here, so every GetLogger call returns this same instance, and later ID
            // changes reach callers already holding it.
            _mailBoxLogger = new MailBoxLogger(_logServ.GetLogger());
        }

        public override ILogger GetLogger()
        {
            return _mailBoxLogger;
        }
    }
}
