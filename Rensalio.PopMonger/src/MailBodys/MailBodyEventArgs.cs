/*
 * Event data carrying one mail body, typed by full name so it resolves to the MailBodys helper
 * type rather than Rensalio.PopMonger.HelperClass.
 */
using System;

namespace Rensalio.PopMonger.MailBodys
{
	[Serializable]
	public class MailBodyEventArgs : EventArgs
	{
		private Rensalio.PopMonger.MailBodys.HelperClass.MailBody _mailBody;

        public MailBodyEventArgs(Rensalio.PopMonger.MailBodys.HelperClass.MailBody mailBody)
		{
			this._mailBody = mailBody;
		}

		public Rensalio.PopMonger.MailBodys.HelperClass.MailBody MailBody
		{
			get {return _mailBody;}
		}
	}//class MailBodyEventArgs
}
