/*
 * Declares an empty header class with only a default constructor.
 */
using LumiSoft.Net.Mime;

namespace Rensalio.Mail.Mime
{
    public class MailAddressHeader
    {
        public MailAddressHeader()
        {
        }
    }
}
