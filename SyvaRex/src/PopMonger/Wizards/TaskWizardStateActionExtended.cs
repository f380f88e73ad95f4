/*
 * Wizard state for the extended action-selection step. Back returns to the filter step that
 * matches the task type, and going back clears the chosen actions when a new task is being
 * created.
 */
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.PopMonger.Wizards
{
    class TaskWizardStateActionExtended : TaskWizardState
    {
        public TaskWizardStateActionExtended(IWizardItem wizard, TaskWizardWraper wraper) :
            base(wizard, wraper) { }

        public override void BackAction()
        {
            base.BackAction();
            // When editing, actions are kept; otherwise the else belongs to the inner if, so only
            // one task's action list is cleared, the confirmation task's for
            // subscribe-confirmation tasks.
            if (!_wraper.IsForEdit)
                if (IsConfirmationStep())
                    _wraper.ConfirmationTask.Actions.Clear();
                else
                    _wraper.Task.Actions.Clear();
            _wraper.FromPage = States.TaskStepSelectActionExtended;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override string Back
        {
            get
            {
                if (!IsConfirmationStep())
                    return States.TaskStepSelectFilter;
                else
                    return States.TaskStepSelectFilterConfirmation;
            }
        }

        public override string Next
        {
            get
            {
                return "";
            }
        }

        private bool IsConfirmationStep()
        {
            return _wraper.GuiWizardTaskType == GuiWizardTaskType.SubscribeConfirmation;
        }
    }
}
