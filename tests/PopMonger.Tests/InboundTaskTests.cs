/*
 * The task jobs of the Inbound section: the task wizard makes an unsubscribe, a subscribe and a
 * custom task (a subscribe task with a confirmation mail is a Gold feature and is refused), edits
 * one, and the task list duplicates, disables, moves and deletes tasks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Tasks.Enum;
using SyvaRex.PopMonger;
using SyvaRex.PopMongerUI;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class InboundTaskTests
    {
        private static void NewTask(InboundUi ui, string name, string kind)
        {
            InboundUi.Click(ui.Page<TaskListPage>(), "btnAdd");
            TaskStepSelectType type = ui.Page<TaskStepSelectType>();
            InboundUi.Type(type, "textBoxTaskName", name);
            InboundUi.Tick(type, kind, true);
            ui.Next();
        }

        private static CheckMailTask Task(Mailbox mailbox, string name)
        {
            return mailbox.Tasks.Single(t => t.Name == name);
        }

        [Fact]
        public void Tasks_WizardMakesEachType_AndTheListEditsDuplicatesDisablesMovesAndDeletes()
        {
            string list = Path.GetTempFileName() + ".txt";
            File.WriteAllText(list, "");
            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                Mailbox mailbox = InboundMailboxTests.AddMailboxWithWizard(ui, "Tasks", "tasks", 10110);
                ui.Edit(SyvaRex.MovementWizardHelper.GetTaskCollection(mailbox));

                // Unsubscribe requests: the filter step's defaults, then delete mail.
                NewTask(ui, "Unsubscribe", "radioButtonUnSubscribe");
                ui.Next();
                InboundUi.Tick(ui.Page<TaskStepSelectAction>(), "checkBoxMarkToDelete", true);
                ui.Apply();
                CheckMailTask unsubscribe = Task(mailbox, "Unsubscribe");
                Assert.Equal(TaskWizardType.ProcessUnsibscribe, unsubscribe.TaskType);
                PopMongerFilterComposite filter = (PopMongerFilterComposite)unsubscribe.Filters.Single();
                Assert.Equal(new[] { "unsubscribe", "remove" }, filter.SearchBlocks[1].Block.SearchStrings);
                Assert.IsType<DeleteWhenDoneAction>(unsubscribe.Actions.Single());

                // Subscribe requests: add the sender to a list.
                NewTask(ui, "Subscribe", "radioButtonSubscribe");
                ui.Next();
                TaskStepSelectActionExtended actions = ui.Page<TaskStepSelectActionExtended>();
                InboundUi.Tick(actions, "checkBoxAddSender", true);
                InboundUi.Type(InboundUi.Get<object>(actions, "addSenderWizardControl1"), "textBoxPath", list);
                ui.Apply();
                CheckMailTask subscribe = Task(mailbox, "Subscribe");
                Assert.Equal(TaskWizardType.ProcessSubscribe, subscribe.TaskType);
                Assert.Equal(list, ((AddSenderToListAction)subscribe.Actions.Single()).Path);

                // A confirmation mail needs outgoing mail: refused in the free version.
                InboundUi.Click(ui.Page<TaskListPage>(), "btnAdd");
                TaskStepSelectType type = ui.Page<TaskStepSelectType>();
                InboundUi.Tick(type, "radioButtonSubscribe", true);
                InboundUi.Tick(type, "checkBoxAddConfirmation", true);
                Assert.False(InboundUi.Get<CheckBox>(type, "checkBoxAddConfirmation").Checked);
                Assert.Contains(runner.Messages, m => m.Contains("PopMonger Gold"));

                // Custom: the task page adds it.
                InboundUi.Type(type, "textBoxTaskName", "Custom");
                InboundUi.Tick(type, "radioButtonCustom", true);
                ui.Next();
                Assert.Same(ui.Page<TaskWizardPage>(), ui.Wizard.CurrentItem);
                ui.Apply();
                Assert.Equal(TaskWizardType.Custom, Task(mailbox, "Custom").TaskType);

                // Edit the unsubscribe task in the wizard: other subject words.
                ui.Edit(SyvaRex.MovementWizardHelper.GetTaskCollection(mailbox));
                TaskListPage page = ui.Page<TaskListPage>();
                InboundUi.Select(page, "dataGridViewTasks", unsubscribe);
                InboundUi.Click(page, "btnEdit");
                ui.Next();
                InboundUi.Type(ui.Page<TaskStepSelectFilter>(), "tbBlock2", "stop");
                ui.Next();
                ui.Apply();
                Assert.Equal(new[] { "stop" }, ((PopMongerFilterComposite)Task(mailbox, "Unsubscribe").Filters.Single()).SearchBlocks[1].Block.SearchStrings);

                // The list: duplicate, disable, move up, delete.
                ui.Edit(SyvaRex.MovementWizardHelper.GetTaskCollection(mailbox));
                CheckMailTask custom = Task(mailbox, "Custom");
                InboundUi.Select(page, "dataGridViewTasks", custom);
                InboundUi.Click(page, "btnDuplicate");
                Assert.Equal(4, mailbox.Tasks.Count);
                InboundUi.Select(page, "dataGridViewTasks", custom);
                InboundUi.Click(page, "btnEnable");
                Assert.False(custom.Enable);
                InboundUi.Select(page, "dataGridViewTasks", custom);
                InboundUi.Click(page, "btnUp");
                Assert.Equal(1, mailbox.Tasks.IndexOf(custom));
                runner.MessageAnswer = DialogResult.Yes;
                InboundUi.Select(page, "dataGridViewTasks", custom);
                InboundUi.Click(page, "btnDelete");
                Assert.DoesNotContain(custom, mailbox.Tasks);
                Assert.Equal(3, mailbox.Tasks.Count);
            });
        }
    }
}
