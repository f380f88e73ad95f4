/*
 * Event data holding two objects for a move, fixed at construction and read-only.
 */
using System;

namespace Rensalio.PopMonger.Events
{
	public class ObjectMovedEventArgs : EventArgs
	{
		private object _objToMove;
		private object _objMoved;
		public ObjectMovedEventArgs()
		{}

		public ObjectMovedEventArgs(object objToMove, object objMoved)
		{
			// Either null throws; only the parameterless constructor leaves them null.
			if (objToMove == null || objMoved == null)
			{
				throw new ArgumentNullException();
			}

			_objToMove = objToMove;
			_objMoved = objMoved;
		}

		public object ObjectToMove
		{
			get{return _objToMove;}
		}

		public object ObjectMoved
		{
			get{return _objMoved;}
		}
	}
}
