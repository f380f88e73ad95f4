namespace SyvaRex.OutBounds
{
    partial class OutBoundsSummaryWizardPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxShowAuth = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelServerName = new System.Windows.Forms.Label();
            this.buttonTest = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxSslType = new System.Windows.Forms.ComboBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxExpressLogin = new System.Windows.Forms.TextBox();
            this.labelSMTPLogin = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelEcrypt = new System.Windows.Forms.Label();
            this.labelMailBoxType = new System.Windows.Forms.Label();
            this.rbExpress = new System.Windows.Forms.RadioButton();
            this.rbSMTP = new System.Windows.Forms.RadioButton();
            this.labelLogin = new System.Windows.Forms.Label();
            this.textBoxExpressPassword = new System.Windows.Forms.TextBox();
            this.labelOn = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxForseAuth = new System.Windows.Forms.CheckBox();
            this.rbPOPBeforeSMTP = new System.Windows.Forms.RadioButton();
            this.rbESMTP = new System.Windows.Forms.RadioButton();
            this.rbCramMd5 = new System.Windows.Forms.RadioButton();
            this.panelSmtpSettings = new System.Windows.Forms.Panel();
            this.checkBoxShowPassword = new SyvaRex.Components.CheckBoxPassword();
            this.panelExpress = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelConnection = new System.Windows.Forms.Label();
            this.spinningProgress1 = new CircularProgress.SpinningProgress.SpinningProgress();
            this.panelSmtpSettings.SuspendLayout();
            this.panelExpress.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxShowAuth
            // 
            this.checkBoxShowAuth.AutoSize = true;
            this.checkBoxShowAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxShowAuth.Location = new System.Drawing.Point(7, 65);
            this.checkBoxShowAuth.Name = "checkBoxShowAuth";
            this.checkBoxShowAuth.Size = new System.Drawing.Size(121, 17);
            this.checkBoxShowAuth.TabIndex = 5;
            this.checkBoxShowAuth.Text = "Use Authentification";
            this.checkBoxShowAuth.UseVisualStyleBackColor = true;
            this.checkBoxShowAuth.CheckedChanged += new System.EventHandler(this.checkBoxShowAuth_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxPassword.Location = new System.Drawing.Point(106, 116);
            this.textBoxPassword.MaxLength = 200;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(243, 20);
            this.textBoxPassword.TabIndex = 9;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxUserName.Location = new System.Drawing.Point(106, 93);
            this.textBoxUserName.MaxLength = 200;
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(243, 20);
            this.textBoxUserName.TabIndex = 8;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            // 
            // textBoxServerName
            // 
            this.textBoxServerName.Location = new System.Drawing.Point(145, 7);
            this.textBoxServerName.MaxLength = 200;
            this.textBoxServerName.Name = "textBoxServerName";
            this.textBoxServerName.Size = new System.Drawing.Size(320, 20);
            this.textBoxServerName.TabIndex = 1;
            this.textBoxServerName.TextChanged += new System.EventHandler(this.textBoxServerName_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPassword.Location = new System.Drawing.Point(187, 11);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelServerName.Location = new System.Drawing.Point(10, 10);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(129, 13);
            this.labelServerName.TabIndex = 0;
            this.labelServerName.Text = "Outbound server address:";
            // 
            // buttonTest
            // 
            this.buttonTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonTest.Location = new System.Drawing.Point(471, 131);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(146, 26);
            this.buttonTest.TabIndex = 5;
            this.buttonTest.Text = "Test account settings";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(471, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(163, 65);
            this.label5.TabIndex = 4;
            this.label5.Text = "After filling out the information on \r\nthe screen, we recommended \r\nyou to test your account \r\nby clicking the button below.\r\n(Requires network connection)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(468, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(164, 17);
            this.label4.TabIndex = 3;
            this.label4.Text = "Test account settings";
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
            this.comboBoxSslType.Location = new System.Drawing.Point(161, 34);
            this.comboBoxSslType.Name = "comboBoxSslType";
            this.comboBoxSslType.Size = new System.Drawing.Size(62, 21);
            this.comboBoxSslType.TabIndex = 2;
            this.comboBoxSslType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSslType_SelectionChangeCommitted);
            // 
            // textBoxPort
            // 
            this.textBoxPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxPort.Location = new System.Drawing.Point(254, 34);
            this.textBoxPort.MaxLength = 5;
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(63, 20);
            this.textBoxPort.TabIndex = 4;
            this.textBoxPort.TextChanged += new System.EventHandler(this.textBoxPort_TextChanged);
            this.textBoxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPort_KeyPress);
            // 
            // textBoxExpressLogin
            // 
            this.textBoxExpressLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxExpressLogin.Location = new System.Drawing.Point(41, 8);
            this.textBoxExpressLogin.MaxLength = 200;
            this.textBoxExpressLogin.Name = "textBoxExpressLogin";
            this.textBoxExpressLogin.Size = new System.Drawing.Size(100, 20);
            this.textBoxExpressLogin.TabIndex = 1;
            this.textBoxExpressLogin.TextChanged += new System.EventHandler(this.textBoxExpressLogin_TextChanged);
            // 
            // labelSMTPLogin
            // 
            this.labelSMTPLogin.AutoSize = true;
            this.labelSMTPLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSMTPLogin.Location = new System.Drawing.Point(12, 96);
            this.labelSMTPLogin.Name = "labelSMTPLogin";
            this.labelSMTPLogin.Size = new System.Drawing.Size(88, 13);
            this.labelSMTPLogin.TabIndex = 6;
            this.labelSMTPLogin.Text = "Login user name:";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPort.Location = new System.Drawing.Point(324, 37);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(25, 13);
            this.labelPort.TabIndex = 52;
            this.labelPort.Text = "port";
            // 
            // labelEcrypt
            // 
            this.labelEcrypt.AutoSize = true;
            this.labelEcrypt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelEcrypt.Location = new System.Drawing.Point(4, 37);
            this.labelEcrypt.Name = "labelEcrypt";
            this.labelEcrypt.Size = new System.Drawing.Size(149, 13);
            this.labelEcrypt.TabIndex = 1;
            this.labelEcrypt.Text = "Type of encrypted connection";
            // 
            // labelMailBoxType
            // 
            this.labelMailBoxType.AutoSize = true;
            this.labelMailBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMailBoxType.Location = new System.Drawing.Point(4, 10);
            this.labelMailBoxType.Name = "labelMailBoxType";
            this.labelMailBoxType.Size = new System.Drawing.Size(120, 17);
            this.labelMailBoxType.TabIndex = 0;
            this.labelMailBoxType.Text = "Server Settings";
            // 
            // rbExpress
            // 
            this.rbExpress.AutoSize = true;
            this.rbExpress.Enabled = false;
            this.rbExpress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbExpress.Location = new System.Drawing.Point(14, 25);
            this.rbExpress.Name = "rbExpress";
            this.rbExpress.Size = new System.Drawing.Size(325, 17);
            this.rbExpress.TabIndex = 1;
            this.rbExpress.Text = "Use mailer Express - fast sending from any Web-capable system";
            this.rbExpress.UseVisualStyleBackColor = true;
            this.rbExpress.CheckedChanged += new System.EventHandler(this.rbExpress_CheckedChanged);
            // 
            // rbSMTP
            // 
            this.rbSMTP.AutoSize = true;
            this.rbSMTP.Checked = true;
            this.rbSMTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbSMTP.Location = new System.Drawing.Point(14, 84);
            this.rbSMTP.Name = "rbSMTP";
            this.rbSMTP.Size = new System.Drawing.Size(109, 17);
            this.rbSMTP.TabIndex = 2;
            this.rbSMTP.TabStop = true;
            this.rbSMTP.Text = "Use SMTP server";
            this.rbSMTP.UseVisualStyleBackColor = true;
            this.rbSMTP.CheckedChanged += new System.EventHandler(this.rbSMTP_CheckedChanged);
            // 
            // labelLogin
            // 
            this.labelLogin.AutoSize = true;
            this.labelLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelLogin.Location = new System.Drawing.Point(2, 11);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(36, 13);
            this.labelLogin.TabIndex = 0;
            this.labelLogin.Text = "Login:";
            // 
            // textBoxExpressPassword
            // 
            this.textBoxExpressPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxExpressPassword.Location = new System.Drawing.Point(249, 8);
            this.textBoxExpressPassword.MaxLength = 200;
            this.textBoxExpressPassword.Name = "textBoxExpressPassword";
            this.textBoxExpressPassword.PasswordChar = '*';
            this.textBoxExpressPassword.Size = new System.Drawing.Size(100, 20);
            this.textBoxExpressPassword.TabIndex = 3;
            this.textBoxExpressPassword.TextChanged += new System.EventHandler(this.textBoxExpressPassword_TextChanged);
            // 
            // labelOn
            // 
            this.labelOn.AutoSize = true;
            this.labelOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOn.Location = new System.Drawing.Point(229, 37);
            this.labelOn.Name = "labelOn";
            this.labelOn.Size = new System.Drawing.Size(19, 13);
            this.labelOn.TabIndex = 3;
            this.labelOn.Text = "on";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 119);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Password:";
            // 
            // checkBoxForseAuth
            // 
            this.checkBoxForseAuth.AutoSize = true;
            this.checkBoxForseAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxForseAuth.Location = new System.Drawing.Point(7, 165);
            this.checkBoxForseAuth.Name = "checkBoxForseAuth";
            this.checkBoxForseAuth.Size = new System.Drawing.Size(262, 17);
            this.checkBoxForseAuth.TabIndex = 11;
            this.checkBoxForseAuth.Text = "Force use of specific login authentification method";
            this.checkBoxForseAuth.UseVisualStyleBackColor = true;
            this.checkBoxForseAuth.CheckedChanged += new System.EventHandler(this.checkBoxForseAuth_CheckedChanged);
            // 
            // rbPOPBeforeSMTP
            // 
            this.rbPOPBeforeSMTP.AutoSize = true;
            this.rbPOPBeforeSMTP.Checked = true;
            this.rbPOPBeforeSMTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbPOPBeforeSMTP.Location = new System.Drawing.Point(31, 186);
            this.rbPOPBeforeSMTP.Name = "rbPOPBeforeSMTP";
            this.rbPOPBeforeSMTP.Size = new System.Drawing.Size(110, 17);
            this.rbPOPBeforeSMTP.TabIndex = 12;
            this.rbPOPBeforeSMTP.TabStop = true;
            this.rbPOPBeforeSMTP.Text = "Pop before SMTP";
            this.rbPOPBeforeSMTP.UseVisualStyleBackColor = true;
            this.rbPOPBeforeSMTP.CheckedChanged += new System.EventHandler(this.rbPOPBeforeSMTP_CheckedChanged);
            // 
            // rbESMTP
            // 
            this.rbESMTP.AutoSize = true;
            this.rbESMTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbESMTP.Location = new System.Drawing.Point(31, 209);
            this.rbESMTP.Name = "rbESMTP";
            this.rbESMTP.Size = new System.Drawing.Size(119, 17);
            this.rbESMTP.TabIndex = 13;
            this.rbESMTP.Text = "Password / ESMTP";
            this.rbESMTP.UseVisualStyleBackColor = true;
            this.rbESMTP.CheckedChanged += new System.EventHandler(this.rbESMTP_CheckedChanged);
            // 
            // rbCramMd5
            // 
            this.rbCramMd5.AutoSize = true;
            this.rbCramMd5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbCramMd5.Location = new System.Drawing.Point(31, 232);
            this.rbCramMd5.Name = "rbCramMd5";
            this.rbCramMd5.Size = new System.Drawing.Size(201, 17);
            this.rbCramMd5.TabIndex = 14;
            this.rbCramMd5.Text = "MD5 Chalenge response (Cram MD5)";
            this.rbCramMd5.UseVisualStyleBackColor = true;
            this.rbCramMd5.CheckedChanged += new System.EventHandler(this.rbCramMd5_CheckedChanged);
            // 
            // panelSmtpSettings
            // 
            this.panelSmtpSettings.Controls.Add(this.checkBoxShowPassword);
            this.panelSmtpSettings.Controls.Add(this.checkBoxShowAuth);
            this.panelSmtpSettings.Controls.Add(this.labelEcrypt);
            this.panelSmtpSettings.Controls.Add(this.labelOn);
            this.panelSmtpSettings.Controls.Add(this.rbCramMd5);
            this.panelSmtpSettings.Controls.Add(this.labelPort);
            this.panelSmtpSettings.Controls.Add(this.rbESMTP);
            this.panelSmtpSettings.Controls.Add(this.labelSMTPLogin);
            this.panelSmtpSettings.Controls.Add(this.rbPOPBeforeSMTP);
            this.panelSmtpSettings.Controls.Add(this.label1);
            this.panelSmtpSettings.Controls.Add(this.textBoxPort);
            this.panelSmtpSettings.Controls.Add(this.checkBoxForseAuth);
            this.panelSmtpSettings.Controls.Add(this.labelMailBoxType);
            this.panelSmtpSettings.Controls.Add(this.comboBoxSslType);
            this.panelSmtpSettings.Controls.Add(this.textBoxUserName);
            this.panelSmtpSettings.Controls.Add(this.textBoxPassword);
            this.panelSmtpSettings.Location = new System.Drawing.Point(25, 107);
            this.panelSmtpSettings.Name = "panelSmtpSettings";
            this.panelSmtpSettings.Size = new System.Drawing.Size(405, 254);
            this.panelSmtpSettings.TabIndex = 4;
            // 
            // checkBoxShowPassword
            // 
            this.checkBoxShowPassword.AutoSize = true;
            this.checkBoxShowPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxShowPassword.Location = new System.Drawing.Point(112, 142);
            this.checkBoxShowPassword.Name = "checkBoxShowPassword";
            this.checkBoxShowPassword.Size = new System.Drawing.Size(101, 17);
            this.checkBoxShowPassword.TabIndex = 10;
            this.checkBoxShowPassword.Text = "Show password";
            this.checkBoxShowPassword.UseVisualStyleBackColor = true;
            this.checkBoxShowPassword.CheckedChanged += new System.EventHandler(this.checkBoxShowPassword_CheckedChanged);
            // 
            // panelExpress
            // 
            this.panelExpress.Controls.Add(this.textBoxExpressPassword);
            this.panelExpress.Controls.Add(this.textBoxExpressLogin);
            this.panelExpress.Controls.Add(this.labelPassword);
            this.panelExpress.Controls.Add(this.labelLogin);
            this.panelExpress.Enabled = false;
            this.panelExpress.Location = new System.Drawing.Point(25, 48);
            this.panelExpress.Name = "panelExpress";
            this.panelExpress.Size = new System.Drawing.Size(405, 30);
            this.panelExpress.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelExpress);
            this.groupBox1.Controls.Add(this.rbExpress);
            this.groupBox1.Controls.Add(this.panelSmtpSettings);
            this.groupBox1.Controls.Add(this.rbSMTP);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(16, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(449, 371);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server that will be used to send email";
            // 
            // labelConnection
            // 
            this.labelConnection.AutoSize = true;
            this.labelConnection.Location = new System.Drawing.Point(471, 171);
            this.labelConnection.Name = "labelConnection";
            this.labelConnection.Size = new System.Drawing.Size(89, 13);
            this.labelConnection.TabIndex = 6;
            this.labelConnection.Text = "Connection failed";
            this.labelConnection.Visible = false;
            // 
            // spinningProgress1
            // 
            this.spinningProgress1.AutoIncrementFrequency = 100D;
            this.spinningProgress1.Location = new System.Drawing.Point(474, 192);
            this.spinningProgress1.Name = "spinningProgress1";
            this.spinningProgress1.Size = new System.Drawing.Size(89, 30);
            this.spinningProgress1.TabIndex = 7;
            this.spinningProgress1.TransistionSegment = 0;
            // 
            // OutBoundsSummaryWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spinningProgress1);
            this.Controls.Add(this.labelConnection);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxServerName);
            this.Controls.Add(this.labelServerName);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Name = "OutBoundsSummaryWizardPage";
            this.Size = new System.Drawing.Size(646, 435);
            this.panelSmtpSettings.ResumeLayout(false);
            this.panelSmtpSettings.PerformLayout();
            this.panelExpress.ResumeLayout(false);
            this.panelExpress.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxShowAuth;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxServerName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxSslType;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.TextBox textBoxExpressLogin;
        private System.Windows.Forms.Label labelSMTPLogin;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelEcrypt;
        private System.Windows.Forms.Label labelMailBoxType;
        private System.Windows.Forms.RadioButton rbSMTP;
        private System.Windows.Forms.RadioButton rbExpress;
        private System.Windows.Forms.Label labelLogin;
        private System.Windows.Forms.TextBox textBoxExpressPassword;
        private System.Windows.Forms.Label labelOn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxForseAuth;
        private System.Windows.Forms.RadioButton rbCramMd5;
        private System.Windows.Forms.RadioButton rbESMTP;
        private System.Windows.Forms.RadioButton rbPOPBeforeSMTP;
        private System.Windows.Forms.Panel panelSmtpSettings;
        private System.Windows.Forms.Panel panelExpress;
        private System.Windows.Forms.GroupBox groupBox1;
        private SyvaRex.Components.CheckBoxPassword checkBoxShowPassword;
        private System.Windows.Forms.Label labelConnection;
        private CircularProgress.SpinningProgress.SpinningProgress spinningProgress1;
    }
}
