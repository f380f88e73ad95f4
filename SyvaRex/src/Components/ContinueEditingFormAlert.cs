/*
 * A fixed-size, topmost dialog that warns that settings changes have not been applied and shows
 * the system information icon. Its two buttons only set DialogResult, which closes a modal form:
 * Discard returns OK and Continue Editing returns Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyvaRex.Components
{
	public class ContinueEditingFormAlert : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblText = null;
		private System.Windows.Forms.Button btnContinue = null;
		private System.Windows.Forms.Button btnDiscard = null;
		private System.Windows.Forms.PictureBox pictureBox = null;

		public ContinueEditingFormAlert()
		{
			InitializeComponent();
			// The icon is set after InitializeComponent because the designer leaves the picture
			// box empty; AutoSize then fits the box to the bitmap.
			pictureBox.Image = SystemIcons.Information.ToBitmap();
		}

		private void btnDiscard_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnDiscard = new System.Windows.Forms.Button();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.AutoSize = true;
			this.lblText.Location = new System.Drawing.Point(65, 13);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(408, 13);
			this.lblText.TabIndex = 0;
			this.lblText.Text = "You have made changes to your settings.  Please apply them before switching views" +
    ".";
			// 
			// btnContinue
			// 
			this.btnContinue.Location = new System.Drawing.Point(241, 53);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(99, 23);
			this.btnContinue.TabIndex = 2;
			this.btnContinue.Text = "Continue Editing";
			this.btnContinue.UseVisualStyleBackColor = true;
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnDiscard
			// 
			this.btnDiscard.Location = new System.Drawing.Point(128, 53);
			this.btnDiscard.Name = "btnDiscard";
			this.btnDiscard.Size = new System.Drawing.Size(99, 23);
			this.btnDiscard.TabIndex = 1;
			this.btnDiscard.Text = "Discard Changes";
			this.btnDiscard.UseVisualStyleBackColor = true;
			this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
			// 
			// pictureBox
			// 
			this.pictureBox.InitialImage = ((System.Drawing.Image)(null));
			this.pictureBox.Location = new System.Drawing.Point(16, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox.TabIndex = 21;
			this.pictureBox.TabStop = false;
			// 
			// ContinueEditingFormAlert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 89);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnDiscard);
			this.Controls.Add(this.lblText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContinueEditingFormAlert";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Changes";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
