using System;
using System.Collections.Generic;
using System.IO;
using Rensalio.Mail.Common;
using Rensalio.Mail.MapiWebDav;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Pop3;
using WebDavServer;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// MAPIClientWebDav against the Exchange WebDAV stand-in (stubs/WebDavServer), in the order MAPIMailbox drives it.
    /// </summary>
    public class WebDavTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "pm-webdav-" + Guid.NewGuid().ToString("N"));
        private readonly ExchangeWebDavServer _server;

        public WebDavTests()
        {
            _server = new ExchangeWebDavServer(_root, "secret");
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_root, true);
        }

        private MAPIClientWebDav NewClient(string password)
        {
            MAPIClientWebDav client = new MAPIClientWebDav();
            client.Server = _server.Server;
            client.MailBox = "bob";
            client.Password = password;
            client.ReceiveLogger = MailTestHelper.Logger();
            return client;
        }

        [Fact]
        public void ListsGetsTwoAndDeletesOne()
        {
            string inbox = _server.FolderPath("bob", "Inbox");
            // d is a copy of a, with a's message id
            foreach (string name in new string[] { "a", "b", "c", "d" })
            {
                File.WriteAllText(Path.Combine(inbox, name + ".eml"),
                    "From: x@localhost\r\nTo: bob@localhost\r\nSubject: mail " + name + "\r\nMessage-ID: <" + (name == "d" ? "a" : name) + "@localhost>\r\n\r\nBody " + name + "\r\n");
            }

            MAPIClientWebDav client = NewClient("secret");
            try
            {
                Assert.True(client.Connect());
                Assert.True(client.IsConnected);

                MessageInfoCollection all = new MessageInfoCollection();
                client.GetMessagesSizeAndUidl(all);
                Assert.Equal(3, all.Count);
                Assert.Equal("<a@localhost>", all[0].Uidl);

                MessageInfoCollection two = new MessageInfoCollection();
                two.Add(0, all[0]);
                two.Add(1, all[1]);
                IList<MailMessage> messages = client.GetMessages(two);
                Assert.Equal(2, messages.Count);
                Assert.Equal("mail a", messages[0].Subject);
                Assert.Equal("mail b", messages[1].Subject);

                client.DeleteMessage(messages[0].ActionInfo.UidlInMailBox);
            }
            finally
            {
                client.Close();
            }

            Assert.False(File.Exists(Path.Combine(inbox, "a.eml")));
            Assert.Equal(3, Directory.GetFiles(inbox).Length);
        }

        [Fact]
        public void WrongPasswordFailsTheConnect()
        {
            _server.FolderPath("bob", "Inbox");
            MAPIClientWebDav client = NewClient("wrong");

            Assert.Throws<MailException>(delegate { client.Connect(); });
            Assert.False(client.IsConnected);
        }
    }
}
