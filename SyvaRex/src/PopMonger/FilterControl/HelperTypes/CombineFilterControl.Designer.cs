namespace SyvaRex.PopMonger.FilterControl.HelperTypes {
    partial class CombineFilterControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CombineFilterControl));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripOperation = new CoolToolStrip();
            this.tlOperation = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbAND = new System.Windows.Forms.ToolStripMenuItem();
            this.tbOR = new System.Windows.Forms.ToolStripMenuItem();
            this.tbGroupAnd = new System.Windows.Forms.ToolStripMenuItem();
            this.tbGroupOR = new System.Windows.Forms.ToolStripMenuItem();
            this.tbGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tbSingle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDelete = new CoolToolStrip();
            this.tlDelete = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStripOperation.SuspendLayout();
            this.toolStripDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.filterPanel, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.panel3, 2, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 10);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(530, 25);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStripOperation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(41, 25);
            this.panel1.TabIndex = 0;
            // 
            // filterPanel
            // 
            this.filterPanel.AutoSize = true;
            this.filterPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.filterPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.filterPanel.Location = new System.Drawing.Point(41, 0);
            this.filterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.filterPanel.MinimumSize = new System.Drawing.Size(450, 2);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(450, 2);
            this.filterPanel.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.toolStripDelete);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(500, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(30, 25);
            this.panel3.TabIndex = 2;
            // 
            // toolStripOperation
            // 
            this.toolStripOperation.AutoSize = false;
            this.toolStripOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripOperation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlOperation});
            this.toolStripOperation.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripOperation.Location = new System.Drawing.Point(0, 0);
            this.toolStripOperation.Name = "toolStripOperation";
            this.toolStripOperation.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripOperation.Size = new System.Drawing.Size(41, 25);
            this.toolStripOperation.TabIndex = 0;
            this.toolTip.SetToolTip(this.toolStripOperation, "Choose type of union");
            // 
            // tlOperation
            // 
            this.tlOperation.AutoToolTip = false;
            this.tlOperation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlOperation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbAND,
            this.tbOR,
            this.tbGroupAnd,
            this.tbGroupOR,
            this.tbGroup,
            this.tbSingle});
            this.tlOperation.Image = ((System.Drawing.Image)(resources.GetObject("tlOperation.Image")));
            this.tlOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlOperation.Name = "tlOperation";
            this.tlOperation.Size = new System.Drawing.Size(44, 17);
            this.tlOperation.Text = " AND";
            this.tlOperation.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tlOperation.TextChanged += new System.EventHandler(this.tlOperation_TextChanged);
            // 
            // tbAND
            // 
            this.tbAND.Name = "tbAND";
            this.tbAND.Size = new System.Drawing.Size(144, 22);
            this.tbAND.Text = "AND";
            this.tbAND.Click += new System.EventHandler(this.ANDOnClick);
            // 
            // tbOR
            // 
            this.tbOR.Name = "tbOR";
            this.tbOR.Size = new System.Drawing.Size(144, 22);
            this.tbOR.Text = "OR";
            this.tbOR.Click += new System.EventHandler(this.OROnClick);
            // 
            // tbGroupAnd
            // 
            this.tbGroupAnd.Name = "tbGroupAnd";
            this.tbGroupAnd.Size = new System.Drawing.Size(144, 22);
            this.tbGroupAnd.Text = "GROUP AND";
            this.tbGroupAnd.Click += new System.EventHandler(this.TbGroupAndOnClick);
            // 
            // tbGroupOR
            // 
            this.tbGroupOR.Name = "tbGroupOR";
            this.tbGroupOR.Size = new System.Drawing.Size(144, 22);
            this.tbGroupOR.Text = "GROUP OR";
            this.tbGroupOR.Click += new System.EventHandler(this.GroupOROnClick);
            // 
            // tbGroup
            // 
            this.tbGroup.Name = "tbGroup";
            this.tbGroup.Size = new System.Drawing.Size(144, 22);
            this.tbGroup.Text = "GROUP";
            this.tbGroup.Click += new System.EventHandler(this.TbGroupOnClick);
            // 
            // tbSingle
            // 
            this.tbSingle.Name = "tbSingle";
            this.tbSingle.Size = new System.Drawing.Size(144, 22);
            this.tbSingle.Text = "SINGLE";
            this.tbSingle.Click += new System.EventHandler(this.TbSingleOnClick);
            // 
            // toolStripDelete
            // 
            this.toolStripDelete.AutoSize = false;
            this.toolStripDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlDelete});
            this.toolStripDelete.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripDelete.Location = new System.Drawing.Point(0, 0);
            this.toolStripDelete.Name = "toolStripDelete";
            this.toolStripDelete.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripDelete.Size = new System.Drawing.Size(30, 25);
            this.toolStripDelete.TabIndex = 49;
            this.toolTip.SetToolTip(this.toolStripDelete, "Delete criteria");
            this.toolStripDelete.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TsDeleteItemOnClick);
            // 
            // tlDelete
            // 
            this.tlDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlDelete.Image = ((System.Drawing.Image)(resources.GetObject("tlDelete.Image")));
            this.tlDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlDelete.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.tlDelete.Name = "tlDelete";
            this.tlDelete.Size = new System.Drawing.Size(23, 20);
            // 
            // CombineFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CombineFilterControl";
            this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.Size = new System.Drawing.Size(530, 45);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.toolStripOperation.ResumeLayout(false);
            this.toolStripOperation.PerformLayout();
            this.toolStripDelete.ResumeLayout(false);
            this.toolStripDelete.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel filterPanel;
        private CoolToolStrip toolStripOperation;
        private System.Windows.Forms.ToolStripDropDownButton tlOperation;
        private System.Windows.Forms.ToolStripMenuItem tbAND;
        private System.Windows.Forms.ToolStripMenuItem tbOR;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel3;
        private CoolToolStrip toolStripDelete;
        private System.Windows.Forms.ToolStripButton tlDelete;
        private System.Windows.Forms.ToolStripMenuItem tbGroupAnd;
        private System.Windows.Forms.ToolStripMenuItem tbGroupOR;
        private System.Windows.Forms.ToolStripMenuItem tbGroup;
        private System.Windows.Forms.ToolStripMenuItem tbSingle;
    }
}
