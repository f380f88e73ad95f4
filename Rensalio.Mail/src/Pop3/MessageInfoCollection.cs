using Rensalio.Mail;
using Rensalio.Mail.Mime;
using System.Collections.Generic;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
	/// POP3 message collection.
	/// </summary>
	public class MessageInfoCollection : Dictionary<int,MessageInfo>
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageInfoCollection() : base()
		{
		}

		#endregion
	}
}
