using System.Net;
using System.Text;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.Tests.Shared;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// Settings shared by the mail tests. The test servers' certificate is trusted for Mono by
    /// tests/servers/start.sh, so the library's own certificate check is used as it is.
    /// </summary>
    internal static class MailTestHelper
    {
        public static NetworkCredential Credential(string user)
        {
            return new NetworkCredential(user, TestMailServer.Password);
        }

        public static SecuritySettings Security(System.Security.Authentication.SslProtocols protocols)
        {
            SecuritySettings settings = new SecuritySettings();
            settings.SslProtocols = protocols;
            return settings;
        }

        public static MailMessage Parse(string eml)
        {
            MailMessage msg = new MailMessage();
            msg.Parse(new ByteString(Encoding.UTF8.GetBytes(eml)));
            return msg;
        }

        public static Logger Logger()
        {
            return new Logger();
        }
    }
}
