using Rensalio.Mail.Common;

namespace Rensalio.Mail.Smtp
{
    /// <summary>
    /// Asks the SMTP server to switch the session to TLS (STARTTLS, RFC 3207).
    /// The caller starts the TLS handshake after the 220 reply.
    /// </summary>
    public static class StartTlsCommand
    {
        public static void Send(SmtpConnection connection)
        {
            connection.Append(STARTTLS);
            connection.Flush();

            ByteString rsp = connection.ReadLine();

            if (!rsp.StartWith(SmtpResponseCode._220))
            {
                throw new MailException("Server returns an error.", rsp);
            }
        }

        #region private

        //STARTTLS<CRLF>
        private static readonly ByteString STARTTLS = new ByteString("STARTTLS\r\n");

        #endregion
    }
}
