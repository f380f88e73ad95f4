using System;
using System.Runtime.CompilerServices;

using Rensalio.Common.Scheduler;

namespace Rensalio.Common
{
    public class SchedulerControlPointRepeater : MarshalByRefObject
    {
        private SchedulerEventHandler SchedulerEvent;
        private EventHandler LicenceEvent;
        private SchedulerProjectEventHandler projectDeletedEventHandler;

        /// <summary>
        /// Список событий Планировщика.
        /// </summary>
        public event SchedulerEventHandler TaskStateChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { SchedulerEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { SchedulerEvent -= value; }
        }

        /// <summary>
        /// Срабатывает при измении состояния лицензии.
        /// </summary>
        public event EventHandler LicenceChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { LicenceEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { LicenceEvent -= value; }
        }

        /// <summary>
        /// Срабатывает при удалении проекта.
        /// </summary>
        public event SchedulerProjectEventHandler ProjectDeleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { projectDeletedEventHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { projectDeletedEventHandler -= value; }
        }

        /// <summary>
        /// Удаляет всех подписчиков
        /// </summary>
        public void RemoveEvents()
        {
            if (SchedulerEvent != null)
                foreach (SchedulerEventHandler handler in SchedulerEvent.GetInvocationList())
                    SchedulerEvent -= handler;
            if (LicenceEvent != null)
                foreach (EventHandler handler in LicenceEvent.GetInvocationList())
                    LicenceEvent -= handler;
            if (projectDeletedEventHandler != null)
                foreach (SchedulerProjectEventHandler handler in projectDeletedEventHandler.GetInvocationList())
                    projectDeletedEventHandler -= handler;
        }

        /// <summary>
        /// Срабатывает в случае изменения состояния Задач проекта
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы события</param>
        public void RepeatEvent(object sender, SchedulerEventArgs e)
        {
            SchedulerEventHandler handler = this.SchedulerEvent;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Срабатывает при удалении проэкта.
        /// </summary>
        /// <param name="sender">Отправитель события.</param>
        /// <param name="e">Аргументы события.</param>
        public void RepeatProjectEvent(object sender, SchedulerProjectEventArgs e)
        {
            SchedulerProjectEventHandler handler = this.projectDeletedEventHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Срабатывает в случае выполнения некоторых действий со свойствами лицензии
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы события</param>
        public void RepeatLicenseEvent(object sender, EventArgs e)
        {
            EventHandler handler = this.LicenceEvent;
            if (handler != null) handler(this, e);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
