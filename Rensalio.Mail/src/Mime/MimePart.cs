/*
 * Holds one MIME entity and converts between it and a byte stream: its typed headers, its body
 * kept in transfer-encoded form, and its child entities. Parse reads line by line. Inside a
 * boundary it collects folded headers and classifies the part, then either recurses into children
 * for multipart content or captures body lines up to the next boundary. Generate walks the tree
 * back out, writing headers, a blank line and then boundary-delimited children or the raw body.
 * Data and DataText encode and decode the body from the current Content-Transfer-Encoding and
 * Content-Type headers, so those headers must be set first.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

using Rensalio.Mail.Mime;
using Rensalio.Mail.Mime.Headers;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Mime
{
    /// <summary>
    /// This class represent mime part(Message like).
    /// </summary>
    public class MimePart : MimePartBase
    {
        #region members
        /// <summary>
        /// Set by Parse from the headers it reads; it stays Unknown for a part that was built in
        /// code and never parsed.
        /// </summary>
        private MimePartType        _type = MimePartType.Unknown;
        /// <summary>
        /// Maps lower-case header names to the header objects stored under that name; the getters
        /// below read only the first header stored for a name.
        /// </summary>
        private MailHeaderCollection      _headers = new MailHeaderCollection(true);
        private MimePartCollection  _mimeParts = new MimePartCollection();
        /// <summary>
        /// Body bytes exactly as they appear on the wire, still base64 or quoted-printable when so
        /// encoded. Generate writes them unchanged, while Data and DataText decode them on each
        /// read.
        /// </summary>
        private byte[]              _data;
        /// <summary>
        /// Defaults to ASCII until HeadersEncoding is assigned.
        /// </summary>
        private Encoding _headersEncoding = Encoding.ASCII;
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets mime part type.
        /// </summary>
        public MimePartType MimeType
        {
            get { return _type; }
            internal set { _type = value; }
        }

        /// <summary>
        /// Gets or sets raw Data.
        /// Data is in orginal transfer encoding form.
        /// Attachment and body data is stored to this property as it's in recieved, in base64 or quoted_prinatble.
        /// </summary>
        public byte[] RawData
        {
            get
            {
                if (_data == null)
                {
                    return null;
                }

                return _data;
            }
            set
            {
                if (value == null)
                {
                    _data = null;
                }

                _data = value;
            }
        }
        
        /// <summary>
        /// Gets or sets headers encoding.
        /// </summary>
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
                // Only headers already in the collection receive the new encoding; headers added
                // afterwards keep whatever encoding they were created with.
                foreach (KeyValuePair<string, MailHeader> hdr in _headers.KeyValuePairs)
                {
                    hdr.Value.HeaderEncoding = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets mime part headers.
        /// </summary>
        public MailHeaderCollection Headers
        {
            get { return _headers; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _headers = value;
            }
        }

        /// <summary>
        /// Gets or sets child mime parts.
        /// </summary>
        public MimePartCollection ChildMimeParts
        {
            get { return _mimeParts; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _mimeParts = value;
            }
        }

        /// <summary>
        /// Add new header to header collection.
        /// </summary>
        /// <param name="hdr">Header to add.</param>
        public void AddHeader(MailHeader hdr)
        {
            if (hdr == null)
            {
                throw new ArgumentNullException();
            }

            // When this header is already stored under its name, that name's entry is removed
            // first and the header is then added again, so adding the same header object twice
            // does not store it twice.
            if (_headers.Contains(hdr.Name, hdr))
            {
                _headers.Remove(hdr.Name);
            }

            _headers.Add(hdr.Name, hdr);
        }

        /// <summary>
        /// Remove specidied entry with specified key from headers collection.
        /// </summary>
        /// <param name="key">Header name.</param>
        public void RemoveHeader(string key)
        {
            _headers.Remove(key);
        }

        /// <summary>
        /// Gets content type header.
        /// </summary>
        public ContentTypeHeader ContentType
        {
            get
            {
                if (_headers.ContainsKey("content-type"))
                {
                    // The collection can hold several headers under one name; the loop returns the
                    // first one, and the cast assumes that header was created as a
                    // ContentTypeHeader.
                    foreach (ContentTypeHeader e in _headers["content-type"])
                    {
                        return e;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets mime content transfer encoding.
        /// </summary>
        public TransferEncoding ContentTransferEncoding
        {
            get
            {
                if (_headers.ContainsKey("content-transfer-encoding"))
                {
                    // With no Content-Transfer-Encoding header the result is Unknown, which makes
                    // Data read and write the bytes unchanged.
                    foreach (ContentTransferEncodingHeader e in _headers["content-transfer-encoding"])
                    {
                        return e.TransferEncod;
                    }
                }

                return TransferEncoding.Unknown;
            }
        }

        /// <summary>
        /// Gets mime content disposition. Returns null if  files isn't attachment.
        /// </summary>
        public ContentDispositionHeader ContentDisposition
        {
            get
            {
                if (_headers.ContainsKey("content-disposition"))
                {
                    foreach (ContentDispositionHeader e in _headers["content-disposition"])
                    {
                        return e;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets mime content "Content-ID:" value.
        /// </summary>
        public Uri ContentID
        {
            get
            {
                if (_headers.ContainsKey("content-id"))
                {
                    foreach (ContentIDHeader hdr in _headers["content-id"])
                    {
                        return hdr.UriValue;
                    }
                }

                return null;
            }
        }
      
        /// <summary>
        /// Gets mime content "Content-location:" value.
        /// </summary>
        public Uri ContentLocation
        {
            get
            {
                if (_headers.ContainsKey("content-location"))
                {
                    foreach (ContentLocationHeader hdr in _headers["content-location"])
                    {
                        return hdr.UriValue;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets if mime part is multipart. 
        /// </summary>
        public bool IsMultiPart
        {
            get
            {
                // MediaType is tested as bit flags: any value that has all the Multipart bits set
                // counts as multipart, whatever other bits it carries.
                if (this.ContentType == null)
                {
                    return false;
                }

                // If is multipart.
                if ((this.ContentType.MediaType & MimeMediaTypes.Multipart) == MimeMediaTypes.Multipart)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Methdos

        /// <summary>
        /// Generates mime part and saves it to the specified stream.
        /// </summary>
        /// <param name="stream">Stream what where to save mime part.</param>
        public void Generate(Stream stream)
        {
            // Write all headers.
            foreach (KeyValuePair<string, MailHeader> hdr in _headers.KeyValuePairs)
            {
                // Each header serializes itself to the stream in collection order; the CRLF
                // written next closes the header block.
                hdr.Value.ContentStream(stream);
            }

            // Header and body data separator CRLF.
            stream.Write(new byte[] { (byte)'\r',(byte)'\n'}, 0, 2);

            // Multipart output for boundary xyz with two children is an extra CRLF, then --xyz
            // CRLF, child one, --xyz CRLF, child two, --xyz-- CRLF and a final CRLF. Each child's
            // own Generate supplies its headers and body.
            if (this.IsMultiPart)
            {
                // Body will be here. 
                stream.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);

                foreach (MimePart part in _mimeParts)
                {
                    // Make sure multipart/* mime part contains boundary.
                    if (this.ContentType == null)
                    {
                        ContentTypeHeader contentType = new ContentTypeHeader();
                        contentType.Boundary = MimeUtils.CreateBoundary();
                        contentType.MediaType = MimeMediaTypes.Text_plain;
                        contentType.HeaderEncoding = Encoding.ASCII;
                        this.AddHeader(contentType);
                    }

                    // Attachment boundary "--<<boundary>>CRLF".
                    ByteString boundary = new ByteString("--" + this.ContentType.Boundary + "\r\n");
                    stream.Write(boundary, 0, boundary.Length);

                    // Children are generated recursively, so a nested multipart child writes its
                    // own boundaries inside this one.
                    part.Generate(stream);
                }
                
                // MIME boundary terminator.
                ByteString end = new ByteString("--" + this.ContentType.Boundary + "--\r\n");
                // The closing delimiter adds -- after the boundary; Parse relies on that trailing
                // -- to know the last child has been read.
                stream.Write(end, 0, end.Length);
                stream.Write(new byte[] { (byte)'\r',(byte)'\n'}, 0, 2);
            }
            else
            {
                // Body data.
                if (_data != null)
                {
                    // The stored bytes are written without re-encoding, so the body appears in the
                    // transfer encoding it was parsed or set with.
                    stream.Write(_data, 0, _data.Length);

                    int len = _data.Length;

                    if (len < 2 || (_data[len - 2] != '\r' && _data[len - 1] != '\n'))
                    {
                        // End with CRLF.
                        stream.Write(new byte[] { (byte)'\r',(byte)'\n'}, 0, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets mime part Data.
        /// </summary>
        /// <remarks>
        /// This wrapper Hides mime part _data from "Content-Transder-Encoding: " encoding
        /// and returns and stores Data in original data what when recieved(when user stored and sets data).
        /// 
        /// Getting  returns decoded _data if available.
        /// Setting encodes _data to transfer encoding and stores transfer encoding description.
        /// </remarks>
        public byte[] Data
        {
            get
            { 
                // Each read decodes from _data afresh. Any encoding other than Base64 and
                // quoted-printable, including Unknown when the header is absent, returns the
                // stored array itself, so changes to that array change the part.
                if (_data == null)
                {
                    return _data;
                }

                // Decode Data from Content-Transfer-Encoding.
                switch (this.ContentTransferEncoding)
                {
                    case TransferEncoding.Base64:
                        return MimeUtils.Base64DecodeData(_data);

                    case TransferEncoding.QuotedPrintable:
                        // If it's text; a part with no Content-Type is text/plain.
                        if (this.ContentType == null || (this.ContentType.MediaType & MimeMediaTypes.Text) == MimeMediaTypes.Text)
                        {
                            // Text media types pass true to the decoder and all others pass false,
                            // so identical bytes can decode differently depending on Content-Type.
                            return MimeUtils.QuotedPrintableDecodeB(_data, true);
                        }
                        
                        return MimeUtils.QuotedPrintableDecodeB(_data, false);
                }

                return _data;
            }
            set
            {
                // The encoding is chosen from the Content-Transfer-Encoding header present at
                // assignment time, so that header must be added before Data is set. Changing the
                // header afterwards does not re-encode what is already stored.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // Encode Data to Content-Transfer-Encoding.
                switch (this.ContentTransferEncoding)
                {
                    case TransferEncoding.Base64:
                        // Base64 parts keep the encoded form, so a later get decodes it back to
                        // the bytes that were set.
                        _data = MimeUtils.Base64EncodeData(value);
                        break;

                    case TransferEncoding.QuotedPrintable:
                        _data = MimeUtils.QuotedPrintableEncodeData(value);
                        break;

                    default:
                        // For any other encoding, or with no header at all, the bytes are stored
                        // as given.
                        _data = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets mime part data in text. Ex:  Body or text element data.
        /// Setting removes Old _data and adds new _data and Content-Transfer-Encoding: changes to BASE64 with specified charset.
        /// Getting decodes BASE64 and Quoted-Printable, returns all in Unicode.
        /// </summary>
        public string DataText
        {
            get
            {
                // A part with no body reads as an empty string, never null.
                if (_data == null)
                {
                    return string.Empty;
                }

                // Charset comes from Content-Type only for text media types. For example,
                // text/html with charset utf-8 decodes as UTF-8, while image/png, or a text type
                // with no charset, decodes as ASCII.
                Encoding enc;

                // GEt charset if text type
                if (this.ContentType == null || (this.ContentType.MediaType & MimeMediaTypes.Text) == 0)
                {
                    enc = Encoding.ASCII;
                }
                else if (this.ContentType.ContentCharSet.Length == 0)
                {
                    enc = Encoding.ASCII;
                }
                else
                {
                    // Encoding.GetEncoding throws ArgumentException when the platform does not
                    // recognise the charset name.
                    enc = Encoding.GetEncoding(this.ContentType.ContentCharSet);
                }

                // Goes through Data, so base64 and quoted-printable bodies are decoded before the
                // charset is applied.
                return enc.GetString(this.Data);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // Unlike the getter, the setter uses the charset whenever one is present, even for
                // non-text media types.
                Encoding enc = Encoding.ASCII;
                
                // Get charset if ContentType header exist else use default value.
                if (this.ContentType != null && this.ContentType.ContentCharSet.Length > 0)
                {
                    enc = Encoding.GetEncoding(this.ContentType.ContentCharSet);
                }

                // Passing through Data applies the current Content-Transfer-Encoding. No header is
                // added or changed here, so a part with no such header stores the charset bytes
                // unencoded.
                this.Data = enc.GetBytes(value);
            }
        }
        #endregion

        #region Internal methdos.

        /// <summary>
        /// Parse mime message from buffer.
        /// </summary>
        /// <param name="bstr"></param>
        public void Parse(ByteString bstr)
        {
            // Wraps the buffer in a stream and parses with an empty boundary. That skips header
            // scanning, so the whole buffer is read as body unless multipart headers were set on
            // this part beforehand.
            Parse(new MemoryStream(bstr), "");
        }

        /// <summary>
        /// Parse mime message from stream and reads max 
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="boundary"></param>
        /// <returns></returns>
        public bool Parse(Stream stream, string boundary)
        {
            // Returns true when another sibling part follows the one just read, and false when the
            // closing --boundary-- was reached or the stream ran out. The multipart loop below
            // keeps creating children while this stays true.
            if (stream == null)
            {
                throw new ArgumentNullException();
            }

            ByteString NEWLINE = new ByteString("");
            ByteString SPACE = new ByteString(" ");
            ByteString TABS = new ByteString("\t");

            // Headers are scanned only inside a boundary; with an empty or null boundary the
            // part's existing headers are used as they are.
            if (boundary != null && boundary.Length > 0)
            {
                //--------- Parse Headers -----------//
                StreamReaderUtil reader = new StreamReaderUtil(stream);

                // Read until we find headers start. 
                ByteString line = reader.ReadLine();
                // Skips preamble text and blank lines until the first line that starts with
                // --boundary; each line is lower-cased before the comparison.
                while (line != null)
                {
                    string current = System.Text.Encoding.Default.GetString(line);
                    if (current.ToLower().StartsWith("--" + boundary))
                    {
                        break;
                    }
                    line = reader.ReadLine();
                }

                // We are on the last row or haven't any headers. Header parsing will stoped.
                if (line == null)
                {
                    // This should NEVER happen.
                    return false;
                }

                // The boundary line found above is the first line through this loop. It is treated
                // as a header and then dropped below because it has no name:value form, unless it
                // happens to contain a colon.
                while (line != null)
                { 
                    // Its header end
                    if(line == NEWLINE)
                    {
                        break;
                    }

                    ByteString header = line;
                    // Reading one line ahead lets the loop detect folded continuation lines, which
                    // start with a tab or space, and join them onto this header before it is
                    // split.
                    line = reader.ReadLine();

                    // Read header data while it ends with CRLF and additional header data starts with TAB or space.	
                    while (line != null && (line.StartWith(TABS) || line.StartWith(SPACE)))
                    {
                        // Skip first char(probably SPACE or TAB)
                        line.Remove(0, 1);
                        header += line;
                        line = reader.ReadLine();
                    }

                    //Parse header "name:value".
                    ByteString[] args = header.Split((byte)':', 2);
                    // The header splits at its first colon only, so "Content-Type:
                    // multipart/mixed; boundary=x" gives the name content-type and a value that
                    // keeps its leading space. Lines with no colon are discarded.
                    if (args.Length == 2)
                    {
                        // Adds the header to any already stored under the same name.
                        this._headers.Add(args[0].Trim().ToLower(), args[1]);
                    }
                }
                //-----------------------------------//

                // This is linked resource, sometimes this distinguishes inline files.
                if (this.ContentLocation != null || this.ContentID != null)
                {
                    // Content-Location or Content-ID takes precedence over Content-Disposition, so
                    // an attached file that also carries a Content-ID is classed as
                    // LinkedResource.
                    _type = MimePartType.LinkedResource;
                }              
                // This is attachment: not GOOD WAY.
                else if (this.ContentDisposition != null && 
                    (this.ContentDisposition.DispositionType == ContentDispositionTypes.Attachment ||
                     this.ContentDisposition.DispositionType == ContentDispositionTypes.Inline))
                {
                    // Both attachment and inline dispositions count as Attachment here.
                    _type = MimePartType.Attachment;
                }
                else
                {
                    // Everything else, including parts with no disposition header, is treated as
                    // body content to display.
                    _type = MimePartType.View;
                }                
            }

            // Multipart.
            if (_headers.Count > 0 && this.ContentType != null && 
                (this.ContentType.MediaType & MimeMediaTypes.Multipart) == MimeMediaTypes.Multipart)
            {           
                MimePart part;
                do
                {
                    part = new MimePart();

                    // Each child is added before it parses, so the last child, whose Parse returns
                    // false, also stays in the collection. Children scan for this part's own
                    // boundary, not the one passed in.
                    this._mimeParts.Add(part);
                }
                while (part.Parse(stream, this.ContentType.Boundary));

                // A nested multipart part must then skip its closing delimiter and any epilogue to
                // reach the enclosing boundary, so that its caller's loop learns whether more
                // siblings follow.
                if (boundary != null && boundary.Length > 0)
                {
                    StreamReaderUtil reader = new StreamReaderUtil(stream);
                
                    // Read until we find next boundary.
                    ByteString line = reader.ReadLine();
                    while (line != null)
                    {
                        string current = System.Text.Encoding.Default.GetString(line);
                        if (current.ToLower().StartsWith("--" + boundary))
                        {
                            // Stepping back the length of --, the boundary and CRLF puts the
                            // boundary line back for the next sibling's scan; for boundary abc
                            // that is 2 + 3 + 2 = 7 bytes.
                            stream.Position -= boundary.Length + 4;

                            break;
                        }
                        line = reader.ReadLine();
                    }

                    // No more data, mime parsing complated.
                    if (line == null)
                    {
                        return false;
                    }
                    
                    // End of multipart mime data.
                    if(System.Text.Encoding.Default.GetString(line).EndsWith("--"))
                    {
                        // A line ending in -- is the enclosing part's closing delimiter, so no
                        // further siblings exist.
                        return false;
                    }

                    return true;
                }
            }
            // Normal mime part.
            else 
            {
                // We are inside boundary, read boundary data(either attachment or body text).

                // Body can be plain text or html text.
                if (boundary != null && boundary.Length > 0)
                {
                    // Body lines are copied until the next boundary line, each followed by CRLF.
                    // Lines SGVs and bG8= are stored as SGVs CRLF bG8= CRLF, and a blank line just
                    // before the boundary is kept in the body too.
                    MemoryStream dataStream = new MemoryStream();
                    StreamReaderUtil reader = new StreamReaderUtil(stream);

                    byte[] line = reader.ReadLine();
                    while (line != null)
                    {
                        string current = System.Text.Encoding.Default.GetString(line);
                        if (current.ToLower().StartsWith("--" + boundary))
                        {
                            // Rewinds the same 2 + boundary length + 2 bytes as the multipart
                            // branch, so the caller's next child begins its scan at this boundary
                            // line.
                            stream.Position -= boundary.Length + 4;

                            break;
                        }

                        dataStream.Write(line, 0, line.Length);
                        dataStream.Write(new byte[] { (byte)'\r', (byte)'\n'}, 0, 2);
                        line = reader.ReadLine();
                    }

                    // No more data, mime parsing complated.
                    if (line == null)
                    {
                        // This should NEVER happen.
                        return false;
                    }

                    // The collected bytes stay transfer-encoded; decoding happens only through
                    // Data.
                    this._data = dataStream.ToArray();

                    // End of multipart mime data.
                    if (System.Text.Encoding.Default.GetString(line).EndsWith("--"))
                    {
                        // --boundary-- ends the enclosing multipart, so the parent stops adding
                        // children.
                        return false;
                    }

                    return true;
                }
                // Parse last body part.
                else
                {
                    // This must be the last body part data: original mailmessage data don't have mime boundary(not inside of multipart/*).  
                    _type = MimePartType.View;

                    // Read the rest of the data.
                    _data = new byte[stream.Length - stream.Position];
                    // With no boundary, the remaining bytes become the body; using stream.Length
                    // and Position requires a seekable stream.
                    stream.Read(_data, 0, _data.Length);
                }
            }

            // Parts read to the end of the stream, and multipart parts parsed without a boundary,
            // report that no sibling follows.
            return false;
        }
        #endregion
    }
}
