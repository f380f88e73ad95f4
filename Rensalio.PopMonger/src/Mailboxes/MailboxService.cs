/*
 * Keeps the collection of mailboxes and is the one place where mailboxes, their check-mail tasks,
 * and each task's filters and actions are created, removed, changed or reordered. Mailboxes are
 * built by per-protocol creator objects registered through RegisterMailboxType, so registration
 * must happen before AddMailbox or CreateMailbox. Each changing method checks its arguments,
 * applies the change to the mailbox or task, then raises the matching event with this service as
 * sender. Tasks, filters and actions added here are given the service's ISite, and status and
 * state changes from each created mailbox are re-raised as this service's own events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rensalio.Common;
using Rensalio.PopMonger.Events;
using Rensalio.PopMonger.Tasks.Enum;

namespace Rensalio.PopMonger.Mailboxes
{
    public class MailboxService : IMailboxService
    {
        /// <summary>
        /// Creators are keyed by protocol name using the default, case-sensitive string comparison;
        /// CreateMailbox falls back to the "Pop3" entry.
        /// </summary>
        private Dictionary<string, IMailboxCreator> _creators = new Dictionary<string, IMailboxCreator>();
        private MailboxCollection _mailboxes = new MailboxCollection();
        /// <summary>
        /// Site handed to every mailbox this service creates and to the tasks, filters and actions
        /// it adds.
        /// </summary>
        private ISite _site;

        public MailboxService(ISite site)
        {
            _site = site;
        }

        public void Clear()
        {
            _mailboxes.Clear();
        }

        public Mailbox CreateMailbox(MailboxInfo info)
        {
            Mailbox mb;
            // If info.Protocol has no creator, the protocol is overwritten with "Pop3" on the
            // caller's MailboxInfo and that creator is used. For example, "Imap" with only Pop3
            // registered yields a Pop3 mailbox, and info.Protocol reads "Pop3" afterwards. Without
            // a Pop3 creator the dictionary lookup throws KeyNotFoundException, and a null
            // protocol makes ContainsKey throw.
            if (_creators.ContainsKey(info.Protocol))
            {
                mb = _creators[info.Protocol].Create(_site, info);
                // Subscribing here is what lets the service forward each mailbox's status and
                // state events. The mailbox is not added to the collection until AddMailbox.
                mb.MailBoxStatusChanged += MailBoxStatusChanged;
                mb.MailBoxStateChanged += MailBoxStateChanged;
                return mb;
            }            
            info.Protocol = "Pop3";
            mb = _creators[info.Protocol].Create(_site, info);
            mb.MailBoxStatusChanged += MailBoxStatusChanged;
            mb.MailBoxStateChanged += MailBoxStateChanged;
            return mb;

        }

        private void MailBoxStateChanged(object sender, MailboxEventArgs e)
        {
            // Re-raises with this service as sender and a fresh MailboxEventArgs carrying the same
            // mailbox.
            EventHandler<MailboxEventArgs> evh = MailboxStateChanged;
            if (evh != null) evh(this, new MailboxEventArgs(e.Mailbox));
        }

        private void MailBoxStatusChanged(object obj, MailboxEventArgs e)
        {
            EventHandler<MailboxEventArgs> evh = MailboxStatusChanged;
            if (evh != null) evh(this, new MailboxEventArgs(e.Mailbox));
        }

        public Mailbox AddMailbox(MailboxInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // The mailbox is added before MailboxCreated fires, so handlers already see it in
            // Mailboxes.
            Mailbox mbox = CreateMailbox(info);
            _mailboxes.Add(mbox);
            OnMailboxCreated(mbox);
            return mbox;
        }

        public bool IsRunningMailBox(CheckMailTask task)
        {
            if (task == null)
            {
                return false;
            }
            if (task.Mailbox == null)
            {
                return false;
            }
            // Any state other than Stopped counts as running; the task's mailbox need not be in
            // this service's collection.
            return task.Mailbox.State != TaskState.Stopped ? true : false;
        }

        public bool IsRunningMailBox(MailboxInfo info)
        {
            if (info == null)
            {
                return false;
            }
            // Uses the first mailbox whose MailboxInfo equals info, and returns false when none
            // matches.
            foreach (Mailbox item in _mailboxes)
            {
                if (item.MailboxInfo.Equals(info))
                {
                    return item.State != TaskState.Stopped ? true : false;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes nothing itself: finds the mailbox for info, raises MailboxChanged and returns
        /// it, or returns null without an event when no mailbox matches.
        /// </summary>
        public Mailbox ChangeMailBox(MailboxInfo info)
        {
            foreach (Mailbox item in _mailboxes)
            {
                if (item.MailboxInfo.Equals(info))
                {
                    OnMailboxChanged(item);
                    return item;
                }
            }
            return null;
        }

        public Mailbox DeleteMailbox(Mailbox mbox)
        {
            if (mbox == null)
            {
                throw new ArgumentNullException("mbox");
            }
            // MailboxDeleted fires whether or not the mailbox was in the collection, and the same
            // object is returned.
            _mailboxes.Remove(mbox);
            OnMailboxDeleted(mbox);
            return mbox;
        }

        public void AddTask(CheckMailTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            // The task's mailbox must already be in this collection, otherwise
            // NullReferenceException is thrown with the message "Mailbox". The same rule holds for
            // DeleteTask, ChangeTask and the Move methods.
            if (!_mailboxes.Contains(task.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            // The site is set on the task and on every action and filter it already holds, before
            // the task is handed to its mailbox and before TaskCreated fires.
            task.Site = _site;
            for (int i = 0; i < task.Actions.Count; i++)
            {
                task.Actions[i].Site = _site;
            }
            for (int i = 0; i < task.Filters.Count; i++)
            {
                task.Filters[i].Site = _site;
            }
            task.Mailbox.AddTask(task);
            OnTaskCreated(task);
        }

        public void DeleteTask(CheckMailTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            if (!_mailboxes.Contains(task.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            task.Mailbox.DeleteTask(task);
            OnTaskDeleted(task);
        }

        public void ChangeTask(CheckMailTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            if (!_mailboxes.Contains(task.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            // Only raises TaskChanged; the task itself is not modified.
            OnTaskChanged(task);
        }

        public void AddFilter(IFilter filter, CheckMailTask taskParent)
        {
            if (filter == null || taskParent == null)
            {
                throw new ArgumentNullException("filter");
            }
            // Filter and action edits do not check the parent task's mailbox against the
            // collection. Each one, including the Change methods, sets the task's TaskType to
            // Custom.
            filter.Site = _site;
            taskParent.Filters.Add(filter);
            taskParent.TaskType = TaskWizardType.Custom;
            OnFilterCreated(filter, taskParent);
        }

        public void DeleteFilter(IFilter filter, CheckMailTask taskParent)
        {
            if (filter == null || taskParent == null)
            {
                throw new ArgumentNullException("filter");
            }
            taskParent.TaskType = TaskWizardType.Custom;
            taskParent.Filters.Remove(filter);
            OnFilterDeleted(filter, taskParent);
        }

        public void ChangeFilter(IFilter filter, CheckMailTask taskParent)
        {
            if (filter == null || taskParent == null)
            {
                throw new ArgumentNullException("filter");
            }
            // Marks the task Custom and raises FilterChanged; the filter itself is not touched.
            taskParent.TaskType = TaskWizardType.Custom;
            OnFilterChanged(filter, taskParent);
        }

        public void AddAction(IAction action, CheckMailTask taskParent)
        {
            if (action == null || taskParent == null)
            {
                throw new ArgumentNullException("filter");
            }
            // Same steps as AddFilter: the action gets the service's site and joins the task's
            // Actions list, and the task becomes Custom before ActionCreated fires.
            action.Site = _site;
            taskParent.Actions.Add(action);
            taskParent.TaskType = TaskWizardType.Custom;
            OnActionCreated(action, taskParent);
        }

        public void DeleteAction(IAction action, CheckMailTask taskParent)
        {
            if (action == null || taskParent == null)
            {
                throw new ArgumentNullException("action");
            }
            taskParent.TaskType = TaskWizardType.Custom;
            taskParent.Actions.Remove(action);
            OnActionDeleted(action, taskParent);
        }

        public void ChangeAction(IAction action, CheckMailTask taskParent)
        {
            if (action == null || taskParent == null)
            {
                throw new ArgumentNullException("action");
            }
            taskParent.TaskType = TaskWizardType.Custom;
            OnActionChanged(action, taskParent);
        }

        public void MoveTaskTo(CheckMailTask tasktoMove, CheckMailTask taskMoved)
        {
            if (tasktoMove == null || taskMoved == null)
            {
                throw new ArgumentNullException("arguments");
            }
            // The reorder is delegated to the mailbox of tasktoMove. TaskMove is then raised
            // through the public OnTaskMove, which repeats the null check.
            if (!_mailboxes.Contains(tasktoMove.Mailbox) || !_mailboxes.Contains(taskMoved.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            tasktoMove.Mailbox.MoveTaskTo(tasktoMove, taskMoved);
            OnTaskMove(tasktoMove, taskMoved);
        }

        public void MoveFilterTo(IFilter filterToMove, IFilter filterMoved, CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
        {
            if (filterToMove == null || filterMoved == null)
            {
                throw new ArgumentNullException("arguments");
            }
            // Only the two filters are null-checked; a null task fails on its Mailbox property
            // with NullReferenceException. The move is carried out by the mailbox of
            // taskFilterToMove, with both tasks passed along, so the target task may belong to
            // another mailbox.
            if (!_mailboxes.Contains(taskFilterToMove.Mailbox) || !_mailboxes.Contains(taskFilterMoved.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            taskFilterToMove.Mailbox.FilterToMove(filterToMove, filterMoved, taskFilterToMove, taskFilterMoved);
            OnFilterMove(filterToMove, filterMoved, taskFilterToMove, taskFilterMoved);
        }

        public void MoveActionTo(IAction actionToMove, IAction actionMoved, CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
        {
            if (actionToMove == null || actionMoved == null)
            {
                throw new ArgumentNullException("arguments");
            }
            // Same order and checks as MoveFilterTo, with the work done by ActionToMove on the
            // first task's mailbox.
            if (!_mailboxes.Contains(taskFilterToMove.Mailbox) || !_mailboxes.Contains(taskFilterMoved.Mailbox))
            {
                throw new NullReferenceException("Mailbox");
            }
            taskFilterToMove.Mailbox.ActionToMove(actionToMove, actionMoved, taskFilterToMove, taskFilterMoved);
            OnActionMove(actionToMove, actionMoved, taskFilterToMove, taskFilterMoved);
        }

        /// <summary>
        /// Every event below is raised with this service as sender, never with the mailbox, task,
        /// filter or action that changed; the changed object travels in the event arguments.
        /// </summary>
        public event EventHandler<MailboxEventArgs> MailboxCreated;
        public event EventHandler<MailboxEventArgs> MailboxDeleted;
        public event EventHandler<MailboxEventArgs> MailboxChanged;
        public event EventHandler<MailboxEventArgs> MailboxStatusChanged;
        public event EventHandler<MailboxEventArgs> MailboxStateChanged;
        public event EventHandler<TaskEventArgs> TaskCreated;
        public event EventHandler<TaskEventArgs> TaskDeleted;
        public event EventHandler<TaskEventArgs> TaskChanged;
        public event EventHandler<FilterEventArgs> FilterCreated;
        public event EventHandler<FilterEventArgs> FilterDeleted;
        public event EventHandler<FilterEventArgs> FilterChanged;
        public event EventHandler<ActionEventArgs> ActionCreated;
        public event EventHandler<ActionEventArgs> ActionDeleted;
        public event EventHandler<ActionEventArgs> ActionChanged;
        public event EventHandler<ObjectMovedEventArgs> TaskMove;
        public event EventHandler<FilterMovedEventArgs> FilterMove;
        public event EventHandler<ActionMovedEventArgs> ActionMove;

        /// <summary>
        /// Being public, it can also be called directly. It throws when either task is null and
        /// otherwise only raises the event.
        /// </summary>
        public void OnTaskMove(CheckMailTask tasktoMove, CheckMailTask taskMoved)
        {
            if (tasktoMove == null || taskMoved == null)
            {
                throw new ArgumentNullException("tasktoMove");
            }
            EventHandler<ObjectMovedEventArgs> evh = TaskMove;
            if (evh != null) evh(this, new ObjectMovedEventArgs(tasktoMove, taskMoved));
        }

        public void OnFilterMove(IFilter filtertoMove, IFilter filterMoved, CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
        {
            if (filtertoMove == null || filterMoved == null)
            {
                throw new ArgumentNullException("filtertoMove");
            }
            EventHandler<FilterMovedEventArgs> evh = FilterMove;
            // The task arguments are passed on as given and may be null, since only the filters
            // are checked.
            if (evh != null) evh(this, new FilterMovedEventArgs(filtertoMove, filterMoved, taskFilterToMove, taskFilterMoved));
        }

        public void OnActionMove(IAction actiontoMove, IAction actionMoved, CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
        {
            if (actiontoMove == null || actionMoved == null)
            {
                throw new ArgumentNullException("actiontoMove");
            }
            EventHandler<ActionMovedEventArgs> evh = ActionMove;
            if (evh != null) evh(this, new ActionMovedEventArgs(actiontoMove, actionMoved, taskFilterToMove, taskFilterMoved));
        }

        public void RegisterMailboxType(string protocol,
            IMailboxCreator creator)
        {
            // Assigning through the indexer replaces any creator already registered for the
            // protocol instead of throwing on a duplicate; a null protocol throws.
            _creators[protocol] = creator;
        }

        public ReadOnlyCollection<Mailbox> Mailboxes
        {
            get
            {
                // Returns a new read-only wrapper on each call. It does not copy, so mailboxes
                // added or removed later show through an instance already handed out.
                return new ReadOnlyCollection<Mailbox>(_mailboxes);
            }
        }

        public void ChangeMailBoxesID() {
            for (int i = 0; i < _mailboxes.Count; i++) {
                // Gives every mailbox a fresh Guid in place, and no event is raised.
                _mailboxes[i].MailboxInfo.MailboxId = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Each raise helper copies the event delegate to a local before the null check, so a
        /// handler removed in between cannot cause a call on null.
        /// </summary>
        private void OnMailboxCreated(
            Mailbox mailbox)
        {
            EventHandler<MailboxEventArgs> evh = MailboxCreated;
            if (evh != null) evh(this, new MailboxEventArgs(mailbox));
        }

        private void OnMailboxDeleted(
            Mailbox mailbox)
        {
            EventHandler<MailboxEventArgs> evh = MailboxDeleted;
            if (evh != null) evh(this, new MailboxEventArgs(mailbox));
        }

        private void OnMailboxChanged(
            Mailbox mailbox)
        {
            EventHandler<MailboxEventArgs> evh = MailboxChanged;
            if (evh != null) evh(this, new MailboxEventArgs(mailbox));
        }

        private void OnTaskCreated(CheckMailTask task)
        {
            EventHandler<TaskEventArgs> evh = TaskCreated;
            if (evh != null) evh(this, new TaskEventArgs(task));
        }

        private void OnTaskDeleted(CheckMailTask task)
        {
            EventHandler<TaskEventArgs> evh = TaskDeleted;
            if (evh != null) evh(this, new TaskEventArgs(task));
        }

        private void OnTaskChanged(CheckMailTask task)
        {
            EventHandler<TaskEventArgs> evh = TaskChanged;
            if (evh != null) evh(this, new TaskEventArgs(task));
        }

        private void OnFilterCreated(IFilter filter, CheckMailTask taskParent)
        {
            EventHandler<FilterEventArgs> evh = FilterCreated;
            if (evh != null) evh(this, new FilterEventArgs(filter, taskParent));
        }

        private void OnFilterDeleted(IFilter filter, CheckMailTask taskParent)
        {
            EventHandler<FilterEventArgs> evh = FilterDeleted;
            if (evh != null) evh(this, new FilterEventArgs(filter, taskParent));
        }

        private void OnFilterChanged(IFilter filter, CheckMailTask taskParent)
        {
            EventHandler<FilterEventArgs> evh = FilterChanged;
            if (evh != null) evh(this, new FilterEventArgs(filter, taskParent));
        }

        private void OnActionCreated(IAction action, CheckMailTask taskParent)
        {
            EventHandler<ActionEventArgs> evh = ActionCreated;
            if (evh != null) evh(this, new ActionEventArgs(action, taskParent));
        }

        private void OnActionDeleted(IAction action, CheckMailTask taskParent)
        {
            EventHandler<ActionEventArgs> evh = ActionDeleted;
            if (evh != null) evh(this, new ActionEventArgs(action, taskParent));
        }

        private void OnActionChanged(IAction action, CheckMailTask taskParent)
        {
            EventHandler<ActionEventArgs> evh = ActionChanged;
            if (evh != null) evh(this, new ActionEventArgs(action, taskParent));
        }
    }
}
