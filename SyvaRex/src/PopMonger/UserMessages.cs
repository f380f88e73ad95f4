/*
 * Messages the inbound pages show the user in more than one place.
 */
using System.Windows.Forms;

namespace SyvaRex.PopMonger
{
    public static class UserMessages
    {
        /// <summary>
        /// Tells the user that a disabled mailbox is not checked
        /// </summary>
        public static void MailBoxNotActive()
        {
            MessageBox.Show("The Mailbox is not active. Activate it on the Mailbox page before checking it.",
                "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
