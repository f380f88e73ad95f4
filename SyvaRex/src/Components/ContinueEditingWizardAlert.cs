/*
 * Shows a small fixed prompt saying the settings were changed, and returns the user's choice
 * through DialogResult: OK for Discard Changes and Cancel for Continue Editing. Setting
 * DialogResult in a button handler closes a form shown with ShowDialog, so no explicit Close call
 * is needed.
 */
namespace SyvaRex.Components
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
using System.ComponentModel;

  public class ContinueEditingWizardAlert : Form
  {
      private System.ComponentModel.IContainer components;
      private Label lblText;
      private Button btnContinue;
      private Button btnDiscard;
      private PictureBox pictureBox1;

      public ContinueEditingWizardAlert()
    {
      this.InitializeComponent();
      // The icon is drawn from the system Information icon at run time, not from a designer
      // resource.
      this.pictureBox1.Image = SystemIcons.Information.ToBitmap();
    }

    private void btnDiscard_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
    }

    private void btnContinue_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Disposes the resources used by the form.
    /// </summary>
    /// <param name="disposing">A boolean value indicating whether any managed resources should be disposed.</param>
    protected override void Dispose(bool disposing) { if (disposing && components != null) { components.Dispose(); } base.Dispose(disposing); }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblText = new System.Windows.Forms.Label();
      this.btnContinue = new System.Windows.Forms.Button();
      this.btnDiscard = new System.Windows.Forms.Button();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // lblText
      // 
      this.lblText.AutoSize = true;
      this.lblText.Location = new System.Drawing.Point(83, 21);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(203, 13);
      this.lblText.TabIndex = 0;
      this.lblText.Text = "You have made changes to your settings.";
      // 
      // btnContinue
      // 
      this.btnContinue.Location = new System.Drawing.Point(191, 54);
      this.btnContinue.Name = "btnContinue";
      this.btnContinue.Size = new System.Drawing.Size(99, 23);
      this.btnContinue.TabIndex = 2;
      this.btnContinue.Text = "Continue Editing";
      this.btnContinue.UseVisualStyleBackColor = true;
      this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
      // 
      // btnDiscard
      // 
      this.btnDiscard.Location = new System.Drawing.Point(76, 54);
      this.btnDiscard.Name = "btnDiscard";
      this.btnDiscard.Size = new System.Drawing.Size(99, 23);
      this.btnDiscard.TabIndex = 1;
      this.btnDiscard.Text = "Discard Changes";
      this.btnDiscard.UseVisualStyleBackColor = true;
      this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
      // 
      // pictureBox1
      // 
      this.pictureBox1.InitialImage = null;
      this.pictureBox1.Location = new System.Drawing.Point(12, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(32, 32);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.TabIndex = 22;
      this.pictureBox1.TabStop = false;
      // 
      // ContinueEditingWizardAlert
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(360, 89);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.btnContinue);
      this.Controls.Add(this.btnDiscard);
      this.Controls.Add(this.lblText);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ContinueEditingWizardAlert";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Changes";
      this.TopMost = true;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
