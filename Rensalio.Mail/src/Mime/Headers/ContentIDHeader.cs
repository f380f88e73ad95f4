using System;
using System.IO;
using System.Text;

namespace Rensalio.Mail.Mime.Headers
{
    /// <summary>
    /// Represents Content-ID header. Defined in RFC 2045 5 and 6.
    /// </summary>
    public class ContentIDHeader : MailHeader, IMailHeaderCreator
    {
        #region fields

        private readonly string _name = "content-id";
        private string _value = "";
        private Encoding _enc = Encoding.ASCII;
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
            set { }
        }

        /// <summary>
        /// Not a necessary property. The property must be overriden for this class, since ContentID string
        /// cannot represent an  heap of words, which is typical for other headers of the same type.
        /// </summary>
        public override string Value
        {
            get { return _value; }
            set { }
        }
        /// <summary>
        /// returns uri. If string content of ContentID header does not represent an uri, null is returned
        /// </summary>
        public Uri UriValue
        {
            get { return _urivalue; }
            set { _urivalue = value; }
        }
        private Uri _urivalue;
        #endregion

        #region methods
        public override void FillFromRowData(ByteString bstr)
        {
            if (bstr == null)
                throw new ArgumentNullException();
            _value = (string)bstr;
            _urivalue = MimeUtils.ParseUri((string)bstr);


        }

        public MailHeader Create(ByteString data)
        {
            ContentIDHeader ch = new ContentIDHeader();
            ch.FillFromRowData(data);
            return ch;
        }

        public override void ContentStream(Stream str)
        {
            if (str == null)
                throw new ArgumentNullException();
            if (_urivalue == null)
                return;
            ByteString brStr = new ByteString(_name + ": <" + _urivalue.AbsolutePath + ">\r\n", _enc);
            str.Write((byte[])brStr, 0, brStr.Length);
        }

        public override object Clone()
        {
            return new ContentIDHeader() { _enc = this._enc, _urivalue = this._urivalue, _value = this._value };
        }
        #endregion
    }
}
