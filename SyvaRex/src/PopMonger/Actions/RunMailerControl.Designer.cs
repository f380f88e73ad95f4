namespace SyvaRex.PopMonger.Actions
{
    partial class RunMailerControl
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
            this.labelArguments = new System.Windows.Forms.Label();
            this.tbCommandLine = new System.Windows.Forms.TextBox();
            this.btnMailerProject = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // labelArguments
            // 
            this.labelArguments.AutoSize = true;
            this.labelArguments.Location = new System.Drawing.Point(5, 10);
            this.labelArguments.Name = "labelArguments";
            this.labelArguments.Size = new System.Drawing.Size(67, 13);
            this.labelArguments.TabIndex = 0;
            this.labelArguments.Text = "Project path:";
            // 
            // tbCommandLine
            // 
            this.tbCommandLine.Location = new System.Drawing.Point(78, 7);
            this.tbCommandLine.Name = "tbCommandLine";
            this.tbCommandLine.Size = new System.Drawing.Size(275, 20);
            this.tbCommandLine.TabIndex = 1;
            this.tbCommandLine.TextChanged += new System.EventHandler(this.tbCommandLine_TextChanged);
            // 
            // btnMailerProject
            // 
            this.btnMailerProject.Location = new System.Drawing.Point(359, 7);
            this.btnMailerProject.Name = "btnMailerProject";
            this.btnMailerProject.Size = new System.Drawing.Size(25, 20);
            this.btnMailerProject.TabIndex = 2;
            this.btnMailerProject.Text = "...";
            this.btnMailerProject.UseVisualStyleBackColor = true;
            this.btnMailerProject.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Rensalio Mailer files (*.m5m)|*.m5m";
            this.openFileDialog.InitialDirectory = "C:\\";
            // 
            // RunMailerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnMailerProject);
            this.Controls.Add(this.tbCommandLine);
            this.Controls.Add(this.labelArguments);
            this.Name = "RunMailerControl";
            this.Size = new System.Drawing.Size(426, 36);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelArguments;
        public System.Windows.Forms.TextBox tbCommandLine;
        public System.Windows.Forms.Button btnMailerProject;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
