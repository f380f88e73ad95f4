/*
 * Reads CRLF-terminated lines from the wrapped stream one byte at a time. Each line comes back as
 * a ByteString without its terminator, and each ReadLine call continues where the previous one
 * stopped.
 */
namespace Rensalio.Mail.Common
{
    using System;
    using System.IO;

    public sealed class StreamReaderUtil
    {
        private Stream _str;

        public StreamReaderUtil(Stream str)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            this._str = str;
        }

        public ByteString ReadLine()
        {
            MemoryStream ms = new MemoryStream();
            byte previous = 0;
            int current = this._str.ReadByte();
            while (current > -1)
            {
                ms.WriteByte((byte) current);
                // Only a CR followed directly by LF ends a line. A lone CR or LF stays in the
                // data, so "A\nB\r\n" yields "A\nB".
                if ((previous == 13) && (((byte) current) == 10))
                {
                    ms.SetLength(ms.Length - 2L);
                    return new ByteString(ms.ToArray());
                }
                previous = (byte) current;
                current = this._str.ReadByte();
            }
            if (ms.Length > 0L)
            {
                return new ByteString(ms.ToArray());
            }
            // Null means the stream ended with nothing read. A last line without CRLF is still
            // returned.
            return null;
        }
    }
}
