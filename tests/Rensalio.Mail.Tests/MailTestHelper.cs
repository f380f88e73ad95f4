using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.Tests.Shared;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// Settings shared by the mail tests: credentials of a test user, and the security settings
    /// that accept the test servers' own self-signed certificate (and no other).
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
            settings.CertificateValidationCallback = AcceptTestCertificate;
            return settings;
        }

        private static bool AcceptTestCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            X509Certificate2 own = new X509Certificate2(File.ReadAllBytes(TestMailServer.CertificateFile));
            return certificate != null && certificate.GetCertHashString() == own.GetCertHashString();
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
