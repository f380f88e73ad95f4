using System;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger;
using Rensalio.Common;

namespace Rensalio.Scheduler
{
    /// <summary>
    /// Описывает состояние задач для сохранения
    /// </summary>
    public class SavedTaskState
    {
        private Guid _taskID;
        private DateTime _nextDateTime;
        private bool _resetTime;
        private TimeSpan _interval;

        /// <summary>
        /// Интервал выполнения задачи
        /// </summary>
        public TimeSpan Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }
        /// <summary>
        /// Уникальный идентификатор задачи
        /// </summary>
        public Guid TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }
        /// <summary>
        /// Время следующего выполнения задачи
        /// </summary>
        public DateTime NextDateTime
        {
            get { return _nextDateTime; }
            set { _nextDateTime = value; }
        }
        /// <summary>
        /// Флаг сброса таймера
        /// </summary>
        public bool ResetTime
        {
            get { return _resetTime; }
            set { _resetTime = value; }
        }
        /// <summary>
        /// Создает экземпляр состояния задачи
        /// </summary>
        /// <param name="taskID">Идентификатор задачи</param>
        /// <param name="nextTime">Время следующего выполнения задачи</param>
        /// <param name="span">Интервал выполнения задачи</param>
        public SavedTaskState(Guid taskID, DateTime nextTime, TimeSpan span, bool resetTime)
        {
            _taskID = taskID;
            _nextDateTime = nextTime;
            _interval = span;
            _resetTime = resetTime;
        }
        /// <summary>
        /// Проверяет на равенство текущую задачу и интервал задачи
        /// </summary>
        /// <returns>В случае равенства - true, иначе false</returns>
        public bool Check(TimeSpan span, bool resetTime)
        {
            return (_interval == span && _resetTime == resetTime);
        }
    }
}
