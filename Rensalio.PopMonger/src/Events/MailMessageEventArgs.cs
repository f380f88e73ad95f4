#region using

using System;
using Rensalio.Mail.Mime;

#endregion

namespace Rensalio.PopMonger.Events
{
	#region MailMessageEventArgs

	[Serializable]
	public class MailMessageEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MailMessageEventArgs()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public MailMessageEventArgs(MailMessage message)
		{
			if (message == null)
			{
				throw new ArgumentNullException();
			}
			_message = message;
		}

		private MailMessage _message;

		/// <summary>
		/// Gets <see cref="T:Rensalio.Mail.Mime.MailMessage"/> event's argument.
		/// </summary>
		public MailMessage MailMessage
		{
			get
			{
				return _message;
			}
		}
	}
	#endregion
}
