/*
 * A split container that paints itself double-buffered and repaints fully on resize. It reports
 * itself as never focused and ignores focus gains.
 */
using System;
using System.Windows.Forms;

namespace SyvaRex.Components
{
    public class NoFocusedSplitter : SplitContainer
    {
        public NoFocusedSplitter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Any code reading Focused on this control gets false, even while it actually holds input
        /// focus.
        /// </summary>
        public override bool Focused
        {
            get { return false; }
        }
        //Because your control cannot and will never be focused.
        protected override void OnGotFocus(EventArgs e) { /*Do nothing*/}
    }
}
