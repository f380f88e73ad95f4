/*
 * Editor for an execute-script action: the script file (.js, .vbs or .php), the outbound mail
 * server the script's replies go through (with a call to the outbound wizard to add one), and how
 * the script's feedback is parsed (field count, delimiters, where a badly formatted answer is
 * forwarded). Every edit raises OnControlChange. Scripts are a limited feature: ValidateData
 * refuses them with the licence message in the unregistered program.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger.Actions;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex;
using SyvaRex.PopMonger.Actions;
using SyvaRex.Retanslator.Events;

namespace PopMongerFake.Controls
{
    public class ExecuteScriptControl : ParentActionControl
    {
        private object _sync = new object();

        private const string WIZARDCALLTOOUTBOUND = "Add new Outbound Mail Server...";

        private System.ComponentModel.IContainer components;
        private Label labelScript;
        private Label labelServer;
        private Label labelFields;
        private Label labelDelimeter1;
        private Label labelDelimeter2;
        public TextBox textBoxPath;
        public Button buttonPath;
        public ComboBox comboBoxMailServer;
        public CheckBox checkBoxBodyOnly;
        public CheckBox checkBoxParseFeedback;
        public NumericUpDown numericFields;
        public TextBox textBoxDelimeter1;
        public TextBox textBoxDelimeter2;
        public CheckBox checkBoxForwardBadFormat;
        public TextBox textBoxBadFormatAddress;
        private OpenFileDialog openFileDialog;

        public ExecuteScriptControl(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
            SetDefaultValues();
        }

        public override void SetDefaultValues()
        {
            textBoxPath.Clear();
            checkBoxBodyOnly.Checked = true;
            checkBoxParseFeedback.Checked = false;
            numericFields.Value = 0;
            textBoxDelimeter1.Clear();
            textBoxDelimeter2.Clear();
            checkBoxForwardBadFormat.Checked = false;
            textBoxBadFormatAddress.Clear();
            LoadServers();
            SetVisible();
        }

        private void LoadServers()
        {
            comboBoxMailServer.Items.Clear();
            var settings = (_serviceProvider as SyvaRexApplication).ApplicationSettings;
            if (settings != null)
            {
                for (int i = 0; i < settings.OutBoundPool.Count; i++)
                {
                    comboBoxMailServer.Items.Add(settings.OutBoundPool[i]);
                }
            }
            comboBoxMailServer.Items.Add(WIZARDCALLTOOUTBOUND);
        }

        private void SetVisible()
        {
            numericFields.Enabled = checkBoxParseFeedback.Checked;
            textBoxDelimeter1.Enabled = checkBoxParseFeedback.Checked;
            textBoxDelimeter2.Enabled = checkBoxParseFeedback.Checked;
            checkBoxForwardBadFormat.Enabled = checkBoxParseFeedback.Checked;
            textBoxBadFormatAddress.Enabled = checkBoxParseFeedback.Checked && checkBoxForwardBadFormat.Checked;
        }

        #region Controls event handlers
        private void buttonPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = openFileDialog.FileName;
            }
        }

        private void Control_Changed(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            OnControlChange();
        }

        private void comboBoxMailServer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxMailServer.SelectedItem != null
                && !(comboBoxMailServer.SelectedItem is OutBound)
                && comboBoxMailServer.SelectedItem.ToString() == WIZARDCALLTOOUTBOUND)
            {
                WizardCallToOutBound();
            }
            OnControlChange();
        }
        #endregion

        #region Validation
        public bool ValidateData()
        {
            ILicenceService lsi = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
            if (!LicenceActionChecker.IsScriptingAvailable(lsi))
            {
                MessageBox.Show("Action type 'Execute Script' is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4",
                    "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            string path = textBoxPath.Text.Trim();
            if (String.IsNullOrEmpty(path))
            {
                OnErrorOcur(buttonPath, "Enter path to script file");
                textBoxPath.Focus();
                return false;
            }
            if (!File.Exists(path))
            {
                OnErrorOcur(buttonPath, "Enter correct path to file");
                textBoxPath.Focus();
                return false;
            }
            string extension = Path.GetExtension(path).ToLower();
            if (extension != ".js" && extension != ".vbs" && extension != ".php")
            {
                OnErrorOcur(buttonPath, "File has invalid extention");
                textBoxPath.Focus();
                return false;
            }
            if (!(comboBoxMailServer.SelectedItem is OutBound))
            {
                OnErrorOcur(comboBoxMailServer, "Choose mail server.");
                comboBoxMailServer.Focus();
                return false;
            }
            if (checkBoxParseFeedback.Checked && checkBoxForwardBadFormat.Checked &&
                !SyvaRex.PopMonger.ValidatorsHelper.ValidateMail(textBoxBadFormatAddress.Text.Trim()))
            {
                OnErrorOcur(textBoxBadFormatAddress, LocaleManager.GetLocalizedString("EnterValidEmail"));
                textBoxBadFormatAddress.Focus();
                return false;
            }
            return true;
        }
        #endregion

        #region solve actions
        public void SetAction(ExecuteScriptAction action, string name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;
            action.ScriptFile = textBoxPath.Text.Trim();
            action.OutBoundId = (comboBoxMailServer.SelectedItem as OutBound).Id;
            action.SearchInBodyTextOnly = checkBoxBodyOnly.Checked;
            action.ParseFeedback = checkBoxParseFeedback.Checked;
            action.ExpectingFields = Convert.ToInt32(numericFields.Value);
            action.Delimeter_1 = textBoxDelimeter1.Text;
            action.Delimeter_2 = textBoxDelimeter2.Text;
            action.ForwardBadFormat = checkBoxForwardBadFormat.Checked;
            action.BadFormatAddress = textBoxBadFormatAddress.Text.Trim();
        }

        public void UpdateContent(ExecuteScriptAction action)
        {
            textBoxPath.Text = action.ScriptFile;
            SetServers(action.OutBoundId);
            checkBoxBodyOnly.Checked = action.SearchInBodyTextOnly;
            checkBoxParseFeedback.Checked = action.ParseFeedback;
            numericFields.Value = Math.Max(numericFields.Minimum, Math.Min(numericFields.Maximum, action.ExpectingFields));
            textBoxDelimeter1.Text = action.Delimeter_1;
            textBoxDelimeter2.Text = action.Delimeter_2;
            checkBoxForwardBadFormat.Checked = action.ForwardBadFormat;
            textBoxBadFormatAddress.Text = action.BadFormatAddress;
            SetVisible();
        }
        #endregion

        #region Wizard call solving
        private void WizardCallToOutBound()
        {
            OnErrorSkip();
            _waitCall = true;
            comboBoxMailServer.SelectedIndex = -1;
            var stateService = _serviceProvider.GetService(typeof(SyvaRex.State.IUIStateService)) as SyvaRex.State.IUIStateService;
            stateService.SaveState();
            (_serviceProvider as SyvaRexApplication).StateChanger.Change(SyvaRex.State.States.Settings);

            stateService.CurrentState.DoEdit(new SyvaRex.Settings.HelpersTypes.FromInboundCreateOuboundStub());
        }

        private void SetServers(Guid guid)
        {
            for (int i = 0; i < comboBoxMailServer.Items.Count; i++)
            {
                if (comboBoxMailServer.Items[i] is OutBound && ((OutBound)comboBoxMailServer.Items[i]).Id == guid)
                {
                    comboBoxMailServer.SelectedIndex = i;
                    return;
                }
            }
        }

        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    _waitCall = false;
                    OnErrorSkip();
                    LoadServers();
                    SetServers(e.OutBound.Id);
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelScript = new Label();
            this.labelServer = new Label();
            this.labelFields = new Label();
            this.labelDelimeter1 = new Label();
            this.labelDelimeter2 = new Label();
            this.textBoxPath = new TextBox();
            this.buttonPath = new Button();
            this.comboBoxMailServer = new ComboBox();
            this.checkBoxBodyOnly = new CheckBox();
            this.checkBoxParseFeedback = new CheckBox();
            this.numericFields = new NumericUpDown();
            this.textBoxDelimeter1 = new TextBox();
            this.textBoxDelimeter2 = new TextBox();
            this.checkBoxForwardBadFormat = new CheckBox();
            this.textBoxBadFormatAddress = new TextBox();
            this.openFileDialog = new OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericFields)).BeginInit();
            this.SuspendLayout();
            // 
            // labelScript
            // 
            this.labelScript.AutoSize = true;
            this.labelScript.Location = new Point(5, 10);
            this.labelScript.Name = "labelScript";
            this.labelScript.Size = new Size(55, 13);
            this.labelScript.TabIndex = 0;
            this.labelScript.Text = "Script file:";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new Point(110, 7);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(260, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new Point(376, 6);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new Size(29, 22);
            this.buttonPath.TabIndex = 2;
            this.buttonPath.Text = "...";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new EventHandler(this.buttonPath_Click);
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(5, 36);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new Size(61, 13);
            this.labelServer.TabIndex = 3;
            this.labelServer.Text = "Mail server:";
            // 
            // comboBoxMailServer
            // 
            this.comboBoxMailServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailServer.FormattingEnabled = true;
            this.comboBoxMailServer.Location = new Point(110, 33);
            this.comboBoxMailServer.Name = "comboBoxMailServer";
            this.comboBoxMailServer.Size = new Size(260, 21);
            this.comboBoxMailServer.TabIndex = 4;
            this.comboBoxMailServer.SelectionChangeCommitted += new EventHandler(this.comboBoxMailServer_SelectionChangeCommitted);
            // 
            // checkBoxBodyOnly
            // 
            this.checkBoxBodyOnly.AutoSize = true;
            this.checkBoxBodyOnly.Location = new Point(8, 62);
            this.checkBoxBodyOnly.Name = "checkBoxBodyOnly";
            this.checkBoxBodyOnly.Size = new Size(170, 17);
            this.checkBoxBodyOnly.TabIndex = 5;
            this.checkBoxBodyOnly.Text = "Pass the message text only";
            this.checkBoxBodyOnly.UseVisualStyleBackColor = true;
            this.checkBoxBodyOnly.CheckedChanged += new EventHandler(this.Control_Changed);
            // 
            // checkBoxParseFeedback
            // 
            this.checkBoxParseFeedback.AutoSize = true;
            this.checkBoxParseFeedback.Location = new Point(8, 85);
            this.checkBoxParseFeedback.Name = "checkBoxParseFeedback";
            this.checkBoxParseFeedback.Size = new Size(170, 17);
            this.checkBoxParseFeedback.TabIndex = 6;
            this.checkBoxParseFeedback.Text = "Parse the script's feedback";
            this.checkBoxParseFeedback.UseVisualStyleBackColor = true;
            this.checkBoxParseFeedback.CheckedChanged += new EventHandler(this.CheckBox_CheckedChanged);
            // 
            // labelFields
            // 
            this.labelFields.AutoSize = true;
            this.labelFields.Location = new Point(24, 111);
            this.labelFields.Name = "labelFields";
            this.labelFields.Size = new Size(84, 13);
            this.labelFields.TabIndex = 7;
            this.labelFields.Text = "Expected fields:";
            // 
            // numericFields
            // 
            this.numericFields.Location = new Point(110, 109);
            this.numericFields.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericFields.Name = "numericFields";
            this.numericFields.Size = new Size(60, 20);
            this.numericFields.TabIndex = 8;
            this.numericFields.ValueChanged += new EventHandler(this.Control_Changed);
            // 
            // labelDelimeter1
            // 
            this.labelDelimeter1.AutoSize = true;
            this.labelDelimeter1.Location = new Point(24, 137);
            this.labelDelimeter1.Name = "labelDelimeter1";
            this.labelDelimeter1.Size = new Size(81, 13);
            this.labelDelimeter1.TabIndex = 9;
            this.labelDelimeter1.Text = "Field delimiter:";
            // 
            // textBoxDelimeter1
            // 
            this.textBoxDelimeter1.Location = new Point(110, 134);
            this.textBoxDelimeter1.MaxLength = 10;
            this.textBoxDelimeter1.Name = "textBoxDelimeter1";
            this.textBoxDelimeter1.Size = new Size(60, 20);
            this.textBoxDelimeter1.TabIndex = 10;
            this.textBoxDelimeter1.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // labelDelimeter2
            // 
            this.labelDelimeter2.AutoSize = true;
            this.labelDelimeter2.Location = new Point(180, 137);
            this.labelDelimeter2.Name = "labelDelimeter2";
            this.labelDelimeter2.Size = new Size(87, 13);
            this.labelDelimeter2.TabIndex = 11;
            this.labelDelimeter2.Text = "Record delimiter:";
            // 
            // textBoxDelimeter2
            // 
            this.textBoxDelimeter2.Location = new Point(270, 134);
            this.textBoxDelimeter2.MaxLength = 10;
            this.textBoxDelimeter2.Name = "textBoxDelimeter2";
            this.textBoxDelimeter2.Size = new Size(60, 20);
            this.textBoxDelimeter2.TabIndex = 12;
            this.textBoxDelimeter2.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // checkBoxForwardBadFormat
            // 
            this.checkBoxForwardBadFormat.AutoSize = true;
            this.checkBoxForwardBadFormat.Location = new Point(24, 162);
            this.checkBoxForwardBadFormat.Name = "checkBoxForwardBadFormat";
            this.checkBoxForwardBadFormat.Size = new Size(180, 17);
            this.checkBoxForwardBadFormat.TabIndex = 13;
            this.checkBoxForwardBadFormat.Text = "Forward badly formatted answers to:";
            this.checkBoxForwardBadFormat.UseVisualStyleBackColor = true;
            this.checkBoxForwardBadFormat.CheckedChanged += new EventHandler(this.CheckBox_CheckedChanged);
            // 
            // textBoxBadFormatAddress
            // 
            this.textBoxBadFormatAddress.Location = new Point(110, 185);
            this.textBoxBadFormatAddress.MaxLength = 200;
            this.textBoxBadFormatAddress.Name = "textBoxBadFormatAddress";
            this.textBoxBadFormatAddress.Size = new Size(260, 20);
            this.textBoxBadFormatAddress.TabIndex = 14;
            this.textBoxBadFormatAddress.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Scripts (*.js;*.vbs;*.php)|*.js;*.vbs;*.php|All files (*.*)|*.*";
            // 
            // ExecuteScriptControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelScript);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonPath);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.comboBoxMailServer);
            this.Controls.Add(this.checkBoxBodyOnly);
            this.Controls.Add(this.checkBoxParseFeedback);
            this.Controls.Add(this.labelFields);
            this.Controls.Add(this.numericFields);
            this.Controls.Add(this.labelDelimeter1);
            this.Controls.Add(this.textBoxDelimeter1);
            this.Controls.Add(this.labelDelimeter2);
            this.Controls.Add(this.textBoxDelimeter2);
            this.Controls.Add(this.checkBoxForwardBadFormat);
            this.Controls.Add(this.textBoxBadFormatAddress);
            this.Name = "ExecuteScriptControl";
            this.Size = new Size(409, 212);
            ((System.ComponentModel.ISupportInitialize)(this.numericFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
