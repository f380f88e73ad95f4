/*
 * The action page of a custom task, for each action the engine registers: delete mail, add sender
 * to list, manage subscriber, run the Mailer and update a text database are saved into the task;
 * redirect, reply and script stop at the free version's limit. The redirect page's call to the
 * outbound-server wizard comes back with the new server selected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.Actions;
using SyvaRex.PopMongerUI;
using SyvaRex.OutBounds;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class InboundActionTests
    {
        internal static CheckMailTask NewCustomTask(InboundUi ui, Mailbox mailbox)
        {
            ui.Edit(SyvaRex.MovementWizardHelper.GetTaskCollection(mailbox));
            InboundUi.Click(ui.Page<TaskListPage>(), "btnAdd");
            SyvaRex.PopMongerUI.TaskStepSelectType type = ui.Page<SyvaRex.PopMongerUI.TaskStepSelectType>();
            InboundUi.Type(type, "textBoxTaskName", "Custom");
            InboundUi.Tick(type, "radioButtonCustom", true);
            ui.Next();
            ui.Apply();
            return mailbox.Tasks.Single();
        }

        private static ActionPage NewAction(InboundUi ui, string name, string kind)
        {
            InboundUi.Get<TabControl>(ui.Page<TaskWizardPage>(), "tabControl").SelectTab("tabPageAction");
            InboundUi.Click(ui.Page<TaskWizardPage>(), "buttonAddAction");
            ActionPage page = ui.Page<ActionPage>();
            Assert.Same(page, ui.Wizard.CurrentItem);
            InboundUi.Choose(page, "ActionsComboBox", "ActionsComboBox_SelectionChangeCommitted", kind);
            InboundUi.Type(page, "ActionNameTextBox", name);
            return page;
        }

        [Fact]
        public void Actions_EachActionPageSavesIntoTheTask_AndTheGoldOnesStopAtTheLimit()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm-actions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string list = Path.Combine(folder, "list.txt");
            File.WriteAllText(list, "");
            string mailer = Path.Combine(folder, "mailer.m5p");
            File.WriteAllText(mailer, "");
            string csv = Path.Combine(folder, "people.csv");
            File.WriteAllText(csv, "Email,Added\r\n");

            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                Mailbox mailbox = InboundMailboxTests.AddMailboxWithWizard(ui, "Actions", "actions", 10110);
                CheckMailTask task = NewCustomTask(ui, mailbox);

                NewAction(ui, "Delete", "Delete mail");
                ui.Apply();

                ActionPage page = NewAction(ui, "Add sender", "Add sender to list");
                InboundUi.Type(InboundUi.Get<object>(page, "_addSenderControl"), "textBoxPath", list);
                ui.Apply();

                page = NewAction(ui, "Subscriber", "Manage with m5 subscriber");
                object subscriber = InboundUi.Get<object>(page, "_m5SubcriberControl");
                InboundUi.Type(subscriber, "textBoxLogin", "owner");
                InboundUi.Type(subscriber, "textBoxPassword", "pw");
                InboundUi.Tick(subscriber, "rbUnsubscribe", true);
                ui.Apply();

                page = NewAction(ui, "Mailer", "Run Mailer");
                InboundUi.Type(InboundUi.Get<object>(page, "_runMailerControl"), "tbCommandLine", mailer);
                ui.Apply();

                page = NewAction(ui, "Database", "Update database");
                UpdateDataBaseControl database = InboundUi.Get<UpdateDataBaseControl>(page, "_updateDataBaseControl");
                database.SetAddPanel("Text");
                database._CSVPane.tbCSV.Text = csv;
                database.LoadData_Click(null, EventArgs.Empty);
                database.rbAdd.Checked = true;
                InboundUi.Get<ComboBox>(database, "cbAddSenderToFieldList").SelectedItem = "Email";
                ui.Apply();

                Assert.Equal(new[] { "Delete", "Add sender", "Subscriber", "Mailer", "Database" }, task.Actions.Select(a => a.Name));
                Assert.IsType<DeleteWhenDoneAction>(task.Actions[0]);
                Assert.Equal(list, ((AddSenderToListAction)task.Actions[1]).Path);
                ManageM5SubscriberAction manage = (ManageM5SubscriberAction)task.Actions[2];
                Assert.Equal("owner", manage.Login);
                Assert.Equal(ManageM5SubscriberAction.UNSUBSCRIBE, manage.Prefs);
                Assert.Equal(mailer, ((RunMailerAction)task.Actions[3]).CommandPromt);
                UpdateDataBaseAction update = (UpdateDataBaseAction)task.Actions[4];
                Assert.Equal(csv, update.ConnectionString);
                Assert.Equal("Email", update.AddPart.SenderField);

                // Redirect, reply and script: the free version's message, nothing added.
                foreach (string kind in new[] { "Redirect to", "Reply with text", "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)" })
                {
                    NewAction(ui, "Gold", kind);
                    ui.Apply();
                }
                Assert.Equal(3, runner.Messages.Count(m => m.Contains("is available in PopMonger Gold")));
                Assert.Equal(5, task.Actions.Count);

                // The redirect page calls the outbound-server wizard and gets the new server back.
                page = ui.Page<ActionPage>();
                InboundUi.Choose(page, "ActionsComboBox", "ActionsComboBox_SelectionChangeCommitted", "Redirect to");
                object redirect = InboundUi.Get<object>(page, "_redirectControl");
                InboundUi.Choose(redirect, "comboBoxMailServer", "comboBoxMailServer_SelectionChangeCommitted", "Add new Outbound Mail Server...");
                OutBoundsSummaryWizardPage outbound = ui.Application.SettingsUIManager.RightPane.Wizard.CurrentItem as OutBoundsSummaryWizardPage;
                Assert.NotNull(outbound);
                InboundUi.Type(outbound, "textBoxServerName", "127.0.0.1");
                InboundUi.Type(outbound, "textBoxPort", "10025");
                InboundUi.Click(ui.Application.SettingsUIManager.RightPane.Wizard, "_nextButton");
                OutBound server = InboundUi.Get<ComboBox>(redirect, "comboBoxMailServer").SelectedItem as OutBound;
                Assert.NotNull(server);
                Assert.Equal("127.0.0.1", server.Server);
            });
        }
    }
}
