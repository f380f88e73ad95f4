/*
 * Holds a header with any name whose value is kept as plain text, and writes it as one header
 * entry. The constructor sets the name and fills the value from raw bytes. ContentStream encodes
 * the value, breaks it after each semicolon into tab-indented continuation lines, and folds the
 * result before writing it.
 */
using System;
using System.Text;
using Rensalio.Mail.Mime;
using Rensalio.Mail;
using Rensalio.Mail.Mime.Headers;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Represents string value MIME header.
	/// </summary>
    public class StringHeader : MailHeader
	{
		#region Members
		private string _name = string.Empty;
        private string _value = string.Empty;
        private Encoding _enc = Encoding.ASCII;
		#endregion

		public StringHeader(ByteString name, ByteString value)
		{
			// The field is assigned directly, so the printable-ASCII check in the Name setter does
			// not apply to names given here.
			_name = (string)name;
			FillFromRowData(value);
		}

		#region Properties
		/// <summary>
		/// Gets MIME header Name.
		/// </summary>
		public override String Name
		{
			get { return _name; }
			set
			{
				if(value == null)
                {
					throw new ArgumentNullException();
				}
				// Every character must lie between '!' and '~' (0x21 to 0x7E), so spaces and
				// control characters are rejected with a plain Exception; an empty string passes.
				for(int i=0;i<value.Length;i++)
                {
					if(value[i] < '!' || value[i] > '~')
                    {
						throw new Exception();
					}
				}
				_name = value;
			}
		}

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
		/// Gets MIME header Value.
		/// </summary>
		public override string Value
		{
			get { return _value; }
			set
			{
                _value = value;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Construct header value from raw data.
		/// </summary>
		/// <param name="bstr">Raw bytes.</param>
        public override void FillFromRowData(ByteString bstr)
		{
			_value = (string)bstr;
		}

		/// <summary>
		/// Writes whole header entry to the stream.
		/// </summary>
		public override void ContentStream(System.IO.Stream str)
		{
			if(str == null)
            {
				throw new ArgumentNullException();
			}
			// A null or empty value writes nothing, not even the header name.
			if(string.IsNullOrEmpty(_value))
            {
				return;
			}
            StringBuilder builder = new StringBuilder();
            string encodedValue = MimeUtils.EncodeHeaderField(_value, _enc);
            // Line breaks are reduced to bare LF before splitting, so only the CRLF added below
            // ends each segment.
            encodedValue = encodedValue.Replace("\r\n", "\n");
            string[] parts = encodedValue.Split(new char[] { ';' });
            // Example, assuming encoding leaves the text unchanged: "text/plain; charset=utf-8"
            // splits into "text/plain" and " charset=utf-8", giving "text/plain;\r\n\t
            // charset=utf-8"; a value ending in ';' leaves an empty last part, which becomes a
            // lone tab.
            if (parts.Length > 1)
            {
                for (int i = 0; i < (parts.Length - 1); i++)
                {
                    if (i == 0)
                    {
                        builder.Append(parts[i] + ";\r\n");
                    }
                    else if (!parts[i].StartsWith("\t"))
                    {
                        builder.Append("\t" + parts[i] + ";\r\n");
                    }
                    else
                    {
                        builder.Append(parts[i] + ";\r\n");
                    }
                }
                if (!parts[parts.Length - 1].StartsWith("\t"))
                {
                    builder.Append("\t" + parts[parts.Length - 1]);
                }
                else
                {
                    builder.Append(parts[parts.Length - 1]);
                }
            }
            else
            {
                builder.Append(parts[0]);
            }
            ByteString buf = new ByteString(_name + ": " + MimeUtils.FoldingHeader(builder.ToString()) + "\r\n", _enc);
            str.Write(buf, 0, buf.Length);
		}
        
		public override object Clone()
		{
			// Rebuilds the header through the constructor from the current name and value, then
			// copies the encoding.
			return new StringHeader((ByteString)_name, (ByteString)_value) { _enc = _enc};
		}
		#endregion
	}
}
