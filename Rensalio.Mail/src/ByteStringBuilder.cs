/*
 * Collects bytes in a growable array and turns them into a ByteString. _array is the buffer, whose
 * length is Capacity, and _length counts the bytes in use. Append writes after those bytes,
 * growing the buffer first when needed, and ToByteString copies out only the bytes in use.
 */
namespace Rensalio.Mail
{
    using System;

    public class ByteStringBuilder
    {
        private byte[] _array;
        private int _length;

        public ByteStringBuilder()
        {
            this._length = 0;
            this._array = new byte[0];
        }

        public ByteStringBuilder(ByteString bstr)
        {
            if (! (bstr == null))
            {
                this._length = bstr.Length;
                this._array = new byte[this.Count];
                Buffer.BlockCopy( (byte[])bstr, 0, this._array, 0, this.Count);
            }
            else
            {
                this._length = 0;
                this._array = new byte[0];
            }
        }

        public ByteStringBuilder(int count)
        {
            this._length = 0;
            this._array = new byte[count];
        }

        public void Append(byte value)
        {
            // A full buffer doubles in size, starting from one byte, so single appends grow the
            // capacity to 1, 2, 4, 8.
            if (this.Count == this.Capacity)
            {
                if (this.Capacity == 0)
                {
                    Array.Resize<byte>(ref this._array, 1);
                }
                else
                {
                    Array.Resize<byte>(ref this._array, 2 * this.Count);
                }
            }
            this._array[this.Count] = value;
            this._length++;
        }

        public void Append(ByteString bstr)
        {
            if (! (bstr == null))
            {
                // Grows to twice the capacity or to exactly what is needed, whichever is larger;
                // capacity 4 holding 3 bytes plus 10 new bytes grows to 13.
                if ((this.Capacity - this.Count) < bstr.Length)
                {
                    Array.Resize<byte>(ref this._array, Math.Max(2 * this.Capacity, bstr.Length + this.Count));
                }
                Buffer.BlockCopy((byte[])bstr, 0, this._array, this._length, bstr.Length);
                this._length += bstr.Length;
            }
        }

        public void Append(ByteString bstr, int offset, int count)
        {
            if (! (bstr == null))
            {
                // The range must lie inside bstr, otherwise IndexOutOfRangeException is thrown; a
                // null bstr is ignored.
                if (((offset >= 0) && (count >= 0)) && ((offset + count) <= bstr.Length))
                {
                    if ((this.Capacity - this.Count) < count)
                    {
                        // Growth uses the whole source length, which is at least count, so the
                        // slice always fits.
                        Array.Resize<byte>(ref this._array, Math.Max(2 * this.Capacity, bstr.Length + this.Count));
                    }
                    Buffer.BlockCopy((byte[])bstr, offset, this._array, this.Count, count);
                    this._length += count;
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
        }

        public int Count
        {
            get
            {
                return this._length;
            }
        }

        public int Capacity
        {
            get
            {
                return this._array.Length;
            }
        }

        /// <summary>
        /// Indexes the buffer directly, so any position below Capacity, not only below Count, can
        /// be read or written.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                return this._array[index];
            }
            set
            {
                this._array[index] = value;
            }
        }

        /// <summary>
        /// Keeps the buffer and its bytes; later appends overwrite them from the start.
        /// </summary>
        public void Reset()
        {
            this._length = 0;
        }

        public ByteString ToByteString()
        {
            byte[] dst = new byte[this.Count];
            Buffer.BlockCopy(this._array, 0, dst, 0, this.Count);
            return new ByteString(dst);
        }
    }
}
