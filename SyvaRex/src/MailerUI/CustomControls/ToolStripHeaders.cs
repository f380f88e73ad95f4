/*
 * Hosts a new empty Panel in a tool strip, docked to fill the host item.
 */
using System.Windows.Forms;

namespace MailerUI.CustomControls
{
    public class ToolStripHeaders : ToolStripControlHost
    {
        public ToolStripHeaders()
            : base(new System.Windows.Forms.Panel())
        {
            Control.Dock = System.Windows.Forms.DockStyle.Fill;
        }
    }
}
