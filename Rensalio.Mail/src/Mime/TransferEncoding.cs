using System;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// String coding types.
	/// </summary>
	public enum TransferEncoding
	{
		#region Members

		/// <summary>
		/// Quoted-Printable coding.
		/// </summary>
		QuotedPrintable,

		/// <summary>
		/// BASE64 coding.
		/// </summary>
		Base64,		

		/// <summary>
		/// Seven bit tranfer mode.
		/// </summary>
		SevenBit,

		/// <summary>
		/// Eight bit tranfer mode.
		/// </summary>
		EightBit,

		/// <summary>
		/// BinarySent.
		/// </summary>
		Binary,

		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = -1,

		/// <summary>
		/// Do not specify.
		/// </summary>
		NotSpec = -2
		#endregion
	}
}
