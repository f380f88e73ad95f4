/*
 * Wizard state for the filter step of subscribe and unsubscribe tasks. Next leads to the action
 * step of the task type (the reply step first for a subscribe task with confirmation), Back to
 * the type step.
 */
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.PopMonger.Wizards
{
    class TaskWizardStateFilters : TaskWizardState
    {
        public TaskWizardStateFilters(IWizardItem wizard, TaskWizardWraper wraper)
            : base(wizard, wraper)
        {
        }

        public override void BackAction()
        {
            base.BackAction();
            _wraper.FromPage = States.TaskStepSelectFilter;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override void NextAction()
        {
            base.NextAction();
            _wraper.FromPage = States.TaskStepSelectFilter;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override string Back
        {
            get { return States.TaskStepSelectType; }
        }

        public override string Next
        {
            get
            {
                switch (_wraper.GuiWizardTaskType)
                {
                    case GuiWizardTaskType.Subscribe:
                        return States.TaskStepSelectActionExtended;
                    case GuiWizardTaskType.SubscribeConfirmation:
                        return States.TaskStepReplyWithText;
                    default:
                        return States.TaskStepSelectAction;
                }
            }
        }
    }
}
