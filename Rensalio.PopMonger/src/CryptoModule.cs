/*
 * Decodes Base64 text and byte data, padding input whose length is not a multiple of four with '='
 * before decoding. Base64DecodeString round-trips through the given encoding: characters to bytes,
 * Base64 decode, then bytes back to characters.
 */
using System;
using System.CodeDom.Compiler;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Rensalio.Mail;

namespace Rensalio.PopMonger
{
    public static class CryptoModule
    {
        public static string DecodeOldProjectFiled(string str)
        {
            return "";
        }

        public static string Base64DecodeString(string str, Encoding enc)
        {            
            if (str == null || enc == null)
                throw new ArgumentNullException();
            return enc.GetString(Base64DecodeData(enc.GetBytes(str)));
        }
        public static byte[] Base64DecodeData(byte[] data)
        {
            // Null input yields an empty array rather than an exception.
            if (data == null)
                return (new byte[0]);
            // для обработки поврежденных данных (которые не поддающиеся корректировки другими методами)
            if (data.Length % 4 != 0)
            {
                ByteStringBuilder bsb = new ByteStringBuilder(data);
                while (bsb.Count % 4 != 0)
                    bsb.Append("=");
                data = bsb.ToByteString();
            }
            // The input is streamed through FromBase64Transform into a memory buffer, and ToArray
            // returns everything written to it regardless of Position.
            using (MemoryStream output = new MemoryStream())
            {
                FromBase64Transform trans = new FromBase64Transform();
                CryptoStream cStream = new CryptoStream(output, trans, CryptoStreamMode.Write);
                cStream.Write(data, 0, data.Length);
                cStream.Flush();
                output.Position = 0;
                return (output.ToArray());
            }
        }
    }
}
