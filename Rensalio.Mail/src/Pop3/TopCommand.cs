/*
 * Implements the POP3 TOP command: the constructor queues "TOP <msg> <lines>"; CheckResponse reads
 * the status line, then the header and the asked number of body lines up to the terminating point
 * line (removing the added point of a stuffed line), and parses them into the given MailMessage.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// TopCommand gets the header and the first lines of a message from the POP3 mailbox.
    /// </summary>
    public class TopCommand : IMailCommand
    {
        private static readonly ByteString TOP = (ByteString)"TOP";

        private Mime.MailMessage _mailMessage;
        private int _msgNumber;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="connection">Specifies connection of command.</param>
        /// <param name="msgNumber">Specifies number of the message in the mailbox.</param>
        /// <param name="lines">Number of body lines to get.</param>
        /// <param name="mailMessage">Message to parse the retrieved data into.</param>
        public TopCommand(Pop3Connection connection, int msgNumber, int lines, Mime.MailMessage mailMessage)
        {
            _mailMessage = mailMessage;
            _msgNumber = msgNumber;

            connection.Append(TOP);
            connection.Append(POP3Helper.Space);
            connection.Append((ByteString)msgNumber.ToString());
            connection.Append(POP3Helper.Space);
            connection.Append((ByteString)lines.ToString());
            connection.Append(POP3Helper.CrLf);
        }

        /// <summary>
        /// Returns whether command is last.
        /// </summary>
        public bool IsLast
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the server response and parses it into the message.
        /// </summary>
        /// <param name="connection">Where response is stored.</param>
        public void CheckResponse(MailConnection connection)
        {
            ByteString result = connection.ReadLine();
            if (result.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", result);
            }

            ByteStringBuilder builder = new ByteStringBuilder();
            while (true)
            {
                result = connection.ReadLine();
                if (result.StartWith(POP3Helper.Point))
                {
                    // A lone point ends the response; any other line starting with a point
                    // was stuffed by the server.
                    if (result.Length == 3)
                    {
                        break;
                    }
                    result = result.Substring(1);
                }
                builder.Append(result);
            }

            try
            {
                _mailMessage.Parse(builder.ToByteString());
            }
            catch (Mime.ParsingException)
            {
            }

            _mailMessage.ActionInfo.NumberInMailBox = _msgNumber.ToString();
        }
    }
}
