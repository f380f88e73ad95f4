/*
 * Implements the SMTP QUIT command as a mail command that queues the QUIT line and is always last
 * in its group.
 */
namespace Rensalio.Mail.Smtp
{
    /// <summary>
    /// This class implements SMTP "QUIT" command. 
    /// </summary>
    public class QuitCommand : IMailCommand
    {
        /// <summary>
        /// The CRLF is part of this constant.
        /// </summary>
        private static readonly ByteString QUIT = (ByteString)"QUIT\r\n";

        /// <summary>
        /// Sends QUIT command to SMTP server.
        /// </summary>
        /// <param name="conn">SMTP connection.</param>
        public void Send(SmtpConnection conn)
        {
            // This only appends; it never flushes.
            conn.Append(QUIT);
        }

        /// <summary>
        /// Gets if command is last command in logical group of commands.
        /// </summary>
        public bool IsLast
        {
            // Always true, so QUIT always closes its logical group.
            get { return true; }
        }

        /// <summary>
        /// Checks MailConnection response after command send.
        /// </summary>
        /// <param name="response">MailConnection response lines.</param>
        public void CheckResponse(MailConnection response)
        {
            // No specific action required.
        }
    }
}
