/*
 * A panel that paints itself, with all painting in WM_PAINT and double-buffered to avoid flicker.
 */
using System.Windows.Forms;

namespace SyvaRex.Components
{
    public class EmptyPanel : Panel
    {
        public EmptyPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }
    }
}
