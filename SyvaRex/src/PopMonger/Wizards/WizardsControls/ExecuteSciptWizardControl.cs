/*
 * Wizard part of the execute-script action: the script file and the outbound mail server the
 * script's replies go through. Choosing "Add new Outbound Mail Server..." calls the outbound
 * wizard; when it returns, the new server is selected and WizardCallReceiveServerEvent (or
 * WizardCallReactivateEvent when the user came back without one) tells the reply part of the same
 * page to reload its servers. ValidateData must pass before GetAction builds the action.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.PopMonger.Wizards.WizardsControls;
using SyvaRex.Retanslator.Events;

namespace SyvaRex.PopMonger.Wizards
{
    public class ExecuteSciptWizardControl : BaseWizardControl
    {
        private const string WIZARDCALLTOOUTBOUND = "Add new Outbound Mail Server...";

        private object _sync = new object();
        private IServiceProvider _serviceProvider;
        private bool _waitCall;

        private Label labelScript;
        private Label labelServer;
        private TextBox textBoxPath;
        private Button buttonPath;
        private ComboBox comboBoxMailServer;
        private OpenFileDialog openFileDialog;

        public EventHandler WizardCallReceiveServerEvent;
        public EventHandler WizardCallReactivateEvent;

        public ExecuteSciptWizardControl()
        {
            InitializeComponent();
        }

        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
            set { _serviceProvider = value; }
        }

        public void SetDefaultValues()
        {
            textBoxPath.Clear();
            errorProvider.Clear();
            LoadServers();
        }

        private void LoadServers()
        {
            comboBoxMailServer.Items.Clear();
            SyvaRexApplication application = _serviceProvider as SyvaRexApplication;
            if (application != null && application.ApplicationSettings != null)
            {
                for (int i = 0; i < application.ApplicationSettings.OutBoundPool.Count; i++)
                {
                    comboBoxMailServer.Items.Add(application.ApplicationSettings.OutBoundPool[i]);
                }
            }
            comboBoxMailServer.Items.Add(WIZARDCALLTOOUTBOUND);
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

        public bool ValidateData()
        {
            string path = textBoxPath.Text.Trim();
            if (String.IsNullOrEmpty(path))
            {
                ShowError(buttonPath, "Enter path to script file");
                textBoxPath.Focus();
                return false;
            }
            if (!File.Exists(path))
            {
                ShowError(buttonPath, "Enter correct path to file");
                textBoxPath.Focus();
                return false;
            }
            string extension = Path.GetExtension(path).ToLower();
            if (extension != ".js" && extension != ".vbs" && extension != ".php")
            {
                ShowError(buttonPath, "File has invalid extention");
                textBoxPath.Focus();
                return false;
            }
            if (!(comboBoxMailServer.SelectedItem is OutBound))
            {
                ShowError(comboBoxMailServer, "Choose mail server");
                comboBoxMailServer.Focus();
                return false;
            }
            return true;
        }

        public ExecuteScriptAction GetAction()
        {
            ExecuteScriptAction action = new ExecuteScriptAction();
            action.Name = "Execute script";
            action.ScriptFile = textBoxPath.Text.Trim();
            action.OutBoundId = (comboBoxMailServer.SelectedItem as OutBound).Id;
            return action;
        }

        public void UpdateContent(ExecuteScriptAction action)
        {
            textBoxPath.Text = action.ScriptFile;
            SetServers(action.OutBoundId);
        }

        #region Wizard call solving
        private void WizardCallToOutBound()
        {
            ClearError();
            _waitCall = true;
            comboBoxMailServer.SelectedIndex = -1;
            SyvaRex.State.IUIStateService stateService = _serviceProvider.GetService(typeof(SyvaRex.State.IUIStateService)) as SyvaRex.State.IUIStateService;
            stateService.SaveState();
            (_serviceProvider as SyvaRexApplication).StateChanger.Change(SyvaRex.State.States.Settings);
            stateService.CurrentState.DoEdit(new SyvaRex.Settings.HelpersTypes.FromInboundCreateOuboundStub());
        }

        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    _waitCall = false;
                    ClearError();
                    LoadServers();
                    SetServers(e.OutBound.Id);
                    Raise(WizardCallReceiveServerEvent);
                }
            }
        }

        public void OnReactivate(object sender, EventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    _waitCall = false;
                    ClearError();
                    LoadServers();
                    Raise(WizardCallReactivateEvent);
                }
            }
        }

        /// <summary>
        /// Reloads the servers (another part of the page added one), keeping the selection
        /// </summary>
        public void OnUpdateServer(object sender, EventArgs e)
        {
            if (comboBoxMailServer.SelectedItem is OutBound)
            {
                Guid selected = ((OutBound)comboBoxMailServer.SelectedItem).Id;
                LoadServers();
                SetServers(selected);
            }
            else
            {
                LoadServers();
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Controls event handlers
        private void buttonPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = openFileDialog.FileName;
            }
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelScript = new Label();
            this.labelServer = new Label();
            this.textBoxPath = new TextBox();
            this.buttonPath = new Button();
            this.comboBoxMailServer = new ComboBox();
            this.openFileDialog = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // labelScript
            // 
            this.labelScript.AutoSize = true;
            this.labelScript.Location = new Point(0, 6);
            this.labelScript.Name = "labelScript";
            this.labelScript.Size = new Size(55, 13);
            this.labelScript.TabIndex = 0;
            this.labelScript.Text = "Script file:";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new Point(95, 3);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(325, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.TextChanged += new EventHandler(this.textBoxPath_TextChanged);
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new Point(426, 3);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new Size(29, 20);
            this.buttonPath.TabIndex = 2;
            this.buttonPath.Text = "...";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new EventHandler(this.buttonPath_Click);
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(0, 32);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new Size(61, 13);
            this.labelServer.TabIndex = 3;
            this.labelServer.Text = "Mail server:";
            // 
            // comboBoxMailServer
            // 
            this.comboBoxMailServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailServer.FormattingEnabled = true;
            this.comboBoxMailServer.Location = new Point(95, 29);
            this.comboBoxMailServer.Name = "comboBoxMailServer";
            this.comboBoxMailServer.Size = new Size(325, 21);
            this.comboBoxMailServer.TabIndex = 4;
            this.comboBoxMailServer.SelectionChangeCommitted += new EventHandler(this.comboBoxMailServer_SelectionChangeCommitted);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Scripts (*.js;*.vbs;*.php)|*.js;*.vbs;*.php|All files (*.*)|*.*";
            // 
            // ExecuteSciptWizardControl
            // 
            this.Controls.Add(this.labelScript);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonPath);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.comboBoxMailServer);
            this.Name = "ExecuteSciptWizardControl";
            this.Size = new Size(495, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
