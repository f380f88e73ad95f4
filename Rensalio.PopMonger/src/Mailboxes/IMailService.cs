/*
 * Two contracts: IMailboxCreator builds a Mailbox for a site from a MailboxInfo, and
 * IMailboxService keeps the read-only mailbox list and edits mailboxes, CheckMailTask items and
 * the filters and actions attached to a task. Creators are registered against a protocol string.
 * Events mirror these edits and moves, plus status and state changes of mailboxes.
 */
using System;
using Rensalio.Common;
using System.Collections.ObjectModel;
using Rensalio.PopMonger.Events;

namespace Rensalio.PopMonger.Mailboxes
{
    /// <summary>
    /// Use full to create required mailbox
    /// </summary>
    public interface IMailboxCreator
    {
        Mailbox Create(ISite site, MailboxInfo info);
    }

    /// <summary>
    /// Provide functionality to manage mailboxes and its task
    /// </summary>
    public interface IMailboxService
    {
        Mailbox CreateMailbox(MailboxInfo info);
        Mailbox AddMailbox(MailboxInfo info);
        Mailbox DeleteMailbox(Mailbox mbox);
        Mailbox ChangeMailBox(MailboxInfo mbox);
        
        void AddTask(CheckMailTask task);
        void DeleteTask(CheckMailTask task);
        void ChangeTask(CheckMailTask task);

        /// <summary>
        /// Filter and action methods take the CheckMailTask that holds the item.
        /// </summary>
        void AddFilter(IFilter filter, CheckMailTask taskParent);
        void DeleteFilter(IFilter filter, CheckMailTask taskParent);
        void ChangeFilter(IFilter filter, CheckMailTask taskParent);

        void AddAction(IAction action, CheckMailTask taskParent);
        void DeleteAction(IAction action, CheckMailTask taskParent);
        void ChangeAction(IAction action, CheckMailTask taskParent);

        void MoveTaskTo(CheckMailTask taskMoveTo, CheckMailTask taskMoved);
        /// <summary>
        /// Moves take the target item and the moved item, and for filters and actions also a task
        /// for each, so the signature lets the two tasks differ.
        /// </summary>
        void MoveFilterTo(IFilter filterMoveTo, IFilter filterMoved, CheckMailTask taskMoveTo, CheckMailTask taskMoved);
        void MoveActionTo(IAction actionMoveTo, IAction actionMoved, CheckMailTask taskMoveTo, CheckMailTask taskMoved);

        ReadOnlyCollection<Mailbox> Mailboxes { get; }

        /// <summary>
        /// The protocol string is the key a creator is registered under; its Create receives an
        /// ISite and the MailboxInfo.
        /// </summary>
        void RegisterMailboxType(string protocol, IMailboxCreator creator);
        void ChangeMailBoxesID();

        /// <summary>
        /// Running state can be asked for by task or by mailbox info.
        /// </summary>
        bool IsRunningMailBox(CheckMailTask task);
        bool IsRunningMailBox(MailboxInfo info);

        event EventHandler<MailboxEventArgs> MailboxCreated;
        event EventHandler<MailboxEventArgs> MailboxDeleted;
        event EventHandler<MailboxEventArgs> MailboxChanged;
        event EventHandler<MailboxEventArgs> MailboxStatusChanged;
        event EventHandler<MailboxEventArgs> MailboxStateChanged;

        event EventHandler<TaskEventArgs> TaskCreated;
        event EventHandler<TaskEventArgs> TaskDeleted;
        event EventHandler<TaskEventArgs> TaskChanged;

        event EventHandler<FilterEventArgs> FilterCreated;
        event EventHandler<FilterEventArgs> FilterDeleted;
        event EventHandler<FilterEventArgs> FilterChanged;

        event EventHandler<ActionEventArgs> ActionCreated;
        event EventHandler<ActionEventArgs> ActionDeleted;
        event EventHandler<ActionEventArgs> ActionChanged;

        /// <summary>
        /// Task moves use the general ObjectMovedEventArgs, while filter and action moves have
        /// their own argument types.
        /// </summary>
        event EventHandler<ObjectMovedEventArgs> TaskMove;
        event EventHandler<FilterMovedEventArgs> FilterMove;
        event EventHandler<ActionMovedEventArgs> ActionMove;
    }
}
