/*
 * Parses and writes the Content-Transfer-Encoding header. FillFromRowData keeps the raw text and
 * maps it to a TransferEncoding value, and Create uses it to build new instances. ContentStream
 * turns that value back into a lowercase token through ContentTransferEncodingToString, so the
 * output is normalised rather than a copy of the input.
 */
namespace Rensalio.Mail.Mime.Headers
{
	using System;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Represents <b>Content-Transfer-Encoding</b> header field.
	/// </summary>
	public class ContentTransferEncodingHeader : MailHeader, IMailHeaderCreator
	{
        #region Fields
        /// <summary>
        /// Lowercase field name that prefixes the written line.
        /// </summary>
        private readonly string _name = "content-transfer-encoding";
        private string _value = String.Empty;
		/// <summary>
		/// Stays Unknown until a value is parsed or assigned, and Unknown makes ContentStream write
		/// nothing.
		/// </summary>
		private TransferEncoding _encoding = TransferEncoding.Unknown;		
		private Encoding _enc = Encoding.ASCII;
        #endregion Fields
        #region Propirties
		public override Encoding HeaderEncoding
		{
			get
			{
				return _enc;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_enc = value;
			}
		}

        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                 
            }
        }

        public override string Value
        {
            get
            {
                return _value;
            }
            // Input is ignored; only FillFromRowData changes _value.
            set
            {

            }
        }

   	    /// <summary>
		/// Gets or sets MIME content transfer endoding method used for transfering mime body.
		/// </summary>
		public TransferEncoding TransferEncod
		{
			get 
			{ 
				return _encoding; 
			}
			set 
			{ 
				_encoding = value; 
			}
		}

        #endregion Properties

        #region Methods
        public override void FillFromRowData(ByteString bstr)
		{
			if (bstr == null)
			{
				throw new ArgumentNullException();
			}
            _value = (string)bstr;
			// Matching is case-insensitive by substring, tested in the order below, and the first
			// hit wins. For example " Base64 " lowercases to " base64 ", contains none of the
			// earlier tokens, and gives Base64. Text that matches none of the five tokens gives
			// Unknown.
			string lowerCaseValue = _value.ToLower();

			if (lowerCaseValue.IndexOf("quoted-printable") > -1)
			{
				_encoding = TransferEncoding.QuotedPrintable;
			}
			else if (lowerCaseValue.IndexOf("7bit") > -1)
			{
				_encoding = TransferEncoding.SevenBit;
			}
			else if (lowerCaseValue.IndexOf("8bit") > -1)
			{
				_encoding = TransferEncoding.EightBit;
			}
			else if (lowerCaseValue.IndexOf("binary") > -1)
			{
				_encoding = TransferEncoding.Binary;
			}
			else if (lowerCaseValue.IndexOf("base64") > -1)
			{
				_encoding = TransferEncoding.Base64;
			}
			else
			{
				_encoding = TransferEncoding.Unknown;
			}
		}
        public MailHeader Create(ByteString data) 
        {
            ContentTransferEncodingHeader cth = new ContentTransferEncodingHeader();
            cth.FillFromRowData(data);
            return cth;
        }

        public override void ContentStream(Stream str)
		{
			if (str == null)
			{
				throw new ArgumentNullException();
			}

			// An Unknown encoding leaves the header out entirely rather than writing an empty or
			// guessed value.
			if (_encoding == TransferEncoding.Unknown)
			{
				return;
			}

			string encoding = ContentTransferEncodingToString(_encoding);
			// Base64, for example, produces the line "content-transfer-encoding: base64" followed
			// by CRLF.
			ByteString line = new ByteString(this._name + ": " + encoding + "\r\n", _enc);
			str.Write((byte[])line, 0, line.Length);
		}

		private string ContentTransferEncodingToString(TransferEncoding transEncod)
		{
			switch(transEncod)
			{
                case TransferEncoding.QuotedPrintable:
					return "quoted-printable";
				case TransferEncoding.SevenBit:
					return "7bit";
				case TransferEncoding.EightBit:
					return "8bit";
				case TransferEncoding.Binary:
					return "binary";
				case TransferEncoding.Base64:
					return "base64";				
				// Any value without its own case, Unknown included, maps to "7bit".
				default:
					return "7bit";				
			}
		}

        /// <summary>
        /// Copies all three fields, so the clone writes the same line as the source.
        /// </summary>
        public override object Clone()
        {
            ContentTransferEncodingHeader cteh = new ContentTransferEncodingHeader();
            cteh._enc = this._enc;
			cteh._encoding = this._encoding;
			cteh._value = this._value;
            return cteh;
        }
        #endregion Methods
	}
}
