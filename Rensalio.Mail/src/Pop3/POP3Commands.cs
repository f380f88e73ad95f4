/*
 * Builds the user-login and quit commands of a mailbox retrieval protocol into a connection's
 * outgoing buffer and checks the single reply line each one expects.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
    public class UserCommand : IMailCommand
    {
        private static readonly ByteString USER = (ByteString)"USER";
        
        /// <summary>
        /// Queues USER, a space, the name and CRLF on the connection; nothing is read until
        /// CheckResponse is called.
        /// </summary>
        public UserCommand(Pop3Connection conn, ByteString userName)
        {
            conn.Append(USER);
            conn.Append(POP3Helper.Space);
            conn.Append(userName);
            conn.Append(POP3Helper.CrLf);
        }

        public bool IsLast
        {
            get
            {
                return false;
            }
        }

        public void CheckResponse(MailConnection connection)
        {
            ByteString bstr = connection.ReadLine();
            // A reply counts as success only when it starts with the Plus marker; anything else,
            // including a Minus reply, throws with the server line attached.
            if (bstr.StartWith(POP3Helper.Minus) || !bstr.StartWith(POP3Helper.Plus))
            {   
                throw new MailException("Server return error response.", bstr);
            }
        }
    }

    public class QuitCommand : IMailCommand
    {
        private static readonly ByteString QUIT = (ByteString)"QUIT\r\n";

        public QuitCommand(Pop3Connection conn)
        {
            conn.Append(QUIT);
        }

        public bool IsLast
        {
            get
            {
                return true;
            }
        }

        public void CheckResponse(MailConnection connection)
        {
            ByteString bstr = connection.ReadLine();
            // Only a reply starting with Minus counts as failure; any other line is accepted.
            if (bstr.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", bstr);
            }
        }
    }
}
