/*
 * Holds mail bodies as a plain list visible only inside this assembly.
 */
namespace Rensalio.PopMonger.MailBodys
{
    internal class MailBodiesCollection : System.Collections.Generic.List<HelperClass.MailBody>
    {
        public MailBodiesCollection()
        {
        }
    }
}
