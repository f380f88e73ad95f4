/*
 * Implements a wizard page that edits application-wide connection, loop-prevention, PHP and mailer
 * options held in ApplicationSettings. Activate resets the controls to defaults, and UpdateData
 * then loads the stored settings over them. Apply checks the numeric fields through
 * RangeValidator, writes the control values back into the same settings object and calls
 * SetUserSettings on the setting service. The constructor's service provider must be a
 * SyvaRexApplication, because both loading and saving cast it to that type. Control events call
 * ApplyButtonState whenever the user types, spins or toggles something.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Rensalio;
using Rensalio.ProjectSettings;
using Rensalio.Common;
using SyvaRex.Components;
using SyvaRex.Resources;
using System.ComponentModel;
using Rensalio.Common.Log;
using SyvaRex.State;
using SyvaRex.Components.HelperTypes;

namespace SyvaRex.Settings
{
    public class SettingsWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Raised by OnItemSelected; Activate raises it with a null item.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelected;
        /// <summary>
        /// Signature RangeValidator uses to report an out-of-range value against a label; the page
        /// passes its ShowError method here.
        /// </summary>
        private delegate void ShowErrorHandler(Label label, string message);

        public SettingsWizardPage(IServiceProvider provider)
        {
            InitializeComponent();
            // Kept for later casts to SyvaRexApplication and for GetService lookups in Apply.
            _serviceProvider = provider;
        }
        #region Public methods

        public bool Change
        {
            get
            {
                // Reports whether the controls differ from the state held in _controlsDic, which
                // UpdateData refreshes through UpdateControlsChecking.
                return ControlsChecker.Changes(_controlsDic);
            }
        }

        public void Show(object obj)
        {
            // Only a MongerSettingsStub is accepted; any other object, including null, throws
            // ArgumentException before the page changes.
            if (!(obj is HelpersTypes.MongerSettingsStub))
                throw new ArgumentException("obj hasn't MailboxesStub type.");
            _wizard.SetPage(States.PopMongerSettings);
            UpdateData();
            SkipDetection();
        }

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            _edit = true;
            // Defaults are written first, and UpdateData below overwrites them with the stored
            // settings, so a settings value that cannot be loaded still leaves a known control
            // state.
            SetDefaultValues();

            // Back, Next and Apply are shown but start disabled on this page.
            SetDefaultButtonState(info);

            info.TabName = "ribbonSettingsTab";
            // The page contributes no chunks to the wizard.
            info.Chunks.Clear();
            info.Name = States.PopMongerSettings;
            info.DisplayName = States.PopMongerSettings;
            info.OnlineHelp = UrlHelp.SettingsPage;
            UpdateData();
            ClearError();
            // Notifies listeners with no selected item.
            OnItemSelected(null);
        }

        private void SetDefaultButtonState(WizardPageInfo info)
        {
            info.CanBack = false;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        public bool NextAction()
        {
            // Navigation never blocks, because this page holds no per-step data.
            return true;
        }

        public bool BackAction()
        {
            return true;
        }

        public void Apply()
        {
            ClearError();
            if (!ValidateData())
                return;
            // The cast throws InvalidCastException if the provider is not a SyvaRexApplication.
            ApplicationSettings settings = ((SyvaRexApplication)_serviceProvider).ApplicationSettings;
            // The spinners have no decimal places, so Convert.ToInt32 gets a whole number; for
            // example, a value of 30 is stored as 30.
            settings.OperationTimeOut = Convert.ToInt32(upOperatopnTimeOut.Value);
            settings.RetryFailConnection = Convert.ToInt32(upRetryFailConnection.Value);
            settings.IntervalSeconds = Convert.ToInt32(upIntervals.Value);
            settings.LoopPrevention = checkBoxLoopPrevention.Checked;

            // The email count and minute window are written only while loop prevention is on;
            // otherwise the previous stored values are kept.
            if (checkBoxLoopPrevention.Checked)
            {
                settings.LoopEmails = Convert.ToInt32(upLoopEmails.Value);
                settings.LoopMinutes = Convert.ToInt32(upLoopMinutes.Value);
            }

            settings.WizadShowMessage = cbShowWizard.Checked;
            settings.ShowTaskEditMessageBox = cbShowTaskEditMessageBox.Checked;

            settings.PhpLocation = textBoxPhpLocation.Text;
            settings.MailerLocation = tbMailer.Text;

            ApplicationSettingService service = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            // Field assignments above change only the in-memory settings object; this call is the
            // step that acts on the service.
            service.SetUserSettings();
            ClearError();

            // The saved values become the new baseline, so Change reports false until the user
            // edits again.
            UpdateControlsChecking();
            SkipDetection();
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get
            {
                // Next and Back both name this page's own state, so the wizard stays here.
                return States.PopMongerSettings;
            }
        }
        public string Back
        {
            get
            {
                return States.PopMongerSettings;
            }
        }
        #endregion
        #region Private methods

        private void SetDefaultValues()
        {
            // The change baseline is emptied before the controls are reset, and UpdateData
            // rebuilds it once the real values are loaded.
            _controlsDic.Clear();
            textBoxPhpLocation.Clear();
            tbMailer.Clear();
            upOperatopnTimeOut.Value = 10;    // 10 sec.
            // Text is set along with Value so the spinner's edit box shows the number even if it
            // held typed text.
            upOperatopnTimeOut.Text = (10).ToString();
            upRetryFailConnection.Value = 1;    // 1 time.
            upRetryFailConnection.Text = (1).ToString();
            upIntervals.Value = 1;    // 1 sec.
            upIntervals.Text = (1).ToString();
            upLoopEmails.Value = 1;    // 1 times.
            upLoopEmails.Text = (1).ToString();
            upLoopMinutes.Value = 1;    // 1 min.
            upLoopMinutes.Text = (1).ToString();
            // Uses the checkbox's current state, which this method does not reset.
            SetVisible();
        }

        private void SetVisible()
        {
            // The loop group is enabled only while loop prevention is checked.
            groupBoxLoop.Enabled = checkBoxLoopPrevention.Checked;
        }

        private void checkBoxLoopPrevention_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            // Toggling the option counts as an edit for the Apply button.
            ApplyButtonState();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // Trimmed and checked with Directory.Exists; a path that fails the check leaves
                // the text box unchanged and shows a message.
                string phpDirectory = folderBrowserDialog.SelectedPath.Trim();
                if (System.IO.Directory.Exists(phpDirectory))
                {
                    textBoxPhpLocation.Text = phpDirectory;
                }
                else
                    MessageBox.Show("Choose existing folder.", "Infromation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void UpdateData()
        {
            ApplicationSettings settings = ((SyvaRexApplication)_serviceProvider).ApplicationSettings;
            upOperatopnTimeOut.Value = settings.OperationTimeOut;
            upRetryFailConnection.Value = settings.RetryFailConnection;
            upIntervals.Value = settings.IntervalSeconds;
            checkBoxLoopPrevention.Checked = settings.LoopPrevention;
            // The group is enabled while its spinners receive stored values, then disabled, and
            // SetVisible below sets the final state from the checkbox.
            groupBoxLoop.Enabled = true;
            upLoopEmails.Value = settings.LoopEmails;
            upLoopMinutes.Value = settings.LoopMinutes;
            groupBoxLoop.Enabled = false;
            cbShowWizard.Checked = settings.WizadShowMessage;
            cbShowTaskEditMessageBox.Checked = settings.ShowTaskEditMessageBox;
            SetVisible();
            textBoxPhpLocation.Text = settings.PhpLocation;
            tbMailer.Text = settings.MailerLocation;
            // Records the freshly loaded values as the unchanged baseline.
            UpdateControlsChecking();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The target address comes from the localized string table under States.Php_Site.
            String targetURL =
                LocaleManager.GetLocalizedString(States.Php_Site);
            StartExecution(targetURL);
        }

        /// <summary>
        /// Opens a target through Process.Start; FileNotFoundException and Win32Exception each show
        /// a message and are logged, while any other exception propagates.
        /// </summary>
        private void StartExecution(string targetURL)
        {
            try
            {
                Process.Start(targetURL);
            }
            catch (System.IO.FileNotFoundException fnfEx)
            {
                MessageBox.Show("Browser not found", "Infromation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SystemLog.WriteToLog(fnfEx);
            }
            catch (System.ComponentModel.Win32Exception w32Ex)
            {
                MessageBox.Show("Browser not found", "Infromation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SystemLog.WriteToLog(w32Ex);
            }
        }

        private void OnItemSelected(object obj)
        {
            // Copies the delegate to a local first, so a subscriber removed between the null check
            // and the call cannot cause a NullReferenceException.
            EventHandler<ItemEventArgs> handler = ItemSelected;
            if (handler != null)
                handler(this, new ItemEventArgs(obj));
        }

        /// <summary>
        /// Retry count changes also enable or disable the interval spinner.
        /// </summary>
        private void upRetryFailConnection_ValueChanged(object sender, EventArgs e)
        {
            (sender as NumericUpDown).Controls[1].Text = (sender as NumericUpDown).Value.ToString();
            ChangeVisibleForRetryFailConnection();
        }

        /// <summary>
        /// Shared ValueChanged handler: it copies Value into the spinner's child control at index 1
        /// so the displayed text matches, then refreshes the Apply button.
        /// </summary>
        private void upValueChanged(object sender, EventArgs e)
        {
            (sender as NumericUpDown).Controls[1].Text = (sender as NumericUpDown).Value.ToString();
            ApplyButtonState();
        }

        private void CheckApplyButtonState(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void btnMailer_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string mailerDirectory = folderBrowserDialog.SelectedPath.Trim();
                if (System.IO.Directory.Exists(mailerDirectory))
                {
                    tbMailer.Text = mailerDirectory;
                }
                else
                    MessageBox.Show("Choose existing folder.", "Infromation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Typing a retry count updates the interval spinner at once, not only when the value is
        /// committed.
        /// </summary>
        private void SettingsKeyUpForRetryFailConnection(object sender, KeyEventArgs e)
        {
            SettingsKeyUp(sender, e);
            ChangeVisibleForRetryFailConnection();
        }

        private void ChangeVisibleForRetryFailConnection()
        {
            // With zero retries the interval is meaningless, so its spinner is disabled;
            // ValidateData skips it in the same case.
            upIntervals.Enabled = (upRetryFailConnection.Value != 0);
            ApplyButtonState();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var targetURL = LocaleManager.GetLocalizedString(States.MailerSite);
            StartExecution(targetURL);
        }

        /// <summary>
        /// Checks one NumericUpDown against an inclusive min..max range. With _showError set, a bad
        /// value shows an error and fails; without it, the control is pushed to the nearest bound
        /// and passes.
        /// </summary>
        private class RangeValidator
        {
            private int _min;
            private int _max;
            private NumericUpDown _upDown;
            private Label _errLabel;
            private bool _showError;
            private ShowErrorHandler _errorHandler;

            public RangeValidator(int min, int max, NumericUpDown upDown, Label errLable, bool showError, ShowErrorHandler errorHnd)
            {
                _min = min;
                _max = max;
                _upDown = upDown;
                _errLabel = errLable;
                _showError = showError;
                _errorHandler = errorHnd;
            }

            /// <summary>
            /// True only when Convert.ToInt32 parses the text; for example, "abc" fails with
            /// FormatException and "99999999999" fails with OverflowException.
            /// </summary>
            private bool IsInteger(string txt)
            {
                bool ret = false;
                try
                {
                    Convert.ToInt32(txt);
                    ret = true;
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                return ret;
            }

            /// <summary>
            /// Empty or non-integer text is tested before Value, because Value may not yet reflect
            /// what was typed. For example, with min 10 and max 600, a Value of 5 takes the min
            /// branch and 700 takes the max branch.
            /// </summary>
            public bool ValidateRange()
            {
                // Non-numeric text is corrected through Text, not Value, so the edit box itself is
                // overwritten.
                if (string.IsNullOrEmpty(_upDown.Text) || !IsInteger(_upDown.Text))
                    return ValidationCase(SetTxt, _min);

                else if (_upDown.Value < _min)
                    return ValidationCase(SetVal, _min);

                else if (_upDown.Value > _max)
                    return ValidationCase(SetVal, _max);

                return true;
            }

            private delegate void Setter(int val);

            private void SetVal(int val)
            {
                _upDown.Value = val;
            }

            private void SetTxt(int val)
            {
                _upDown.Text = val.ToString();
            }

            /// <summary>
            /// Chooses between reporting and correcting: the setter runs only when errors are not
            /// shown.
            /// </summary>
            private bool ValidationCase(Setter setter, int setValue)
            {
                if (_showError)
                {
                    ShowRangeError();
                    return false;
                }
                else
                {
                    setter(setValue);
                    return true;
                }
            }

            private void ShowRangeError()
            {
                _errorHandler(_errLabel, "Enter correct value " + _min.ToString() + " - " + _max.ToString());
                // Focus returns to the offending spinner so the user can correct it right away.
                _upDown.Focus();
            }
        }

        /// <summary>
        /// A new validator is built per call; it holds no state between checks.
        /// </summary>
        private bool Validate(int min, int max, NumericUpDown upDown, Label errLab, bool showErr)
        {
            RangeValidator validator = new RangeValidator(min, max, upDown, errLab, showErr, ShowError);
            return validator.ValidateRange();
        }

        /// <summary>
        /// Fields are checked top to bottom and the first failure stops the check, so only one
        /// error shows at a time. The timeout spinner's designer minimum is 0, so a timeout of 5
        /// passes the control but fails here with "Enter correct value 10 - 600".
        /// </summary>
        private bool ValidateData()
        {
            if (!Validate(10, 600, upOperatopnTimeOut, lbsec, true))
                return false;
            if (!Validate(0, 10, upRetryFailConnection, lbltimes, true))
                return false;
            // The interval is checked only when retries are enabled, matching the disabled
            // interval spinner.
            if (upRetryFailConnection.Value != 0)
                if (!Validate(1, 360000, upIntervals, label2, true))
                    return false;

            // Loop fields are checked only when they will be saved.
            if (checkBoxLoopPrevention.Checked)
            {
                if (!Validate(1, 100000, upLoopEmails, label5, true))
                    return false;
                if (!Validate(1, 1000, upLoopMinutes, label6, true))
                    return false;
            }
            return true;
        }

        private void SettingsKeyUp(object sender, KeyEventArgs e)
        {
            ApplyButtonState();
        }

        private void CatchKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the spinners, so signs and
            // decimal points cannot be typed.
            if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)))
                e.Handled = true;
        }

        private void upOperatopnTimeOut_Leave(object sender, EventArgs e)
        {
        }

        public string WizardEntityName
        {
            // This page edits no named entity.
            get { return null; }
        }

        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Holds designer components so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxPHP;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBoxLoop;
        private System.Windows.Forms.NumericUpDown upLoopMinutes;
        private System.Windows.Forms.NumericUpDown upLoopEmails;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBoxLoopPrevention;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.NumericUpDown upRetryFailConnection;
        private System.Windows.Forms.NumericUpDown upOperatopnTimeOut;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbsec;
        private System.Windows.Forms.Label lbltimes;
        private System.Windows.Forms.Label labelFailedConnection;
        private System.Windows.Forms.Label labelTimeOut;
        private System.Windows.Forms.CheckBox cbShowWizard;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.NumericUpDown upIntervals;
        private System.Windows.Forms.GroupBox groupBoxMailer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMailer;
        private System.Windows.Forms.Button btnMailer;
        private System.Windows.Forms.TextBox textBoxPhpLocation;
        /// <summary>
        /// Assigned to the read-only path boxes so they show an empty context menu.
        /// </summary>
        private System.Windows.Forms.ContextMenu emptyMenu;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.CheckBox cbShowTaskEditMessageBox;

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers: spinners use upValueChanged, SettingsKeyUp
        /// and CatchKeyPress, while the path boxes and the two message checkboxes refresh the Apply
        /// button through CheckApplyButtonState.
        /// </summary>
        private void InitializeComponent()
        {
            this.emptyMenu = new System.Windows.Forms.ContextMenu();
            this.groupBoxPHP = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.textBoxPhpLocation = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBoxLoop = new System.Windows.Forms.GroupBox();
            this.upLoopMinutes = new System.Windows.Forms.NumericUpDown();
            this.upLoopEmails = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxLoopPrevention = new System.Windows.Forms.CheckBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.upRetryFailConnection = new System.Windows.Forms.NumericUpDown();
            this.upIntervals = new System.Windows.Forms.NumericUpDown();
            this.upOperatopnTimeOut = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.lbsec = new System.Windows.Forms.Label();
            this.lbltimes = new System.Windows.Forms.Label();
            this.labelFailedConnection = new System.Windows.Forms.Label();
            this.labelTimeOut = new System.Windows.Forms.Label();
            this.cbShowWizard = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxMailer = new System.Windows.Forms.GroupBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.btnMailer = new System.Windows.Forms.Button();
            this.tbMailer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbShowTaskEditMessageBox = new System.Windows.Forms.CheckBox();
            this.groupBoxPHP.SuspendLayout();
            this.groupBoxLoop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLoopMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upLoopEmails)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upRetryFailConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upOperatopnTimeOut)).BeginInit();
            this.groupBoxMailer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPHP
            // 
            this.groupBoxPHP.Controls.Add(this.linkLabel1);
            this.groupBoxPHP.Controls.Add(this.btnBrowse);
            this.groupBoxPHP.Controls.Add(this.textBoxPhpLocation);
            this.groupBoxPHP.Controls.Add(this.label8);
            this.groupBoxPHP.Controls.Add(this.label7);
            this.groupBoxPHP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxPHP.Location = new System.Drawing.Point(16, 183);
            this.groupBoxPHP.Name = "groupBoxPHP";
            this.groupBoxPHP.Size = new System.Drawing.Size(556, 102);
            this.groupBoxPHP.TabIndex = 3;
            this.groupBoxPHP.TabStop = false;
            this.groupBoxPHP.Text = "PHP location";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabel1.Location = new System.Drawing.Point(310, 76);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(71, 13);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "PHP Website";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnBrowse.Location = new System.Drawing.Point(506, 42);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(29, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // textBoxPhpLocation
            // 
            this.textBoxPhpLocation.ContextMenu = this.emptyMenu;
            this.textBoxPhpLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxPhpLocation.Location = new System.Drawing.Point(11, 44);
            this.textBoxPhpLocation.Name = "textBoxPhpLocation";
            this.textBoxPhpLocation.ReadOnly = true;
            this.textBoxPhpLocation.Size = new System.Drawing.Size(489, 20);
            this.textBoxPhpLocation.TabIndex = 1;
            this.textBoxPhpLocation.TextChanged += new System.EventHandler(this.CheckApplyButtonState);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(11, 76);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(293, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "For information on PHP, and how to obtain it for free, visit the";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(11, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(244, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Path to PHP distribution folder containing php.exe:";
            // 
            // groupBoxLoop
            // 
            this.groupBoxLoop.Controls.Add(this.upLoopMinutes);
            this.groupBoxLoop.Controls.Add(this.upLoopEmails);
            this.groupBoxLoop.Controls.Add(this.label6);
            this.groupBoxLoop.Controls.Add(this.label5);
            this.groupBoxLoop.Controls.Add(this.label4);
            this.groupBoxLoop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxLoop.Location = new System.Drawing.Point(16, 114);
            this.groupBoxLoop.Name = "groupBoxLoop";
            this.groupBoxLoop.Size = new System.Drawing.Size(556, 63);
            this.groupBoxLoop.TabIndex = 2;
            this.groupBoxLoop.TabStop = false;
            this.groupBoxLoop.Text = "Loop prevention options";
            // 
            // upLoopMinutes
            // 
            this.upLoopMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.upLoopMinutes.Location = new System.Drawing.Point(367, 25);
            this.upLoopMinutes.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.upLoopMinutes.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.upLoopMinutes.Name = "upLoopMinutes";
            this.upLoopMinutes.Size = new System.Drawing.Size(59, 20);
            this.upLoopMinutes.TabIndex = 3;
            this.upLoopMinutes.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.upLoopMinutes.ValueChanged += new System.EventHandler(this.upValueChanged);
            this.upLoopMinutes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsKeyUp);
            this.upLoopMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            // 
            // upLoopEmails
            // 
            this.upLoopEmails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.upLoopEmails.Location = new System.Drawing.Point(139, 25);
            this.upLoopEmails.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.upLoopEmails.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.upLoopEmails.Name = "upLoopEmails";
            this.upLoopEmails.Size = new System.Drawing.Size(78, 20);
            this.upLoopEmails.TabIndex = 1;
            this.upLoopEmails.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.upLoopEmails.ValueChanged += new System.EventHandler(this.upValueChanged);
            this.upLoopEmails.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsKeyUp);
            this.upLoopEmails.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(432, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 26);
            this.label6.TabIndex = 4;
            this.label6.Text = "minutes to the same\r\nemail address";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(226, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "emails within a period of";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(11, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Do not send more than";
            // 
            // checkBoxLoopPrevention
            // 
            this.checkBoxLoopPrevention.AutoSize = true;
            this.checkBoxLoopPrevention.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxLoopPrevention.Location = new System.Drawing.Point(16, 91);
            this.checkBoxLoopPrevention.Name = "checkBoxLoopPrevention";
            this.checkBoxLoopPrevention.Size = new System.Drawing.Size(135, 17);
            this.checkBoxLoopPrevention.TabIndex = 1;
            this.checkBoxLoopPrevention.Text = "Enable loop prevention";
            this.checkBoxLoopPrevention.UseVisualStyleBackColor = true;
            this.checkBoxLoopPrevention.CheckedChanged += new System.EventHandler(this.checkBoxLoopPrevention_CheckedChanged);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.upRetryFailConnection);
            this.groupBox.Controls.Add(this.upIntervals);
            this.groupBox.Controls.Add(this.upOperatopnTimeOut);
            this.groupBox.Controls.Add(this.label2);
            this.groupBox.Controls.Add(this.lbsec);
            this.groupBox.Controls.Add(this.lbltimes);
            this.groupBox.Controls.Add(this.labelFailedConnection);
            this.groupBox.Controls.Add(this.labelTimeOut);
            this.groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox.Location = new System.Drawing.Point(16, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(556, 82);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Connection options";
            // 
            // upRetryFailConnection
            // 
            this.upRetryFailConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.upRetryFailConnection.Location = new System.Drawing.Point(139, 48);
            this.upRetryFailConnection.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.upRetryFailConnection.Name = "upRetryFailConnection";
            this.upRetryFailConnection.Size = new System.Drawing.Size(77, 20);
            this.upRetryFailConnection.TabIndex = 4;
            this.upRetryFailConnection.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.upRetryFailConnection.ValueChanged += new System.EventHandler(this.upRetryFailConnection_ValueChanged);
            this.upRetryFailConnection.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsKeyUpForRetryFailConnection);
            this.upRetryFailConnection.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            // 
            // upIntervals
            // 
            this.upIntervals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.upIntervals.Location = new System.Drawing.Point(303, 48);
            this.upIntervals.Maximum = new decimal(new int[] { 360000, 0, 0, 0 });
            this.upIntervals.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.upIntervals.Name = "upIntervals";
            this.upIntervals.Size = new System.Drawing.Size(77, 20);
            this.upIntervals.TabIndex = 6;
            this.upIntervals.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.upIntervals.ValueChanged += new System.EventHandler(this.upValueChanged);
            this.upIntervals.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsKeyUp);
            this.upIntervals.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            // 
            // upOperatopnTimeOut
            // 
            this.upOperatopnTimeOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.upOperatopnTimeOut.Location = new System.Drawing.Point(139, 22);
            this.upOperatopnTimeOut.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.upOperatopnTimeOut.Name = "upOperatopnTimeOut";
            this.upOperatopnTimeOut.Size = new System.Drawing.Size(77, 20);
            this.upOperatopnTimeOut.TabIndex = 1;
            this.upOperatopnTimeOut.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.upOperatopnTimeOut.ValueChanged += new System.EventHandler(this.upValueChanged);
            this.upOperatopnTimeOut.Leave += new System.EventHandler(this.upOperatopnTimeOut_Leave);
            this.upOperatopnTimeOut.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsKeyUp);
            this.upOperatopnTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(387, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "seconds between";
            // 
            // lbsec
            // 
            this.lbsec.AutoSize = true;
            this.lbsec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbsec.Location = new System.Drawing.Point(223, 26);
            this.lbsec.Name = "lbsec";
            this.lbsec.Size = new System.Drawing.Size(24, 13);
            this.lbsec.TabIndex = 2;
            this.lbsec.Text = "sec";
            // 
            // lbltimes
            // 
            this.lbltimes.AutoSize = true;
            this.lbltimes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbltimes.Location = new System.Drawing.Point(223, 52);
            this.lbltimes.Name = "lbltimes";
            this.lbltimes.Size = new System.Drawing.Size(53, 13);
            this.lbltimes.TabIndex = 5;
            this.lbltimes.Text = "times with";
            // 
            // labelFailedConnection
            // 
            this.labelFailedConnection.AutoSize = true;
            this.labelFailedConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFailedConnection.Location = new System.Drawing.Point(11, 52);
            this.labelFailedConnection.Name = "labelFailedConnection";
            this.labelFailedConnection.Size = new System.Drawing.Size(121, 13);
            this.labelFailedConnection.TabIndex = 3;
            this.labelFailedConnection.Text = "Retry failed connections";
            // 
            // labelTimeOut
            // 
            this.labelTimeOut.AutoSize = true;
            this.labelTimeOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTimeOut.Location = new System.Drawing.Point(11, 26);
            this.labelTimeOut.Name = "labelTimeOut";
            this.labelTimeOut.Size = new System.Drawing.Size(93, 13);
            this.labelTimeOut.TabIndex = 0;
            this.labelTimeOut.Text = "Operation timeout:";
            // 
            // cbShowWizard
            // 
            this.cbShowWizard.AutoSize = true;
            this.cbShowWizard.Location = new System.Drawing.Point(16, 399);
            this.cbShowWizard.Name = "cbShowWizard";
            this.cbShowWizard.Size = new System.Drawing.Size(192, 17);
            this.cbShowWizard.TabIndex = 4;
            this.cbShowWizard.Text = "Show \"setup mailbox\" messagebox";
            this.cbShowWizard.UseVisualStyleBackColor = true;
            this.cbShowWizard.CheckedChanged += new System.EventHandler(this.CheckApplyButtonState);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // groupBoxMailer
            // 
            this.groupBoxMailer.Controls.Add(this.linkLabel2);
            this.groupBoxMailer.Controls.Add(this.btnMailer);
            this.groupBoxMailer.Controls.Add(this.tbMailer);
            this.groupBoxMailer.Controls.Add(this.label1);
            this.groupBoxMailer.Controls.Add(this.label3);
            this.groupBoxMailer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxMailer.Location = new System.Drawing.Point(16, 291);
            this.groupBoxMailer.Name = "groupBoxMailer";
            this.groupBoxMailer.Size = new System.Drawing.Size(556, 102);
            this.groupBoxMailer.TabIndex = 5;
            this.groupBoxMailer.TabStop = false;
            this.groupBoxMailer.Text = "Rensalio Mailer location";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabel2.Location = new System.Drawing.Point(214, 76);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(113, 13);
            this.linkLabel2.TabIndex = 9;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Rensalio Mailer Website";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // btnMailer
            // 
            this.btnMailer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnMailer.Location = new System.Drawing.Point(506, 42);
            this.btnMailer.Name = "btnMailer";
            this.btnMailer.Size = new System.Drawing.Size(29, 22);
            this.btnMailer.TabIndex = 8;
            this.btnMailer.Text = "...";
            this.btnMailer.UseVisualStyleBackColor = true;
            this.btnMailer.Click += new System.EventHandler(this.btnMailer_Click);
            // 
            // tbMailer
            // 
            this.tbMailer.ContextMenu = this.emptyMenu;
            this.tbMailer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbMailer.Location = new System.Drawing.Point(11, 44);
            this.tbMailer.Name = "tbMailer";
            this.tbMailer.ReadOnly = true;
            this.tbMailer.Size = new System.Drawing.Size(489, 20);
            this.tbMailer.TabIndex = 7;
            this.tbMailer.TextChanged += new System.EventHandler(this.CheckApplyButtonState);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(11, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(258, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Path to Rensalio Mailer folder containing M5Mailer.exe:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(11, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(197, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "For information on Rensalio Mailer visit the";
            // 
            // cbShowTaskEditMessageBox
            // 
            this.cbShowTaskEditMessageBox.AutoSize = true;
            this.cbShowTaskEditMessageBox.Location = new System.Drawing.Point(16, 422);
            this.cbShowTaskEditMessageBox.Name = "cbShowTaskEditMessageBox";
            this.cbShowTaskEditMessageBox.Size = new System.Drawing.Size(168, 17);
            this.cbShowTaskEditMessageBox.TabIndex = 6;
            this.cbShowTaskEditMessageBox.Text = "Show \"edit task\" messagebox";
            this.cbShowTaskEditMessageBox.UseVisualStyleBackColor = true;
            this.cbShowTaskEditMessageBox.CheckedChanged += new System.EventHandler(this.CheckApplyButtonState);
            // 
            // SettingsWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.cbShowTaskEditMessageBox);
            this.Controls.Add(this.groupBoxMailer);
            this.Controls.Add(this.cbShowWizard);
            this.Controls.Add(this.groupBoxPHP);
            this.Controls.Add(this.groupBoxLoop);
            this.Controls.Add(this.checkBoxLoopPrevention);
            this.Controls.Add(this.groupBox);
            this.Name = "SettingsWizardPage";
            this.Size = new System.Drawing.Size(580, 446);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatchKeyPress);
            this.groupBoxPHP.ResumeLayout(false);
            this.groupBoxPHP.PerformLayout();
            this.groupBoxLoop.ResumeLayout(false);
            this.groupBoxLoop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLoopMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upLoopEmails)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upRetryFailConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upOperatopnTimeOut)).EndInit();
            this.groupBoxMailer.ResumeLayout(false);
            this.groupBoxMailer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
