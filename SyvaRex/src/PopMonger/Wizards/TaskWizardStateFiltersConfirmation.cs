/*
 * Wizard step for choosing the filters of a confirmation task. Back and next both record this page
 * as the wrapper's FromPage and hand the wrapper to the wizard as its current object; next then
 * moves to the extended action step.
 */
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.PopMonger.Wizards
{
    class TaskWizardStateFiltersConfirmation : TaskWizardState
    {
        public TaskWizardStateFiltersConfirmation(IWizardItem wizard, TaskWizardWraper wraper)
            : base(wizard, wraper)
        {
        }

        public override void BackAction()
        {
            base.BackAction();
            _wraper.FromPage = States.TaskStepSelectFilterConfirmation;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override void NextAction()
        {
            base.NextAction();
            // When creating a new task, existing actions are cleared so the action step starts
            // empty; when editing, they are kept.
            if (!_wraper.IsForEdit)
                _wraper.ConfirmationTask.Actions.Clear();
            _wraper.FromPage = States.TaskStepSelectFilterConfirmation;
            _wizard.Wizard.CurrentObject = _wraper;
            _wizard.Wizard.SetPage(States.TaskStepSelectActionExtended);
        }

        public override string Back
        {
            get { return States.TaskStepReplyWithText; }
        }

        public override string Next
        {
            get { return ""; }
        }


    }
}
