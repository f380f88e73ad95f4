/*
 * Abstract base for logger services that forward to a wrapped ILoggerService; subclasses can
 * override GetLogger to add behaviour around the wrapped call.
 */
using Rensalio.Common.Log.Interfaces;

namespace Rensalio.Common.Log
{
    public abstract class LoggerServiceDecarator : ILoggerService
    {
        protected ILoggerService _logServ;

        public LoggerServiceDecarator()
        {
        }

        public LoggerServiceDecarator(ILoggerService servise)
        {
            _logServ = servise;
        }

        #region ILoggerService Members

        public ILoggerService LoggerService
        {
            get { return _logServ; }
            set { _logServ = value; }
        }

        public virtual ILogger GetLogger()
        {
            if (_logServ != null)
            {
                return _logServ.GetLogger();
            }
            // With no wrapped service, from the parameterless constructor or a null assignment, no
            // logger is returned.
            return null;
        }

        #endregion
    }
}
