/*
 * Holds a list of mail addresses for address headers and converts it both ways. FillFromRowData
 * replaces the list by parsing raw bytes with MimeUtils, and Value joins it into a comma-separated
 * string. ContentStream regenerates mailbox text from the list in the header encoding. Derived
 * headers supply their own name.
 */
namespace Rensalio.Mail.Mime.Headers
{
	using System;
    using Rensalio.Common.Log;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
    using Rensalio.Common;
    using Rensalio.Mail.Mime;
	/// <summary>
	/// Base class for headers that hold mail addresses.
	/// </summary>
	public abstract class MaiAddressHeader : MailHeader
	{
        private readonly string _name = "maiAddressHeader";
		/// <summary>
		/// Derived Clone methods copy this field along with the list.
		/// </summary>
		protected string _sourseString = "";
		protected List<MailAddress> _value = new List<MailAddress>();
		protected Encoding _enc = Encoding.ASCII;
		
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
			// Appends each address's ToString with a trailing comma, then drops the last comma.
			// Addresses "a" and "b" build "a,b," and return "a,b", and an empty list returns "".
			// The setter ignores input.
			get
			{
				StringBuilder val = new StringBuilder();
				for (int i = 0; i < _value.Count; i++)
				{
					val.Append(_value[i].ToString() + ",");
				}
				if (val.Length > 1)
				{
					return val.ToString(0, val.Length - 1);
				}
                return val.ToString();
			}
			set
			{
			}
		}

		public List<MailAddress> Address
		{
			get
			{
				return _value;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_value = value;
			}
		}

		public override void FillFromRowData(ByteString bstr)
		{
			if (bstr == null)
			{
				throw new ArgumentNullException();
			}

			// Replaces the whole list rather than adding to it, so calling this twice keeps only
			// the second parse.
			_value = MimeUtils.ParseMultipleMailboxes(bstr);			
		}

		public override void ContentStream(Stream str)
		{
			if (str == null)
			{
				throw new ArgumentNullException();
			}
            string value = MimeUtils.GenerateMultipleMailboxes(_value, this._enc);
			// The line is rebuilt from the current list and split at commas, not copied from the
			// raw input.
			ByteString line = new ByteString(this._name + ": " + MimeUtils.SplitMultipleMailboxes( value, ',' ) + "\r\n", _enc );
			str.Write(line, 0, line.Length);
		}
	}
}
