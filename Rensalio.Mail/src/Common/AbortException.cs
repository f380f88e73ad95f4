using System;
using System.Runtime.Serialization;

namespace Rensalio.Mail.Common
{
	/// <summary>
	/// Aborted exception classes
	/// </summary>
	[Serializable]
	public sealed class AbortException : ApplicationException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public AbortException()
		{ }

		/// <summary>
		/// Constructor with message
		/// </summary>
		/// <param name="msg"></param>
		public AbortException(String msg)
			: base(msg)
		{ }

		/// <summary>
		///  Constructor with message and inner exception
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="innerException"></param>
		public AbortException(String msg, Exception innerException)
			: base(msg, innerException)
		{ }

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AbortException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
