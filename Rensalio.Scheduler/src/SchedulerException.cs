namespace Rensalio.Scheduler
{
  using System;
  using System.Runtime.Serialization;

  [Serializable]
  public class SchedulerException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the Rensalio.Scheduler.SchedulerException class.
    /// </summary>
    public SchedulerException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the Rensalio.Scheduler.SchedulerException class with a specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    public SchedulerException(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the Rensalio.Scheduler.SchedulerException class with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="exception">The exception that is the cause of the current exception. If the innerException parameter is not a null, the current exception is raised in a catch block that handles the inner exception.</param>
    public SchedulerException(string message, Exception exception) : base(message, exception)
    {
    }

    /// <summary>
    /// Initializes a new instance of the Rensalio.Scheduler.SchedulerException class with serialized data.
    /// </summary>
    /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
    public SchedulerException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }

}
