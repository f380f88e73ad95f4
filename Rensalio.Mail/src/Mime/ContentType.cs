/*
 * Declares write-only Boundary, CharSet, MediaType and Name properties; the class keeps no state
 * for any of them.
 */
namespace Rensalio.Mail.Mime
{
    public class ContentType
    {
        public string Boundary
        {
            set
            {
            }
        }

        public string CharSet
        {
            set
            {
            }
        }

        public string MediaType
        {
            set
            {
            }
        }

        public string Name
        {
            set
            {
            }
        }
    }
}
