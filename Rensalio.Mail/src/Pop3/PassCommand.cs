/*
 * Sends the POP3 PASS line with the user password and checks the server's reply. The constructor
 * only appends to the connection buffer. Because IsLast is false, CheckResponse runs right after
 * the command has been sent.
 */
using Rensalio.Mail;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// PassCommand is used in criteria of Pop3 authentication process.
    /// </summary>
    public class PassCommand : IMailCommand
    {
        private static readonly ByteString PASS = "PASS";

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="conn">Specifies connection of command.</param>
        /// <param name="userPass">Specifies POP3 user password.</param>
        public PassCommand(Pop3Connection conn, ByteString userPass)
        {
            conn.Append(PASS);
            conn.Append(POP3Helper.Space);
            // The password is written as given, without encoding, so the line is PASS, a space,
            // the password and CRLF.
            conn.Append(userPass);
            conn.Append(POP3Helper.CrLf);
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
        /// <param name="connection">Where response is stored.</param>
        public void CheckResponse(MailConnection connection)
        {
            ByteString result = connection.ReadLine();
            // Any reply not beginning with the plus marker is rejected. A minus reply and an empty
            // or unexpected line both raise MailException with the server line.
            if ( (result.StartWith(POP3Helper.Minus))
                 || !result.StartWith(POP3Helper.Plus))
            {
                throw new Common.MailException("Server return error response.", result);
            }
        }
    }
}
