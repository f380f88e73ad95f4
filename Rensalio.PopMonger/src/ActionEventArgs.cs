using System;
using Rensalio.PopMonger;


namespace Rensalio.PopMonger
{
    /// <summary>
    /// Action Events Arguments
    /// </summary>
    [Serializable]
    public class ActionEventArgs : EventArgs
    {
        private IAction _action;
        private CheckMailTask _task;

        /// <summary>
        /// Create Events Arguments
        /// </summary>
        public ActionEventArgs()
        {
        }
        /// <summary>
        /// Create Events Arguments
        /// </summary>
        /// <param name="action">Action</param>
        public ActionEventArgs(IAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException();
            }
            _action = action;
        }
        /// <summary>
        /// Create Events Arguments
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="task">Task</param>
        public ActionEventArgs(IAction action, CheckMailTask task)
        {
            if (action == null || task == null)
            {
                throw new ArgumentNullException();
            }
            _action = action;
            _task = task;
        }
        /// <summary>
        /// Gets action
        /// </summary>
        public IAction Action
        {
            get
            {
                return _action;
            }
        }
        /// <summary>
        /// Gets task
        /// </summary>
        public CheckMailTask Task
        {
            get
            {
                return _task;
            }
        }
    }
}
