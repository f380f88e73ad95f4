/*
 * Implements the POP3 UIDL command in two forms: one lists the unique IDs of every message, the
 * other asks for one message's ID. Both write the command and a CRLF to the connection and flush
 * once. Both treat a status line starting with "-" as an error and raise MailException with that
 * line. The list form then reads one line per message until the terminating "." line.
 */
namespace Rensalio.Mail.Pop3
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Rensalio.Mail.Common;

    /// <summary>
    /// This class implements POP3 "UIDL" command.
    /// </summary>
    public static class UidlCommand
    {
        private static readonly ByteString UIDL = (ByteString)"UIDL";

        /// <summary>
        /// Sends UIDL command and returns unique ids of all messages by message number.
        /// </summary>
        /// <param name="connection"></param>
        /// <exception cref="MailException">Is raised when mail server responds with error response.</exception>
        public static Dictionary<int, ByteString> Send(Pop3Connection connection)
        {
            // The command and its CRLF are appended separately, then sent together by the single
            // Flush.
            connection.Append(UIDL);
            connection.Append(POP3Helper.CrLf);
            connection.Flush();

            // The first reply line is only a status line; IDs come on the lines after it.
            ByteString line = connection.ReadLine();
            if (line.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", line);
            }

            // Keyed by message number. A repeated number makes Dictionary.Add throw
            // ArgumentException, which is not caught here.
            Dictionary<int, ByteString> uids = new Dictionary<int, ByteString>();
            while (true)
            {
                line = connection.ReadLine();
                // We have reached "."
                if (line.Length == 3 && line.Contains(POP3Helper.Point))
                {
                    break;
                }

                int spaceIndex = line.IndexOf(POP3Helper.Space);
                int crLfIndex = line.IndexOf(POP3Helper.CrLf);
                try
                {
                    // Example "2 abc\r\n": spaceIndex=1 and crLfIndex=5, so the key is "2" and the value
                    // is 3 bytes from index 2, "abc".
                    uids.Add(Convert.ToInt32((string)line.Substring(0, spaceIndex)), line.Substring(spaceIndex + 1, crLfIndex - spaceIndex - 1));
                }
                catch (InvalidCastException)
                {
                    throw new MailException("Server return error response", line);
                }
                catch (FormatException)
                {
                    throw new MailException("Server return error response", line);
                }

            }
            return uids;
        }

        /// <summary>
        /// Sends UIDL command for one message and returns its unique id.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="msgNumber"></param>
        /// <exception cref="MailException">Is raised when mail server responds with error response.</exception>
        public static ByteString Send(Pop3Connection connection, int msgNumber)
        {
            connection.Append(UIDL);
            connection.Append(POP3Helper.Space);
            connection.Append((ByteString)msgNumber.ToString());
            connection.Append(POP3Helper.CrLf);
            connection.Flush();

            ByteString line = connection.ReadLine();
            if (line.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", line);
            }


            // The search starts at index 4, past the "+OK " prefix. Example "+OK 2 abc\r\n": the
            // space is at 5 and the CRLF at 9, so 3 bytes from index 6 give "abc".
            int indexOfStartLastWord = line.IndexOf(POP3Helper.Space, 4);
            int indexOfEndLastWord = line.IndexOf(POP3Helper.CrLf);

            return line.Substring(indexOfStartLastWord + 1, indexOfEndLastWord - indexOfStartLastWord - 1);
        }
    }
}
