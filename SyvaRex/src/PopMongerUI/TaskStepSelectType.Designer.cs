namespace SyvaRex.PopMongerUI
{
    partial class TaskStepSelectType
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
            this.textBoxTaskName = new System.Windows.Forms.TextBox();
            this.labelTaskName = new System.Windows.Forms.Label();
            this.radioButtonManageFailures = new System.Windows.Forms.RadioButton();
            this.radioButtonUnSubscribe = new System.Windows.Forms.RadioButton();
            this.radioButtonSubscribe = new System.Windows.Forms.RadioButton();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.checkBoxAddConfirmation = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTaskName
            // 
            this.textBoxTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxTaskName.Location = new System.Drawing.Point(126, 24);
            this.textBoxTaskName.MaxLength = 500;
            this.textBoxTaskName.Name = "textBoxTaskName";
            this.textBoxTaskName.Size = new System.Drawing.Size(230, 20);
            this.textBoxTaskName.TabIndex = 1;
            // 
            // labelTaskName
            // 
            this.labelTaskName.AutoSize = true;
            this.labelTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTaskName.Location = new System.Drawing.Point(19, 25);
            this.labelTaskName.Name = "labelTaskName";
            this.labelTaskName.Size = new System.Drawing.Size(89, 17);
            this.labelTaskName.TabIndex = 0;
            this.labelTaskName.Text = "Task Name";
            // 
            // radioButtonManageFailures
            // 
            this.radioButtonManageFailures.AutoSize = true;
            this.radioButtonManageFailures.Checked = true;
            this.radioButtonManageFailures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonManageFailures.Location = new System.Drawing.Point(16, 27);
            this.radioButtonManageFailures.Name = "radioButtonManageFailures";
            this.radioButtonManageFailures.Size = new System.Drawing.Size(145, 17);
            this.radioButtonManageFailures.TabIndex = 0;
            this.radioButtonManageFailures.TabStop = true;
            this.radioButtonManageFailures.Text = "Manage message failures";
            this.radioButtonManageFailures.UseVisualStyleBackColor = true;
            this.radioButtonManageFailures.CheckedChanged += new System.EventHandler(this.radioButtonManageFailures_CheckedChanged);
            // 
            // radioButtonUnSubscribe
            // 
            this.radioButtonUnSubscribe.AutoSize = true;
            this.radioButtonUnSubscribe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonUnSubscribe.Location = new System.Drawing.Point(16, 50);
            this.radioButtonUnSubscribe.Name = "radioButtonUnSubscribe";
            this.radioButtonUnSubscribe.Size = new System.Drawing.Size(228, 17);
            this.radioButtonUnSubscribe.TabIndex = 1;
            this.radioButtonUnSubscribe.Text = "Process  unsubscribe and remove requests";
            this.radioButtonUnSubscribe.UseVisualStyleBackColor = true;
            this.radioButtonUnSubscribe.CheckedChanged += new System.EventHandler(this.radioButtonUnSubscribe_CheckedChanged);
            // 
            // radioButtonSubscribe
            // 
            this.radioButtonSubscribe.AutoSize = true;
            this.radioButtonSubscribe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonSubscribe.Location = new System.Drawing.Point(16, 73);
            this.radioButtonSubscribe.Name = "radioButtonSubscribe";
            this.radioButtonSubscribe.Size = new System.Drawing.Size(157, 17);
            this.radioButtonSubscribe.TabIndex = 2;
            this.radioButtonSubscribe.Text = "Process  subscribe requests";
            this.radioButtonSubscribe.UseVisualStyleBackColor = true;
            this.radioButtonSubscribe.CheckedChanged += new System.EventHandler(this.radioButtonSubscribe_CheckedChanged);
            // 
            // radioButtonCustom
            // 
            this.radioButtonCustom.AutoSize = true;
            this.radioButtonCustom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonCustom.Location = new System.Drawing.Point(16, 119);
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.Size = new System.Drawing.Size(176, 17);
            this.radioButtonCustom.TabIndex = 3;
            this.radioButtonCustom.Text = "Custom (edit new task manually)";
            this.radioButtonCustom.UseVisualStyleBackColor = true;
            this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
            // 
            // checkBoxAddConfirmation
            // 
            this.checkBoxAddConfirmation.AutoSize = true;
            this.checkBoxAddConfirmation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxAddConfirmation.Location = new System.Drawing.Point(44, 96);
            this.checkBoxAddConfirmation.Name = "checkBoxAddConfirmation";
            this.checkBoxAddConfirmation.Size = new System.Drawing.Size(148, 17);
            this.checkBoxAddConfirmation.TabIndex = 4;
            this.checkBoxAddConfirmation.Text = "Add confirmation handling";
            this.checkBoxAddConfirmation.UseVisualStyleBackColor = true;
            this.checkBoxAddConfirmation.CheckedChanged += new System.EventHandler(this.checkBoxAddConfirmation_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonUnSubscribe);
            this.groupBox1.Controls.Add(this.checkBoxAddConfirmation);
            this.groupBox1.Controls.Add(this.radioButtonManageFailures);
            this.groupBox1.Controls.Add(this.radioButtonCustom);
            this.groupBox1.Controls.Add(this.radioButtonSubscribe);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(22, 76);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(334, 157);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "This task should";
            // 
            // TaskStepSelectType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxTaskName);
            this.Controls.Add(this.labelTaskName);
            this.Name = "TaskStepSelectType";
            this.Size = new System.Drawing.Size(384, 248);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBoxTaskName;
        private System.Windows.Forms.Label labelTaskName;
        private System.Windows.Forms.RadioButton radioButtonManageFailures;
        private System.Windows.Forms.RadioButton radioButtonUnSubscribe;
        private System.Windows.Forms.RadioButton radioButtonSubscribe;
        private System.Windows.Forms.RadioButton radioButtonCustom;
        private System.Windows.Forms.CheckBox checkBoxAddConfirmation;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
