using System.IO;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.Tests.Shared;
using WebDavServer;
using Xunit;

namespace Rensalio.PopMonger.Tests
{
    /// <summary>
    /// Checking mail through the engine against the test dovecot (tests/servers/start.sh).
    /// </summary>
    public class CheckMailTests
    {
        private static readonly TestApplication App = TestApplication.Instance;

        [Theory]
        [InlineData("Pop3", TestMailServer.Pop3Port)]
        [InlineData("IMAP", TestMailServer.ImapPort)]
        public void MatchingMessagesGoToTheListAndAreDeletedTheRestStays(string protocol, int port)
        {
            string user = TestMailServer.NewMailbox(protocol);
            TestMailServer.Deliver(user, Build.Eml("Alice <alice@example.com>", "Your order 17", "a"));
            TestMailServer.Deliver(user, Build.Eml("bob@example.com", "Invoice 2024-5", "b"));
            TestMailServer.Deliver(user, Build.Eml("carol@example.com", "Hello there", "c"));
            string list = Build.TempFile("senders.txt");

            PopMonger engine = App.NewEngine();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox(protocol, Build.Inbound(port), user));
            // a switched-off task that would delete everything
            Build.Task(engine, mailbox, "off", null, new DeleteWhenDoneAction()).Enable = false;
            Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), Build.AddToList(list), new DeleteWhenDoneAction());

            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();

            Assert.Equal(new string[] { "alice@example.com", "bob@example.com" }, File.ReadAllLines(list));
            Assert.Equal(1, TestMailServer.Count(user));
            Assert.Contains("Hello there", TestMailServer.Messages(user)[0]);
            Assert.Equal(1, TestApplication.CountRows("SELECT COUNT(*) FROM Sessions WHERE mailboxId = @p0 AND projectId = @p1",
                mailbox.MailboxInfo.MailboxId, engine.Setttings.ProjectID));
            Assert.Equal(3, TestApplication.CountRows("SELECT COUNT(*) FROM Mails m JOIN Sessions s ON m.sessionId = s.sessionId " +
                "WHERE s.mailboxId = @p0", mailbox.MailboxInfo.MailboxId));
            Assert.Equal(2, TestApplication.CountRows("SELECT COUNT(*) FROM Mails m JOIN Sessions s ON m.sessionId = s.sessionId " +
                "WHERE s.mailboxId = @p0 AND m.deleted = 1", mailbox.MailboxInfo.MailboxId));
        }

        [Fact]
        public void SkipRemainingTasksOnlyForMatchedMessagesAndNotContainsRefusesEachString()
        {
            string user = TestMailServer.NewMailbox("skip");
            TestMailServer.Deliver(user, Build.Eml("alice@example.com", "order 1", "a"));
            TestMailServer.Deliver(user, Build.Eml("xavier@example.com", "casino night", "x"));
            TestMailServer.Deliver(user, Build.Eml("yvonne@example.com", "Hello", "y"));
            string orders = Build.TempFile("orders.txt");
            string others = Build.TempFile("others.txt");

            PopMonger engine = App.NewEngine();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), user));
            Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), Build.AddToList(orders)).SkipRemaningTasks = true;
            SearchBlock notSpam = Build.Block(SearchArea.Subject, SearchType.NotContains, "spam");
            notSpam.SearchStrings.Add("casino");
            PopMongerFilterComposite filter = new PopMongerFilterComposite();
            filter.SearchBlocks.Add(new BlockCompositeElem(notSpam));
            Build.Task(engine, mailbox, "others", filter, Build.AddToList(others));

            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();

            Assert.Equal(new string[] { "alice@example.com" }, File.ReadAllLines(orders));
            Assert.Equal(new string[] { "yvonne@example.com" }, File.ReadAllLines(others));
        }

        [Fact]
        public void MapiMailboxIsCheckedOverWebDav()
        {
            using (ExchangeWebDavServer server = new ExchangeWebDavServer(Build.TempFile("exchange"), TestMailServer.Password))
            {
                server.Start();
                string inbox = server.FolderPath("henry", "Inbox");
                File.WriteAllText(Path.Combine(inbox, "1.eml"), Build.Eml("ivy@example.com", "order 5", "i"));
                File.WriteAllText(Path.Combine(inbox, "2.eml"), Build.Eml("jack@example.com", "Hi", "j"));
                string list = Build.TempFile("senders.txt");

                PopMonger engine = App.NewEngine();
                MailboxInfo info = Build.Mailbox("MAPI", null, "henry");
                info.Credential.Domain = server.Server;
                Mailbox mailbox = engine.MailboxService.AddMailbox(info);
                Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), Build.AddToList(list), new DeleteWhenDoneAction());

                engine.CheckAllMailboxes();
                TestApplication.WaitChecked(engine);
                engine.Close();

                Assert.Equal(new string[] { "ivy@example.com" }, File.ReadAllLines(list));
                Assert.Equal(new string[] { Path.Combine(inbox, "2.eml") }, Directory.GetFiles(inbox));
            }
        }

        [Theory]
        [InlineData("Pop3", TestMailServer.Pop3Port)]
        [InlineData("IMAP", TestMailServer.ImapPort)]
        public void LeftOnServerMessageIsNotProcessedAgain(string protocol, int port)
        {
            string user = TestMailServer.NewMailbox("leave");
            TestMailServer.Deliver(user, Build.Eml("dave@example.com", "order 9", "d"));
            string list = Build.TempFile("senders.txt");

            PopMonger engine = App.NewEngine();
            MailboxInfo info = Build.Mailbox(protocol, Build.Inbound(port), user);
            info.LeaveMessagesOnServer = true;
            Mailbox mailbox = engine.MailboxService.AddMailbox(info);
            Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), Build.AddToList(list));

            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();

            Assert.Equal(new string[] { "dave@example.com" }, File.ReadAllLines(list));
            Assert.Equal(1, TestMailServer.Count(user));
        }

        [Fact]
        public void BounceFilterGivesTheFailedRecipientToTheAction()
        {
            App.Settings.FailuresList.Add("Could not deliver*");
            string user = TestMailServer.NewMailbox("bounce");
            TestMailServer.Deliver(user, Build.Eml("MAILER-DAEMON@localhost", "Could not deliver your message",
                "Your message could not be delivered.\r\n\r\nTo: lost@example.com\r\nSubject: hello\r\n"));
            TestMailServer.Deliver(user, Build.Eml("erin@example.com", "Lunch?", "e"));
            // a message quoted in the body is no failure when the subject names none
            TestMailServer.Deliver(user, Build.Eml("hal@example.com", "Fwd: minutes", "Below.\r\nX-Mailer: Mail 1\r\nTo: team@example.com\r\n"));
            string list = Build.TempFile("failed.txt");

            PopMonger engine = App.NewEngine();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), user));
            PopMongerFilterComposite bounces = new PopMongerFilterComposite();
            bounces.BounceFailure = true;
            Build.Task(engine, mailbox, "bounces", bounces, Build.AddToList(list));
            try
            {
                engine.CheckAllMailboxes();
                TestApplication.WaitChecked(engine);
                engine.Close();
            }
            finally
            {
                App.Settings.FailuresList.Remove("Could not deliver*");
            }

            Assert.Equal(new string[] { "lost@example.com" }, File.ReadAllLines(list));
        }

        [Fact]
        public void UnregisteredProgramChecksOnlyTheFirstMailbox()
        {
            string first = TestMailServer.NewMailbox("first");
            string second = TestMailServer.NewMailbox("second");
            TestMailServer.Deliver(first, Build.Eml("frank@example.com", "order 1", "f"));
            TestMailServer.Deliver(second, Build.Eml("grace@example.com", "order 2", "g"));
            string list = Build.TempFile("senders.txt");

            PopMonger engine = App.NewEngine();
            Inbound inbound = Build.Inbound(TestMailServer.Pop3Port);
            foreach (string user in new string[] { first, second })
            {
                Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", inbound, user));
                Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), Build.AddToList(list), new DeleteWhenDoneAction());
            }

            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();

            Assert.Equal(new string[] { "frank@example.com" }, File.ReadAllLines(list));
            Assert.Equal(0, TestMailServer.Count(first));
            Assert.Equal(1, TestMailServer.Count(second));
            Assert.True(App.Logged("Multiple accounts checking is available"));
        }
    }
}
