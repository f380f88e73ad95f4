/*
 * Sends a POP3 APOP login line of the user name and digest, then reads one reply line and throws
 * MailException if it starts with minus.
 */
namespace Rensalio.Mail.Pop3
{
    using Rensalio.Mail.Common;

    public static class APopCommand
    {
        private static readonly ByteString APOP = (ByteString) "APOP";

        public static void Send(Pop3Connection connection, ByteString name, ByteString pass, ByteString digest)
        {
            connection.Append(APOP);
            connection.Append(POP3Helper.Space);
            connection.Append(name);
            connection.Append(POP3Helper.Space);
            connection.Append(digest);
            connection.Append(POP3Helper.CrLf);
            connection.Flush();
            ByteString response = connection.ReadLine();
            // Only the first reply line is read, and any reply not starting with minus counts as
            // success.
            if (response.StartWith(POP3Helper.Minus))
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response.", response);
            }
        }
    }
}
