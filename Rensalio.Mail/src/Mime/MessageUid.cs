/*
 * Where a message came from on the server, kept with the message. Only the IMAP part is known:
 * the folders a message is filed into and the folder it was read from.
 */
namespace Rensalio.Mail.Mime
{
    public class MessageUid
    {
        private IMAPUid _imap;

        /// <summary>
        /// Gets or sets the IMAP location of the message.
        /// </summary>
        public IMAPUid IMAP
        {
            get { return _imap; }
            set { _imap = value; }
        }
    }
}
