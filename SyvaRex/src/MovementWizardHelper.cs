/*
 * Static helpers that add or remove a CheckMailTask's filters and actions through an
 * IMailboxService while leaving the task's TaskType as it was before the call. They also build
 * TaskCollection and TaskWizardWraper values and test one wizard navigation case. Each
 * "NoChangeState" method follows the same order: read TaskType, make the service call or calls,
 * then write the saved value back. Any change the service makes to TaskType during those calls is
 * therefore overwritten.
 */
using System.Windows.Forms;
using SyvaRex.Components.HelperTypes;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using Enum=Rensalio.PopMonger.Tasks.Enum;

namespace SyvaRex
{
    internal class MovementWizardHelper
    {
        #region Filter Methods

        public static void ClearFiltersWithNoChangeState(CheckMailTask task, IMailboxService service)
        {
            Enum.TaskWizardType enumTaskWizardType = task.TaskType;

            // Each pass deletes whatever is currently first. The loop ends only once DeleteFilter
            // removes that filter from task.Filters, so it depends on the service shrinking the
            // list.
            while (task.Filters.Count != 0)
            {
                service.DeleteFilter(task.Filters[0], task);
            }

            // Writes back the value saved before the deletions, undoing any TaskType change the
            // DeleteFilter calls made.
            task.TaskType = enumTaskWizardType;
        }
        #endregion

        #region Action Methods
        public static void ClearActionsWithNoChangeState(CheckMailTask task, IMailboxService service)
        {
            Enum.TaskWizardType enumTaskWizardType = task.TaskType;

            // Works the same way as the filter loop: it ends only when DeleteAction removes
            // task.Actions[0] from the list.
            while (task.Actions.Count != 0)
            {
                service.DeleteAction(task.Actions[0], task);
            }

            task.TaskType = enumTaskWizardType;
        }
        #endregion

        #region AddAction Methods

        /// <summary>
        /// Saves TaskType, adds the action through the service, then restores TaskType.
        /// AddFilterWithNoChangeState below does the same for filters.
        /// </summary>
        public static void AddActionWithNoChangeState(IAction action, CheckMailTask task, IMailboxService service)
        {
            Enum.TaskWizardType enumTaskWizardType = task.TaskType;

            service.AddAction(action, task);

            task.TaskType = enumTaskWizardType;
        }

        #endregion

        #region AddFilter Methods

        public static void AddFilterWithNoChangeState(IFilter filter, CheckMailTask task, IMailboxService service)
        {
            Enum.TaskWizardType enumTaskWizardType = task.TaskType;

            service.AddFilter(filter, task);

            task.TaskType = enumTaskWizardType;
        }
        #endregion

        /// <summary>
        /// Builds the collection from the mailbox of the wrapper's task. Tasks is assigned that
        /// mailbox's own Tasks value.
        /// </summary>
        public static TaskCollection GetTaskCollection(TaskWizardWraper taskWizardWraper)
        {
            return new TaskCollection {MailBox = taskWizardWraper.Task.Mailbox,
                Tasks = taskWizardWraper.Task.Mailbox.Tasks};
        }

        public static TaskCollection GetTaskCollection(Mailbox mbox)
        {
            return new TaskCollection
                           {
                               MailBox = mbox,
                               Tasks = mbox.Tasks
                           };
        }

        /// <summary>
        /// Returns a wrapper built with (false, null, null) that holds a fresh CheckMailTask named
        /// "Task ..." and bound to mbox.
        /// </summary>
        public static TaskWizardWraper GetTaskWizardWraper(Mailbox mbox)
        {
            var taskWizardWraper = new TaskWizardWraper(false, null, null);
            taskWizardWraper.Task = new CheckMailTask();
            taskWizardWraper.Task.Name = "Task ...";
            taskWizardWraper.Task.Mailbox = mbox;
            return taskWizardWraper;
        }

        /// <summary>
        /// Returns true only for the subscribe-confirmation wizard type, and only when arriving
        /// with Back from TaskStepSelectActionExtended or with Next from TaskStepReplyWithText. Any
        /// other page or direction returns false.
        /// </summary>
        public static bool IsConfirmationStep(TaskWizardWraper taskWizardWraper)
        {
            if(taskWizardWraper.GuiWizardTaskType != GuiWizardTaskType.SubscribeConfirmation)
                return false;

            return (taskWizardWraper.FromPage == State.States.TaskStepSelectActionExtended && taskWizardWraper.MovType == SyvaRex.PopMonger.Wizards.MovementType.Back) || (taskWizardWraper.FromPage == State.States.TaskStepReplyWithText && taskWizardWraper.MovType == SyvaRex.PopMonger.Wizards.MovementType.Next);
        }
    }
}
