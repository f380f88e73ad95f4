using System;
using System.Text;
using System.IO;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// Represents the content-location header.
	/// </summary>
	public class ContentLocationHeader : MailHeader, IMailHeaderCreator
	{
		private readonly string _name = "content-location";
		private string _value = String.Empty;
		private Encoding _enc = Encoding.ASCII;
		private Uri _urivalue;

		/// <summary>
		/// Gets or sets header encoding.
		/// </summary>
		public override Encoding HeaderEncoding
		{
			get { return _enc; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_enc = value;
			}
		}

		/// <summary>
		/// Gets header name.
		/// </summary>
		public override String Name
		{
			get { return _name; }
			set { }
		}

		/// <summary>
		/// Gets or sets header value.
		/// </summary>
		public override String Value
		{
			get { return _value; }
			set { }
		}

		public Uri UriValue
		{
			get { return _urivalue; }
		}

		/// <summary>
		/// Fill current instance from ASCII row data.
		/// </summary>
		/// <param name="bstr"></param>
		public override void FillFromRowData(ByteString bstr)
		{
			if (bstr == null)
			{
				throw new ArgumentNullException();
			}
			_value = bstr;
			_urivalue = MimeUtils.ParseUri(bstr);
		}

		/// <summary>
		/// Create header instance.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public MailHeader Create(ByteString data)
		{
			ContentLocationHeader result = new ContentLocationHeader();
			result.FillFromRowData(data);
			return result;
		}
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
			if (_urivalue == null)
			{
				return;
			}
			ByteString bstr = new ByteString(_name + ": " + _urivalue.AbsolutePath + "\r\n", _enc);
			str.Write(bstr, 0, bstr.Length);
		}

		/// <summary>
		/// Clone header instance.
		/// </summary>
		/// <returns>This method returns clonned instance.</returns>
		public override Object Clone()
		{
			ContentLocationHeader result = new ContentLocationHeader();
			result._enc = _enc;
			result._urivalue = _urivalue;
			result._value = _value;
			return result;
		}
	}
}
