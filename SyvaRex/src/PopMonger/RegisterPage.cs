/*
 * Wizard page where the user enters an order ID, an e-mail address and a registration key.
 * Activate clears the fields, installs the About and licence menu items, sets the navigation
 * buttons, and takes a snapshot of every control so later edits can be detected. Each text change
 * then turns Apply on or off. Apply validates the fields one at a time, checks the key with the
 * licence service, and finally moves the wizard to the About page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SyvaRex.Components;
using Rensalio.Common.LicenceManager;
using SyvaRex.Settings;
using SyvaRex.State;

namespace SyvaRex.PopMonger
{
	public class RegisterPage : UserControl, IWizardItem, IObjectEditor
	{
		private WizardControl _wizard = null;
		private IServiceProvider _serviceProvider;
		private bool _active;
		/// <summary>
		/// Holds each control's state as captured on activation; it is compared with the live
		/// controls to tell whether anything was edited.
		/// </summary>
		private Dictionary<Control, ControlState> _controlsDic = new Dictionary<Control, ControlState>();

		private IContainer components = null;
		private GroupBox RegInfo;
		private Label lOrderID;
		private Label lEmail;
		private Label lCode;
		private TextBox tbCode;
		private TextBox tbEmail;
		private TextBox tbOrderID;
		private ErrorProviderFixed errorProvider;

		public RegisterPage(IServiceProvider provider)
		{
			InitializeComponent();
			_serviceProvider = provider;
		}

		#region IObjectEditor Members

		public void Show(object obj)
		{
			// Only a RegisterStub is accepted; apart from this type check the object is not used.
			if (!(obj is HelpersTypes.RegisterStub))
				throw new ArgumentException("obj hasn't RegisterStub type.");
			_wizard.SetPage(States.Register);
		}

		#endregion
		
		#region IWizardItem Members

		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}
		
		public bool Change
		{
			get 
			{
				return ControlsChecker.Changes(_controlsDic);
			}
		}
		
		public void Activate(WizardPageInfo info)
		{
			// The fields are cleared before the snapshot at the end is taken, so the empty form is
			// the baseline and any typed text counts as a change.
			SetDefaultSetting();
			HelpersTypes.InstallMenu.InstallAbout(info);
			HelpersTypes.InstallMenu.InstallLicence(info);

			info.CanBack = true;
			// Next stays off and Apply starts off; only ChangeApplyStatus turns Apply on, once the
			// text differs from the snapshot.
			info.CanNext = false;
			info.CanApply = false;
			info.VisibleBack = true;
			info.VisibleNext = true;
			info.VisibleApply = true;
			info.Name = States.Register;
			info.DisplayName = States.Register;
			info.OnlineHelp = Resources.UrlHelp.RegistrationPage;
			info.TabName = "ribbonInboundTab";
			info.Chunks.Clear();
			UpdateControlsChecking();
		}
		
		public bool NextAction()
		{
			return true;
		}
		
		public bool BackAction()
		{
			// Going back without edits needs no confirmation; with edits, the user must agree to
			// discard them.
			return !Change || UserApprove.UserAproveChangesDiscarding();
		}
		
		public void Apply()
		{
			// Checks run in order and stop at the first failure, which marks that box, shows the
			// wizard's error label and focuses the box; an empty order ID is reported even if the
			// e-mail is also empty.
			ClearErrors();
			if (string.IsNullOrEmpty(tbOrderID.Text.Trim()))
			{
				ShowError(tbOrderID,"Enter Order ID");
				tbOrderID.Focus();
				return;
			}
			if (string.IsNullOrEmpty(tbEmail.Text.Trim()))
			{
				ShowError(tbEmail, "Enter email");
				tbEmail.Focus();
				return;
			}
			if (!ValidatorsHelper.ValidateMail(tbEmail.Text.Trim()))
			{
				ShowError(tbEmail,"Enter correct address");
				tbEmail.Focus();
				return;
			}
			if (string.IsNullOrEmpty(tbCode.Text.Trim()))
			{
				ShowError(tbCode, "Enter code");
				tbCode.Focus();
				return;
			}
			
			ILicenceService ls = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
			string email = tbEmail.Text.Trim();
			string orderID = tbOrderID.Text.Trim();
			string code = tbCode.Text.Trim();
			
			// The trimmed key must begin with PM4 (case-sensitive) before the licence service is
			// asked.
			if (!code.StartsWith("PM4"))
			{
                MessageBox.Show("Your registration key should start with PM4 for PopMonger 4 or M4 for Mailer version 4.\r\nEither type of registration code can be used for registering your software.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
			    return;
			}
    
			if (!ls.CheckRegistrationValidity(email, orderID, code))
			{
				ShowError(tbCode, "Registration failed: Key not valid.");
			    return;
			}

      try
      {
        // A LicenceException from either call is shown to the user and keeps the page open.
        if (ls.IsOidValid(orderID, code, false))
        {
          ls.DoRegister(email, orderID, code, -1);
          MessageBox.Show("Registration successful!", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (LicenceException ex)
      {
        string msg = ex.Message;
        MessageBox.Show(msg, "Registration failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

			// Reached whenever no LicenceException was thrown.
			_active = true;
			_wizard.SetPage(States.About);
		}

		public bool Deactivate()
		{
			return true;
		}
		
		public string Next
		{
			get { return States.About; }
		}
		
		public string Back
		{
			get { return States.License; }
		}

		public WizardControl Wizard
		{
			get { return _wizard; }
			set { _wizard = value; }
		}
		#endregion

		private void UpdateControlsChecking()
		{
			_controlsDic.Clear();
			ControlsChecker.DetectAllControls(this.Controls, _controlsDic);
		}

		#region Manual Code

		private void SetDefaultSetting()
		{
			this.errorProvider.Clear();
			this.tbOrderID.Clear();
			this.tbEmail.Clear();
			this.tbCode.Clear();
		}

		private void ShowError(Control control, string str)
		{
			this.errorProvider.SetError(control, str);
			Wizard.ErrorMessageLabel.Visible = true;
		}

		private void ClearErrors()
		{
			this.errorProvider.Clear();
			Wizard.ErrorMessageLabel.Visible = false;
		}

		private void tbOrderID_TextChanged(object sender, EventArgs e)
		{
			ChangeApplyStatus();
		}

		private void tbEmail_TextChanged(object sender, EventArgs e)
		{
			ChangeApplyStatus();
		}

		private void tbCode_TextChanged(object sender, EventArgs e)
		{
			ChangeApplyStatus();
		}

		/// <summary>
		/// Runs on every keystroke in any of the three boxes and compares all the snapshotted
		/// controls, not only the one being edited.
		/// </summary>
		private void ChangeApplyStatus()
		{
			bool changes = ControlsChecker.Changes(_controlsDic);
			_wizard.CanApply = changes;
			_wizard.ChangesMessageLabel.Visible = changes;
		}

		#endregion

		#region IWizardItem Members
		public string WizardEntityName
		{
			get { return null; }
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.RegInfo = new GroupBox();
			this.tbCode = new TextBox();
			this.tbEmail = new TextBox();
			this.tbOrderID = new TextBox();
			this.lCode = new Label();
			this.lEmail = new Label();
			this.lOrderID = new Label();
			this.errorProvider = new ErrorProviderFixed(this.components);
			this.RegInfo.SuspendLayout();
			((ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// RegInfo
			// 
			this.RegInfo.Controls.Add(this.tbCode);
			this.RegInfo.Controls.Add(this.tbEmail);
			this.RegInfo.Controls.Add(this.tbOrderID);
			this.RegInfo.Controls.Add(this.lCode);
			this.RegInfo.Controls.Add(this.lEmail);
			this.RegInfo.Controls.Add(this.lOrderID);
			this.RegInfo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.RegInfo.Location = new Point(13, 3);
			this.RegInfo.Name = "RegInfo";
			this.RegInfo.Size = new Size(322, 119);
			this.RegInfo.TabIndex = 0;
			this.RegInfo.TabStop = false;
			this.RegInfo.Text = "Registration info";
			// 
			// tbCode
			// 
			this.tbCode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.tbCode.Location = new Point(123, 77);
			this.tbCode.Name = "tbCode";
			this.tbCode.Size = new Size(150, 20);
			this.tbCode.TabIndex = 3;
			this.tbCode.TextChanged += new EventHandler(this.tbCode_TextChanged);
			// 
			// tbEmail
			// 
			this.tbEmail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.tbEmail.Location = new Point(124, 51);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new Size(149, 20);
			this.tbEmail.TabIndex = 2;
			this.tbEmail.TextChanged += new EventHandler(this.tbEmail_TextChanged);
			// 
			// tbOrderID
			// 
			this.tbOrderID.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.tbOrderID.Location = new Point(124, 24);
			this.tbOrderID.Name = "tbOrderID";
			this.tbOrderID.Size = new Size(149, 20);
			this.tbOrderID.TabIndex = 1;
			this.tbOrderID.TextChanged += new EventHandler(this.tbOrderID_TextChanged);
			// 
			// lCode
			// 
			this.lCode.AutoSize = true;
			this.lCode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.lCode.Location = new Point(23, 80);
			this.lCode.Name = "lCode";
			this.lCode.Size = new Size(94, 13);
			this.lCode.TabIndex = 0;
			this.lCode.Text = "Registration Code:";
			// 
			// lEmail
			// 
			this.lEmail.AutoSize = true;
			this.lEmail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.lEmail.Location = new Point(23, 54);
			this.lEmail.Name = "lEmail";
			this.lEmail.Size = new Size(76, 13);
			this.lEmail.TabIndex = 0;
			this.lEmail.Text = "Email Address:";
			// 
			// lOrderID
			// 
			this.lOrderID.AutoSize = true;
			this.lOrderID.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.lOrderID.Location = new Point(23, 27);
			this.lOrderID.Name = "lOrderID";
			this.lOrderID.Size = new Size(50, 13);
			this.lOrderID.TabIndex = 0;
			this.lOrderID.Text = "Order ID:";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// RegisterPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.RegInfo);
			this.Name = "RegisterPage";
			this.Size = new Size(394, 206);
			this.RegInfo.ResumeLayout(false);
			this.RegInfo.PerformLayout();
			((ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
