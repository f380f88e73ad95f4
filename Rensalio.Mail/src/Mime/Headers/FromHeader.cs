using System;
using System.IO;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// This class represents SMTP From: header.
	/// </summary>
	/// <example>
	/// <code>
	/// FromHeader from = new FromHeader();
	/// from.Add(new AddressInfo("William Shakespeare",new SmtpEmail("william.shakespeare@mail.example"))); 
	/// from.Add(new AddressInfo("Adam Shakespeare",new SmtpEmail("william.shakespeare@mail.example")));
	/// Console.Write(from.ToMime().ToString());
	/// 
	/// output:
	/// From: "William Shakespeare" &lt;william.shakespeare@mail.example&gt;, "Adam Shakespeare" &lt;william.shakespeare@mail.example&gt;
	/// </code>
	/// </example>
	/// <remarks>
	/// From: header specifies the author(s) of the message. 
	/// There can be mutliple From: addresses, separated by commas. 
	/// The display name part can also be represented in Unicode, 
	/// if needed, using the "=?encoding?coded_data?=" notation. By default, 
	/// all values are assumed to be entered in ASCII. 
	/// </remarks>
	public class FromHeader : MaiAddressHeader , IMailHeaderCreator
	{
		#region Build-In Headers

        /// <summary>
		/// Gets name of this header.
		/// </summary>
		public override string Name
		{
            get { return _name; }
            set { }
		}

		#endregion
		
		#region Interface IMailHeaderCreator Implementation

		/// <summary>
		/// Creates new Mail header.
		/// </summary>
		/// <param name="data">Source data.</param>
		/// <returns>Return new Mail header.</returns>
		public MailHeader Create(ByteString data)
		{
			FromHeader hdr = new FromHeader();
			hdr.FillFromRowData(data);

			return hdr;
		}

		#endregion
		
		#region Override Implementation

		/// <summary>
		/// Stroes MimePart to specified byte buffer.
		/// </summary>
		/// <param name="str">MimePart will be stored to this stream.</param>
		/// <exception cref="System.ArgumentNullException" />
		public override void ContentStream(Stream str)
		{
			if(str == null)
				throw new ArgumentNullException();

            string addr = MimeUtils.GenerateMultipleMailboxes(this.Address, base.HeaderEncoding);
            ByteString byteString = new ByteString(this._name + ": " + MimeUtils.SplitMultipleMailboxes(addr, ',') + "\r\n", this.HeaderEncoding);
            str.Write((byte[])byteString, 0, byteString.Length);
		}

		/// <summary>
		/// Gets exact duplicate of this.
		/// </summary>
		/// <returns>Returns exact duplicate of this.</returns>
		public override object Clone()
		{
            return new FromHeader()
            {
                _enc = this._enc,
                _sourseString = this._sourseString,
                _value = this._value.GetRange(0, this._value.Count)
            };
		}

		#endregion

        #region Private Results

        private readonly string _name = "from";

        #endregion
    }
}
