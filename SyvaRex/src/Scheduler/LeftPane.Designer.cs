namespace SyvaRex.Scheduler
{
    partial class LeftPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SyvaRex.Components.OptimizedTreeView mainTreeView;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip cmsSheduler;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ContextMenuStrip cmsShedulerTask;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip = new System.Windows.Forms.ToolTip(components);
            cmsSheduler = new System.Windows.Forms.ContextMenuStrip(components);
            cmsShedulerTask = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            mainTreeView = new SyvaRex.Components.OptimizedTreeView();
            cmsSheduler.SuspendLayout();
            cmsShedulerTask.SuspendLayout();
            SuspendLayout();
            // 
            // toolTip
            // 
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 300;
            toolTip.ReshowDelay = 100;
            // 
            // cmsSheduler
            // 
            cmsSheduler.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiAdd });
            cmsSheduler.Name = "cmsSheduler";
            cmsSheduler.Size = new System.Drawing.Size(105, 26);
            cmsSheduler.Opening += new System.ComponentModel.CancelEventHandler(cmsSheduler_Opening);
            // 
            // cmsShedulerTask
            // 
            cmsShedulerTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiDelete });
            cmsShedulerTask.Name = "cmsShedulerTask";
            cmsShedulerTask.Size = new System.Drawing.Size(153, 48);
            cmsShedulerTask.Opening += new System.ComponentModel.CancelEventHandler(cmsShedulerTask_Opening);
            // 
            // tsmiAdd
            // 
            tsmiAdd.Name = "tsmiAdd";
            tsmiAdd.Size = new System.Drawing.Size(152, 22);
            tsmiAdd.Text = "Add";
            tsmiAdd.Click += new System.EventHandler(tsmiAdd_Click);
            // 
            // tsmiDelete
            // 
            tsmiDelete.Name = "tsmiDelete";
            tsmiDelete.Size = new System.Drawing.Size(116, 22);
            tsmiDelete.Text = "Delete";
            tsmiDelete.Click += new System.EventHandler(tsmiDelete_Click);
            // 
            // mainTreeView
            // 
            mainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            mainTreeView.HideSelection = false;
            mainTreeView.HotTracking = true;
            mainTreeView.Location = new System.Drawing.Point(0, 0);
            mainTreeView.Name = "mainTreeView";
            mainTreeView.ShowNodeToolTips = true;
            mainTreeView.Size = new System.Drawing.Size(271, 301);
            mainTreeView.TabIndex = 1;
            mainTreeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(mainTreeView_NodeMouseHover);
            mainTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(mainTreeView_MouseMove);
            mainTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(mainTreeView_NodeMouseClick);
            mainTreeView.MouseLeave += new System.EventHandler(mainTreeView_MouseLeave);
            // 
            // LeftPane
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(mainTreeView);
            Name = "LeftPane";
            Size = new System.Drawing.Size(271, 301);
            cmsSheduler.ResumeLayout(false);
            cmsShedulerTask.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
