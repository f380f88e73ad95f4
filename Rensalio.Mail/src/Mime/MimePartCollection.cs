using System.Collections.Generic;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Represent collection of MimePart.
	/// </summary>
	public class MimePartCollection : List<MimePart>
	{}	
}
