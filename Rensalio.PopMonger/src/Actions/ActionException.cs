using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Rensalio.PopMonger.Actions
{
	[Serializable]
	internal class ActionException : ApplicationException
	{
		private IAction _action;
		#region Constructors

		///<summary>
		///Initializes a new instance of the <see cref='ApplicationException'/> class.
		///</summary>
		public ActionException()
		{
		}
	
		///<summary>
		///Initializes a new instance of the <see cref='ApplicationException'/> class with a specified error message.
		///</summary>
		public ActionException(string message) : base (message)
		{
		}

		///<summary>
		///Initializes a new instance of the <see cref='ApplicationException'/> class with a specified error message
		///	and a reference to the inner exception that is the cause of this exception.
		///</summary>
		public ActionException(string message, Exception ex) : base (message, ex)
		{
		}

		///<summary>
		///Initializes a new instance of the <see cref='ApplicationException'/>
		///	class with serialized data.
		///</summary>
		protected ActionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		public ActionException(IAction action)
		{
			this._action = action;
		}

		#endregion Constructors

		public IAction Action
		{
			get {return _action;}
		}

	}//class ActionException
}
