/*
 * A tool strip that repaints its bottom edge in its own background colour and returns the text of
 * its enabled items as its string form.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SyvaRex.PopMonger.FilterControl
{
  public class CoolToolStrip : ToolStrip
  {
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      using (SolidBrush sb = new SolidBrush(this.BackColor))
      {
        Rectangle r = this.ClientRectangle;
        // Covers the bottom two pixel rows, for example rows 28 and 29 when the strip is 30 pixels
        // high.
        r.Y = r.Bottom - 2;
        r.Height = 2;

        e.Graphics.FillRectangle(sb, r);
      }
    }

    public override string ToString()
    {
      string result = string.Empty;
      foreach (ToolStripItem tsi in this.Items)
      {
        // Enabled drop-down buttons are counted whether or not they are visible; any other item
        // must be both visible and enabled.
        if (tsi is ToolStripDropDownButton && tsi.Enabled)
        {
          result += tsi.Text;
        }
        else if(tsi.Visible && tsi.Enabled)
        {
          result += tsi.Text;
        }
      }
      return result;
    }
  }
}
