using System;
using System.Runtime.Serialization;

namespace Rensalio.ProjectSettings.Exceptions
{
    /// <summary>
    /// Thrown when a project file can't be converted to the current format.
    /// </summary>
    [Serializable]
    public class ConvertException : ApplicationException
    {
        public ConvertException()
            : base()
        {
        }

        public ConvertException(string message)
            : base(message)
        {
        }

        public ConvertException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ConvertException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
