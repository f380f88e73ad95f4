/*
 * A wizard state for the action-selection step. Going back clears a new task's actions, but not an
 * edited one's, records this step as the page left and hands the wrapper back to the wizard. Back
 * leads to the filter step, or to the type step for ManageFailures tasks, and Next leads to
 * Inbound.
 */
using SyvaRex.State;

#pragma warning disable 105

namespace SyvaRex.PopMonger.Wizards
{
    class TaskWizardStateAction : TaskWizardState
    {
        public TaskWizardStateAction(Components.IWizardItem wizard, HelpersTypes.TaskWizardWraper wraper)
            : base(wizard, wraper)
        {
        }

        public override void BackAction()
        {
            base.BackAction();

            if (!_wraper.IsForEdit)
            {
                _wraper.Task.Actions.Clear();
            }
            _wraper.FromPage = States.TaskStepSelectAction;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override string Back
        {
            get
            {
                return _wraper.GuiWizardTaskType != GuiWizardTaskType.ManageFailures? States.TaskStepSelectFilter : States.TaskStepSelectType;
            }
        }

        public override string Next
        {
            get
            {
                return States.Inbound;
            }
        }
    }
}
#pragma warning restore 105
