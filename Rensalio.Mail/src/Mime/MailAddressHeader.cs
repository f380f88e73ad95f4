/*
 * Declares an empty header class with only a default constructor.
 */

namespace Rensalio.Mail.Mime
{
    public class MailAddressHeader
    {
        public MailAddressHeader()
        {
        }
    }
}
