namespace PopMongerFake.Controls
{
    partial class AddSenderControl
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
            this.buttonSetPath = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.checkBoxDublicates = new System.Windows.Forms.CheckBox();
            this.checkBoxAddExtraInfo = new System.Windows.Forms.CheckBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // buttonSetPath
            // 
            this.buttonSetPath.Location = new System.Drawing.Point(365, 6);
            this.buttonSetPath.Name = "buttonSetPath";
            this.buttonSetPath.Size = new System.Drawing.Size(25, 20);
            this.buttonSetPath.TabIndex = 2;
            this.buttonSetPath.Text = "...";
            this.buttonSetPath.UseVisualStyleBackColor = true;
            this.buttonSetPath.Click += new System.EventHandler(this.buttonSetPath_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(71, 7);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(288, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.TextChanged += new System.EventHandler(this.textBoxPath_TextChanged);
            // 
            // checkBoxDublicates
            // 
            this.checkBoxDublicates.AutoSize = true;
            this.checkBoxDublicates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxDublicates.Location = new System.Drawing.Point(8, 33);
            this.checkBoxDublicates.Name = "checkBoxDublicates";
            this.checkBoxDublicates.Size = new System.Drawing.Size(102, 17);
            this.checkBoxDublicates.TabIndex = 3;
            this.checkBoxDublicates.Text = "Allow duplicates";
            this.checkBoxDublicates.UseVisualStyleBackColor = true;
            this.checkBoxDublicates.CheckedChanged += new System.EventHandler(this.checkBoxDublicates_CheckedChanged);
            // 
            // checkBoxAddExtraInfo
            // 
            this.checkBoxAddExtraInfo.AutoSize = true;
            this.checkBoxAddExtraInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxAddExtraInfo.Location = new System.Drawing.Point(8, 56);
            this.checkBoxAddExtraInfo.Name = "checkBoxAddExtraInfo";
            this.checkBoxAddExtraInfo.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddExtraInfo.TabIndex = 4;
            this.checkBoxAddExtraInfo.Text = "Add time";
            this.checkBoxAddExtraInfo.UseVisualStyleBackColor = true;
            this.checkBoxAddExtraInfo.CheckedChanged += new System.EventHandler(this.checkBoxAddExtraInfo_CheckedChanged);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "txt";
            this.saveFileDialog.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            this.saveFileDialog.Title = "Create or append to file";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Path to file:";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "txt";
            this.openFileDialog.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            this.openFileDialog.Title = "Open file to append";
            // 
            // AddSenderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxAddExtraInfo);
            this.Controls.Add(this.checkBoxDublicates);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonSetPath);
            this.Margin = new System.Windows.Forms.Padding(20);
            this.Name = "AddSenderControl";
            this.Size = new System.Drawing.Size(421, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Button buttonSetPath;
        public System.Windows.Forms.TextBox textBoxPath;
        public System.Windows.Forms.CheckBox checkBoxDublicates;
        public System.Windows.Forms.CheckBox checkBoxAddExtraInfo;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
