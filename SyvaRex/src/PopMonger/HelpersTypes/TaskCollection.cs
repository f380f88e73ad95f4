/*
 * A mailbox together with its tasks: the object the task list page edits.
 */
using System.Collections.ObjectModel;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class TaskCollection
    {
        private Mailbox _mailBox;
        private ReadOnlyCollection<CheckMailTask> _tasks;

        /// <summary>
        /// Mailbox that owns the tasks
        /// </summary>
        public Mailbox MailBox
        {
            get { return _mailBox; }
            set { _mailBox = value; }
        }

        /// <summary>
        /// Tasks of the mailbox
        /// </summary>
        public ReadOnlyCollection<CheckMailTask> Tasks
        {
            get { return _tasks; }
            set { _tasks = value; }
        }
    }
}
