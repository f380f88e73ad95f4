/*
 * Lets the user edit a redirect action: a text box takes one or more target addresses, and a combo
 * box picks the outbound mail server. The combo box is filled from the application's outbound
 * pool, and its last entry is a text item that starts the outbound-server wizard instead. Picking
 * that entry sets the wait flag, saves the UI state and switches to the settings screen. The
 * wizard-created or reactivate callbacks then clear the flag, reload the list and, for a new
 * server, select it. ValidateData gates SetAction, which copies the addresses and server id into a
 * RedirectAction; UpdateContent does the reverse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rensalio.PopMonger.Actions;
using SyvaRex;
using SyvaRex.PopMonger.Actions;
using SyvaRex.Retanslator.Events;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;


namespace PopMongerFake.Controls
{
    /// <summary>
    /// The designer's Pop3/IMAP/MAPI items never stay visible, because the constructor's
    /// SetDefaultValues call clears the combo box and refills it with OutBound objects.
    /// </summary>
    public class RedirectControl : ParentActionControl
    {
        /// <summary>
        /// Serializes the two wizard callbacks so the wait flag is checked and cleared by one of
        /// them at a time.
        /// </summary>
        private object _sync = new object();

        /// <summary>
        /// Sentinel item text; it is always added last, after the real servers.
        /// </summary>
        private const string WIZARDCALLTOOUTBOUND = "Add new Outbound Mail Server...";

        private IContainer components;
        public TextBox textBoxRedirect;
        public ComboBox comboBoxMailServer;
        private Label label1;
        private Label label2;

        public RedirectControl(IServiceProvider serviceProvider)
                         : base(serviceProvider)
        {
            InitializeComponent();
            SetDefaultValues();
        }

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
            this.textBoxRedirect = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.comboBoxMailServer = new ComboBox();
            this.SuspendLayout();
            // 
            // textBoxRedirect
            // 
            this.textBoxRedirect.Location = new Point(77, 7);
            this.textBoxRedirect.MaxLength = 200;
            this.textBoxRedirect.Name = "textBoxRedirect";
            this.textBoxRedirect.Size = new Size(260, 20);
            this.textBoxRedirect.TabIndex = 2;
            this.textBoxRedirect.TextChanged += new EventHandler(this.textBoxRedirect_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Redirect To:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new Point(5, 36);
            this.label2.Name = "label2";
            this.label2.Size = new Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Mail server:";
            // 
            // comboBoxMailServer
            // 
            this.comboBoxMailServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailServer.FormattingEnabled = true;
            this.comboBoxMailServer.Items.AddRange(new object[] {
            "Pop3",
            "IMAP",
            "MAPI"});
            this.comboBoxMailServer.Location = new Point(77, 33);
            this.comboBoxMailServer.Name = "comboBoxMailServer";
            this.comboBoxMailServer.Size = new Size(260, 21);
            this.comboBoxMailServer.TabIndex = 4;
            this.comboBoxMailServer.SelectionChangeCommitted += new EventHandler(this.comboBoxMailServer_SelectionChangeCommitted);
            // 
            // RedirectControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxMailServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxRedirect);
            this.Name = "RedirectControl";
            this.Size = new Size(409, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Clearing the text raises TextChanged, so resetting also reports a control change.
        /// </summary>
        public override void SetDefaultValues()
        {
            textBoxRedirect.Clear();
            LoadServers();
        }

        #region Items
        /// <summary>
        /// If the application has no settings, the list holds only the wizard entry, so
        /// ValidateData cannot pass until a server exists.
        /// </summary>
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
        #endregion

        #region Controls event handlers
        private void textBoxRedirect_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }
        /// <summary>
        /// The wizard is started only when the selected item is the sentinel string itself; an
        /// OutBound whose ToString happens to match is excluded by the type check.
        /// </summary>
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

        #region valedate
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: licence, non-empty text, each
        /// address, then a real server selection. The wizard entry or no selection both fail the
        /// last check.
        /// </summary>
        public bool ValidateData()
        {
            var lsi = _serviceProvider.GetService(typeof(Rensalio.Common.LicenceManager.ILicenceService)) as Rensalio.Common.LicenceManager.ILicenceService;
            if (!Rensalio.Common.LicenceManager.LicenceActionChecker.IsRedirectAvailable(lsi))
            {
                MessageBox.Show("Action type 'Redirect to' is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4",
                    "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (string.IsNullOrEmpty(textBoxRedirect.Text.Trim()))
            {
                OnErrorOcur(textBoxRedirect, LocaleManager.GetLocalizedString("EnterEmail"));
                textBoxRedirect.Focus();
                return false;
            }
            string[] adresses = SplitAddresses();
            for (int i = 0; i < adresses.Length; i++)
            {
                if (!SyvaRex.PopMonger.ValidatorsHelper.ValidateMail(adresses[i]))
                {
                    OnErrorOcur(textBoxRedirect, LocaleManager.GetLocalizedString("EnterValidEmail"));
                    textBoxRedirect.Focus();
                    return false;
                }
            }
            if (!(comboBoxMailServer.SelectedItem is OutBound))
            {
                OnErrorOcur(comboBoxMailServer, "Choose mail server.");
                comboBoxMailServer.Focus();
                return false;
            }
            return true;
        }
        #endregion

        #region Solving Adresses
        /// <summary>
        /// Semicolons and commas are both separators. Each part is trimmed, and empty parts are
        /// kept in the result.
        /// </summary>
        public string[] SplitAddresses()
        {
            string adressline = textBoxRedirect.Text.Trim();
            adressline = adressline.Replace(';', ',');
            string[] adresses = adressline.Split(',');
            for (int i = 0; i < adresses.Length; i++)
            {
                adresses[i] = adresses[i].Trim();
            }
            return adresses;
        }
        public string CompileAddresses(RedirectAction action)
        {
            string stradress = "";
            for (int i = 0; i < action.Redirect.Count; i++)
            {
                if (i != action.Redirect.Count - 1)
                {
                    stradress += action.Redirect[i] + ",";
                }
                else
                {
                    stradress += action.Redirect[i];
                }
            }
            return stradress;
        }
        #endregion

        #region solve actions
        /// <summary>
        /// Call only after ValidateData returned true. Otherwise the selected item is not an
        /// OutBound, the cast yields null, and reading Id throws.
        /// </summary>
        public void SetAction(RedirectAction action, string name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;
            action.Redirect.Clear();
            action.Redirect.AddRange(SplitAddresses());
            action.OutBoundId = (comboBoxMailServer.SelectedItem as OutBound).Id;
        }
        /// <summary>
        /// If no listed server has the action's id, the current selection stays as it is. Setting
        /// the text raises TextChanged and thus OnControlChange.
        /// </summary>
        public void UpdateContent(RedirectAction action)
        {
            for (int i = 0; i < comboBoxMailServer.Items.Count; i++)
            {
                if (comboBoxMailServer.Items[i] is OutBound && ((OutBound)comboBoxMailServer.Items[i]).Id == action.OutBoundId)
                {
                    comboBoxMailServer.SelectedIndex = i;
                    break;
                }
            }
            textBoxRedirect.Text = CompileAddresses(action);
        }

        #endregion

        #region Wizard call solving
        /// <summary>
        /// The selection is cleared so the sentinel does not stay selected while the settings
        /// screen is open.
        /// </summary>
        private void WizardCallToOutBound()
        {
            OnErrorSkip();
            _waitCall = true;
            comboBoxMailServer.SelectedIndex = -1;
            var stateService = _serviceProvider.GetService(typeof(SyvaRex.State.IUIStateService)) as SyvaRex.State.IUIStateService;
            stateService.SaveState();
            (_serviceProvider as SyvaRexApplication).StateChanger.Change(SyvaRex.State.States.Settings);

            // Opens the settings editor for creating an outbound server; completion comes back
            // through OnWizardCallCreateOutboundServerEventCatch.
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
        /// <summary>
        /// The servers must be reloaded before SetServers, or the new server would not yet be in
        /// the list to select.
        /// </summary>
        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    AfterCallRecieve();
                    SetServers(e.OutBound.Id);
                }
            }
        }

        /// <summary>
        /// Covers returning without a new server: the list is reloaded but nothing is selected.
        /// </summary>
        public void OnReactivate(object sender, EventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    AfterCallRecieve();
                }
            }
        }

        private void AfterCallRecieve()
        {
            _waitCall = false;
            OnErrorSkip();
            LoadServers();
        }
        #endregion
    }
}
