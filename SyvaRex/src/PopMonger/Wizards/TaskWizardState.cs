/*
 * One step of the task wizard: where Back and Next lead from a page, and what the step records on
 * the wizard wrapper when the user leaves it in either direction.
 */
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;

namespace SyvaRex.PopMonger.Wizards
{
    public abstract class TaskWizardState
    {
        /// <summary>
        /// Page of the step
        /// </summary>
        protected IWizardItem _wizard;

        /// <summary>
        /// Wrapper of the task being built
        /// </summary>
        protected TaskWizardWraper _wraper;

        protected TaskWizardState(IWizardItem wizard, TaskWizardWraper wraper)
        {
            _wizard = wizard;
            _wraper = wraper;
        }

        public virtual void BackAction()
        {
            _wraper.MovType = MovementType.Back;
        }

        public virtual void NextAction()
        {
            _wraper.MovType = MovementType.Next;
        }

        public abstract string Back { get; }

        public abstract string Next { get; }
    }
}
