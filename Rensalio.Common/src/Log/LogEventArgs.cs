using System;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// Carries a logged message to the handlers of ILogger.MessageLogged.
    /// </summary>
    [Serializable]
    public class LogEventArgs : EventArgs
    {
        private LogMes _logMes;

        public LogEventArgs(LogMes logMes)
        {
            _logMes = logMes;
        }

        public LogMes LogMes
        {
            get { return _logMes; }
        }
    }
}
