using System;
using System.Text;
using System.Collections.Generic;


namespace Rensalio.Mail
{
	/// <summary>
	/// Represents byte sequence.
	/// </summary>
	/// <remarks>This class is similar to String class.</remarks>
	public sealed class ByteString : ICloneable,IComparable,IComparable<ByteString>,IComparable<string>
	{
		#region Fields

		private byte[]   _string;
		private Encoding _encoding = Encoding.ASCII;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="buff">Byte sequence.</param>
		/// <exception cref="ArgumentNullException">Is raised when <b>buff</b> parameter is null reference.</exception>
	       public ByteString(byte[] buff)
		{
			if(buff != null){
				_string = new byte[buff.Length];
				Buffer.BlockCopy(buff,0,_string,0,buff.Length);
			}
			else{
				throw new ArgumentNullException();
			}
		}       

		/// <summary>
		/// Constructs ByteString object from a string using ASCII encoding.
		/// </summary>
		/// <param name="str">String which converts into byte sequence usign ASCII encoding.</param>
		public ByteString(string str) : this(str,Encoding.ASCII)
		{
		}

		/// <summary>
		/// Initializes new instance of the ByteString class.
		/// </summary>
		/// <param name="buff">Byte buffer.</param>
		/// <param name="offset">Offset in <b>buff</b> from where to start to read.</param>
		/// <param name="count">Number of bytes to read.</param>
		/// <exception cref="ArgumentNullException">Is raised when <b>buff</b> parameter is null reference.</exception>
		public ByteString(byte[] buff,int offset,int count)
		{
			if(buff != null){
				_string = new byte[count];
				Buffer.BlockCopy(buff,offset,_string,0,count);
			}
			else{
				throw new ArgumentNullException();
			}
		}

		/// <summary>
		/// Default constructor.
		///	</summary>
		/// <param name="str">String from what to construct new instance of ByteString.</param>
		/// <param name="encoding">Encoding what to use for string to byte sequence convert. If null then ASCII encoding is used.</param>
		public ByteString(string str,Encoding encoding)
		{
			// Just skip. Let to generate null reference exception
			if(encoding == null){
				_string = _encoding.GetBytes(str);
			}
			else{
				_encoding = encoding;
				_string = _encoding.GetBytes(str);
			}
		}

		#endregion

		#region properties



