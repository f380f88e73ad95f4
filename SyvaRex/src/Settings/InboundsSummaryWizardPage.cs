using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio.Mail;
using Rensalio.PopMonger;
using Rensalio.ProjectSettings;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.Settings
{
    /// <summary>
    /// Settings › inbound mail server: adds or edits one server of the application's inbound pool
    /// and tests a connection to it.
    /// </summary>
    public partial class InboundsSummaryWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        const string CONNECTIONOK = "Connection OK.";
        const string CONNECTIONFAILED = "Connection test failed.";
        const string CONNECTING = "Connecting...";
        const int DEFAULTPORT = 110;

        private Inbound _inbound;
        private string _menuElementName = "";
        private ServerTest _serverTest;

        public EventHandler<ItemEventArgs> ItemSelected;

        public InboundsSummaryWizardPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
            ActiveControl = textBoxServerName;
        }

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

        public void Show(object obj)
        {
            if (!(obj is Inbound) && !(obj is FromInboundCreateInboundStub))
            {
                throw new ArgumentException("obj hasn't Inbound type.");
            }

            if (obj is FromInboundCreateInboundStub)
            {
                _wizard.SetPage(States.SettingPageInbound);
                SetButtonsStateForWizardCall();
                _wizardCall = true;
                return;
            }

            Inbound inbound = obj as Inbound;
            _menuElementName = inbound.ToString();
            _wizard.SetPage(States.SettingPageInbound);
            _inbound = inbound;
            _menuElementName = "";
            _edit = true;
            UpdateContent(_inbound);
            UpdateControlsChecking();
            SkipDetection();
            OnItemSelected(_inbound, "");
        }

        #region IWizardItem Members

        public void Activate(WizardPageInfo info)
        {
            SetDefaultsValues();
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleNext = true;
            info.VisibleBack = true;
            info.VisibleApply = true;
            info.TabName = "ribbonSettingsTab";
            info.Chunks.Clear();
            info.Name = States.SettingPageInbound;
            info.DisplayName = TreeViewSettingSectionHelper.Inbound_Mail_Server;
            info.OnlineHelp = UrlHelp.SettingsInboundMailServersPage;
            if (!string.IsNullOrEmpty(_menuElementName))
            {
                info.DisplayName = _menuElementName;
            }
            UpdateControlsChecking();
            InstallMenu.InstallInboundServers(info, _serviceProvider);
            OnItemSelected(null, TreeViewSettingSectionHelper.Inbound_Mail_Servers);
        }

        public bool NextAction()
        {
            if (!WizardCall) { return true; }

            ClearError();
            if (!ValidateData())
            {
                return false;
            }

            CreateInbound();
            UpdateInboundInnerData();
            SaveInboundData();

            ((SyvaRexApplication)_serviceProvider).StateChanger.Change(States.Inbound);
            return true;
        }

        public bool BackAction()
        {
            return !Change || UserApprove.UserAproveChangesDiscarding();
        }

        public void Apply()
        {
            ClearError();
            if (!ValidateData())
            {
                return;
            }

            CreateInbound();
            UpdateInboundInnerData();
            SaveInboundData();
            _active = true;

            _wizard.SetPage(States.SettingPageInbounds);
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get
            {
                if (WizardCall) { return string.Empty; }
                return States.SettingPageInbounds;
            }
        }

        public string Back
        {
            get { return States.SettingPageInbounds; }
        }

        public string WizardEntityName
        {
            get { return _inbound == null ? null : _inbound.Id.ToString(); }
        }

        #endregion

        #region Server Settings Implementation

        private void CreateInbound()
        {
            if (!_edit) { _inbound = new Inbound(false); }
        }

        private void UpdateInboundInnerData()
        {
            _inbound.Server = textBoxServerName.Text.Trim();
            _inbound.Port = Convert.ToInt32(textBoxPort.Text.Trim());
            SecuritySettings securitySettings = new SecuritySettings();
            securitySettings.SslProtocols = Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text);
            _inbound.SecuritySettings = securitySettings;
        }

        private void SaveInboundData()
        {
            if (!_edit)
            {
                ((SyvaRexApplication)_serviceProvider).ApplicationSettings.AddInBound(_inbound);
            }
            else
            {
                ((SyvaRexApplication)_serviceProvider).ApplicationSettings.ChangeInBound(_inbound);
            }
            ApplicationSettingService applicationSettingService =
                _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            applicationSettingService.SetUserSettings();
        }

        private void SetDefaultsValues()
        {
            _controlsDic.Clear();
            _wizardCall = false;
            _edit = false;
            _inbound = null;

            textBoxServerName.Clear();
            textBoxPort.Text = DEFAULTPORT.ToString();
            comboBoxSslType.Text = "None";
            labelConnection.Visible = false;
            buttonTest.Enabled = true;
            Animation(false);
            ClearError();
        }

        private void UpdateContent(Inbound inbound)
        {
            textBoxServerName.Text = inbound.Server;
            textBoxPort.Text = inbound.Port.ToString();
            comboBoxSslType.Text = Pop3MongerHelper.DetectSSLType(inbound.SecuritySettings.SslProtocols);
        }

        private bool ValidateData()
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

            int port;
            if (String.IsNullOrEmpty(textBoxPort.Text.Trim()))
            {
                ShowError(labelPort, "Enter port number");
                return false;
            }
            if (!Int32.TryParse(textBoxPort.Text.Trim(), out port) || port < 1 || port > 65535)
            {
                ShowError(labelPort, "Enter correct port number");
                return false;
            }

            if (String.IsNullOrEmpty(comboBoxSslType.Text.Trim()))
            {
                ShowError(comboBoxSslType, "Choose encryption type");
                return false;
            }
            return true;
        }

        #endregion

        #region Events

        private void Animation(bool enable)
        {
            spinningProgress1.AutoIncrement = enable;
            spinningProgress1.Enabled = enable;
            spinningProgress1.Visible = enable;
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            ClearError();
            if (!ValidateData())
            {
                return;
            }

            buttonTest.Enabled = false;
            Animation(true);
            labelConnection.Text = CONNECTING;
            labelConnection.Visible = true;
            Update();
            _serverTest = new ServerTest(textBoxServerName.Text.Trim(),
                                         Convert.ToInt32(textBoxPort.Text.Trim()),
                                         Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text),
                                         _serviceProvider);
            _serverTest.RunWorkerCompleted += RunWorkerCompleted;
            _serverTest.RunWorkerAsync();
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonTest.Enabled = true;
            Animation(false);
            if (e.Error == null && (bool)e.Result)
            {
                labelConnection.Text = CONNECTIONOK;
            }
            else
            {
                labelConnection.Text = CONNECTIONFAILED;
            }
        }

        private void textBoxPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void textBoxServerName_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void textBoxPort_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void comboBoxSslType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void OnItemSelected(object obj, string path)
        {
            EventHandler<ItemEventArgs> handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(obj, path));
            }
        }

        #endregion
    }
}
