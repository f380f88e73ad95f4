namespace SyvaRex.PopMonger.MailControls
{
	partial class LicenceAgrementPage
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
			this.rbLicence = new System.Windows.Forms.RichTextBox();
			this.rbAccept = new System.Windows.Forms.RadioButton();
			this.rbDont = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// rbLicence
			// 
			this.rbLicence.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rbLicence.Location = new System.Drawing.Point(6, 12);
			this.rbLicence.Name = "rbLicence";
			this.rbLicence.ReadOnly = true;
			this.rbLicence.Size = new System.Drawing.Size(528, 319);
			this.rbLicence.TabIndex = 0;
			this.rbLicence.Text = "";
			// 
			// rbAccept
			// 
			this.rbAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbAccept.AutoSize = true;
			this.rbAccept.Location = new System.Drawing.Point(6, 354);
			this.rbAccept.Name = "rbAccept";
			this.rbAccept.Size = new System.Drawing.Size(135, 17);
			this.rbAccept.TabIndex = 1;
			this.rbAccept.Text = "I &accept the agreement";
			this.rbAccept.UseVisualStyleBackColor = true;
			this.rbAccept.CheckedChanged += new System.EventHandler(this.rbAccept_CheckedChanged);
			// 
			// rbDont
			// 
			this.rbDont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.rbDont.AutoSize = true;
			this.rbDont.Checked = true;
			this.rbDont.Location = new System.Drawing.Point(373, 354);
			this.rbDont.Name = "rbDont";
			this.rbDont.Size = new System.Drawing.Size(161, 17);
			this.rbDont.TabIndex = 1;
			this.rbDont.TabStop = true;
			this.rbDont.Text = "I &don\'t accept the agreement";
			this.rbDont.UseVisualStyleBackColor = true;
			this.rbDont.CheckedChanged += new System.EventHandler(this.rbDont_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.rbLicence);
			this.groupBox1.Controls.Add(this.rbDont);
			this.groupBox1.Controls.Add(this.rbAccept);
			this.groupBox1.Location = new System.Drawing.Point(12, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(540, 388);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// LicenceAgrementPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "LicenceAgrementPage";
			this.Size = new System.Drawing.Size(568, 407);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		#region Variables

		private global::System.Windows.Forms.RichTextBox rbLicence;
		private global::System.Windows.Forms.RadioButton rbAccept;
		private global::System.Windows.Forms.RadioButton rbDont;
		private global::System.Windows.Forms.GroupBox groupBox1;

		#endregion

	}
}
