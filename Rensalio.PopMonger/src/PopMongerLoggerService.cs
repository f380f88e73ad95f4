using System;
using Rensalio.Common.Log;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// Logger service of the engine: stamps the open project on each message and hands it on.
    /// </summary>
    public class PopMongerLoggerService : LoggerServiceDecarator
    {
        #region Members

        private PopMongerLogger _popMongerLogger;
        private Guid _projectId;

        #endregion

        #region Constructors

        public PopMongerLoggerService(ILoggerService service) : base(service)
        {
            _popMongerLogger = new PopMongerLogger(_logServ.GetLogger());
        }

        #endregion

        #region Properties

        public Guid ProjecId
        {
            get { return _projectId; }
            set
            {
                _projectId = value;
                _popMongerLogger.ProjectId = value;
            }
        }

        #endregion

        public override ILogger GetLogger()
        {
            return _popMongerLogger;
        }
    }

    /// <summary>
    /// Stamps the project on each message and writes it to the inner logger.
    /// </summary>
    public class PopMongerLogger : ILogger
    {
        private ILogger _logger;
        private Guid _projectId = Guid.Empty;

        public PopMongerLogger(ILogger logger)
        {
            _logger = logger;
        }

        public Guid ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        #region ILogger Members

        public void Write(LogMes mes)
        {
            mes.ProjectID = _projectId;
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
