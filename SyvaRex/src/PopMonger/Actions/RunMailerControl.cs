/*
 * Editor for a run-mailer action holding one project path. The browse button fills the path from a
 * dialog and edits raise OnControlChange. ValidateData must pass before SetAction writes the
 * trimmed path and a SID onto the action, and UpdateContent shows a saved action's path.
 */
using System;
using System.Windows.Forms;
using SyvaRex.PopMonger.Actions;
using System.IO;
using Rensalio.PopMonger.Actions;
using Rensalio.Common.Helpers;

namespace SyvaRex.PopMonger.Actions
{
    /// <summary>
    /// Controls for RunMailerAction
    /// </summary>
    public partial class RunMailerControl : ParentActionControl
    {
        public RunMailerControl(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
            SetDefaultValues();
        }

        public override void SetDefaultValues()
        {
            tbCommandLine.Clear();
        }

        #region Validation

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A chosen file that no longer exists gets a warning, and the previous text is
                // kept.
                if (!File.Exists(openFileDialog.FileName.Trim()))
                {
                    MessageBox.Show(
                        "Enter correct path to file.",
                        "Warning",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                tbCommandLine.Text = openFileDialog.FileName.Trim();
            }
        }
        private void tbCommandLine_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// Only existence is checked; an empty or blank box fails too, since File.Exists returns
        /// false for an empty path.
        /// </summary>
        public bool ValidateData()
        {
            if (!File.Exists(tbCommandLine.Text.Trim()))
            {
                OnErrorOcur(btnMailerProject, "Select existing path");
                tbCommandLine.Focus();
                return false;
            }
            return true;
        }

        public void SetAction(RunMailerAction action, String name, bool skip)
        {
            action.Name = name;
            action.SkipRemainingAction = skip;
            action.CommandPromt = tbCommandLine.Text.Trim();
            // The SID is taken from VistaHelper.DetectSid each time the action is saved, not from
            // the control.
            action.SID = VistaHelper.DetectSid();
        }

        public void UpdateContent(RunMailerAction action)
        {
            tbCommandLine.Text = action.CommandPromt;
        }

        #endregion
    }
}
