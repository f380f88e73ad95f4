/*
 * Accepts any message and always reports success without sending or storing it.
 */
namespace Rensalio.Mail.Local
{
    using Rensalio.Mail.Mime;

    public class LocalSender
    {
        public bool Send(MailMessage message)
        {
            return true;
        }
    }
}
