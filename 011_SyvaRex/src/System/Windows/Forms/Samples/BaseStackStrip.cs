/*
 * A tool strip that stacks its buttons one under another, each as wide as the strip, as the
 * section buttons at the foot of the left spine.
 */
using System.Drawing;

namespace System.Windows.Forms.Samples
{
    public class BaseStackStrip : ToolStrip
    {
        public BaseStackStrip()
        {
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            GripStyle = ToolStripGripStyle.Hidden;
            CanOverflow = false;
            Dock = DockStyle.Bottom;
            AutoSize = true;
            ImageScalingSize = new Size(24, 24);
            Padding = new Padding(0);
            RenderMode = ToolStripRenderMode.System;
        }

        /// <summary>
        /// Adds a full-width button with an image and a caption.
        /// </summary>
        public ToolStripButton AddStackButton(string text, Image image, object tag)
        {
            ToolStripButton button = new ToolStripButton(text, image);
            button.Tag = tag;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.ImageScaling = ToolStripItemImageScaling.None;
            button.AutoSize = false;
            button.Size = new Size(Width, 32);
            button.Font = new Font(Font, FontStyle.Bold);
            Items.Add(button);
            return button;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (ToolStripItem item in Items)
            {
                item.Width = Width - Padding.Horizontal;
            }
        }
    }
}
