/*
 * Reads and writes a MIME Content-Type header. FillFromRowData keeps the raw text, picks a media
 * type by searching the lowercased text for known type names, and pulls out the boundary or
 * charset parameter. ContentStream builds a new header line from the picked type and those
 * parameters, using the raw text only for some non-text types. The encoding in _enc sets the bytes
 * written and is also the fallback charset. Create builds a fresh filled instance; Clone copies
 * every field.
 */
using System;
using System.IO;
using System.Text;

namespace Rensalio.Mail.Mime.Headers
{
    /// <summary>
    /// Represents Content-Type header. Defined in RFC 2045 5
    /// </summary>
    public class ContentTypeHeader : MailHeader, IMailHeaderCreator
    {
        #region fields

        private readonly string _name = "content-type";
        private string _value = string.Empty;
        private Encoding _enc = Encoding.ASCII;
        /// <summary>
        /// Empty means no charset was given, and ContentCharSet then falls back to the header
        /// encoding's name.
        /// </summary>
        private string _charSet = string.Empty;
        private string _boundary = string.Empty;
        /// <summary>
        /// Tested as bit flags with &amp; in FillFromRowData and ContentStream; it is set by
        /// FillFromRowData or the MediaType setter.
        /// </summary>
        private MimeMediaTypes _type;
        #endregion
        #region properties
		
		/// <summary>
		/// Header encoding.
		/// </summary>
		public override Encoding HeaderEncoding 
		{
            get { return _enc; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _enc = value;
            }
		}

		/// <summary>
		/// Header name.
		/// </summary>
		public override string Name 
		{ 
			get
			{
				return _name;
			}
	        // The setter discards its value, so the written name stays "content-type".
	        set {}
		}
		
		/// <summary>
		/// Receives or sets the value of current Content-Type.
		/// </summary>
		public override string Value 
		{ 
			get
			{
				return _value;
			}
			set
			{
                // Only the raw text changes here; the media type, boundary and charset keep their
                // old values until FillFromRowData runs again.
                _value = value;
			}
		}
        /// <summary>
        /// Receives or sets the value of current boundary parameter.
        /// </summary>
        public string Boundary
        {
            get
            {
                return _boundary;
            }
            set
            {
                _boundary = value;
            }
        }
        /// <summary>
        /// Receives or sets the media type.
        /// </summary>
        public MimeMediaTypes MediaType
        {
            get { return _type; }
            set { _type = value; }
        }
        
        /// <summary>
        /// Gets ot sets charSet text parameter. If charSet is not specified, header encoding charSet will be used then.
        /// </summary>
        public string ContentCharSet
        {
            get 
            {
                if (!string.IsNullOrEmpty(_charSet))
                    return _charSet;
                // With the default ASCII encoding this returns "us-ascii".
                return _enc.HeaderName;
            }
            set 
            {
                // Null is rejected, but an empty string is accepted and brings back the fallback
                // to the encoding's name.
                if (value == null)
                    throw new ArgumentNullException();

                _charSet = value;
            }
        }
		#endregion
		#region methods
		public override void FillFromRowData(ByteString bstr)
		{
            if (bstr == null)
                throw new ArgumentNullException();
            _value = (string)bstr;
            // Lowercasing makes the type match case-insensitive; the parameters below are also
            // parsed from this lowercased copy, so boundary and charset values come out
            // lowercased.
            string lowStr = _value.ToLower();
            // The first match wins, so each specific subtype is tested before its general family.
            // For example, "Multipart/Mixed; boundary=abc" becomes Multipart_mixed and never
            // reaches the plain "multipart" test.
            if (lowStr.Contains("multipart/mixed"))
                _type = MimeMediaTypes.Multipart_mixed;
            else if (lowStr.Contains("multipart/alternative"))
                _type = MimeMediaTypes.Multipart_alternative;
            else if (lowStr.Contains("multipart/parallel"))
                _type = MimeMediaTypes.Multipart_parallel;
            else if (lowStr.Contains("multipart/related"))
                _type = MimeMediaTypes.Multipart_related;
            else if (lowStr.Contains("multipart/signed"))
                _type = MimeMediaTypes.Multipart_signed;
            else if (lowStr.Contains("multipart/report"))
                _type = MimeMediaTypes.Multipart_report;
            else if (lowStr.Contains("multipart"))
                _type = MimeMediaTypes.Multipart;
            else if (lowStr.Contains("text/plain"))
                _type = MimeMediaTypes.Text_plain;
            else if (lowStr.Contains("text/html"))
                _type = MimeMediaTypes.Text_html;
            else if (lowStr.Contains("text/xml"))
                _type = MimeMediaTypes.Text_xml;
            else if (lowStr.Contains("text/rtf"))
                _type = MimeMediaTypes.Text_rtf;
            else if (lowStr.Contains("text"))
                _type = MimeMediaTypes.Text;
            else if (lowStr.Contains("image"))
                _type = MimeMediaTypes.Image;
            else if (lowStr.Contains("audio"))
                _type = MimeMediaTypes.Audio;
            else if (lowStr.Contains("video"))
                _type = MimeMediaTypes.Video;
            else if (lowStr.Contains("application"))
                _type = MimeMediaTypes.Application;
            else if (lowStr.Contains("message/rfc822"))
                _type = MimeMediaTypes.Message_rfc822;
            else if (lowStr.Contains("message"))
                _type = MimeMediaTypes.Message;
            else
                _type = MimeMediaTypes.Unknown;

            System.Collections.Generic.Dictionary<string, string> dict = MimeUtils.ParseParametrs(lowStr);
            // This is true for any type value that includes every bit of Multipart, not only for
            // Multipart itself.
            if ((_type & MimeMediaTypes.Multipart) == MimeMediaTypes.Multipart)
            {

                if (dict.ContainsKey("boundary"))
                    _boundary = dict["boundary"];
            } else if ((_type & MimeMediaTypes.Text) == MimeMediaTypes.Text)
            {
                // The charset is read only for text-family types; a charset on any other type is
                // ignored.
                if (dict.ContainsKey("charset"))
                {
                    _charSet = dict["charset"];
                    // An unknown charset name makes GetEncoding throw; the catch leaves _enc
                    // unchanged while _charSet still holds the parsed name, which ContentCharSet
                    // then returns.
                    try
                    {
                        _enc = Encoding.GetEncoding(_charSet);
                    }
                    catch (Exception)
                    { }
                }
            }            
		}
        /// <summary>
        /// The new header owns its state; the instance that Create is called on is not changed.
        /// </summary>
        public MailHeader Create(ByteString data)
        {
            ContentTypeHeader ch = new ContentTypeHeader();
            ch.FillFromRowData(data);
            return ch;
        }

