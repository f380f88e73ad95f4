using System;
using System.IO;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Mime.Headers;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// Represents the bcc header.
	/// </summary>
	public class BCCHeader : MaiAddressHeader, IMailHeaderCreator
	{
		private readonly String _name = "bcc"; 

		/// <summary>
		/// Gets header name.
		/// </summary>
		public override String Name
		{
			get { return _name; }
			set { }
		}

		#region IMailHeaderCreator

		/// <summary>
		/// Create MailHeader instance.
		/// </summary>
		/// <param name="data">Data to fill header.</param>
		/// <returns>Returns created <see cref="MailHeader"/> instance.</returns>
		public MailHeader Create(ByteString data)
		{
			BCCHeader result = new BCCHeader();
			result.FillFromRowData(data);
			return result;
		}

		#endregion

		/// <summary>
		/// Write header as content stream.
		/// </summary>
		/// <param name="str"></param>
		public override void ContentStream(Stream str)
		{
			if (str == null)
			{
				throw new ArgumentNullException();
			}
			String multipleMailboxes = MimeUtils.GenerateMultipleMailboxes(Address, HeaderEncoding);
			ByteString bstr = new ByteString(_name + ": " + MimeUtils.SplitMultipleMailboxes(multipleMailboxes, ',') + "\r\n", HeaderEncoding);
			str.Write(bstr, 0, bstr.Length);
		}

		/// <summary>
		/// Clone header instance.
		/// </summary>
		/// <returns>This method returns clonned instance.</returns>
		public override Object Clone()
		{
			BCCHeader result = new BCCHeader();
			result._enc = _enc;
			result._sourseString = _sourseString;
			result._value = _value.GetRange(0, _value.Count);
			return result;
		}
	}
}
