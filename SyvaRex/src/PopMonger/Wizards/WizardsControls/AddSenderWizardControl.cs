/*
 * Wizard part of the add-sender-to-list action: the text file the sender's address is added to.
 * ValidateData must pass before GetAction builds the action.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rensalio.Common;
using Rensalio.PopMonger.Actions;

namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
    public class AddSenderWizardControl : BaseWizardControl
    {
        private Label labelPath;
        private TextBox textBoxPath;
        private Button buttonSetPath;
        private OpenFileDialog openFileDialog;

        public AddSenderWizardControl()
        {
            InitializeComponent();
        }

        public void SetDefaultValues()
        {
            textBoxPath.Clear();
            errorProvider.Clear();
        }

        public bool ValidateData()
        {
            string path = textBoxPath.Text.Trim();
            if (String.IsNullOrEmpty(path))
            {
                ShowError(buttonSetPath, "Enter path to file");
                textBoxPath.Focus();
                return false;
            }
            if (!FileHelper.IsValidFilePath(path) || !File.Exists(path))
            {
                ShowError(buttonSetPath, "Enter correct path to file");
                textBoxPath.Focus();
                return false;
            }
            if (Path.GetExtension(path).ToUpper() != ".TXT")
            {
                ShowError(buttonSetPath, "File has invalid extention");
                textBoxPath.Focus();
                return false;
            }
            return true;
        }

        public AddSenderToListAction GetAction()
        {
            AddSenderToListAction action = new AddSenderToListAction();
            action.Name = "Add sender to list";
            action.Path = textBoxPath.Text.Trim();
            return action;
        }

        public void UpdateContent(AddSenderToListAction action)
        {
            textBoxPath.Text = action.Path;
        }

        private void buttonSetPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = openFileDialog.FileName;
            }
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelPath = new Label();
            this.textBoxPath = new TextBox();
            this.buttonSetPath = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new Point(0, 6);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new Size(60, 13);
            this.labelPath.TabIndex = 0;
            this.labelPath.Text = "Path to file:";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new Point(95, 3);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(325, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.TextChanged += new EventHandler(this.textBoxPath_TextChanged);
            // 
            // buttonSetPath
            // 
            this.buttonSetPath.Location = new Point(426, 3);
            this.buttonSetPath.Name = "buttonSetPath";
            this.buttonSetPath.Size = new Size(29, 20);
            this.buttonSetPath.TabIndex = 2;
            this.buttonSetPath.Text = "...";
            this.buttonSetPath.UseVisualStyleBackColor = true;
            this.buttonSetPath.Click += new EventHandler(this.buttonSetPath_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // AddSenderWizardControl
            // 
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonSetPath);
            this.Name = "AddSenderWizardControl";
            this.Size = new Size(498, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
