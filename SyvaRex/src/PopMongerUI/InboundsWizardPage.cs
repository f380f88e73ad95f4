/*
 * Shows the project's mailboxes as a wizard page and lets the user add, edit, duplicate, delete,
 * start and stop them. Each grid row keeps its Mailbox object in row.Tag, and rows are matched
 * against that object by Equals. Outside code keeps the grid in step by calling the public
 * MailboxCreated, MailboxDeleted, MailboxChanged, MailboxStatusChanged and InBounds* methods.
 * Ribbon buttons, plain buttons, double-clicks and two context menus all lead into shared helpers,
 * which either call the mailbox service directly (delete, duplicate), pass the mailbox to the UI
 * state service for editing, or raise start/stop events for subscribers to handle. The Wizard
 * property must be set before Show, NewMailBox, delete or duplicate run, because each of them
 * calls it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyvaRex.Components;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;
using SyvaRex.Helpers;
using SyvaRex.Components.HelperTypes;
using Rensalio.ProjectSettings;
using Rensalio.Common.LicenceManager;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Resources;

namespace SyvaRex.PopMongerUI
{
  /// <summary>
  /// A wizard step and object editor for the mailbox list. The service provider passed in is used
  /// both for GetService lookups and for direct casts to SyvaRexApplication, so those paths need it
  /// to be that type.
  /// </summary>
  public class InboundsWizardPage : UserControl, IWizardItem, IObjectEditor
  {
    /// <summary>
    /// Owns the tooltip and both context menus, which are created with it, so Dispose releases
    /// them.
    /// </summary>
    private IContainer components = null;

    private Label label3;
    private Label label1;
    private PictureBox pictureBox;
    private DataGridView dataGridViewMailBoxes;
    private ToolTip toolTip;
    private Divelements.SandRibbon.RibbonChunk chunkMailboxes;
    private Divelements.SandRibbon.Button rbntNewMailBox;
    private Divelements.SandRibbon.Button rbtnDuplicateMailBox;
    private Divelements.SandRibbon.Button rbtnEditMailbox;
    private Divelements.SandRibbon.Button rbtnDeleteMailBox;
    private Divelements.SandRibbon.Button rbtnCheckAll;
    private Divelements.SandRibbon.Button rbtnCheckCurrent;
    private Button btnAdd;
    private Button btnEdit;
    private Button btnDuplicate;
    private Button btnDelete;
    private Button btnCheckAll;
    private Button btnCheckCurrent;
    private ContextMenuStrip contextMenuStripMailBoxe;
    private ToolStripMenuItem checkMailboxToolStripMenuItem;
    private ToolStripMenuItem editMailboxToolStripMenuItem;
    private ToolStripMenuItem editTasksToolStripMenuItem;
    private ToolStripMenuItem duplicateMailboxToolStripMenuItem;
    private ToolStripMenuItem deleteMailboxToolStripMenuItem;
    private ContextMenuStrip contextMenuStripMailBoxes;
    private ToolStripMenuItem checkAllMailboxesToolStripMenuItem;
    private ToolStripMenuItem addMailboxToolStripMenuItem;
    private DataGridViewTextBoxColumn colStatus;
    private DataGridViewTextBoxColumn colAccount;
    private DataGridViewTextBoxColumn colServer;
    private ToolStripMenuItem stopMailboxToolStripMenuItem;
    private ToolStripMenuItem stopAllMailboxesToolStripMenuItem;
    private LinkLabel linkLabelGetStarted;
    private Label label2;
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be
    /// disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Owned components are released only on an explicit Dispose (disposing true), never from the
      // finalizer path.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InboundsWizardPage));
      this.label3 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.dataGridViewMailBoxes = new System.Windows.Forms.DataGridView();
      this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.chunkMailboxes = new Divelements.SandRibbon.RibbonChunk();
      this.rbntNewMailBox = new Divelements.SandRibbon.Button();
      this.rbtnEditMailbox = new Divelements.SandRibbon.Button();
      this.rbtnDuplicateMailBox = new Divelements.SandRibbon.Button();
      this.rbtnDeleteMailBox = new Divelements.SandRibbon.Button();
      this.rbtnCheckAll = new Divelements.SandRibbon.Button();
      this.rbtnCheckCurrent = new Divelements.SandRibbon.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnEdit = new System.Windows.Forms.Button();
      this.btnDuplicate = new System.Windows.Forms.Button();
      this.btnDelete = new System.Windows.Forms.Button();
      this.btnCheckAll = new System.Windows.Forms.Button();
      this.btnCheckCurrent = new System.Windows.Forms.Button();
      this.contextMenuStripMailBoxe = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.checkMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.duplicateMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stopMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStripMailBoxes = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addMailboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.checkAllMailboxesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stopAllMailboxesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.linkLabelGetStarted = new System.Windows.Forms.LinkLabel();
      this.label2 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMailBoxes)).BeginInit();
      this.contextMenuStripMailBoxe.SuspendLayout();
      this.contextMenuStripMailBoxes.SuspendLayout();
      this.SuspendLayout();
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label3.Location = new System.Drawing.Point(20, 105);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(84, 17);
      this.label3.TabIndex = 1;
      this.label3.Text = "Mailboxes:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label1.Location = new System.Drawing.Point(108, 11);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(354, 52);
      this.label1.TabIndex = 0;
      this.label1.Text = resources.GetString("label1.Text");
      // 
      // pictureBox
      // 
      this.pictureBox.Image = global::SyvaRex.Properties.Resources.logo;
      this.pictureBox.InitialImage = null;
      this.pictureBox.Location = new System.Drawing.Point(20, 0);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new System.Drawing.Size(79, 101);
      this.pictureBox.TabIndex = 19;
      this.pictureBox.TabStop = false;
      // 
      // dataGridViewMailBoxes
      // 
      this.dataGridViewMailBoxes.AllowUserToAddRows = false;
      this.dataGridViewMailBoxes.AllowUserToDeleteRows = false;
      this.dataGridViewMailBoxes.AllowUserToResizeRows = false;
      this.dataGridViewMailBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridViewMailBoxes.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
      this.dataGridViewMailBoxes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewMailBoxes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStatus,
            this.colAccount,
            this.colServer});
      this.dataGridViewMailBoxes.Location = new System.Drawing.Point(20, 131);
      this.dataGridViewMailBoxes.MultiSelect = false;
      this.dataGridViewMailBoxes.Name = "dataGridViewMailBoxes";
      this.dataGridViewMailBoxes.ReadOnly = true;
      this.dataGridViewMailBoxes.RowHeadersVisible = false;
      this.dataGridViewMailBoxes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewMailBoxes.Size = new System.Drawing.Size(581, 275);
      this.dataGridViewMailBoxes.TabIndex = 8;
      this.dataGridViewMailBoxes.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewMailBoxes_CellMouseClick);
      this.dataGridViewMailBoxes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMailBoxes_CellDoubleClick);
      this.dataGridViewMailBoxes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMailBoxes_MouseUp);
      // 
      // colStatus
      // 
      this.colStatus.HeaderText = "Status";
      this.colStatus.MaxInputLength = 200;
      this.colStatus.MinimumWidth = 100;
      this.colStatus.Name = "colStatus";
      this.colStatus.ReadOnly = true;
      this.colStatus.Width = 150;
      // 
      // colAccount
      // 
      this.colAccount.HeaderText = "Mailbox name";
      this.colAccount.MinimumWidth = 300;
      this.colAccount.Name = "colAccount";
      this.colAccount.ReadOnly = true;
      this.colAccount.Width = 300;
      // 
      // colServer
      // 
      this.colServer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colServer.HeaderText = "Server";
      this.colServer.MinimumWidth = 200;
      this.colServer.Name = "colServer";
      this.colServer.ReadOnly = true;
      // 
      // toolTip
      // 
      this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      // 
      // chunkMailboxes
      // 
      this.chunkMailboxes.FurtherOptions = false;
      this.chunkMailboxes.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.rbntNewMailBox,
            this.rbtnEditMailbox,
            this.rbtnDuplicateMailBox,
            this.rbtnDeleteMailBox,
            this.rbtnCheckAll,
            this.rbtnCheckCurrent});
      this.chunkMailboxes.Text = "Mailboxes";
      // 
      // rbntNewMailBox
      // 
      this.rbntNewMailBox.Image = global::SyvaRex.Resources.Images.AddMailBox;
      this.rbntNewMailBox.Text = "Add Mailbox";
      this.rbntNewMailBox.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbntNewMailBox.ToolTip = new Divelements.SandRibbon.SuperToolTip("Create a new Mailbox");
      this.rbntNewMailBox.Activate += new System.EventHandler(this.rbntNewMailBox_Activate);
      // 
      // rbtnEditMailbox
      // 
      this.rbtnEditMailbox.Image = global::SyvaRex.Resources.Images.EditMailBox;
      this.rbtnEditMailbox.Text = "Edit Mailbox";
      this.rbtnEditMailbox.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbtnEditMailbox.ToolTip = new Divelements.SandRibbon.SuperToolTip("Edit the current Mailbox");
      this.rbtnEditMailbox.Activate += new System.EventHandler(this.rbtnEditMailbox_Activate);
      // 
      // rbtnDuplicateMailBox
      // 
      this.rbtnDuplicateMailBox.Image = global::SyvaRex.Resources.Images.DuplicateMailBox;
      this.rbtnDuplicateMailBox.Text = "Duplicate Mailbox";
      this.rbtnDuplicateMailBox.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbtnDuplicateMailBox.ToolTip = new Divelements.SandRibbon.SuperToolTip("Duplicate the current Mailbox");
      this.rbtnDuplicateMailBox.Activate += new System.EventHandler(this.rbtnDuplicateMailBox_Activate);
      // 
      // rbtnDeleteMailBox
      // 
      this.rbtnDeleteMailBox.Image = global::SyvaRex.Resources.Images.DeleteMailBox;
      this.rbtnDeleteMailBox.Text = "Delete Mailbox";
      this.rbtnDeleteMailBox.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbtnDeleteMailBox.ToolTip = new Divelements.SandRibbon.SuperToolTip("Delete the current Mailbox");
      this.rbtnDeleteMailBox.Activate += new System.EventHandler(this.rbtnDeleteMailBox_Activate);
      // 
      // rbtnCheckAll
      // 
      this.rbtnCheckAll.Image = global::SyvaRex.Resources.Images.CheckMailBoxes;
      this.rbtnCheckAll.Text = "Check All";
      this.rbtnCheckAll.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbtnCheckAll.ToolTip = new Divelements.SandRibbon.SuperToolTip("Check all Mailboxes");
      this.rbtnCheckAll.Activate += new System.EventHandler(this.rbtnCheckAll_Activate);
      // 
      // rbtnCheckCurrent
      // 
      this.rbtnCheckCurrent.Image = global::SyvaRex.Resources.Images.CheckMailBox;
      this.rbtnCheckCurrent.Text = "Check Mailbox";
      this.rbtnCheckCurrent.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
      this.rbtnCheckCurrent.ToolTip = new Divelements.SandRibbon.SuperToolTip("Check the current Mailbox");
      this.rbtnCheckCurrent.Activate += new System.EventHandler(this.rbtnCheckCurrent_Activate);
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new System.Drawing.Point(111, 102);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(75, 23);
      this.btnAdd.TabIndex = 2;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnEdit
      // 
      this.btnEdit.Location = new System.Drawing.Point(192, 102);
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Size = new System.Drawing.Size(75, 23);
      this.btnEdit.TabIndex = 3;
      this.btnEdit.Text = "Edit";
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // btnDuplicate
      // 
      this.btnDuplicate.Location = new System.Drawing.Point(273, 102);
      this.btnDuplicate.Name = "btnDuplicate";
      this.btnDuplicate.Size = new System.Drawing.Size(75, 23);
      this.btnDuplicate.TabIndex = 4;
      this.btnDuplicate.Text = "Duplicate";
      this.btnDuplicate.UseVisualStyleBackColor = true;
      this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
      // 
      // btnDelete
      // 
      this.btnDelete.Location = new System.Drawing.Point(354, 102);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(75, 23);
      this.btnDelete.TabIndex = 5;
      this.btnDelete.Text = "Delete";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // btnCheckAll
      // 
      this.btnCheckAll.Location = new System.Drawing.Point(435, 102);
      this.btnCheckAll.Name = "btnCheckAll";
      this.btnCheckAll.Size = new System.Drawing.Size(75, 23);
      this.btnCheckAll.TabIndex = 6;
      this.btnCheckAll.Text = "Check All";
      this.btnCheckAll.UseVisualStyleBackColor = true;
      this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
      // 
      // btnCheckCurrent
      // 
      this.btnCheckCurrent.Location = new System.Drawing.Point(516, 102);
      this.btnCheckCurrent.Name = "btnCheckCurrent";
      this.btnCheckCurrent.Size = new System.Drawing.Size(85, 23);
      this.btnCheckCurrent.TabIndex = 7;
      this.btnCheckCurrent.Text = "Check Mailbox";
      this.btnCheckCurrent.UseVisualStyleBackColor = true;
      this.btnCheckCurrent.Click += new System.EventHandler(this.btnCheckCurrent_Click);
      // 
      // contextMenuStripMailBoxe
      // 
      this.contextMenuStripMailBoxe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkMailboxToolStripMenuItem,
            this.editMailboxToolStripMenuItem,
            this.editTasksToolStripMenuItem,
            this.duplicateMailboxToolStripMenuItem,
            this.deleteMailboxToolStripMenuItem,
            this.stopMailboxToolStripMenuItem});
      this.contextMenuStripMailBoxe.Name = "contextMenuStripMailBoxe";
      this.contextMenuStripMailBoxe.Size = new System.Drawing.Size(169, 136);
      this.contextMenuStripMailBoxe.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMailBoxe_Opening);
      // 
      // checkMailboxToolStripMenuItem
      // 
      this.checkMailboxToolStripMenuItem.Name = "checkMailboxToolStripMenuItem";
      this.checkMailboxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.checkMailboxToolStripMenuItem.Text = "Check Mailbox";
      this.checkMailboxToolStripMenuItem.Click += new System.EventHandler(this.checkMailboxToolStripMenuItem_Click);
      // 
      // editMailboxToolStripMenuItem
      // 
      this.editMailboxToolStripMenuItem.Name = "editMailboxToolStripMenuItem";
      this.editMailboxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.editMailboxToolStripMenuItem.Text = "Edit Mailbox";
      this.editMailboxToolStripMenuItem.Click += new System.EventHandler(this.editMailboxToolStripMenuItem_Click);
      // 
      // editTasksToolStripMenuItem
      // 
      this.editTasksToolStripMenuItem.Name = "editTasksToolStripMenuItem";
      this.editTasksToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.editTasksToolStripMenuItem.Text = "Edit Tasks";
      this.editTasksToolStripMenuItem.Click += new System.EventHandler(this.editTasksToolStripMenuItem_Click);
      // 
      // duplicateMailboxToolStripMenuItem
      // 
      this.duplicateMailboxToolStripMenuItem.Name = "duplicateMailboxToolStripMenuItem";
      this.duplicateMailboxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.duplicateMailboxToolStripMenuItem.Text = "Duplicate Mailbox";
      this.duplicateMailboxToolStripMenuItem.Click += new System.EventHandler(this.duplicateMailboxToolStripMenuItem_Click);
      // 
      // deleteMailboxToolStripMenuItem
      // 
      this.deleteMailboxToolStripMenuItem.Name = "deleteMailboxToolStripMenuItem";
      this.deleteMailboxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.deleteMailboxToolStripMenuItem.Text = "Delete Mailbox";
      this.deleteMailboxToolStripMenuItem.Click += new System.EventHandler(this.deleteMailboxToolStripMenuItem_Click);
      // 
      // stopMailboxToolStripMenuItem
      // 
      this.stopMailboxToolStripMenuItem.Name = "stopMailboxToolStripMenuItem";
      this.stopMailboxToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.stopMailboxToolStripMenuItem.Text = "Stop Mailbox";
      this.stopMailboxToolStripMenuItem.Click += new System.EventHandler(this.stopMailboxToolStripMenuItem_Click);
      // 
      // contextMenuStripMailBoxes
      // 
      this.contextMenuStripMailBoxes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMailboxToolStripMenuItem,
            this.checkAllMailboxesToolStripMenuItem,
            this.stopAllMailboxesToolStripMenuItem});
      this.contextMenuStripMailBoxes.Name = "contextMenuStripMailBoxes";
      this.contextMenuStripMailBoxes.Size = new System.Drawing.Size(179, 70);
      this.contextMenuStripMailBoxes.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMailBoxes_Opening);
      // 
      // addMailboxToolStripMenuItem
      // 
      this.addMailboxToolStripMenuItem.Name = "addMailboxToolStripMenuItem";
      this.addMailboxToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
      this.addMailboxToolStripMenuItem.Text = "Add Mailbox";
      this.addMailboxToolStripMenuItem.Click += new System.EventHandler(this.addMailboxToolStripMenuItem_Click);
      // 
      // checkAllMailboxesToolStripMenuItem
      // 
      this.checkAllMailboxesToolStripMenuItem.Name = "checkAllMailboxesToolStripMenuItem";
      this.checkAllMailboxesToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
      this.checkAllMailboxesToolStripMenuItem.Text = "Check All Mailboxes";
      this.checkAllMailboxesToolStripMenuItem.Click += new System.EventHandler(this.checkAllMailboxesToolStripMenuItem_Click);
      // 
      // stopAllMailboxesToolStripMenuItem
      // 
      this.stopAllMailboxesToolStripMenuItem.Name = "stopAllMailboxesToolStripMenuItem";
      this.stopAllMailboxesToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
      this.stopAllMailboxesToolStripMenuItem.Text = "Stop All Mailboxes";
      this.stopAllMailboxesToolStripMenuItem.Click += new System.EventHandler(this.stopAllMailboxesToolStripMenuItem_Click);
      // 
      // linkLabelGetStarted
      // 
      this.linkLabelGetStarted.AutoSize = true;
      this.linkLabelGetStarted.LinkColor = System.Drawing.Color.Black;
      this.linkLabelGetStarted.Location = new System.Drawing.Point(126, 50);
      this.linkLabelGetStarted.Name = "linkLabelGetStarted";
      this.linkLabelGetStarted.Size = new System.Drawing.Size(57, 13);
      this.linkLabelGetStarted.TabIndex = 20;
      this.linkLabelGetStarted.TabStop = true;
      this.linkLabelGetStarted.Text = "get started";
      this.linkLabelGetStarted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGetStarted_LinkClicked);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(180, 50);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(263, 13);
      this.label2.TabIndex = 21;
      this.label2.Text = ", just click the Add Mailbox button on the ribbon panel.";
      // 
      // InboundsWizardPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.linkLabelGetStarted);
      this.Controls.Add(this.btnCheckCurrent);
      this.Controls.Add(this.btnCheckAll);
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.btnDuplicate);
      this.Controls.Add(this.btnEdit);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.dataGridViewMailBoxes);
      this.Controls.Add(this.pictureBox);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label1);
      this.Name = "InboundsWizardPage";
      this.Size = new System.Drawing.Size(620, 419);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMailBoxes)).EndInit();
      this.contextMenuStripMailBoxe.ResumeLayout(false);
      this.contextMenuStripMailBoxes.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Raised with null when the page activates and with the chosen mailbox after an edit is
    /// started, so handlers must accept a null item.
    /// </summary>
    public event EventHandler<ItemEventArgs> MailBoxSelect;
    /// <summary>
    /// The page never stops or starts mailboxes itself; these four events only ask subscribers to
    /// do it, and with no subscriber the request is silently dropped.
    /// </summary>
    public event EventHandler StopAllMailBoxes;
    public event EventHandler StartAllMailBoxes;
    public event EventHandler<MailboxEventArgs> StopMailBox;
    public event EventHandler<MailboxEventArgs> StartMailBox;

    /// <summary>
    /// Used through GetService and also cast with "as" to SyvaRexApplication, followed by member
    /// access, so a provider of another type fails at the first such call.
    /// </summary>
    IServiceProvider _serviceProvider;
    /// <summary>
    /// Set only by a right-click on a data cell; the per-row context menu items act on this row
    /// rather than on CurrentRow.
    /// </summary>
    DataGridViewRow _selectedRow;

    public InboundsWizardPage(IServiceProvider provider)
    {
      InitializeComponent();

      _serviceProvider = provider;
    }

    #region IObjectEditor Members

    /// <summary>
    /// Only checks the argument type; the stub itself is not used beyond that, and the call just
    /// switches the wizard to the Inbound page.
    /// </summary>
    public void Show(object obj)
    {
      if (!(obj is MailboxesStub))
        throw new ArgumentException("obj hasn't MailboxesStub type.");

      this._wizard.SetPage(SyvaRex.State.States.Inbound);
    }

    #endregion

    #region IWizardItem Members

    bool _active;
    /// <summary>
    /// Stored for the wizard; nothing in this page reads it.
    /// </summary>
    public bool Active
    {
      get { return _active; }
      set { _active = value; }
    }

    /// <summary>
    /// Always false, because edits here go straight to the mailbox service and leave nothing
    /// pending for Apply.
    /// </summary>
    public bool Change
    {
      get { return false; }
    }

    /// <summary>
    /// Fills the wizard's button state for this page. CanNext is first set to true and then
    /// overwritten by ActivateNextButton from the row count, so that call must stay after the
    /// assignments.
    /// </summary>
    public void Activate(WizardPageInfo info)
    {
      info.CanBack = false;
      info.VisibleBack = true;
      info.CanNext = true;
      info.VisibleNext = true;
      info.CanApply = false;
      info.VisibleApply = true;
      info.Name = SyvaRex.State.States.Inbound;
      info.DisplayName = SyvaRex.State.States.MailBoxes;
      info.OnlineHelp = UrlHelp.InboundMailboxesPage;

      UpdateAndFixRibbon(info);

      // Control NextButton behavior
      ActivateNextButton(info);

      // install 
      SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallInboundFirst(info, _serviceProvider);

      // Tells listeners that no mailbox is selected yet when the page opens.
      OnMailBoxSelected(null);
    }

    /// <summary>
    /// Refills the chunk with the six ribbon buttons in a fixed order, then makes it the only chunk
    /// on the wizard's ribbon tab.
    /// </summary>
    private void UpdateAndFixRibbon(WizardPageInfo info)
    {
      this.chunkMailboxes.Items.Clear();
      this.chunkMailboxes.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] { rbntNewMailBox, rbtnEditMailbox, rbtnDuplicateMailBox, rbtnDeleteMailBox, rbtnCheckAll, rbtnCheckCurrent });

      info.Chunks.Clear();
      info.Chunks.Add(this.chunkMailboxes);

      info.TabName = "ribbonInboundTab";
    }

    public void Apply()
    {      
    }

    /// <summary>
    /// Instead of moving to a fixed next page, starts editing the current row's mailbox; returning
    /// false keeps the wizard on this page when no mailbox row is current.
    /// </summary>
    public bool NextAction()
    {
      if (!this.CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox before clicking the 'Next' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }

      EditMailBox(this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox);      
      
      return true;
    }

    public bool BackAction()
    {
      return true;
    }

    public bool Deactivate()
    {
      return true;
    }

    /// <summary>
    /// Empty because NextAction leaves the page through the edit path instead.
    /// </summary>
    public string Next
    {
      get { return String.Empty; }
    }

    /// <summary>
    /// Points back at this page's own state, and BackAction always allows it.
    /// </summary>
    public string Back
    {
      get { return SyvaRex.State.States.Inbound; }
    }

    WizardControl _wizard;
    public WizardControl Wizard
    {
      get { return this._wizard; }
      set { this._wizard = value; }
    }

    #endregion

    #region Private members

    /// <summary>
    /// Used during Activate, where the state is written into the page info. For example, an empty
    /// grid gives CanNext false and one or more rows give true.
    /// </summary>
    private void ActivateNextButton(WizardPageInfo info)
    {
      info.CanNext = (this.dataGridViewMailBoxes.RowCount > 0);
    }

    /// <summary>
    /// Same rule applied later straight to the wizard, after a row is removed. Deleting the last of
    /// one row drops RowCount to 0 and disables Next.
    /// </summary>
    private void ReactivateNextButton()
    {
      this._wizard.CanNext = (this.dataGridViewMailBoxes.RowCount > 0);
    }

    /// <summary>
    /// Returns silently when no mailbox row is current, unlike the string overload of EditMailBox,
    /// which shows a message.
    /// </summary>
    private void buttonEdit_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
        return;
      
      EditMailBox(this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox);
    }

    #region Other methods
    /// <summary>
    /// A double-click on the column header gives RowIndex -1 and is ignored.
    /// </summary>
    private void dataGridViewMailBoxes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex == -1)
        return;
      buttonEdit_Click(sender, e);
    }

    /// <summary>
    /// Drops every row without the side effects of MailboxDeleted, so no log entries are removed
    /// and Next is not re-evaluated.
    /// </summary>
    public void OpenProject(object sender, EventArgs e)
    {
      this.dataGridViewMailBoxes.Rows.Clear();
    }

    /// <summary>
    /// New rows always start as "Stopped". The server column is fixed text for MAPI mailboxes and
    /// otherwise comes from the inbound pools. The grid is re-sorted so the new row takes its
    /// sorted place.
    /// </summary>
    public void MailboxCreated(object sender, MailboxEventArgs e)
    {
      DataGridViewRow row = new DataGridViewRow();
      row.Tag = e.Mailbox;
      object[] items = new object[3];
      items[0] = "Stopped";
      items[1] = e.Mailbox.MailboxInfo.Name;
      if (e.Mailbox is MAPIMailbox)
      {
        items[2] = "MAPI mailbox";
      }
      else
      {
        items[2] = this.FindInboundServer(e.Mailbox.MailboxInfo.InboundID);
      }

      row.CreateCells(this.dataGridViewMailBoxes, items);
      this.dataGridViewMailBoxes.Rows.Add(row);      
      DataGridViewHelper.ReSorting(this.dataGridViewMailBoxes);
    }

    /// <summary>
    /// Searches the application InBoundPool before the ProjectInboundPool and returns the first
    /// match, so an id present in both resolves to the application entry. If there is no match it
    /// returns "Not install", the same text InBoundsDeleted writes.
    /// </summary>
    private string FindInboundServer(Guid guid)
    {
      ApplicationSettingService applicationSettingService = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
      ApplicationSettings appSettings = applicationSettingService.ApplicationSettings;
      for (int i = 0; i < appSettings.InBoundPool.Count; i++)
      {
        if (appSettings.InBoundPool[i].Id == guid)
          return appSettings.InBoundPool[i].Server;
      }
      for (int i = 0; i < appSettings.ProjectInboundPool.Count; i++)
      {
        if (appSettings.ProjectInboundPool[i].Id == guid)
          return appSettings.ProjectInboundPool[i].Server;
      }

      return "Not install";
    }

    /// <summary>
    /// Removes only the first row whose Tag equals the mailbox and returns at once, so the
    /// enumeration never continues after a removal. The log entry is kept if the sending service,
    /// which must be an IMailboxService, still holds a mailbox with the same MailboxId.
    /// </summary>
    public void MailboxDeleted(object sender, MailboxEventArgs e)
    {
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if (row.Tag.Equals(e.Mailbox))
        {
          this.dataGridViewMailBoxes.Rows.Remove(row);
          // a mailbox replaced by one of another protocol (same id) keeps its log
          if (!(sender as IMailboxService).Mailboxes.Any(m => m.MailboxInfo.MailboxId == e.Mailbox.MailboxInfo.MailboxId))
            (_serviceProvider as SyvaRexApplication).LogKeper.DeleteMailBoxFromDataBase(e.Mailbox.MailboxInfo.MailboxId);

          ReactivateNextButton();
          return;
        }
      }
    }

    /// <summary>
    /// Rewrites all three cells of the matching row from the mailbox and re-sorts, because a
    /// changed name can move the row.
    /// </summary>
    public void MailboxChanged(object sender, MailboxEventArgs e)
    {
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if (row.Tag.Equals(e.Mailbox))
        {
          row.Cells["colStatus"].Value = e.Mailbox.State;
          row.Cells["colAccount"].Value = e.Mailbox.MailboxInfo.Name;
          if (e.Mailbox is MAPIMailbox)
          {
            row.Cells["colServer"].Value = "MAPI mailbox";
          }
          else
          {
            row.Cells["colServer"].Value = this.FindInboundServer(e.Mailbox.MailboxInfo.InboundID);
          }
          DataGridViewHelper.ReSorting(this.dataGridViewMailBoxes);
          return;
        }
      }
    }

    /// <summary>
    /// Updates every row that uses the changed inbound, not just the first one, and does not
    /// re-sort.
    /// </summary>
    public void InBoundsChanged(object sender, InBoundEventArgs e)
    {
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if ((row.Tag as Mailbox).MailboxInfo.InboundID == e.Inbound.Id)
        {
          row.Cells["colServer"].Value = e.Inbound.Server;          
        }
      }
    }

    /// <summary>
    /// Every row bound to the removed inbound gets the same "Not install" text that
    /// FindInboundServer returns for an unknown id.
    /// </summary>
    public void InBoundsDeleted(object sender, InBoundEventArgs e)
    {
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if ((row.Tag as Mailbox).MailboxInfo.InboundID == e.Inbound.Id)
        {
          row.Cells["colServer"].Value = "Not install";
        }
      }
    }

    /// <summary>
    /// Status changes may arrive off the UI thread; Invoke re-runs this method synchronously on the
    /// grid's thread with the same arguments before any row is touched.
    /// </summary>
    public void MailboxStatusChanged(object sender, MailboxEventArgs e)
    {
      if (this.dataGridViewMailBoxes.InvokeRequired)
      {
        this.dataGridViewMailBoxes.Invoke(new EventHandler<MailboxEventArgs>(MailboxStatusChanged), sender, e);
        return;
      }
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if (row.Tag.Equals(e.Mailbox))
        {
          row.Cells["colStatus"].Value = e.Mailbox.State;
          return;
        }
      }
    }

    /// <summary>
    /// Intentionally empty; status updates are handled by MailboxStatusChanged.
    /// </summary>
    public void MailboxStateChanged(object sender, MailboxEventArgs e)
    {      
    }

    /// <summary>
    /// With MultiSelect off, selecting the matching row clears the previous selection. Setting
    /// Selected does not move CurrentRow, which is what the buttons read.
    /// </summary>
    public void ItemSelected(object sender, ItemEventArgs e)
    {
      foreach (DataGridViewRow row in this.dataGridViewMailBoxes.Rows)
      {
        if (row.Tag.Equals(e.Item))
        {
          row.Selected = true;
          return;
        }
      }
    }

    /// <summary>
    /// The button name is spliced into the prompt. For example, "'Edit'" produces "...before
    /// clicking the 'Edit' button."
    /// </summary>
    private void EditMailBox(string buttonName)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to edit before clicking the " + buttonName + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      EditMailBox(this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox);
    }

    /// <summary>
    /// If the mailbox is running and the user agrees, StopMailBox is raised and deletion follows
    /// immediately in the same call. If it is not running, a separate confirmation is required.
    /// Declining either prompt leaves the mailbox untouched.
    /// </summary>
    private void DeleteMailBox(string buttonName)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to delete before clicking the " + buttonName + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      Mailbox mailbox = this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox;

      //Check running MailBox
      if (UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, mailbox))
      {
        if (MessageBox.Show("MailBox is running now. Do you want to stop mailbox and then delete mailbox?", "MailBox is running", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
        {
          OnStopMailBox(mailbox);
        }
        else
        {
          return;
        }
      }
      else
      {
        if (!UserApprove.UserApproveDelete("Are you sure you want to remove mailbox?"))
          return;
      }

      DeleteMailBox(mailbox);
    }

    /// <summary>
    /// A running mailbox is refused; IsRunning shows its own message, so nothing more is shown
    /// here.
    /// </summary>
    private void DuplicaMailBox(string buttonName)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to duplicate before clicking the " + buttonName + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      Mailbox mbox = this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox;

      if (IsRunning(" duplicate it.", mbox))
        return;

      DuplicateMailBox(mbox);
    }

    /// <summary>
    /// A licence that is not Gold combined with the free Mailer type allows one mailbox only. For
    /// example, with one existing mailbox the method shows the limit message and stops.
    /// CurrentObject is cleared so the next page starts without an object. The page then goes to
    /// the UserSettings step (Yes) or the MailBox step (No).
    /// </summary>
    private void NewMailBox()
    {
      // check licence
      ILicenceService licenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
      if ((licenceService.GetRegisterType() != RegisterType.PM4Gold) && (licenceService.GetRegisterMailerType() == RegisterMailerType.M4Free))
      {
        SyvaRexApplication application = _serviceProvider as SyvaRexApplication;
        if (application.PopMongerUIManager.PopMonger.MailboxService.Mailboxes.Count >= 1)
        {
          MessageBox.Show("Multiple accounts is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);        
          return;
        }
      }

      _wizard.CurrentObject = null;

      ApplicationSettingService applicationSettingService = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

      ApplicationSettings appSettings = applicationSettingService.ApplicationSettings;

      // show check message
      DialogResult res = DialogResult.Cancel;
      CheckMessageBox checkMessageBox;
      // When the prompt is enabled, Yes or No is stored in WizadEnable, Cancel returns without
      // saving anything, and ticking the checkbox turns the prompt off for later calls. When the
      // prompt is disabled, the stored WizadEnable choice is reused.
      switch (appSettings.WizadShowMessage)
      {
        case true:
          checkMessageBox = new CheckMessageBox();
          res = checkMessageBox.ShowDialog();
          switch (res)
          {
            case DialogResult.Yes:
              appSettings.WizadEnable = true;
              break;
            case DialogResult.No:
              appSettings.WizadEnable = false;
              break;
            case DialogResult.Cancel:
              return;
          }
          appSettings.WizadShowMessage = !checkMessageBox.checkBox.Checked;
          applicationSettingService.SetUserSettings();
          break;

        default:
          res = appSettings.WizadEnable ? DialogResult.Yes : DialogResult.No;
          break;

      }

      switch (res)
      {
        case DialogResult.Yes:
          _wizard.SetPage(SyvaRex.State.States.UserSettings);
          break;
        case DialogResult.No:
          _wizard.SetPage(SyvaRex.State.States.MailBox);
          break;
      }
    }

    /// <summary>
    /// A disabled mailbox is not started, and the user is told why; otherwise starting is left to
    /// StartMailBox subscribers.
    /// </summary>
    private void CheckCurrentMailbox(Mailbox mailbox)
    {
      if (!mailbox.Enabled)
      {
        UserMessages.MailBoxNotActive();
        return;
      }
      OnStartMailBox(mailbox);
    }

    private void StopMailbox(Mailbox mailbox)
    {
      OnStopMailBox(mailbox);
    }

    /// <summary>
    /// The current UI state performs the actual edit or navigation; listeners are told of the
    /// selection afterwards.
    /// </summary>
    private void EditMailBox(Mailbox mailbox)
    {
      IUIStateService stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
      stateService.CurrentState.DoEdit(mailbox);
      OnMailBoxSelected(mailbox);
    }

    /// <summary>
    /// Deletion goes through the service; reselecting the Inbound page afterwards refreshes the
    /// wizard on this page.
    /// </summary>
    private void DeleteMailBox(Mailbox mailbox)
    {
      (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.DeleteMailbox(mailbox);
      Wizard.SetPage(SyvaRex.State.States.Inbound);
    }

    /// <summary>
    /// Applies the same single-mailbox licence limit as NewMailBox. The cloned info is added as a
    /// new mailbox, and each task is cloned and re-pointed at that new mailbox before being added,
    /// so none of the copies refer to the source.
    /// </summary>
    private void DuplicateMailBox(Mailbox rawMailbox)
    {
      // check licence
      ILicenceService licenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
      if ((licenceService.GetRegisterType() != RegisterType.PM4Gold) && (licenceService.GetRegisterMailerType() == RegisterMailerType.M4Free))
      {
        SyvaRexApplication application = _serviceProvider as SyvaRexApplication;
        if (application.PopMongerUIManager.PopMonger.MailboxService.Mailboxes.Count >= 1)
        {
          MessageBox.Show("Multiple accounts is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);          
          return;
        }
      }

      MailboxInfo info = (MailboxInfo)rawMailbox.MailboxInfo.Clone();
      Mailbox mailbox = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.AddMailbox(info);
      foreach (CheckMailTask checkMailTask in rawMailbox.Tasks)
      {
        CheckMailTask task = (CheckMailTask)checkMailTask.Clone();
        task.Mailbox = mailbox;
        (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.AddTask(task);
      }

      Wizard.SetPage(SyvaRex.State.States.Inbound);
    }

    /// <summary>
    /// Edits the mailbox's tasks as a collection through the current UI state rather than editing
    /// the mailbox itself.
    /// </summary>
    private void ViewTasks(Mailbox rawMailbox)
    {
      TaskCollection taskCollection = MovementWizardHelper.GetTaskCollection(rawMailbox);
      IUIStateService stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
      stateService.CurrentState.DoEdit(taskCollection);
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Ribbon, button and menu "add" actions all share NewMailBox and therefore the same licence
    /// check.
    /// </summary>
    private void rbntNewMailBox_Activate(object sender, EventArgs e)
    {
      NewMailBox();
    }

    private void rbtnDeleteMailBox_Activate(object sender, EventArgs e)
    {
      // The quoted names passed by these handlers appear verbatim in the helpers' "please select"
      // messages.
      DeleteMailBox("'Delete Mailbox'");
    }

    private void rbtnDuplicateMailBox_Activate(object sender, EventArgs e)
    {
      DuplicaMailBox("'Duplicate Mailbox'");
    }

    private void rbtnEditMailbox_Activate(object sender, EventArgs e)
    {
      EditMailBox("'Edit Mailbox'");
    }

    private void rbtnCheckAll_Activate(object sender, EventArgs e)
    {
      // Check All on the ribbon, the button and the menu only raise StartAllMailBoxes.
      OnStartAllMailBoxes();
    }

    /// <summary>
    /// Acts on CurrentRow, so it follows keyboard or left-click selection.
    /// </summary>
    private void rbtnCheckCurrent_Activate(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to check before clicking the 'Check Mailbox' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      CheckCurrentMailbox(this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox);
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      NewMailBox();
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
      EditMailBox("'Edit'");
    }

    private void btnDuplicate_Click(object sender, EventArgs e)
    {
      DuplicaMailBox("'Duplicate'");
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
      DeleteMailBox("'Delete'");
    }

    private void btnCheckAll_Click(object sender, EventArgs e)
    {
      OnStartAllMailBoxes();
    }

    private void btnCheckCurrent_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to check before clicking the 'Check Mailbox' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      CheckCurrentMailbox(this.dataGridViewMailBoxes.CurrentRow.Tag as Mailbox);
    }

    /// <summary>
    /// The guard checks CurrentRow, but the action uses _selectedRow. The right-click handler makes
    /// both point at the same row before this menu opens.
    /// </summary>
    private void checkMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to check before clicking the 'Check Mailbox' menu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      CheckCurrentMailbox(_selectedRow.Tag as Mailbox);
    }

    private void stopMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to check before clicking the 'Check Mailbox' menu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      StopMailbox(_selectedRow.Tag as Mailbox);
    }

    /// <summary>
    /// Opens the same editor as the Edit button, but for the right-clicked row.
    /// </summary>
    private void editMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to edit before clicking the 'Edit Mailbox' manu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      EditMailBox(_selectedRow.Tag as Mailbox);
    }

    /// <summary>
    /// Opens the task editor for the right-clicked row.
    /// </summary>
    private void editTasksToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to view tasks before clicking the 'Edit Tasks' manu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      ViewTasks(_selectedRow.Tag as Mailbox);
    }

    /// <summary>
    /// Same running check as DuplicaMailBox, but applied to the right-clicked row.
    /// </summary>
    private void duplicateMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to duplicate before clicking the 'Duplicate Mailbox' menu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      Mailbox mbox = _selectedRow.Tag as Mailbox;

      if (IsRunning(" duplicate it.", mbox))
        return;

      DuplicateMailBox(mbox);
    }

    /// <summary>
    /// Same stop-or-confirm flow as DeleteMailBox(string), applied to the right-clicked row.
    /// </summary>
    private void deleteMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!CurrentAvailable())
      {
        MessageBox.Show("Please select a Mailbox to delete before clicking the 'Delete Mailbox' menu item.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      Mailbox mailbox = _selectedRow.Tag as Mailbox;

      //Check running MailBox
      if (UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, mailbox))
      {
        if (MessageBox.Show("MailBox is running now. Do you want to stop mailbox and then delete mailbox?", "MailBox is running", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
        {
          OnStopMailBox(mailbox);
        }
        else
        {
          return;
        }
      }
      else
      {
        if (!UserApprove.UserApproveDelete("Are you sure you want to remove mailbox?"))
          return;
      }

      DeleteMailBox(mailbox);
    }

    private void checkAllMailboxesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      OnStartAllMailBoxes();
    }

    private void addMailboxToolStripMenuItem_Click(object sender, EventArgs e)
    {
      NewMailBox();
    }

    /// <summary>
    /// Handles right-clicks on data cells only; headers have index -1. Moving CurrentCell and
    /// selection first keeps CurrentAvailable and _selectedRow on the same row. e.X and e.Y are
    /// relative to the cell, so they are offset by its rectangle. For example, a cell at (150, 44)
    /// clicked at (10, 5) opens the menu at (160, 49).
    /// </summary>
    private void dataGridViewMailBoxes_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0) && (MouseButtons.Right == e.Button))
      {
        this.dataGridViewMailBoxes.CurrentCell = this.dataGridViewMailBoxes.Rows[e.RowIndex].Cells[e.ColumnIndex];
        this.dataGridViewMailBoxes.Rows[e.RowIndex].Selected = true;
        _selectedRow = this.dataGridViewMailBoxes.Rows[e.RowIndex];
        SetupContextMenuItems(_selectedRow.Tag as Mailbox);
        Rectangle cellDisplayRectangle = this.dataGridViewMailBoxes.GetCellDisplayRectangle(e.ColumnIndex, dataGridViewMailBoxes.SelectedRows[0].Index, true);
        contextMenuStripMailBoxe.Show((Control)sender, cellDisplayRectangle.X + e.X, cellDisplayRectangle.Y + e.Y);
      }
    }

    /// <summary>
    /// A right-click on empty grid space (hit type None) opens the list-wide menu; clicks on cells
    /// are handled by CellMouseClick and clicks on headers get no menu.
    /// </summary>
    private void dataGridViewMailBoxes_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        DataGridView.HitTestInfo hit = this.dataGridViewMailBoxes.HitTest(e.X, e.Y);
        if (hit.Type == DataGridViewHitTestType.None)
          contextMenuStripMailBoxes.Show(this.dataGridViewMailBoxes, new Point(e.X, e.Y));
      }
    }

    #region Extra
    /// <summary>
    /// Pre-sets the items before the menu is shown; the Opening handler recomputes them and also
    /// sets the Stop item.
    /// </summary>
    private void SetupContextMenuItems(Mailbox mbox)
    {
      if (mbox == null)
        return;

      bool isRunningNow = UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, mbox);

      checkMailboxToolStripMenuItem.Enabled = !isRunningNow;
      duplicateMailboxToolStripMenuItem.Enabled = !isRunningNow;
      deleteMailboxToolStripMenuItem.Enabled = !isRunningNow;
    }
    #endregion

    /// <summary>
    /// True only when a current row exists and its Tag is a Mailbox, so callers can cast the Tag
    /// without another check.
    /// </summary>
    private bool CurrentAvailable()
    {
      if (this.dataGridViewMailBoxes.CurrentRow == null)
        return false;

      if (!(this.dataGridViewMailBoxes.CurrentRow.Tag is Mailbox))
        return false;

      return true;
    }
      
    #region EVENTS

    /// <summary>
    /// Passing null is allowed and tells listeners that nothing is selected.
    /// </summary>
    private void OnMailBoxSelected(Mailbox mailbox)
    {
      if (MailBoxSelect != null)
        MailBoxSelect(this, new ItemEventArgs(mailbox));
    }

    #endregion EVENTS

    /// <summary>
    /// The operation text is appended to the message, so callers pass it with a leading space and
    /// final punctuation.
    /// </summary>
    private bool IsRunning(string operation, Mailbox mailbox)
    {
      SyvaRexApplication uiApplication = _serviceProvider as SyvaRexApplication;
      if (uiApplication.PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(mailbox.MailboxInfo))
      {
        MessageBox.Show("Mailbox is running now. Please stop mailbox before " + operation, "MailBox is running", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return true;
      }
      return false;
    }

    /// <summary>
    /// A disabled mailbox gets check and stop turned off and duplicate and delete turned on,
    /// whatever its running state. An enabled one enables either stop alone (running) or check,
    /// duplicate and delete (idle). The edit items are never changed here.
    /// </summary>
    private void contextMenuStripMailBoxe_Opening(object sender, CancelEventArgs e)
    {
      if (_selectedRow == null)
        return;

      Mailbox mailbox = _selectedRow.Tag as Mailbox;
      if (mailbox == null)
        return;

      //Check running MailBox
      bool isRunningNow = UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, mailbox);

      if (!mailbox.Enabled)
      {
        checkMailboxToolStripMenuItem.Enabled = false;
        stopMailboxToolStripMenuItem.Enabled = false;
        duplicateMailboxToolStripMenuItem.Enabled = true;
        deleteMailboxToolStripMenuItem.Enabled = true;

        return;
      }

      checkMailboxToolStripMenuItem.Enabled = !isRunningNow;
      duplicateMailboxToolStripMenuItem.Enabled = !isRunningNow;
      deleteMailboxToolStripMenuItem.Enabled = !isRunningNow;
      stopMailboxToolStripMenuItem.Enabled = isRunningNow;
      
    }

    private void stopAllMailboxesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      OnStopAllMailBoxes();
    }

    #endregion

    #endregion Private members

    #region IWizardItem Members


    /// <summary>
    /// This page has no entity name.
    /// </summary>
    public string WizardEntityName
    {
      get { return null; }
    }

    #endregion

    /// <summary>
    /// Counts mailboxes in the service rather than grid rows; with zero mailboxes both list-wide
    /// actions are disabled.
    /// </summary>
    private void contextMenuStripMailBoxes_Opening(object sender, CancelEventArgs e)
    {
      this.checkAllMailboxesToolStripMenuItem.Enabled = !(((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService.Mailboxes.Count == 0);
      this.stopAllMailboxesToolStripMenuItem.Enabled = !(((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService.Mailboxes.Count == 0);
    }

    #region FIRE EVENTS
    /// <summary>
    /// Each raiser checks for subscribers first, so firing with none attached does nothing.
    /// </summary>
    private void OnStartAllMailBoxes()
    {
      if (StartAllMailBoxes != null)
        StartAllMailBoxes(this, EventArgs.Empty);
    }

    private void OnStopAllMailBoxes()
    {
      if (StopAllMailBoxes != null)
        StopAllMailBoxes(this, EventArgs.Empty);
    }

    private void OnStopMailBox(Mailbox mbox)
    {
      if (StopMailBox != null)
        StopMailBox(this, new MailboxEventArgs(mbox));
    }

    private void OnStartMailBox(Mailbox mbox)
    {
      if (StartMailBox != null)
        StartMailBox(this, new MailboxEventArgs(mbox));
    }
    #endregion

    /// <summary>
    /// Opens the start help page in a browser.
    /// </summary>
    private void linkLabelGetStarted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      BrowserHelper.BrowseHelpPage(UrlHelp.IndexStartPage);
    }
  }
}
