/*
 * Converts mail text between its wire form and a readable form. It handles Base64 and
 * quoted-printable for bodies and header words, the "=?charset?B|Q?text?=" encoded-word form for
 * header fields, and address lists between strings and MailAddress objects. DecodeHeaderField is
 * the entry for reading headers: it finds each encoded word, hands Q words to QDecode, which turns
 * '_' into space and reuses the quoted-printable decoder, and Base64-decodes B words inline. For
 * writing, GenerateMultipleMailboxes renders addresses and passes them to EncodeHeaderField, which
 * wraps non-ASCII parts through Base64EncodeHeader. ParseMultipleMailboxes, ParseParametrs and
 * SplitMultipleMailboxes all rely on SplitQ, which splits only outside double quotes, and no
 * member keeps state beyond the constant markers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// MIME helper methods.
	/// </summary>
	public static class MimeUtils
	{
		private readonly static ByteString _question   = new ByteString("?");			 		// ?
		/// <summary>
		/// Opening and closing markers of an encoded-word; DecodeHeaderField searches for the first
		/// to find where a word starts and for the second to find where it ends.
		/// </summary>
		private readonly static ByteString _equalQuestion = new ByteString("=?");  		 		// =?
		private readonly static ByteString _questionEqual = new ByteString("?=");	 	 		// ?=
		private readonly static ByteString _bQuestion  = new ByteString("?=");

		#region method QDecode

		/// <summary>
		/// Decodes data using MIME "Q" encoding and with the specified encoding.
		/// </summary>
		/// <param name="encoding">Encoding to use to get string from decoded data.</param>
		/// <param name="bstr">Data to decode.</param>
		/// <returns>Returns decoded string.</returns>
		public static string QDecode(Encoding encoding,ByteString bstr)
		{
			// "_" represents SPACE in "Q" encoded data.
			for(int i=0;i<bstr.Length;i++){
				// Underscores become spaces before quoted-printable decoding runs, so "a_b=5F"
				// decodes to "a b_": the escaped underscore is only produced after this pass.
				if(bstr[i] == (byte)'_'){
					bstr[i] = (byte)' ';
				}
			}

			// CRLF bytes are passed through here because includeCRLF is true.
			return QuotedPrintableDecode(encoding,(byte[])bstr,true);
		}

		#endregion

		#region method QuotedPrintableDecode

		/// <summary>
		/// Decodes quoted-printable data from string. Invalid QuotedPrintable string is silently ignored.
		/// </summary>
		/// <param name="encoding">Encoding to use to get string from decoded data.</param>
		/// <param name="data">String to decode.</param>
		/// <param name="includeCRLF">If true, CRLF is included to decoded data, otherwise not.</param>
		/// <returns>Returns decoded quoted-printable data.</returns>
		public static string QuotedPrintableDecode(Encoding encoding,byte[] data,bool includeCRLF)
		{
			return encoding.GetString(QuotedPrintableDecodeB(data,includeCRLF));
		}

		/// <summary>
		/// Decodes quoted-printable data. Invalid QuotedPrintable string is silently ignored.
		/// </summary>		
		/// <param name="data">Quoted-Printable data to decode.</param>
		/// <param name="includeCRLF">If true, CRLF is included to decoded data, otherwise not.</param>
		/// <returns>Returns decoded data.</returns>
		public static byte[] QuotedPrintableDecodeB(byte[] data,bool includeCRLF)
		{
			MemoryStream reader = new MemoryStream(data);
			MemoryStream storeStream = new MemoryStream();

			// ReadByte returns -1 at the end of the data, which ends the loop, so empty input
			// gives an empty array.
			int b = reader.ReadByte();
			while(b > -1){
				// An '=' starts an escape and the next two bytes are read as a hex pair, e.g.
				// "=3D" gives byte 61, while "=\r\n" is a soft line break that produces no output.
				if(((char)b) == '='){
					byte[] decodeBytes = new byte[2];
					reader.Read(decodeBytes,0,2);

					// Skip soft line-break (=CRLF).
					if(decodeBytes[0] == '\r' && decodeBytes[1] == '\n'){
						// Skip
					}
					else{
						try{
							byte[] values = FromHex(decodeBytes);
							storeStream.Write(values,0,values.Length);
						}
						catch(ParsingException){
							// Invalid Quoted-Printable string, just skip it
						}
					}
				}
				else{
					// With includeCRLF true every plain byte is copied; with false, bare CR and LF
					// bytes are dropped as well, so the decoded lines are joined together.
					if(includeCRLF){
						storeStream.WriteByte((byte)b);
					}
					// Skip CRLF.
					else{
						if(b != '\r' && b != '\n'){
							storeStream.WriteByte((byte)b);
						}
					}
				}

				b = reader.ReadByte();
			}

			return storeStream.ToArray();
		}

		#endregion

		#region method FromHex

		/// <summary>
		/// Converts hexadecimal value data to byte data.
		/// </summary>
		/// <param name="hexData">Hex data to convert.</param>
		/// <returns>Returns converted data.</returns>
		/// <exception cref="ParsingException">Is raised when invalid hex data in specified.</exception>
		public static byte[] FromHex(byte[] hexData)
		{
			// Rejects input shorter than two bytes or of odd length, since every output byte needs
			// exactly two hex digits; three digits, for example, throw ParsingException.
			if(hexData.Length < 2 || ((double)hexData.Length / 2) != Math.Floor((double)hexData.Length / 2)){
				throw new ParsingException("");
			}

			// Each pair of characters becomes one byte, the first giving the high nibble and the
			// second the low nibble.
			MemoryStream retVal = new MemoryStream(hexData.Length / 2);
			for(int i=0;i<hexData.Length;i+=2){
				byte[] currentByte = new byte[2];
				for(int y=0;y<2;y++){
                    // Digits map to 0 to 9 and letters a to f in either case map to 10 to 15, so
                    // "3d" and "3D" both give the values 3 and 13.
                    if (hexData[i + y] == (byte)'0'){
                        currentByte[y] = 0;
                    }
                    else if (hexData[i + y] == (byte)'1'){
                        currentByte[y] = 1;
                    }
                    else if (hexData[i + y] == (byte)'2'){
                        currentByte[y] = 2;
                    }
                    else if (hexData[i + y] == (byte)'3'){
                        currentByte[y] = 3;
                    }
                    else if (hexData[i + y] == (byte)'4'){
                        currentByte[y] = 4;
                    }
                    else if (hexData[i + y] == (byte)'5'){
                        currentByte[y] = 5;
                    }
                    else if (hexData[i + y] == (byte)'6'){
                        currentByte[y] = 6;
                    }
                    else if (hexData[i + y] == (byte)'7'){
                        currentByte[y] = 7;
                    }
                    else if (hexData[i + y] == (byte)'8'){
                        currentByte[y] = 8;
                    }
                    else if (hexData[i + y] == (byte)'9'){
                        currentByte[y] = 9;
                    }
                    else if (hexData[i + y] == (byte)'a' || hexData[i + y] == (byte)'A'){
                        currentByte[y] = 10;
                    }
                    else if (hexData[i + y] == (byte)'b' || hexData[i + y] == (byte)'B'){
                        currentByte[y] = 11;
                    }
                    else if (hexData[i + y] == (byte)'c' || hexData[i + y] == (byte)'C'){
                        currentByte[y] = 12;
                    }
                    else if (hexData[i + y] == (byte)'d' || hexData[i + y] == (byte)'D'){
                        currentByte[y] = 13;
                    }
                    else if (hexData[i + y] == (byte)'e' || hexData[i + y] == (byte)'E'){
                        currentByte[y] = 14;
                    }
                    else if (hexData[i + y] == (byte)'f' || hexData[i + y] == (byte)'F'){
                        currentByte[y] = 15;
                    }
				}
                // Combines the two nibbles, e.g. 3 and 13 give (3 << 4) | 13 = 61.
                retVal.WriteByte((byte)((currentByte[0] << 4) | currentByte[1]));
			}

			return retVal.ToArray();
		}

		#endregion

		#region method ToHex

		/// <summary>
		/// Converts byte to hex value.
		/// </summary>
		/// <param name="byteValue">Byte to convert.</param>
		/// <returns></returns>
		public static byte[] ToHex(byte byteValue)
		{
			return ToHex(new byte[]{byteValue});
		}

		/// <summary>
		/// Converts byte[] to hex value.
		/// </summary>
		/// <param name="data">Data to convert to hex data.</param>
		/// <returns>Returns converted data.</returns>
		public static byte[] ToHex(byte[] data)
		{
			// Letters are upper case, so output is always of the form "3D" and never "3d".
			char[] hexValues = new char[]{'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F'};
			MemoryStream retVal = new MemoryStream(data.Length*2);
			foreach(byte b in data){
				byte[] value = new byte[2];
				// High nibble first: byte 233 gives (233 & 240) >> 4 = 14, which is 'E', and 233 &
				// 15 = 9, so the result is "E9".
				value[0] = (byte)hexValues[(b & (byte)240) >> 4];
				value[1] = (byte)hexValues[b & (byte)15];
				retVal.Write(value,0,2);
			}

			return retVal.ToArray();
		}

		#endregion

		#region method Base64DecodeString

		/// <summary>
		/// Decodes from base64 string.
		/// </summary>
		/// <param name="str">String to decode.</param>
		/// <param name="enc">String encoding.</param>
		/// <returns></returns>
		public static string Base64DecodeString(string str,Encoding enc)
		{
			// A null string or a null encoding throws before any decoding is done.
			if(str == null || enc == null){
				throw new ArgumentNullException();
			}
            // The same encoding turns the Base64 text into bytes and turns the decoded bytes back
            // into a string, so it has to write the Base64 alphabet one byte per character.
            return enc.GetString(Base64DecodeData(enc.GetBytes(str)));
		}

		#endregion
		#region method Base64DecodeData

		/// <summary>
		/// Decodes base64 data.
		/// </summary>
		/// <param name="data">Data to decode.</param>
		/// <returns></returns>
		public static byte[] Base64DecodeData(byte[] data)
		{
            // No data, return empty array.
            if (data == null)
                return new byte[0];
            // data length must be multiple of 4
            else if (data.Length % 4 != 0)
            {
                // Padd missing bytes with "="
                ByteStringBuilder padded = new ByteStringBuilder((ByteString)data);
                // Appends '=' until the length is a multiple of four, so the transform sees whole
                // four-character groups; e.g. 6 bytes get two '=' to make 8.
                while (padded.Count % 4 != 0)
                {
                    padded.Append((byte)'=');
                }
                data = (byte[])padded.ToByteString();
            }


			MemoryStream retVal = new MemoryStream();
			// The decoder writes its output into retVal through a CryptoStream in write mode, and
			// the bytes are copied out with ToArray while that stream is still open.
			System.Security.Cryptography.FromBase64Transform decoder = new System.Security.Cryptography.FromBase64Transform();

			using(CryptoStream decodeStream = new CryptoStream(retVal,decoder,CryptoStreamMode.Write)){
				decodeStream.Write(data,0,data.Length);
				decodeStream.Flush();
				retVal.Position = 0;

				return retVal.ToArray();
			}
		}

		#endregion

		
		#region function Encode

        /// <summary>
        /// Encodes specified string using specified string encoding.
        /// </summary>
        /// <param name="str">String to encode.</param>
        /// <param name="enc">Encoding to use for encoding.</param>
        /// <param name="transEncode">Transfer encoding.</param>
        /// <returns></returns>
        public static string Encode(string str, Encoding enc, TransferEncoding transEncode)
        {
            // Base64 only yields an encoded-word when the text has non-ASCII characters; plain
            // ASCII comes back unchanged, and any value other than the two named ones returns str
            // as it is.
            if (transEncode == TransferEncoding.Base64)
            {
                return Base64EncodeHeader(str, enc);
            }
            else if (transEncode == TransferEncoding.QuotedPrintable)
            {
                return "";
            }
            else
            {
                return str;
            }
        }

		#endregion

		#region function Base64Encode

		/// <summary>
		/// Encodes specified string using specified string encoding.
		/// </summary>
		/// <param name="mes">String to encode.</param>
		/// <param name="enc">Encoding to use for encoding.</param>
		/// <returns></returns>		
		public static string Base64EncodeData(string mes,Encoding enc)
		{
			// The text becomes bytes through enc, and the Base64 output, which is ASCII, is read
			// back with the same encoding.
			byte[] data = enc.GetBytes(mes);

			MemoryStream retVal = new MemoryStream();
			System.Security.Cryptography.ToBase64Transform encoder = new ToBase64Transform();

			using(CryptoStream encodeStream = new CryptoStream(retVal,encoder,CryptoStreamMode.Write)){
				encodeStream.Write(data,0,data.Length);
				encodeStream.FlushFinalBlock();
				retVal.Position = 0;
				encodeStream.Close();

				// Unlike the byte[] overload, the result is one unbroken line, which is the form
				// an encoded-word needs.
				return enc.GetString(retVal.ToArray());
			}
		}

		#endregion	
		#region function EncodedData

        /// <summary>
        /// Encodes data with specified transfer-encoding.
        /// </summary>
        /// <param name="mes">Data to encode.</param>
        /// <param name="transEncode">Transfering encoding.</param>
        /// <returns></returns>
        public static byte[] EncodedData(byte[] mes, TransferEncoding transEncode)
        {
            // Picks the encoder by transfer encoding; any other value returns the same array
            // object, not a copy.
            if (transEncode == TransferEncoding.Base64)
            {
                return Base64EncodeData(mes);
            }
            else if (transEncode == TransferEncoding.QuotedPrintable)
            {
                return QuotedPrintableEncodeData(mes);
            }
            else
            {
                return mes;
            }
        }

		#endregion
		#region function DecodeData

        /// <summary>
        /// Decodes data with specified transfer-encoding.
        /// </summary>
        /// <param name="mes">Data to decode.</param>
        /// <param name="transEncode">Transfering encoding.</param>
        /// <returns></returns>
        public static byte[] DecodeData(byte[] mes, TransferEncoding transEncode)
        {
            // Mirrors EncodedData; quoted-printable decoding keeps CRLF here so the line breaks of
            // the body survive.
            if (transEncode == TransferEncoding.Base64)
            {
                return Base64DecodeData(mes);
            }
            else if (transEncode == TransferEncoding.QuotedPrintable)
            {
                return QuotedPrintableDecodeB(mes, true);
            }
            else
            {
                return mes;
            }
        }

		#endregion

		#region function Base64Encode

		/// <summary>
		/// Encodes specified data to base64 encoding.
		/// </summary>
		/// <param name="data">Data to encode.</param>
		/// <returns></returns>
		public static byte[] Base64EncodeData(byte[] data)
        {
			if(data == null){
				throw new ArgumentNullException();
			}

			MemoryStream retVal = new MemoryStream();
			System.Security.Cryptography.ToBase64Transform encoder = new ToBase64Transform();

			using(CryptoStream encodeStream = new CryptoStream(retVal,encoder,CryptoStreamMode.Write)){
				encodeStream.Write(data,0,data.Length);
				encodeStream.FlushFinalBlock();
				// Rewinds retVal so the reading loop below starts at the first encoded byte.
				retVal.Position = 0;



                // The encoded text is read back in chunks of at most 76 bytes, and each chunk is
                // written followed by CRLF, so the last line also ends with CRLF; e.g. 120 input
                // bytes give 160 characters as lines of 76, 76 and 8.
                MemoryStream output = new MemoryStream();


                while (true)
                {
                    byte[] tmp = new byte[76];
                    int count = retVal.Read(tmp, 0, tmp.Length);
                    if (count == 0)
                    {
                        break;
                    }
                    output.Write(tmp, 0, count);
                    output.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);
                }


                return output.ToArray();
			}
		}

		#endregion


		#region function Base64Decode

		/// <summary>
		/// Decodes base64 data.
		/// </summary>
		/// <param name="bstr">Data to decode.</param>
		/// <param name="enc">Encoding to use get returned data string.</param>
		/// <returns>Returns base64 decoded data as string.</returns>
		public static string Base64Decode(ByteString bstr,Encoding enc)
		{
			if(bstr == null || enc == null){
				throw new ArgumentNullException();
			}

            // Padd with "="
            if (bstr.Length % 4 != 0)
            {
                // Pads with '=' to a multiple of four in the same way as Base64DecodeData, then
                // decodes and turns the bytes into a string with enc.
                ByteStringBuilder decode = new ByteStringBuilder(bstr);
                while (decode.Count % 4 != 0)
                {
                    decode.Append((byte)'=');
                }
                bstr = decode.ToByteString();
            }

			MemoryStream retVal = new MemoryStream();
			System.Security.Cryptography.FromBase64Transform decoder = new System.Security.Cryptography.FromBase64Transform();

			using(CryptoStream decodeStream = new CryptoStream(retVal,decoder,CryptoStreamMode.Write)){
				decodeStream.Write((byte[])bstr,0,bstr.Length);
				decodeStream.Flush();
				retVal.Position = 0;
				decodeStream.Close();

				return enc.GetString(retVal.ToArray());
			}
		}

		#endregion

		#region method DecodeHeaderField

		/// <summary>
		/// Decodes the specified text header field.
		/// </summary>
		/// <param name="text">Header text with encoded MIME "encoded-word" tags.</param>
		/// <returns></returns>
        /// <exception cref="ArgumentNullException">Is raised when <b>text</b> is null reference.</exception>
		public static string DecodeHeaderField(ByteString text)
		{
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
			StringBuilder retVal = new StringBuilder();

            int currentPosition = 0;
			// Each pass handles either one encoded word together with the plain text before it, or
			// the whole remaining text, and always moves currentPosition forward, so the loop
			// ends.
			while(currentPosition < text.Length)
            {
				int qMarkBegin = text.IndexOf(_equalQuestion,currentPosition);
				int qMarkEnd = -1;
				if(qMarkBegin > -1){
					// The end marker is searched for from two characters past the start, so the
					// '?' of the opening "=?" cannot be read as the start of a "?=" in "=?=".
					qMarkEnd = text.IndexOf(_questionEqual,qMarkBegin + 2);
				}
				// An encoded word needs both markers; with only an opening "=?", or none at all,
				// control goes to the last branch, which copies the rest verbatim.
				if(qMarkBegin > -1 && qMarkEnd > -1)
                {				
					// Append text before beginning '=?' and it encoded "encoded-word"  
					if((qMarkBegin - currentPosition) > 0){
						retVal.Append((string)text.Substring(currentPosition,qMarkBegin - currentPosition));
					}

					// 'encoded-text' must contain '{enodingname}?{Q|B}?{encoded_text}'. Here we split these 3 pars.
					// parts array is with '3' size for normal string and other size for corrupted string
					ByteString[] parts = null;
					do{
						// A "?=" can also occur inside Q text. In "=?utf-8?Q?=3D?=" the first
						// match gives "utf-8?Q", only two parts, so the search moves on to the
						// next "?=" and yields "utf-8", "Q" and "=3D".
						parts = text.Substring(qMarkBegin + 2,qMarkEnd - (qMarkBegin + 2)).Split((byte)'?');
						if(parts.Length >= 3){
							break;
						}

						// 'encoded-text' is corrupted, try to find next end
						qMarkEnd = text.IndexOf(_questionEqual,qMarkEnd + 2);
					}
					while(qMarkEnd != -1);

					// 'encoded-text' is valid	  
					if(parts.Length == 3){
						// Only exactly three parts count as a valid word; more parts, as when the
						// encoded text itself contains a '?', or fewer parts after the last "?="
						// fall to the corrupted branch.
						Encoding enc = null;
						try{
							enc = Encoding.GetEncoding((string)parts[0]);
						}
						catch(ArgumentException){
						}
						// Not supported encoding, skip it
						if(enc == null){
                            retVal.Append((string)text.Substring(qMarkBegin,(qMarkEnd - qMarkBegin) + 2));
						}					
						// 'Q' encoding
                        else if (Char.ToUpper((char)parts[1][0]) == 'Q')
                        {
							// Q or q selects Q decoding and any other letter is treated as B; e.g.
							// "=?iso-8859-1?Q?Caf=E9?=" becomes "Café".
							retVal.Append(QDecode(enc,parts[2]));
						}
						// 'B' encoding
						else{
							// Padd with "="
							if(parts[2].Length % 4 != 0){
								// B text is padded with '=' to a multiple of four, then
								// Base64-decoded and converted with the charset named in the word.
								ByteStringBuilder decode = new ByteStringBuilder(parts[2]);
								while(decode.Count % 4 != 0){
									decode.Append((byte)'=');
								}
								parts[2] = decode.ToByteString();
							}
					     
							MemoryStream decoded = new MemoryStream();
							System.Security.Cryptography.FromBase64Transform decoder = new System.Security.Cryptography.FromBase64Transform();

							using(CryptoStream decodeStream = new CryptoStream(decoded,decoder,CryptoStreamMode.Write)){
								decodeStream.Write((byte[])parts[2],0,parts[2].Length);
								decodeStream.Flush();
								decoded.Position = 0;
							
								retVal.Append(enc.GetString(decoded.ToArray()));

								decodeStream.Close();
							}
						}						

						// Move current position to string end
						currentPosition = qMarkEnd + 2;						
					}
					// 'encoded-text' is corrupted 
					else{
						// Only the two marker characters are copied and scanning resumes right
						// after them, so the rest of the would-be word is read as plain text on
						// the next pass.
						retVal.Append("=?");
						// Move current position after '=?'
						currentPosition = qMarkBegin + 2;
					}		 
				}
				// Not even one ending tag, add rest of string to text.
			    else if(text.Length > currentPosition){
					// No complete encoded word remains, so the rest, including any lone "=?", is
					// copied as it stands.
					retVal.Append((string)text.Substring(currentPosition));					
					// Move current position to string end
					currentPosition = text.Length;				
				}
			}

			return retVal.ToString();
		}

		#endregion
		#region method EncodeHeaderField

		/// <summary>
		/// Encodes specified text for using in a mail header field.
		/// </summary>
		/// <param name="str">String to encode.</param>
		/// <param name="enc">Encoding to use define 8 bit characters.</param>
		/// <returns></returns>
		public static string EncodeHeaderField(string str,Encoding enc)
		{
			// Pure ASCII text needs no encoding and is returned as given.
			if(IsAscii(str)){
				return str;
			}
            //--- Special handling for emails in quotes, because encode doesn't work well with mails in quotes.
            else if (str.IndexOf('"') > -1)
            {
                // Doubled quotes are first collapsed to one so that quote pairs can be matched.
                str = str.Replace("\"\"", "\"");
                string retVal = str;
                int cursor = 0;
                // Walks quote pairs from left to right. A quoted part with non-ASCII text is
                // replaced, quotes included, by a Base64 encoded-word, while ASCII quoted parts
                // are left as they are.
                while (cursor < retVal.Length - 1)
                {
                    int start = retVal.IndexOf('"', cursor);
                    if (start == -1)
                    {
                        break;
                    }
                    int end = retVal.IndexOf('"', start + 1);
                    if (end == -1)
                    {
                        break;
                    }
                    // part1 is the text before the opening quote, part2 the text after the closing
                    // quote, and part3 the text between them.
                    string part1 = retVal.Substring(0, start);
                    string part2 = retVal.Substring(end + 1);
                    string part3 = retVal.Substring(start + 1, end - start - 1);
                    if (!IsAscii(part3))
                    {
                        string encoded = Base64EncodeHeader(part3, enc);
                        retVal = part1 + encoded + part2;
                        cursor = (end + 1) + encoded.Length - part3.Length;
                    }
                    else
                    {
                        cursor = end + 1;
                    }
                }
                // If non-ASCII text also stands outside quotes, the whole string is encoded again
                // as one word.
                if (IsAscii(retVal))
                {
                    return retVal;
                }
                else
                {
                    return Base64EncodeHeader(retVal, enc);
                }
            } else
            {
                // Without quotes, the whole non-ASCII string becomes a single encoded-word.
                return Base64EncodeHeader(str, enc);
            }


        }

		#endregion

		#region method Base64EncodeHeader

		/// <summary>
		/// Encodes specified text with base64 encoding and adds required header fields.
		/// </summary>
		/// <param name="str">String to encode.</param>
		/// <param name="enc">Encoding to use.</param>
		/// <returns>Returns base64 encoded string with mail header fields.</returns>
		public static string Base64EncodeHeader(string str,Encoding enc)
		{
			if(!IsAscii(str)){
                // Builds "=?charset?B?base64?=" from the encoding's header name, e.g.
                // "=?utf-8?B?...?=" for UTF-8.
                string retVal = "=?" + enc.HeaderName + "?B?";
				retVal += Base64EncodeData(str,enc);
				retVal += "?=";

				return retVal;
			}
			else{
				return str;
			}
		}

		#endregion
		#region method QuotedPrintableEncodeHeader

		/// <summary>
		/// Encodes specified text with quoted printable encoding and adds required header fields.
		/// </summary>
		/// <param name="str">String to encode.</param>
		/// <param name="enc">Encoding to use.</param>
		/// <returns></returns>
		public static string QuotedPrintableEncodeHeader(string str,Encoding enc)
		{
			if(!IsAscii(str)){
                // Same shape with Q; the quoted-printable bytes are ASCII, so reading them back
                // with enc gives the escaped text. '?' and '_' are escaped too, as Q text needs.
                string retVal = "=?" + enc.HeaderName + "?Q?";
				retVal += enc.GetString(QuotedPrintableEncodeData(enc.GetBytes(str))).Replace("?", "=3F").Replace("_", "=5F");
				retVal += "?=";

				return retVal;
			}
			else{
				return str;
			}
		}

		#endregion

		#region method QuotedPrintableEncodeData

		/// <summary>
		/// Encodes data with quoted-printable algorithm.
		/// </summary>
		/// <param name="data">Data to encode.</param>
		/// <returns></returns>
		public static byte[] QuotedPrintableEncodeData(byte[] data)
        {
			int currentPos = 0;
			MemoryStream retVal = new MemoryStream();
			foreach(byte b in data){
				// Once more than 75 characters are on the current line, a soft break "=\r\n" is
				// written before the next byte and the count starts again.
				if(currentPos > 75){
					retVal.Write(new byte[]{(byte)'=',(byte)13,(byte)10},0,3);
					currentPos = 0;
				}
				// Bytes up to 33 (control characters, space and '!'), bytes from 126 up, and '='
				// itself are written as '=' plus two hex digits, so space gives "=20" and '='
				// gives "=3D"; each escape counts as three characters.
				if(b <= 33 || b >= 126 || b == (byte)'='){
					retVal.Write(new byte[]{(byte)'='},0,1);
					retVal.Write(ToHex(b),0,2);
					currentPos += 3;
				}
				else{
					retVal.WriteByte(b);
					currentPos ++;
				}
			}
			return retVal.ToArray();
		}

		#endregion

		#region method ParseSingleMailbox

		/// <summary>
		/// Parses email address from string.
		/// </summary>
		/// <param name="mailbox">String to parse email address from.</param>
		/// <returns></returns>
		public static MailAddress ParseSingleMailbox(string mailbox)
		{
			string address = string.Empty;
			string screenName = string.Empty;

			mailbox = mailbox.Trim();
			if(mailbox.IndexOf("<") > -1 && mailbox.IndexOf(">") > -1){
				// With angle brackets, the address is the text between the first '<' and the first
				// '>'. A name that starts with a quote runs between the first and the last '"' of
				// the whole string.
				address = mailbox.Substring((mailbox.IndexOf("<") + 1),(mailbox.IndexOf(">") - mailbox.IndexOf("<")) - 1);
					// There is display name
				if(mailbox.StartsWith("\"")){
					// Get display name
					screenName = mailbox.Substring(mailbox.IndexOf("\"") + 1,(mailbox.LastIndexOf("\"") - mailbox.IndexOf("\"")) - 1);
				}
					// There is a display name without quotes
				else if(mailbox.IndexOf("<") > 0){
					// Without a leading quote, everything before '<' is the display name, so "Name
					// <box>" gives "Name" after trimming and the address "box".
					screenName = mailbox.Substring(0,mailbox.IndexOf("<"));
				}

				screenName = screenName.Trim();
            } else {//<-- Because there's no <> in it, we'll try to look for '@'. If not it's not an email
                // Without angle brackets, text containing '@' goes whole to MailAddress; any other
                // text becomes the screen name with an empty address, since the two-argument form
                // takes the address first.
                if (mailbox.Contains("@"))
                {
                    return new MailAddress(mailbox); 
                }
                else
                {
                    return new MailAddress(String.Empty, mailbox);
                }
            }
				

				return new MailAddress(address,screenName);			
		}

		#endregion

		#region method ParseUri

		/// <summary>
		/// Parses URI from string(Removes all text before and after URI).
		/// </summary>
		/// <param name="str">String from what to parse URI.</param>
		/// <returns></returns>
		public static System.Uri ParseUri(string str)
		{
			string uri = str.Trim();
			// Empty or whitespace-only input gives null instead of a Uri.
			if(uri.Length > 0){
                // Text with no "cid:" or "mid:" anywhere is stripped of quotes and angle brackets
                // and given the "cid:" scheme, e.g. "<abc>" becomes "cid:abc"; text that already
                // contains either is passed on as it is.
                if (!uri.Contains("cid:") && !uri.Contains("mid:"))
                {
					uri = "cid:" + MimeUtils.RemoveSS(MimeUtils.RemoveQ(uri));
				}	

				return new Uri(uri);
			}
			else{
				return null;
			}
		}

		#endregion

		#region method GenerateMultipleMailboxes
        
		/// <summary>
		/// Generates multiple mailboxes string.
		/// </summary>
		/// <param name="list">Mailboxes werethis string is generated.</param>
        /// <param name="enc">Encoding to use.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">Is raised when null refernce is passed in <b>list</b> argument.</exception>
		public static string GenerateMultipleMailboxes(List<MailAddress> list,Encoding enc)
		{
			if(list == null){
				throw new ArgumentNullException();
			}

			string retVal = "";
			for(int i=0;i<list.Count;i++)
            {
				// Entries with a screen name are written as "\"name\" <address>" and the others as
				// the bare address, joined by commas with no space.
				if(list[i].ScreenName.Length > 0){
					retVal += "\"" + list[i].ScreenName  + "\" <" + list[i].Address + ">";
				}
				else{
					retVal += list[i].Address;
				}

				if(i != (list.Count - 1)){
					retVal += ",";
				}
			}

			// Encoding runs once over the whole list, so a non-ASCII quoted name becomes an
			// encoded-word through the quoted-part handling of EncodeHeaderField.
			return EncodeHeaderField(retVal,enc);
		}

		#endregion

		#region method ParseMultipleMailboxes

		/// <summary>
		/// Parses multiple mailboxes from string.
		/// </summary>
		/// <param name="bstr">Text to parse.</param>
		/// <returns></returns>
		public static List<MailAddress> ParseMultipleMailboxes(ByteString bstr)
		{
			if(bstr == null){
				// Null input raises ParsingException, not ArgumentNullException.
				throw new ParsingException();
			}

			List<MailAddress> retVal = new List<MailAddress>();
			// Decode base64 header parts.
			string str = MimeUtils.DecodeHeaderField(bstr);

			// Multiple mailboxes
			if(str.IndexOf(",") != -1){
				// Commas inside quoted display names do not split, so "\"B, A\" <x>,y" gives two
				// mailboxes.
				string[] splits = SplitQ(str,',');
				for(int i=0;i<splits.Length;i++){
					retVal.Add(ParseSingleMailbox(splits[i]));
				}
			}
			// Single mailbox
			else{
				retVal.Add(ParseSingleMailbox(str));
			}

			return retVal;
		}

		#endregion


		#region method SplitQ

		/// <summary>
		/// Splits string by specified char. Splitchar is ignored when it's in quoted string.
		/// </summary>
		/// <param name="str">String to split.</param>
		/// <param name="ch">Char to split with.</param>
		/// <returns>Returns splitted string parts.</returns>
		public static string[] SplitQ(string str,Char ch)
		{
			List<string> retVal = new List<string>();
			StringBuilder currentPart = new StringBuilder();
			bool inQuotedString = false;
			foreach(char c in str){
				// We have qouted-pair
				if(c == '\"'){
					// Each '"' toggles the quoted state and is kept in the part; only separators
					// outside quotes split the string, and they are dropped.
					inQuotedString = !inQuotedString;
				}
				if(!inQuotedString && c == ch){
					// Add part
					retVal.Add(currentPart.ToString());

					// Clear
					currentPart = new StringBuilder();
				}
                else
                {
					currentPart.Append(c);
				}
			}
			// The last part is always added, so the result has at least one element, and a
			// trailing separator gives an empty last part; e.g. "a," gives "a" and "".
			retVal.Add(currentPart.ToString());

			return retVal.ToArray();
		}

		#endregion
		#region method ReplaceQ

		/// <summary>
		/// Replaces specified char.
		/// </summary>
		/// <param name="str">String which chars to replace.</param>
		/// <param name="chFind">Char to search.</param>
		/// <param name="chReplace">Replacement char.</param>
		/// <returns>Returns new string.</returns>
		public static string ReplaceQ(string str,char chFind,char chReplace)
        {
			StringBuilder retVal = new StringBuilder();

			bool inQuotedString = false;
			foreach(char c in str)
            {
				// We have qouted-pair
				if(c == '\"'){
					inQuotedString = !inQuotedString;
				}
				// Uses the same quote tracking as SplitQ, so only chFind outside double quotes is
				// replaced; replacing ';' with ',' leaves "\"x;y\"" untouched.
				if(!inQuotedString && c == chFind){
					retVal.Append(chReplace);
				}
                else
                {
					retVal.Append(c);
				}
			}

			return retVal.ToString();
		}

		#endregion

		#region method RemoveQ

		/// <summary>
		/// Removes first and last " from string.
		/// </summary>
		/// <param name="str">String what to process.</param>
		/// <returns></returns>
		public static string RemoveQ(string str)
        {
			str = str.Trim();
			// Only one quote is removed at each end, after trimming; a lone "\"" becomes an empty
			// string.
			if(str.StartsWith("\"")){
				str = str.Substring(1);
			}
			if(str.EndsWith("\"")){
				str = str.Substring(0,str.Length - 1);
			}		

			return str;
		}

		#endregion
		#region method RemoveSS

		/// <summary>
		/// Removes first and last 'less than' and 'grater than'(&lt;&gt;) chars from string.
		/// </summary>
		/// <param name="str">String what to process.</param>
		/// <returns></returns>
		public static string RemoveSS(string str)
        {
			str = str.Trim();
			// Strips one '<' and one '>' after trimming, so "<abc>" becomes "abc" and "abc" stays
			// unchanged.
			if(str.StartsWith("<")){
				str = str.Substring(1);
			}
			if(str.EndsWith(">")){
				str = str.Substring(0,str.Length - 1);
			}		

			return str;
		}

		#endregion

		#region method ParseParametrs

		/// <summary>
		/// Parses parametrs and keeps case of letters. 
		/// Note: Param names are case insesitive, but param values are case sensitive.
		/// </summary>
		/// <param name="str">String which to parse.</param>
		/// <returns></returns>
		public static Dictionary<string, string> ParseParametrs(string str)
		{
			string[] parts = SplitQ(str,';');

			Dictionary<string,string> nameValues = new Dictionary<string,string>();
			for(int i=0;i<parts.Length;i++){
                // Each part is split at its first '=' only, so values may contain '='. For
                // "text/plain; charset=\"UTF-8\"" this gives "text/plain" with an empty value and
                // "charset" with "UTF-8".
                string[] name_value = parts[i].Trim().Split(new char[]{'='},2);
				// Attribute with value
				if(name_value.Length == 2){
					// Names are lower-cased and values unquoted, so a name repeated in any case
					// makes Dictionary.Add throw ArgumentException.
					nameValues.Add(name_value[0].ToLower(),RemoveQ(name_value[1]));
				}
                // No value for attribute
                else 
                {
                    // An empty part, such as the one after a trailing ';', adds the empty name
                    // with an empty value.
                    nameValues.Add(name_value[0].ToLower(), "");
                }				
			}

			return nameValues;
		}

		#endregion

		#region method GenerateMailboxes

		/// <summary>
		/// Generates mailboxes folding string property.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static string SplitMultipleMailboxes(string str,char ch)
		{
			string[] mailboxes = SplitQ(str,ch);

			StringBuilder retVal = new StringBuilder();
			for(int i=0;i<mailboxes.Length;i++){
				// Every part gets ",\r\n\t" appended whatever ch is, so parts are always rejoined
				// with commas, one to a folded line.
				retVal.Append(mailboxes[i] + ",\r\n\t");
			}

			// Drops the last four characters, which are exactly the trailing separator, so "a,b"
			// becomes "a,\r\n\tb" and an empty string stays empty.
			return retVal.ToString(0,retVal.Length - 4);
		}

		#endregion
		#region method FoldingHeader

		/// <summary>
		/// Makes multiple mail header lines folded if they aren't.
        /// Actually it just folds header lines line by line, doesn't join headers.
		/// </summary>
		/// <param name="header">Header which to process.</param>
		/// <returns></returns>
		public static string FoldingHeader(string header)
		{
			StringBuilder retVal = new StringBuilder();

			// Remove unwanted folding.
			header = header.Replace("\r\n\t","\r\n ");
			header = header.Replace("\t\r\n"," \r\n");
			header = header.Replace("        \r\n"," \r\n");
			header = header.Replace("\r\n        ","\r\n ");
			// After these replacements, line breaks are LF only and continuation lines start with
			// a space, so the header can be split into physical lines.
			header = header.Replace("\r\n","\n");

			// Split multiple headers and line by line make folded.
			string[] lines = header.Split(new char[]{'\n'});
			foreach(string line in lines){
				// Header line has tab folding
				if(line.IndexOf('\t') > -1){
					// Each tab in a line starts a new folded line that begins with a tab, so "To:
					// a\tb" becomes "To: a\r\n\tb".
					retVal.Append(line.Replace("\t","\r\n\t") + "\r\n");
				}
				// Ehader line has space folding
				else if(line.IndexOf("        ") > -1){
					// A run of eight spaces likewise starts a new folded line that keeps the eight
					// spaces.
					retVal.Append(line.Replace("        ","\r\n        ") + "\r\n");
				}
                // Header is not folded, just add header to result
                else
                {
					retVal.Append(line + "\r\n");
				}
			}

			// Remove last CRLF.
            if (retVal.Length > 1)
            {
				// Every line was followed by CRLF, so the last two characters are that final CRLF;
				// e.g. "Subject: a\r\n\tb" comes out as "Subject: a\r\n b".
				return retVal.ToString(0,retVal.Length - 2);
			}
            else
            {
				return retVal.ToString();
			}
		}

		#endregion

		#region function IsAscii

		/// <summary>
		/// Gets if specified string is 7 bit ascii.
		/// </summary>
		/// <param name="bstr">String to test.</param>
		/// <returns></returns>
		public static bool IsAscii(ByteString bstr)
		{
			if(bstr == null){
				throw new ArgumentNullException();
			}

			// Empty input has no byte above 127, so it counts as ASCII.
			for(int i=0;i<bstr.Length;i++){
				// First bit is on, thus it's not 7bit character
				if(bstr[i] > (byte)127){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets if specified string is 7 bit ascii.
		/// </summary>
		/// <param name="bstr">String to test.</param>
		/// <returns></returns>
		public static bool IsAscii(byte[] bstr)
		{
            if (bstr == null)
            {
				throw new ArgumentNullException();
			}

			for(int i=0;i<bstr.Length;i++){
				// First bit is on, thus it's not 7bit character
				if(bstr[i] > (byte)127){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets if specified string is 7 bit ascii.
		/// </summary>
		/// <param name="str">String to test.</param>
		/// <returns></returns>
		public static bool IsAscii(string str)
		{
			// Compares UTF-16 code units, so any char above 127 counts as non-ASCII, and an empty
			// string is ASCII.
			foreach(char c in str){
				// Not a 7bit character
				if(c > 127){
					return false;
				}
			}

			return true;
		}

		#endregion
		
		#region function CreateBoundary

		/// <summary>
		/// Creates new boundary string.
		/// </summary>
		/// <returns>Returns new boundary string.</returns>
		public static string CreateBoundary()
		{
			// A GUID in its default 36-character form with hyphens turned into underscores, so
			// every boundary is 41 characters of hex digits and '_'.
			return "part_" + Guid.NewGuid().ToString().Replace("-","_");
		}

		#endregion

		#region method CreateMessageID

		/// <summary>
		/// Creates new randon Message-ID with big enougn randomness.
		/// </summary>
		/// <returns></returns>
		public static string CreateMessageID()
		{
			// Two independent GUIDs of 32 hex digits each, joined by '@' and wrapped in angle
			// brackets, give a 67-character ID.
			return "<" + Guid.NewGuid().ToString().Replace("-","") + "@" + Guid.NewGuid().ToString().Replace("-","") + ">";
		}

		#endregion
	}
}
