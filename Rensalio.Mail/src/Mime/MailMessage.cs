/*
 * Holds a MIME message as a keyed header collection plus two part lists: body or alternative
 * parts, and attachments. A message is filled either by Parse, from raw bytes, or through typed
 * properties such as From, TO, Subject and BodyText. Parse keeps the raw bytes, unfolds and splits
 * the header lines up to the first blank line, and records where the headers end. It then lets
 * MimePart.Parse read the rest, part by part, and sorts each part by its type. Generate either
 * returns the stored bytes or writes headers, a blank line and the parts back out. CheckProperies
 * makes sure empty to, from, cc, bcc and subject headers exist after construction and after
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rensalio.Mail.Mime.Headers;
using System.IO;

namespace Rensalio.Mail.Mime
{
    public class MailMessage : ITest, ICloneable
    {
        #region Fields

        /// <summary>
        /// Offset in _data where the header block ends, set only by the stream Parse. HeadersAsText
        /// and BodyAsText split the raw bytes here. It stays 0 for a message built through
        /// properties, so its HeadersAsText is empty and its BodyAsText is all of _data.
        /// </summary>
        private long _positionEndOfHeader;
        /// <summary>
        /// Header lookups go by lowercase name. Each key yields an enumerable of headers, and the
        /// typed properties below use only the first one.
        /// </summary>
        private MailHeaderCollection _headers = new MailHeaderCollection(true);
        /// <summary>
        /// Parsed parts whose MimeType is Attachment land here. AddToCollection sends every other
        /// part to _mimePartsAlternativeView.
        /// </summary>
        private MimePartCollection _mimePartsAttachments = new MimePartCollection();
        /// <summary>
        /// Holds the non-attachment parts. For a non-multipart message its first entry is the whole
        /// body, which BodyText reads and Generate writes.
        /// </summary>
        private MimePartCollection _mimePartsAlternativeView = new MimePartCollection();
        /// <summary>
        /// Raw message bytes. Generate(false) returns them unchanged, so they only match the
        /// headers and parts after Parse or an explicit RawMessageData assignment.
        /// </summary>
        private ByteString _data = new ByteString("");
        private Encoding _bodyEncoding = Encoding.ASCII;
        private Encoding _headersEncoding = Encoding.ASCII;
        /// <summary>
        /// A new value is made per instance. Clone builds a new MailMessage and never copies this
        /// field, so a clone gets its own Guid.
        /// </summary>
        private Guid _mailGuid = Guid.NewGuid();
        private ActionInfo _actionInfo = new ActionInfo();
        private string _failedAddress = "";
        private MessageUid _uid;

        #endregion

        #region Constructors
        /// <summary>
        /// Seeds subject, from, to and content-type from empty string values. CheckProperies then
        /// adds cc and bcc, so a new message starts with six header keys.
        /// </summary>
        public MailMessage()
        {
            _headers.Add("subject", "");
            _headers.Add("from", "");
            _headers.Add("to", "");
            _headers.Add("content-type", "");
            CheckProperies();
        }
        #endregion

        #region Properties

        public string FailedAddress
        {
            get { return _failedAddress; }
            set { _failedAddress = value; }
        }

        public Guid MailGuid
        {
            get { return _mailGuid; }
        }

        public MessageUid Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public ActionInfo ActionInfo
        {
            get { return _actionInfo; }
            set { _actionInfo = value; }
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException if the recorded offset does not fit in an int.
        /// </summary>
        public string HeadersAsText
        {
            get { return _data.Substring(0, Convert.ToInt32(_positionEndOfHeader)); }
        }

        public string BodyAsText
        {
            get
            {
                // The length is the total minus the header offset. For example, 500 bytes with the
                // header ending at 120 gives the 380 characters from offset 120.
                return _data.Substring(Convert.ToInt32(_positionEndOfHeader),
                        Convert.ToInt32(_data.Length - _positionEndOfHeader));
            }
        }

        public Encoding BodyEncoding
        {
            get { return _bodyEncoding; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _bodyEncoding = value;
            }
        }

        public Encoding HeadersEncoding
        {
            get { return _headersEncoding; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _headersEncoding = value;
                // Only headers present now get the new encoding. Headers added later keep their
                // own until Generate assigns HeadersEncoding to every header before writing.
                foreach (KeyValuePair<string, MailHeader> pair in _headers.KeyValuePairs)
                {
                    pair.Value.HeaderEncoding = value;
                }
            }
        }

        public ByteString RawMessageData
        {
            get { return _data; }
            // Replaces the bytes only. Nothing is reparsed and _positionEndOfHeader keeps its old
            // value, so HeadersAsText and BodyAsText split the new bytes at the old offset.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _data = value;
            }
        }

        public MailHeaderCollection Headers
        {
            get { return _headers; }
        }

        public ContentTypeHeader ContentType
        {
            get
            {
                // Returns the first header under the key, or null when the key is missing or
                // yields nothing. The typed foreach casts each entry, so an entry of another
                // header type raises InvalidCastException.
                if (_headers.ContainsKey("content-type"))
                {
                    foreach (ContentTypeHeader contenType in _headers["content-type"])
                    {
                        return contenType;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                // Every content-type header is removed first. Assigning null therefore just
                // deletes it, and any other value becomes the only one.
                _headers.Remove("content-type");
                if (value == null)
                {
                    return;
                }
                _headers.Add("content-type", value);
            }
        }

        public ContentTransferEncodingHeader ContentTransferEncoding
        {
            get
            {
                if (_headers.ContainsKey("content-transfer-encoding"))
                {
                    foreach (ContentTransferEncodingHeader encodingHeader in _headers["content-transfer-encoding"])
                    {
                        return encodingHeader;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                // Same rule as ContentType: all existing headers are removed, and a non-null value
                // is stored as the only one.
                _headers.Remove("content-transfer-encoding");
                if (value == null)
                {
                    return;
                }
                _headers.Add("content-transfer-encoding", value);
            }
        }

        public List<MailAddress> From
        {
            // Returns the Address list of the first from header, or null when the key is missing
            // or yields nothing.
            get
            {
                if (_headers.ContainsKey("from"))
                {
                    foreach (FromHeader fromHeader in _headers["from"])
                    {
                        return fromHeader.Address;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                // Null removes the key. Otherwise the first existing header is updated in place
                // (the break stops after one), and a new FromHeader is added only when the key is
                // absent. If the key exists but yields no headers, the value is not stored.
                if (value == null)
                {
                    _headers.Remove("from");
                    return;
                }
                if (_headers.ContainsKey("from"))
                {
                    foreach (FromHeader fromHeader in _headers["from"])
                    {
                        fromHeader.Address = value;
                        break;
                    }
                }
                else
                {
                    FromHeader fromHeader = new FromHeader();
                    fromHeader.Address = value;
                    _headers.Add("from", fromHeader);
                }
         
            }
        }

        public List<MailAddress> ReplyTo
        {
            // Same pattern as From, under the key reply-to. CheckProperies does not create this
            // header, so the getter returns null until one is parsed or set.
            get
            {
                if (_headers.ContainsKey("reply-to"))
                {
                    foreach (ReplyToHeader header in _headers["reply-to"])
                    {
                        return header.Address;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    _headers.Remove("reply-to");
                    return;
                }
                if (_headers.ContainsKey("reply-to"))
                {
                    foreach (ReplyToHeader header in _headers["reply-to"])
                    {
                        header.Address = value;
                        break;
                    }
                }
                else
                {
                    ReplyToHeader header = new ReplyToHeader();
                    header.Address = value;
                    _headers.Add("reply-to", header);
                }

            }
        }

        public List<MailAddress> TO
        {
            // Same pattern as From for the to header, which the constructor and CheckProperies
            // ensure exists.
            get
            {
                if (_headers.ContainsKey("to"))
                {
                    foreach (ToHeader toHeader in _headers["to"])
                    {
                        return toHeader.Address;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    _headers.Remove("to");
                    return;
                }
                if (_headers.ContainsKey("to"))
                {
                    foreach (ToHeader toHeader in _headers["to"])
                    {
                        toHeader.Address = value;
                        break;
                    }
                }
                else
                {
                    ToHeader header = new ToHeader();
                    header.Address = value;
                    _headers.Add("to", header);
                }
            }
        }

        public List<MailAddress> CC
        {
            // Same pattern as From for cc. CheckProperies seeds an empty CCHeader, so the key is
            // normally present.
            get
            {
                if (_headers.ContainsKey("cc"))
                {
                    foreach (CCHeader ccHeader in _headers["cc"])
                    {
                        return ccHeader.Address;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    _headers.Remove("cc");
                    return;
                }
                if (_headers.ContainsKey("cc"))
                {
                    foreach (CCHeader ccHeader in _headers["cc"])
                    {
                        ccHeader.Address = value;
                        break;
                    }
                }
                else
                {
                    CCHeader ccHeader = new CCHeader();
                    ccHeader.Address = value;
                    _headers.Add("cc", ccHeader);
                }
               
            }
        }

        public List<MailAddress> BCC
        {
            // Same pattern as From for bcc, also seeded by CheckProperies.
            get
            {
                if (_headers.ContainsKey("bcc"))
                {
                    foreach (BCCHeader header in _headers["bcc"])
                    {
                        return header.Address;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    _headers.Remove("bcc");
                    return;
                }
                if (_headers.ContainsKey("bcc"))
                {
                    foreach (BCCHeader bccHeader in _headers["bcc"])
                    {
                        bccHeader.Address = value;
                        break;
                    }
                }
                else
                {
                    BCCHeader bccheader= new BCCHeader();
                    bccheader.Address = value;
                    _headers.Add("bcc", bccheader);
                }
            }
        }

        public string Subject
        {
            // Returns the Value of the first subject header. A new message yields the empty string
            // set in the constructor, not null.
            get
            {
                if (_headers.ContainsKey("subject"))
                {
                    foreach (SubjectHeader header in _headers["subject"])
                    {
                        return header.Value;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                // Null removes the subject header. Otherwise the first existing header's Value is
                // overwritten, or a new SubjectHeader is added.
                if (value == null)
                {
                    _headers.Remove("subject");
                    return;
                }
                if (_headers.ContainsKey("subject"))
                {
                    foreach (SubjectHeader subjectHeader in _headers["subject"])
                    {
                        subjectHeader.Value = value;
                        break;
                    }
                }
                else
                {
                    SubjectHeader subject = new SubjectHeader();
                    subject.Value = value;
                    _headers.Add("subject", subject);
                }
            }
        }

        public bool IsMultiPart
        {
            get
            {
                if (ContentType == null)
                {
                    return false;
                }
                // A flag test: the result is true when every bit of Multipart is set in MediaType,
                // so a media type that combines Multipart with other bits still counts.
                if ((ContentType.MediaType & MimeMediaTypes.Multipart) == MimeMediaTypes.Multipart)
                {
                    return true;
                }
                return false;
            }
        }
       
        public string BodyText
        {
            get
            {
                // In a multipart message the body is the first text/plain leaf among the flattened
                // parts. Otherwise it is the single first part, or empty when there is none.
                if (IsMultiPart)
                {
                    return GetBodyInMultiPart();
                }
                else
                {
                    if (_mimePartsAlternativeView.Count == 0)
                    {
                        return string.Empty;
                    }
                    // When both headers exist, the raw part bytes are first undone with the
                    // message's transfer encoding and then turned into text with the content-type
                    // charset. This reverses the setter's path.
                    if (ContentType != null && ContentTransferEncoding != null)
                    {
                        return ContentType.HeaderEncoding.GetString(
                            MimeUtils.DecodeData(_mimePartsAlternativeView[0].RawData, ContentTransferEncoding.TransferEncod));
                    }
                    return _mimePartsAlternativeView[0].DataText;
                }
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                // A missing content type is filled in as text/plain with the body encoding as
                // charset. This must happen before IsMultiPart is read, so a message without a
                // content type is never treated as multipart here.
                if (ContentType == null)
                {
                    ContentTypeHeader contentType = new ContentTypeHeader();
                    contentType.MediaType = MimeMediaTypes.Text_plain;
                    contentType.HeaderEncoding = _bodyEncoding;
                    ContentType = contentType;
                }
                if (ContentTransferEncoding == null)
                {
                    ContentTransferEncodingHeader contentTransferEncoding = new ContentTransferEncodingHeader();
                    // Used only when no transfer-encoding header exists yet. For example, "Hello"
                    // gets SevenBit and "Héllo" gets Base64. An existing header is kept as it is,
                    // whatever the new text holds.
                    if (MimeUtils.IsAscii(value))
                    {
                        contentTransferEncoding.TransferEncod = TransferEncoding.SevenBit;
                    }
                    else
                    {
                        contentTransferEncoding.TransferEncod = TransferEncoding.Base64;
                    }
                    ContentTransferEncoding = contentTransferEncoding;
                }
                if (IsMultiPart)
                {
                    SetBodyInMultiPart(value);
                }
                else
                {
                    // A non-multipart message keeps exactly one body part. The text becomes bytes
                    // via the content-type charset and is then transfer-encoded, mirroring the
                    // getter.
                    _mimePartsAlternativeView.Clear();
                    MimePart mimePart = new MimePart();             
                    byte[] bodyArray = ContentType.HeaderEncoding.GetBytes(value);
                    mimePart.RawData = MimeUtils.EncodedData(bodyArray, ContentTransferEncoding.TransferEncod);
                    _mimePartsAlternativeView.Add(mimePart);
                }
            }
        }

        /// <summary>
        /// Walks the flattened part tree and returns DataText of the first non-container part whose
        /// MediaType equals Text_plain exactly (equality, not a flag test). It returns the empty
        /// string if there is none.
        /// </summary>
        private string GetBodyInMultiPart()
        {
            string outString = string.Empty;
            MimePart[] mimeParts = GetMimeAlternativeViewInLine;
            foreach (MimePart mime in mimeParts)
            {
                if (!mime.IsMultiPart)
                {
                    if (mime.ContentType != null && mime.ContentType.MediaType == MimeMediaTypes.Text_plain)
                    {
                        outString = mime.DataText;
                        break;
                    }
                }
            }
            return outString;
        }

        /// <summary>
        /// Only for multipart messages: returns every non-container part of the flattened
        /// alternative view except the one GetBodyInMultiPart would use as the body. A
        /// non-multipart message yields an empty array.
        /// </summary>
        public MimePart[] GetsMimeALternativeParts()
        {
            List<MimePart> outList = new List<MimePart>();
            MimePart[] mimeParts = GetMimeAlternativeViewInLine;
            if (IsMultiPart)
            {
                MimePart textData = null;
                foreach (MimePart mime in mimeParts)
                {
                    if (!mime.IsMultiPart)
                    {
                        if (mime.ContentType != null && mime.ContentType.MediaType == MimeMediaTypes.Text_plain)
                        {
                            textData = mime;
                            break;
                        }
                    }
                }
                foreach (MimePart mime in mimeParts)
                {
                    if (!mime.IsMultiPart)
                    {
                        if (mime != textData)
                        {
                            outList.Add(mime);
                        }
                    }
                }
            }
            return outList.ToArray();
        }

        /// <summary>
        /// Appends a new text/plain part rather than replacing one. ASCII text is stored as ASCII
        /// bytes with SevenBit, other text as body-encoding bytes with Base64. The part is given
        /// the message's transfer-encoding header, which the BodyText setter has already created,
        /// and a content-type whose charset is the body encoding.
        /// </summary>
        private void SetBodyInMultiPart(string str)
        {
            MimePart textPart = new MimePart();
            if (MimeUtils.IsAscii(str))
            {
                textPart.RawData = MimeUtils.EncodedData(Encoding.ASCII.GetBytes(str), TransferEncoding.SevenBit);
            }
            else
            {
                textPart.RawData = MimeUtils.EncodedData(_bodyEncoding.GetBytes(str), TransferEncoding.Base64);
            }
            ContentTypeHeader contentType = new ContentTypeHeader();
            contentType.MediaType = MimeMediaTypes.Text_plain;
            contentType.HeaderEncoding = _bodyEncoding;
            textPart.AddHeader(contentType);
            textPart.AddHeader(ContentTransferEncoding);
            _mimePartsAlternativeView.Add(textPart);
        }

        /// <summary>
        /// Flattens the alternative view depth-first, each part followed by its descendants. For
        /// example, [A with children B and C, then D] becomes A, B, C, D.
        /// </summary>
        private MimePart[] GetMimeAlternativeViewInLine
        {
            get
            {
                List<MimePart> outList = new List<MimePart>();
                GetMimeParts(_mimePartsAlternativeView, outList);
                return outList.ToArray();
            }
        }

        /// <summary>
        /// Recursive helper for the flattening. Container parts are included as well as leaves, so
        /// callers filter on IsMultiPart.
        /// </summary>
        private void GetMimeParts(MimePartCollection collection, List<MimePart> outList)
        {
            foreach (MimePart part in collection)
            {
                outList.Add(part);
                if (part.ChildMimeParts.Count > 0)
                {
                    GetMimeParts(part.ChildMimeParts, outList);
                }
            }
        }
        #endregion

        #region Methods
        #region Public Methods
        /// <summary>
        /// Returns the live collection, so callers' changes alter the message. The null check
        /// rebuilds an empty list if the field is ever unset.
        /// </summary>
        public MimePartCollection AlternativeView
        {
            get
            {
                if (_mimePartsAlternativeView == null)
                {
                    _mimePartsAlternativeView = new MimePartCollection();
                }
                return _mimePartsAlternativeView;
            }
        }

        public MimePartCollection Attachment
        {
            get
            {
                if (_mimePartsAttachments == null)
                {
                    _mimePartsAttachments = new MimePartCollection();
                }
                return _mimePartsAttachments;
            }
        }

        public object Clone()
        {
            // The new instance starts with seeded headers, so headers and parts are cleared before
            // copying. Headers and raw data are cloned one by one. The part lists are filled by
            // AddRange from the originals without cloning the parts. FailedAddress, Uid and
            // ActionInfo are not copied and keep their defaults.
            MailMessage message = new MailMessage();
            message._headers.Clear();
            message._mimePartsAlternativeView.Clear();
            message._mimePartsAttachments.Clear();
            foreach (KeyValuePair<string, MailHeader> value in _headers.KeyValuePairs)
            {
                message._headers.Add(value.Key, (MailHeader)value.Value.Clone());
            }
            message._bodyEncoding = _bodyEncoding;
            message._headersEncoding = _headersEncoding;
            message.RawMessageData = (ByteString)RawMessageData.Clone();
            message._positionEndOfHeader = _positionEndOfHeader;
            message.AlternativeView.AddRange(_mimePartsAlternativeView);
            message.Attachment.AddRange(_mimePartsAttachments);
            return message;
        }

        void ITest.FromFile(string fileName)
        {
            // Reads the whole file into a byte array and hands it to Parse(ByteString), which
            // replaces any existing headers and parts.
            using (FileStream fs = File.OpenRead(@fileName))
            {
                byte[] result = new byte[fs.Length];
                fs.Read(result, 0, (int)fs.Length);
                ByteString rByte = new ByteString(result);
                Parse(rByte);
            }
        }
        private void Parse(System.IO.Stream stream)
        {
          
            if (stream == null)
            {
                throw new ArgumentNullException();
            }
            ByteString empStr = new ByteString("");
            ByteString space = new ByteString(" ");
            ByteString tab = new ByteString("\t");
         
            Common.StreamReaderUtil streamReader = new Common.StreamReaderUtil(stream);
            
            // The header loop ends at the first empty line or at end of stream. Comparing with the
            // empty string shows ReadLine returns lines without their line ends.
            ByteString dataLine = streamReader.ReadLine();
            while (dataLine != null)
            {
                    if (dataLine == empStr)
                    {
                        break;
                    }
                    ByteString currentString = dataLine;
                    dataLine = streamReader.ReadLine();
                    // Lines starting with a space or tab continue the previous header. For
                    // example, "Subject: Hello" followed by " world" becomes "Subject: Hello
                    // world".
                    while (dataLine != null && (dataLine.StartWith(tab) || dataLine.StartWith(space)))
                    {
                        currentString += dataLine;
                        dataLine = streamReader.ReadLine();
                    }
                    // Splits at the first colon only, so colons inside values survive. The name is
                    // trimmed and lowercased, the value trimmed, and a line with no colon is
                    // dropped.
                    ByteString[] headerStr = currentString.Split((byte)':', 2);
                    if (headerStr.Length == 2)
                    {
                        _headers.Add(headerStr[0].Trim().ToLower(), headerStr[1].Trim());
                    }
            }
            // The stream position after the header loop becomes the split point used by
            // HeadersAsText and BodyAsText.
            _positionEndOfHeader = stream.Position;
            // Each pass parses one part with the boundary from the just-parsed content type, or
            // the empty string if there is none. A false result from part.Parse marks the last
            // part, which is still stored before returning.
            while (true)
            {
                MimePart part = new MimePart();
                string boundary = "";
                if (ContentType != null)
                {
                    boundary = ContentType.Boundary;
                }
                if (!part.Parse(stream, boundary))
                {
                    AddToCollection(part);
                    return;
                }
                else
                {
                    AddToCollection(part);
                }
             }
        }

        /// <summary>
        /// Routes by MimeType: attachments go to one list and every other part to the alternative
        /// view. Missing lists are created first.
        /// </summary>
        private void AddToCollection(MimePart part)
        {
            if (_mimePartsAttachments == null)
            {
                _mimePartsAttachments = new MimePartCollection();
            }
            if (_mimePartsAlternativeView == null)
            {
                _mimePartsAlternativeView = new MimePartCollection();
            }
            if (part.MimeType == MimePartType.Attachment)
            {
                _mimePartsAttachments.Add(part);
            }
            else
            {
                _mimePartsAlternativeView.Add(part);
            }
        }
        /// <summary>
        ///  parse message
        /// </summary>
        /// <param name="bstr"> raw message string </param>
        public void Parse(ByteString bstr)
        {
            // The raw bytes are stored and all headers and parts cleared before parsing, so a
            // second Parse does not mix with earlier content. HeadersAsText, BodyAsText and
            // Generate(false) then reflect the new input.
            _data = bstr;
            _headers.Clear();
            AlternativeView.Clear();
            Attachment.Clear();
            try 
	        {
                Parse(new MemoryStream(_data)); 
                CheckProperies();
 	        }
 	        catch (Exception e)
	        {
                // Any failure, including one from CheckProperies, is rethrown as ParsingException
                // with the original as inner exception. Headers and parts already read stay in
                // place.
                throw new ParsingException(e.Message, e);
	        }
        }

        /// <summary>
        /// Adds an empty to, from, cc or bcc header, and a subject with an empty Value, only where
        /// the key is missing. Existing headers are untouched, and reply-to and content-type are
        /// not added.
        /// </summary>
        private void CheckProperies()
        {
            if (!_headers.ContainsKey("to"))
            {
                ToHeader toHeader = new ToHeader();
                _headers.Add("to", toHeader);
            }
            if (!_headers.ContainsKey("from"))
            {
                FromHeader fromHeader = new FromHeader();
                _headers.Add("from", fromHeader);
            }
            if (!_headers.ContainsKey("cc"))
            {
                CCHeader ccHeader = new CCHeader();
                _headers.Add("cc", ccHeader);
            }
            if (!_headers.ContainsKey("bcc"))
            {
                BCCHeader bccHeader = new BCCHeader();
                _headers.Add("bcc", bccHeader);
            }
            if (!_headers.ContainsKey("subject"))
            {
                SubjectHeader subjectHeader = new SubjectHeader();
                subjectHeader.Value = "";
                _headers.Add("subject", subjectHeader);
            }
        }

        /// <summary>
        /// Generate String of MailMessage
        /// </summary>
        /// <returns>return raw message string</returns>
        
        public ByteString Generate(bool regenerate)
        {
            // Without regeneration the stored raw bytes are returned. For a message built only
            // through properties these are the initial empty bytes, so callers must pass true to
            // get its current content.
            if (!regenerate)
            {
                if (_data != null)
                {
                    return _data;
                }
                return new ByteString("");
            }
            using (MemoryStream stream = new MemoryStream())
            {
                Generate(stream);
                return (ByteString)stream.ToArray();
            }
        }

        /// <summary>
        /// generate to stream
        /// </summary>
        private void Generate(Stream stream)
        {
            // Each header first gets the message's HeadersEncoding, overriding any encoding set on
            // it, and then writes itself.
            foreach (KeyValuePair<string, MailHeader> value in _headers.KeyValuePairs)
            {
                value.Value.HeaderEncoding = HeadersEncoding;
                value.Value.ContentStream(stream);
            }
            // CR LF after the headers produces the blank line that ends the header block.
            stream.Write(new byte[] { 13, 10 }, 0, 2);          
            if (IsMultiPart)
            {
                foreach (MimePart part in _mimePartsAlternativeView)
                {
                    part.HeadersEncoding = _headersEncoding;
                    if (ContentType == null)
                    {
                        ContentTypeHeader header = new ContentTypeHeader();
                        header.Boundary = MimeUtils.CreateBoundary();
                        header.MediaType = MimeMediaTypes.Text_plain;
                        header.HeaderEncoding = Encoding.ASCII;
                        ContentType = header;
                    }
                    // Every alternative part, then every attachment, is preceded by a delimiter
                    // line. For boundary "b1" that is "--b1" plus CR LF, and after the last part
                    // comes the closing "--b1--" plus CR LF.
                    ByteString boundary = new ByteString("--" + ContentType.Boundary + "\r\n");
                    stream.Write(boundary, 0, boundary.Length);
                    part.Generate(stream);
                 }
                foreach (MimePart part in _mimePartsAttachments)
                {
                    if (ContentType == null)
                    {
                        ContentTypeHeader header = new ContentTypeHeader();
                        header.Boundary = MimeUtils.CreateBoundary();
                        header.MediaType = MimeMediaTypes.Text_plain;
                        header.HeaderEncoding = Encoding.ASCII;
                        ContentType = header;
                    }
                    ByteString boundary = new ByteString("--" + ContentType.Boundary + "\r\n");
                    stream.Write(boundary, 0, boundary.Length);
                    part.Generate(stream);
                }
                ByteString endBoundary = new ByteString("--" + ContentType.Boundary + "--\r\n");
                stream.Write(endBoundary, 0, endBoundary.Length);
             }
             else
             {
                 // A non-multipart message writes only the first alternative part's Data;
                 // attachments are not written. With no part, ArgumentOutOfRangeException is
                 // thrown.
                 if (_mimePartsAlternativeView.Count == 0)
                 {
                     throw new ArgumentOutOfRangeException();
                 }
                 if (_mimePartsAlternativeView[0].Data != null)
                 {
                    stream.Write(_mimePartsAlternativeView[0].Data, 0, _mimePartsAlternativeView[0].Data.Length);
                    int dataLength = _mimePartsAlternativeView[0].Data.Length;
                    // Adds CR LF unless the data already ends in bytes 13 and 10. For example,
                    // "Hi" gets CR LF appended, while "Hi" plus CR LF is written unchanged.
                    if (dataLength < 2 || _mimePartsAlternativeView[0].Data[dataLength - 2] != 13 || _mimePartsAlternativeView[0].Data[dataLength - 1] != 10)
                    {
                        stream.Write(new byte[] { 13, 10 }, 0, 2);
                    }
                 }
             }
            // A final CR LF is written after the body in both branches.
            stream.Write(new byte[] { 13, 10 }, 0, 2);
        }
        #endregion
        #endregion
    }
}
