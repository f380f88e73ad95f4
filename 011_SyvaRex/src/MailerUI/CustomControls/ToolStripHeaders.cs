using System.Windows.Forms;

namespace MailerUI.CustomControls
{
    public class ToolStripHeaders : ToolStripControlHost
    {
        public ToolStripHeaders()
            : base((System.Windows.Forms.Control)(new System.Windows.Forms.Panel()))
        {
            Control.Dock = System.Windows.Forms.DockStyle.Fill;
        }
    }
}
