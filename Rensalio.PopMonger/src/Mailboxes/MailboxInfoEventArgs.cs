using System;
using Rensalio.Common.Log;

namespace Rensalio.PopMonger.Mailboxes
{
    /// <summary>
    /// Event argument when mailbox has changed.
    /// </summary>
    [Serializable]
    public class MailboxInfoEventArgs : EventArgs
    {
        private MailboxInfo _info;

        /// <summary>
        /// Initializes a new instance of the class with the specified parameters.
        /// <param name="info">Mailbox info instance.</param>
        /// </summary>
        public MailboxInfoEventArgs(MailboxInfo info)
        {
            this._info = info;
        }
        /// <summary>
        /// Gets mailbox info instance.
        /// </summary>
        public MailboxInfo MailboxInfo
        {
            get { return this._info; }
        }
    }

}
