/*
 * Declares a disposable type in the mail namespace with no state of its own.
 */
using System;
using Rensalio.PopMonger.Commands;

namespace Rensalio.Mail
{
	public class MailConnectionPool : IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
