/*
 * Runs a CRAM-MD5 login over a MailConnection. It sends the configured command followed by "
 * CRAM-MD5" and reads the server's challenge line, then answers with the user name and an HMAC-MD5
 * digest of the challenge keyed by the password. The two codes given to the constructor are the
 * markers a reply must contain, first before the challenge and then after the answer; a reply
 * without its marker raises MailException.
 */
namespace Rensalio.Mail.Auth
{
    using Rensalio.Mail.Common;
    using System;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;

    public class CramMd5AuthProvider : IAuthProvider
    {
        private static readonly ByteString CramMd5 = "CRAM-MD5";
        private static readonly ByteString CrLf = "\r\n";
        private ByteString _code1;
        private ByteString _code2;
        private ByteString _command;
        public static readonly ByteString Space = " ";

        public CramMd5AuthProvider(ByteString command, ByteString code1, ByteString code2)
        {
            if (command == null)
            {
                throw new ArgumentNullException();
            }
            if (code1 == null)
            {
                throw new ArgumentNullException();
            }
            if (code2 == null)
            {
                throw new ArgumentNullException();
            }
            this._code1 = code1;
            this._code2 = code2;
            this._command = command;
        }

        public void Authenticate(MailConnection connection, NetworkCredential credentials)
        {
            if (connection == null)
            {
                throw new ArgumentNullException();
            }
            if (credentials == null)
            {
                throw new ArgumentNullException();
            }
            // An empty user name or password is rejected before anything is sent.
            if ((credentials.UserName.Length == 0) || (credentials.Password.Length == 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            connection.Append(this._command);
            connection.Append(Space);
            connection.Append(CramMd5);
            connection.Append(CrLf);
            connection.Flush();
            ByteString response = connection.ReadLine();
            if (!response.Contains(this._code1))
            {
                throw new MailException("CRAM-MD5 authenticatation error.", response);
            }
            int spaceIndex = response.IndexOf(Space);
            int crLfIndex = response.LastIndexOf(CrLf);
            // The challenge is the Base64 text between the first space and the last CRLF of the
            // reply.
            ByteString source = ByteString.FromBase64(response.Substring(spaceIndex + 1, (crLfIndex - spaceIndex) - 1));
            // The password bytes are the HMAC key and the decoded challenge is the hashed message.
            HMACMD5 hmac = new HMACMD5((byte[]) new ByteString(credentials.Password));
            source = (ByteString) hmac.ComputeHash((byte[]) source);
            // The digest is written as lowercase hex, two digits per byte, so 16 MD5 bytes give 32
            // characters, matching the 32 capacity.
            StringBuilder buffer = new StringBuilder(32);
            Array.ForEach<byte>((byte[]) source, delegate (byte b) {
                buffer.Append(b.ToString("x2"));
            });
            source = buffer.ToString();
            ByteStringBuilder builder = new ByteStringBuilder();
            builder.Append(new ByteString(credentials.UserName));
            builder.Append(Space);
            builder.Append(source);
            // The answer is "user digest" sent as one Base64 line ending in CRLF.
            connection.Append(builder.ToByteString().ToBase64());
            connection.Append(CrLf);
            connection.Flush();
            response = connection.ReadLine();
            if (!response.Contains(this._code2))
            {
                throw new MailException("CRAM-MD5 authenticatation error.", response);
            }
        }
    }
}
