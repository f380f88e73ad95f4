/*
 * A stack strip that can clear the checked state of all its button items, leaving other item kinds
 * untouched.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Samples;
using System.ComponentModel.Design;

namespace SyvaRex.Components
{
    public class OverflowStackStrip : BaseStackStrip
    {
        public void UncheckAll()
        {
            foreach (ToolStripItem item in Items)
            {
                if (item is ToolStripButton)
                    ((ToolStripButton)item).Checked = false;
            }
        }
    }
}
