/*
 * Carries an existing task to the task wizard, which opens it for editing.
 */
using System;
using Rensalio.PopMonger;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class TaskWizardWrapperShow
    {
        private readonly CheckMailTask _innerTask;

        public TaskWizardWrapperShow(CheckMailTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            _innerTask = task;
        }

        /// <summary>
        /// Task to edit
        /// </summary>
        public CheckMailTask InnerTask
        {
            get { return _innerTask; }
        }
    }
}
