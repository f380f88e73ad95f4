using System;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Mail parsing exception.
	/// </summary>
    [Serializable]
    public sealed class ParsingException : ApplicationException
	{
		#region Members
		
		private string _msg = null;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initialize.
		/// </summary>
		public ParsingException()
		{
		}


		/// <summary>
		/// Initialize.
		/// </summary>
		public ParsingException(string msg) : base(msg)
		{
		}

        public ParsingException(string msg, Exception innerException) : base(msg, innerException)
        { }

		/// <summary>
		/// Initialize.
		/// </summary>
		public ParsingException(string msgbase, string msg) : this(msgbase)
		{
			this._msg = msg;
		}


		/// <summary>
		/// Initialize.
		/// </summary>
		public ParsingException(string msgbase, ByteString bstr) : this(msgbase)
		{
			this._msg = (string)bstr;
		}
		
		#endregion

		#region Properties Impelmentation


		/// <summary>
		/// Gets execption message.
		/// </summary>
		public override string Message
		{
			get
			{
				if (this._msg == null) return base.Message;
				else return base.Message + this._msg + Environment.NewLine;
			}
		}

		#endregion
	}
}
