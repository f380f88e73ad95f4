/*
 * Retrieves one message from a POP3 mailbox and hands it to a callback. The constructor queues the
 * RETR line on the connection. CheckResponse later reads the status line, sizes a buffer from the
 * announced length and collects raw lines up to the terminating point line. It then parses them
 * into the supplied MailMessage, stamps the mailbox number and invokes the delegate. If the owning
 * client's stop flag is set, the method returns early without parsing or calling back.
 */
using System;
using Rensalio.Mail;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// RetrCommand retrieves a message from the POP3 mailbox.
    /// </summary>
    public class RetrCommand : IMailCommand
    {
        private static readonly ByteString RETR = "RETR";

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="connection">Specifies connection of command.</param>
        /// <param name="msgNumber">Specifies number of the message in the mailbox.</param>
        /// <param name="mailMessage">Message to parse the retrieved data into.</param>
        /// <param name="delegateCalling">Called when the message has been parsed.</param>
        /// <param name="client">Client that owns the command.</param>
        public RetrCommand(Pop3Connection connection, int msgNumber, Mime.MailMessage mailMessage, NewMailParsedDelegate delegateCalling, Pop3Client client )
        {
            _mailMessage = mailMessage;
            _funcCalling = delegateCalling;
            _msgNumber = msgNumber;
            _parent = client;

            connection.Append(RETR);
            connection.Append(POP3Helper.Space);
            // For message 7 this queues RETR, a space, 7 and CRLF. Nothing is flushed here.
            connection.Append(msgNumber.ToString());
            connection.Append(POP3Helper.CrLf);
        }

        Rensalio.Mail.Mime.MailMessage _mailMessage;

        NewMailParsedDelegate _funcCalling;

        //for multithread app

        Pop3Client _parent;

        int _msgNumber;

        public delegate void NewMailParsedDelegate(Rensalio.Mail.Mime.MailMessage mailMessage);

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
            if (result.StartWith(POP3Helper.Minus))
            {
                throw new Common.MailException("Server return error response.", result);
            }

            // Create byte buffer big enough to hold the message.

            int indexFirstSpace = result.IndexOf(POP3Helper.Space);
            // The size is the token between the first and second space. For +OK 1200 octets the
            // spaces are at 3 and 8, so Substring(4, 4) yields 1200 and the builder is
            // preallocated with that capacity.
            int indexSecondSpace = result.IndexOf(POP3Helper.Space,indexFirstSpace+1);
            ByteStringBuilder builder;
            if (indexFirstSpace != indexSecondSpace)
            {
                int size;
                // A token that doesn't parse, or a negative size, falls back to a default builder.
                // The size only affects allocation, not how much is read.
                if (!int.TryParse(result.Substring(indexFirstSpace + 1, indexSecondSpace - indexFirstSpace - 1),out size) || size < 0)
                {
                    builder = new ByteStringBuilder();
                }
                else 
                {
                    builder = new ByteStringBuilder(size);
                }
            }
            else
            {
                builder = new ByteStringBuilder();
            }
            // Read while we reach "." what means end of message.
            while (true)
            {
                // The flag is checked before every read, so a stop request leaves the rest of the
                // message unread on the connection.
                if (_parent.IsStopFlagEnable)
                {
                    return;
                }

                result = connection.ReadLine();
                // Only a three-byte line starting with the point, meaning the point plus CRLF,
                // ends the message. Longer lines that begin with a point were stuffed by the
                // server, which doubled that point: it is removed.
                if (result.StartWith(POP3Helper.Point) && (result.Length == 3))
                {
                    break;
                }
                if (result.StartWith(POP3Helper.Point))
                {
                    result = result.Substring(1);
                }
                builder.Append(result);
            }

            // A ParsingException is swallowed, so a message that fails to parse is still numbered
            // and passed to the callback.
            try
            {
            _mailMessage.Parse(builder.ToByteString());
            }
            catch (Rensalio.Mail.Mime.ParsingException)
            {
            
            }

            _mailMessage.ActionInfo.NumberInMailBox = _msgNumber.ToString();//SET THE NUMBER !
            _funcCalling(_mailMessage);
        }
    }
}
