/*
 * Wizard page for editing an outbound mail body: its name, a plain-text body and an HTML body.
 * Show either loads an existing MailBody for editing or, given a FromInboundCreateMailStub,
 * switches to wizard-call mode, while Activate resets every field to a blank new mail. Apply and
 * NextAction both run CreateMail, ValidateMailName, UpdateMailData and SaveMail in that order.
 * SaveMail adds or changes the body in the MailBodiesService, reached by casting the service
 * provider to SyvaRexApplication. Typing in any of the three editors calls ApplyButtonState, and
 * Change decides whether going Back needs the user to confirm discarding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using Microsoft.ConsultingServices.HtmlEditor;

using Rensalio.PopMonger.MailBodys.HelperClass;

using Rensalio.PopMonger.MailBodys;
using MailerUI;
using SyvaRex.Components;
using SyvaRex.State;
using SyvaRex.Resources;
using SyvaRex;
using SyvaRex.Retanslator.Events;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.OutBounds.HelperTypes;


namespace MailerUI.Pages
{
	public class EditMailWizardPage : BaseUserControl, IWizardItem, IObjectEditor
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList toolboxImgList;
		private System.Windows.Forms.ImageList designerImgList;

		/// <summary>
		/// Body being edited or created. SetDefaultValue sets it to null, and it stays null until
		/// Show loads a body or CreateMail builds a new one.
		/// </summary>
		private MailBody							_mailBody;
		private System.Windows.Forms.Panel panel1;
		private TableLayoutPanel tableLayoutPanel1;
		private TextBox tBName;
		private Label label1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private RichTextBoxExtended rtbPlainText;
		private System.Windows.Forms.TabPage tabPage2;
		private HtmlEditorControl htmlEditorControl;
		private ErrorProviderFixed errorProvider;

        Divelements.SandRibbon.Button rbntNewOutBoundServer;
        Divelements.SandRibbon.Button rbntEditOutBoundServer;
        Divelements.SandRibbon.Button rbntDeleteOutBoundServer;
        Divelements.SandRibbon.RibbonChunk OutBoundChunk;
		/// <summary>
		/// Raised by NextAction in wizard-call mode only, after the new body has been saved, with
		/// that body as the argument.
		/// </summary>
		public WizardCallCreateMailEventHandler WizardCallUpdateEvent; 


		#region IDisposable method
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMailWizardPage));
			this.toolboxImgList = new System.Windows.Forms.ImageList(this.components);
			this.designerImgList = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tBName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.rtbPlainText = new SyvaRex.Components.RichTextBoxExtended();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.htmlEditorControl = new Microsoft.ConsultingServices.HtmlEditor.HtmlEditorControl();
			this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// toolboxImgList
			// 
			this.toolboxImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolboxImgList.ImageStream")));
			this.toolboxImgList.TransparentColor = System.Drawing.Color.Magenta;
			this.toolboxImgList.Images.SetKeyName(0, "button.PNG");
			this.toolboxImgList.Images.SetKeyName(1, "editbox.PNG");
			this.toolboxImgList.Images.SetKeyName(2, "html.PNG");
			this.toolboxImgList.Images.SetKeyName(3, "listbox.PNG");
			this.toolboxImgList.Images.SetKeyName(4, "table.PNG");
			// 
			// designerImgList
			// 
			this.designerImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.designerImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.designerImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(766, 25);
			this.panel1.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tBName, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(766, 25);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tBName
			// 
			this.tBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tBName.Location = new System.Drawing.Point(73, 3);
			this.tBName.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
			this.tBName.MaxLength = 1000;
			this.tBName.Name = "tBName";
			this.tBName.Size = new System.Drawing.Size(663, 20);
			this.tBName.TabIndex = 1;
			this.tBName.TextChanged += new System.EventHandler(this.tBName_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 25);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 25);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(766, 465);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.rtbPlainText);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(758, 439);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "PlainText";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// rtbPlainText
			// 
			this.rtbPlainText.AutoWordSelection = true;
			this.rtbPlainText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbPlainText.Location = new System.Drawing.Point(3, 3);
			this.rtbPlainText.Name = "rtbPlainText";
			this.rtbPlainText.Size = new System.Drawing.Size(752, 433);
			this.rtbPlainText.TabIndex = 0;
			this.rtbPlainText.Text = "";
			this.rtbPlainText.TextChanged += new System.EventHandler(this.rtbPlainText_TextChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.htmlEditorControl);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(758, 439);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "HTML";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// htmlEditorControl
			// 
			this.htmlEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.htmlEditorControl.InnerText = null;
			this.htmlEditorControl.Location = new System.Drawing.Point(3, 3);
			this.htmlEditorControl.Name = "htmlEditorControl";
			this.htmlEditorControl.Size = new System.Drawing.Size(752, 433);
			this.htmlEditorControl.TabIndex = 0;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// EditMailWizardPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Name = "EditMailWizardPage";
			this.Size = new System.Drawing.Size(766, 490);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}

        /// <summary>
        /// Builds the Outbound ribbon chunk and its Add, Edit and Delete buttons, and wires each
        /// button's Activate event to its handler below.
        /// </summary>
        private void InitializeRibbon()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditMailWizardPage));
            this.rbntNewOutBoundServer = new Divelements.SandRibbon.Button();
            this.rbntEditOutBoundServer = new Divelements.SandRibbon.Button();
            this.rbntDeleteOutBoundServer = new Divelements.SandRibbon.Button();
            this.OutBoundChunk = new Divelements.SandRibbon.RibbonChunk();
            OutBoundChunk.FurtherOptions = false;
            // 
            // OutBoundChunk
            // 
            this.OutBoundChunk.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.rbntNewOutBoundServer,this.rbntEditOutBoundServer,this.rbntDeleteOutBoundServer});
            this.OutBoundChunk.Text = "Outbound";
            // 
            // rbntNewOutBoundServer
            // 
            this.rbntNewOutBoundServer.Guid = new System.Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            this.rbntNewOutBoundServer.Image = global::SyvaRex.Resources.Images.AddMail;
            this.rbntNewOutBoundServer.Text = "Add Mail";
            this.rbntNewOutBoundServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntNewOutBoundServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Create a new outbound mail");
            this.rbntNewOutBoundServer.Activate += new System.EventHandler(this.rbntNewOutBoundServer_Activate);
            // 
            // rbntEditOutBoundServer
            // 
            this.rbntEditOutBoundServer.Guid = new System.Guid("4a1814f2-7fe9-4335-b770-af0b7e28b9d1");
            this.rbntEditOutBoundServer.Image = global::SyvaRex.Resources.Images.EditEmail;
            this.rbntEditOutBoundServer.Text = "Edit Mail";
            this.rbntEditOutBoundServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntEditOutBoundServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Edit the outbound mail");
            this.rbntEditOutBoundServer.Activate += new System.EventHandler(this.rbntEditOutBoundServer_Activate);
            // 
            // rbntDeleteOutBoundServer
            // 
            this.rbntDeleteOutBoundServer.Guid = new System.Guid("d027c25c-2636-411a-acda-3cf857bef312");
            this.rbntDeleteOutBoundServer.Image = global::SyvaRex.Resources.Images.RemoveEmail;
            this.rbntDeleteOutBoundServer.Text = "Delete Mail";
            this.rbntDeleteOutBoundServer.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
            this.rbntDeleteOutBoundServer.ToolTip = new Divelements.SandRibbon.SuperToolTip("Delete the outbound mail");
            this.rbntDeleteOutBoundServer.Activate += new System.EventHandler(this.rbntDeleteOutBoundServer_Activate);
        }
		#endregion

		/// <summary>
		/// Raised with the loaded body by Show, and with null by Activate when the page is reset
		/// for a new mail.
		/// </summary>
		public event EventHandler<MailBodyEventArgs> MailBodySelect;
		private void htmlEditorChanged(object sender, System.EventArgs e)
		{
			ApplyButtonState();
		}

		#region Ctor

		/// <summary>
		/// The provider is stored before anything else because later code casts it to
		/// SyvaRexApplication to reach the mail bodies service and the state changer. Changes in
		/// the HTML editor are routed to ApplyButtonState, as the plain-text and name boxes are.
		/// </summary>
		public EditMailWizardPage(IServiceProvider provider)
		{
			this._serviceProvider = provider;
			this.InitializeComponent();

            this.InitializeRibbon();

			this.htmlEditorControl.ControlChanged += new System.EventHandler(this.htmlEditorChanged);
			this.htmlEditorControl.PlainTextChanged += new System.EventHandler(this.htmlEditorChanged);
		}

		#endregion

		/// <summary>
		/// Only MailBody or FromInboundCreateMailStub is accepted; anything else throws. The stub
		/// puts the page in wizard-call mode with no body loaded. A MailBody puts it in edit mode,
		/// fills the controls and records their state through UpdateControlsChecking and
		/// SkipDetection, so Apply starts disabled.
		/// </summary>
		public void Show(object obj)
		{
			if (!(obj is MailBody || obj is FromInboundCreateMailStub))
				throw new ArgumentException("obj hasn't MailBody or FromInboundCreateMailStub type.");

			if (obj is FromInboundCreateMailStub)
			{
				_wizard.SetPage(States.OutboundEditMailWizardPage);
				this.SetButtonsStateForWizardCall();
				_wizardCall = true;
				return;
			}

			MailBody body = obj as MailBody;
			this._menuItemElement = body.Name;
			_wizard.SetPage(States.OutboundEditMailWizardPage);

			// The body and the edit flag are assigned after the page switch, because
			// SetDefaultValue in Activate clears _mailBody, _edit and _wizardCall.
			_mailBody = body;
			
			this._menuItemElement = "";
			this._edit = true;
			this.UpdateContent(_mailBody);
			this.OnMailBodySelected(_mailBody);
			this.UpdateControlsChecking();
			this.SkipDetection();
			_wizard.CanApply = false;


		}

		/// <summary>
		/// Resets the page to a blank new mail. It shows Back, Next and Apply but disables Next,
		/// since leaving normally goes through Apply. The display name falls back to "Mail message"
		/// when _menuItemElement is null or empty.
		/// </summary>
		public void Activate(WizardPageInfo info)
		{
			this.SetDefaultValue();
			info.VisibleBack = true;
			info.VisibleNext = true;
			info.VisibleApply = true;
			info.CanBack = true;
			info.CanNext = false;
			info.CanApply = true;

			info.Chunks.Clear();

			// Set help topics urls
			info.OnlineHelp = UrlHelp.OutboundPlainTextPage;

			info.TabName = "ribbonOutboundTab";
			info.Name = States.OutboundEditMailWizardPage;
			info.DisplayName = string.IsNullOrEmpty(this._menuItemElement) ? "Mail message" : this._menuItemElement;
			this.UpdateControlsChecking();

			SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallInboundMailBodys(info, this._serviceProvider);

			this.SkipDetection();
			this.OnMailBodySelected(null);

		}

		/// <summary>
		/// Outside wizard-call mode this just allows moving on. In wizard-call mode it saves a new
		/// body, notifies WizardCallUpdateEvent listeners and moves the application to the Inbound
		/// state. It returns false and stays on the page when the name fails validation.
		/// </summary>
		public bool NextAction()
		{
			if (WizardCall)
			{
				CreateMail();
				if (!ValidateMailName())
					return false;

				this.UpdateMailData();
				this.SaveMail();

				this.OnWizardCallUpdate(_mailBody);

				((SyvaRexApplication) _serviceProvider).StateChanger.Change(States.Inbound);

				return true;

			}
			return true;
		}

		/// <summary>
		/// Leaves at once when nothing changed; otherwise the result is the user's answer to the
		/// discard prompt.
		/// </summary>
		public bool BackAction()
		{
			return !this.Change || UserApprove.UserAproveChangesDiscarding();
		}

		/// <summary>
		/// In edit mode the loaded body is reused, so SaveMail changes it in place instead of
		/// adding a duplicate.
		/// </summary>
		private void CreateMail()
		{
			if (!_edit)
				_mailBody = new MailBody();
		}

		/// <summary>
		/// Errors left from an earlier attempt are cleared first. On a bad name it returns with the
		/// error shown and the page unchanged; on success it goes back to the mail list page.
		/// </summary>
		public void Apply()
		{
			ClearError();

			CreateMail();
			if (!ValidateMailName())
				return;

			this.UpdateMailData();
			this.SaveMail();
			_active = true;
			_wizard.SetPage(States.OutboundMailWizartPage);
		}

		/// <summary>
		/// Names are trimmed before every check, so "  Promo " is stored as "Promo". In edit mode a
		/// name that already exists passes only if it is the body's own name: renaming "Promo" to
		/// "Promo" passes, renaming it to an existing "News" fails. The name is assigned before the
		/// create-mode duplicate check, so a rejected new body still holds the name, but it has not
		/// been saved.
		/// </summary>
		private bool ValidateMailName()
		{
			if (string.IsNullOrEmpty(this.tBName.Text.Trim()))
			{
				ShowError(tBName, "Enter outbound mail name");
				tBName.Focus();
				return false;
			}
			if (_edit && this.IsNameExists(this.tBName.Text.Trim()) && _mailBody.Name != this.tBName.Text.Trim())
			{
				ShowError(tBName, "Enter another outbound mail name, outbound mail with such name already exist");
				tBName.Focus();
				return false;
			}
			_mailBody.Name = this.tBName.Text.Trim();
			if (!_edit && this.IsNameExists(this.tBName.Text.Trim()))
			{
				ShowError(tBName, "Enter another outbound mail name, outbound mail with such name already exist");
				tBName.Focus();
				return false;
			}
			return true;
		}

		private void UpdateMailData()
		{
			// Null or empty text is stored as "", so the saved body never holds null bodies.
			_mailBody.PlainBody = string.IsNullOrEmpty(rtbPlainText.Text) ? "" :  rtbPlainText.Text;

			// UpdateHTML is called before InnerHtml is read so that the value saved is the
			// editor's current content.
			this.htmlEditorControl.UpdateHTML();
			_mailBody.HtmlBody = String.IsNullOrEmpty(htmlEditorControl.InnerHtml) ? "" : this.htmlEditorControl.InnerHtml;

		}

		/// <summary>
		/// _edit chooses between adding a new body and changing the existing one, so the flag must
		/// match how _mailBody was obtained.
		/// </summary>
		private void SaveMail()
		{
			MailBodiesService service = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailBodiesService as MailBodiesService;
			if (!_edit)
			{
				service.AddMailBody(_mailBody);
			}
			else
			{
				service.ChangeMailBody(_mailBody);
			}

		}

		public bool Deactivate()
		{
			return true;
		}

		///<summary>
		/// Define: were any changes
		///</summary>
		public bool Change
		{
            get
            {
                if (this._wizardCall)
                    return true;

                return ControlsChecker.Changes(this._controlsDic);
            }
		}

		public string Next
		{
			get
			{
				// In wizard-call mode the empty string names no next page, because NextAction
				// changes the application state itself.
				return (WizardCall) ? string.Empty : States.OutboundMailWizartPage;
			}
		}

		public string Back
		{
			get
			{
				return States.OutboundMailWizartPage;
			}
		}

		#region Setting Default Value

		/// <summary>
		/// Clears the body, both mode flags, all three editors, any errors and the recorded control
		/// state, and selects the plain-text tab so the page starts as a blank new mail.
		/// </summary>
		private void SetDefaultValue()
		{
			this._mailBody = null;
			this._edit = false;
			this._wizardCall = false;
			_active = true;
			this.tBName.Text = "";
			this.rtbPlainText.Text = "";
			this.htmlEditorControl.InnerHtml = "";
			this.htmlEditorControl.ClearHTML();
			this.htmlEditorControl.SelectHtmlTab();
			this.tabControl1.SelectedTab = tabPage1;
			this.ClearError();
            this._controlsDic.Clear();
		}

		#endregion

		#region Actions

		private void rbntNewOutBoundServer_Activate(object sender, EventArgs e)
		{
			_wizard.SetPage(States.OutboundEditMailWizardPage);
		}

		/// <summary>
		/// Does nothing when no body is loaded, as on a fresh new-mail page; otherwise it deletes
		/// the body without asking and returns to the mail list page.
		/// </summary>
		private void rbntDeleteOutBoundServer_Activate(object sender, EventArgs e)
		{
			if (_mailBody == null)
				return;

			((SyvaRexApplication)this._serviceProvider).PopMongerUIManager.PopMonger.MailBodiesService.DeleteMailBody(_mailBody);
			_wizard.SetPage(States.OutboundMailWizartPage);

		}

		/// <summary>
		/// The page already edits the current mail, so this only shows a notice.
		/// </summary>
		private void rbntEditOutBoundServer_Activate(object sender, EventArgs e)
		{
			MessageBox.Show("You are already edit current mail", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion

		private void OnMailBodySelected(MailBody body)
		{
			EventHandler<MailBodyEventArgs> handler = MailBodySelect;
			if (handler != null)
				handler(this, new MailBodyEventArgs(body));
		}

		private void rtbPlainText_TextChanged(object sender, EventArgs e)
		{
			this.ApplyButtonState();
		}

		private void tBName_TextChanged(object sender, EventArgs e)
		{
			this.ApplyButtonState();
        }

        private void UpdateContent(MailBody body)
        {
            this.tBName.Text = body.Name;
            this.rtbPlainText.Text = body.PlainBody;
            this.htmlEditorControl.InnerHtml = body.HtmlBody;

        }

		/// <summary>
		/// Linear scan of the service's mail bodies with an exact, case-sensitive comparison, so
		/// "promo" and "Promo" count as different names.
		/// </summary>
		private bool IsNameExists(string name)
		{
			MailBodiesService service = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailBodiesService as MailBodiesService;

			for (int i = 0; i < service.MailBodies.Count; i++)
			{
				if (service.MailBodies[i].Name == name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Null while no body is loaded; otherwise the body's ID as a string.
		/// </summary>
		public string WizardEntityName
		{
			get 
			{ 
				return _mailBody == null ? null : _mailBody.BodyID.ToString(); 
			}	
		}

		private void OnWizardCallUpdate(MailBody mailBody)
		{
			WizardCallCreateMailEventHandler handler = this.WizardCallUpdateEvent;
			if (handler != null)
				handler(this, new WizardCallCreateMailEventArgs(mailBody));

		}

        /// <summary>
        /// Tab index 0 is the plain-text tab and gets its help topic; any other index gets the HTML
        /// help topic.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _wizard.OnlineHelp = tabControl1.SelectedIndex == 0 ? UrlHelp.OutboundPlainTextPage : UrlHelp.OutboundHtmlPage;
        }

		/// <summary>
		/// Plain property holder whose four properties are all grouped under the "Html options"
		/// category, so a property grid shows them together.
		/// </summary>
		[DesignerCategory("Html options")]
		internal class TestData
		{
			private System.Drawing.Color _backColor;
			[Category("Html options")]
			public System.Drawing.Color BackColor
			{
				get { return _backColor; }
				set { _backColor = value; }
			}

			private string _caption = "";
			[Category("Html options")]
			public string Caption
			{
				get { return _caption; }
				set { _caption = value; }
			}

			private System.Drawing.Point _location = Point.Empty;
			[Category("Html options")]
			public System.Drawing.Point Location
			{
				get { return _location; }
				set { _location = value; }
			}

			private System.Drawing.Size _size = Size.Empty;
			[Category("Html options")]
			public System.Drawing.Size Size
			{
				get { return _size; }
				set { _size = value; }
			}
		}
			
	}
}
