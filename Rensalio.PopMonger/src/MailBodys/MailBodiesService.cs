/*
 * Keeps an in-memory list of mail bodies and raises an event after each add, change or delete, so
 * listeners can follow changes to the list. Clear empties the list without raising any event.
 * ChangeMailBody does not modify stored items; it raises Changed for every stored body whose
 * BodyID equals the argument's, passing the stored instance. DeleteMailBody raises Deleted whether
 * or not the body was in the list. MailBodies wraps the live list read-only, so later changes show
 * through an instance already returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rensalio.Common;
using Rensalio.PopMonger.MailBodys.HelperClass;

namespace Rensalio.PopMonger.MailBodys
{
    public class MailBodiesService : IMailBodiesService
    {
        #region constructors

        private ISite _site;
        private MailBodiesCollection _mailBodies = new MailBodiesCollection();

        public MailBodiesService(ISite site)
        {
            _site = site;
        }

        #endregion

        public event EventHandler<MailBodyEventArgs> MailBodyCreated;
        public event EventHandler<MailBodyEventArgs> MailBodyDeleted;
        public event EventHandler<MailBodyEventArgs> MailBodyChanged;

        #region public methods

        public void Clear()
        {
            _mailBodies.Clear();
        }

        public void AddMailBody(MailBody mailBody)
        {
            if (mailBody == null)
                throw new ArgumentNullException("mailBody");
            // The event fires only after the body is in the list, so handlers already see it
            // there.
            _mailBodies.Add(mailBody);
            OnMailBodyCreated(mailBody);
        }

        public void ChangeMailBody(MailBody mailBody)
        {
            foreach (MailBody body in _mailBodies)
            {
                // Equality is by BodyID, not by reference, so an edited copy of a stored body
                // still matches it.
                if (body.BodyID.Equals(mailBody.BodyID))
                {
                    OnMailBodyChanged(body);
                }
                
            }
        }

        public void DeleteMailBody(MailBody mailBody)
        {
            if (mailBody == null)
                throw new ArgumentNullException("mailBody");

            _mailBodies.Remove(mailBody);

            OnMailBodyDeleted(mailBody);
        }

        #endregion

        #region public properties

        public ReadOnlyCollection<MailBody> MailBodies
        {
            get { return new ReadOnlyCollection<MailBody>(_mailBodies); }
        }

        #endregion

        #region private methods

        private void OnMailBodyCreated(MailBody mailBody)
        {
            // Each raiser invokes its handlers only when at least one is subscribed.
            if (MailBodyCreated != null)
                MailBodyCreated(this, new MailBodyEventArgs(mailBody));
        }

        private void OnMailBodyDeleted(MailBody mailBody)
        {
            if (MailBodyDeleted != null)
                MailBodyDeleted(this, new MailBodyEventArgs(mailBody));
        }

        private void OnMailBodyChanged(MailBody mailBody)
        {
            if (MailBodyChanged != null)
                MailBodyChanged(this, new MailBodyEventArgs(mailBody));
        }

        #endregion
    }
}
