/*
 * Asks whether a new mailbox is made with the step-by-step wizard (Yes) or on the single mailbox
 * page (No); Cancel adds nothing. The public checkBox tells the caller not to ask again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyvaRex.PopMongerUI
{
    public class CheckMessageBox : Form
    {
        private Label labelQuestion;
        private PictureBox pictureBoxIcon;
        public CheckBox checkBox;
        private Button buttonYes;
        private Button buttonNo;
        private Button buttonCancel;

        public CheckMessageBox()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelQuestion = new Label();
            this.pictureBoxIcon = new PictureBox();
            this.checkBox = new CheckBox();
            this.buttonYes = new Button();
            this.buttonNo = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Image = SystemIcons.Question.ToBitmap();
            this.pictureBoxIcon.Location = new Point(12, 12);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new Size(32, 32);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new Point(56, 12);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new Size(300, 44);
            this.labelQuestion.TabIndex = 1;
            this.labelQuestion.Text = "Do you want to use the wizard to create the new mailbox?\r\n(Choose No to enter all mailbox settings on one page.)";
            // 
            // checkBox
            // 
            this.checkBox.AutoSize = true;
            this.checkBox.Location = new Point(56, 62);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new Size(180, 17);
            this.checkBox.TabIndex = 2;
            this.checkBox.Text = "Do not show this message again";
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // buttonYes
            // 
            this.buttonYes.DialogResult = DialogResult.Yes;
            this.buttonYes.Location = new Point(119, 92);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(75, 23);
            this.buttonYes.TabIndex = 3;
            this.buttonYes.Text = "Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = DialogResult.No;
            this.buttonNo.Location = new Point(200, 92);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(75, 23);
            this.buttonNo.TabIndex = 4;
            this.buttonNo.Text = "No";
            this.buttonNo.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(281, 92);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // CheckMessageBox
            // 
            this.AcceptButton = this.buttonYes;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(368, 127);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.pictureBoxIcon);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Mailbox";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
