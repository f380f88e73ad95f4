/*
 * Passes a task name to event handlers and lets a handler set Cancel to ask the raiser to drop an
 * action that needs confirmation.
 */
using System;

namespace Rensalio.Common.Tasks
{
    [Serializable]
    public class TaskNameEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Указывает, нужно ли отменить действие, требующее подтверждений.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Имя задачи.
        /// </summary>
        string _taskName = "";
        #endregion

        #region Constructors
        /// <summary>
        /// With the parameterless constructor TaskName is the empty string rather than null.
        /// </summary>
        public TaskNameEventArgs(){}
        public TaskNameEventArgs(string name)
        {
            _taskName = name;
        }
        #endregion

        #region Data access methods
        /// <summary>
        /// TaskName is read-only after construction; Cancel starts false and any handler may set
        /// it, the last write winning.
        /// </summary>
        public string TaskName
        {
            get
            {
                return _taskName;
            }
        }
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
        #endregion
    }
}
