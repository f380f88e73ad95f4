/*
 * Carries the identifier of one scheduler project as event data; being serializable, it can be
 * passed across remoting boundaries.
 */
using System;

namespace Rensalio.Common.Scheduler
{
    [Serializable]
    public sealed class SchedulerProjectEventArgs : EventArgs
    {
        private Guid _projectID;

        public Guid ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }

        public SchedulerProjectEventArgs(Guid guid)
        {
            _projectID = guid;
        }
    }
}
