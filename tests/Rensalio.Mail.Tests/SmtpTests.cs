using System.Collections.Generic;
using System.Security.Authentication;
using System.Text;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Smtp;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// SmtpClient against the test SMTP server (tests/servers, 127.0.0.1); what it accepts is read
    /// back from the recipients' Maildirs.
    /// </summary>
    public class SmtpTests
    {
        // Sent as 7bit: the point line must be stuffed on the wire.
        private const string AsciiBody = "first line\r\n.line that starts with a point\r\n.\r\nend";
        // Sent as base64 with a charset.
        private const string NonAsciiBody = "Grüße aus Köln, 10 €";

        private static SmtpClient NewClient(string user, int port, SslProtocols protocols, AuthType auth)
        {
            SmtpClient client = new SmtpClient();
            client.SMTPLogger = MailTestHelper.Logger();
            client.Host = TestMailServer.Host;
            client.Port = port;
            client.Credential = MailTestHelper.Credential(user);
            client.AuthType = auth;
            if (protocols != SslProtocols.None)
                client.SecuritySettings = MailTestHelper.Security(protocols);
            return client;
        }

        private static MailMessage NewMessage(string subject, string body)
        {
            MailMessage msg = new MailMessage();
            msg.BodyEncoding = Encoding.UTF8;
            msg.HeadersEncoding = Encoding.UTF8;
            msg.Subject = subject;
            msg.From.Clear();
            msg.From.Add(new MailAddress("sender@localhost", "Sender"));
            msg.BodyText = body;
            return msg;
        }

        private static void SendAndCheck(SmtpClient client, string body, params string[] users)
        {
            MailMessage msg = NewMessage("Hello " + users[0], body);
            msg.TO.Clear();
            List<string> recipients = new List<string>();
            foreach (string user in users)
            {
                msg.TO.Add(new MailAddress(user + "@localhost"));
                recipients.Add(user + "@localhost");
            }

            client.Connect();
            Assert.True(client.Send(msg, recipients));
            client.Close();

            foreach (string user in users)
            {
                string[] texts = TestMailServer.Messages(user);
                Assert.Single(texts);
                MailMessage got = MailTestHelper.Parse(texts[0]);
                Assert.Equal("Hello " + users[0], got.Subject);
                Assert.Equal("sender@localhost", got.From[0].Address);
                Assert.Equal("Sender", got.From[0].ScreenName);
                Assert.Equal(users.Length, got.TO.Count);
                Assert.Equal(body, got.BodyText.TrimEnd('\r', '\n'));
            }
        }

        [Theory]
        [InlineData(AuthType.Auto)]
        [InlineData(AuthType.Login)]
        [InlineData(AuthType.Plain)]
        [InlineData(AuthType.CramMd5)]
        public void SendsToTwoRecipientsWithEachAuthentication(AuthType auth)
        {
            string a = TestMailServer.NewMailbox("smtpa");
            string b = TestMailServer.NewMailbox("smtpb");
            SendAndCheck(NewClient(a, TestMailServer.SmtpPort, SslProtocols.None, auth), AsciiBody, a, b);
        }

        [Theory]
        [InlineData(SslProtocols.Tls)]
        [InlineData(SslProtocols.Ssl3)]
        public void SendsOverStartTlsAndImplicitSsl(SslProtocols protocols)
        {
            string a = TestMailServer.NewMailbox("smtptls");
            int port = protocols == SslProtocols.Tls ? TestMailServer.SmtpPort : TestMailServer.SmtpSslPort;
            SendAndCheck(NewClient(a, port, protocols, AuthType.Auto), NonAsciiBody, a);
        }

        [Fact]
        public void WrongPasswordGivesMailException()
        {
            string a = TestMailServer.NewMailbox("smtpbad");
            SmtpClient client = NewClient(a, TestMailServer.SmtpPort, SslProtocols.None, AuthType.Login);
            client.Credential.Password = "wrong";
            Assert.Throws<MailException>(delegate { client.Connect(); });
        }
    }
}
