/*
 * A wizard page that asks the user to load the parent project before scheduler settings can be
 * changed. Activate disables Next and Apply and remembers the wizard's current object when it is a
 * ProjectWraper. The Load button finds the PopmongerUIManager and offers to save an unsaved or
 * changed current project; Cancel stops, otherwise Apply runs. Apply opens the remembered
 * project's path and switches the wizard to the Scheduler page. Wizard must be assigned before
 * Activate or Apply, since both use _wizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio;
using Rensalio.ProjectSettings;
using SyvaRex.Components;
using SyvaRex.Scheduler.HelperTypes;
using SyvaRex.State;
using SyvaRex.PopMonger.FilterControl.HelperTypes;
using Rensalio.Common;
using SyvaRex.PopMongerUI;

namespace SyvaRex.Scheduler
    {
    public partial class LoadProject : UserControl, IWizardItem
        {
        WizardControl _wizard;
        IServiceProvider _serviceProvider;
        bool _active;
        /// <summary>
        /// Set only by Activate when the current object is a ProjectWraper; otherwise it keeps any
        /// earlier value, possibly null.
        /// </summary>
        ProjectWraper _wraper;
        public LoadProject(IServiceProvider provider)
            {
            InitializeComponent();
            _serviceProvider = provider;
            }

        #region IWizardItem Members

        public bool Active
            {
            get { return _active; }
            set { _active = value; }
            }

        /// <summary>
        /// Next and Apply are shown but disabled and Back stays enabled, so this page is left
        /// through Back or the Load button.
        /// </summary>
        public void Activate(WizardPageInfo info)
            {
            _active = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;
            info.Name = States.SchedulerLoadProject;
            info.DisplayName = "Load project";
            info.TabName = "ribbonSchedulerTab";
            info.Chunks.Clear();

            if ((_wizard.CurrentObject as ProjectWraper) == null)
                return;
            _wraper = _wizard.CurrentObject as ProjectWraper;
            }

        public bool NextAction()
            {
            return true;
            }

        public bool BackAction()
            {
            return true;
            }

        /// <summary>
        /// Requires the provider to be the SyvaRexApplication. The project is opened only when
        /// _wraper is set, but the wizard moves to States.Scheduler either way.
        /// </summary>
        public void Apply()
            {
            _active = true;
            if (_wraper != null)
                (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.Open(_wraper.FullProjectPath);
            _wizard.SetPage(States.Scheduler);
            }

        public bool Change
            {
            get { return false; }
            }

        public bool Deactivate()
            {
            return true;
            }

        public string Next
            {
            get { return States.Scheduler; }
            }

        public string Back
            {
            // Reading this property also sets _active to true.
            get { _active = true; return States.Scheduler; }
            }

        public WizardControl Wizard
            {
            get { return _wizard; }
            set { _wizard = value; }
            }

        public string WizardEntityName
            {
            get { return null; }
            }

        #endregion

        /// <summary>
        /// An empty ProjectPath is treated as an unsaved project; otherwise IsProjectChange decides
        /// whether to ask. Yes saves first, No falls through to Apply without saving, and Cancel
        /// returns.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
            {
            PopmongerUIManager manager = (_serviceProvider as SyvaRexApplication).GetManager(typeof(PopmongerUIManager)) as PopmongerUIManager;
            if (manager == null)
                return;
            if (String.IsNullOrEmpty(manager.PopMonger.Setttings.ProjectPath))
                {
                DialogResult answer = MessageBox.Show("Current project wasn't saved. Do you want to save it now and load project for edit schedule task?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (answer)
                    {
                    case DialogResult.Yes: manager.PopMonger.Save(); break;
                    case DialogResult.Cancel: return;
                    }
                }
            else if (manager.PopMonger.IsProjectChange())
                {
                DialogResult answer = MessageBox.Show("Current project was changed. Do you want to save changes now and load project for edit schedule task?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (answer)
                    {
                    case DialogResult.Yes: manager.PopMonger.Save(); break;
                    case DialogResult.Cancel: return;
                    }
                }
            Apply();
            }
        }
    }
