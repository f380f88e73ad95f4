/*
 * The questions the program asks before it drops work or deletes something. Each returns true
 * when the user agrees to go on.
 */
using System;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Attributes;

namespace SyvaRex.Components
{
    internal static class UserApprove
    {
        /// <summary>
        /// Asks the given question with Yes and No.
        /// </summary>
        public static bool UserAproveNextAction(string text)
        {
            return MessageBox.Show(text, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Asks whether the unapplied changes of a page may be discarded.
        /// </summary>
        public static bool UserAproveChangesDiscarding()
        {
            using (ContinueEditingFormAlert alert = new ContinueEditingFormAlert())
            {
                return alert.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Asks whether the changes of the page the user leaves may be discarded; a step of a wizard
        /// asks about the wizard's work.
        /// </summary>
        public static bool UserAproveWizardExit(IWizardItem item)
        {
            if (item == null)
            {
                return true;
            }
            Type type = item.GetType();
            if (type.IsDefined(typeof(EditableWizardAttribute), true) || type.IsDefined(typeof(IndivisibleWizardAttribute), true))
            {
                using (ContinueEditingWizardAlert alert = new ContinueEditingWizardAlert())
                {
                    return alert.ShowDialog() == DialogResult.OK;
                }
            }
            return UserAproveChangesDiscarding();
        }

        public static bool UserApproveDelete(string text)
        {
            return MessageBox.Show(text, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        /// <summary>
        /// Asks before the project is saved so that the scheduler can run the mailbox check.
        /// </summary>
        public static bool UserSaveAndApplyScheduledOption(bool edit)
        {
            string text = edit
                ? "The project will be saved and the changed schedule applied. Do you want to continue?"
                : "The project will be saved and the mailbox added to the scheduler. Do you want to continue?";
            return MessageBox.Show(text, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Tells, without asking, whether the mailbox is being checked now.
        /// </summary>
        public static bool IsRunningWithoutMessage(SyvaRexApplication application, Mailbox mailbox)
        {
            if (mailbox == null)
            {
                return false;
            }
            return application.PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(mailbox.MailboxInfo);
        }

        /// <summary>
        /// Tells, without asking, whether the mailbox of the task is being checked now.
        /// </summary>
        public static bool IsRunningWithoutMessage(SyvaRexApplication application, CheckMailTask task)
        {
            if (task == null)
            {
                return false;
            }
            return IsRunningWithoutMessage(application, task.Mailbox);
        }
    }
}
