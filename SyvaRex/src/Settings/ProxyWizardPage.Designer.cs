namespace SyvaRex.Settings
{
    partial class ProxyWizardPage    
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.dataGridViewProxys = new System.Windows.Forms.DataGridView();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelProxys = new System.Windows.Forms.Label();
            this.labelProxyServersSetup = new System.Windows.Forms.Label();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.contextMenuStripAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripExisting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProxys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStripAdd.SuspendLayout();
            this.contextMenuStripExisting.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewProxys
            // 
            this.dataGridViewProxys.AllowUserToAddRows = false;
            this.dataGridViewProxys.AllowUserToDeleteRows = false;
            this.dataGridViewProxys.AllowUserToResizeRows = false;
            this.dataGridViewProxys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewProxys.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewProxys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProxys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colServer,
            this.colAccount});
            this.dataGridViewProxys.Location = new System.Drawing.Point(20, 131);
            this.dataGridViewProxys.MultiSelect = false;
            this.dataGridViewProxys.Name = "dataGridViewProxys";
            this.dataGridViewProxys.ReadOnly = true;
            this.dataGridViewProxys.RowHeadersVisible = false;
            this.dataGridViewProxys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewProxys.Size = new System.Drawing.Size(517, 255);
            this.dataGridViewProxys.TabIndex = 2;
            this.dataGridViewProxys.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewProxys_CellMouseClick);
            this.dataGridViewProxys.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProxys_CellDoubleClick);
            this.dataGridViewProxys.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewProxys_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SyvaRex.Properties.Resources.logo;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(20, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(79, 101);
            this.pictureBox1.TabIndex = 35;
            this.pictureBox1.TabStop = false;
            // 
            // labelProxys
            // 
            this.labelProxys.AutoSize = true;
            this.labelProxys.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProxys.Location = new System.Drawing.Point(20, 105);
            this.labelProxys.Name = "labelProxys";
            this.labelProxys.Size = new System.Drawing.Size(114, 17);
            this.labelProxys.TabIndex = 1;
            this.labelProxys.Text = "Proxy Servers:";
            // 
            // labelProxyServersSetup
            // 
            this.labelProxyServersSetup.AutoSize = true;
            this.labelProxyServersSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProxyServersSetup.Location = new System.Drawing.Point(122, 14);
            this.labelProxyServersSetup.Name = "labelProxyServersSetup";
            this.labelProxyServersSetup.Size = new System.Drawing.Size(203, 13);
            this.labelProxyServersSetup.TabIndex = 0;
            this.labelProxyServersSetup.Text = "You can setup one or more proxy servers.\r\n";
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(135, 102);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 36;
            this.btnNew.Text = "Add";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click_1);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(216, 102);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 37;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click_1);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(297, 102);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 38;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click_1);
            // 
            // contextMenuStripAdd
            // 
            this.contextMenuStripAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
            this.contextMenuStripAdd.Name = "contextMenuStripAdd";
            this.contextMenuStripAdd.Size = new System.Drawing.Size(105, 26);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // contextMenuStripExisting
            // 
            this.contextMenuStripExisting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStripExisting.Name = "contextMenuStripExisting";
            this.contextMenuStripExisting.Size = new System.Drawing.Size(117, 48);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colServer
            // 
            this.colServer.HeaderText = "Server";
            this.colServer.Name = "colServer";
            this.colServer.ReadOnly = true;
            // 
            // colAccount
            // 
            this.colAccount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAccount.HeaderText = "Account";
            this.colAccount.Name = "colAccount";
            this.colAccount.ReadOnly = true;
            // 
            // ProxyWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.dataGridViewProxys);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelProxys);
            this.Controls.Add(this.labelProxyServersSetup);
            this.Name = "ProxyWizardPage";
            this.Size = new System.Drawing.Size(555, 395);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProxys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStripAdd.ResumeLayout(false);
            this.contextMenuStripExisting.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Creates the ribbon widgets of this page.
        /// </summary>
        private void InitializeRibbon()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyWizardPage));
            this.rbntNewProxyServer = new Divelements.SandRibbon.Button();
            this.rbntEditProxyServer = new Divelements.SandRibbon.Button();
            this.rbntDeleteProxyServer = new Divelements.SandRibbon.Button();
            this.proxyServerChunk = new Divelements.SandRibbon.RibbonChunk();
            // 
            // proxyServerChunk
            // 
            this.proxyServerChunk.FurtherOptions = false;
            this.proxyServerChunk.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.rbntNewProxyServer,
            this.rbntEditProxyServer,
            this.rbntDeleteProxyServer});
            this.proxyServerChunk.Text = "Proxy servers";
            // 
            // rbntNewProxyServer
            // 
            this.rbntNewProxyServer.Guid = new System.Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            this.rbntNewProxyServer.Image = global::SyvaRex.Resources.Images.AddServer;
            this.rbntNewProxyServer.Text = "Add Proxy";
            this.rbntNewProxyServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntNewProxyServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Create a new proxy server");
            this.rbntNewProxyServer.Activate += new System.EventHandler(this.rbntNewProxyServer_Activate);
            // 
            // rbntEditProxyServer
            // 
            this.rbntEditProxyServer.Guid = new System.Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
            this.rbntEditProxyServer.Image = global::SyvaRex.Resources.Images.EditServer;
            this.rbntEditProxyServer.Text = "Edit Proxy";
            this.rbntEditProxyServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntEditProxyServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Edit the proxy server");
            this.rbntEditProxyServer.Activate += new System.EventHandler(this.rbntEditProxyServer_Activate);
            // 
            // rbntDeleteProxyServer
            // 
            this.rbntDeleteProxyServer.Guid = new System.Guid("d027c25c-2636-411a-acda-3cf857bef312");
            this.rbntDeleteProxyServer.Image = global::SyvaRex.Resources.Images.DeleteServer;
            this.rbntDeleteProxyServer.Text = "Delete Proxy";
            this.rbntDeleteProxyServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntDeleteProxyServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Delete the proxy server");
            this.rbntDeleteProxyServer.Activate += new System.EventHandler(this.rbntDeleteProxyServer_Activate);
        }

        private System.Windows.Forms.DataGridView dataGridViewProxys;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelProxys;
        private System.Windows.Forms.Label labelProxyServersSetup;
        private Divelements.SandRibbon.Button rbntNewProxyServer;
        private Divelements.SandRibbon.Button rbntEditProxyServer;
        private Divelements.SandRibbon.Button rbntDeleteProxyServer;
        private Divelements.SandRibbon.RibbonChunk proxyServerChunk;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAdd;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExisting;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colServer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAccount;

        #endregion
    }
}
