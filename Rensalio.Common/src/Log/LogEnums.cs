namespace Rensalio.Common.Log
{
    /// <summary>
    /// Use to provide the type of message.
    /// </summary>
    public enum LogMessageType
    {
        Info,
        Error,
        Warning
    }

    /// <summary>
    /// Use to provide the type of sender.
    /// </summary>
    public enum LogSenderType
    {
        PopMonger,
        Mailer,
        Scheduler
    }
}
