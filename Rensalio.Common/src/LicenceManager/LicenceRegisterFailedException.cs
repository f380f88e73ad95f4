/*
 * Licence registration exception that can carry an extra message part, which is appended to the
 * base message when Message is read.
 */
using System.Runtime.Serialization;

namespace Rensalio.Common.LicenceManager
{
    [System.Serializable]
    public class LicenceRegisterFailedException : LicenceException
    {
        private string _msg;

        public LicenceRegisterFailedException()
        {
        }

        public LicenceRegisterFailedException(string msg)
            : base(msg)
        {
        }

        public LicenceRegisterFailedException(string msg, System.Exception innerException)
            : base(msg, innerException)
        {
        }

        public LicenceRegisterFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }

        /// <summary>
        /// msg is kept apart from the base message and only surfaces through Message.
        /// </summary>
        public LicenceRegisterFailedException(string msgbase, string msg):this(msgbase)
        {
            _msg = msg;
        }

        public override string Message
        {
            get
            {
                if (_msg == null)
                {
                    return base.Message;
                }
                // Example: msgbase "Failed: " with msg "bad key" reads "Failed: bad key" plus a
                // newline; no separator is added between the parts.
                return base.Message +_msg+System.Environment .NewLine ;
            }
        }
    }
}
