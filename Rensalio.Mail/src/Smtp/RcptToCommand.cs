/*
 * Builds the SMTP RCPT TO line for one recipient and checks that the server accepted it. Send only
 * appends to the connection buffer. Because IsLast is false, CheckResponse reads the reply as soon
 * as the command has been sent.
 */
using Rensalio.Mail;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Smtp
{
    /// <summary>
    /// RcptToCommand sends the SMTP RCPT TO command.
    /// </summary>
    public class RcptToCommand : IMailCommand
    {
        private static readonly ByteString RCPTTO = "RCPT TO:";
        private static readonly ByteString LEFTC = "<";
        private static readonly ByteString RIGHTC = ">";

        /// <summary>
        /// Sends command with data.
        /// </summary>
        /// <param name="conn">Connection to write command to.</param>
        /// <param name="data">Command data. Parameter for command.</param>
        public void Send(SmtpConnection conn, ByteString data)
        {
            conn.Append(RCPTTO);
            conn.Append(LEFTC);
            // The data is inserted as given, so for data X the line reads RCPT TO:<X> followed by
            // CRLF.
            conn.Append(data);
            conn.Append(RIGHTC);
            conn.Append(Pop3.POP3Helper.CrLf);
        }

        /// <summary>
        /// Returns whether command is last.
        /// If it is last command - CheckResponse method of this command will be
        /// called after Run method called. If it is not - CheckResponse method will
        /// be called immediately after command sent.
        /// </summary>
        public bool IsLast
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether server have response for operation (question).
        /// </summary>
        /// <param name="response">Where response is stored.</param>
        public void CheckResponse(MailConnection response)
        {
            ByteString result = response.ReadLine();
            // Only one line is read. Any reply not starting with the 250 code constant aborts with
            // a MailException that carries the server line.
            if (!result.StartWith(SmtpResponseCode._250))
            {
                throw new MailException("Server return error response.", result);
            }

        }

    }
}
