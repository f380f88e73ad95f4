/*
 * A wizard page that creates or edits one Proxy entry in the application settings. Activate resets
 * the form for a new proxy. Show loads an existing Proxy into the form and switches the page to
 * edit mode. Radio-button and checkbox events enable the authentication panels only for SOCKS 5
 * and HTTP, and every input change refreshes the apply button state. Apply validates the input,
 * copies the fields into the Proxy, then adds or changes it in ApplicationSettings, calls
 * SetUserSettings and moves the wizard to the proxy server list.
 */
using Rensalio.ProjectSettings;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;

using SyvaRex.Properties;
using SyvaRex.State;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyvaRex.Proxy
{
    public class ProxyControlPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        #region Constructors, Init
        /// <summary>
        /// Port placed in the port box whenever the form is reset for a new proxy.
        /// </summary>
        private const int DEFAULTPORT = 1080;

        /// <summary>
        /// Null while creating a new proxy until Apply makes one. Show sets it to the proxy being
        /// edited.
        /// </summary>
        private Rensalio.ProjectSettings.Proxy _proxy = null;

        /// <summary>
        /// Raised by OnItemSelected. Activate passes null with States.ProxyServers; Show passes the
        /// edited proxy with an empty path.
        /// </summary>
        public EventHandler<ItemEventArgs> ItemSelected;

        public ProxyControlPage(System.IServiceProvider provider)
        {
            InitializeComponent();

            _serviceProvider = provider;
            this.ActiveControl = this.textBoxProxyHost;
        }

        /// <summary>
        /// Opens an existing proxy for editing. The `is` test fails for null as well, so null also
        /// throws ArgumentException.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is Rensalio.ProjectSettings.Proxy)) throw new ArgumentException("obj hasn't Proxy type.");

            Rensalio.ProjectSettings.Proxy proxy = obj as Rensalio.ProjectSettings.Proxy;

            // The server name sits in _menuItemElement only while SetPage runs. Activate uses a
            // non-empty value as the page's DisplayName, and the field is cleared to "" again just
            // after.
            _menuItemElement = proxy.Server;

            _wizard.SetPage(States.Proxy);

            // _proxy and _edit are assigned after SetPage. If SetPage activates this page,
            // SetDefaultValues resets both fields, so setting them any earlier would lose them.
            _proxy = proxy;

            _menuItemElement = "";

            _edit = true;

            UpdateContent(_proxy);

            UpdateControlsChecking();

            SkipDetection();

            OnItemSelected( _proxy, "" );
        }
        #endregion

        #region Propeties
        /// <summary>
        /// True when ControlsChecker reports a change among the controls in _controlsDic.
        /// BackAction uses this to decide whether to ask before leaving.
        /// </summary>
        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }
        #endregion

        #region IWizardItem Members

        /// <summary>
        /// Resets the form to a new proxy, then sets up the wizard buttons: Back starts enabled,
        /// while Next and Apply start disabled.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            SetDefaultValues();

            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;

            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.TabName = "ribbonSettingsTab";
            info.Chunks.Clear();

            info.Name = States.Proxy;
            info.DisplayName = TreeViewSettingSectionHelper.Proxy_Server;
            info.OnlineHelp = SyvaRex.Resources.UrlHelp.SettingsProxyServersPage;

            // After Show, this replaces the "Proxy Server" caption with the server name of the
            // proxy being edited.
            if (!string.IsNullOrEmpty(_menuItemElement))
                info.DisplayName = _menuItemElement;

            UpdateControlsChecking();

            InstallMenu.InstallProxy(info, this._serviceProvider);

            OnItemSelected(null, States.ProxyServers);
        }

        public bool NextAction()
        {
            return true;
        }

        /// <summary>
        /// With no unsaved changes, Back always proceeds. Otherwise the user's answer is returned,
        /// so a refusal keeps the page open.
        /// </summary>
        public bool BackAction()
        {
            if (Change)
                return UserApprove.UserAproveChangesDiscarding();

            return true;
        }

        /// <summary>
        /// Stops silently after ValidateData fails, because ValidateData has already shown the
        /// error beside the offending control.
        /// </summary>
        public void Apply()
        {
            ClearError();

            if (!ValidateData())
                return;

            // A new Proxy is created only when not editing. In edit mode the object passed to Show
            // is changed in place.
            if (!_edit)
                _proxy = new Rensalio.ProjectSettings.Proxy();

            // The first checked radio button decides the type. If none is checked, Type keeps
            // whatever value the Proxy already had.
            if (this.radioButtonUseSocks4.Checked)
                _proxy.Type = ProxyType.Socks4;

            else if (this.radioButtonUseSocks4A.Checked)
                _proxy.Type = ProxyType.Socks4A;
            else if (this.radioButtonUseSocks5.Checked)
                _proxy.Type = ProxyType.Socks5;
            else if (this.radioButtonUseSocksHTTP.Checked)
                _proxy.Type = ProxyType.HTTP;

            _proxy.Server = this.textBoxProxyHost.Text.Trim();
            // ValidateData has already confirmed this text is an integer from 1 to 65535, so the
            // conversion here succeeds.
            _proxy.Port = Convert.ToInt32(textProxyPort.Text);
            _proxy.UseAuthentification = this.checkBoxAuthentification.Checked;


            // Credentials are stored only for SOCKS 5 or HTTP with the checkbox ticked. For
            // example, SOCKS 4 with the box ticked stores UseAuthentification = true but an empty
            // user name and password.
            if (this.checkBoxAuthentification.Checked && (_proxy.Type == ProxyType.Socks5 || _proxy.Type == ProxyType.HTTP))
            {
                _proxy.Credential.UserName = this.textBoxProxyUser.Text.Trim();
                _proxy.Credential.Password = this.textBoxPassword.Text;
            }
            else
            {
                _proxy.Credential.UserName = "";
                _proxy.Credential.Password = "";
            }

            // _serviceProvider must be a SyvaRexApplication here. A new proxy is added; an edited
            // one goes through ChangeProxy.
            if (!_edit) (_serviceProvider as SyvaRexApplication).ApplicationSettings.AddProxy(_proxy);
            else (_serviceProvider as SyvaRexApplication).ApplicationSettings.ChangeProxy(_proxy);

            Rensalio.ProjectSettings.ApplicationSettingService appSettingService = this._serviceProvider.GetService(typeof(Rensalio.ProjectSettings.IApplicationSettingService)) as Rensalio.ProjectSettings.ApplicationSettingService;
            appSettingService.SetUserSettings();

            _active = true;

            // After saving, the wizard returns to the proxy server list, the same page that Next
            // and Back lead to.
            _wizard.SetPage(States.ProxyServers);
        }

        /// <summary>
        /// Returns _active, which both SetDefaultValues and Apply set to true.
        /// </summary>
        public bool Deactivate()
        {
            return _active;
        }

        public string Next
        {
            get { return States.ProxyServers; }
        }

        public string Back
        {
            get { return States.ProxyServers; }
        }

        #region Helpers Methods

        /// <summary>
        /// Returns the page to new-proxy mode: no proxy, no recorded control states, no error,
        /// SOCKS 4 selected and an empty host.
        /// </summary>
        private void SetDefaultValues()
        {
            _proxy = null;

            _controlsDic.Clear();

            ClearError();

            _active = true;
            _edit = false;

            panelExtended.Enabled = true;

            this.textBoxProxyHost.Clear();
            this.textBoxProxyUser.Clear();
            this.textBoxPassword.Clear();

            // Resets the port box to 1080.
            this.textProxyPort.Text = DEFAULTPORT.ToString();
            this.textProxyPort.Text = DEFAULTPORT.ToString();

            this.checkBoxAuthentification.Checked = false;

            // SOCKS 4 is selected last so that SetVisible disables the extended panel for it.
            this.radioButtonUseSocks4.Checked = true;

            this.SetVisible();
        }

        /// <summary>
        /// Copies a proxy into the controls. Any type other than Socks4, Socks4A or Socks5 falls to
        /// the HTTP branch. Only SOCKS 5 and HTTP load the checkbox and credentials; for SOCKS 4 or
        /// 4A those controls keep their previous contents.
        /// </summary>
        private void UpdateContent(Rensalio.ProjectSettings.Proxy proxy)
        {
            panelExtended.Enabled = true;

            if (proxy.Type == ProxyType.Socks4)
                this.radioButtonUseSocks4.Checked = true;

            else if (proxy.Type == ProxyType.Socks4A)
                this.radioButtonUseSocks4A.Checked = true;
            else if (proxy.Type == ProxyType.Socks5)
            {
                this.radioButtonUseSocks5.Checked = true;

                this.checkBoxAuthentification.Checked = proxy.UseAuthentification;

                this.textBoxProxyUser.Text = proxy.Credential.UserName;
                this.textBoxPassword.Text = proxy.Credential.Password;
            }
            else
            {
                this.radioButtonUseSocksHTTP.Checked = true;

                this.checkBoxAuthentification.Checked = proxy.UseAuthentification;

                this.textBoxProxyUser.Text = proxy.Credential.UserName;
                this.textBoxPassword.Text = proxy.Credential.Password;
            }

            this.textBoxProxyHost.Text = proxy.Server;
            this.textProxyPort.Text = proxy.Port.ToString();
            
            this.SetVisible();
        }

        /// <summary>
        /// Enables the extended panel, which holds the checkbox and the login panel, only for SOCKS
        /// 5 or HTTP. A disabled parent panel also disables its children.
        /// </summary>
        private void SetVisible()
        {
            if (this.radioButtonUseSocks5.Checked || this.radioButtonUseSocksHTTP.Checked)
                panelExtended.Enabled = true;
            else
                panelExtended.Enabled = false;

            this.SetVisibleForPasswordSection();
        }

        /// <summary>
        /// The user and password boxes are enabled only when both conditions hold: the checkbox is
        /// ticked and SOCKS 5 or HTTP is selected.
        /// </summary>
        private void SetVisibleForPasswordSection()
        {
            panelLoginPassword.Enabled = (this.checkBoxAuthentification.Checked &&
                ((this.radioButtonUseSocks5.Checked) || (this.radioButtonUseSocksHTTP.Checked)));
        }

        /// <summary>
        /// The four radio handlers are identical. Switching buttons raises CheckedChanged on both
        /// the button losing the check and the one gaining it.
        /// </summary>
        private void radioButtonUseSocks4_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            this.ApplyButtonState();
        }

        private void radioButtonUseSocks5_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            this.ApplyButtonState();
        }

        private void radioButtonUseSocks4A_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            this.ApplyButtonState();
        }

        private void radioButtonUseSocksHTTP_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            this.ApplyButtonState();
        }

        private void checkBoxAuthentification_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisibleForPasswordSection();
            this.ApplyButtonState();
        }

        private void OnItemSelected(object obj, string path)
        {
            // The handler is copied to a local before the null test so that the same delegate is
            // tested and invoked.
            EventHandler<ItemEventArgs> handler = ItemSelected;
            if (handler != null)
                handler(this, new ItemEventArgs(obj, path));
        }

        private void textBoxProxyHost_TextChanged(object sender, EventArgs e)
        {
            this.ApplyButtonState();
        }

        private void textBoxProxyUser_TextChanged(object sender, EventArgs e)
        {
            this.ApplyButtonState();
        }

        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            this.ApplyButtonState();
        }

        /// <summary>
        /// Only a FormatException counts as "not an integer". For example, "8080" gives true and
        /// "80a" gives false.
        /// </summary>
        private bool IsInteger(string txt)
        {
            bool isInt = false; 
            try
            {
                Convert.ToInt32(txt); 
                isInt = true;
            }
            catch(FormatException){}
            return isInt;
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure: host, port, then credentials.
        /// Each failure shows an error beside its control and returns false.
        /// </summary>
        private bool ValidateData()
        {
            if (string.IsNullOrEmpty(this.textBoxProxyHost.Text.Trim()))
            {
                ShowError(this.textBoxProxyHost, "Enter host");
                return false;
            }

            // Rejects a host with an inner space, such as "proxy host". Leading and trailing
            // spaces have already been trimmed away.
            if (this.textBoxProxyHost.Text.Trim().Contains(" "))
            {
                ShowError(this.textBoxProxyHost, "Enter correct host");
                return false;
            }

            // The empty check runs first, so IsInteger never sees an empty string.
            if (string.IsNullOrEmpty(this.textProxyPort.Text) || !IsInteger(this.textProxyPort.Text))
            {
                ShowError(textProxyPort, "Set port number");
                return false;

            }
            else
            {
                int proxyPort = Convert.ToInt32(this.textProxyPort.Text);
                // Accepts only ports from 1 to 65535. For example, "0" or "70000" shows "Set
                // correct port number".
                if (proxyPort > 65535 || proxyPort < 1)
                {
                    ShowError(this.textProxyPort, "Set correct port number");
                    return false;

                }
            }

            // Credentials are required only when authentication is ticked and the type is SOCKS 5
            // or HTTP, matching what Apply stores. The password is tested trimmed, so a password
            // made only of spaces is rejected.
            if (this.checkBoxAuthentification.Checked)
            {
                if (this.radioButtonUseSocks5.Checked || this.radioButtonUseSocksHTTP.Checked)
                {
                    if (string.IsNullOrEmpty(this.textBoxProxyUser.Text.Trim()))
                    {
                        ShowError(this.textBoxProxyUser, "Enter user name");
                        return false;
                    }

                    if (string.IsNullOrEmpty(this.textBoxPassword.Text.Trim()))
                    {
                        ShowError(this.textBoxPassword, "Enter password");
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Lets only digits and control keys such as Backspace through. Together with MaxLength 5,
        /// a typed value can still reach "99999", which the range check then rejects.
        /// </summary>
        private void textBoxPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsDigit(e.KeyChar)) && !(Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        private void textBoxPort_TextChanged(object sender, EventArgs e)
        {
            this.ApplyButtonState();
        }

        #region IWizardItem Members


        /// <summary>
        /// Returns the Id of the loaded or saved proxy as a string, or null when the page holds no
        /// proxy.
        /// </summary>
        public string WizardEntityName
        {
            get
            {
                if (this._proxy == null) return null;

                return this._proxy.Id.ToString();
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton radioButtonUseSocks4;
        private System.Windows.Forms.RadioButton radioButtonUseSocks4A;
        private System.Windows.Forms.RadioButton radioButtonUseSocks5;
        private System.Windows.Forms.RadioButton radioButtonUseSocksHTTP;
        private System.Windows.Forms.Label labelProxyHost;
        private System.Windows.Forms.Label labelProxyPort;
        private System.Windows.Forms.TextBox textBoxProxyHost;
        private System.Windows.Forms.CheckBox checkBoxAuthentification;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelProxyUser;
        private System.Windows.Forms.Label labelProxyPassword;
        /// <summary>
        /// Contains the checkbox and panelLoginPassword, so disabling this panel also disables both
        /// of them.
        /// </summary>
        private System.Windows.Forms.Panel panelExtended;
        private System.Windows.Forms.Panel panelLoginPassword;
        /// <summary>
        /// MaxLength is 5 and a KeyPress filter is attached, which limits typed input to five
        /// characters of digits or control keys.
        /// </summary>
        private System.Windows.Forms.TextBox textProxyPort;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every input control's change event to ApplyButtonState
        /// through its handler. SOCKS 4 starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonUseSocks4 = new System.Windows.Forms.RadioButton();
            this.radioButtonUseSocks4A = new System.Windows.Forms.RadioButton();
            this.radioButtonUseSocks5 = new System.Windows.Forms.RadioButton();
            this.radioButtonUseSocksHTTP = new System.Windows.Forms.RadioButton();
            this.labelProxyHost = new System.Windows.Forms.Label();
            this.labelProxyPort = new System.Windows.Forms.Label();
            this.textBoxProxyHost = new System.Windows.Forms.TextBox();
            this.checkBoxAuthentification = new System.Windows.Forms.CheckBox();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelProxyUser = new System.Windows.Forms.Label();
            this.labelProxyPassword = new System.Windows.Forms.Label();
            this.panelExtended = new System.Windows.Forms.Panel();
            this.panelLoginPassword = new System.Windows.Forms.Panel();
            this.textProxyPort = new System.Windows.Forms.TextBox();
            this.panelExtended.SuspendLayout();
            this.panelLoginPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonUseSocks4
            // 
            this.radioButtonUseSocks4.AutoSize = true;
            this.radioButtonUseSocks4.Checked = true;
            this.radioButtonUseSocks4.Location = new System.Drawing.Point(10, 10);
            this.radioButtonUseSocks4.Name = "radioButtonUseSocks4";
            this.radioButtonUseSocks4.Size = new System.Drawing.Size(120, 17);
            this.radioButtonUseSocks4.TabIndex = 0;
            this.radioButtonUseSocks4.TabStop = true;
            this.radioButtonUseSocks4.Text = "Use SOCKS 4 proxy";
            this.radioButtonUseSocks4.UseVisualStyleBackColor = true;
            this.radioButtonUseSocks4.CheckedChanged += new System.EventHandler(this.radioButtonUseSocks4_CheckedChanged);
            // 
            // radioButtonUseSocks4A
            // 
            this.radioButtonUseSocks4A.AutoSize = true;
            this.radioButtonUseSocks4A.Location = new System.Drawing.Point(199, 10);
            this.radioButtonUseSocks4A.Name = "radioButtonUseSocks4A";
            this.radioButtonUseSocks4A.Size = new System.Drawing.Size(127, 17);
            this.radioButtonUseSocks4A.TabIndex = 1;
            this.radioButtonUseSocks4A.Text = "Use SOCKS 4A proxy";
            this.radioButtonUseSocks4A.UseVisualStyleBackColor = true;
            this.radioButtonUseSocks4A.CheckedChanged += new System.EventHandler(this.radioButtonUseSocks4A_CheckedChanged);
            // 
            // radioButtonUseSocks5
            // 
            this.radioButtonUseSocks5.AutoSize = true;
            this.radioButtonUseSocks5.Location = new System.Drawing.Point(10, 33);
            this.radioButtonUseSocks5.Name = "radioButtonUseSocks5";
            this.radioButtonUseSocks5.Size = new System.Drawing.Size(120, 17);
            this.radioButtonUseSocks5.TabIndex = 2;
            this.radioButtonUseSocks5.Text = "Use SOCKS 5 proxy";
            this.radioButtonUseSocks5.UseVisualStyleBackColor = true;
            this.radioButtonUseSocks5.CheckedChanged += new System.EventHandler(this.radioButtonUseSocks5_CheckedChanged);
            // 
            // radioButtonUseSocksHTTP
            // 
            this.radioButtonUseSocksHTTP.AutoSize = true;
            this.radioButtonUseSocksHTTP.Location = new System.Drawing.Point(199, 33);
            this.radioButtonUseSocksHTTP.Name = "radioButtonUseSocksHTTP";
            this.radioButtonUseSocksHTTP.Size = new System.Drawing.Size(122, 17);
            this.radioButtonUseSocksHTTP.TabIndex = 3;
            this.radioButtonUseSocksHTTP.Text = "Use HTTP 1.1 proxy";
            this.radioButtonUseSocksHTTP.UseVisualStyleBackColor = true;
            this.radioButtonUseSocksHTTP.CheckedChanged += new System.EventHandler(this.radioButtonUseSocksHTTP_CheckedChanged);
            // 
            // labelProxyHost
            // 
            this.labelProxyHost.AutoSize = true;
            this.labelProxyHost.Location = new System.Drawing.Point(7, 57);
            this.labelProxyHost.Name = "labelProxyHost";
            this.labelProxyHost.Size = new System.Drawing.Size(56, 13);
            this.labelProxyHost.TabIndex = 4;
            this.labelProxyHost.Text = "Proxy host";
            // 
            // labelProxyPort
            // 
            this.labelProxyPort.AutoSize = true;
            this.labelProxyPort.Location = new System.Drawing.Point(309, 57);
            this.labelProxyPort.Name = "labelProxyPort";
            this.labelProxyPort.Size = new System.Drawing.Size(54, 13);
            this.labelProxyPort.TabIndex = 6;
            this.labelProxyPort.Text = "Proxy port";
            // 
            // textBoxProxyHost
            // 
            this.textBoxProxyHost.Location = new System.Drawing.Point(10, 73);
            this.textBoxProxyHost.Name = "textBoxProxyHost";
            this.textBoxProxyHost.Size = new System.Drawing.Size(284, 20);
            this.textBoxProxyHost.TabIndex = 5;
            this.textBoxProxyHost.TextChanged += new System.EventHandler(this.textBoxProxyHost_TextChanged);
            // 
            // checkBoxAuthentification
            // 
            this.checkBoxAuthentification.AutoSize = true;
            this.checkBoxAuthentification.Location = new System.Drawing.Point(0, 3);
            this.checkBoxAuthentification.Name = "checkBoxAuthentification";
            this.checkBoxAuthentification.Size = new System.Drawing.Size(221, 17);
            this.checkBoxAuthentification.TabIndex = 0;
            this.checkBoxAuthentification.Text = "Use SOCKS 5 / HTTP 1.1 authentication";
            this.checkBoxAuthentification.UseVisualStyleBackColor = true;
            this.checkBoxAuthentification.CheckedChanged += new System.EventHandler(this.checkBoxAuthentification_CheckedChanged);
            // 
            // textBoxProxyUser
            // 
            this.textBoxProxyUser.Location = new System.Drawing.Point(0, 16);
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            this.textBoxProxyUser.Size = new System.Drawing.Size(284, 20);
            this.textBoxProxyUser.TabIndex = 1;
            this.textBoxProxyUser.TextChanged += new System.EventHandler(this.textBoxProxyUser_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(0, 64);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(284, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // labelProxyUser
            // 
            this.labelProxyUser.AutoSize = true;
            this.labelProxyUser.Location = new System.Drawing.Point(3, 0);
            this.labelProxyUser.Name = "labelProxyUser";
            this.labelProxyUser.Size = new System.Drawing.Size(61, 13);
            this.labelProxyUser.TabIndex = 0;
            this.labelProxyUser.Text = "Proxy User:";
            // 
            // labelProxyPassword
            // 
            this.labelProxyPassword.AutoSize = true;
            this.labelProxyPassword.Location = new System.Drawing.Point(3, 48);
            this.labelProxyPassword.Name = "labelProxyPassword";
            this.labelProxyPassword.Size = new System.Drawing.Size(84, 13);
            this.labelProxyPassword.TabIndex = 2;
            this.labelProxyPassword.Text = "Proxy password:";
            // 
            // panelExtended
            // 
            this.panelExtended.Controls.Add(this.panelLoginPassword);
            this.panelExtended.Controls.Add(this.checkBoxAuthentification);
            this.panelExtended.Location = new System.Drawing.Point(10, 99);
            this.panelExtended.Name = "panelExtended";
            this.panelExtended.Size = new System.Drawing.Size(341, 127);
            this.panelExtended.TabIndex = 8;
            // 
            // panelLoginPassword
            // 
            this.panelLoginPassword.Controls.Add(this.labelProxyUser);
            this.panelLoginPassword.Controls.Add(this.textBoxPassword);
            this.panelLoginPassword.Controls.Add(this.labelProxyPassword);
            this.panelLoginPassword.Controls.Add(this.textBoxProxyUser);
            this.panelLoginPassword.Location = new System.Drawing.Point(0, 32);
            this.panelLoginPassword.Name = "panelLoginPassword";
            this.panelLoginPassword.Size = new System.Drawing.Size(313, 92);
            this.panelLoginPassword.TabIndex = 1;
            // 
            // textProxyPort
            // 
            this.textProxyPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textProxyPort.Location = new System.Drawing.Point(312, 73);
            this.textProxyPort.MaxLength = 5;
            this.textProxyPort.Name = "textProxyPort";
            this.textProxyPort.Size = new System.Drawing.Size(63, 20);
            this.textProxyPort.TabIndex = 9;
            this.textProxyPort.TextChanged += new System.EventHandler(this.textBoxPort_TextChanged);
            this.textProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPort_KeyPress);
            // 
            // ProxyControlPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textProxyPort);
            this.Controls.Add(this.labelProxyHost);
            this.Controls.Add(this.panelExtended);
            this.Controls.Add(this.radioButtonUseSocks4A);
            this.Controls.Add(this.labelProxyPort);
            this.Controls.Add(this.radioButtonUseSocksHTTP);
            this.Controls.Add(this.radioButtonUseSocks5);
            this.Controls.Add(this.textBoxProxyHost);
            this.Controls.Add(this.radioButtonUseSocks4);
            this.Name = "ProxyControlPage";
            this.Size = new System.Drawing.Size(405, 232);
            this.panelExtended.ResumeLayout(false);
            this.panelExtended.PerformLayout();
            this.panelLoginPassword.ResumeLayout(false);
            this.panelLoginPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
