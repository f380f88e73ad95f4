/*
 * Editor for a manage-subscriber action: the subscriber server address (empty for the default
 * one), the login and password of the subscriber account, and whether the sender is subscribed
 * or unsubscribed. Every edit raises OnControlChange. ValidateData must pass before SetAction
 * copies the values onto an action; UpdateContent loads an existing action back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using SyvaRex.PopMonger.Actions;

namespace PopMongerFake.Controls
{
    public class M5SubcriberControl : ParentActionControl
    {
        private System.ComponentModel.IContainer components;
        private Label labelServer;
        private Label labelLogin;
        private Label labelPassword;
        public TextBox textBoxServer;
        public TextBox textBoxLogin;
        public TextBox textBoxPassword;
        public RadioButton rbSubscribe;
        public RadioButton rbUnsubscribe;

        public M5SubcriberControl(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
            SetDefaultValues();
        }

        public override void SetDefaultValues()
        {
            textBoxServer.Clear();
            textBoxLogin.Clear();
            textBoxPassword.Clear();
            rbSubscribe.Checked = true;
        }

        private void Control_Changed(object sender, EventArgs e)
        {
            OnControlChange();
        }

        #region Validation

        public bool ValidateData()
        {
            string server = textBoxServer.Text.Trim();
            if (!String.IsNullOrEmpty(server))
            {
                Uri uri;
                if (!Uri.TryCreate(server, UriKind.Absolute, out uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    OnErrorOcur(textBoxServer, "Enter correct server address (http://...)");
                    textBoxServer.Focus();
                    return false;
                }
            }
            if (String.IsNullOrEmpty(textBoxLogin.Text.Trim()))
            {
                OnErrorOcur(textBoxLogin, "Enter login");
                textBoxLogin.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(textBoxPassword.Text))
            {
                OnErrorOcur(textBoxPassword, "Enter password");
                textBoxPassword.Focus();
                return false;
            }
            return true;
        }

        #endregion

        public void SetAction(ManageM5SubscriberAction action, string name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;

            action.SubscribeServer = textBoxServer.Text.Trim();
            action.Login = textBoxLogin.Text.Trim();
            action.Password = textBoxPassword.Text;
            action.Prefs = rbSubscribe.Checked ? ManageM5SubscriberAction.SUBSCRIBE : ManageM5SubscriberAction.UNSUBSCRIBE;
        }

        public void UpdateContent(ManageM5SubscriberAction action)
        {
            textBoxServer.Text = action.SubscribeServer;
            textBoxLogin.Text = action.Login;
            textBoxPassword.Text = action.Password;
            if (action.Prefs == ManageM5SubscriberAction.UNSUBSCRIBE)
            {
                rbUnsubscribe.Checked = true;
            }
            else
            {
                rbSubscribe.Checked = true;
            }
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
            this.labelServer = new Label();
            this.labelLogin = new Label();
            this.labelPassword = new Label();
            this.textBoxServer = new TextBox();
            this.textBoxLogin = new TextBox();
            this.textBoxPassword = new TextBox();
            this.rbSubscribe = new RadioButton();
            this.rbUnsubscribe = new RadioButton();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(5, 10);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new Size(92, 13);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Subscriber server:";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new Point(110, 7);
            this.textBoxServer.MaxLength = 500;
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new Size(260, 20);
            this.textBoxServer.TabIndex = 1;
            this.textBoxServer.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // labelLogin
            // 
            this.labelLogin.AutoSize = true;
            this.labelLogin.Location = new Point(5, 36);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new Size(36, 13);
            this.labelLogin.TabIndex = 2;
            this.labelLogin.Text = "Login:";
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Location = new Point(110, 33);
            this.textBoxLogin.MaxLength = 200;
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.Size = new Size(260, 20);
            this.textBoxLogin.TabIndex = 3;
            this.textBoxLogin.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(5, 62);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(56, 13);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new Point(110, 59);
            this.textBoxPassword.MaxLength = 200;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new Size(260, 20);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.TextChanged += new EventHandler(this.Control_Changed);
            // 
            // rbSubscribe
            // 
            this.rbSubscribe.AutoSize = true;
            this.rbSubscribe.Location = new Point(110, 87);
            this.rbSubscribe.Name = "rbSubscribe";
            this.rbSubscribe.Size = new Size(109, 17);
            this.rbSubscribe.TabIndex = 6;
            this.rbSubscribe.Text = "Subscribe sender";
            this.rbSubscribe.UseVisualStyleBackColor = true;
            this.rbSubscribe.CheckedChanged += new EventHandler(this.Control_Changed);
            // 
            // rbUnsubscribe
            // 
            this.rbUnsubscribe.AutoSize = true;
            this.rbUnsubscribe.Location = new Point(230, 87);
            this.rbUnsubscribe.Name = "rbUnsubscribe";
            this.rbUnsubscribe.Size = new Size(121, 17);
            this.rbUnsubscribe.TabIndex = 7;
            this.rbUnsubscribe.Text = "Unsubscribe sender";
            this.rbUnsubscribe.UseVisualStyleBackColor = true;
            this.rbUnsubscribe.CheckedChanged += new EventHandler(this.Control_Changed);
            // 
            // M5SubcriberControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.textBoxServer);
            this.Controls.Add(this.labelLogin);
            this.Controls.Add(this.textBoxLogin);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.rbSubscribe);
            this.Controls.Add(this.rbUnsubscribe);
            this.Name = "M5SubcriberControl";
            this.Size = new Size(409, 112);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
