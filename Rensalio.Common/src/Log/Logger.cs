using System;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// The application's logger: every written message is handed to the MessageLogged handlers.
    /// </summary>
    public class Logger : MarshalByRefObject, ILogger
    {
        private object _syncRoot = new object();

        public event EventHandler<LogEventArgs> MessageLogged;

        #region ILogger Members

        public void Write(LogMes mes)
        {
            lock (_syncRoot)
            {
                EventHandler<LogEventArgs> handler = MessageLogged;
                if (handler != null)
                {
                    handler(this, new LogEventArgs(mes));
                }
            }
        }

        #endregion
    }
}
