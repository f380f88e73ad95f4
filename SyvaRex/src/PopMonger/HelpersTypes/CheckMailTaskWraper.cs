/*
 * A task and the part of it (task, filters or actions) the task page opens on.
 */
using System;
using Rensalio.PopMonger;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class CheckMailTaskWraper
    {
        private CheckMailTask _task;
        private CheckMailTaskWraperEnum _type;

        /// <summary>
        /// Current check mail task
        /// </summary>
        public CheckMailTask Task
        {
            get { return _task; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _task = value;
            }
        }

        /// <summary>
        /// Part of the task to show
        /// </summary>
        public CheckMailTaskWraperEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
