/*
 * Checking mail from the Inbound section against the test dovecot (tests/servers/start.sh): a
 * mailbox made with the wizard, a message-failures task made with the task wizard (the bounce
 * filter and "delete mail"), Check Mailbox on the mailbox list and Check All on the ribbon, and
 * the log page that shows the check by level and clears it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Tasks.Enum;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMongerUI;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class InboundCheckMailTests
    {
        [Fact]
        public void CheckMailbox_RunsTheMessageFailuresTask_AndTheLogShowsAndClearsTheCheck()
        {
            string user = "check" + Guid.NewGuid().ToString("N").Substring(0, 8);
            InboundUi.Deliver(user, "MAILER-DAEMON@localhost", "Undeliverable: newsletter", "The mail could not be delivered.");
            InboundUi.Deliver(user, "friend@localhost", "Hello", "Hi.");
            Assert.True(InboundUi.WaitFor(() => InboundUi.Messages(user).Length == 2, 20));

            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                // The failure subjects are the settings of the machine's file, which the settings
                // tests change: the check runs with the program's default list.
                ui.Application.ApplicationSettings.FailuresList.Clear();
                ui.Application.ApplicationSettings.FailuresList.AddRange(new Rensalio.ProjectSettings.ApplicationSettings().FailuresList);
                Mailbox mailbox = InboundMailboxTests.AddMailboxWithWizard(ui, "Check", user, 10110);

                // Task wizard: message failures, then delete mail.
                ui.Edit(SyvaRex.MovementWizardHelper.GetTaskCollection(mailbox));
                InboundUi.Click(ui.Page<TaskListPage>(), "btnAdd");
                TaskStepSelectType type = ui.Page<TaskStepSelectType>();
                InboundUi.Type(type, "textBoxTaskName", "Failures");
                InboundUi.Tick(type, "radioButtonManageFailures", true);
                ui.Next();
                InboundUi.Tick(ui.Page<TaskStepSelectAction>(), "checkBoxMarkToDelete", true);
                ui.Apply();
                CheckMailTask task = mailbox.Tasks.Single();
                Assert.Equal(TaskWizardType.ManageMessageFailures, task.TaskType);
                Assert.True(((PopMongerFilterComposite)task.Filters.Single()).BounceFailure);
                Assert.IsType<DeleteWhenDoneAction>(task.Actions.Single());

                // Check Mailbox on the list; the bounce is deleted, the other message stays.
                ui.Wizard.SetPage(SyvaRex.State.States.Inbound);
                InboundsWizardPage list = ui.Page<InboundsWizardPage>();
                InboundUi.Select(list, "dataGridViewMailBoxes", mailbox);
                InboundUi.Click(list, "btnCheckCurrent");
                Assert.True(InboundUi.WaitFor(() => InboundUi.Messages(user).Length == 1 && !ui.Engine.MailboxService.IsRunningMailBox(mailbox.MailboxInfo), 90));
                Assert.Contains("Hello", InboundUi.Messages(user).Single());

                // Check All on the ribbon runs the same check.
                InboundUi.Deliver(user, "MAILER-DAEMON@localhost", "Returned mail: see transcript", "Returned.");
                Assert.True(InboundUi.WaitFor(() => InboundUi.Messages(user).Length == 2, 20));
                InboundUi.Get<Divelements.SandRibbon.Button>(list, "rbtnCheckAll").PerformClick();
                Assert.True(InboundUi.WaitFor(() => InboundUi.Messages(user).Length == 1 && !ui.Engine.MailboxService.IsRunningMailBox(mailbox.MailboxInfo), 90));

                // The log page: the mailbox's saved log by level; Clear empties it.
                ui.Wizard.SetPage(SyvaRex.State.States.Log);
                LoggerControl log = ui.Page<LoggerControl>();
                DataGridView grid = InboundUi.Get<DataGridView>(log, "dataGridViewLog");
                InboundUi.Choose(log, "cbMailBox", "cbMailBox_SelectionChangeCommitted", mailbox);
                InboundUi.Tick(log, "rbCommon", true);
                InboundUi.Click(log, "btnView");
                int common = grid.Rows.Count;
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.Value).Contains("Checking: Check")));
                InboundUi.Tick(log, "rbDetailed", true);
                InboundUi.Click(log, "btnView");
                Assert.True(grid.Rows.Count > common);
                runner.MessageAnswer = DialogResult.Yes;
                InboundUi.Click(log, "btnClear");
                Assert.Equal(0, grid.Rows.Count);
                InboundUi.Click(log, "btnView");
                Assert.Equal(0, grid.Rows.Count);
            });
        }

        [Fact]
        public void Tree_ChecksAMailboxAndShowsItRunning_AndStopEndsTheCheck()
        {
            string user = "tree" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 0; i < 150; i++)
            {
                InboundUi.Deliver(user, "friend@localhost", "Message " + i, "Text " + i);
            }
            Assert.True(InboundUi.WaitFor(() => InboundUi.Messages(user).Length == 150, 60));

            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                Mailbox mailbox = InboundMailboxTests.AddMailboxWithWizard(ui, "Tree", user, 10110);
                LeftPane tree = ui.Application.PopMongerUIManager.LeftPane;
                TreeNode node = (TreeNode)tree.GetType().GetMethod("FindNode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(tree, new object[] { mailbox });
                // The context menu acts on the node it was opened on.
                tree.GetType().GetField("_selectedNodeForMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tree, node);

                InboundUi.Get<ToolStripMenuItem>(tree, "runToolStripMenuItem").PerformClick();
                Assert.True(InboundUi.WaitFor(() => node.ImageKey == "reload", 30));
                Assert.True(ui.Engine.MailboxService.IsRunningMailBox(mailbox.MailboxInfo));

                InboundUi.Get<ToolStripMenuItem>(tree, "stopToolStripMenuItem").PerformClick();
                Assert.True(InboundUi.WaitFor(() => !ui.Engine.MailboxService.IsRunningMailBox(mailbox.MailboxInfo), 60));
                Assert.True(InboundUi.WaitFor(() => node.ImageKey == "TreeMailBox_Enable", 10));
            });
        }
    }
}
