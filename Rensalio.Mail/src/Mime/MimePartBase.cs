/*
 * Abstract root for MIME parts; its protected constructor allows only subclasses.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Mime
{
	public abstract class MimePartBase
	{
		#region Constructors

		protected MimePartBase()
        {
        }
		#endregion

	}

}
