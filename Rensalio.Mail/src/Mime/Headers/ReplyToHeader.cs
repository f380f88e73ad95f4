/*
 * Represents the Reply-To header of a message. Create builds one from raw header data through
 * FillFromRowData, and ContentStream writes the address list as a "reply-to:" line. The addresses
 * are rendered and encoded by GenerateMultipleMailboxes, folded one to a line by
 * SplitMultipleMailboxes, and turned into bytes with the header's encoding.
 */
using Rensalio.Mail.Mime;
using System;
using System.IO;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// This class implements Reply-To header. Defined In RFC 822.
	/// </summary>
    [Serializable]
	public class ReplyToHeader : MaiAddressHeader,IMailHeaderCreator
	{
		#region Members

		private readonly string _name = "reply-to";

		#endregion
	
		#region Properties Implementation

		/// <summary>
		/// Gets header name.
		/// </summary>
		public override string Name
		{
			get{ return _name; }

			// Assignments are ignored, so the name always stays "reply-to".
			set{}
		}

		#endregion
        #region Function Create

        /// <summary>
		/// Creates mail header from row data.
		/// </summary>
		/// <param name="data">Mail header source data.</param>
		public MailHeader Create(ByteString data)
		{
			ReplyToHeader retVal = new ReplyToHeader();
			retVal.FillFromRowData(data);

			return retVal;
		}

		#endregion

		#region Overrides Implementation

		/// <summary>
		/// Gets header content data and writes it to the specified stream.
		/// </summary>
		/// <param name="str">Stream where to write header content data.</param>
        public override void ContentStream(Stream str)
        {
            if (str == null)
            {//We have no stream set, we cannot spit out the data
                throw new ArgumentNullException("str");
            }
            // An empty or missing address list writes nothing at all.
            if (_value == null || _value.Count == 0)
            {
                return;
            }

            string from = MimeUtils.GenerateMultipleMailboxes(_value, _enc);

            ByteString retVal = new ByteString(_name + ": " + MimeUtils.SplitMultipleMailboxes(from, ',') + "\r\n", _enc);

            str.Write((byte[])retVal, 0, retVal.Length);
        }

        public override object Clone()
        {
            // GetRange gives the clone its own list, holding the same MailAddress objects, so
            // adding or removing entries does not affect the original.
            return new ReplyToHeader()
            {
                _enc = this._enc,
                _value = this._value.GetRange(0, this._value.Count)
            };
        }
		#endregion
	}
}
