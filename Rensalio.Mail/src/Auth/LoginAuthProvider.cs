/*
 * Runs a challenge-response login over a mail connection. It sends the configured command followed
 * by LOGIN, then answers each server prompt with the base64-encoded user name or password until a
 * success reply arrives. The constructor's two prefixes drive the exchange: a line starting with
 * the first carries a base64 prompt, a line starting with the second ends it, and anything else
 * raises MailException.
 */
using System;
using System.Net;

using Rensalio.Mail.Common;

namespace Rensalio.Mail.Auth
{
    /// <summary>
    /// This class implements IAuthProvider for login authentication method.
    /// </summary>
    public class LoginAuthProvider : IAuthProvider
    {
        private ByteString _code1 = null;
        private ByteString _code2 = null;
        private ByteString _command = null;
        /// <summary>
        /// Set when both prefixes compare equal. While it is set, no reply counts as success,
        /// because every prompt line would also match the second prefix. It is cleared once the
        /// password has been sent.
        /// </summary>
        private bool popAuthDelay;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoginAuthProvider(ByteString command, ByteString code1, ByteString code2)
        {
			if(command == null)
            {
                throw new ArgumentNullException();
            }
            if(code1 == null)
            {
                throw new ArgumentNullException();
            }
            if(code2 == null)
            {
                throw new ArgumentNullException();
            }
            if (code1 == code2)
            {
                popAuthDelay = true;
            }

            _code1 = code1;
            _code2 = code2;
			_command = command;
        }

        private static readonly ByteString Login = "LOGIN";
        private static readonly ByteString Username = "Username:";
        private static readonly ByteString Password = "Password:";

        private static readonly ByteString CrLf = "\r\n";
        public static readonly ByteString Space = " ";

        /// <summary>
        /// Authenticates specified connection with specified credentials.
        /// </summary>
        /// <param name="connection">Connection to authenticate within.</param>
        /// <param name="credentials">Specifies user name and password.</param>
        public void Authenticate(MailConnection connection, NetworkCredential credentials)
        {
            #region Check arguments

            if(connection == null)
            {
                throw new ArgumentNullException();
            }
            if(credentials == null)
            {
                throw new ArgumentNullException();
            }
            // An empty user name or password is rejected before anything is written to the
            // connection.
            if(credentials.UserName.Length == 0 ||
                credentials.Password.Length == 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            #endregion

            popAuthDelay = _code1 == _code2;
            connection.Append(_command);
            connection.Append(Space);
            connection.Append(Login);
            connection.Append(CrLf);
            connection.Flush();

            // The loop ends only by returning on the success prefix or by throwing. Prompts may
            // arrive in any order and may repeat.
            while (true)
            {
                ByteString responce = connection.ReadLine();
                if (!popAuthDelay && responce.StartWith(_code2))
                {
                    return;
                }

                if (!responce.StartWith(_code1))
                {
                    throw new MailException("Login authenticatation error.", responce);
                }

                // The prompt is the text between the first space and the last CRLF. For example,
                // with the space at index 3 and CRLF at index 16, the substring starts at 4 and is
                // 12 characters long.
                int firstSpaceIndex = responce.IndexOf(Space);
                int lastCrLfIndex = responce.LastIndexOf(CrLf);

                ByteString request = ByteString.FromBase64(responce.Substring(firstSpaceIndex + 1, lastCrLfIndex - firstSpaceIndex - 1));
                ByteString commandresponse;
                if (request == Username)
                {
                    commandresponse = new ByteString(credentials.UserName);
                    commandresponse = commandresponse.ToBase64();
                }
                else if (request == Password)
                {
                    commandresponse = new ByteString(credentials.Password);
                    commandresponse = commandresponse.ToBase64();
                    // From here on, a reply starting with the second prefix ends the login even
                    // when the two prefixes are equal.
                    popAuthDelay = false;
                }
                else
                {
                    throw new MailException("Login authenticatation error.", request);
                }
                // Each answer is flushed before the next ReadLine, so it is on the wire before the
                // loop waits for the server.
                connection.Append(commandresponse);
                connection.Append(CrLf);
                connection.Flush();
            }
        }
    }
}
