/*
 * Provides the editor panel for a reply-with-text action: the user enters a subject, a sender
 * address and an outbound server, and picks either a text file or a stored mail body as the reply
 * source. SetAction copies these fields into a ReplyWithTextAction, and UpdateContent fills the
 * fields back from one. Each server and mail list ends with a text entry that, when chosen, saves
 * UI state, switches the application to another state to create the item there, and sets
 * _waitCall. One of three catch handlers, run under _sync, then clears that flag, raises the
 * matching event, reloads the lists and selects the new item. Every input change calls
 * OnControlChange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.MailBodys.HelperClass;
using Rensalio.ProjectSettings;
using SyvaRex;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.Actions;
using SyvaRex.Retanslator.Events;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;

namespace PopMongerFake.Controls
{
    public class ReplyWithTextControl : ParentActionControl
    {
        /// <summary>
        /// Text entry added last to the server list; choosing it starts creation of a server
        /// instead of selecting one.
        /// </summary>
        private const string WIZARDCALLTOOUTBOUND = "Add new Outbound Mail Server...";
        /// <summary>
        /// Text entry added last to the mail list; choosing it starts creation of a mail body.
        /// </summary>
        private const string WIZARDCALLTOMAIL = "Add new Outbound Mailing...";

        private IContainer components;
        private Label label1;
        public Button buttonPath;
        private Label label3;
        private Label label4;
        private OpenFileDialog openFileDialog;
        public TextBox textBoxPath;
        public TextBox textBoxSubject;
        public TextBox textBoxFrom;
        public ComboBox comboBoxMailServer;
        private Label label5;
        public RadioButton rbMail;
        public RadioButton rbFile;
        public ComboBox cbOutboundsMail;

        public EventHandler WizardCallReceiveServerEvent;
        public EventHandler WizardCallReceiveMailEvent;
        public EventHandler WizardCallReactivateEvent;

        /// <summary>
        /// Lock shared by the three catch handlers, so _waitCall is tested and cleared by only one
        /// of them at a time.
        /// </summary>
        private Object _sync = new Object();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxPath = new TextBox();
            this.buttonPath = new Button();
            this.textBoxSubject = new TextBox();
            this.textBoxFrom = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.openFileDialog = new OpenFileDialog();
            this.comboBoxMailServer = new ComboBox();
            this.label5 = new Label();
            this.rbMail = new RadioButton();
            this.rbFile = new RadioButton();
            this.cbOutboundsMail = new ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(39, 213);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 0;
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new Point(110, 86);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(294, 20);
            this.textBoxPath.TabIndex = 8;
            this.textBoxPath.TextChanged += new EventHandler(this.textBoxPath_TextChanged);
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new Point(410, 86);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new Size(25, 20);
            this.buttonPath.TabIndex = 9;
            this.buttonPath.Text = "...";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new EventHandler(this.buttonPath_Click);
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Location = new Point(110, 7);
            this.textBoxSubject.MaxLength = 5000;
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new Size(294, 20);
            this.textBoxSubject.TabIndex = 1;
            this.textBoxSubject.TextChanged += new EventHandler(this.textBoxSubject_TextChanged);
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Location = new Point(110, 33);
            this.textBoxFrom.MaxLength = 200;
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(294, 20);
            this.textBoxFrom.TabIndex = 3;
            this.textBoxFrom.TextChanged += new EventHandler(this.textBoxFrom_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new Point(5, 10);
            this.label3.Name = "label3";
            this.label3.Size = new Size(46, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Subject:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new Point(5, 36);
            this.label4.Name = "label4";
            this.label4.Size = new Size(33, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "From:";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // comboBoxMailServer
            // 
            this.comboBoxMailServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailServer.FormattingEnabled = true;
            this.comboBoxMailServer.Items.AddRange(new object[] {
            "Pop3",
            "IMAP",
            "MAPI"});
            this.comboBoxMailServer.Location = new Point(110, 59);
            this.comboBoxMailServer.Name = "comboBoxMailServer";
            this.comboBoxMailServer.Size = new Size(294, 21);
            this.comboBoxMailServer.TabIndex = 5;
            this.comboBoxMailServer.SelectionChangeCommitted += new EventHandler(this.comboBoxMailServer_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new Point(5, 62);
            this.label5.Name = "label5";
            this.label5.Size = new Size(61, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Mail server:";
            // 
            // rbMail
            // 
            this.rbMail.AutoSize = true;
            this.rbMail.Location = new Point(8, 114);
            this.rbMail.Name = "rbMail";
            this.rbMail.Size = new Size(94, 17);
            this.rbMail.TabIndex = 7;
            this.rbMail.Text = "Outbound Mail";
            this.rbMail.UseVisualStyleBackColor = true;
            this.rbMail.CheckedChanged += new EventHandler(this.rbMail_CheckedChanged);
            // 
            // rbFile
            // 
            this.rbFile.AutoSize = true;
            this.rbFile.Checked = true;
            this.rbFile.Location = new Point(8, 89);
            this.rbFile.Name = "rbFile";
            this.rbFile.Size = new Size(41, 17);
            this.rbFile.TabIndex = 6;
            this.rbFile.TabStop = true;
            this.rbFile.Text = "File";
            this.rbFile.UseVisualStyleBackColor = true;
            this.rbFile.CheckedChanged += new EventHandler(this.rbFile_CheckedChanged);
            // 
            // cbOutboundsMail
            // 
            this.cbOutboundsMail.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOutboundsMail.FormattingEnabled = true;
            this.cbOutboundsMail.Location = new Point(110, 112);
            this.cbOutboundsMail.Name = "cbOutboundsMail";
            this.cbOutboundsMail.Size = new Size(294, 21);
            this.cbOutboundsMail.TabIndex = 10;
            this.cbOutboundsMail.SelectionChangeCommitted += new EventHandler(this.cbOutboundsMail_SelectionChangeCommitted);
            // 
            // ReplyWithTextControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbFile);
            this.Controls.Add(this.rbMail);
            this.Controls.Add(this.cbOutboundsMail);
            this.Controls.Add(this.comboBoxMailServer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.buttonPath);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.label1);
            this.Name = "ReplyWithTextControl";
            this.Size = new Size(457, 146);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ReplyWithTextControl(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
            // SetDefaultValues works on the controls that InitializeComponent creates, so it must
            // run second.
            SetDefaultValues();
        }

        private void buttonPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The trimmed file name must exist before it is accepted; otherwise the path box keeps
            // its previous text.
            if (!File.Exists(openFileDialog.FileName.Trim()))
            {
                MessageBox.Show("Enter correct path to file.", "Warning", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            textBoxPath.Text = openFileDialog.FileName.Trim();
        }
       
        public override void SetDefaultValues()
        {
            textBoxSubject.Clear();
            textBoxPath.Clear();
            textBoxFrom.Clear();
            rbFile.Checked = true;
            // Both lists are rebuilt with their previous selection kept where possible; on first
            // construction nothing was selected.
            LoadMails();
            LoadServers();
            SetVisible();
        }

        private void LoadServers()
        {
            // Items.Clear drops the selection, so the old item is saved and set again afterwards;
            // it is reselected only if the rebuilt list contains it.
            object selected = comboBoxMailServer.SelectedItem;
            comboBoxMailServer.Items.Clear();
            // Precondition: the service provider must be the SyvaRexApplication itself.
            var app = _serviceProvider as SyvaRexApplication;
            ApplicationSettings applicationSettings = app.ApplicationSettings;
            if (applicationSettings != null)
            {
                // With no settings the list holds only the server-creation entry.
                for (int i = 0; i < applicationSettings.OutBoundPool.Count; i++)
                {
                    comboBoxMailServer.Items.Add(applicationSettings.OutBoundPool[i]);
                }
            }

            comboBoxMailServer.Items.Add(WIZARDCALLTOOUTBOUND);
            comboBoxMailServer.SelectedItem = selected;
        }

        private void LoadMails()
        {
            object selected = cbOutboundsMail.SelectedItem;
            cbOutboundsMail.Items.Clear();
            var uiApp = _serviceProvider as SyvaRexApplication;
            ReadOnlyCollection<MailBody> mails = uiApp.PopMongerUIManager.PopMonger.MailBodiesService.MailBodies;
            for (int i = 0; i < mails.Count; i++)
            {
                cbOutboundsMail.Items.Add(mails[i]);
            }

            cbOutboundsMail.Items.Add(WIZARDCALLTOMAIL);
            cbOutboundsMail.SelectedItem = selected;
        }

        private void rbMail_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            OnControlChange();
        }

        private void rbFile_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            OnControlChange();
        }

        /// <summary>
        /// set visible controls
        /// </summary>
        public void SetVisible()
        {
            // Only the active source is editable: the path box and its button in file mode, the
            // mail list otherwise.
            textBoxPath.Enabled = rbFile.Checked;
            buttonPath.Enabled = rbFile.Checked;
            cbOutboundsMail.Enabled = !rbFile.Checked;
        }

        private void textBoxSubject_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void textBoxFrom_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void comboBoxMailServer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The OutBound type test keeps a real server whose ToString text happens to match the
            // entry from starting the wizard.
            if (comboBoxMailServer.SelectedItem != null && !(comboBoxMailServer.SelectedItem is OutBound) &&
                comboBoxMailServer.SelectedItem.ToString() == WIZARDCALLTOOUTBOUND)
            {
                WizardCallToOutBound();
            }
            OnControlChange();
        }

        private void cbOutboundsMail_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cbOutboundsMail.SelectedItem != null && !(cbOutboundsMail.SelectedItem is MailBody) &&
                cbOutboundsMail.SelectedItem.ToString() == WIZARDCALLTOMAIL)
            {
                WizardCallToMail();
            }
            OnControlChange();
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        public bool ValidateData()
        {
            // The licence check runs first, so an unlicensed user sees only this message and no
            // field errors.
            if(!LicenceActionChecker.IsRedirectAvailable(_serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService))
            {
                MessageBox.Show("Action type 'ReplyWithText' is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Limited version",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (String.IsNullOrEmpty(textBoxSubject.Text.Trim()))
            {
                OnErrorOcur(textBoxSubject, "Enter subject");
                textBoxSubject.Focus();
                return false;
            }

            // The sender must be non-empty after trimming and must also pass ValidateMail.
            if ( String.IsNullOrEmpty(textBoxFrom.Text.Trim())  ||  !ValidatorsHelper.ValidateMail(textBoxFrom.Text.Trim()))
            {
                OnErrorOcur(textBoxFrom, LocaleManager.GetLocalizedString("EnterEmail"));
                textBoxFrom.Focus();
                return false;
            }

            // Only an OutBound counts, so an empty selection or the server-creation entry both
            // fail here.
            if (!(comboBoxMailServer.SelectedItem is OutBound))
            {
                OnErrorOcur(comboBoxMailServer, "Choose mail server");
                comboBoxMailServer.Focus();
                return false;
            }

            // Only the chosen source is checked; for example, in file mode an empty mail list
            // still validates.
            if (rbFile.Checked)
            {
                if (String.IsNullOrEmpty(textBoxPath.Text.Trim()) || !File.Exists(textBoxPath.Text.Trim()))
                {
                    OnErrorOcur(buttonPath, "Enter correct path");
                    textBoxPath.Focus();
                    return false;
                }
            }
            else
            {
                if (!(cbOutboundsMail.SelectedItem is MailBody))
                {
                    OnErrorOcur(cbOutboundsMail, "Choose mail");
                    cbOutboundsMail.Focus();
                    return false;
                }
            }

            return true;
        }

        public void SetAction(ReplyWithTextAction action, string name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;
            // In file mode MailBodyID keeps whatever value it had; in mail mode ReplyTextFile is
            // cleared.
            action.UseFile = rbFile.Checked;
            if (action.UseFile)
            {
                action.ReplyTextFile = textBoxPath.Text.Trim();
            }
            else
            {
                action.ReplyTextFile = string.Empty;
                // These casts rely on ValidateData having passed; a selection that is not a
                // MailBody or OutBound makes them throw.
                action.MailBodyID = (cbOutboundsMail.SelectedItem as MailBody).BodyID;
            }

            action.OutBoundId = (comboBoxMailServer.SelectedItem as OutBound).Id;
            action.FromAddress = textBoxFrom.Text.Trim();
            action.Subject = textBoxSubject.Text.Trim();
        }

        public void UpdateContent(ReplyWithTextAction action)
        {
            // Each assignment raises TextChanged, so OnControlChange fires once per changed field.
            textBoxPath.Text = action.ReplyTextFile;
            textBoxFrom.Text = action.FromAddress;
            textBoxSubject.Text = action.Subject;
            // If the stored server Id is not in the list, the server selection stays as it was.
            SetServers(action);
            if (action.UseFile)
            {
                // Switching the radio buttons fires both CheckedChanged handlers, which call
                // SetVisible and OnControlChange.
                rbFile.Checked = true;
            }
            else
            {
                rbMail.Checked = true;
            }
            SetVisible();
            // The mail is chosen only in mail mode, after SetVisible has enabled the list.
            if (!action.UseFile)
            {
                SetMails(action);
            }
        }

        private void SetMails(ReplyWithTextAction action)
        {
            SetMail(action.MailBodyID);
        }

        /// <summary>
        /// Linear search by BodyID; the first match is selected, and no match leaves the selection
        /// unchanged.
        /// </summary>
        private void SetMail(Guid guid)
        {
            for (int i = 0; i < cbOutboundsMail.Items.Count; i++)
            {
                if (cbOutboundsMail.Items[i] is MailBody && ((MailBody)cbOutboundsMail.Items[i]).BodyID == guid)
                {
                    cbOutboundsMail.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Same search as SetMail, but over OutBound entries by Id.
        /// </summary>
        private void SetServers(Guid guid)
        {
            for (int i = 0; i < comboBoxMailServer.Items.Count; i++)
            {
                if (comboBoxMailServer.Items[i] is OutBound)
                {
                    if (((OutBound)comboBoxMailServer.Items[i]).Id == guid)
                    {
                        comboBoxMailServer.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        private void SetServers(ReplyWithTextAction action)
        {
            SetServers(action.OutBoundId);
        }

        private void WizardCallToOutBound()
        {
            // The flag marks a pending wizard call for the catch handlers. Clearing the selection
            // keeps the creation entry from staying selected. SaveState runs before the state
            // change, and then DoEdit starts the creation stub in the new current state.
            _waitCall = true;
            OnErrorSkip();
            comboBoxMailServer.SelectedIndex = -1; 
            var stateService = _serviceProvider.GetService(typeof (IUIStateService)) as IUIStateService;
            stateService.SaveState();
            var app = _serviceProvider as SyvaRexApplication;
            app.StateChanger.Change(States.Settings);
            stateService.CurrentState.DoEdit(new FromInboundCreateOuboundStub());
        }

        private void WizardCallToMail()
        {
            // Same sequence as WizardCallToOutBound, but it switches to the Outbound state and
            // starts mail creation.
            _waitCall = true;
            OnErrorSkip();
            cbOutboundsMail.SelectedIndex = -1;
            var stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            stateService.SaveState();
            var app = _serviceProvider as SyvaRexApplication;
            app.StateChanger.Change(States.Outbound);
           stateService.CurrentState.DoEdit(new SyvaRex.OutBounds.HelperTypes.FromInboundCreateMailStub());
        }

        /// <summary>
        /// Acts only when this control started a wizard. The event is raised before the flag is
        /// cleared, and the new mail is selected after the reload adds it to the list.
        /// </summary>
        public void OnWizardCallCreateMailEventCatch(object sender, WizardCallCreateMailEventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    OnWizardCallReceiveMail();
                    _waitCall = false;
                    OnErrorSkip();
                    LoadMails();
                    SetMail((e.MailBody.BodyID));
                }
            }
        }

        /// <summary>
        /// Same pattern for a newly created server, matched by its Id after LoadServers.
        /// </summary>
        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    OnWizardCallReceiveServer();
                    _waitCall = false;
                    OnErrorSkip();
                    LoadServers();
                    SetServers(e.OutBound.Id);
                }
            }
        }

        /// <summary>
        /// The wizard returned without a created item: the flag is cleared and both lists are
        /// reloaded, keeping their earlier selections where the items still exist.
        /// </summary>
        public void OnReactivate(object sender, EventArgs e)
        {
            lock (_sync)
            {
                if (_waitCall)
                {
                    OnWizardCallReactivate();
                    _waitCall = false;
                    OnErrorSkip();
                    LoadServers();
                    LoadMails();
                }
            }
        }

        private void OnWizardCallReceiveServer()
        {
            // The handler is copied to a local first so that an unsubscribe between the null check
            // and the call cannot leave a null delegate.
            EventHandler handler = WizardCallReceiveServerEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnWizardCallReceiveMail()
        {
            EventHandler handler = WizardCallReceiveMailEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnWizardCallReactivate()
        {
            EventHandler handler = WizardCallReactivateEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        public void OnUpdateServer(object sender, EventArgs e)
        {
            // The selected server is restored by Id, which also matches when the rebuilt list
            // holds different objects. Without a selected server, the reload relies on LoadServers
            // restoring the selection itself.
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
    }
}
