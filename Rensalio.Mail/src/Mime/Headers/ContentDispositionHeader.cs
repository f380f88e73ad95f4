/*
 * Models the Content-Disposition header of a MIME part. It parses a raw header into a disposition
 * type and a filename, and writes those back as a header line. FillFromRowData, also reached
 * through Create, decodes the raw bytes and keeps the decoded text as Value. It then derives
 * DispositionType and Filename from that text. ContentStream serializes only those two fields with
 * the encoding, not Value, and Clone copies every mutable field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Rensalio.Mail.Mime;
using Rensalio.Mail;

namespace Rensalio.Mail.Mime.Headers
{
	/// <summary>
	/// Represents content-disposition header.
	/// </summary>
	public class ContentDispositionHeader : MailHeader, IMailHeaderCreator
	{
        #region Members

		/// <summary>
		/// Fixed header name written by ContentStream; the Name setter discards assignments, so
		/// this value does not change.
		/// </summary>
		private readonly string _name = "content-disposition";
		string _filename = string.Empty;
		string _value = string.Empty;
		ContentDispositionTypes _dispositionType;
		/// <summary>
		/// Used to encode the filename and to turn the finished line into bytes; the HeaderEncoding
		/// setter rejects null, so this field is never null.
		/// </summary>
		Encoding _enc = Encoding.ASCII;
		
        #endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ContentDispositionHeader()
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
		public override string Name
		{
			get { return _name; }
			set
			{
			}
		}

		/// <summary>
		/// Gets header Value.
		/// </summary>
		public override string Value
		{
			get { return _value; }
			set
			{
			}
		}

		public ContentDispositionTypes DispositionType
		{
			get { return _dispositionType; }
			set { _dispositionType = value; }
		}

		public string Filename
		{
			get { return _filename; }
			set { _filename = value; }
		}

		/// <summary>
		/// Construct ContentDisposition object from raw data.
		/// </summary>
		/// <param name="bstr">Raw bytes.</param>
		public override void FillFromRowData(ByteString bstr)
		{
			if(bstr == null)
            {
				throw new ArgumentNullException();
			}

			//unfolding
			_value = MimeUtils.DecodeHeaderField(bstr);

			//filling
			string strVal = _value.ToLower();
			
			// Parameters are parsed from a lowercased copy so the key lookups below ignore case,
			// but the values in this dictionary are lowercased too.
			Dictionary<string, string> dispositions = MimeUtils.ParseParametrs(strVal);

			if(dispositions.ContainsKey("filename"))
            {
                _filename = dispositions["filename"];
                // Parses the original-case text again to recover the filename as written; if this
                // pass finds no matching key, the lowercased value from above stays.
                foreach (KeyValuePair<string, string> pair in MimeUtils.ParseParametrs(_value))
                {
                    if (string.Equals(pair.Key, "filename", StringComparison.OrdinalIgnoreCase))
                    {
                        _filename = pair.Value;
                        break;
                    }
                }
			}
            else
            {
                _filename = "";
            }
            // Inline is tested before attachment, so text yielding both keys ends up Inline.
            if (dispositions.ContainsKey("inline"))
            {
                _dispositionType = ContentDispositionTypes.Inline;
                return;
            }
			if(dispositions.ContainsKey("attachment"))
            {
				_dispositionType = ContentDispositionTypes.Attachment;
                return;
			}

			// Unknown makes ContentStream write nothing for this header.
			_dispositionType = ContentDispositionTypes.Unknown;
		}
		#endregion

        #region "IMail Creator Implementation"

		public MailHeader Create(ByteString data)
		{
			ContentDispositionHeader ret = new ContentDispositionHeader();
			ret.FillFromRowData(data);
			return ret;
		}
		#endregion

		#region override
		/// <summary>
		/// Writes header to the stream.
		/// </summary>
		/// <param name="str">Target stream.</param>
		public override void ContentStream(Stream str)
		{
			if(str == null)
            {
				throw new ArgumentNullException();
			}
			// A header whose disposition was not recognized is left out of the output entirely.
			if(_dispositionType == ContentDispositionTypes.Unknown)
            {
				return;
			}
			
			// The separator is appended even without a filename, giving for example "attachment; "
			// followed directly by CRLF.
			string headerValue = ContentDispositionTypesToString(_dispositionType) + "; ";
			if(_filename.Length > 0)
			{
				// The quotes are added before encoding, so they pass through EncodeHeaderField
				// together with the name; for example, Attachment with Filename report.pdf writes
				// "content-disposition: attachment; filename=" plus the encoded "\"report.pdf\""
				// and CRLF.
				headerValue += "filename=" + MimeUtils.EncodeHeaderField("\"" + _filename + "\"", _enc);
			}

			ByteString buf = new ByteString(_name + ": " + headerValue + "\r\n",_enc);
			str.Write(buf, 0, buf.Length);
		}

		private string ContentDispositionTypesToString(ContentDispositionTypes cdt)
		{
			if(_dispositionType == ContentDispositionTypes.Attachment)
			{
                return "attachment";
			}
			if(_dispositionType == ContentDispositionTypes.Inline)
            {
				return "inline";
			}
			return "attachment";
		}
           
		public override object Clone()
		{
			return new ContentDispositionHeader {_dispositionType = _dispositionType,
                    _filename = _filename,
                    _enc = _enc,
                    _value = _value};
		}
		#endregion
	}
}
