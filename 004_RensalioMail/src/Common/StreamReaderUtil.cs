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
            byte num = 0;
            int val = this._str.ReadByte();
            while (val > -1)
            {
                ms.WriteByte((byte) val);
                if ((num == 13) && (((byte) val) == 10))
                {
                    ms.SetLength(ms.Length - 2L);
                    return new ByteString(ms.ToArray());
                }
                num = (byte) val;
                val = this._str.ReadByte();
            }
            if (ms.Length > 0L)
            {
                return new ByteString(ms.ToArray());
            }
            return null;
        }
    }
}
