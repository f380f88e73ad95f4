/*
 * The mailbox page: every setting of one mailbox on a single page. It edits an existing mailbox
 * (Pop3, IMAP or MAPI), shows the summary of the new-mailbox wizard (the MailboxInfo the user and
 * server steps built) or makes a new mailbox directly. Apply adds the mailbox to the project or
 * changes it; an inbound server typed here is first added to the application's server pools,
 * where the engine looks servers up. "Check the mailbox now" asks for a check once the mailbox is
 * applied, and Test connection tries the server with the typed account.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Helpers.StringHelpers;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.SchedulerHelper;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    public class MailboxWizardSummaryPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        const string CONNECTIONOK = "Connection OK.";
        const string CONNECTIONFAILED = "Connection test failed.";
        const string CONNECTING = "Connecting...";

        private Mailbox _mailbox;
        private MailboxInfo _mbInfo;
        private bool _fromWizard;
        private ConnectionCheker _connectionCheker;

        public event EventHandler<ItemEventArgs> ItemSelect;
        public event EventHandler<MailboxInfoEventArgs> StartMailBox;

        public MailboxWizardSummaryPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
            SubscribeToChanges(Controls);
        }

        #region IObjectEditor Members

        public void Show(object obj)
        {
            if (!(obj is Mailbox))
                throw new ArgumentException("obj hasn't Mailbox type.");

            _wizard.CurrentObject = obj;
            _wizard.SetPage(States.MailBox);
        }

        #endregion

        #region IWizardItem Members

        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }

        public string WizardEntityName
        {
            get
            {
                if (!_edit || _mbInfo == null)
                    return null;
                return _mbInfo.MailboxId.ToString();
            }
        }

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            EnableChangesDetecting = false;
            _edit = false;
            _fromWizard = false;
            _mailbox = null;
            _mbInfo = null;
            SetDefaultValues();

            if (_wizard.CurrentObject is Mailbox)
            {
                _mailbox = _wizard.CurrentObject as Mailbox;
                _mbInfo = _mailbox.MailboxInfo;
                _edit = true;
                UpdateContent(_mbInfo);
            }
            else if (_wizard.CurrentObject is MailboxInfo)
            {
                _mbInfo = _wizard.CurrentObject as MailboxInfo;
                _fromWizard = true;
                UpdateContent(_mbInfo);
            }

            info.CanBack = true;
            info.CanNext = _edit;
            info.CanApply = !_edit;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            info.Name = States.MailBox;
            info.DisplayName = _edit ? _mbInfo.Name : States.MailBox;
            info.OnlineHelp = UrlHelp.InboundMailboxWizardPage;

            InstallMenu.InstallInbound(info, _serviceProvider);
            if (_fromWizard)
            {
                info.BackItems.Add(new WizardPageInfo(States.UserSettings, States.UserSettings, PathItemType.Wizard, _mbInfo, CommandType.Add));
                info.BackItems.Add(new WizardPageInfo(States.ServerSettings, States.ServerSettings, PathItemType.Wizard, _mbInfo, CommandType.Add));
            }

            UpdateControlsChecking();
            EnableChangesDetecting = true;
            OnItemSelected(_mailbox);
        }

        public void Apply()
        {
            ClearError();
            if (!ValidateData())
            {
                return;
            }

            MailboxInfo info = _edit || _mbInfo != null ? _mbInfo : new MailboxInfo();
            string oldProtocol = info.Protocol;
            UpdateMailboxInfo(info);

            IMailboxService mailboxService = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService;
            Mailbox mailbox;
            if (_edit && info.Protocol != oldProtocol)
            {
                // another protocol needs a mailbox of its kind: made anew from the info, with its tasks,
                // before the old one goes, so that the mailbox id keeps its log
                mailbox = mailboxService.AddMailbox(info);
                mailboxService.DeleteMailbox(_mailbox);
            }
            else if (_edit)
            {
                mailbox = mailboxService.ChangeMailBox(info);
            }
            else
            {
                mailbox = mailboxService.AddMailbox(info);
            }
            if (mailbox != null && mailbox.Enabled != checkBoxActive.Checked)
            {
                mailbox.Enabled = checkBoxActive.Checked;
            }

            _active = true;
            bool checkNow = checkBoxCheckNow.Checked;
            _wizard.CurrentObject = null;
            _wizard.SetPage(States.Inbound);

            if (checkNow)
            {
                OnStartMailBox(info);
            }
        }

        /// <summary>
        /// Next shows the tasks of the mailbox edited
        /// </summary>
        public bool NextAction()
        {
            if (!_edit)
            {
                return false;
            }
            if (Change && !UserApprove.UserAproveChangesDiscarding())
            {
                return false;
            }
            IUIStateService stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            stateService.CurrentState.DoEdit(MovementWizardHelper.GetTaskCollection(_mailbox));
            return true;
        }

        public bool BackAction()
        {
            if (Change && !(_fromWizard ? UserApprove.UserAproveWizardExit(this) : UserApprove.UserAproveChangesDiscarding()))
            {
                return false;
            }
            _wizard.CurrentObject = _fromWizard ? _mbInfo : null;
            return true;
        }

        public bool Deactivate()
        {
            if (_connectionCheker != null && _connectionCheker.IsBusy)
            {
                _connectionCheker.CancelAsync();
            }
            return _active;
        }

        public string Next
        {
            get { return String.Empty; }
        }

        public string Back
        {
            get { return _fromWizard ? States.ServerSettings : States.Inbound; }
        }

        #endregion

        #region Content

        private void SetDefaultValues()
        {
            textBoxName.Clear();
            textBoxAddress.Clear();
            textBoxUserName.Clear();
            textBoxPassword.Clear();
            comboBoxProtocol.SelectedIndex = 0;
            textBoxFolder.Text = "INBOX";
            textBoxExchange.Clear();
            textBoxServer.Clear();
            textBoxPort.Text = ConnectionStringHelper.DEFAULTPORTPOP3;
            comboBoxSslType.SelectedIndex = 0;
            cbAvailableAll.Checked = false;
            checkBoxLeave.Checked = false;
            checkBoxRemove.Checked = false;
            upDownRemoveAfter.Value = 5;
            cbSchedule.Checked = false;
            textBoxCheckTime.Text = "1";
            checkBoxReset.Checked = false;
            checkBoxActive.Checked = true;
            checkBoxCheckNow.Checked = false;
            labelConnection.Visible = false;
            buttonTest.Enabled = true;

            cbInbounds.Items.Clear();
            ApplicationSettings settings = (_serviceProvider as SyvaRexApplication).ApplicationSettings;
            ReadOnlyCollection<Inbound> inbounds = settings.InBoundPool;
            for (int i = 0; i < inbounds.Count; i++)
            {
                cbInbounds.Items.Add(inbounds[i]);
            }
            inbounds = settings.ProjectInboundPool;
            for (int i = 0; i < inbounds.Count; i++)
            {
                cbInbounds.Items.Add(inbounds[i]);
            }
            rbExisting.Checked = cbInbounds.Items.Count > 0;
            rbAddNew.Checked = cbInbounds.Items.Count == 0;
            if (cbInbounds.Items.Count > 0)
            {
                cbInbounds.SelectedIndex = 0;
            }

            bool schedulerActive = SchedulerChecker.IsSchedulerActive();
            panelSchedule.Enabled = schedulerActive;
            labelSchedule.Visible = !schedulerActive;

            ClearError();
            SetVisible();
        }

        private void UpdateContent(MailboxInfo info)
        {
            textBoxName.Text = info.Name;
            textBoxAddress.Text = info.MailBoxAddress;
            if (info.Credential != null)
            {
                textBoxUserName.Text = info.Credential.UserName;
                textBoxPassword.Text = info.Credential.Password;
            }
            comboBoxProtocol.SelectedItem = Pop3MongerHelper.DetectPtotocol(info.Protocol);
            if (info.Protocol == "IMAP")
            {
                textBoxFolder.Text = info.Folder;
            }
            if (info.Protocol == "MAPI" && info.Credential != null)
            {
                textBoxExchange.Text = info.Credential.Domain;
            }

            if (info.Inbound != null)
            {
                rbAddNew.Checked = true;
                textBoxServer.Text = info.Inbound.Server;
                textBoxPort.Text = info.Inbound.Port.ToString();
                comboBoxSslType.SelectedItem = Pop3MongerHelper.DetectSSLType(info.Inbound.SecuritySettings.SslProtocols);
                cbAvailableAll.Checked = !info.Inbound.IsProject;
            }
            else
            {
                for (int i = 0; i < cbInbounds.Items.Count; i++)
                {
                    if (((Inbound)cbInbounds.Items[i]).Id == info.InboundID)
                    {
                        rbExisting.Checked = true;
                        cbInbounds.SelectedIndex = i;
                        break;
                    }
                }
            }

            checkBoxLeave.Checked = info.LeaveMessagesOnServer;
            checkBoxRemove.Checked = info.DeleteMessagesOnServerAfter;
            if (info.DayCountDelete >= upDownRemoveAfter.Minimum && info.DayCountDelete <= upDownRemoveAfter.Maximum)
            {
                upDownRemoveAfter.Value = info.DayCountDelete;
            }
            cbSchedule.Checked = info.CheckScheduleEnable;
            textBoxCheckTime.Text = info.CheckTime.ToString();
            checkBoxReset.Checked = info.ResetTime;
            checkBoxActive.Checked = info.Active;
            SetVisible();
        }

        /// <summary>
        /// Copies the page onto info; a server typed here goes into the server pools first
        /// (an equal one already there is used instead)
        /// </summary>
        private void UpdateMailboxInfo(MailboxInfo info)
        {
            info.Name = textBoxName.Text.Trim();
            info.MailBoxAddress = textBoxAddress.Text.Trim();
            info.Protocol = Pop3MongerHelper.DetectPtotocol(comboBoxProtocol.Text);

            NetworkCredential credential = new NetworkCredential(textBoxUserName.Text.Trim(), textBoxPassword.Text);
            if (info.Protocol == "MAPI")
            {
                credential.Domain = textBoxExchange.Text.Trim();
            }
            info.Credential = credential;

            if (info.Protocol == "IMAP")
            {
                info.Folder = textBoxFolder.Text.Trim();
            }

            if (info.Protocol != "MAPI")
            {
                Inbound inbound = SelectedInbound();
                ApplicationSettings settings = (_serviceProvider as SyvaRexApplication).ApplicationSettings;
                if (rbAddNew.Checked)
                {
                    Inbound same = settings.GetInboundWithSameSettings(inbound);
                    if (same != null && same.IsProject == inbound.IsProject)
                    {
                        inbound = same;
                    }
                    else
                    {
                        settings.AddInBound(inbound);
                        ApplicationSettingService applicationSettingService =
                            _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
                        applicationSettingService.SetUserSettings();
                    }
                }
                info.InboundID = inbound.Id;
                info.Inbound = null;
            }

            info.LeaveMessagesOnServer = checkBoxLeave.Checked;
            info.DeleteMessagesOnServerAfter = checkBoxLeave.Checked && checkBoxRemove.Checked;
            info.DayCountDelete = info.DeleteMessagesOnServerAfter ? Convert.ToInt32(upDownRemoveAfter.Value) : 5;
            info.CheckScheduleEnable = cbSchedule.Checked;
            info.ResetTime = checkBoxReset.Checked;
            int minutes = 1;
            if (cbSchedule.Checked)
            {
                int.TryParse(textBoxCheckTime.Text.Trim(), out minutes);
            }
            info.CheckTime = minutes;
            if (!_edit)
            {
                info.Active = checkBoxActive.Checked;
            }
        }

        /// <summary>
        /// The server chosen from the pools, or a new one made from the typed settings
        /// </summary>
        private Inbound SelectedInbound()
        {
            if (rbExisting.Checked)
            {
                return cbInbounds.SelectedItem as Inbound;
            }
            Inbound inbound = new Inbound(!cbAvailableAll.Checked);
            inbound.Server = textBoxServer.Text.Trim();
            int port;
            int.TryParse(textBoxPort.Text.Trim(), out port);
            inbound.Port = port;
            inbound.SecuritySettings.SslProtocols = Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text);
            return inbound;
        }

        private bool ValidateData()
        {
            if (string.IsNullOrEmpty(textBoxName.Text.Trim()))
            {
                ShowError(textBoxName, "Enter mailbox name");
                return false;
            }
            if (string.IsNullOrEmpty(textBoxAddress.Text.Trim()))
            {
                ShowError(textBoxAddress, LocaleManager.GetLocalizedString("EnterEmail"));
                return false;
            }
            if (!ValidatorsHelper.ValidateMail(textBoxAddress.Text.Trim()))
            {
                ShowError(textBoxAddress, LocaleManager.GetLocalizedString("EnterValidEmail"));
                return false;
            }
            if (string.IsNullOrEmpty(textBoxUserName.Text.Trim()) || textBoxUserName.Text.Trim().Contains(" "))
            {
                ShowError(textBoxUserName, "Enter correct user name");
                return false;
            }
            if (string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
            {
                ShowError(textBoxPassword, "Enter password");
                return false;
            }
            string protocol = Pop3MongerHelper.DetectPtotocol(comboBoxProtocol.Text);
            if (protocol == "MAPI")
            {
                if (string.IsNullOrEmpty(textBoxExchange.Text.Trim()))
                {
                    ShowError(textBoxExchange, "Add Exchange Server address");
                    return false;
                }
            }
            else
            {
                if (protocol == "IMAP" && !ValidatorsHelper.ValidateImapFolder(textBoxFolder.Text.Trim()))
                {
                    ShowError(textBoxFolder, "Enter correct IMAP folder");
                    return false;
                }
                if (rbExisting.Checked)
                {
                    if (!(cbInbounds.SelectedItem is Inbound))
                    {
                        ShowError(cbInbounds, "Select inbound server");
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(textBoxServer.Text.Trim()) || textBoxServer.Text.Trim().Contains(" "))
                    {
                        ShowError(textBoxServer, "Enter correct server address");
                        return false;
                    }
                    int port;
                    if (!int.TryParse(textBoxPort.Text.Trim(), out port) || port < 1 || port > 65535)
                    {
                        ShowError(textBoxPort, "Enter correct port number");
                        return false;
                    }
                }
            }
            if (cbSchedule.Checked)
            {
                int minutes;
                if (!int.TryParse(textBoxCheckTime.Text.Trim(), out minutes) || minutes < 1)
                {
                    ShowError(labelMinutes, "Enter correct minutes count");
                    return false;
                }
            }
            return true;
        }

        private void SetVisible()
        {
            string protocol = Pop3MongerHelper.DetectPtotocol(comboBoxProtocol.Text);
            textBoxFolder.Enabled = protocol == "IMAP";
            textBoxExchange.Enabled = protocol == "MAPI";
            groupBoxServer.Enabled = protocol != "MAPI";
            cbInbounds.Enabled = rbExisting.Checked;
            panelAddNew.Enabled = rbAddNew.Checked;
            checkBoxRemove.Enabled = checkBoxLeave.Checked;
            upDownRemoveAfter.Enabled = checkBoxLeave.Checked && checkBoxRemove.Checked;
            textBoxCheckTime.Enabled = cbSchedule.Checked;
        }

        #endregion

        #region Connection test

        private void buttonTest_Click(object sender, EventArgs e)
        {
            ClearError();
            if (!ValidateData())
            {
                return;
            }
            MailboxInfo info = new MailboxInfo();
            info.Protocol = Pop3MongerHelper.DetectPtotocol(comboBoxProtocol.Text);
            info.Credential = new NetworkCredential(textBoxUserName.Text.Trim(), textBoxPassword.Text);
            if (info.Protocol == "MAPI")
            {
                info.Credential.Domain = textBoxExchange.Text.Trim();
            }
            info.Folder = textBoxFolder.Text.Trim();
            Inbound inbound = info.Protocol == "MAPI" ? null : SelectedInbound();

            buttonTest.Enabled = false;
            labelConnection.Text = CONNECTING;
            labelConnection.ForeColor = SystemColors.ControlText;
            labelConnection.Visible = true;

            _connectionCheker = new ConnectionCheker(info, inbound, _serviceProvider);
            _connectionCheker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ConnectionChecked);
            _connectionCheker.RunWorkerAsync();
        }

        private void ConnectionChecked(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonTest.Enabled = true;
            if (e.Cancelled)
            {
                labelConnection.Visible = false;
                return;
            }
            bool ok = e.Error == null && e.Result is bool && (bool)e.Result;
            labelConnection.Text = ok ? CONNECTIONOK : CONNECTIONFAILED;
            labelConnection.ForeColor = ok ? Color.Green : Color.Red;
        }

        #endregion

        #region Events

        private void OnItemSelected(Mailbox mailbox)
        {
            EventHandler<ItemEventArgs> handler = ItemSelect;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(mailbox));
            }
        }

        private void OnStartMailBox(MailboxInfo info)
        {
            EventHandler<MailboxInfoEventArgs> handler = StartMailBox;
            if (handler != null)
            {
                handler(this, new MailboxInfoEventArgs(info));
            }
        }

        private void SubscribeToChanges(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is TextBox || control is ComboBox || control is NumericUpDown)
                {
                    control.TextChanged += new EventHandler(Control_Changed);
                }
                else if (control is CheckBox)
                {
                    ((CheckBox)control).CheckedChanged += new EventHandler(Control_Changed);
                }
                else if (control is RadioButton)
                {
                    ((RadioButton)control).CheckedChanged += new EventHandler(Control_Changed);
                }
                SubscribeToChanges(control.Controls);
            }
        }

        private void Control_Changed(object sender, EventArgs e)
        {
            SetVisible();
            if (_wizard != null && _active)
            {
                ApplyButtonState();
            }
        }

        private void Digits_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Component Designer generated code

        private Label labelName;
        private Label labelAddress;
        private Label labelUserName;
        private Label labelPassword;
        private Label labelProtocol;
        private Label labelFolder;
        private Label labelExchange;
        private TextBox textBoxName;
        private TextBox textBoxAddress;
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private ComboBox comboBoxProtocol;
        private TextBox textBoxFolder;
        private TextBox textBoxExchange;
        private GroupBox groupBoxServer;
        private RadioButton rbExisting;
        private RadioButton rbAddNew;
        private ComboBox cbInbounds;
        private Panel panelAddNew;
        private Label labelServer;
        private Label labelPort;
        private Label labelSsl;
        private TextBox textBoxServer;
        private TextBox textBoxPort;
        private ComboBox comboBoxSslType;
        private CheckBox cbAvailableAll;
        private CheckBox checkBoxLeave;
        private CheckBox checkBoxRemove;
        private NumericUpDown upDownRemoveAfter;
        private Label labelDays;
        private Panel panelSchedule;
        private CheckBox cbSchedule;
        private TextBox textBoxCheckTime;
        private Label labelMinutes;
        private Label labelSchedule;
        private CheckBox checkBoxReset;
        private CheckBox checkBoxActive;
        private CheckBox checkBoxCheckNow;
        private Button buttonTest;
        private Label labelConnection;

        private static Label NewLabel(string name, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Name = name;
            label.Text = text;
            return label;
        }

        private static TextBox NewTextBox(string name, int x, int y, int width)
        {
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x, y);
            textBox.Name = name;
            textBox.Size = new Size(width, 20);
            return textBox;
        }

        private static CheckBox NewCheckBox(string name, string text, int x, int y)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.Location = new Point(x, y);
            checkBox.Name = name;
            checkBox.Text = text;
            checkBox.UseVisualStyleBackColor = true;
            return checkBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // account
            // 
            this.labelName = NewLabel("labelName", "Mailbox name:", 20, 10);
            this.textBoxName = NewTextBox("textBoxName", 140, 7, 280);
            this.labelAddress = NewLabel("labelAddress", "Email address:", 20, 36);
            this.textBoxAddress = NewTextBox("textBoxAddress", 140, 33, 280);
            this.labelUserName = NewLabel("labelUserName", "User name:", 20, 62);
            this.textBoxUserName = NewTextBox("textBoxUserName", 140, 59, 280);
            this.labelPassword = NewLabel("labelPassword", "Password:", 20, 88);
            this.textBoxPassword = NewTextBox("textBoxPassword", 140, 85, 280);
            this.textBoxPassword.PasswordChar = '●';
            this.labelProtocol = NewLabel("labelProtocol", "Mailbox type:", 20, 114);
            this.comboBoxProtocol = new ComboBox();
            this.comboBoxProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProtocol.Items.AddRange(new object[] { "Pop3", "IMAP", "MAPI" });
            this.comboBoxProtocol.Location = new Point(140, 111);
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            this.comboBoxProtocol.Size = new Size(120, 21);
            this.labelFolder = NewLabel("labelFolder", "IMAP folder:", 270, 114);
            this.textBoxFolder = NewTextBox("textBoxFolder", 340, 111, 80);
            this.labelExchange = NewLabel("labelExchange", "Exchange Server:", 20, 140);
            this.textBoxExchange = NewTextBox("textBoxExchange", 140, 137, 280);
            // 
            // server
            // 
            this.groupBoxServer = new GroupBox();
            this.groupBoxServer.Location = new Point(20, 163);
            this.groupBoxServer.Name = "groupBoxServer";
            this.groupBoxServer.Size = new Size(420, 150);
            this.groupBoxServer.Text = "Server information";
            this.rbExisting = new RadioButton();
            this.rbExisting.AutoSize = true;
            this.rbExisting.Location = new Point(9, 20);
            this.rbExisting.Name = "rbExisting";
            this.rbExisting.Text = "Use existing";
            this.cbInbounds = new ComboBox();
            this.cbInbounds.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbInbounds.Location = new Point(120, 18);
            this.cbInbounds.Name = "cbInbounds";
            this.cbInbounds.Size = new Size(280, 21);
            this.rbAddNew = new RadioButton();
            this.rbAddNew.AutoSize = true;
            this.rbAddNew.Location = new Point(9, 44);
            this.rbAddNew.Name = "rbAddNew";
            this.rbAddNew.Text = "Add new server";
            this.panelAddNew = new Panel();
            this.panelAddNew.Location = new Point(3, 64);
            this.panelAddNew.Name = "panelAddNew";
            this.panelAddNew.Size = new Size(410, 82);
            this.labelServer = NewLabel("labelServer", "Server address:", 17, 5);
            this.textBoxServer = NewTextBox("textBoxServer", 117, 2, 280);
            this.labelPort = NewLabel("labelPort", "Port:", 17, 31);
            this.textBoxPort = NewTextBox("textBoxPort", 117, 28, 60);
            this.textBoxPort.MaxLength = 5;
            this.textBoxPort.KeyPress += new KeyPressEventHandler(this.Digits_KeyPress);
            this.labelSsl = NewLabel("labelSsl", "SSL:", 190, 31);
            this.comboBoxSslType = new ComboBox();
            this.comboBoxSslType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSslType.Items.AddRange(new object[] { "None", "SSL2", "SSL3", "TLS" });
            this.comboBoxSslType.Location = new Point(227, 28);
            this.comboBoxSslType.Name = "comboBoxSslType";
            this.comboBoxSslType.Size = new Size(100, 21);
            this.cbAvailableAll = NewCheckBox("cbAvailableAll", "Available to all projects", 17, 56);
            this.panelAddNew.Controls.AddRange(new Control[] { this.labelServer, this.textBoxServer, this.labelPort, this.textBoxPort, this.labelSsl, this.comboBoxSslType, this.cbAvailableAll });
            this.groupBoxServer.Controls.AddRange(new Control[] { this.rbExisting, this.cbInbounds, this.rbAddNew, this.panelAddNew });
            // 
            // delivery
            // 
            this.checkBoxLeave = NewCheckBox("checkBoxLeave", "Leave messages on server", 20, 322);
            this.checkBoxRemove = NewCheckBox("checkBoxRemove", "Remove from server after", 40, 345);
            this.upDownRemoveAfter = new NumericUpDown();
            this.upDownRemoveAfter.Location = new Point(200, 343);
            this.upDownRemoveAfter.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.upDownRemoveAfter.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.upDownRemoveAfter.Name = "upDownRemoveAfter";
            this.upDownRemoveAfter.Size = new Size(60, 20);
            this.upDownRemoveAfter.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.labelDays = NewLabel("labelDays", "days", 265, 346);
            // 
            // schedule
            // 
            this.panelSchedule = new Panel();
            this.panelSchedule.Location = new Point(17, 366);
            this.panelSchedule.Name = "panelSchedule";
            this.panelSchedule.Size = new Size(260, 48);
            this.cbSchedule = NewCheckBox("cbSchedule", "Check every", 3, 4);
            this.textBoxCheckTime = NewTextBox("textBoxCheckTime", 95, 2, 60);
            this.textBoxCheckTime.MaxLength = 5;
            this.textBoxCheckTime.KeyPress += new KeyPressEventHandler(this.Digits_KeyPress);
            this.labelMinutes = NewLabel("labelMinutes", "minutes", 160, 5);
            this.checkBoxReset = NewCheckBox("checkBoxReset", "Reset time after a manual check", 3, 27);
            this.panelSchedule.Controls.AddRange(new Control[] { this.cbSchedule, this.textBoxCheckTime, this.labelMinutes, this.checkBoxReset });
            this.labelSchedule = NewLabel("labelSchedule", "Scheduler not active", 285, 372);
            this.labelSchedule.ForeColor = Color.Red;
            this.labelSchedule.Visible = false;
            // 
            // state and test
            // 
            this.checkBoxActive = NewCheckBox("checkBoxActive", "Mailbox is active", 20, 420);
            this.checkBoxCheckNow = NewCheckBox("checkBoxCheckNow", "Check the mailbox now", 200, 420);
            this.buttonTest = new Button();
            this.buttonTest.Location = new Point(20, 446);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new Size(110, 23);
            this.buttonTest.Text = "Test connection";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new EventHandler(this.buttonTest_Click);
            this.labelConnection = NewLabel("labelConnection", "", 140, 451);
            this.labelConnection.Visible = false;
            // 
            // MailboxWizardSummaryPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.AddRange(new Control[] {
                this.labelName, this.textBoxName, this.labelAddress, this.textBoxAddress,
                this.labelUserName, this.textBoxUserName, this.labelPassword, this.textBoxPassword,
                this.labelProtocol, this.comboBoxProtocol, this.labelFolder, this.textBoxFolder,
                this.labelExchange, this.textBoxExchange, this.groupBoxServer,
                this.checkBoxLeave, this.checkBoxRemove, this.upDownRemoveAfter, this.labelDays,
                this.panelSchedule, this.labelSchedule, this.checkBoxActive, this.checkBoxCheckNow,
                this.buttonTest, this.labelConnection });
            this.Name = "MailboxWizardSummaryPage";
            this.Size = new Size(460, 480);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
