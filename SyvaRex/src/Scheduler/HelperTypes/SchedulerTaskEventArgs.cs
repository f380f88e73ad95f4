/*
 * Event data that carries one SchedulerTask, fixed at construction and exposed read-only.
 */
using System;
using Rensalio.Scheduler;

namespace SyvaRex.Scheduler.HelperTypes
{
    [Serializable]
    public class SchedulerTaskEventArgs : EventArgs
    {
        private SchedulerTask _schedulerTask;
        public SchedulerTaskEventArgs(SchedulerTask task)
        {
            _schedulerTask = task;
        }

        public SchedulerTask SchedulerTask
        {
            get { return _schedulerTask; }
        }
    }
}
