/*
 * Abstract base for alternate views, adding nothing to the MIME part base.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Mime
{
    public abstract class AlternateView : MimePartBase
    {
    }
}
