/*
 * Holds one check mail task and one action for a wizard step. Both setters throw
 * ArgumentNullException on null, so once a value is assigned it can be replaced but never cleared.
 * The parameterless constructor leaves both fields null, so each getter returns null until its
 * setter has run.
 */
using Rensalio.PopMonger;
using SyvaRex.Components;
using SyvaRex.State;

namespace SyvaRex.PopMonger.HelpersTypes
{
    /// <summary>
    /// Wrapper for wizard checkMailTask action operations
    /// </summary>
    public class ActionWraper
    {
        /// <summary>
        /// Current check mail task
        /// </summary>
        private Rensalio.PopMonger.CheckMailTask _task;
        private Rensalio.PopMonger.IAction _action;

        /// <summary>
        /// Current entities
        /// </summary>
        public Rensalio.PopMonger.CheckMailTask Task
        {
            get { return this._task; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }

                this._task = value;
            }
        }

        public Rensalio.PopMonger.IAction Action
        {
            get { return _action; }
            set
            {
                if(value == null)
                {
                    throw new System.ArgumentNullException();
                }

                this._action = value;
            }
        }

        #region constructor

        public ActionWraper()
        {
        }

        #endregion
    }
}
