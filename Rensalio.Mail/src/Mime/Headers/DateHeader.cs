using System;
using System.Globalization;
using System.IO;
using System.Text;
using Rensalio.Mail;
using Rensalio.Mail.Mime;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// Contains Date value.
	/// </summary>
	public class DateHeader : MailHeader, IMailHeaderCreator
	{

		#region Members
		private readonly string _name = "date";
		private string _value = "";
        private Encoding _enc = Encoding.ASCII;
        
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DateHeader()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Gets or sets header encoding.
		/// </summary>
		public override Encoding HeaderEncoding
		{
			get { return _enc; }
			set
			{
				if(value == null)
                {
					throw new ArgumentNullException();
				}
				_enc = value;
			}
		}

		/// <summary>
		/// Gets header Name.
		/// </summary>
		public override String Name
		{
			get { return _name; }
			set
			{}
		}

		/// <summary>
		/// Gets header Value.
		/// </summary>
		public override string Value
		{
			get { return _value; }
			set
			{}
		}

	

		/// <summary>
		/// Construct Date header from raw data.
		/// </summary>
		/// <param name="bstr">Raw bytes.</param>
		public override void FillFromRowData(ByteString bstr)
		{
			if(bstr == null)
            {
				throw new ArgumentNullException();
			}
			_value = (string)bstr;
		}

		public MailHeader Create(ByteString data)
		{
			DateHeader ret = new DateHeader();
			ret.FillFromRowData(data);
			return ret;
		}
        #endregion

		#region override

		/// <summary>
		/// Writes header with the current time to the stream.
		/// </summary>
		/// <param name="str">Target stream.</param>
		public override void ContentStream(Stream str)
		{
			if(str == null)
            {
				throw new ArgumentNullException();
			}
			if(string.IsNullOrEmpty(_value))
            {
				return;
			}

			DateTime time = DateTime.Now;
			string HeaderValue = ((time.ToUniversalTime()).ToString("r", DateTimeFormatInfo.InvariantInfo));
			ByteString buf = new ByteString(_name + ": " + MimeUtils.EncodeHeaderField(HeaderValue, _enc) + "\r\n", _enc);
			str.Write(buf, 0, buf.Length);
		}
            
		public override object Clone()
		{
			DateHeader dh = new DateHeader();
			dh._enc = _enc;
			dh._value = _value;
			return dh;
		}
		#endregion
	}
}
