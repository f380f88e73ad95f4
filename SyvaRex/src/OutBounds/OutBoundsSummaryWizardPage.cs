/*
 * Edits one outbound mail server, either an Express account (login and password only) or an SMTP
 * server with host, port, encryption type and optional authentication. Show either loads an
 * existing OutBound into the controls or switches the page into wizard-call mode, and Activate
 * first resets every control through SetDefaultsValues. Apply and NextAction both run
 * ValidateData, then CreateOutbound, UpdateOutboundInnerData and SaveOutboundData in that order,
 * sharing the _outBound, _edit and _wizardCall fields. The test button reads the same SMTP
 * settings, runs a TestOutbound worker in the background and reports its boolean result in
 * labelConnection when RunWorkerCompleted fires.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Rensalio;
using Rensalio.ProjectSettings;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.State;
using Rensalio.Mail.Smtp;
using Rensalio.Mail.Pop3;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Resources;
using SyvaRex.Retanslator;
using SyvaRex.Retanslator.Events;
using SyvaRex.Settings.HelpersTypes;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;

namespace SyvaRex.OutBounds
{
    public partial class OutBoundsSummaryWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Status texts shown in labelConnection: CONNECTING while a test runs, then one of the
        /// other two depending on the worker's result.
        /// </summary>
        const string CONNECTIONOK = "Connection OK.";
        const string CONNECTIONFAILED = "Connection test failed.";
        const string CONNECTING = "Connecting...";

        /// <summary>
        /// The server being edited; null after SetDefaultsValues until Show loads one or
        /// CreateOutbound builds a new one.
        /// </summary>
        private OutBound _outBound;
        /// <summary>
        /// Caption used by Activate instead of the default section name when not empty.
        /// </summary>
        private string _menuElementName = "";
        /// <summary>
        /// Worker for the current connection test; replaced on each click of the test button.
        /// </summary>
        private TestOutbound testOutbound;

        #region ItemSelected event (ItemEventArgs arg)

        /// <summary>
        /// Raised through OnItemSelected with the selected OutBound (or null) and a path string.
        /// </summary>
        public EventHandler<ItemEventArgs> ItemSelected;
        /// <summary>
        /// Raised by NextAction in wizard-call mode with the saved server, through
        /// OnWizardCallUpdate.
        /// </summary>
        public WizardCallCreateOutboundServerEventHandler WizardCallUpdateEvent;

        #endregion

        public OutBoundsSummaryWizardPage()
        {
            InitializeComponent();

            // Puts the caret in the server address box when the page is built with this
            // constructor.
            ActiveControl = textBoxServerName;
        }

        public OutBoundsSummaryWizardPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
        }

        /// <summary>
        /// Whether leaving the page would lose edits: always true in wizard-call mode, otherwise
        /// whatever ControlsChecker reports for the tracked controls in _controlsDic.
        /// </summary>
        public bool Change
        {
            get
            {
                if (_wizardCall)
                {
                    return true;
                }
                return ControlsChecker.Changes(_controlsDic);
            }
        }

        /// <summary>
        /// Accepts an OutBound to edit or a FromInboundCreateOuboundStub that starts a wizard call;
        /// any other type throws ArgumentException.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is OutBound) && !(obj is FromInboundCreateOuboundStub))
            {
                throw new ArgumentException("obj hasn't OutBound type.");
            }

            // The stub carries no data, so the page keeps its defaults and only switches into
            // wizard-call mode before returning.
            if (obj is FromInboundCreateOuboundStub)
            {
                _wizard.SetPage(States.SettingPageOutbound);
                SetButtonsStateForWizardCall();
                _wizardCall = true;
                return;
            }

            var outBound = obj as OutBound;
            _menuElementName = outBound.ToString();
            //set current pages
            _wizard.SetPage(States.SettingPageOutbound);
            // SetDefaultsValues, run by Activate, clears _outBound and _edit, so these assignments
            // only survive if they happen after any activation of the page, as here after SetPage.
            _outBound = outBound;
            _menuElementName = "";
            _edit = true;
            // Controls are filled before UpdateControlsChecking, so the loaded values are what
            // Change later compares against.
            UpdateContent(_outBound);
            UpdateControlsChecking();
            SkipDetection();
            OnItemSelected(_outBound, "");
        }

        #region Wizard

#region IWizardItem Members

        /// <summary>
        /// Resets all controls to defaults and describes the page (tab, name, caption, help link,
        /// menu) in the WizardPageInfo supplied by the wizard.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            SetDefaultsValues();
            SetDefaultButtonState(info);
            info.TabName = "ribbonSettingsTab";
            info.Chunks.Clear();
            info.Name = States.SettingPageOutbound;
            info.DisplayName = TreeViewSettingSectionHelper.Outbound_Mail_Server;
            info.OnlineHelp = UrlHelp.SettingsOutboundMailServersPage;
            // A non-empty _menuElementName overrides the caption set just above.
            if (!string.IsNullOrEmpty(_menuElementName))
            {
                info.DisplayName = _menuElementName;
            }
            UpdateControlsChecking();
            InstallMenu.InstallOutBoundServers(info, _serviceProvider);
            OnItemSelected(null, TreeViewSettingSectionHelper.Outbound_Mail_Servers);
        }

        /// <summary>
        /// Back is allowed and Next and Apply start disabled; all three buttons are shown.
        /// </summary>
        private void SetDefaultButtonState(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleNext = true;
            info.VisibleBack = true;
            info.VisibleApply = true;
        }

        /// <summary>
        /// Outside wizard-call mode moving on saves nothing and always succeeds. In wizard-call
        /// mode the server is validated, built and saved, subscribers get it through
        /// WizardCallUpdateEvent, and the application state changes to Inbound; a failed validation
        /// keeps the user on the page.
        /// </summary>
        public bool NextAction()
        {
            if (!WizardCall) { return true; }

            ClearError();

            if (!ValidateData())
            {
                return false;
            }

            CreateOutbound();
            UpdateOutboundInnerData();
            SaveOutboundData();

            OnWizardCallUpdate(_outBound);
            ((SyvaRexApplication)_serviceProvider).StateChanger.Change(States.Inbound);
            return true;
        }

        /// <summary>
        /// Leaving backwards is allowed when nothing changed or the user confirms discarding the
        /// edits.
        /// </summary>
        public bool BackAction()
        {
            return !Change || UserApprove.UserAproveChangesDiscarding();
        }

        /// <summary>
        /// A new OutBound is built only when no existing one was loaded by Show; in edit mode the
        /// loaded instance is changed in place.
        /// </summary>
        private void CreateOutbound()
        {
            if (!_edit) { _outBound = new OutBound(); }
        }

        /// <summary>
        /// Copies control values into _outBound. The Express branch sets only type and credentials
        /// and returns, leaving Server, Port, security and AuthType as they were.
        /// </summary>
        private void UpdateOutboundInnerData()
        {
            if (rbExpress.Checked)
            {
                _outBound.Type = OutBoundType.Express;
                _outBound.Credential.UserName = textBoxExpressLogin.Text.Trim();
                _outBound.Credential.Password = textBoxExpressPassword.Text;
                return;
            }

            _outBound.Type = OutBoundType.SMTP;
            _outBound.Server = textBoxServerName.Text.Trim();
            int port;
            // A failed parse leaves port at 0, but ValidateData runs before this and rejects
            // anything outside 1 to 65535.
            int.TryParse(textBoxPort.Text.Trim(), out port);
            _outBound.Port = port;
            SecuritySettings securitySettings = new SecuritySettings();
            securitySettings.SslProtocols = Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text);
            _outBound.SecuritySettings = securitySettings;
            // With authentication on, AuthType is Auto unless a specific method is forced, in
            // which case the checked radio button chooses PopBeforeSMTP, Login or CramMd5.
            if (checkBoxShowAuth.Checked)
            {
                _outBound.Credential.UserName = textBoxUserName.Text.Trim();
                _outBound.Credential.Password = textBoxPassword.Text;
                if (checkBoxForseAuth.Checked)
                {
                    if (rbPOPBeforeSMTP.Checked)
                    {
                        _outBound.AuthType = AuthType.PopBeforeSMTP;
                    }
                    else if (rbESMTP.Checked)
                    {
                        _outBound.AuthType = AuthType.Login;
                    }
                    else if (rbCramMd5.Checked)
                    {
                        _outBound.AuthType = AuthType.CramMd5;
                    }
                }
                else
                {
                    _outBound.AuthType = AuthType.Auto;
                } 
            }
            else
            {
                // Without authentication the stored credentials are blanked so old values do not
                // linger on the server entry.
                _outBound.AuthType = AuthType.None;
                _outBound.Credential.UserName = string.Empty;
                _outBound.Credential.Password = string.Empty;
            }
        }

        /// <summary>
        /// Same validate, build and save sequence as NextAction, but afterwards the wizard returns
        /// to the outbound servers list page.
        /// </summary>
        public void Apply()
        {
            ClearError();

            if (!ValidateData())
            {
                return;
            }

            CreateOutbound();
            UpdateOutboundInnerData();
            SaveOutboundData();
            _active = true;

            _wizard.SetPage(States.SettingPageOutbounds);
        }

        /// <summary>
        /// New servers are added and edited ones replaced in the application settings, then the
        /// settings service is asked to persist user settings.
        /// </summary>
        private void SaveOutboundData()
        {
            if (!_edit)
            {
                ((SyvaRexApplication)_serviceProvider).ApplicationSettings.AddOutBound(_outBound);
            }
            else
            {
                ((SyvaRexApplication)_serviceProvider).ApplicationSettings.ChangeOutBound(_outBound);
            }
            ApplicationSettingService applicationSettingService =
                _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            applicationSettingService.SetUserSettings();
        }

        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// In wizard-call mode there is no next page; otherwise Next leads back to the servers
        /// list.
        /// </summary>
        public string Next
        {
            get
            {
                if (WizardCall) { return string.Empty; }
                return States.SettingPageOutbounds;

            }
        }

        public string Back
        {
            get { return States.SettingPageOutbounds; }
        }

#endregion



        #endregion

        #region Server Settings Implementation


        private void SetGoldenFeatureOptions()
        {
        }

        /// <summary>
        /// True only when the licence service reports the M4Gold mailer type; this gates the
        /// Express option in UpdateContent and SetVisible.
        /// </summary>
        private bool IsGoldenFeatureEnable()
        {
            ILicenceService iLicenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
            if(iLicenceService.GetRegisterMailerType() == RegisterMailerType.M4Gold)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the page to a blank SMTP setup: port 25, no encryption, no authentication,
        /// POP-before-SMTP preselected, test status hidden, no server loaded and not in edit or
        /// wizard-call mode.
        /// </summary>
        private void SetDefaultsValues()
        {
            _controlsDic.Clear();
            _wizardCall = false;
            _edit = false;
            _outBound = null;
            SetGoldenFeatureOptions();

            textBoxExpressLogin.Clear();
            textBoxExpressPassword.Clear();

            textBoxServerName.Enabled = true;
            textBoxServerName.Clear();

            panelSmtpSettings.Enabled = true;
            comboBoxSslType.Text = "None";
            textBoxPort.Text = @"25";
            textBoxUserName.Clear();
            textBoxPassword.Clear();
            checkBoxShowAuth.Checked = false;
            checkBoxForseAuth.Checked = false;
            // Setting this to false only raises CheckedChanged if it was checked, which then
            // toggles the mask back to '*', keeping checkbox and mask in step.
            checkBoxShowPassword.Checked = false;
            rbPOPBeforeSMTP.Enabled = true;
            rbESMTP.Enabled = true;
            rbCramMd5.Enabled = true;
            rbPOPBeforeSMTP.Checked = true;
            rbSMTP.Checked = true;
            labelConnection.Visible = false;
            buttonTest.Enabled = true;
            Animation(false);
            SetVisible();
            ClearError();
        }

        /// <summary>
        /// Express servers are shown as Express only when the licence allows it; every other case
        /// fills the SMTP controls from the server's fields.
        /// </summary>
        private void UpdateContent(OutBound outbound)
        {
            if (outbound.Type == OutBoundType.Express && IsGoldenFeatureEnable())
            {
                rbExpress.Checked = true;
                SetVisible();
                textBoxExpressLogin.Text = _outBound.Credential.UserName;
                textBoxExpressPassword.Text = _outBound.Credential.Password;

            }
            else // ONLY SMTP for free system
            {
                rbSMTP.Checked = true;
                SetVisible();

                textBoxServerName.Text = outbound.Server;
                textBoxUserName.Text = outbound.Credential.UserName;
                textBoxPassword.Text = outbound.Credential.Password;
                textBoxPort.Text = _outBound.Port.ToString();
                // Converts the stored SSL protocols back to one of the combo box texts (None,
                // SSL2, SSL3, TLS).
                comboBoxSslType.Text = Pop3MongerHelper.DetectSSLType(_outBound.SecuritySettings.SslProtocols);

                if (outbound.AuthType == AuthType.None)
                {
                    checkBoxShowAuth.Checked = false;

                }
                else
                {
                    checkBoxShowAuth.Checked = true;
                    // Login, CramMd5 and PopBeforeSMTP count as forced methods; any other non-None
                    // AuthType, such as Auto, turns authentication on with forcing off.
                    if (outbound.AuthType == AuthType.Login
                    || outbound.AuthType == AuthType.CramMd5
                    || outbound.AuthType == AuthType.PopBeforeSMTP)
                    {
                        checkBoxForseAuth.Checked = true;
                        switch (outbound.AuthType)
                        {
                            case AuthType.CramMd5:
                                rbCramMd5.Checked = true;
                                break;
                            case AuthType.Login:
                                rbESMTP.Checked = true;
                                break;
                            case AuthType.PopBeforeSMTP:
                                rbPOPBeforeSMTP.Checked = true;
                                break;
                        }
                    }
                    else
                    {
                        checkBoxForseAuth.Checked = false;
                    }
                }
            }
            // Called again at the end so enabled states match the final checkbox and radio values.
            SetVisible();
        }

        /// <summary>
        /// Enables only the panel for the selected server kind. With Express selected but no M4Gold
        /// licence nothing changes here.
        /// </summary>
        private void SetVisible()
        {
            if (rbExpress.Checked)
            {
                if(IsGoldenFeatureEnable())
                {
                    panelExpress.Enabled = true;
                    panelSmtpSettings.Enabled = false;
                    textBoxServerName.Enabled = false;
                }
            }
            else if(rbSMTP.Checked)
            {
                textBoxServerName.Enabled = true;
                panelExpress.Enabled = false;
                panelSmtpSettings.Enabled = true;
                SetVisibleByAuth();
                SetVisibleByForseAuth();
            }
        }

        /// <summary>
        /// Method radio buttons are usable only when authentication is on and a method is forced.
        /// </summary>
        private void SetVisibleByForseAuth()
        {
            rbESMTP.Enabled = checkBoxForseAuth.Checked && checkBoxShowAuth.Checked;
            rbCramMd5.Enabled = checkBoxForseAuth.Checked && checkBoxShowAuth.Checked;
            rbPOPBeforeSMTP.Enabled = checkBoxForseAuth.Checked && checkBoxShowAuth.Checked;
        }

        /// <summary>
        /// Login, password, forcing and show-password controls follow the authentication checkbox.
        /// </summary>
        private void SetVisibleByAuth()
        {
            labelSMTPLogin.Enabled = checkBoxShowAuth.Checked;
            label1.Enabled = checkBoxShowAuth.Checked;
            textBoxUserName.Enabled = checkBoxShowAuth.Checked;
            textBoxPassword.Enabled = checkBoxShowAuth.Checked;
            checkBoxForseAuth.Enabled = checkBoxShowAuth.Checked;
            checkBoxShowPassword.Enabled = checkBoxShowAuth.Checked;
        }

        #endregion

        #region Events

        #region OwnForm Event

        private void rbExpress_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            ApplyButtonState();
        }

        private void rbSMTP_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            ApplyButtonState();
        }

        private void checkBoxForseAuth_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibleByForseAuth();
            ApplyButtonState();
        }

        private void checkBoxShowAuth_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibleByAuth();
            SetVisibleByForseAuth();
            ApplyButtonState();
        }

        private void checkBoxShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles between masked ('*') and plain ('\0') display based on the current mask, not
            // on Checked, so both must start in step: '*' from the designer and unchecked.
            textBoxPassword.PasswordChar = textBoxPassword.PasswordChar == '*' ? '\0' : '*';
        }

        /// <summary>
        /// Shows and spins the progress indicator while a test runs, and hides and stops it
        /// otherwise.
        /// </summary>
        private void Animation(bool enable)
        {
            spinningProgress1.AutoIncrement = enable;
            spinningProgress1.Enabled = enable;
            spinningProgress1.Visible = enable;
        }

        /// <summary>
        /// Validates first, then for SMTP builds the same credentials and AuthType mapping as
        /// UpdateOutboundInnerData and tests them without saving anything.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            ClearError();
            if (!ValidateData())
            {
                return;
            }

            if (rbExpress.Checked)
            {

            }
            else if (rbSMTP.Checked)
            {
                var server = textBoxServerName.Text.Trim();
                int port;
                int.TryParse(textBoxPort.Text.Trim(), out port);
                String userName = String.Empty;
                String password = String.Empty;
                AuthType authtype = AuthType.None;
                if (checkBoxShowAuth.Checked)
                {
                    userName = textBoxUserName.Text.Trim();
                    password = textBoxPassword.Text;

                    if (checkBoxForseAuth.Checked)
                    {
                        if (rbPOPBeforeSMTP.Checked)
                        {
                            authtype = AuthType.PopBeforeSMTP;
                        }
                        else if (rbESMTP.Checked)
                        {
                            authtype = AuthType.Login;
                        }
                        else if (rbCramMd5.Checked)
                        {
                            authtype = AuthType.CramMd5;
                        }
                    }
                    else
                    {
                        authtype = AuthType.Auto;
                    }
                }
                // The button stays disabled until RunWorkerCompleted, so only one test runs at a
                // time.
                buttonTest.Enabled = false;
                Animation(true);
                labelConnection.Text = CONNECTING;
                labelConnection.Visible = true;
                // Forces the label and animation to repaint before the worker starts.
                Update();
                testOutbound =
                    new TestOutbound(
                        server,
                        port,
                        userName,
                        password,
                        Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text),
                        authtype,
                        _serviceProvider);
                testOutbound.RunWorkerCompleted += RunWorkerCompleted;
                testOutbound.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Re-enables testing and reports the outcome; the worker's Result is read as a bool where
        /// true means the connection succeeded.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonTest.Enabled = true;
            Animation(false);
            if ((bool)e.Result)
            {
                labelConnection.Text = CONNECTIONOK;
            }
            else
            {
                labelConnection.Text = CONNECTIONFAILED;
            }
        }

        private void AutoDetect()
        {
            SmtpClient smtpClient = new SmtpClient();
           
            Pop3Client pop3Client = new Pop3Client();
            
        }

        /// <summary>
        /// Only digits and control keys such as Backspace are accepted in the port box; together
        /// with MaxLength 5 this keeps typed input to at most five digits.
        /// </summary>
        private void textBoxPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        #endregion


        private void OnItemSelected(object obj, string path)
        {
            ItemSelected?.Invoke(this, new ItemEventArgs(obj, path));
        }

        private void textBoxServerName_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxExpressLogin_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxExpressPassword_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxPort_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxUserName_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void comboBoxSslType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void rbPOPBeforeSMTP_CheckedChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void rbESMTP_CheckedChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void rbCramMd5_CheckedChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        /// <summary>
        /// Checks the fields of the selected server kind in order and stops at the first problem,
        /// showing an error next to the offending control. For example port "70000" parses but
        /// fails the 1 to 65535 range, and server "mail host" fails because it contains a space.
        /// </summary>
        private bool ValidateData()
        {
            if (rbExpress.Checked)
            {
                if (String.IsNullOrEmpty(textBoxExpressLogin.Text.Trim()))
                {
                    ShowError(textBoxExpressLogin, "Enter Login user name");
                    return false;
                }


                if (String.IsNullOrEmpty(textBoxExpressPassword.Text.Trim()))
                {
                    ShowError(textBoxExpressPassword, "Enter correct password");
                    return false;
                }
            }
            else if (rbSMTP.Checked)
            {
                if (String.IsNullOrEmpty(textBoxServerName.Text.Trim()))
                {
                    ShowError(textBoxServerName, "Enter server address");
                    return false;
                }

                if (textBoxServerName.Text.Trim().Contains(" "))
                {
                    ShowError(textBoxServerName, "Enter correct server address");
                    return false;
                }


                // Port errors are attached to labelPort rather than to the text box.
                if (String.IsNullOrEmpty(textBoxPort.Text.Trim()))
                {
                    ShowError(labelPort, "Enter port number");
                    return false;
                }
                else
                {
                    int port;
                    if (!Int32.TryParse(textBoxPort.Text.Trim(), out port))
                    {
                        ShowError(labelPort, "Enter correct port number");
                        return false;
                    }
                    else
                    {
                        if (port < 1 || port > 65535)
                        {
                            ShowError(labelPort, "Enter correct port number");
                            return false;
                        }
                    }
                }

                if (String.IsNullOrEmpty(comboBoxSslType.Text.Trim()))
                {
                    ShowError(comboBoxSslType, "Choose encryption type");
                    return false;
                }


                if (checkBoxShowAuth.Checked)
                {
                    if (String.IsNullOrEmpty(textBoxUserName.Text.Trim()))
                    {
                        ShowError(textBoxUserName, "Enter Login user name");
                        return false;
                    }
                    if (textBoxUserName.Text.Trim().Contains(" "))
                    {
                        ShowError(textBoxUserName, "Enter correct login");
                        return false;
                    }


                    // The emptiness check trims, so a password of only spaces is rejected even
                    // though passwords are stored untrimmed.
                    if (String.IsNullOrEmpty(textBoxPassword.Text.Trim()))
                    {
                        ShowError(textBoxPassword, "Enter password");
                        return false;
                    }
                }
            }
            return true;
        }


        #region IObjectEditor Members

        /// <summary>
        /// Identifies the edited server by its Id, or null when none is loaded.
        /// </summary>
        public string WizardEntityName
        {
            get { return _outBound == null ? null : _outBound.Id.ToString(); }
        }

        private void OnWizardCallUpdate(OutBound outBound)
        {
            if (WizardCallUpdateEvent != null)
            {
                WizardCallUpdateEvent(this, new WizardCallCreateOutboundServerEventArgs(outBound));
            }
        }

        #endregion

        #endregion

    }
}
