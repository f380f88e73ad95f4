/*
 * Wizard state for the reply step of a subscribe task with confirmation: Next leads to the
 * confirmation filter step, Back to the filter step.
 */
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.PopMonger.Wizards
{
    class TaskWizardStateReplyWithText : TaskWizardState
    {
        public TaskWizardStateReplyWithText(IWizardItem wizard, TaskWizardWraper wraper)
            : base(wizard, wraper)
        {
        }

        public override void BackAction()
        {
            base.BackAction();
            _wraper.FromPage = States.TaskStepReplyWithText;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override void NextAction()
        {
            base.NextAction();
            _wraper.FromPage = States.TaskStepReplyWithText;
            _wizard.Wizard.CurrentObject = _wraper;
        }

        public override string Back
        {
            get { return States.TaskStepSelectFilter; }
        }

        public override string Next
        {
            get { return States.TaskStepSelectFilterConfirmation; }
        }
    }
}
