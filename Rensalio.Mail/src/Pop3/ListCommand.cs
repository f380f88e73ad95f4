/*
 * Issues POP3 LIST commands and parses the replies into per-message sizes. The no-argument form
 * reads a multi-line listing until a terminator line and maps each message number to its size. The
 * numbered form returns the size from the single status line. Both throw MailException on a reply
 * starting with minus or a field that fails to parse.
 */
namespace Rensalio.Mail.Pop3
{
    using Rensalio.Mail.Common;
    using System;
    using System.Collections.Generic;

    public static class ListCommand
    {
        private static readonly ByteString LIST = (ByteString) "LIST";

        public static Dictionary<int, int> Send(Pop3Connection connection)
        {
            connection.Append(LIST);
            connection.Append(POP3Helper.CrLf);
            connection.Flush();
            ByteString line = connection.ReadLine();
            if (line.StartWith(POP3Helper.Minus))
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response.", line);
            }
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            while (true)
            {
                line = connection.ReadLine();
                // The listing ends at a line exactly three bytes long that contains
                // POP3Helper.Point; because lines keep their CRLF, a dot line has that length.
                if (line.Contains(POP3Helper.Point) & (line.Length == 3))
                {
                    return dictionary;
                }
                int spaceIndex = line.IndexOf(POP3Helper.Space);
                int crLfIndex = line.IndexOf(POP3Helper.CrLf);
                try
                {
                    // For "2 1200\r\n", spaceIndex is 1 and crLfIndex is 6, so the key is "2" and
                    // the value is the four bytes from index 2, "1200". A repeated message number
                    // makes Add throw.
                    dictionary.Add(Convert.ToInt32((string) line.Substring(0, spaceIndex)), Convert.ToInt32((string) line.Substring(spaceIndex + 1, (crLfIndex - spaceIndex) - 1)));
                }
                catch (InvalidCastException)
                {
                    throw new Rensalio.Mail.Common.MailException("Server return error response", line);
                }
                catch (FormatException)
                {
                    throw new Rensalio.Mail.Common.MailException("Server return error response", line);
                }
            }
        }

        public static int Send(Pop3Connection connection, int msgNumber)
        {
            connection.Append(LIST);
            connection.Append(POP3Helper.Space);
            connection.Append((ByteString) msgNumber.ToString());
            connection.Append(POP3Helper.CrLf);
            connection.Flush();
            ByteString line = connection.ReadLine();
            if (line.StartWith(POP3Helper.Minus))
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response.", line);
            }
            // Searching from index 4 passes over "+OK ", so the space found is the one after the
            // message number. For "+OK 2 1200\r\n", spaceIndex is 5 and crLfIndex is 10, giving
            // "1200".
            int spaceIndex = line.IndexOf(POP3Helper.Space, 4);
            int crLfIndex = line.IndexOf(POP3Helper.CrLf);
            try
            {
                return Convert.ToInt32((string) line.Substring(spaceIndex + 1, (crLfIndex - spaceIndex) - 1));
            }
            catch (InvalidCastException)
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response", line);
            }
            catch (FormatException)
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response", line);
            }
        }
    }
}
