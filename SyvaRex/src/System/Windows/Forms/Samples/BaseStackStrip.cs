/*
 * A tool strip that stacks its buttons one under another, each as wide as the strip, as the
 * section buttons at the foot of the left spine. It lies docked to the left of its holder, which
 * makes it vertical (Mono lays a strip docked at the top or bottom out in one row), and is as high
 * as its buttons (StackHeight).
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
            Dock = DockStyle.Left;
            AutoSize = false;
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

        /// <summary>
        /// The height of the buttons stacked.
        /// </summary>
        public int StackHeight
        {
            get
            {
                int height = Padding.Vertical + 2;
                foreach (ToolStripItem item in Items)
                {
                    height += item.Height + item.Margin.Vertical;
                }
                return height;
            }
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
