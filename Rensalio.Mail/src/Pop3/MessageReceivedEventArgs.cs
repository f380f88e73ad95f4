using System;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// Provides data for the MessageReceived event.
    /// </summary>
    [Serializable]
    public class MessageReceivedEventArgs:EventArgs
    {
        private Mime.MailMessage _message;

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageReceivedEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageReceivedEventArgs(Mime.MailMessage message)
        {
            _message = message;
        }

        /// <summary>
        /// Received Email.
        /// </summary>
        public Mime.MailMessage Message
        {
            get { return _message; }
        }
    }
}
