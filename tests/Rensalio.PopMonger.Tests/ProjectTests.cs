using System;
using System.IO;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.ProjectSettings;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.PopMonger.Tests
{
    /// <summary>
    /// New, save and open of a project (.PM4) and the conversion of an old one (.pmo).
    /// </summary>
    public class ProjectTests
    {
        private static readonly TestApplication App = TestApplication.Instance;

        [Fact]
        public void SavedProjectOpensAsTheSameModelAndTracksEdits()
        {
            PopMonger engine = App.NewEngine();
            engine.CreateNewProject();
            Mailbox pop = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), "saved-pop"));
            Mailbox imap = engine.MailboxService.AddMailbox(Build.Mailbox("IMAP", Build.Inbound(TestMailServer.ImapPort), "saved-imap"));
            Build.Task(engine, pop, "orders", Build.OrdersFilter(), Build.AddToList("/tmp/orders.txt"), new DeleteWhenDoneAction());
            PopMongerFilterComposite bounces = new PopMongerFilterComposite();
            bounces.BounceFailure = true;
            Build.Task(engine, imap, "bounces", bounces, Build.AddToList("/tmp/bounces.txt"));
            string path = Build.TempFile("project.PM4");

            engine.Save(path);
            Assert.False(engine.IsProjectChange());

            PopMonger opened = App.NewEngine();
            opened.Open(path);
            Assert.Equal(engine.Setttings.ProjectID, opened.Setttings.ProjectID);
            Assert.Equal(path, opened.Setttings.ProjectPath);
            Assert.Equal(2, opened.MailboxService.Mailboxes.Count);
            for (int i = 0; i < 2; i++)
            {
                MailboxInfo saved = engine.MailboxService.Mailboxes[i].MailboxInfo;
                MailboxInfo loaded = opened.MailboxService.Mailboxes[i].MailboxInfo;
                Assert.Equal(saved.MailboxId, loaded.MailboxId);
                Assert.Equal(saved.Protocol, loaded.Protocol);
                Assert.Equal(saved.Credential.UserName, loaded.Credential.UserName);
                Assert.Equal(saved.Folder, loaded.Folder);
                Inbound inbound = SettingsHelper.FindInbound(App.Settings.InBoundPool, App.Settings.ProjectInboundPool, loaded.InboundID);
                Assert.Equal(saved.Protocol == "IMAP" ? TestMailServer.ImapPort : TestMailServer.Pop3Port, inbound.Port);
                Assert.Single(loaded.Tasks);
                Assert.Equal(saved.Tasks[0].Save(), loaded.Tasks[0].Save());
            }
            Assert.IsType<AddSenderToListAction>(opened.MailboxService.Mailboxes[0].Tasks[0].Actions[0]);
            Assert.IsType<DeleteWhenDoneAction>(opened.MailboxService.Mailboxes[0].Tasks[0].Actions[1]);

            opened.MailboxService.Mailboxes[0].Tasks[0].Name = "orders and invoices";
            Assert.True(opened.IsProjectChange());
            engine.Close();
            opened.Close();
        }

        [Fact]
        public void ChecksAfterSaveAsAreLoggedUnderTheSavedProjectAndMailboxIds()
        {
            PopMonger engine = App.NewEngine();
            engine.CreateNewProject();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), TestMailServer.NewMailbox("saveas")));
            Guid oldMailboxId = mailbox.MailboxInfo.MailboxId;

            engine.SaveAs(Build.TempFile("saved-as.PM4"));
            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();

            Assert.NotEqual(oldMailboxId, mailbox.MailboxInfo.MailboxId);
            Assert.Equal(1, TestApplication.CountRows("SELECT COUNT(*) FROM Sessions WHERE mailboxId = @p0 AND projectId = @p1",
                mailbox.MailboxInfo.MailboxId, engine.Setttings.ProjectID));
        }

        [Fact]
        public void OldProjectOpensConvertedWithoutAPath()
        {
            string list = "/tmp/old-senders.txt";
            string pmo = Build.TempFile("old.pmo");
            File.WriteAllText(pmo,
                "<project><mailboxes><mailbox><type>1</type><server>127.0.0.1</server><port>10110</port>" +
                "<account>olduser</account><password></password><active>1</active><reset_time>0</reset_time>" +
                "<check>5</check><leave_server>0</leave_server><delete_after>0</delete_after><del_period>5</del_period>" +
                "<last_check>1/2/2008 10:00:00 AM</last_check><tasks><task><description>Old%20task</description><active>1</active>" +
                "<rules_match_any>0</rules_match_any><rules><rule><description>Old%20rule</description><field>1</field>" +
                "<match>4</match><strings><string>order</string></strings></rule></rules>" +
                "<action><delete_when_done>1</delete_when_done><add_to_list>1</add_to_list><sender_list>" + Uri.EscapeDataString(list) +
                "</sender_list><allow_duplicates>0</allow_duplicates><add_extrainfo>0</add_extrainfo></action>" +
                "</task></tasks></mailbox></mailboxes></project>");

            PopMonger engine = App.NewEngine();
            engine.Open(pmo);

            Assert.Equal("", engine.Setttings.ProjectPath);
            MailboxInfo info = engine.MailboxService.Mailboxes[0].MailboxInfo;
            Assert.Equal("Pop3", info.Protocol);
            Assert.Equal("olduser@127.0.0.1", info.Name);
            Inbound inbound = SettingsHelper.FindInbound(App.Settings.InBoundPool, App.Settings.ProjectInboundPool, info.InboundID);
            Assert.Equal("127.0.0.1", inbound.Server);
            Assert.Equal(10110, inbound.Port);
            CheckMailTask task = info.Tasks[0];
            Assert.Equal("Old task", task.Name);
            SearchBlock block = ((PopMongerFilterComposite)task.Filters[0]).SearchBlocks[0].Block;
            Assert.Equal(SearchType.Contains, block.SearchType);
            Assert.Equal("order", block.SearchStrings[0]);
            Assert.IsType<DeleteWhenDoneAction>(task.Actions[0]);
            Assert.Equal(list, ((AddSenderToListAction)task.Actions[1]).Path);
            engine.Close();
        }

        [Fact]
        public void ActionWithoutATypeLoadsAsAddToList()
        {
            PopMonger engine = App.NewEngine();
            engine.CreateNewProject();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), "typeless"));
            Build.Task(engine, mailbox, "orders", null, Build.AddToList("/tmp/typeless.txt"));
            string path = Build.TempFile("typeless.PM4");
            engine.Save(path);
            File.WriteAllText(path, File.ReadAllText(path).Replace(" type=\"add_to_list\"", ""));

            PopMonger opened = App.NewEngine();
            opened.Open(path);

            AddSenderToListAction action = Assert.IsType<AddSenderToListAction>(opened.MailboxService.Mailboxes[0].Tasks[0].Actions[0]);
            Assert.Equal("/tmp/typeless.txt", action.Path);
            engine.Close();
            opened.Close();
        }

        [Fact]
        public void DuplicatedMailboxKeepsItsCheckMode()
        {
            MailboxInfo info = Build.Mailbox("Pop3", null, "original");
            info.CheckMode = Rensalio.Scheduler.CheckMode.Daily;
            info.CheckScheduleEnable = true;

            MailboxInfo copy = (MailboxInfo)info.Clone();

            Assert.NotEqual(info.MailboxId, copy.MailboxId);
            Assert.Equal(Rensalio.Scheduler.CheckMode.Daily, copy.CheckMode);
            Assert.True(copy.CheckScheduleEnable);
        }
    }
}
