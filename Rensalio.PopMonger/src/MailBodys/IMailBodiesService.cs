/*
 * Contract for a read-only list of MailBody items with add, delete and change methods, alongside
 * created, deleted and changed events carrying MailBodyEventArgs.
 */
using System;
using System.Collections.ObjectModel;
using Rensalio.PopMonger.MailBodys.HelperClass;

namespace Rensalio.PopMonger.MailBodys
{
    /// <summary>
    /// Manage action connected with mail bodies
    /// </summary>
    public interface IMailBodiesService
    {
        void AddMailBody(MailBody body);
        void DeleteMailBody(MailBody body);
        void ChangeMailBody(MailBody body);
        /// <summary>
        /// Being a ReadOnlyCollection, the list cannot be edited through this property.
        /// </summary>
        ReadOnlyCollection<MailBody> MailBodies{ get;}

        event EventHandler<MailBodyEventArgs> MailBodyCreated;
        event EventHandler<MailBodyEventArgs> MailBodyDeleted;
        event EventHandler<MailBodyEventArgs> MailBodyChanged;
    }
}
