/*
 * Event data carrying one Mailbox, stored exactly as given, including null, and exposed read-only.
 */
#region using

using System;

#endregion

namespace Rensalio.PopMonger.Mailboxes
{	
	#region MailboxEventArgs

	[Serializable]
	public class MailboxEventArgs : EventArgs
	{
		private Mailbox _mailbox;

		public MailboxEventArgs(Mailbox mailbox)
		{
			_mailbox = mailbox;
		}

		public Mailbox Mailbox
		{
			get { return _mailbox; }
		}
	}
	#endregion
}
