#region using

using System;
using Rensalio.PopMonger;

#endregion

namespace Rensalio.PopMonger
{
	#region TaskEventArgs

	/// <summary>
	/// Represents <see cref="T:Rensalio.PopMonger.Mailboxes.MailboxService"/> events argument.
	/// </summary>
	[Serializable]
	public class TaskEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskEventArgs()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="task"></param>
		public TaskEventArgs(CheckMailTask task)
		{
			if (task == null)
			{
				throw new ArgumentNullException();
			}
			_task = task;
		}

		private CheckMailTask _task;

		/// <summary>
		/// Contains <see cref="T:Rensalio.PopMonger.CheckMailTask"/> argument.
		/// </summary>
		public CheckMailTask Task
		{
			get
			{
				return _task;
			}
		}
	}
	#endregion
}