		/// <summary>
		/// Gets or sets specified byte in string.
		/// </summary>
		public byte this[int index]
		{
			get{ return _string[index]; }
			set{ _string[index] = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Removes all bytes starting from specified location.
		/// </summary>
		/// <param name="index">The first index to remove. Index starts from 0.</param>
		public void Remove(int index)
		{
			if(index < Length && index >= 0){
				Array.Resize(ref _string,index);
			}
			else{
				throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Removes specified number of bytes starting from specified location.
		/// </summary>
		/// <param name="index">Index starts from <b>0</b>.</param>
		/// <param name="length">The number of bytes to remove.</param>
		public void Remove(int index,int length)
		{
			if(index >= 0 && length >= 0 && (index + length) <= _string.Length){
				byte[] head = new byte[index];
				byte[] tail = new byte[Length - (index + length)];

				Buffer.BlockCopy(_string,0,head,0,index);
				Buffer.BlockCopy(_string,index + length,tail,0,Length - (index + length));
				_string = new byte[head.Length + tail.Length];
				Buffer.BlockCopy(head,0,_string,0,head.Length);
				Buffer.BlockCopy(tail,0,_string,head.Length,tail.Length);
			}
			else{
				throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Returns true if the given byte sequence occurs in this byte sequence.  If the specified byte sequence
		/// is an empty byte sequence, <b>true</b> is alwayd returned.
		/// </summary>
		/// <param name="bstr">Byte sequence to seek.</param>
		/// <returns>False if <b>bstr</b> is null or is not found.</returns>
		public bool Contains(ByteString bstr)
		{			
			if(bstr == null){
				return false;
			}
			
			if(IndexOf(bstr) == -1){
				return false;
			}
			else{
				return true;
			}
		}

		/// <summary>
		/// Returns true if this instance begins with a specified byte sequence. 
		/// </summary>
		/// <param name="bstr">The byte sequence  to compare.</param>
		/// <returns>False if <b>bstr</b> is null reference.</returns>
		public bool StartWith(ByteString bstr)
		{
			if(bstr == null){
				return false;  
			}

            if(bstr.Length > Length){
                return false;
            }
			


			for(int i=0;i<bstr.Length;i++){
				if(this[i] != bstr[i]){
					return false;
				}
			}

			return true;
		}

        /// <summary>
        /// Returns true if this instance begins with a specified byte sequence. 
        /// </summary>
        /// <param name="bstr">The byte sequence  to compare.</param>
        /// <param name="ofset">Ofset of this instance from where to start comparing.</param>
        /// <returns>False if <b>bstr</b> is null reference.</returns>
        public bool StartWith(ByteString bstr,int ofset)
        {
            if(bstr == null){
                return false;  
            }

            if ((bstr.Length > Length) ||
                (ofset < 0) ||
                (ofset > Length) ||
                ((ofset + bstr.Length) > Length))
            {
                return false;
            }
            
            for(int i=ofset;i<ofset + bstr.Length;i++)
            {
                if(this[i] != bstr[i-ofset])
                {
                    return false;
                }
            }

            return true;
        }

		private static byte ToUpper(byte p)
		{
			if(p>=97 && p<=122)
			{
				return (byte)(p - 32);
			}
			return p;
		}

		/// <summary>
		/// Gets an uppercase copy of this instance.
		/// </summary>
		/// <returns>An uppercase copy of this instance.</returns>
		public ByteString ToUpper()
		{
			byte charsToUpper = (byte)(97-65);
			byte[] buf = new byte[Length];
			for (int i=0;i<Length;i++)
			{
				if(this[i]>=97 && this[i]<=122)
				{
					buf[i] = (byte) (this[i] - charsToUpper);
				}
				else
				{
					buf[i] = this[i];
				}				
			}
			return (ByteString)buf;
		}

		/// <summary>
		/// Gets an lowercase copy of this instance.
		/// </summary>
		/// <returns>An lowercase copy of this instance. </returns>
		public ByteString ToLower()
		{
			byte charsToLower = (byte)(97-65);
			byte[] buf = new byte[Length];
			for (int i=0;i<Length;i++)
			{
				if(this[i]>=65 && this[i]<=90)
				{
					buf[i] = (byte) (this[i] + charsToLower);
				}
				else
				{
					buf[i] = this[i];
				}
			}
			return (ByteString)buf;
		}
		/// <summary>
		/// Removes all leading space chars.
		/// </summary>
		public ByteString TrimStart()
		{
			for(int i=0;i<Length;i++){
				if(this[i] != (byte)' '){
					byte[] buf = new byte[Length - i];
					Buffer.BlockCopy(_string,i,buf,0,Length - i);
					return new ByteString(buf) { _encoding = _encoding };
				}				
			}

			// Since there are all space-chars.
			return new ByteString("") { _encoding = _encoding };
		}

		/// <summary>
		/// Removes all trailing space chars.
		/// </summary>
		public ByteString TrimEnd()
		{
			for(int i=Length-1;i>=0;i--){
				if(this[i] != (byte)' '){
					byte[] buf = new byte[i+1];
					Buffer.BlockCopy(_string,0,buf,0,i+1);
					return new ByteString(buf) { _encoding = _encoding };
				}
			}

			// Since there are all space-chars.
			return new ByteString("") { _encoding = _encoding };
		}

		/// <summary>
		/// Removes all leading and trailing space chars.
		/// </summary>
		public ByteString Trim()
		{
			byte[] buf = new byte[0];
			for(int i=0;i<Length;i++){
				if(this[i] != (byte)' '){
					buf = new byte[Length - i];
					Buffer.BlockCopy(_string,i,buf,0,Length - i);
					break;
				}				
			}

			for(int i=buf.Length-1;i>=0;i--){
				if(buf[i] != (byte)' '){
					byte[] buf2 = new byte[i+1];
					Buffer.BlockCopy(buf,0,buf2,0,i+1);
					return new ByteString(buf2) { _encoding = _encoding };
				}
			}

			// Since there are all space-chars.
			return new ByteString("") { _encoding = _encoding };
		}

		/// <summary>
		/// Removes all occurrences of the specified byte.
		/// </summary>
		public ByteString Trim(byte element)
		{
			List<byte> collection=new List<byte>();
			for(int i=0;i<Length;i++){
				if(this[i] != element){
					collection.Add(this[i]);
				}				
			}
			return new ByteString(collection.ToArray()) { _encoding = _encoding };
		}

		/// <summary>
		/// Returns true if this instance begins with a specified byte sequence
		/// </summary>
		/// <param name="bstr">The byte sequence  to compare. </param>
		/// <param name="ignoreCase">If true then case isn't significant.</param>
		public bool StartWith(ByteString bstr, bool ignoreCase)
		{
			if(bstr == null){
				return false;  
			}
			if(bstr.Length > Length){
				return false;
			}			
			if(ignoreCase)
			{
				for(int i=0;i<bstr.Length;i++){
					if(ToUpper(this[i]) != ToUpper(bstr[i])){
						return false;
					}
				}
				return true;
			}
			else
			{
				return StartWith(bstr);
			}
		}

		/// <summary>
		/// Returns true if this instance ends with a specified byte sequence. 
		/// </summary>
		/// <param name="bstr">The byte sequence  to compare. </param>
		public bool EndWith(ByteString bstr)
		{
			if(bstr == null){
				return false;  
			}

			if(bstr.Length > Length){
				return false;
			}

			int start = Length - bstr.Length;
			for(int y=bstr.Length-1;y>=0;y--){
				if(this[start + y] != bstr[y]){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true if this instance ends with a specified byte sequence
		/// </summary>
		/// <param name="bstr">The byte sequence  to compare. </param>
		/// <param name="ignoreCase">If true then case isn't significant.</param>
		public bool EndWith(ByteString bstr, bool ignoreCase)
		{
			if(bstr == null){
				return false;  
			}

			if(bstr.Length > Length){
				return false;
			}

			if(ignoreCase)
			{
				int start = Length - bstr.Length;
				for(int y=bstr.Length-1;y>=0;y--){
					if(ToUpper(this[start + y]) != ToUpper(bstr[y])){
						return false;
					}
				}
				return true;
			}
			else
			{
				return EndWith(bstr);
			}
		}

		/// <summary>
		/// Reports the index of the first occurrence of the specified byte sequence in this instance.
		/// </summary>
		/// <param name="bstr">The byte sequence to seek. </param>
		public int IndexOf(ByteString bstr)
		{
			return IndexOf(bstr,0);
		}

		/// <summary>
		/// Reports the index of the first occurrence of the specified byte sequence in this instance.
		/// This method uses Boyer-Moore pattern matching algorithm.
		/// (http://www.ddj.com/articles/1999/9901/9901a/9901a.htm?topic=algorithms) 
		/// </summary>
		/// <param name="bstr">The byte sequence to seek.</param> 
		/// <param name="StartPos">The search starting position.</param>
		public int IndexOf(ByteString bstr,int StartPos)
		{
			//--- Check parameters -------------//
			if(bstr == null){
				return -1;
			}
			if(bstr.Length > Length){
				return -1;
			}
			if(bstr.Length == 0){
				return 0;
			}
			if(StartPos < 0 || StartPos > Length){
				throw new IndexOutOfRangeException();
			}

			//--- Byte position matching -------//          
			int patternLength = bstr.Length;
			int[] charTable = new int[256];
			for(int x=0;x<256;x++){
				charTable[x] = patternLength;
			}

			for(int x = patternLength-1;x >= 0; x--){
				if(charTable[bstr[x]] == patternLength){
					charTable[bstr[x]] = patternLength - x - 1;
				}
			}

			//--- Parse byte buffer -------------//
			int i = StartPos + patternLength -1;
			while(i < Length)
			{
				if(bstr[patternLength -1] != this[i]){
					i += charTable[this[i]];	
				} 
				else
				{
					for(int x = patternLength -1;x>=0;x--)
					{
						if(bstr[x] != this[i - patternLength + x + 1]){
							i++;
							break;
						} 
						else if(x==0){
							return i - patternLength + 1;
						}
					} //- compare loop
				}	//- check if this[i] = bstr[last_pos]			
			} //- parse loop

			return -1;			
		}

		/// <summary>
		/// Reports the index of the last occurrence of the specified byte sequence in this instance.
		/// This method uses Boyer-Moore pattern matching algorithm.
		/// (http://www.ddj.com/articles/1999/9901/9901a/9901a.htm?topic=algorithms) 
		/// </summary>
		/// <param name="bstr">The byte sequence to seek.</param>
		public int LastIndexOf(ByteString bstr)
		{
			//--- Check parameters -------------//
			if(bstr == null){
				return -1;
			}
			if(bstr.Length > Length){
				return -1;
			}
			if(bstr.Length == 0){
				return 0;
			}

			//--- Byte position matching -------//      
			int patternLength = bstr.Length;
			int[] charTable = new int[256];
			for(int x=0;x<256;x++){
				charTable[x] = patternLength;
			}

			for(int x = 0;x < patternLength; x++){
				if(charTable[bstr[x]] == patternLength){
					charTable[bstr[x]] = x;
				}
			}

			
			//--- Parse byte buffer -------------//
			int i = Length - bstr.Length;
			while(i < Length && i > -1)
			{
				
				//- Compare first character.
				if(bstr[0] != this[i]){
					i -= charTable[this[i]];
				} 
				else
				{
					for(int x=0;x<patternLength;x++)
					{
						if(bstr[x] != this[i + x]){
							i --;
							break;
						} 
						else if(x == patternLength-1){
							return i;
						}
					}
				
				} //- Compare first character.

			} //- Parse byte buffer.

			return -1;
		}

		public ByteString Substring(int index,int length)
		{
			if(index < 0 || length < 0 || (index + length) > _string.Length){
				throw new ArgumentOutOfRangeException();
			}

			byte[] buf = new byte[length];
			Buffer.BlockCopy(_string,index,buf,0,length);

			return new ByteString(buf) { _encoding = _encoding };
		}

		public ByteString Substring(int index)
		{
			if(index < 0 || index > _string.Length){
				throw new ArgumentOutOfRangeException();
			}

			byte[] buf = new byte[Length - index];
			Buffer.BlockCopy(_string,index,buf,0,buf.Length);

			return new ByteString(buf) { _encoding = _encoding };
		}

		#endregion

		#region Static Operators

		/// <summary>
		/// Converts Byte[] to ByteString object.
		/// </summary>		
		public static implicit operator ByteString(byte[] buff)
		{
			return new ByteString(buff);
		}

		/// <summary>
		/// Converts ByteString object to Byte[].
		/// </summary>	
		public static implicit operator byte[](ByteString bstr)
		{
			if(bstr == null){
				return null;
			}

			byte[] str = new byte[bstr._string.Length];
			Buffer.BlockCopy(bstr._string,0,str,0,bstr._string.Length);

			return str;
		}
       
		/// <summary>
		/// Converts string to ByteString object.
		/// </summary>		
		public static implicit operator ByteString(string str)
		{
			return new ByteString(str);
		}

		/// <summary>
		/// Converts ByteString object to string.
		/// </summary>
		public static implicit operator string(ByteString bstr)
		{
			if(bstr == null){
				return "";
			}

			return bstr._encoding.GetString(bstr._string);
		}

		/// <summary>
		/// Concatenates bstr1 and bstr2(bstr1 + bstr2).
		/// </summary>
		/// <param name="bstr1">First ByteString.</param>
		/// <param name="bstr2">Second ByteString.</param>
		public static ByteString operator + (ByteString bstr1,ByteString bstr2)
		{
			if(bstr1 == null && bstr2 == null){
				return new ByteString("");
			}
			if(bstr1 == null){
				return new ByteString((byte[])bstr2) { _encoding = bstr2._encoding };
			}
			if(bstr2 == null){
				return new ByteString((byte[])bstr1) { _encoding = bstr1._encoding };
			}

			byte[] buf = new byte[bstr1._string.Length + bstr2._string.Length];
			Buffer.BlockCopy(bstr1._string,0,buf,0,bstr1._string.Length);
			Buffer.BlockCopy(bstr2._string,0,buf,bstr1._string.Length,bstr2._string.Length);

			return new ByteString(buf) { _encoding = bstr1._encoding };
		}            

		/// <summary>
		/// Checkes if specified byte arrays equal.
		/// </summary>
		public static bool operator ==(ByteString bstr1,ByteString bstr2)
		{
			if(Object.Equals(bstr1,null) && Object.Equals(bstr2,null)){
				return true;
			}
			if(Object.Equals(bstr1,null) || Object.Equals(bstr2,null)){
				return false;
			}

			return bstr1.Equals(bstr2);
		}

		/// <summary>
		/// Checkes if specified byte arrays equal.
		/// </summary>
		public static bool operator !=(ByteString bstr1,ByteString bstr2)
		{
			if(Object.Equals(bstr1,null) && Object.Equals(bstr2,null)){
				return false;
			}
			if(Object.Equals(bstr1,null) || Object.Equals(bstr2,null)){
				return true;
			}

			return !bstr1.Equals(bstr2);
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Returns true if obj if has the same type and is equal to this byte array.
		/// </summary>
		public override bool Equals (object o)
		{  
			if(o == null || o.GetType() != GetType()){
				return false;
			}

			ByteString arr = o as ByteString;
			if(arr.Length != Length){
				return false;
			}            
			
			for(int i=0;i<Length;i++){
				if(this[i] != arr[i]){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets HashCode.
		/// </summary>
		public override int GetHashCode()
		{
			int hash1 = (5381<<16) + 5381;
			int hash2 = hash1;  

			int c;
			int x = 0;
			for(int len = Length;len > 0;len -= 4){
				c = this[x];
				hash1 = ((hash1 << 5) + hash1) + (hash1 >> 27) ^ c;
				
				if(len <= 2){
					break;
				}
			  
				c = this[x+1];
				hash2 = ((hash2 << 5) + hash2) + (hash2 >> 27) ^ c;
				x += 2;
			}

			return (hash1 + (hash2 * 1566083941));
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clones this object.
		/// </summary>
		public object Clone()
		{
			ByteString clone = new ByteString(_string);
			clone._encoding = _encoding;
			return clone;
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares this insatnce to another object of the same type and returns an integer 
		/// that indicates whether this instance precedes, follows, or appears in the same position 
		/// in the sort order as the specified ByteString.
		/// </summary>
		public int CompareTo (ByteString other)
		{
			if(other == null){
				return 1;
			}

			if(other.Length != Length){
				for(int i=0;i<Math.Min(other.Length,Length);i++){
					if(this[i] != other[i]){
						return this[i] - other[i];
					}
				}

				return (other.Length > Length ? -1 : 1);
			}
			else{
				for(int i=0;i<other.Length;i++){
					if(this[i] != other[i]){
						return this[i] - other[i];
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Compares this instance to another object and returns an integer that indicates whether this instance 
		/// precedes, follows, or appears in the same position in the sort order as the object.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj == null){
				return 1;
			}

			if((obj == null || obj.GetType() != GetType())){
				throw new ArgumentException();
			}

			return CompareTo(obj as ByteString);
		}


		#endregion  

		#region IComparable<string> Members

		public int CompareTo(string other)
		{
			if(other == null){
				return 1;
			}

			ByteString bstr = new ByteString(_encoding.GetBytes(other));
			return CompareTo(bstr);
		}

		#endregion
        
		#region Properties Implementation

		/// <summary>
		/// Gets numbers of bytes in this instance.
		/// </summary>
		public int Length
		{
			get{ return _string.Length; }
		}

		/// <summary>
		/// Gets if byte sequence is empty.
		/// </summary>
		public bool IsEmpty()
		{
			if(Length == 0){
				return true;
			}
			else{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Copies the specified number of bytes from this buffer to the start of target buffer.
		/// </summary>
		/// <param name="bstr">Destination buffer.</param>
		/// <param name="destOffset">Offset in this buffer from where to start copying.</param>
		/// <param name="count">Number of bytes to copy.</param>
		/// <exception cref="ArgumentNullException">Raised when bstr is null reference.</exception>
		public void CopyTo(ByteString bstr,int destOffset,int count)
		{
			if(bstr == null){
				throw new ArgumentNullException();
			}
			if(bstr.Length < count){
				throw new IndexOutOfRangeException();
			}
			Buffer.BlockCopy(_string,destOffset,bstr._string,0,count);
		}
		
		/// <summary>
		/// Splits current buffer in maximum specified number of parts. Splitters are not returned.
		/// </summary>
		/// <param name="bt">Byte which acts as splitter.</param>
		/// <param name="count">Maximum number of parts to split.</param>
		public ByteString[] Split(byte bt,int count)
		{
			if(count < 0){
				throw new ArgumentOutOfRangeException();
			}

			List<ByteString> splitted = new List<ByteString>();

			//--- Parse byte[] buffer
			int lastSplitter = 0;
			for(int i=0;i<Length;i++){
				if(_string[i] == bt){					
					if(splitted.Count >= (count-1)){
						break;
					}
					byte[] part = new byte[i - lastSplitter];
					Buffer.BlockCopy(_string,lastSplitter,part,0,part.Length);
					splitted.Add(part);
					lastSplitter = i + 1;
				}
			}

			// Revert left bytes after splitter.
			if(lastSplitter <= this.Length-1){
				byte[] part = new byte[_string.Length - lastSplitter];
				Buffer.BlockCopy(_string,lastSplitter,part,0,part.Length);
				splitted.Add(part);
			}

			return splitted.ToArray();
		}

		/// <summary>
		/// Splits current buffer in parts. Splitters are not returned.
		/// </summary>
		/// <param name="bt">Byte which acts as splitter.</param>		
		public ByteString[] Split(byte bt)
		{
			List<ByteString> splitted = new List<ByteString>();

			//--- Parse byte[] buffer
			int lastSplitter = 0;
			for(int i=0;i<Length;i++){
				if(_string[i] == bt){					
					byte[] part = new byte[i - lastSplitter];
					Buffer.BlockCopy(_string,lastSplitter,part,0,part.Length);
					splitted.Add(part);
					lastSplitter = i + 1;
				}
			}

			// Revert left bytes after splitter.
			if(lastSplitter <= this.Length-1){
				byte[] part = new byte[_string.Length - lastSplitter];
				Buffer.BlockCopy(_string,lastSplitter,part,0,part.Length);
				splitted.Add(part);
			}

			return splitted.ToArray();
		}

		/// <summary>
		/// Directly attaches the buffer without copying it. Use with caution.
		/// </summary>
		/// <param name="p">Buffer to attach.</param>
		internal void Attach(byte[] p)
		{
			_string = p;
		}
	    
		/// <summary>
		/// Encodes current bytes with base64.
		/// </summary>
		public ByteString ToBase64()
		{
			return (ByteString)Convert.ToBase64String(this);
		}

		/// <summary>
		/// Decodes base64 byte sequence.
		/// </summary>
		/// <param name="bstr">Base64 encoded byte sequence.</param>
		public static ByteString FromBase64(ByteString bstr)
		{
			return new ByteString(Convert.FromBase64String((string)bstr));
		}

	}
}
