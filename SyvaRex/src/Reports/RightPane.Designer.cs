namespace SyvaRex.Reports
{
  partial class RightPane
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
      this.wizardControl1 = new SyvaRex.Components.WizardControl();
      this.SuspendLayout();
      // 
      // wizardControl1
      // 
      this.wizardControl1.CurrentObject = null;
      this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizardControl1.Location = new System.Drawing.Point(0, 0);
      this.wizardControl1.Name = "wizardControl1";
      this.wizardControl1.ServiceProvider = null;
      this.wizardControl1.Size = new System.Drawing.Size(658, 438);
      this.wizardControl1.TabIndex = 0;
      // 
      // RightPane
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.wizardControl1);
      this.Name = "RightPane";
      this.Size = new System.Drawing.Size(658, 438);
      this.ResumeLayout(false);

    }

    #endregion

    private SyvaRex.Components.WizardControl wizardControl1;
  }
}
