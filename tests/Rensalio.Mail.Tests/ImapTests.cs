using System.Collections.Generic;
using System.Net;
using System.Security.Authentication;
using Rensalio.Mail;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Pop3;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// IMAPClient (over the LumiSoft.Net stand-in) against the test dovecot, in the order IMAPMailbox drives it.
    /// </summary>
    public class ImapTests
    {
        private static IMAPClient NewClient(string user, string password, int port)
        {
            IMAPClient client = new IMAPClient();
            client.ReceiveLogger = MailTestHelper.Logger();
            client.Host = TestMailServer.Host;
            client.Port = port;
            client.Credential = new NetworkCredential(user, password);
            return client;
        }

        private static string Eml(string subject)
        {
            return "From: a@localhost\r\nTo: b@localhost\r\nSubject: " + subject + "\r\nMessage-ID: <" + subject + "@localhost>\r\n\r\nText of " + subject + "\r\n";
        }

        [Fact]
        public void ListsFetchesTwoAndDeletesOne()
        {
            string user = TestMailServer.NewMailbox("imap");
            TestMailServer.Deliver(user, Eml("first"));
            TestMailServer.Deliver(user, Eml("second"));
            TestMailServer.Deliver(user, Eml("third"));

            IMAPClient client = NewClient(user, TestMailServer.Password, TestMailServer.ImapPort);
            List<MailMessage> received = new List<MailMessage>();
            client.MessageReceived += delegate(object sender, MessageReceivedEventArgs e) { received.Add(e.Message); };
            Assert.True(client.Connect());
            try
            {
                MessageInfoCollection all = new MessageInfoCollection();
                client.GetMessagesSizeAndUidl(all);
                Assert.Equal(3, all.Count);
                Assert.Equal(Eml("first").Length, all[0].Size);
                Assert.True(int.Parse(all[0].Uidl) < int.Parse(all[1].Uidl));

                MessageInfoCollection two = new MessageInfoCollection();
                two.Add(0, all[0]);
                two.Add(1, all[2]);
                IList<MailMessage> messages = client.GetMessages(two);
                Assert.Equal(2, messages.Count);
                Assert.Equal("first", messages[0].Subject);
                Assert.Equal("third", messages[1].Subject);
                Assert.Equal(all[2].Uidl, messages[1].ActionInfo.UidlInMailBox);
                Assert.Equal(2, received.Count);

                client.DeleteMessage(messages[0].ActionInfo.UidlInMailBox);
            }
            finally
            {
                client.Close();
            }

            string[] left = TestMailServer.Messages(user);
            Assert.Equal(2, left.Length);
            Assert.Contains("Subject: second", left[0]);
            Assert.Contains("Subject: third", left[1]);
        }

        [Fact]
        public void WrongPasswordFailsTheConnect()
        {
            string user = TestMailServer.NewMailbox("imapbad");
            IMAPClient client = NewClient(user, "wrong", TestMailServer.ImapPort);

            Assert.Throws<MailException>(delegate { client.Connect(); });
            Assert.False(client.IsConnected);
        }

        [Theory]
        [InlineData(SslProtocols.Ssl3, TestMailServer.ImapSslPort)]
        [InlineData(SslProtocols.Tls12, TestMailServer.ImapSslPort)]
        [InlineData(SslProtocols.Tls, TestMailServer.ImapPort)]
        public void SecureSettingsConnectOverImapsAndStartTls(SslProtocols protocols, int port)
        {
            string user = TestMailServer.NewMailbox("imaps");
            TestMailServer.Deliver(user, Eml("secure"));

            IMAPClient client = NewClient(user, TestMailServer.Password, port);
            client.SecuritySettings.SslProtocols = protocols;

            Assert.True(client.Connect());
            try
            {
                MessageInfoCollection all = new MessageInfoCollection();
                client.GetMessagesSizeAndUidl(all);
                Assert.Single(all);
            }
            finally
            {
                client.Close();
            }
        }
    }
}
