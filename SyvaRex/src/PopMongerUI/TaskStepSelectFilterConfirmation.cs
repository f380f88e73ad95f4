/*
 * Confirmation variant of the filter-selection wizard page for subscribe-confirmation tasks. On
 * activation it takes the task wrapper from the wizard, builds a confirmation filter state around
 * it, sets up the page menu and loads values. The overrides fix the confirmation flag, the filter
 * name, default texts and labels, and decide when defaults apply.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.Resources;
using SyvaRex.State;
using Rensalio.Common;
using Rensalio.PopMonger;
using Rensalio.Common.LicenceManager;

namespace SyvaRex.PopMongerUI
{
    [EditableWizard]
    public class TaskStepSelectFilterConfirmation : TaskStepSelectFilterBase
    {
        #region Constructors

        public TaskStepSelectFilterConfirmation(IServiceProvider provider) : base(provider)
        {
        }

        #endregion

        #region Activate

        public override void Activate(WizardPageInfo info)
        {
            // The wrapper must be read before the state and menu are built, since both use it; the
            // menu step runs after the display name is set here, so the page finally shows Step 4.
            base.Activate(info);
            info.Name = States.TaskStepSelectFilterConfirmation;
            info.DisplayName = "Step 2";
            _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;
            _state = new TaskWizardStateFiltersConfirmation(this, _taskWizardWrapper);
            InstalPageMenu(info);
            SetValues();
            UpdateControlsChecking();
        }

        #endregion

        #region Helpers

        protected override void InstalPageMenu(WizardPageInfo info)
        {
            base.InstalPageMenu(info);
            info.DisplayName = "Step 4";
            info.OnlineHelp = UrlHelp.TasksSubscribeRequestsPage;
            // Back Items
            info.BackItems.Add(
                new WizardPageInfo(
                    States.TaskStepSelectFilter,
                    "Step 2",
                    PathItemType.Wizard,
                    _taskWizardWrapper,
                    CommandType.Add));
            // Back items list the two earlier steps in order, each pointing at the same wrapper.
            info.BackItems.Add(
                new WizardPageInfo(
                    States.TaskStepReplyWithText,
                    "Step 3",
                    PathItemType.Wizard,
                    _taskWizardWrapper,
                    CommandType.Add));
        }

        protected override bool IsConfirmationStep()
        {
            return true;
        }

        /// <summary>
        /// Base defaults run first and the confirmation texts and labels after them, so the latter
        /// win wherever both set the same control.
        /// </summary>
        protected override void SetPageDefault()
        {
            base.SetPageDefault();
            SetConfirmationDefault();
        }

        /// <summary>
        /// True only when moving forward straight from the reply-with-text page; arriving by Back,
        /// or from any other page, gives false.
        /// </summary>
        protected override bool IsSetDefault()
        {
            return _taskWizardWrapper.MovType == MovementType.Next &&
                    _taskWizardWrapper.FromPage == States.TaskStepReplyWithText;
        }

        /// <summary>
        /// Every filter this page builds is named Confirmation.
        /// </summary>
        protected override void SetFilterName(IFilter filter)
        {
            filter.Name = "Confirmation";
        }

        private void SetConfirmationDefault()
        {
            //Set defauld confirmation filers
            tbBlock1.Text = "confirm@...";
            tbBlock2.Text = "Confirm, confirmation";
            tbBlock3.Text = "To confirm your subscription to our newsletter just reply";
            labelHeader.Text = "Subscribe Request Confirmation - Filters";
            SetLabels();
        }

        protected override void SetLabels()
        {
            labelFirstFilter.Text = LocaleManager.GetLocalizedString("FirstFilterConfirmation");
            labelSecondFilter.Text = LocaleManager.GetLocalizedString("SecondFilterConfirmation");
            labelThirdFilter.Text = LocaleManager.GetLocalizedString("ThirdFilterConfirmation");
        }
        #endregion
    }
}
