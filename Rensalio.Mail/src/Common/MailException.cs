/*
 * Defines the library's error type, which may carry a second text, such as a server reply line
 * with CR and LF removed, appended to the base message whenever Message is read.
 */
using System;

namespace Rensalio.Mail.Common
{
	[Serializable]
	public sealed class MailException : ApplicationException
	{
		#region Fileds

		private string _msg;

		#endregion
		#region Constructors

		public MailException()
		{}

		public MailException( string msg )
			:base(msg)
		{}

		public MailException( string msg, Exception innerException ) :base( msg, innerException )
		{}

		public MailException( string msgbase, string msg )
			:this( msgbase )
		{
			_msg = msg;
		}

		public MailException( string msgbase, ByteString bstr )
			: this( msgbase )
		{
			string temp = (string)bstr;
			temp = temp.Replace( "\r", "" );
			temp = temp.Replace( "\n", "" );
			_msg = temp;
		}

		#endregion

		#region Overrides

		public override string Message
		{
			get 
			{
				if( _msg == null )
					return base.Message;
				// No separator is inserted between the two texts.
				return base.Message + _msg;
			}
		}

		#endregion
	}
}
