/*
 * A wizard page for the server side of a mailbox: its protocol (Pop3, IMAP or MAPI), which inbound
 * server it uses, its server-side deletion policy and its polling schedule. Activate resets every
 * control with SetDefaultValues, which also fills the inbound list from the application's two
 * pools, and then loads the wizard's current MailboxInfo through UpdateContent when there is one.
 * NextAction checks the input with ValidateData, copies the control values into that MailboxInfo
 * (creating one with a new Guid if none exists), and stores it back as the wizard's current
 * object. SetExtendedPanel swaps the IMAP or MAPI sub-control into panelMailBoxExtended.
 * SetVisible keeps the enabled state of dependent controls in line with the check boxes and radio
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Divelements.SandRibbon;

using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;

using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Helpers.StringHelpers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.MailControls;
using SyvaRex.Resources;
using SyvaRex.State;
using SyvaRex.PopMonger;
using SyvaRex.SchedulerHelper;

namespace SyvaRex.PopMongerUI
{
    [IndivisibleWizard]
    public class ServerSettingWizard : BaseUserControl, IWizardItem
    {

        #region fields
        private IContainer components;
        private Label labelMailBoxType;
        private Label labelServerAddress;
        private Label labelPort;
        private Label label6;
        private CheckBox checkBoxDoNotCheck;
        private CheckBox checkBoxRemove;
        private CheckBox checkBoxReset;
        private ComboBox comboBoxMailBoxType;
        private TextBox textBoxServer;
        private TextBox textBoxPort;
        private ComboBox comboBoxSslType;
        private GroupBox groupBoxDelivery;
        private TextBox textBoxCheckTime;
        private Label labelMinutes;
        private Label labelDays;
        private NumericUpDown UpDownRemoveAfter;
        private RadioButton rbAddNew;
        private RadioButton rbExisting;
        private ComboBox cbInbounds;
        private GroupBox gBServerSettings;
        private Panel panelAddNew;        
        private Panel panelMailBoxExtended;
        /// <summary>
        /// The mailbox being edited. It stays null until Activate finds one on the wizard or
        /// NextAction creates one, and it is shared by UpdateContent, NextAction and the back item
        /// built in Activate.
        /// </summary>
        private MailboxInfo _mbInfo;
        private Panel panelServers;
        private CheckBox cbAvailableAll;
        private CheckBox cbSchedule;
        private Panel panelSchedule;
        private Label labelSchedule;
        /// <summary>
        /// The IMAP and MAPI sub-controls are built once per page and re-added by SetExtendedPanel
        /// rather than recreated, so NextAction and ValidateData can read their text boxes even
        /// while they are not in the panel.
        /// </summary>
        private MAPIControl _mapiControl = new MAPIControl();
        private IMAPControl _imapControl = new IMAPControl();
        #endregion
        #region constructor

        /// <summary>
        /// Puts initial focus on the protocol combo; the service provider is later used to reach
        /// the inbound pools and the settings service.
        /// </summary>
        public ServerSettingWizard(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
            this.ActiveControl = comboBoxMailBoxType;

        }
        #endregion
        #region methods

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            // Resetting first means a reused page does not show the previous mailbox's values;
            // UpdateContent overwrites these defaults when a mailbox is present.
            SetDefaultValues();
            info.CanBack = true;
            info.CanNext = true;
            // Apply does nothing here, so the page only passes its result forward through
            // NextAction.
            info.CanApply = false;

            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;

            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            info.Name = States.ServerSettings;
            info.DisplayName = States.ServerSettings;
            info.OnlineHelp = UrlHelp.InboundMailboxWizardPage;

            InstallMenu.InstallInbound(info, _serviceProvider);
       
            if (_wizard.CurrentObject is MailboxInfo)
            {
                _mbInfo = _wizard.CurrentObject as MailboxInfo;
            }

            // The back entry carries the same _mbInfo, so the user settings page receives the
            // object this page is editing.
            info.BackItems.Add(new WizardPageInfo(States.UserSettings, States.UserSettings, PathItemType.Wizard, _mbInfo, CommandType.Add));
            UpdateControlsChecking();
            if (_mbInfo != null)
            {
                UpdateContent(_mbInfo);

                UpdateControlsChecking();
            }
        }

        public void Apply()
        {
        }

        public bool BackAction()
        {
            // Leaves without asking when nothing changed; otherwise the user's answer in the exit
            // prompt decides.
            return !Change || UserApprove.UserAproveWizardExit(this);
        }

        public bool NextAction()
        {
            ClearError();
            // The object is created before validation, so after a failed attempt the same Guid is
            // kept for the next try.
            if (_mbInfo == null)
            {
                _mbInfo = new MailboxInfo();
                _mbInfo.MailboxId = Guid.NewGuid();
            }
            if (!ValidateData())
            {
                return false;
            }
            // The comparisons below and in UpdateContent expect DetectPtotocol to give "MAPI" or
            // "IMAP" for those protocols.
            _mbInfo.Protocol = Pop3MongerHelper.DetectPtotocol(comboBoxMailBoxType.Text.Trim());
            
            if (_mbInfo.Protocol == "MAPI")
            {
                // For MAPI the Exchange server address is stored in Credential.Domain and no
                // inbound is set; UpdateContent reads it back from the same place.
                _mbInfo.Credential.Domain = _mapiControl.tbServer.Text.Trim();
            }
            else
            {
                if (_mbInfo.Protocol == "IMAP")
                {
                    _mbInfo.Folder = _imapControl.tbFolder.Text.Trim();
                }
                if (rbExisting.Checked)
                {
                    // Only the id is kept and Inbound is cleared, which later sends UpdateContent
                    // to its FindInbound branch instead of the "add new" branch.
                    _mbInfo.InboundID = (cbInbounds.SelectedItem as Inbound).Id;
                    _mbInfo.Inbound = null;

                }
                else
                {
                    // UpdateContent shows the box as !IsProject, so the argument here is the
                    // inverse of "available to all projects".
                    Inbound inb = new Inbound(!cbAvailableAll.Checked);
                    inb.Server = textBoxServer.Text.Trim();
                    int portToParse;
                    // The parse result is ignored because ValidateData has already required an
                    // integer from 1 to 65535.
                    int.TryParse(textBoxPort.Text.Trim(), out portToParse);
                    inb.Port = portToParse;
                    inb.SecuritySettings.SslProtocols = Pop3MongerHelper.DetectSSLType(comboBoxSslType.Text);
                    _mbInfo.InboundID = inb.Id;
                    _mbInfo.Inbound = inb;
                }
            }
            // Deletion stays off with 5 days unless both boxes are ticked. For example, Remove
            // ticked with 7 days gives true and 7; Remove ticked while the first box is clear
            // still gives false and 5.
            _mbInfo.LeaveMessagesOnServer = checkBoxDoNotCheck.Checked;
            _mbInfo.DeleteMessagesOnServerAfter = false;
            _mbInfo.DayCountDelete = 5;
            if (checkBoxDoNotCheck.Checked)
            {
                _mbInfo.DeleteMessagesOnServerAfter = checkBoxRemove.Checked;

                if (checkBoxRemove.Checked)
                {
                    _mbInfo.DayCountDelete = Convert.ToInt32(UpDownRemoveAfter.Value);
                }
            }
            _mbInfo.CheckScheduleEnable = cbSchedule.Checked;
            _mbInfo.ResetTime = checkBoxReset.Checked;
            // With scheduling off, CheckTime is 1; with it on, ValidateData has ensured a value of
            // at least 1, so "15" stores 15.
            _mbInfo.CheckTime = 1;
            if (_mbInfo.CheckScheduleEnable)
            {
                int timeToParse;
                int.TryParse(textBoxCheckTime.Text.Trim(), out timeToParse);                
                _mbInfo.CheckTime = timeToParse;
            }
            _active = true;
            _wizard.CurrentObject = _mbInfo;
            return true;
        }

        public bool Deactivate()
        {
            // _active is set in Activate and NextAction, so leaving is allowed once the page has
            // been activated.
            return _active;
        }

        #endregion

        #region properties
        /// <summary>
        /// Names of the neighbouring wizard pages used for navigation.
        /// </summary>
        public string Next
        {
            get
            {
                return States.MailBox;
            }
        }

        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }

        public string Back
        {
            get
            {
                return States.UserSettings;
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Reverses NextAction by filling the controls from a stored mailbox.
        /// </summary>
        private void UpdateContent(MailboxInfo mbInfo)
        {
            comboBoxMailBoxType.Text = Pop3MongerHelper.DetectPtotocol(mbInfo.Protocol);
            // The panel is set before the IMAP folder or MAPI server is written below, so the
            // sub-control's own SetDefaultValues, called inside SetExtendedPanel, runs before the
            // stored value is written rather than after it.
            SetExtendedPanel(mbInfo.Protocol);
            if (mbInfo.Protocol == "Pop3" || mbInfo.Protocol == "IMAP")
            {
                if (mbInfo.Inbound != null)
                {
                    // Checking this radio button fires its handler, which runs SetVisible and
                    // enables the "add new" fields.
                    rbAddNew.Checked = true;
                    textBoxServer.Text = mbInfo.Inbound.Server;
                    textBoxPort.Text = (mbInfo.Inbound.Port).ToString();                    
                    comboBoxSslType.SelectedItem = Pop3MongerHelper.DetectSSLType(mbInfo.Inbound.SecuritySettings.SslProtocols);
                    cbAvailableAll.Checked = !mbInfo.Inbound.IsProject;
                }
                else
                {
                    // Matching uses Equals against the pool items. If nothing matches, the
                    // selection stays empty after SetDefaultValues cleared the list, and
                    // ValidateData blocks Next until one is chosen.
                    Inbound inbound = FindInbound(mbInfo.InboundID);
                    for (int i = 0; i < cbInbounds.Items.Count; i++)
                     {
                       if (cbInbounds.Items[i].Equals(inbound))
                       {
                            cbInbounds.SelectedIndex = i;
                            break;
                       }
                    }
                }
            }
            switch (mbInfo.Protocol)
            {
                case "IMAP":
                    {
                        _imapControl.tbFolder.Text = mbInfo.Folder;
                        break;
                    }
                case "MAPI":
                    {
                        _mapiControl.tbServer.Text = mbInfo.Credential.Domain;
                        break;
                    }
            }


            checkBoxDoNotCheck.Checked = mbInfo.LeaveMessagesOnServer;
            checkBoxRemove.Checked = mbInfo.DeleteMessagesOnServerAfter;
            textBoxCheckTime.Text = mbInfo.CheckTime.ToString();
            cbSchedule.Checked = mbInfo.CheckScheduleEnable;
            // A NumericUpDown rejects values below its Minimum (0 by default), so a negative
            // stored count is skipped and the default 5 stays.
            if (_mbInfo.DayCountDelete >= 0)
            {
                UpDownRemoveAfter.Value = _mbInfo.DayCountDelete;
            }
            checkBoxReset.Checked = _mbInfo.ResetTime;
            cbSchedule.Checked = _mbInfo.CheckScheduleEnable;
        }
        private void checkBoxDoNotCheck_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
        }

        private void checkBoxRemove_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
        }

        private void rbExisting_CheckedChanged(object sender, System.EventArgs e)
        {
            ClearError();
            SetVisible();
        }

        private void rbAddNew_CheckedChanged(object sender, System.EventArgs e)
        {
            ClearError();
            SetVisible();
        }

        /// <summary>
        /// Only digits and control keys such as Backspace are accepted. Pasted text is not filtered
        /// by this handler, which is why ValidateData still parses the value.
        /// </summary>
        private void textBoxCheckTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void textBoxPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user changes. When code sets the combo,
        /// UpdateContent calls SetExtendedPanel itself and SetDefaultValues clears the panel
        /// directly.
        /// </summary>
        private void comboBoxMailBoxType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ClearError();
            object selectedItem = comboBoxMailBoxType.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            string protocol = Pop3MongerHelper.DetectPtotocol(selectedItem.ToString());

            SetExtendedPanel(protocol);
        }

        /// <summary>
        /// Shows the sub-control for IMAP or MAPI. MAPI disables the server section because it
        /// stores no inbound server; Pop3 and any other value show no extra fields.
        /// </summary>
        private void SetExtendedPanel(string protocol)
        {
            panelMailBoxExtended.Controls.Clear();
            switch (protocol)
            {
                case "IMAP":
                    {
                        panelMailBoxExtended.Controls.Add(_imapControl);
                        _imapControl.SetDefaultValues();

                        panelServers.Enabled = true;
                        break;
                    }
                case "MAPI":
                    {
                        panelMailBoxExtended.Controls.Add(_mapiControl);
                        _mapiControl.SetDefaultValues();
                        panelServers.Enabled = false;
                        
                        break;
                    }
                default:
                    panelServers.Enabled = true;
                    break;
            }
            panelMailBoxExtended.Update();

        }
        private void UpDownRemoveAfter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called on each activation, so the inbound list is rebuilt from the current pools every
        /// time.
        /// </summary>
        private void SetDefaultValues()
        {
            panelAddNew.Enabled = true;
            cbInbounds.Enabled = true;
            cbAvailableAll.Enabled = true;
            cbAvailableAll.Checked = false;
            // "Pop3" is item 0 of the protocol list, so both lines select the same entry.
            comboBoxMailBoxType.Text = "Pop3";

            comboBoxMailBoxType.SelectedIndex = 0; 
            textBoxServer.Clear();
            textBoxPort.Clear();
            textBoxPort.Text = ConnectionStringHelper.DEFAULTPORTPOP3;
            comboBoxSslType.SelectedIndex = 0;
            comboBoxSslType.Text = "None";
            checkBoxDoNotCheck.Checked = false;
            checkBoxRemove.Checked = false;
            UpDownRemoveAfter.Value = 5;
            textBoxCheckTime.Text = "1";
            checkBoxReset.Checked = false;
            panelMailBoxExtended.Controls.Clear();
            panelMailBoxExtended.Update();
            panelServers.Enabled = true;
            cbSchedule.Checked = false;
            textBoxCheckTime.Enabled = false;
            // "Use existing" is the default choice, so the "add new" fields start disabled once
            // SetVisible runs.
            rbExisting.Checked = true;
            // Global inbounds come first and project inbounds are appended, so a combo index
            // covers both pools in that order.
            ReadOnlyCollection<Inbound> inbounds = (_serviceProvider as SyvaRexApplication).ApplicationSettings.InBoundPool;
            cbInbounds.Items.Clear();
            for (int i = 0; i < inbounds.Count; i++)
            {
                cbInbounds.Items.Add(inbounds[i]);
            }
            inbounds = (_serviceProvider as SyvaRexApplication).ApplicationSettings.ProjectInboundPool;
            for (int i = 0; i < inbounds.Count; i++)
            {
                cbInbounds.Items.Add(inbounds[i]);
            }
            // When the scheduler is inactive, the schedule options are disabled and the red notice
            // is shown.
            if (SchedulerChecker.IsSchedulerActive())
            {
                labelSchedule.Visible = false;
                panelSchedule.Enabled = true;
            }
            else
            {
                labelSchedule.Visible = true;
                panelSchedule.Enabled = false;
            }
            ClearError();
            // Runs last so that enabled states match the values set above.
            SetVisible();

        }
        private void SetVisible()
        {
            // For example, with the first box ticked and Remove clear, Remove is enabled but the
            // day counter stays disabled until Remove is ticked.
            checkBoxRemove.Enabled = checkBoxDoNotCheck.Checked;
            labelDays.Enabled = checkBoxDoNotCheck.Checked;
            UpDownRemoveAfter.Enabled = ((checkBoxDoNotCheck.Checked) && (checkBoxRemove.Checked));
            panelAddNew.Enabled = rbAddNew.Checked;
            cbInbounds.Enabled = rbExisting.Checked;
            cbAvailableAll.Enabled = rbAddNew.Checked;
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, which is shown on the related
        /// control, so the user sees one error at a time.
        /// </summary>
        private bool ValidateData()
        {
            if (string.IsNullOrEmpty(comboBoxMailBoxType.Text.Trim()))
            {
                ShowError(comboBoxMailBoxType, "Enter protocol");
                return false;
            }
            if (Pop3MongerHelper.DetectPtotocol(comboBoxMailBoxType.Text.Trim()) == "MAPI")
            {
                if (string.IsNullOrEmpty(_mapiControl.tbServer.Text.Trim()))
                {
                    ShowError(_mapiControl.tbServer, "Add Exchange Server address");
                    return false;
                }
            }
            else
            {
                if (Pop3MongerHelper.DetectPtotocol(comboBoxMailBoxType.Text.Trim()) == "IMAP")
                {
                    if (string.IsNullOrEmpty(_imapControl.tbFolder.Text.Trim()))
                    {
                        ShowError(_imapControl.tbFolder, "Enter IMAP folder");
                        return false;
                    }
                    if (ValidatorsHelper.ValidateImapFolder(_imapControl.tbFolder.Text.Trim()) == false)
                    {
                        ShowError(_imapControl.tbFolder, "Enter correct IMAP folder");
                        return false;
                    }

                }
                if (rbExisting.Checked)
                {
                    // An empty list and a missing selection give the same message.
                    if (cbInbounds.Items.Count == 0)
                    {
                        ShowError(cbInbounds, "Select inbound server");
                        return false;
                    }
                    if (!(cbInbounds.SelectedItem is Inbound))
                    {
                        ShowError(cbInbounds, "Select inbound server");
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(textBoxServer.Text.Trim()))
                    {
                        ShowError(textBoxServer, "Enter server address");
                        return false;
                    }                    
                    if (textBoxServer.Text.Trim().Contains(" ")) // site can not have space
                    {
                        ShowError(textBoxServer, "Enter correct server address");
                        return false;
                    }
                    if (string.IsNullOrEmpty(textBoxPort.Text.Trim()))
                    {
                        ShowError(textBoxPort, "Enter port number");
                        return false;
                    }
                    int port;
                    if (!int.TryParse(textBoxPort.Text.Trim(), out port))
                    {
                        ShowError(textBoxPort, "Enter correct port number");
                        return false;
                    }
                    // The text box allows 5 digits, so input such as "99999" parses but fails this
                    // range check.
                    if (port < 1 || port > 65535)
                    {
                        ShowError(textBoxPort, "Enter correct port number");
                        return false;
                    }
                }
            }
            if (cbSchedule.Checked)
            {
                if (string.IsNullOrEmpty(textBoxCheckTime.Text.Trim()))
                {
                    // Schedule errors are attached to the minutes label rather than to the text
                    // box.
                    ShowError(labelMinutes, "Enter correct minutes count");
                    return false;
                }
                int mintute;
                if (!int.TryParse(textBoxCheckTime.Text.Trim(), out mintute))
                {
                    ShowError(labelMinutes, "Enter correct minutes count");
                    return false;
                }
                // Zero is rejected, so NextAction never stores a check interval below 1 while
                // scheduling is on.
                if (mintute < 1)
                {
                    ShowError(labelMinutes, "Enter correct minutes count");
                    return false;
                }

            }
            return true;
        }

        private void cbSchedule_CheckedChanged(object sender, EventArgs e)
        {
            // The minutes box is editable only while scheduling is ticked.
            textBoxCheckTime.Enabled = cbSchedule.Checked;
        }

        /// <summary>
        /// Looks the id up in both the global and project pools through the settings service;
        /// UpdateContent matches the result against the combo items.
        /// </summary>
        private Inbound FindInbound(Guid guid)
        {
            ApplicationSettingService settingService = _serviceProvider.GetService(
                typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings appSettings = settingService.ApplicationSettings;
            return Rensalio.PopMonger.ProjectSettings.SettingsHelper.FindInbound(appSettings.InBoundPool, appSettings.ProjectInboundPool, guid);
        }
        #endregion


        public string WizardEntityName
        {
            // This page gives no entity name.
            get { return null; }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMailBoxType = new System.Windows.Forms.Label();
            this.labelServerAddress = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxDoNotCheck = new System.Windows.Forms.CheckBox();
            this.checkBoxRemove = new System.Windows.Forms.CheckBox();
            this.checkBoxReset = new System.Windows.Forms.CheckBox();
            this.comboBoxMailBoxType = new System.Windows.Forms.ComboBox();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.comboBoxSslType = new System.Windows.Forms.ComboBox();
            this.groupBoxDelivery = new System.Windows.Forms.GroupBox();
            this.UpDownRemoveAfter = new System.Windows.Forms.NumericUpDown();
            this.labelDays = new System.Windows.Forms.Label();
            this.textBoxCheckTime = new System.Windows.Forms.TextBox();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.rbExisting = new System.Windows.Forms.RadioButton();
            this.rbAddNew = new System.Windows.Forms.RadioButton();
            this.cbInbounds = new System.Windows.Forms.ComboBox();
            this.gBServerSettings = new System.Windows.Forms.GroupBox();
            this.panelServers = new System.Windows.Forms.Panel();
            this.panelAddNew = new System.Windows.Forms.Panel();
            this.cbAvailableAll = new System.Windows.Forms.CheckBox();
            this.panelMailBoxExtended = new System.Windows.Forms.Panel();
            this.cbSchedule = new System.Windows.Forms.CheckBox();
            this.panelSchedule = new System.Windows.Forms.Panel();
            this.labelSchedule = new System.Windows.Forms.Label();
            this.groupBoxDelivery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRemoveAfter)).BeginInit();
            this.gBServerSettings.SuspendLayout();
            this.panelServers.SuspendLayout();
            this.panelAddNew.SuspendLayout();
            this.panelSchedule.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMailBoxType
            // 
            this.labelMailBoxType.AutoSize = true;
            this.labelMailBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMailBoxType.Location = new System.Drawing.Point(20, 20);
            this.labelMailBoxType.Name = "labelMailBoxType";
            this.labelMailBoxType.Size = new System.Drawing.Size(69, 13);
            this.labelMailBoxType.TabIndex = 0;
            this.labelMailBoxType.Text = "Mailbox type:";
            // 
            // labelServerAddress
            // 
            this.labelServerAddress.AutoSize = true;
            this.labelServerAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelServerAddress.Location = new System.Drawing.Point(9, 7);
            this.labelServerAddress.Name = "labelServerAddress";
            this.labelServerAddress.Size = new System.Drawing.Size(81, 13);
            this.labelServerAddress.TabIndex = 0;
            this.labelServerAddress.Text = "Server address:";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPort.Location = new System.Drawing.Point(9, 33);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(29, 13);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Port:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(9, 59);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "SSL type:";
            // 
            // checkBoxDoNotCheck
            // 
            this.checkBoxDoNotCheck.AutoSize = true;
            this.checkBoxDoNotCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxDoNotCheck.Location = new System.Drawing.Point(10, 27);
            this.checkBoxDoNotCheck.Name = "checkBoxDoNotCheck";
            this.checkBoxDoNotCheck.Size = new System.Drawing.Size(341, 17);
            this.checkBoxDoNotCheck.TabIndex = 0;
            this.checkBoxDoNotCheck.Text = "Skip processing for the messages that have already been checked";
            this.checkBoxDoNotCheck.UseVisualStyleBackColor = true;
            this.checkBoxDoNotCheck.CheckedChanged += new System.EventHandler(this.checkBoxDoNotCheck_CheckedChanged);
            // 
            // checkBoxRemove
            // 
            this.checkBoxRemove.AutoSize = true;
            this.checkBoxRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxRemove.Location = new System.Drawing.Point(10, 50);
            this.checkBoxRemove.Name = "checkBoxRemove";
            this.checkBoxRemove.Size = new System.Drawing.Size(195, 17);
            this.checkBoxRemove.TabIndex = 1;
            this.checkBoxRemove.Text = "Remove messages from server after";
            this.checkBoxRemove.UseVisualStyleBackColor = true;
            this.checkBoxRemove.CheckedChanged += new System.EventHandler(this.checkBoxRemove_CheckedChanged);
            // 
            // checkBoxReset
            // 
            this.checkBoxReset.AutoSize = true;
            this.checkBoxReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxReset.Location = new System.Drawing.Point(34, 381);
            this.checkBoxReset.Name = "checkBoxReset";
            this.checkBoxReset.Size = new System.Drawing.Size(308, 17);
            this.checkBoxReset.TabIndex = 8;
            this.checkBoxReset.Text = "Reset the last check time  when project changed or  loaded";
            this.checkBoxReset.UseVisualStyleBackColor = true;
            // 
            // comboBoxMailBoxType
            // 
            this.comboBoxMailBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMailBoxType.FormattingEnabled = true;
            this.comboBoxMailBoxType.Items.AddRange(new object[] {
            "Pop3",
            "IMAP",
            "MAPI"});
            this.comboBoxMailBoxType.Location = new System.Drawing.Point(150, 17);
            this.comboBoxMailBoxType.Name = "comboBoxMailBoxType";
            this.comboBoxMailBoxType.Size = new System.Drawing.Size(251, 21);
            this.comboBoxMailBoxType.TabIndex = 1;
            this.comboBoxMailBoxType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMailBoxType_SelectionChangeCommitted);
            // 
            // textBoxServer
            // 
            this.textBoxServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxServer.Location = new System.Drawing.Point(124, 2);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(251, 20);
            this.textBoxServer.TabIndex = 3;
            // 
            // textBoxPort
            // 
            this.textBoxPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxPort.Location = new System.Drawing.Point(124, 28);
            this.textBoxPort.MaxLength = 5;
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(251, 20);
            this.textBoxPort.TabIndex = 4;
            this.textBoxPort.Text = "110";
            this.textBoxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPort_KeyPress);
            // 
            // comboBoxSslType
            // 
            this.comboBoxSslType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSslType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxSslType.FormattingEnabled = true;
            this.comboBoxSslType.Items.AddRange(new object[] {
            "None",
            "SSL2",
            "SSL3",
            "TLS"});
            this.comboBoxSslType.Location = new System.Drawing.Point(124, 54);
            this.comboBoxSslType.Name = "comboBoxSslType";
            this.comboBoxSslType.Size = new System.Drawing.Size(251, 21);
            this.comboBoxSslType.TabIndex = 5;
            // 
            // groupBoxDelivery
            // 
            this.groupBoxDelivery.Controls.Add(this.UpDownRemoveAfter);
            this.groupBoxDelivery.Controls.Add(this.labelDays);
            this.groupBoxDelivery.Controls.Add(this.checkBoxDoNotCheck);
            this.groupBoxDelivery.Controls.Add(this.checkBoxRemove);
            this.groupBoxDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxDelivery.Location = new System.Drawing.Point(24, 264);
            this.groupBoxDelivery.Name = "groupBoxDelivery";
            this.groupBoxDelivery.Size = new System.Drawing.Size(406, 85);
            this.groupBoxDelivery.TabIndex = 4;
            this.groupBoxDelivery.TabStop = false;
            this.groupBoxDelivery.Text = "Delivery information";
            // 
            // UpDownRemoveAfter
            // 
            this.UpDownRemoveAfter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.UpDownRemoveAfter.Location = new System.Drawing.Point(211, 49);
            this.UpDownRemoveAfter.Name = "UpDownRemoveAfter";
            this.UpDownRemoveAfter.Size = new System.Drawing.Size(67, 20);
            this.UpDownRemoveAfter.TabIndex = 2;
            this.UpDownRemoveAfter.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.UpDownRemoveAfter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UpDownRemoveAfter_KeyPress);
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelDays.Location = new System.Drawing.Point(283, 52);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(29, 13);
            this.labelDays.TabIndex = 3;
            this.labelDays.Text = "days";
            // 
            // textBoxCheckTime
            // 
            this.textBoxCheckTime.Location = new System.Drawing.Point(104, 6);
            this.textBoxCheckTime.MaxLength = 5;
            this.textBoxCheckTime.Name = "textBoxCheckTime";
            this.textBoxCheckTime.Size = new System.Drawing.Size(81, 20);
            this.textBoxCheckTime.TabIndex = 6;
            this.textBoxCheckTime.Text = "1";
            this.textBoxCheckTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCheckTime_KeyPress);
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMinutes.Location = new System.Drawing.Point(191, 9);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(43, 13);
            this.labelMinutes.TabIndex = 7;
            this.labelMinutes.Text = "minutes";
            // 
            // rbExisting
            // 
            this.rbExisting.AutoSize = true;
            this.rbExisting.Checked = true;
            this.rbExisting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbExisting.Location = new System.Drawing.Point(9, 6);
            this.rbExisting.Name = "rbExisting";
            this.rbExisting.Size = new System.Drawing.Size(82, 17);
            this.rbExisting.TabIndex = 1;
            this.rbExisting.TabStop = true;
            this.rbExisting.Text = "Use existing";
            this.rbExisting.UseVisualStyleBackColor = true;
            this.rbExisting.CheckedChanged += new System.EventHandler(this.rbExisting_CheckedChanged);
            // 
            // rbAddNew
            // 
            this.rbAddNew.AutoSize = true;
            this.rbAddNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbAddNew.Location = new System.Drawing.Point(9, 26);
            this.rbAddNew.Name = "rbAddNew";
            this.rbAddNew.Size = new System.Drawing.Size(99, 17);
            this.rbAddNew.TabIndex = 3;
            this.rbAddNew.Text = "Add new server";
            this.rbAddNew.UseVisualStyleBackColor = true;
            this.rbAddNew.CheckedChanged += new System.EventHandler(this.rbAddNew_CheckedChanged);
            // 
            // cbInbounds
            // 
            this.cbInbounds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInbounds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbInbounds.FormattingEnabled = true;
            this.cbInbounds.Location = new System.Drawing.Point(125, 3);
            this.cbInbounds.Name = "cbInbounds";
            this.cbInbounds.Size = new System.Drawing.Size(251, 21);
            this.cbInbounds.TabIndex = 2;
            // 
            // gBServerSettings
            // 
            this.gBServerSettings.Controls.Add(this.panelServers);
            this.gBServerSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gBServerSettings.Location = new System.Drawing.Point(24, 77);
            this.gBServerSettings.Name = "gBServerSettings";
            this.gBServerSettings.Size = new System.Drawing.Size(406, 181);
            this.gBServerSettings.TabIndex = 3;
            this.gBServerSettings.TabStop = false;
            this.gBServerSettings.Text = "Server information";
            // 
            // panelServers
            // 
            this.panelServers.Controls.Add(this.panelAddNew);
            this.panelServers.Controls.Add(this.cbInbounds);
            this.panelServers.Controls.Add(this.rbAddNew);
            this.panelServers.Controls.Add(this.rbExisting);
            this.panelServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelServers.Location = new System.Drawing.Point(3, 18);
            this.panelServers.Name = "panelServers";
            this.panelServers.Size = new System.Drawing.Size(400, 160);
            this.panelServers.TabIndex = 0;
            // 
            // panelAddNew
            // 
            this.panelAddNew.Controls.Add(this.cbAvailableAll);
            this.panelAddNew.Controls.Add(this.comboBoxSslType);
            this.panelAddNew.Controls.Add(this.textBoxPort);
            this.panelAddNew.Controls.Add(this.textBoxServer);
            this.panelAddNew.Controls.Add(this.label6);
            this.panelAddNew.Controls.Add(this.labelPort);
            this.panelAddNew.Controls.Add(this.labelServerAddress);
            this.panelAddNew.Location = new System.Drawing.Point(1, 49);
            this.panelAddNew.Name = "panelAddNew";
            this.panelAddNew.Size = new System.Drawing.Size(397, 107);
            this.panelAddNew.TabIndex = 4;
            // 
            // cbAvailableAll
            // 
            this.cbAvailableAll.AutoSize = true;
            this.cbAvailableAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbAvailableAll.Location = new System.Drawing.Point(20, 82);
            this.cbAvailableAll.Name = "cbAvailableAll";
            this.cbAvailableAll.Size = new System.Drawing.Size(134, 17);
            this.cbAvailableAll.TabIndex = 6;
            this.cbAvailableAll.Text = "Available to all projects";
            this.cbAvailableAll.UseVisualStyleBackColor = true;
            // 
            // panelMailBoxExtended
            // 
            this.panelMailBoxExtended.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelMailBoxExtended.Location = new System.Drawing.Point(24, 44);
            this.panelMailBoxExtended.Name = "panelMailBoxExtended";
            this.panelMailBoxExtended.Size = new System.Drawing.Size(399, 27);
            this.panelMailBoxExtended.TabIndex = 2;
            // 
            // cbSchedule
            // 
            this.cbSchedule.AutoSize = true;
            this.cbSchedule.Location = new System.Drawing.Point(12, 6);
            this.cbSchedule.Name = "cbSchedule";
            this.cbSchedule.Size = new System.Drawing.Size(86, 17);
            this.cbSchedule.TabIndex = 9;
            this.cbSchedule.Text = "Check every";
            this.cbSchedule.UseVisualStyleBackColor = true;
            this.cbSchedule.CheckedChanged += new System.EventHandler(this.cbSchedule_CheckedChanged);
            // 
            // panelSchedule
            // 
            this.panelSchedule.Controls.Add(this.cbSchedule);
            this.panelSchedule.Controls.Add(this.textBoxCheckTime);
            this.panelSchedule.Controls.Add(this.labelMinutes);
            this.panelSchedule.Location = new System.Drawing.Point(22, 349);
            this.panelSchedule.Name = "panelSchedule";
            this.panelSchedule.Size = new System.Drawing.Size(251, 28);
            this.panelSchedule.TabIndex = 10;
            // 
            // labelSchedule
            // 
            this.labelSchedule.AutoSize = true;
            this.labelSchedule.ForeColor = System.Drawing.Color.Red;
            this.labelSchedule.Location = new System.Drawing.Point(270, 359);
            this.labelSchedule.Name = "labelSchedule";
            this.labelSchedule.Size = new System.Drawing.Size(105, 13);
            this.labelSchedule.TabIndex = 10;
            this.labelSchedule.Text = "Scheduler not active";
            this.labelSchedule.Visible = false;
            // 
            // ServerSettingWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelSchedule);
            this.Controls.Add(this.panelSchedule);
            this.Controls.Add(this.panelMailBoxExtended);
            this.Controls.Add(this.checkBoxReset);
            this.Controls.Add(this.gBServerSettings);
            this.Controls.Add(this.groupBoxDelivery);
            this.Controls.Add(this.comboBoxMailBoxType);
            this.Controls.Add(this.labelMailBoxType);
            this.MinimumSize = new System.Drawing.Size(435, 326);
            this.Name = "ServerSettingWizard";
            this.Size = new System.Drawing.Size(458, 409);
            this.groupBoxDelivery.ResumeLayout(false);
            this.groupBoxDelivery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRemoveAfter)).EndInit();
            this.gBServerSettings.ResumeLayout(false);
            this.panelServers.ResumeLayout(false);
            this.panelServers.PerformLayout();
            this.panelAddNew.ResumeLayout(false);
            this.panelAddNew.PerformLayout();
            this.panelSchedule.ResumeLayout(false);
            this.panelSchedule.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
       
        #endregion
    }

}
