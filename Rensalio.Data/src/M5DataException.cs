/*
 * Exception raised by the data code for a missing file, a duplicate column name or a refused save.
 * Its four constructors only pass their arguments on to ApplicationException, including the
 * serialization pair.
 */
using System;

namespace Rensalio.Data
{    
    public class M5DataException : System.ApplicationException
    {
        public M5DataException() { }
        public M5DataException(string message) : base(message) { }
        public M5DataException(string message, Exception innerException) : base(message, innerException) { }
        public M5DataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    } 
}
