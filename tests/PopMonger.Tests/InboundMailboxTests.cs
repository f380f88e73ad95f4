/*
 * The Inbound section's mailbox jobs: the new-mailbox wizard, edit, duplicate and delete, the
 * one-mailbox limit of the unregistered program, the connection test against the test dovecot
 * (tests/servers/start.sh) and the registration page.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using SyvaRex.PopMonger;
using SyvaRex.PopMongerUI;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class InboundMailboxTests
    {
        internal static Mailbox AddMailboxWithWizard(InboundUi ui, string name, string user, int port, string sslType = "None")
        {
            InboundUi.Click(ui.Page<InboundsWizardPage>(), "btnAdd");
            UserSettingWizardPage account = ui.Page<UserSettingWizardPage>();
            InboundUi.Type(account, "textBoxMailBoxName", name);
            InboundUi.Type(account, "tbMailBoxAddress", user + "@localhost");
            InboundUi.Type(account, "textBoxUserName", user);
            InboundUi.Type(account, "textBoxPassword", "secret");
            InboundUi.Type(account, "textBoxReTypePassword", "secret");
            ui.Next();
            ServerSettingWizard server = ui.Page<ServerSettingWizard>();
            InboundUi.Tick(server, "rbAddNew", true);
            InboundUi.Type(server, "textBoxServer", "127.0.0.1");
            InboundUi.Type(server, "textBoxPort", port.ToString());
            InboundUi.Get<ComboBox>(server, "comboBoxSslType").SelectedItem = sslType;
            ui.Next();
            Assert.Same(ui.Page<MailboxWizardSummaryPage>(), ui.Wizard.CurrentItem);
            ui.Apply();
            return ui.Engine.MailboxService.Mailboxes.Last();
        }

        [Fact]
        public void Mailboxes_WizardAddsAMailbox_EditDuplicateDelete_AndTheFreeVersionKeepsOne()
        {
            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                Mailbox mailbox = AddMailboxWithWizard(ui, "Work", "work", 10110, "TLS");

                Assert.Single(ui.Engine.MailboxService.Mailboxes);
                Assert.Equal("Work", mailbox.MailboxInfo.Name);
                Assert.Equal("Pop3", mailbox.MailboxInfo.Protocol);
                Assert.Equal("work", mailbox.MailboxInfo.Credential.UserName);
                Inbound inbound = ui.Application.ApplicationSettings.ProjectInboundPool.Single(i => i.Id == mailbox.MailboxInfo.InboundID);
                Assert.Equal("127.0.0.1", inbound.Server);
                Assert.Equal(10110, inbound.Port);
                Assert.Equal(System.Security.Authentication.SslProtocols.Tls, inbound.SecuritySettings.SslProtocols);

                // The unregistered program refuses a second mailbox, new or duplicated.
                InboundsWizardPage list = ui.Page<InboundsWizardPage>();
                ui.Wizard.SetPage(SyvaRex.State.States.Inbound);
                InboundUi.Click(list, "btnAdd");
                InboundUi.Select(list, "dataGridViewMailBoxes", mailbox);
                InboundUi.Click(list, "btnDuplicate");
                Assert.Equal(2, runner.Messages.Count(m => m.Contains("Multiple accounts")));
                Assert.Single(ui.Engine.MailboxService.Mailboxes);

                // Edit on the mailbox page.
                ui.Edit(mailbox);
                InboundUi.Type(ui.Page<MailboxWizardSummaryPage>(), "textBoxName", "Work mail");
                ui.Apply();
                Assert.Equal("Work mail", mailbox.MailboxInfo.Name);

                // Another protocol: the running mailbox becomes one of that kind, on the same settings,
                // and keeps the log of its earlier checks.
                Guid id = mailbox.MailboxInfo.MailboxId;
                InboundUi.Select(list, "dataGridViewMailBoxes", mailbox);
                InboundUi.Click(list, "btnCheckCurrent");
                Assert.True(InboundUi.WaitFor(() => ui.Application.LogKeper.GetMailBoxLog(id).Count > 0 && !ui.Engine.MailboxService.IsRunningMailBox(mailbox.MailboxInfo), 90));
                ui.Edit(mailbox);
                MailboxWizardSummaryPage page = ui.Page<MailboxWizardSummaryPage>();
                InboundUi.Get<ComboBox>(page, "comboBoxProtocol").SelectedItem = "IMAP";
                InboundUi.Tick(page, "rbAddNew", true);
                InboundUi.Type(page, "textBoxServer", "127.0.0.1");
                InboundUi.Type(page, "textBoxPort", "10143");
                ui.Apply();
                Mailbox imap = Assert.IsType<IMAPMailbox>(ui.Engine.MailboxService.Mailboxes.Single());
                Assert.Same(mailbox.MailboxInfo, imap.MailboxInfo);
                mailbox = imap;
                Assert.NotEmpty(ui.Application.LogKeper.GetMailBoxLog(id));

                // Delete from the list, after the user agrees: its log goes with it.
                runner.MessageAnswer = DialogResult.Yes;
                InboundUi.Select(list, "dataGridViewMailBoxes", mailbox);
                InboundUi.Click(list, "btnDelete");
                Assert.Empty(ui.Engine.MailboxService.Mailboxes);
                Assert.Empty(ui.Application.LogKeper.GetMailBoxLog(id));
            });
        }

        [Fact]
        public void Mailboxes_ConnectionTest_SucceedsAgainstDovecotAndFailsWithAWrongPassword()
        {
            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                ui.Wizard.CurrentObject = null;
                ui.Wizard.SetPage(SyvaRex.State.States.MailBox);
                MailboxWizardSummaryPage page = ui.Page<MailboxWizardSummaryPage>();
                InboundUi.Type(page, "textBoxName", "Test");
                InboundUi.Type(page, "textBoxAddress", "test@localhost");
                InboundUi.Type(page, "textBoxUserName", "test");
                InboundUi.Type(page, "textBoxPassword", "secret");
                InboundUi.Get<ComboBox>(page, "comboBoxProtocol").SelectedItem = "IMAP";
                InboundUi.Tick(page, "rbAddNew", true);
                InboundUi.Type(page, "textBoxServer", "127.0.0.1");
                InboundUi.Type(page, "textBoxPort", "10143");
                Label result = InboundUi.Get<Label>(page, "labelConnection");

                InboundUi.Click(page, "buttonTest");
                Assert.True(InboundUi.WaitFor(() => result.Text != "Connecting...", 60));
                Assert.Equal("Connection OK.", result.Text);

                InboundUi.Type(page, "textBoxPassword", "wrong");
                InboundUi.Click(page, "buttonTest");
                Assert.True(InboundUi.WaitFor(() => result.Text != "Connecting...", 60));
                Assert.Equal("Connection test failed.", result.Text);
            });
        }

        [Fact]
        public void Registration_AMadeUpKeyIsRefused()
        {
            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                ui.Wizard.SetPage(SyvaRex.State.States.Register);
                RegisterPage page = ui.Page<RegisterPage>();
                InboundUi.Type(page, "tbOrderID", "12345");
                InboundUi.Type(page, "tbEmail", "someone@example.com");
                InboundUi.Type(page, "tbCode", "PM4-0000-1111-2222");
                ui.Apply();

                ErrorProvider errors = InboundUi.Get<ErrorProvider>(page, "errorProvider");
                Assert.Equal("Registration failed: Key not valid.", errors.GetError(InboundUi.Get<Control>(page, "tbCode")));
                Assert.Equal(Rensalio.Common.LicenceManager.RegisterType.PM4Free,
                    ((Rensalio.Common.LicenceManager.ILicenceService)ui.Application.GetService(typeof(Rensalio.Common.LicenceManager.ILicenceService))).GetRegisterType());
            });
        }
    }
}
