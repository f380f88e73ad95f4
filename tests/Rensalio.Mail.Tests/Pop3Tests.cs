using System;
using System.Collections.ObjectModel;
using System.Security.Authentication;
using System.Text;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Pop3;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// Pop3Client against the test dovecot (tests/servers, 127.0.0.1), as the POP3 mailbox drives it:
    /// sizes and UIDLs, then the messages, then DELE and QUIT.
    /// </summary>
    public class Pop3Tests
    {
        internal const string Plain =
            "From: \"Ann\" <ann@localhost>\r\n" +
            "To: box@localhost\r\n" +
            "Subject: first\r\n" +
            "Content-Type: text/plain; charset=\"us-ascii\"\r\n" +
            "Content-Transfer-Encoding: 7bit\r\n" +
            "\r\n" +
            "line one\r\n" +
            ".line that starts with a point\r\n" +
            "last line\r\n";

        internal static readonly byte[] AttachmentBytes = new byte[] { 0, 1, 2, 250, 251, 252, 253, 254, 255, 10 };

        internal static readonly string WithAttachment =
            "From: bob@localhost\r\n" +
            "To: box@localhost\r\n" +
            "Subject: second\r\n" +
            "MIME-Version: 1.0\r\n" +
            "Content-Type: multipart/mixed; boundary=\"b1\"\r\n" +
            "\r\n" +
            "--b1\r\n" +
            "Content-Type: text/plain; charset=\"us-ascii\"\r\n" +
            "Content-Transfer-Encoding: 7bit\r\n" +
            "\r\n" +
            "see the file\r\n" +
            "--b1\r\n" +
            "Content-Type: application/octet-stream; name=\"data.bin\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "Content-Disposition: attachment; filename=\"data.bin\"\r\n" +
            "\r\n" +
            Convert.ToBase64String(AttachmentBytes) + "\r\n" +
            "--b1--\r\n";

        private static Pop3Client NewClient(string user, int port, SslProtocols protocols)
        {
            Pop3Client client = new Pop3Client();
            client.ReceiveLogger = MailTestHelper.Logger();
            client.Host = TestMailServer.Host;
            client.Port = port;
            client.Credential = MailTestHelper.Credential(user);
            if (protocols != SslProtocols.None)
                client.SecuritySettings = MailTestHelper.Security(protocols);
            return client;
        }

        [Fact]
        public void ReceivesParsesAndDeletes()
        {
            string user = TestMailServer.NewMailbox("pop");
            TestMailServer.Deliver(user, Plain);
            TestMailServer.Deliver(user, WithAttachment);

            // Plain POP3: dovecot offers SASL, so the client logs in with CRAM-MD5.
            Pop3Client client = NewClient(user, TestMailServer.Pop3Port, SslProtocols.None);
            Assert.True(client.Connect());
            MessageInfoCollection infos = new MessageInfoCollection();
            client.GetMessagesSize(infos);
            client.GetMessagesUidl(infos);
            Assert.Equal(2, infos.Count);
            Assert.Equal(Plain.Length, infos[1].Size);
            Assert.False(string.IsNullOrEmpty(infos[2].Uidl));
            Assert.NotEqual(infos[1].Uidl, infos[2].Uidl);

            ReadOnlyCollection<MailMessage> messages = client.GetMessages(infos);
            Assert.Equal(2, messages.Count);

            MailMessage first = messages[0];
            Assert.Equal("first", first.Subject);
            Assert.Equal("ann@localhost", first.From[0].Address);
            Assert.Equal("Ann", first.From[0].ScreenName);
            Assert.Equal("line one\r\n.line that starts with a point\r\nlast line", first.BodyText.TrimEnd('\r', '\n'));
            Assert.Equal("1", first.ActionInfo.NumberInMailBox);

            MailMessage second = messages[1];
            Assert.Equal("second", second.Subject);
            Assert.Equal("see the file", second.BodyText.TrimEnd('\r', '\n'));
            Assert.Single(second.Attachment);
            Assert.Equal(AttachmentBytes, second.Attachment[0].Data);

            client.DeleteMessage(1);
            client.Close();

            string[] left = TestMailServer.Messages(user);
            Assert.Single(left);
            Assert.Contains("Subject: second", left[0]);
        }

        [Theory]
        [InlineData(SslProtocols.Tls)]
        [InlineData(SslProtocols.Ssl3)]
        [InlineData(SslProtocols.Tls12)]
        public void ReceivesOverStlsAndSsl(SslProtocols protocols)
        {
            string user = TestMailServer.NewMailbox("pops");
            TestMailServer.Deliver(user, Plain);

            // STLS (port 110) and implicit SSL (port 995); over SSL the client reads no CAPA and
            // logs in with USER/PASS.
            int port = protocols == SslProtocols.Tls ? TestMailServer.Pop3Port : TestMailServer.Pop3SslPort;
            Pop3Client client = NewClient(user, port, protocols);
            Assert.True(client.Connect());
            MessageInfoCollection infos = new MessageInfoCollection();
            client.GetMessagesSize(infos);
            ReadOnlyCollection<MailMessage> messages = client.GetMessages(infos);
            client.Close();

            Assert.Single(messages);
            Assert.Equal("first", messages[0].Subject);
        }

        [Fact]
        public void WrongPasswordGivesMailException()
        {
            string user = TestMailServer.NewMailbox("popbad");
            Pop3Client client = NewClient(user, TestMailServer.Pop3Port, SslProtocols.None);
            client.Credential.Password = "wrong";
            Assert.Throws<MailException>(delegate { client.Connect(); });
        }
    }
}
