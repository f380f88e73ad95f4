namespace SyvaRex.OutBounds
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    partial class OutBoundsWizardPage
    {
        private PictureBox pictureBox1;
        private DataGridViewTextBoxColumn colType;
        private Label label3;
        private DataGridViewTextBoxColumn colServer;
        private DataGridViewTextBoxColumn colAccount;
        private Label label1;
        private DataGridView dataGridViewMailServers;
        private Divelements.SandRibbon.Button rbntNewOtboundsServer;
        private Divelements.SandRibbon.Button rbntEditOtboundsServer;
        private Divelements.SandRibbon.Button rbntDeleteOtboundsServer;
        private Divelements.SandRibbon.RibbonChunk otboundsServers;
        private ToolTip toolTip;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private ContextMenuStrip contextMenuStripNew;
        private ToolStripMenuItem addToolStripMenuItem;
        private ContextMenuStrip contextMenuStripExists;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            pictureBox1 = new PictureBox();
            label3 = new Label();
            label1 = new Label();
            dataGridViewMailServers = new DataGridView();
            toolTip = new ToolTip(components);
            btnAdd = new Button();
            btnEdit = new Button();
            btnDelete = new Button();
            contextMenuStripNew = new ContextMenuStrip(components);
            addToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStripExists = new ContextMenuStrip(components);
            editToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            colType = new DataGridViewTextBoxColumn();
            colServer = new DataGridViewTextBoxColumn();
            colAccount = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewMailServers)).BeginInit();
            contextMenuStripNew.SuspendLayout();
            contextMenuStripExists.SuspendLayout();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Image = SyvaRex.Properties.Resources.logo;
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new System.Drawing.Point(20, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(79, 101);
            pictureBox1.TabIndex = 28;
            pictureBox1.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label3.Location = new System.Drawing.Point(20, 105);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(179, 17);
            label3.TabIndex = 1;
            label3.Text = "Outbound Mail Servers:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new System.Drawing.Point(122, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(244, 13);
            label1.TabIndex = 0;
            label1.Text = "You can setup one or more outbound mail servers.\r\n";
            // 
            // dataGridViewMailServers
            // 
            dataGridViewMailServers.AllowUserToAddRows = false;
            dataGridViewMailServers.AllowUserToDeleteRows = false;
            dataGridViewMailServers.AllowUserToResizeRows = false;
            dataGridViewMailServers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewMailServers.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewMailServers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewMailServers.Columns.AddRange(new DataGridViewColumn[] { colType, colServer, colAccount });
            dataGridViewMailServers.Location = new System.Drawing.Point(20, 131);
            dataGridViewMailServers.MultiSelect = false;
            dataGridViewMailServers.Name = "dataGridViewMailServers";
            dataGridViewMailServers.ReadOnly = true;
            dataGridViewMailServers.RowHeadersVisible = false;
            dataGridViewMailServers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewMailServers.Size = new System.Drawing.Size(517, 249);
            dataGridViewMailServers.TabIndex = 4;
            dataGridViewMailServers.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewMailServers_CellMouseClick);
            dataGridViewMailServers.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewMailServers_CellDoubleClick);
            dataGridViewMailServers.MouseUp += new MouseEventHandler(this.dataGridViewMailServers_MouseUp);
            // 
            // btnAdd
            // 
            btnAdd.Location = new System.Drawing.Point(200, 102);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 1;
            btnAdd.Text = "Add";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            btnEdit.Location = new System.Drawing.Point(281, 102);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new System.Drawing.Size(75, 23);
            btnEdit.TabIndex = 2;
            btnEdit.Text = "Edit";
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            btnDelete.Location = new System.Drawing.Point(362, 102);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(75, 23);
            btnDelete.TabIndex = 3;
            btnDelete.Text = "Delete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // contextMenuStripNew
            // 
            contextMenuStripNew.Items.AddRange(new ToolStripItem[] { addToolStripMenuItem });
            contextMenuStripNew.Name = "contextMenuStripNew";
            contextMenuStripNew.Size = new System.Drawing.Size(105, 26);
            // 
            // addToolStripMenuItem
            // 
            addToolStripMenuItem.Name = "addToolStripMenuItem";
            addToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            addToolStripMenuItem.Text = "Add";
            addToolStripMenuItem.Click += new EventHandler(this.addToolStripMenuItem_Click);
            // 
            // contextMenuStripExists
            // 
            contextMenuStripExists.Items.AddRange(new ToolStripItem[] { editToolStripMenuItem, deleteToolStripMenuItem });
            contextMenuStripExists.Name = "contextMenuStripExists";
            contextMenuStripExists.Size = new System.Drawing.Size(117, 48);
            // 
            // editToolStripMenuItem
            // 
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            editToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            editToolStripMenuItem.Text = "Edit";
            editToolStripMenuItem.Click += new EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            deleteToolStripMenuItem.Text = "Delete";
            deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // colType
            // 
            colType.HeaderText = "Type";
            colType.Name = "colType";
            colType.ReadOnly = true;
            // 
            // colServer
            // 
            colServer.HeaderText = "Server";
            colServer.Name = "colServer";
            colServer.ReadOnly = true;
            // 
            // colAccount
            // 
            colAccount.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colAccount.HeaderText = "Account";
            colAccount.Name = "colAccount";
            colAccount.ReadOnly = true;
            // 
            // OutBoundsWizardPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnDelete);
            Controls.Add(btnEdit);
            Controls.Add(btnAdd);
            Controls.Add(dataGridViewMailServers);
            Controls.Add(pictureBox1);
            Controls.Add(label3);
            Controls.Add(label1);
            Name = "OutBoundsWizardPage";
            Size = new System.Drawing.Size(555, 395);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewMailServers)).EndInit();
            contextMenuStripNew.ResumeLayout(false);
            contextMenuStripExists.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        private void InitializeRibbon()
        {
            System.ComponentModel.ComponentResourceManager resourceManager = new
                    System.ComponentModel.ComponentResourceManager(typeof(OutBoundsWizardPage));
            rbntNewOtboundsServer = new Divelements.SandRibbon.Button();
            rbntEditOtboundsServer = new Divelements.SandRibbon.Button();
            rbntDeleteOtboundsServer = new Divelements.SandRibbon.Button();
            otboundsServers = new Divelements.SandRibbon.RibbonChunk();
            this.otboundsServers.FurtherOptions = false;
            this.otboundsServers.Items.AddRange(
                    new Divelements.SandRibbon.WidgetBase[]{
                        this.rbntNewOtboundsServer,
                        this.rbntEditOtboundsServer,
                        this.rbntDeleteOtboundsServer
                    });
            this.otboundsServers.Text = "Outbound mail servers";
            // 
            // rbntNewOtboundsServer
            // 
            this.rbntNewOtboundsServer.Guid = new System.Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            this.rbntNewOtboundsServer.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.AddOutBound));
            this.rbntNewOtboundsServer.Text = "Add Outbound";
            this.rbntNewOtboundsServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAbove;
            this.rbntNewOtboundsServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Create a new outbound mail server");
            this.rbntNewOtboundsServer.Activate += new System.EventHandler(this.rbntNewOtboundsServer_Activate);
            // 
            // rbntEditOtboundsServer
            // 
            this.rbntEditOtboundsServer.Guid = new System.Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
            this.rbntEditOtboundsServer.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.EditOutBound));
            this.rbntEditOtboundsServer.Text = "Edit Outbound";
            this.rbntEditOtboundsServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAbove;
            this.rbntEditOtboundsServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Edit the outbound mail server");
            this.rbntEditOtboundsServer.Activate += new System.EventHandler(this.rbntEditOtboundsServer_Activate);
            // 
            // rbntDeleteOtboundsServer
            // 
            this.rbntDeleteOtboundsServer.Guid = new System.Guid("d027c25c-2636-411a-acda-3cf857bef312");
            this.rbntDeleteOtboundsServer.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.DeleteOutBound));
            this.rbntDeleteOtboundsServer.Text = "Delete Outbound";
            this.rbntDeleteOtboundsServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAbove;
            this.rbntDeleteOtboundsServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Delete the outbound mail server");
            this.rbntDeleteOtboundsServer.Activate += new System.EventHandler(this.rbntDeleteOtboundsServer_Activate);
        }
    }
}
