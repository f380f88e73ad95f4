namespace SyvaRex.OutBounds
{
    partial class LeftPane
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OutboundsStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutBoundStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTreeView = new SyvaRex.Components.OptimizedTreeView();
            this.OutboundsStrip.SuspendLayout();
            this.OutBoundStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // OutboundsStrip
            // 
            this.OutboundsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
            this.OutboundsStrip.Name = "OutboundsStrip";
            this.OutboundsStrip.Size = new System.Drawing.Size(126, 26);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.addToolStripMenuItem.Text = "Add mail";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // OutBoundStrip
            // 
            this.OutBoundStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.OutBoundStrip.Name = "OutBoundStrip";
            this.OutBoundStrip.Size = new System.Drawing.Size(153, 48);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete mail";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // mainTreeView
            // 
            this.mainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTreeView.HideSelection = false;
            this.mainTreeView.HotTracking = true;
            this.mainTreeView.Indent = 19;
            this.mainTreeView.Location = new System.Drawing.Point(0, 0);
            this.mainTreeView.Name = "mainTreeView";
            this.mainTreeView.Size = new System.Drawing.Size(271, 301);
            this.mainTreeView.TabIndex = 1;
            this.mainTreeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.mainTreeView_NodeMouseHover);
            this.mainTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainTreeView_MouseMove);
            this.mainTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.mainTreeView_NodeMouseClick);
            this.mainTreeView.MouseLeave += new System.EventHandler(this.mainTreeView_MouseLeave);
            // 
            // LeftPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTreeView);
            this.Name = "LeftPane";
            this.Size = new System.Drawing.Size(271, 301);
            this.OutboundsStrip.ResumeLayout(false);
            this.OutBoundStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private SyvaRex.Components.OptimizedTreeView mainTreeView;
        private System.Windows.Forms.ContextMenuStrip OutboundsStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip OutBoundStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    }
}
