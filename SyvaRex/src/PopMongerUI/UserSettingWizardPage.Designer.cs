namespace SyvaRex.PopMongerUI
{
	partial class UserSettingWizardPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelMailBoxName = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelReTypePassword = new System.Windows.Forms.Label();
            this.textBoxMailBoxName = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxReTypePassword = new System.Windows.Forms.TextBox();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tbMailBoxAddress = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMailBoxName
            // 
            this.labelMailBoxName.AutoSize = true;
            this.labelMailBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMailBoxName.Location = new System.Drawing.Point(20, 23);
            this.labelMailBoxName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMailBoxName.Name = "labelMailBoxName";
            this.labelMailBoxName.Size = new System.Drawing.Size(75, 13);
            this.labelMailBoxName.TabIndex = 0;
            this.labelMailBoxName.Text = "Mailbox name:";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelUserName.Location = new System.Drawing.Point(20, 75);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(61, 13);
            this.labelUserName.TabIndex = 4;
            this.labelUserName.Text = "User name:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPassword.Location = new System.Drawing.Point(20, 101);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 6;
            this.labelPassword.Text = "Password:";
            // 
            // labelReTypePassword
            // 
            this.labelReTypePassword.AutoSize = true;
            this.labelReTypePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelReTypePassword.Location = new System.Drawing.Point(20, 127);
            this.labelReTypePassword.Name = "labelReTypePassword";
            this.labelReTypePassword.Size = new System.Drawing.Size(95, 13);
            this.labelReTypePassword.TabIndex = 8;
            this.labelReTypePassword.Text = "Retype  password:";
            // 
            // textBoxMailBoxName
            // 
            this.textBoxMailBoxName.Location = new System.Drawing.Point(125, 20);
            this.textBoxMailBoxName.Name = "textBoxMailBoxName";
            this.textBoxMailBoxName.Size = new System.Drawing.Size(260, 20);
            this.textBoxMailBoxName.TabIndex = 1;
            this.textBoxMailBoxName.Leave += new System.EventHandler(this.textBoxMailBoxName_Leave);
            this.textBoxMailBoxName.Enter += new System.EventHandler(this.textBoxMailBoxName_Enter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(125, 72);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(260, 20);
            this.textBoxUserName.TabIndex = 5;
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(125, 98);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '●';
            this.textBoxPassword.Size = new System.Drawing.Size(260, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            // 
            // textBoxReTypePassword
            // 
            this.textBoxReTypePassword.Location = new System.Drawing.Point(125, 124);
            this.textBoxReTypePassword.Name = "textBoxReTypePassword";
            this.textBoxReTypePassword.PasswordChar = '●';
            this.textBoxReTypePassword.Size = new System.Drawing.Size(260, 20);
            this.textBoxReTypePassword.TabIndex = 9;
            this.textBoxReTypePassword.Leave += new System.EventHandler(this.textBoxReTypePassword_Leave);
            this.textBoxReTypePassword.Enter += new System.EventHandler(this.textBoxReTypePassword_Enter);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(20, 49);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Email address:";
            // 
            // tbMailBoxAddress
            // 
            this.tbMailBoxAddress.Location = new System.Drawing.Point(125, 46);
            this.tbMailBoxAddress.Name = "tbMailBoxAddress";
            this.tbMailBoxAddress.Size = new System.Drawing.Size(260, 20);
            this.tbMailBoxAddress.TabIndex = 3;
            this.tbMailBoxAddress.Leave += new System.EventHandler(this.tbMailBoxAddress_Leave);
            this.tbMailBoxAddress.Enter += new System.EventHandler(this.tbMailBoxAddress_Enter);
            // 
            // UserSettingWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxReTypePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.tbMailBoxAddress);
            this.Controls.Add(this.textBoxMailBoxName);
            this.Controls.Add(this.labelReTypePassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelMailBoxName);
            this.MinimumSize = new System.Drawing.Size(435, 292);
            this.Name = "UserSettingWizardPage";
            this.Size = new System.Drawing.Size(435, 292);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelMailBoxName;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelReTypePassword;
		private System.Windows.Forms.TextBox textBoxMailBoxName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.TextBox textBoxReTypePassword;
		private SyvaRex.Components.ErrorProviderFixed errorProvider;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMailBoxAddress;
	}
}
