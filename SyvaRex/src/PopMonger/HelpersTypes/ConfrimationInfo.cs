/*
 * Pairs a check-mail task with a flag saying whether a confirmation task is in progress. The task
 * setter rejects null with ArgumentNullException.
 */
using System;
using Rensalio.PopMonger;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class ConfrimationInfo
    {
        private bool _isConfrimationTaskNow;

        private CheckMailTask _task;

        public CheckMailTask Task
        {
            get { return _task; }
            set
            {
                // Because value is already typed CheckMailTask, this test fails only for null.
                if (value is CheckMailTask == false)
                {
                    throw new ArgumentNullException();
                }
                _task = value;
            }
        }

        public bool Confirmation
        {
            get { return _isConfrimationTaskNow; }
            set { _isConfrimationTaskNow = value; }
        }

    }
}
