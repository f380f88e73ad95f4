namespace Rensalio.Mail.Mime
{
	using System;
	using System.IO;
	using System.Text;
    using Rensalio.Common;
	/// <summary>
	/// Represents base class for mail headers, e.g. the From header.
	/// </summary>
	public abstract class MailHeader : ICloneable
	{
        public abstract string Name { get; set; }

        public abstract string Value { get; set; }

        public abstract void FillFromRowData(ByteString bstr);

		public abstract void ContentStream(Stream str);

        public abstract Encoding HeaderEncoding { get; set; }
     
        public abstract object Clone();
  	}
}
