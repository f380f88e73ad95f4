/*
 * Event data naming a filter and, when given, the check-mail task it belongs to; both are
 * read-only.
 */
using System;

namespace Rensalio.PopMonger
{

	[Serializable]
	public class FilterEventArgs : EventArgs
	{
		private IFilter _filter;
		private CheckMailTask _task;

		public FilterEventArgs()
		{
		}

		/// <summary>
		/// Task stays null in this form; the two-argument form rejects a null task too.
		/// </summary>
		public FilterEventArgs(IFilter filter)
		{
			if (filter == null)
			{
				throw new ArgumentNullException();
			}
			this._filter = filter;
		}

		public FilterEventArgs(IFilter filter, CheckMailTask task)
		{
			if (filter == null || task == null)
			{
				throw new ArgumentNullException();
			}
			this._filter = filter;
			this._task = task;
		}


		public IFilter Filter
		{
			get {return _filter;}
		}

		public CheckMailTask Task
		{
			get {return _task;}
		}
	}//class FilterEventArgs
}