        /// <summary>
        /// Turns the media type into the "type/subtype" text that gets written.
        /// </summary>
        private string SetTypeToString(MimeMediaTypes type)
        {
            if (type == MimeMediaTypes.Multipart_mixed)
                return "multipart/mixed";
            if (type == MimeMediaTypes.Multipart_alternative) {
                _type = MimeMediaTypes.Multipart_alternative;
                return "multipart/alternative";
            }
            if (type == MimeMediaTypes.Multipart_parallel)
                return "multipart/parallel";
            if (type == MimeMediaTypes.Multipart_related)
                return "multipart/related";
            if (type == MimeMediaTypes.Multipart_signed)
                return "multipart/signed";
            if (type == MimeMediaTypes.Multipart_report)
                return "multipart/report";
            if (type == MimeMediaTypes.Text_plain)
                return "text/plain";
            if (type == MimeMediaTypes.Text_html)
                return "text/html";
            if (type == MimeMediaTypes.Text_xml)
                return "text/xml";
            if (type == MimeMediaTypes.Text_rtf)
                return "text/rtf";
            // Other media types are written as they were read.
            if ((type & MimeMediaTypes.Text) == 0 && _value.Length > 0)
                return _value.Split(';')[0].Trim();

            // This is reached for text-family types with no exact subtype, and for any type when
            // the raw text is empty.
            return "text/plain";
        }
        public override void ContentStream(Stream str)
        {
            if (str == null)
                throw new ArgumentNullException();
            // The "; " is always added, so when no parameter follows, the written value ends with
            // it.
            string typeStr = this.SetTypeToString(_type) + "; ";
            if ((_type & MimeMediaTypes.Multipart) == MimeMediaTypes.Multipart)
            {
                if (_boundary.Length > 0)
                {
                    // The boundary goes on a continuation line that starts with a tab, which makes
                    // it a folded header line.
                    typeStr = typeStr + "\r\n\tboundary=\"" + _boundary + "\"";
                }
            }
            else
            {
                // Every non-multipart type, images included, gets a charset here; with no parsed
                // charset this is the encoding's name.
                if (ContentCharSet.Length > 0)
                {
                    typeStr = typeStr + "charset=\"" + ContentCharSet + "\"";
                }
            }
            // _enc is used twice: once for encoding the header field text and once for turning the
            // whole line into bytes.
            ByteString brStr = new ByteString(_name + ": " + MimeUtils.EncodeHeaderField(typeStr, _enc) + "\r\n", _enc);
            str.Write((byte[])brStr, 0, brStr.Length);
        }

        public override object Clone()
        {
            // The clone shares the same Encoding instance; the strings and enum are copied by
            // value.
            return new ContentTypeHeader()
            {
                _boundary = this._boundary,
                _charSet = this._charSet,
                _enc = this._enc,
                _type = this._type,
                _value = this._value
            };
        }
		#endregion
    }
}
