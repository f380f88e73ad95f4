/*
 * Wizard page that lists outbound mail bodies in a one-column, read-only grid. The user can add,
 * edit or delete them from ribbon buttons, form buttons, a double-click or two right-click menus.
 * Every grid row carries its MailBody in Tag, and all lookups match rows by Equals on that Tag.
 * Edits and deletes are passed to the UI state service or to the application's mail bodies
 * service, and the grid changes only through the public MailBodyCreated, MailBodyChanged and
 * MailBodyDeleted handlers. Adding just switches the wizard to the edit-mail page, and Next is
 * enabled only while the grid has at least one row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.MailBodys;
using Rensalio.PopMonger.MailBodys.HelperClass;
using SyvaRex.Components;
using SyvaRex.Helpers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;
using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;

namespace SyvaRex.OutBounds.HelperTypes
{
	public class OutBoundsMailsWizardPage : BaseUserControl, IWizardItem, IObjectEditor
	{
		private IContainer components;

		private DataGridView dataGridViewOutBoundMail;

		private PictureBox pictureBox1;

		private Label label3;

		private DataGridViewTextBoxColumn colName;

		private Divelements.SandRibbon.Button rbntNewOutBoundServer;

		private Divelements.SandRibbon.Button rbntEditOutBoundServer;

		private Divelements.SandRibbon.Button rbntDeleteOutBoundServer;

		private RibbonChunk OutBoundChunk;

		private Button btnAdd;

		private Button btnEdit;

		private Button btnDelete;

		/// <summary>
		/// Row captured by the last right-click on a data cell; the context-menu handlers act on it
		/// rather than on CurrentRow, and it stays null until the first such click.
		/// </summary>
		private DataGridViewRow _selectedRow;

		/// <summary>
		/// Menu shown over a right-clicked row, holding the edit and delete items.
		/// </summary>
		private ContextMenuStrip contextMenuStripMail;

		private ToolStripMenuItem addMailToolStripMenuItem;

		private ToolStripMenuItem deleteMailToolStripMenuItem;

		/// <summary>
		/// Menu shown only when right-clicking empty grid area, with a single add item.
		/// </summary>
		private ContextMenuStrip contextMenuStripMails;

		private ToolStripMenuItem addMailToolStripMenuItem1;

		private Label label1;

		public string WizardEntityName => null;

		public bool Change => false;

		public string Next => string.Empty;

		public string Back => States.OutboundMailWizartPage;

		/// <summary>
		/// Raised with the edited body after each edit and with null on every activation, so
		/// subscribers must accept a null MailBody.
		/// </summary>
		public event EventHandler<MailBodyEventArgs> MailBodySelect;

		protected override void Dispose(bool disposing)
		{
			// Both context menus were constructed with the components container, so disposing it
			// releases them too.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid, buttons, labels and both context menus; neither menu is assigned to any
		/// control's ContextMenuStrip, so they appear only when the mouse handlers call Show.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.dataGridViewOutBoundMail = new System.Windows.Forms.DataGridView();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.contextMenuStripMail = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripMails = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addMailToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutBoundMail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.contextMenuStripMail.SuspendLayout();
			this.contextMenuStripMails.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewOutBoundMail
			// 
			this.dataGridViewOutBoundMail.AllowUserToAddRows = false;
			this.dataGridViewOutBoundMail.AllowUserToDeleteRows = false;
			this.dataGridViewOutBoundMail.AllowUserToResizeRows = false;
			this.dataGridViewOutBoundMail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewOutBoundMail.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dataGridViewOutBoundMail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewOutBoundMail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName});
			this.dataGridViewOutBoundMail.Location = new System.Drawing.Point(20, 131);
			this.dataGridViewOutBoundMail.MultiSelect = false;
			this.dataGridViewOutBoundMail.Name = "dataGridViewOutBoundMail";
			this.dataGridViewOutBoundMail.ReadOnly = true;
			this.dataGridViewOutBoundMail.RowHeadersVisible = false;
			this.dataGridViewOutBoundMail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewOutBoundMail.Size = new System.Drawing.Size(517, 248);
			this.dataGridViewOutBoundMail.TabIndex = 36;
			this.dataGridViewOutBoundMail.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewOutBoundMail_CellMouseClick);
			this.dataGridViewOutBoundMail.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOutBoundMail_CellDoubleClick);
			this.dataGridViewOutBoundMail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewOutBoundMail_MouseUp);
			// 
			// colName
			// 
			this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colName.HeaderText = "Name";
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::SyvaRex.Properties.Resources.logo;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(20, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(79, 101);
			this.pictureBox1.TabIndex = 37;
			this.pictureBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(20, 105);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 17);
			this.label3.TabIndex = 38;
			this.label3.Text = "Mail messages:";
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(142, 102);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 39;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(223, 102);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.TabIndex = 40;
			this.btnEdit.Text = "Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(304, 102);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 41;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// contextMenuStripMail
			// 
			this.contextMenuStripMail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMailToolStripMenuItem,
            this.deleteMailToolStripMenuItem});
			this.contextMenuStripMail.Name = "contextMenuStripMail";
			this.contextMenuStripMail.Size = new System.Drawing.Size(138, 48);
			// 
			// addMailToolStripMenuItem
			// 
			this.addMailToolStripMenuItem.Name = "addMailToolStripMenuItem";
			this.addMailToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.addMailToolStripMenuItem.Text = "Edit mail";
			this.addMailToolStripMenuItem.Click += new System.EventHandler(this.editMailToolStripMenuItem_Click);
			// 
			// deleteMailToolStripMenuItem
			// 
			this.deleteMailToolStripMenuItem.Name = "deleteMailToolStripMenuItem";
			this.deleteMailToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.deleteMailToolStripMenuItem.Text = "Delete mail";
			this.deleteMailToolStripMenuItem.Click += new System.EventHandler(this.deleteMailToolStripMenuItem_Click);
			// 
			// contextMenuStripMails
			// 
			this.contextMenuStripMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMailToolStripMenuItem1});
			this.contextMenuStripMails.Name = "contextMenuStripMails";
			this.contextMenuStripMails.Size = new System.Drawing.Size(153, 48);
			// 
			// addMailToolStripMenuItem1
			// 
			this.addMailToolStripMenuItem1.Name = "addMailToolStripMenuItem1";
			this.addMailToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.addMailToolStripMenuItem1.Text = "Add mail";
			this.addMailToolStripMenuItem1.Click += new System.EventHandler(this.addMailToolStripMenuItem1_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(122, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(213, 13);
			this.label1.TabIndex = 42;
			this.label1.Text = "You can create one or more mail messages.";
			// 
			// OutBoundsMailsWizardPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.dataGridViewOutBoundMail);
			this.Name = "OutBoundsMailsWizardPage";
			this.Size = new System.Drawing.Size(555, 395);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutBoundMail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.contextMenuStripMail.ResumeLayout(false);
			this.contextMenuStripMails.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Builds the ribbon chunk with Add, Edit and Delete mail buttons; the chunk is kept in
		/// fields and handed to the host by UpdateAndFixRibbon on each activation instead of being
		/// placed on this control.
		/// </summary>
		private void InitializeRibbon()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OutBoundsMailsWizardPage));
			this.rbntNewOutBoundServer = new Divelements.SandRibbon.Button();
			this.rbntEditOutBoundServer = new Divelements.SandRibbon.Button();
			this.rbntDeleteOutBoundServer = new Divelements.SandRibbon.Button();
			this.OutBoundChunk = new Divelements.SandRibbon.RibbonChunk();
			this.OutBoundChunk.FurtherOptions = false;
			this.OutBoundChunk.Items.AddRange(new Divelements.SandRibbon.WidgetBase[]
			{
				this.rbntNewOutBoundServer,
				this.rbntEditOutBoundServer,
				this.rbntDeleteOutBoundServer
			});
			this.OutBoundChunk.Text = "Mail messages";
			//
			// rbntNewOutBoundServer
			//
			this.rbntNewOutBoundServer.Guid = new Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
			this.rbntNewOutBoundServer.Image = Images.AddMail;
			this.rbntNewOutBoundServer.Text = "Add Mail";
			this.rbntNewOutBoundServer.TextContentRelation = TextContentRelation.ElementBeforeContent;
			this.rbntNewOutBoundServer.ToolTip = new SuperToolTip("Create a new outbound mail");
			this.rbntNewOutBoundServer.Activate += new EventHandler(this.rbntNewOutBoundServer_Activate);

			//
			// rbntEditOutBoundServer
			//
			this.rbntEditOutBoundServer.Guid = new Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
			this.rbntEditOutBoundServer.Image = Images.EditEmail;
			this.rbntEditOutBoundServer.Text = "Edit Mail";
			this.rbntEditOutBoundServer.TextContentRelation = TextContentRelation.ElementBeforeContent;
			this.rbntEditOutBoundServer.ToolTip = new SuperToolTip("Edit the outbound mail");
			this.rbntEditOutBoundServer.Activate += new EventHandler(this.rbntEditOutBoundServer_Activate);

			//
			// rbntDeleteOutBoundServer
			//
			this.rbntDeleteOutBoundServer.Guid = new Guid("d027c25c-2636-411a-acda-3cf857bef312");
			this.rbntDeleteOutBoundServer.Image = Images.RemoveEmail;
			this.rbntDeleteOutBoundServer.Text = "Delete Mail";
			this.rbntDeleteOutBoundServer.TextContentRelation = TextContentRelation.ElementBeforeContent;
			this.rbntDeleteOutBoundServer.ToolTip = new SuperToolTip("Delete the outbound mail");
			this.rbntDeleteOutBoundServer.Activate += new EventHandler(this.rbntDeleteOutBoundServer_Activate);
		}

		/// <summary>
		/// The provider is stored before the controls are built, and InitializeRibbon must run here
		/// because Activate reads the ribbon fields it creates.
		/// </summary>
		public OutBoundsMailsWizardPage(IServiceProvider provider)
		{
			_serviceProvider = provider;
			InitializeComponent();
			InitializeRibbon();
		}

		/// <summary>
		/// Accepts only an OutBoundsMailStub and throws ArgumentException for anything else,
		/// including null; the stub's content is not read, and the call only switches the wizard to
		/// this page's state.
		/// </summary>
		public void Show(object obj)
		{
			if (!(obj is OutBoundsMailStub))
				throw new ArgumentException("obj hasn't OutBoundsMailStub type.");
			_wizard.SetPage(States.OutboundMailWizartPage);
		}

		/// <summary>
		/// Back, Next and Apply are shown, and Back and Apply start disabled; CanNext is first
		/// cleared and then recomputed from the row count, so it ends true whenever the grid is
		/// non-empty.
		/// </summary>
		public void Activate(WizardPageInfo info)
		{
			info.VisibleBack = true;
			info.VisibleNext = true;
			info.VisibleApply = true;

			info.CanBack = false;
			info.CanNext = false;
			info.CanApply = false;

			info.Name = States.OutboundMailWizartPage;
			info.DisplayName = "Mail messages";
			info.OnlineHelp = SyvaRex.Resources.UrlHelp.OutboundPage;
			UpdateAndFixRibbon(info);

			// Must follow the CanNext = false assignment above; swapping the two would leave Next
			// disabled even with mails listed.
			ActivateNextButton(info);
			InstallMenu.InstallInboundMailBodysFirst(info, _serviceProvider);
			this.OnMailBodySelected(null);
		}

		/// <summary>
		/// Re-adds the three ribbon buttons to the chunk and makes that chunk the only one in info,
		/// so each activation rebuilds the same ribbon whatever the host held before.
		/// </summary>
		private void UpdateAndFixRibbon(WizardPageInfo info)
		{
			OutBoundChunk.Items.Clear();
			OutBoundChunk.Items.AddRange(new WidgetBase[] { rbntNewOutBoundServer, rbntEditOutBoundServer, rbntDeleteOutBoundServer });
			info.Chunks.Clear();
			info.Chunks.Add(OutBoundChunk);
			info.TabName = "ribbonOutboundTab";
		}

		/// <summary>
		/// Next does not leave the page: with a valid current row it opens that mail for editing
		/// and returns true; otherwise it shows a message and returns false.
		/// </summary>
		public bool NextAction()
		{
			if (!CurrentAvailable())
			{
				MessageBox.Show("Please select a Mail to edit before clicking the 'Edit' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			EditMail(dataGridViewOutBoundMail.CurrentRow.Tag as MailBody);
			return true;
		}

		public bool BackAction()
		{
			return true;
		}

		public void Apply()
		{ }

		public bool Deactivate()
		{
			return true;
		}

		/// <summary>
		/// The row's only cell holds the body's Name, and the body itself goes into Tag, which the
		/// change, delete and select handlers later compare against; the grid is re-sorted after
		/// each insertion.
		/// </summary>
		public void MailBodyCreated(object sender, MailBodyEventArgs e)
		{
			var newRow = new DataGridViewRow {Tag = e.MailBody};
			newRow.CreateCells(dataGridViewOutBoundMail, new object[] { e.MailBody.Name });
			dataGridViewOutBoundMail.Rows.Add(newRow);
			SyvaRex.Helpers.DataGridViewHelper.ReSorting(dataGridViewOutBoundMail);
		}

		/// <summary>
		/// Only the first row whose Tag equals the body is renamed and re-sorted; if no row
		/// matches, nothing changes.
		/// </summary>
		public void MailBodyChanged(object sender, MailBodyEventArgs e)
		{
			foreach (DataGridViewRow row in dataGridViewOutBoundMail.Rows)
			{
				if (row.Tag.Equals(e.MailBody))
				{
					row.Cells["colName"].Value = e.MailBody.Name;
					SyvaRex.Helpers.DataGridViewHelper.ReSorting(dataGridViewOutBoundMail);
					break;
				}
			}
		}

		/// <summary>
		/// The row is removed inside the foreach, so the immediate break is what stops the
		/// enumeration from continuing over the changed collection. CanNext is then recomputed; for
		/// example, removing the only row disables Next.
		/// </summary>
		public void MailBodyDeleted(object sender, MailBodyEventArgs e)
		{
			foreach (DataGridViewRow row in dataGridViewOutBoundMail.Rows)
			{
				if (row.Tag.Equals(e.MailBody))
				{
					dataGridViewOutBoundMail.Rows.Remove(row);
					ReactivateButton();
					break;
				}
			}
		}

		/// <summary>
		/// Both project events only empty the grid; the mail bodies themselves are not touched.
		/// </summary>
		public void OpenProject(object sender, EventArgs e)
		{
			ClearSection();
		}

		public void NewProject(object sender, EventArgs e)
		{
			ClearSection();
		}

		/// <summary>
		/// Selects the first row whose Tag equals the given body.
		/// </summary>
		public void outBoundsMailsWizardPage_MailBodySelect(object sender, MailBodyEventArgs e)
		{
			foreach (DataGridViewRow dgvrow in dataGridViewOutBoundMail.Rows)
			{
				if (dgvrow.Tag.Equals(e.MailBody))
				{
					dgvrow.Selected = true;
					break;
				}
			}
		}

		#region UI events

		private void rbntNewOutBoundServer_Activate(object sender, EventArgs e)
		{
			AddMail();
		}

		/// <summary>
		/// The quoted button name is only inserted into the "please select" message that
		/// EditMail(string) shows when nothing valid is current.
		/// </summary>
		private void rbntEditOutBoundServer_Activate(object sender, EventArgs e)
		{
			EditMail("\'Edit Mail\'");
		}

		private void rbntDeleteOutBoundServer_Activate(object sender, EventArgs e)
		{
			DeleteMail("\'Delete Mail\'");
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			AddMail();
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditMail("\'Edit\'");
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteMail("\'Delete\'");
		}

		#endregion

		#region HelperMethods

		/// <summary>
		/// Validates the current row through CurrentAvailable before editing; buttonName only
		/// changes the wording, e.g. "'Edit'" yields "...before clicking the 'Edit' button."
		/// </summary>
		private void EditMail(string buttonName)
		{
			if (!CurrentAvailable())
			{
				MessageBox.Show("Please select a Mail to edit before clicking the " + buttonName + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			EditMail(dataGridViewOutBoundMail.CurrentRow.Tag as MailBody);
		}

		/// <summary>
		/// Checks the current row first and only then asks for confirmation, so the user is not
		/// prompted when nothing is selected; declining leaves everything as is.
		/// </summary>
		private void DeleteMail(string buttonName)
		{
			if (!CurrentAvailable())
			{
				MessageBox.Show("Please select a Mail to delete before clicking the " + buttonName + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (!UserApprove.UserApproveDelete("Are you sure you want to remove mail?"))
				return;

			DeleteMail(dataGridViewOutBoundMail.CurrentRow.Tag as MailBody);
		}

		/// <summary>
		/// No body is created here; the wizard switches to the edit-mail page, and a new body
		/// reaches the grid only through MailBodyCreated.
		/// </summary>
		private void AddMail()
		{
			_wizard.SetPage(States.OutboundEditMailWizardPage);
		}

		/// <summary>
		/// Hands the body to the current UI state's DoEdit and then raises MailBodySelect with it;
		/// the service is looked up on each call.
		/// </summary>
		private void EditMail(MailBody body)
		{
			IUIStateService stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
			stateService.CurrentState.DoEdit(body);
			OnMailBodySelected(body);
		}

		/// <summary>
		/// Asks the application's mail bodies service to delete the body; the grid is not changed
		/// here, because rows are removed only by MailBodyDeleted.
		/// </summary>
		private void DeleteMail(MailBody body)
		{
			SyvaRexApplication app = _serviceProvider as SyvaRexApplication;
			app.PopMongerUIManager.PopMonger.MailBodiesService.DeleteMailBody(body);
		}

		/// <summary>
		/// True only when the grid has a current row whose Tag is a MailBody; the edit and delete
		/// paths and NextAction rely on this before reading CurrentRow.Tag.
		/// </summary>
		private bool CurrentAvailable()
		{
			if (dataGridViewOutBoundMail.CurrentRow == null)
				return false;
			if (!(dataGridViewOutBoundMail.CurrentRow.Tag is MailBody))
				return false;
			return true;
		}

		/// <summary>
		/// RowIndex -1 is the column header, which is ignored; a double-click on a data row follows
		/// the ribbon Edit path, so its message mentions 'Edit Mail'.
		/// </summary>
		private void dataGridViewOutBoundMail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1)
				return;
			rbntEditOutBoundServer_Activate(sender, e);
		}

		private void OnMailBodySelected(MailBody body)
		{
			var handler = MailBodySelect;
			if (handler != null)
				handler(this, new MailBodyEventArgs(body));
		}

		/// <summary>
		/// The edit item uses _selectedRow from the last right-click, not CurrentRow, and does not
		/// go through CurrentAvailable.
		/// </summary>
		private void editMailToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditMail(_selectedRow.Tag as MailBody);
		}

		/// <summary>
		/// Confirms first, then deletes the body of the right-clicked row.
		/// </summary>
		private void deleteMailToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!UserApprove.UserApproveDelete("Are you sure you want to remove mail?"))
				return;

			DeleteMail(_selectedRow.Tag as MailBody);
		}
		#endregion

		#region Helper

		/// <summary>
		/// Writes CanNext into the page info during Activate; three rows give true and zero rows
		/// give false.
		/// </summary>
		private void ActivateNextButton(WizardPageInfo info)
		{
			info.CanNext = dataGridViewOutBoundMail.Rows.Count > 0;
		}

		/// <summary>
		/// Same rule as ActivateNextButton, but applied to the live wizard after a row is removed.
		/// </summary>
		private void ReactivateButton()
		{
			_wizard.CanNext = dataGridViewOutBoundMail.Rows.Count > 0;
		}

		private void ClearSection()
		{
			dataGridViewOutBoundMail.Rows.Clear();
		}


		#endregion

		/// <summary>
		/// The empty-area menu's single item takes the same add path as the buttons.
		/// </summary>
		private void addMailToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			AddMail();
		}

		/// <summary>
		/// Releasing the right button over empty area (hit type None) shows the add-only menu at
		/// the cursor. Releases over cells or headers do nothing here, because right-clicks on
		/// cells are handled in CellMouseClick.
		/// </summary>
		private void dataGridViewOutBoundMail_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				var info = this.dataGridViewOutBoundMail.HitTest(e.X, e.Y);
				if (info.Type == DataGridViewHitTestType.None)
				{
					contextMenuStripMails.Show(dataGridViewOutBoundMail, new Point(e.X, e.Y));
				}
			}

		}

		/// <summary>
		/// A right-click on a data cell makes it current, selects its row and stores it in
		/// _selectedRow before the edit/delete menu opens, so the menu items act on the clicked
		/// row. e.X and e.Y are relative to the cell and are added to the cell's display rectangle:
		/// a cell at (0, 22) clicked at (5, 3) puts the menu at (5, 25) in grid coordinates.
		/// </summary>
		private void dataGridViewOutBoundMail_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				if (e.Button == MouseButtons.Right)
				{
					dataGridViewOutBoundMail.CurrentCell = dataGridViewOutBoundMail.Rows[e.RowIndex].Cells[e.ColumnIndex];
					dataGridViewOutBoundMail.Rows[e.RowIndex].Selected = true;
					_selectedRow = dataGridViewOutBoundMail.Rows[e.RowIndex];
					var location = dataGridViewOutBoundMail.GetCellDisplayRectangle(e.ColumnIndex, dataGridViewOutBoundMail.SelectedRows[0].Index, true);
					contextMenuStripMail.Show(sender as Control, location.X + e.X, location.Y + e.Y);
				}
		}

	}
}
