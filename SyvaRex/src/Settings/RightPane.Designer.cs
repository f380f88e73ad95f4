namespace SyvaRex.Settings
{
    partial class RightPane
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
