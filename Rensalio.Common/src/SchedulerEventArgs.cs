/*
 * Describes a scheduler task event in one of two shapes chosen by the constructor: a state change
 * or a time update. EventType tells a reader which fields are meaningful.
 */
using System;

namespace Rensalio.Common
{
    /// <summary>
    /// Аргументы события
    /// </summary>
    [Serializable]
    public sealed class SchedulerEventArgs : EventArgs
    {
        private ScheduleEventType _type;
        private Guid _taskID;
        private TaskState _taskState;
        private DateTime? _lastTime;
        private DateTime? _nextTime;

        public Guid TaskID
        {
            get{return _taskID;}
            set{_taskID = value;}
        }
        public TaskState TaskState
        {
            get{return _taskState;}
            set{_taskState = value;}
        }
        public DateTime? LastTime
        {
            get{return _lastTime;}
            set{_lastTime = value;}
        }
        public DateTime? NextTime
        {
            get{return _nextTime;}
            set{_nextTime = value;}
        }
        public ScheduleEventType EventType
        {
            get{return _type;}
            set{_type = value;}
        }

        /// <summary>
        /// State shape: LastTime and NextTime stay null, since nullable fields default to null.
        /// </summary>
        public SchedulerEventArgs(Guid guid, TaskState taskState)
        {
            _type = ScheduleEventType.State;
            _taskID = guid;
            _taskState = taskState;
        }
        /// <summary>
        /// Time shape: TaskState keeps the enum's default zero value, so a reader must check
        /// EventType before relying on it.
        /// </summary>
        public SchedulerEventArgs(Guid guid, DateTime? lastTime, DateTime? nextTime)
        {
            _type = ScheduleEventType.Time;
            _taskID = guid;
            _lastTime = lastTime;
            _nextTime = nextTime;
        }
    }
}
