using System;

namespace Rensalio.Mail.Mime
{
    /// <summary>
	/// This enum represents a existing MIME types.
	/// </summary>
	[FlagsAttribute]
	public enum MimeMediaTypes
	{
		#region Members

		/// <summary>
		/// Unknown mime media type.
		/// </summary>
		Unknown = 0,
		
		/// <summary>
		/// Text.
		/// </summary>
		Text = 0x00000001,

		/// <summary>
		/// Plain text.
		/// </summary>
		Text_plain = 0x00000003,

		/// <summary>
		/// HTML text.
		/// </summary>
		Text_html = 0x00000005,

		/// <summary>
		/// XML text.
		/// </summary>
		Text_xml = 0x00000007,

		/// <summary>
		/// RTF text
		/// </summary>
		Text_rtf = 0x00000009,

		/// <summary>
		/// Imaghe content media type.
		/// </summary>
		Image = 0x10000000,

		/// <summary>
		/// Audio content media type.
		/// </summary>
		Audio = 0x20000000,

		/// <summary>
		/// Video content media type.
		/// </summary>
		Video = 0x30000000,

		/// <summary>
		/// Application like pdf,octat-stream.
		/// </summary>
		Application = 0x40000000,

		/// <summary>
		/// Message content media type.
		/// </summary>
		Message = 0x50000000,

		/// <summary>
		/// Message/RFC822 subtype message.
		/// </summary>        
		Message_rfc822 = 0x51000000,

		/// <summary>
		/// Defines a Multipart content type .
		/// </summary>
		Multipart = 0x00000010,

		/// <summary>
		/// Multipart mixed MIME content sub-type
		/// </summary>
		Multipart_mixed = Multipart + 1,
		
		/// <summary>
		/// Multipart alternative MIME content sub-type
		/// </summary>
		Multipart_alternative = Multipart + 2,

		/// <summary>
		/// Multipart parallel MIME content sub-type
		/// </summary>
		Multipart_parallel = Multipart + 3,
	
		/// <summary>
		/// Multipart related MIME content sub-type
		/// </summary>
		Multipart_related = Multipart + 4,

		/// <summary>
		/// Multipart signed MIME content sub-type.
		/// </summary>
		Multipart_signed = Multipart + 5,

		/// <summary>
		/// Multipart/report MIME content sub-type.
		/// </summary>
		Multipart_report = Multipart + 6
		#endregion
	}
}
