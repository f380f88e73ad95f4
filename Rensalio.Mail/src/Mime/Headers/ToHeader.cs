/*
 * Models the To header as a MaiAddressHeader named "to". Create builds it from raw bytes, and
 * ContentStream writes it from the base class's address list in its header encoding.
 */
namespace Rensalio.Mail.Mime.Headers
{
	using System;
	using System.IO;

	/// <summary>
	/// Represents <b>To</b> header field.
	/// </summary>
	public class ToHeader : MaiAddressHeader, IMailHeaderCreator
	{
        private readonly string _name = "to";
        
		/// <summary>
		/// The setter ignores input, so the name stays "to".
		/// </summary>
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

        public MailHeader Create(ByteString data) 
        {
            ToHeader to = new ToHeader();
            to.FillFromRowData(data);
            return to;
        }

        public override void ContentStream(Stream str)
		{
			if (str == null)
			{
				throw new ArgumentNullException();
			}

            string value = MimeUtils.GenerateMultipleMailboxes(this.Address, this.HeaderEncoding);
            ByteString line = new ByteString(this._name + ": " +MimeUtils.SplitMultipleMailboxes(value, ',')  + "\r\n", HeaderEncoding);
			str.Write(line, 0, line.Length);
		}

        /// <summary>
        /// The address list is copied into a new list of the same address objects, so changing
        /// either list leaves the other untouched.
        /// </summary>
        public override object Clone()
        {
            ToHeader mh = new ToHeader();
            mh._enc = this._enc;
            mh._sourseString = this._sourseString;
            mh._value = this._value.GetRange(0, this._value.Count);
            return mh;
        }
    }
}
