/*
 * Models the Cc header as a MaiAddressHeader whose name is fixed to "cc". Create builds one from
 * raw header bytes through the inherited parser, ContentStream writes it back, and Clone copies
 * its state.
 */
namespace Rensalio.Mail.Mime.Headers
{
	using System;
	using System.IO;

	/// <summary>
	/// Represents <b>Cc</b> header.
	/// </summary>
	public class CCHeader : MaiAddressHeader, IMailHeaderCreator
	{
        private readonly string _name = "cc";
        
		/// <summary>
		/// The setter ignores its value, so the header always keeps the name "cc".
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
            CCHeader cc = new CCHeader();
            cc.FillFromRowData(data);
            return cc;
        }

        public override void ContentStream(Stream str)
		{
			if (str == null)
			{
				throw new ArgumentNullException();
			}

            string value = MimeUtils.GenerateMultipleMailboxes(this.Address,  this.HeaderEncoding);
            ByteString line = new ByteString(this._name + ": " + MimeUtils.SplitMultipleMailboxes(value, ',') + "\r\n", this.HeaderEncoding);
            str.Write(line, 0, line.Length);
		}

        /// <summary>
        /// Copies the encoding, the source text and a new list holding the same address objects, so
        /// adding or removing addresses on the clone leaves the original list unchanged.
        /// </summary>
        public override object Clone()
        {
            CCHeader cch = new CCHeader();
            cch._enc = this._enc;
            cch._sourseString = this._sourseString;
            cch._value = this._value.GetRange(0, this._value.Count);
            return cch;
        }
    }
}
