using Rensalio.Mail;
using Rensalio.Mail.Mime;

namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Represents a collection of linked resources within a MIME entity object.
	/// </summary>
	public class LinkedResourceCollection
	{
		public LinkedResourceCollection()
		{
		}
	}

}
