/*
 * Models the Subject header. Raw header data is decoded into a plain string when it is read, and
 * that string is encoded again with the chosen encoding when it is written. The class also acts as
 * its own creator, so a factory can build fresh, filled instances from raw data, and instances can
 * be cloned.
 */
using System;
using System.IO;
using System.Text;
using Rensalio.Mail.Mime;
using Rensalio.Mail;
using Rensalio.Mail.Mime.Headers;

namespace Rensalio.Mail.Mime.Headers
{
    /// <summary>
    /// This class represents Subject header.
    /// </summary>
    public class SubjectHeader : MailHeader,IMailHeaderCreator
    {

        /// <summary>
        /// This fixed name is also the prefix written before the value.
        /// </summary>
        private readonly string _name = "subject";

        private string _value = string.Empty;

        /// <summary>
        /// Defaults to ASCII. It controls both how the value is encoded and how the finished line
        /// is turned into bytes.
        /// </summary>
        private System.Text.Encoding _enc = Encoding.ASCII;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SubjectHeader()
            : base()
        {

        }

        /// <summary>
        /// Gets or sets header encoding. Encoding is used to encode value and to find out output stream length.
        /// </summary>
        public override Encoding HeaderEncoding
        {
            get
            {
                return this._enc;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._enc = value;
            }
        }

        /// <summary>
        /// Gets or sets header name.
        /// </summary>
        public override string Name
        {
            get
            {
                return this._name;
            }
            // Assignments have no effect, so Name always returns the fixed field.
            set
            {
                

            }
        }

        /// <summary>
        /// Gets or sets header value.
        /// </summary>
        public override string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Populates this header fields from the header raw data.
        /// </summary>
        /// <param name="bstr">Header data.</param>
        /// <exception cref="ArgumentNullException">Is raised when <b>bstr</b> is null.</exception>
        public override void FillFromRowData(ByteString bstr)
        {
            if (bstr == null)
            {
                throw new ArgumentNullException();
            }
            // The stored value is the decoded text, not the raw bytes, so writing it back
            // re-encodes it rather than copying the original.
            _value = MimeUtils.DecodeHeaderField(bstr);
        }

        /// <summary>
        /// Constructs our header and stores it to specified stream.
        /// </summary>
        /// <param name="str">Stream to store raw data to.</param>
        /// <exception cref="ArgumentNullException">Is raised when <b>str</b> is null.</exception>
        public override void ContentStream(Stream str)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }

            // The whole line is name, colon, space, encoded value and CRLF, converted with the
            // same encoding and written in a single call.
            ByteString line = new ByteString(this._name + ": " + MimeUtils.EncodeHeaderField(_value, _enc) + "\r\n", _enc);
            str.Write(line, 0, line.Length);
        }

        #region IMailHeaderCreator Members

        ///<inheritdoc/>
        public MailHeader Create(ByteString data)
        {
            // This ignores the current instance's state and returns a new header filled from the
            // data, so any instance can serve as a factory.
            SubjectHeader header = new SubjectHeader();
            header.FillFromRowData(data);
            return header;
        }

        #endregion

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The name needs no copying because it is fixed. The value and encoding are copied
            // into the new instance.
            return new SubjectHeader() { _enc = _enc, _value = _value };
        }
    }
}
