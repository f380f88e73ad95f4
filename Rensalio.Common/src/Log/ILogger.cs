using System;
using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// Use to log messages.
    /// </summary>

    // <exclude/>
    public interface ILogger
    {
        void Write(LogMes mes);

        event EventHandler<LogEventArgs> MessageLogged;
    }
}
