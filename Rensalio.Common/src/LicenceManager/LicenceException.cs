/*
 * Defines a serializable exception for licence errors whose message can carry an extra detail
 * string appended after the base message.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Rensalio.Common.LicenceManager
{
	/// <summary>
	/// Summary description for LicenceExceptions.
	/// </summary>
    [Serializable]
    public class LicenceException : ApplicationException
    {
		private string _msg;
		public LicenceException(){}
        public LicenceException(string msg) : base(msg){}

        public LicenceException(string msg, Exception innerException) : 
            base (msg, innerException) {}
        
		public LicenceException(SerializationInfo info, StreamingContext context) : 
			base (info, context) 
		{}

		/// <summary>
		/// The first argument becomes the base message and the second is kept in _msg for the
		/// Message override.
		/// </summary>
		public LicenceException(string msgbase, string msg) : this(msgbase)
		{ this._msg = msg; }

		public override string Message 
		{
			get
			{
				if(this._msg == null)
					return base.Message;

				// Example: msgbase "Bad key: " and msg "X" give "Bad key: X" plus a newline;
				// without _msg the base text is returned unchanged.
				return base.Message + this._msg + Environment.NewLine;
			}
		}
    }
}
