/*
 * Lets the user edit, one subject per line, the application-settings list of message subjects that
 * count as delivery failures. Activate empties the text box and the change tracking, and Show then
 * fills the box from the stored list and resets tracking. Apply turns the box text back into list
 * entries, replaces the stored list and saves the user settings. Each text change re-evaluates the
 * Apply button.
 */
using System;
using System.Text;
using System.Windows.Forms;

using SyvaRex.Components;
using SyvaRex.Helpers;
using SyvaRex.Resources;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;
using Rensalio.ProjectSettings;
using System.Xml.Serialization;

namespace SyvaRex.Settings
{
    public partial class BounceFailWizardPage : BaseUserControl, IWizardItem, IObjectEditor
	{
		public BounceFailWizardPage(IServiceProvider provider)
		{
			InitializeComponent();
			_serviceProvider = provider;
            this.ActiveControl = richTextBoxFailures;
		}

        /// <summary>
        /// True when ControlsChecker finds a difference in the tracked controls; both
        /// SetDefaultValues and Apply reset this tracking.
        /// </summary>
        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }
		
        public void Show(object obj)
        {
            if (!(obj is BounceFailStub))
            {
                throw new ArgumentException("obj hasn't BounceFailStub type.");
            }

            _wizard.SetPage(States.BounceFailList);
            UpdateData();
            UpdateControlsChecking();
            SkipDetection();
        }

        /// <summary>
        /// Back and Next are shown but disabled, and only Apply is enabled, so the page is used
        /// only by editing and applying.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            _edit = true;
            _active = true;
            info.CanBack = false;
            info.CanNext = false;
            info.CanApply = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;

            info.TabName = "ribbonSettingsTab";

            info.Chunks.Clear();
            info.Name = States.BounceFailList;
            info.DisplayName = States.BounceFailList;
            info.OnlineHelp = UrlHelp.SettingsBounceFailuresListPage;

            SetDefaultValues();
        }

        public bool NextAction()
        {
            return true;
        }

        public bool BackAction()
        {
            return true;
        }

        public void Apply()
        {
            // Trimming drops the line break that UpdateData's AppendLine leaves after the last
            // entry. For example, ["a","b"] loads as "a\r\nb\r\n", which trims to "a\r\nb" and
            // splits back into ["a","b"].
            string text = richTextBoxFailures.Text.Trim();

            ApplicationSettingService service = _serviceProvider.GetService(typeof(Rensalio.ProjectSettings.IApplicationSettingService)) as Rensalio.ProjectSettings.ApplicationSettingService;
            // The list is cleared before any check, so an empty box saves an empty list.
            service.ApplicationSettings.FailuresList.Clear();            
            if (!string.IsNullOrEmpty(text))
            {
                // Both "\r\n" and a bare "\n" count as line breaks, because all breaks become "\n"
                // before splitting.
                text = text.Replace("\r\n", "\n");
                string[] failures = text.Split('\n');
                foreach (string failure in failures)
                {
                    service.ApplicationSettings.FailuresList.Add(failure);
                }
            }
            service.SetUserSettings();

			// These are the same change-tracking calls that Show makes, so after a save the page
			// counts as freshly loaded.
			ClearError();
            UpdateControlsChecking();
			SkipDetection();
        }

        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// Next and Back both name this page's own state, so the page has no neighbours.
        /// </summary>
        public string Next
        {
            get { return States.BounceFailList; }
        }

        public string Back
        {
            get { return States.BounceFailList; }
        }

        #region Service methods

        private void SetDefaultValues()
        {
            richTextBoxFailures.Clear();

            _controlsDic.Clear();
            _wizard.ErrorMessageLabel.Visible = false;
        }

        private void UpdateData()
        {
            ApplicationSettingService service = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

            // With no service or settings, the box keeps whatever SetDefaultValues left in it.
            if(service == null) return;
            if(service.ApplicationSettings == null) return;

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < service.ApplicationSettings.FailuresList.Count; i++)
            {
                builder.AppendLine(service.ApplicationSettings.FailuresList[i]);
            }

            richTextBoxFailures.Text = builder.ToString();
        }

        #endregion

        private void richTextBoxFailures_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        #region IWizardItem Members


        public string WizardEntityName
        {
            get { return null; }
        }

        #endregion
    }
}
