/*
 * Editor for an add-sender-to-list action: the user picks a text file by dialog or by typing, and
 * sets two flags. Every edit raises OnControlChange. ValidateData must pass before SetAction
 * copies the trimmed path and the flags onto an action, while UpdateContent loads an existing
 * action back into the controls.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SyvaRex.PopMonger.Actions;
using Rensalio.Common;
using Rensalio.PopMonger.Actions;

namespace PopMongerFake.Controls
{
    public partial class AddSenderControl : ParentActionControl
    {
        public AddSenderControl(IServiceProvider serviceProvider) :
            base(serviceProvider)
        {
            InitializeComponent();
            SetDefaultValues();
        }

        /// <summary>
        /// Only an OK result replaces the path; cancelling leaves the typed text untouched.
        /// </summary>
        private void buttonSetPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = openFileDialog.FileName;
            }
        }

        public override void SetDefaultValues()
        {
            textBoxPath.Clear();
            checkBoxAddExtraInfo.Checked = false;
            checkBoxDublicates.Checked = false;
        }

        #region Validation

        private void checkBoxDublicates_CheckedChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void checkBoxAddExtraInfo_CheckedChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, reporting against the browse button
        /// and moving focus to the path box; a whitespace-only path counts as empty, and the
        /// extension test ignores case, so C:\list.Txt passes while C:\list.csv fails the third
        /// check.
        /// </summary>
        public bool ValidateData()
        {
            // Check path to file
            string path = textBoxPath.Text.Trim();
            if (String.IsNullOrEmpty(path))
            {
                OnErrorOcur(buttonSetPath, "Enter path to file");
                textBoxPath.Focus();
                return false;
            }
            if (!FileHelper.IsValidFilePath(path) || !File.Exists(path))
            {
                OnErrorOcur(buttonSetPath, "Enter correct path to file");
                textBoxPath.Focus();
                return false;
            }
            if (Path.GetExtension(path).ToUpper() != ".TXT")
            {
                OnErrorOcur(buttonSetPath, "File has invalid extention");
                textBoxPath.Focus();
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Name and skip flag come from the caller, not from this control.
        /// </summary>
        public void SetAction(AddSenderToListAction action, String name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;

            action.Path = textBoxPath.Text.Trim();
            action.AddExtraInfo = checkBoxAddExtraInfo.Checked;
            action.AllowDuplicates = checkBoxDublicates.Checked;            
        }

        /// <summary>
        /// The path is loaded untrimmed, exactly as stored on the action.
        /// </summary>
        public void UpdateContent(AddSenderToListAction action)
        {
            textBoxPath.Text = action.Path;
            checkBoxAddExtraInfo.Checked = action.AddExtraInfo;
            checkBoxDublicates.Checked = action.AllowDuplicates;
        }
    }
}
