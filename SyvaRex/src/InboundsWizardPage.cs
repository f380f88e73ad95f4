/*
 * Shows the inbound mail servers as rows of a read-only grid and routes add, edit and delete
 * requests from the buttons, ribbon, context menus, double-click and the wizard's Next to shared
 * helpers. Each row keeps its Inbound object in Tag, and the InBoundsCreated, InBoundsChanged and
 * InBoundsDeleted handlers use that Tag to keep the grid in step. Activate fills the
 * WizardPageInfo with button states, this page's ribbon chunk, name and help link, and enables
 * Next only while the grid has rows. Edits go to the current UI state, and deletes change the
 * application settings and save them. Adding moves the wizard to the single-inbound page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Helpers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex
{
    public class InboundsWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        #region ' Designer Variables '

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox pictureBox1;

        private System.Windows.Forms.Label labelProxyServersSetup;

        private System.Windows.Forms.DataGridView dataGridViewInboundSetting;

        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.ToolTip toolTip;

        private System.Windows.Forms.Button btnAdd;

        private System.Windows.Forms.Button btnEdit;

        private System.Windows.Forms.Button btnDelete;

        private System.Windows.Forms.ContextMenuStrip contextMenuStripExisting;

        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;

        private System.Windows.Forms.ContextMenuStrip contextMenuStripNew;

        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

        private System.Windows.Forms.DataGridViewTextBoxColumn colServer;

        private System.Windows.Forms.DataGridViewTextBoxColumn colPort;

        private System.Windows.Forms.DataGridViewTextBoxColumn colSsl;

        #endregion ' Designer Variables '

        #region ' Ribbon Variables '

        private Divelements.SandRibbon.Button rbntNewOtboundsServer;

        private Divelements.SandRibbon.Button rbntEditOtboundsServer;

        private Divelements.SandRibbon.Button rbntDeleteOtboundsServer;

        private RibbonChunk inboundsServers;

        #endregion ' Ribbon '

        /// <summary>
        /// Row under the last right-click on a cell, and the row the context-menu Edit and Delete
        /// items act on; CellMouseClick also makes it the current row, so the CurrentRow check in
        /// their guards agrees with it.
        /// </summary>
        private DataGridViewRow _selectedRow;

        /// <summary>
        /// The provider is stored first, then designer controls are built, then the ribbon widgets,
        /// which are created in code and not held by the components container.
        /// </summary>
        public InboundsWizardPage(IServiceProvider provider)
        {
            _serviceProvider = provider;
            InitializeComponent();
            InitializeRibbon();
        }

        /// <summary>
        /// The components container owns the tooltip and both context menus, since they were
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ' Component Designer generated code '

        /// <summary>
        /// The grid does not let the user add or delete rows and allows one full-row selection, so
        /// rows change only through the InBounds handlers and the current row is the one selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelProxyServersSetup = new System.Windows.Forms.Label();
            this.dataGridViewInboundSetting = new System.Windows.Forms.DataGridView();
            this.label3 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.contextMenuStripExisting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripNew = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.colServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSsl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInboundSetting)).BeginInit();
            this.contextMenuStripExisting.SuspendLayout();
            this.contextMenuStripNew.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.logo;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(20, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(79, 101);
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // labelProxyServersSetup
            // 
            this.labelProxyServersSetup.AutoSize = true;
            this.labelProxyServersSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProxyServersSetup.Location = new System.Drawing.Point(122, 14);
            this.labelProxyServersSetup.Name = "labelProxyServersSetup";
            this.labelProxyServersSetup.Size = new System.Drawing.Size(237, 13);
            this.labelProxyServersSetup.TabIndex = 0;
            this.labelProxyServersSetup.Text = "You can setup one or more inbound mail servers.\r\n";
            // 
            // dataGridViewInboundSetting
            // 
            this.dataGridViewInboundSetting.AllowUserToAddRows = false;
            this.dataGridViewInboundSetting.AllowUserToDeleteRows = false;
            this.dataGridViewInboundSetting.AllowUserToResizeRows = false;
            this.dataGridViewInboundSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewInboundSetting.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewInboundSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInboundSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colServer,
            this.colPort,
            this.colSsl});
            this.dataGridViewInboundSetting.Location = new System.Drawing.Point(20, 131);
            this.dataGridViewInboundSetting.MultiSelect = false;
            this.dataGridViewInboundSetting.Name = "dataGridViewInboundSetting";
            this.dataGridViewInboundSetting.ReadOnly = true;
            this.dataGridViewInboundSetting.RowHeadersVisible = false;
            this.dataGridViewInboundSetting.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewInboundSetting.Size = new System.Drawing.Size(517, 249);
            this.dataGridViewInboundSetting.TabIndex = 5;
            this.dataGridViewInboundSetting.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewInboundSetting_CellMouseClick);
            this.dataGridViewInboundSetting.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInboundSetting_CellDoubleClick);
            this.dataGridViewInboundSetting.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewInboundSetting_MouseUp);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(20, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(166, 17);
            this.label3.TabIndex = 1;
            this.label3.Text = "Inbound Mail Servers:";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(187, 102);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(268, 102);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(349, 102);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // contextMenuStripExisting
            // 
            this.contextMenuStripExisting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStripExisting.Name = "contextMenuStripExisting";
            this.contextMenuStripExisting.Size = new System.Drawing.Size(117, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.addToolStripMenuItem.Text = "Edit";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // contextMenuStripNew
            // 
            this.contextMenuStripNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem1});
            this.contextMenuStripNew.Name = "contextMenuStripNew";
            this.contextMenuStripNew.Size = new System.Drawing.Size(105, 26);
            // 
            // addToolStripMenuItem1
            // 
            this.addToolStripMenuItem1.Name = "addToolStripMenuItem1";
            this.addToolStripMenuItem1.Size = new System.Drawing.Size(104, 22);
            this.addToolStripMenuItem1.Text = "Add";
            this.addToolStripMenuItem1.Click += new System.EventHandler(this.addToolStripMenuItem1_Click);
            // 
            // colServer
            // 
            this.colServer.HeaderText = "Server";
            this.colServer.Name = "colServer";
            this.colServer.ReadOnly = true;
            // 
            // colPort
            // 
            this.colPort.HeaderText = "Port";
            this.colPort.Name = "colPort";
            this.colPort.ReadOnly = true;
            // 
            // colSsl
            // 
            this.colSsl.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSsl.HeaderText = "SSL";
            this.colSsl.Name = "colSsl";
            this.colSsl.ReadOnly = true;
            // 
            // InboundsWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dataGridViewInboundSetting);
            this.Controls.Add(this.labelProxyServersSetup);
            this.Controls.Add(this.pictureBox1);
            this.Name = "InboundsWizardPage";
            this.Size = new System.Drawing.Size(555, 395);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInboundSetting)).EndInit();
            this.contextMenuStripExisting.ResumeLayout(false);
            this.contextMenuStripNew.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion ' Component Designer generated code '

        #region ' Ribbon '

        /// <summary>
        /// Builds a single ribbon chunk of three buttons; each button gets a fixed Guid, an image,
        /// underneath text, a tooltip and an Activate handler.
        /// </summary>
        private void InitializeRibbon()
        {
            rbntNewOtboundsServer = new Divelements.SandRibbon.Button();
            rbntEditOtboundsServer = new Divelements.SandRibbon.Button();
            rbntDeleteOtboundsServer = new Divelements.SandRibbon.Button();
            inboundsServers = new RibbonChunk();

            inboundsServers.FurtherOptions = false;
            inboundsServers.Items.AddRange(new WidgetBase[] { rbntNewOtboundsServer, rbntEditOtboundsServer, rbntDeleteOtboundsServer });
            inboundsServers.Text = "Inbound Mail Servers";

            rbntNewOtboundsServer.Guid = new Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            rbntNewOtboundsServer.Image = Images.AddInboundServer;
            rbntNewOtboundsServer.Text = "Add Inbound";
            rbntNewOtboundsServer.TextContentRelation = TextContentRelation.Underneath;
            rbntNewOtboundsServer.ToolTip = new SuperToolTip("Create a new inbound mail server");
            rbntNewOtboundsServer.Activate += new EventHandler(rbntNewOtboundsServer_Activate);

            rbntEditOtboundsServer.Guid = new Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
            rbntEditOtboundsServer.Image = Images.EditInboundServer;
            rbntEditOtboundsServer.Text = "Edit Inbound";
            rbntEditOtboundsServer.TextContentRelation = TextContentRelation.Underneath;
            rbntEditOtboundsServer.ToolTip = new SuperToolTip("Edit the inbound mail server");
            rbntEditOtboundsServer.Activate += new EventHandler(rbntEditOtboundsServer_Activate);

            rbntDeleteOtboundsServer.Guid = new Guid("d027c25c-2636-411a-acda-3cf857bef312");
            rbntDeleteOtboundsServer.Image = Images.DeleteInboundServer;
            rbntDeleteOtboundsServer.Text = "Delete Inbound";
            rbntDeleteOtboundsServer.TextContentRelation = TextContentRelation.Underneath;
            rbntDeleteOtboundsServer.ToolTip = new SuperToolTip("Delete the inbound mail server");
            rbntDeleteOtboundsServer.Activate += new EventHandler(rbntDeleteOtboundsServer_Activate);
        }

        #endregion ' Ribbon '

        /// <summary>
        /// Always false.
        /// </summary>
        public bool Change
        {
            get { return false; }
        }

        public string WizardEntityName
        {
            get { return null; }
        }

        /// <summary>
        /// Null, or any object that is not an InBoundsStub, raises ArgumentException; the stub's
        /// contents are not read, only the wizard is moved to this page's state.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is InBoundsStub))
            {
                throw new ArgumentException("obj hasn't InBoundsStub type.");
            }

            _wizard.SetPage(States.SettingPageInbounds);
        }

        /// <summary>
        /// Order matters: SetDefaultButtonsState sets CanNext to true, and ActivateNext then
        /// overrides it from the row count, so Next stays disabled on an empty grid. The
        /// ItemSelected event is raised last, with no object and the inbound-servers section path.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            SetDefaultButtonsState(info);

            UpdateAndFixRibbon(info);

            info.Name = States.SettingPageInbounds;
            info.DisplayName = "Inbound Mail Servers";

            info.OnlineHelp = UrlHelp.SettingsInboundMailServersPage;
            _wizard.ErrorMessageLabel.Visible = false;

            ActivateNext(info);
            InstallMenu.InstallInboundServersFirst(info, _serviceProvider);

            OnItemSelected(null, TreeViewSettingSectionHelper.Inbound_Mail_Servers);
        }

        private void SetDefaultButtonsState(WizardPageInfo info)
        {
            info.CanBack = false;
            info.CanNext = true;
            info.CanApply = false; // active Apply only after changes
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }


        /// <summary>
        /// Clearing and re-adding the buttons gives the chunk exactly these three in this order on
        /// every activation, and clearing info.Chunks first makes this chunk the only one shown.
        /// </summary>
        private void UpdateAndFixRibbon(WizardPageInfo info)
        {
            inboundsServers.Items.Clear();
            inboundsServers.Items.AddRange(new WidgetBase[] { rbntNewOtboundsServer, rbntEditOtboundsServer, rbntDeleteOtboundsServer });
            info.Chunks.Clear();
            info.Chunks.Add(inboundsServers);
            info.TabName = "ribbonSettingsTab";
        }

        /// <summary>
        /// Used during activation, when the result goes into the WizardPageInfo being built.
        /// </summary>
        private void ActivateNext(WizardPageInfo info)
        {
            info.CanNext = dataGridViewInboundSetting.RowCount > 0;
        }

        /// <summary>
        /// Used after a row is removed, when no WizardPageInfo is at hand, so it sets the wizard
        /// directly; deleting the last row leaves RowCount 0 and disables Next.
        /// </summary>
        private void ReactivateNext()
        {
            _wizard.CanNext = dataGridViewInboundSetting.RowCount > 0;
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Next means edit the selected server: with nothing selected it shows a message and
        /// returns false to stay on the page, otherwise it starts the edit and returns true.
        /// </summary>
        public bool NextAction()
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to edit before clicking the 'Next' button", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            EditInbound(dataGridViewInboundSetting.CurrentRow.Tag as Inbound);

            return true;
        }

        /// <summary>
        /// Leaving the page is never blocked, in either direction.
        /// </summary>
        public bool BackAction()
        {
            return true;
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Back leads to the Outbound state, while Next names no state.
        /// </summary>
        public string Back
        {
            get { return States.Outbound; }
        }

        /// <summary>
        /// The row's Tag holds the Inbound so later handlers can find it; cells follow the column
        /// order Server, Port, SSL, with the port as text and the SSL protocols value in upper
        /// case. The grid is re-sorted after every add.
        /// </summary>
        public void InBoundsCreated(object sender, InBoundEventArgs e)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.Tag = e.Inbound;
            row.CreateCells(dataGridViewInboundSetting, e.Inbound.Server, e.Inbound.Port.ToString(),
                            e.Inbound.SecuritySettings.SslProtocols.ToString().ToUpper());
            dataGridViewInboundSetting.Rows.Add(row);
            DataGridViewHelper.ReSorting(dataGridViewInboundSetting);
        }

        /// <summary>
        /// Rows are matched by Tag.Equals, so matching follows Inbound's equality; only the first
        /// match is updated, and with no match the grid is left as it was. Re-sorting is needed
        /// because the server text may have changed.
        /// </summary>
        public void InBoundsChanged(object sender, InBoundEventArgs e)
        {
            foreach (DataGridViewRow row in dataGridViewInboundSetting.Rows)
            {
                if (row.Tag.Equals(e.Inbound))
                {
                    row.Cells[0].Value = e.Inbound.Server;
                    row.Cells[1].Value = e.Inbound.Port.ToString();
                    row.Cells[2].Value = e.Inbound.SecuritySettings.SslProtocols.ToString().ToUpper();

                    DataGridViewHelper.ReSorting(dataGridViewInboundSetting);
                    break;
                }
            }
        }

        /// <summary>
        /// Only the first matching row is removed; the break ends the loop right after the
        /// collection changes, and Next is rechecked since the grid may now be empty.
        /// </summary>
        public void InBoundsDeleted(object sender, InBoundEventArgs e)
        {
            foreach (DataGridViewRow row in dataGridViewInboundSetting.Rows)
            {
                if (row.Tag.Equals(e.Inbound))
                {
                    dataGridViewInboundSetting.Rows.Remove(row);
                    ReactivateNext();
                    break;
                }
            }
        }

        #region ' Handle Events '

        #region ' dataGridView events '

        /// <summary>
        /// A double-click on the header row arrives with RowIndex -1 and is ignored; on a data row
        /// it runs the same path as the ribbon Edit button, which reads CurrentRow.
        /// </summary>
        private void dataGridViewInboundSetting_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return; // not Row
            }
            rbntEditOtboundsServer_Activate(sender, e);
        }

        /// <summary>
        /// A right-click on empty grid space, where the hit test finds nothing, opens the Add-only
        /// menu; right-clicks on cells are handled by CellMouseClick with the other menu.
        /// </summary>
        private void dataGridViewInboundSetting_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = dataGridViewInboundSetting.HitTest(e.X, e.Y);
                if (hitTest.Type == DataGridViewHitTestType.None)
                {
                    contextMenuStripNew.Show(dataGridViewInboundSetting, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// The clicked cell is made current and selected before the menu opens, so CurrentRow, the
        /// selection and _selectedRow all point at one row. e.X and e.Y are relative to the cell,
        /// so they are added to the cell's position in the grid: a cell at (100, 40) clicked at (5,
        /// 3) opens the menu at (105, 43).
        /// </summary>
        private void dataGridViewInboundSetting_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right)
            {
                dataGridViewInboundSetting.CurrentCell = dataGridViewInboundSetting.Rows[e.RowIndex].Cells[e.ColumnIndex];
                dataGridViewInboundSetting.Rows[e.RowIndex].Selected = true;
                _selectedRow = dataGridViewInboundSetting.Rows[e.RowIndex];

                Rectangle cellRectangle = dataGridViewInboundSetting.GetCellDisplayRectangle(
                    e.ColumnIndex, dataGridViewInboundSetting.SelectedRows[0].Index, true);
                contextMenuStripExisting.Show((Control)sender, cellRectangle.X + e.X, cellRectangle.Y + e.Y);
            }
        }

        #endregion '#dataGridView events '

        #region ' Ribbon '

        private void rbntNewOtboundsServer_Activate(object sender, System.EventArgs e)
        {
            AddInbound();
        }

        private void rbntEditOtboundsServer_Activate(object sender, System.EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to add before clicking the 'Edit Inbound' button", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EditInbound(dataGridViewInboundSetting.CurrentRow.Tag as Inbound);
        }

        /// <summary>
        /// Deletion happens only after the user confirms it.
        /// </summary>
        private void rbntDeleteOtboundsServer_Activate(object sender, System.EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to add before clicking the 'Delete Inbound' button", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (UserApprove.UserApproveDelete("Are you sure you want to remove inbound server?"))
            {
                DeleteInbound(dataGridViewInboundSetting.CurrentRow.Tag as Inbound);
            }
        }

        #endregion ' Ribbon '

        #region ' Context menu '

        /// <summary>
        /// Backs the context-menu item labelled Edit, and edits the row stored by the right-click
        /// rather than reading CurrentRow.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to add before clicking the 'Edit' menu item", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EditInbound(_selectedRow.Tag as Inbound);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to add before clicking the 'Delete' menu item", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (UserApprove.UserApproveDelete("Are you sure you want to remove inbound server?"))
            {
                DeleteInbound(_selectedRow.Tag as Inbound);
            }
        }

        private void addToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AddInbound();
        }

        #endregion ' Context menu '

        #endregion ' Handle Events '

        public event EventHandler<ItemEventArgs> ItemSelected;
        /// <summary>
        /// Copying the handler to a local means the null check and the call use the same delegate
        /// even if a subscriber is removed in between.
        /// </summary>
        private void OnItemSelected(object obj, string path)
        {
            EventHandler<ItemEventArgs> handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(obj, path));
            }
        }

        /// <summary>
        /// Only moves the wizard to the single-inbound page; the grid is not changed here.
        /// </summary>
        private void AddInbound()
        {
            _wizard.SetPage(States.SettingPageInbound);
        }

        /// <summary>
        /// The inbound goes to DoEdit on the UI state service's current state, and ItemSelected
        /// then reports that inbound with an empty path, unlike Activate, which sends a section
        /// path and no object.
        /// </summary>
        private void EditInbound(Inbound inbound)
        {
            IUIStateService stateService =
                _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            stateService.CurrentState.DoEdit(inbound);

            OnItemSelected(inbound, string.Empty);
        }

        /// <summary>
        /// The inbound is removed from the application's settings before SetUserSettings saves
        /// them, so the saved settings no longer contain it; the wizard then reopens this page.
        /// </summary>
        private void DeleteInbound(Inbound inbound)
        {
            SyvaRexApplication application = _serviceProvider as SyvaRexApplication;
            application.ApplicationSettings.DeleteInBound(inbound);
            ApplicationSettingService settingService =
                _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

            settingService.SetUserSettings();

            Wizard.SetPage(States.SettingPageInbounds);
        }

        #region ' Buttons '

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddInbound();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to edit before clicking the 'Edit' button", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EditInbound(dataGridViewInboundSetting.CurrentRow.Tag as Inbound);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!IsSelectInbound())
            {
                MessageBox.Show(
                    "Please select a inbound server to delete before clicking the 'Delete' button", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (UserApprove.UserApproveDelete("Are you sure you want to remove inbound server?"))
            {
                DeleteInbound(dataGridViewInboundSetting.CurrentRow.Tag as Inbound);
            }
        }

        #endregion ' Buttons '

        /// <summary>
        /// True only when there is a current row and its Tag holds an Inbound; an empty grid has no
        /// current row, so every edit and delete path is refused with a message.
        /// </summary>
        private bool IsSelectInbound()
            {
            if (dataGridViewInboundSetting.CurrentRow == null)
            {
                return false;
            }

            if (!(dataGridViewInboundSetting.CurrentRow.Tag is Inbound))
            {
                return false;
            }

            return true;
        }
    }
}
