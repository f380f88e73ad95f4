/*
 * Carries the data of a filter move: the filter being moved, the filter it is moved to, and the
 * check-mail task of each, all read-only after construction.
 */
using System;

namespace Rensalio.PopMonger.Events
{

	[Serializable]
	public class FilterMovedEventArgs : EventArgs
	{
		private IFilter _filterMoveTo;
		private IFilter _filterMoved;
		private CheckMailTask _taskFilterMoveTo;
		private CheckMailTask _taskFilterMoved;

		/// <summary>
		/// Leaves all four values null.
		/// </summary>
		public FilterMovedEventArgs()
		{
		}

		/// <summary>
		/// No argument is checked, so any of the four may be null.
		/// </summary>
		public FilterMovedEventArgs(IFilter filterMoveTo, IFilter filterMoved, CheckMailTask taskFilterMoveTo, CheckMailTask taskFilterMoved)
		{
			this._filterMoveTo = filterMoveTo;
			this._filterMoved = filterMoved;
			this._taskFilterMoveTo = taskFilterMoveTo;
			this._taskFilterMoved = taskFilterMoved;
		}

		public IFilter FilterMoveTo
		{
			get {return _filterMoveTo;}
		}

		public IFilter FilterMoved
		{
			get {return _filterMoved;}
		}

		public CheckMailTask TaskMoveTo
		{
			get {return _taskFilterMoveTo;}
		}

		public CheckMailTask TaskMoved
		{
			get {return _taskFilterMoved;}
		}
	}//class FilterMovedEventArgs
}
