/*
 * Holds one scheduler project: a project file path, the tasks built from mailboxes in that file,
 * and a PopMonger that opens and saves the file. LoadTasks and UpdateTasks follow the same path:
 * they load user settings, make sure the PopMonger exists and has a logger, wait for the file to
 * be free and open it, then build a stopped PopMongerTask for each requested id that matches a
 * mailbox. Mailbox status events from the PopMonger set the matching task's state and are raised
 * again as TaskStateChange.
 */
using System;
using System.Collections.Generic;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using System.IO;
using Rensalio.ProjectSettings;
using System.Threading;
using System.Security;
using System.Diagnostics;

namespace Rensalio.Scheduler
{
    [Serializable]
    public class SchedulerProject
    {
        /// <summary>
        /// Being NonSerialized, this field is null after deserialization; InitMonger creates a new
        /// one when it is null.
        /// </summary>
        [NonSerialized]
        private PopMonger.PopMonger _popMonger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _projectId = Guid.NewGuid();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _projectFilePath = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SchedulerTask> _tasks = new List<SchedulerTask>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IServiceProvider _serviceProvider;

        public SchedulerProject(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            // The status handler is attached here and in InitMonger only when a new PopMonger is
            // created, so each PopMonger gets one subscription.
            _popMonger = new PopMonger.PopMonger(_serviceProvider);
            _popMonger.IsService = true;
            _popMonger.MailboxService.MailboxStatusChanged += MailboxStatusChanged;
        }

        private SchedulerEventHandler _schedulerEventHandler;
        /// <summary>
        /// Adding and removing handlers locks on this instance; MailboxStatusChanged copies the
        /// delegate before calling it.
        /// </summary>
        public event SchedulerEventHandler TaskStateChange
        {
            add { lock (this) { _schedulerEventHandler += value; } }
            remove { lock (this) { _schedulerEventHandler -= value; } }
        }

        public string ProjectFilePath
        {
            get { return _projectFilePath; }
            set { _projectFilePath = value; }
        }

        public Guid ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        public SchedulerTask[] Tasks
        {
            // Returns a copy, so callers cannot change the project's list through it.
            get { return _tasks.ToArray(); }
        }

        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
            set { _serviceProvider = value; }
        }

        public List<SchedulerTask> RawTasks
        {
            // Returns the live list, so a caller that adds or removes items changes this project's
            // tasks directly.
            get { return _tasks; }
        }

        /// <summary>
        /// Removes only the first task with the given id, under a lock on the list; an unknown id
        /// changes nothing.
        /// </summary>
        public void UnloadTask(Guid guid)
        {
            lock (_tasks)
            {
                for (int i = 0; i < _tasks.Count; i++)
                {
                    if (_tasks[i].TaskID == guid)
                    {
                        _tasks.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the ResetTime flag of the mailbox with this id, or false when no mailbox
        /// matches.
        /// </summary>
        public bool GetParametr(Guid taskID)
        {
            var mailbox = FindMailBox(taskID, _popMonger.MailboxService.Mailboxes);
            bool param = false;
            if (mailbox != null)
            {
                param = mailbox.MailboxInfo.ResetTime;
            }
            return param;
        }
        /// <summary>
        /// Формирует обновленный список задач
        /// </summary>
        /// <param name="savedTaskStateList">Состояния текущих задач</param>
        public void UpdateTasks(List<SavedTaskState> savedTaskStateList)
        {
            // With no file path nothing is loaded and the existing tasks stay as they are.
            if (string.IsNullOrEmpty(_projectFilePath))
            {
                return;
            }

            LoadSettings();

            InitMonger();

            // If the file cannot be opened, the method returns without adding any task.
            if (!LoadProject())
            {
                return;
            }
            
            for (var i = 0; i < savedTaskStateList.Count; i++)
            {
                var mailbox = FindMailBox(savedTaskStateList[i].TaskID, _popMonger.MailboxService.Mailboxes);
                if (mailbox != null)
                {
                   var task = new PopMongerTask();
                   task.ProjectID = _projectId;
                   task.PopMonger = _popMonger;
                   task.TaskID = savedTaskStateList[i].TaskID;
                   task.Name = mailbox.MailboxInfo.Name;
                   task.State = TaskState.Stopped;
                   task.CheckMode = mailbox.MailboxInfo.CheckMode;
                   CalculateTime(mailbox, ref task);
                   // The saved next run time is kept only if the interval and the reset flag still
                   // match what was saved; for example, a task saved with 5 minutes whose mailbox
                   // now says 10 keeps the newly calculated time.
                   if (savedTaskStateList[i].Check(task.Interval, GetParametr(task.TaskID)))
                       task.NextTime = savedTaskStateList[i].NextDateTime;                   

                    // If a task with this id already exists, the existing task is kept and this
                    // new one is dropped.
                    AddTask(task);
                }
            }
        }

        private void LoadSettings()
        {
            // The service is cast to the concrete ApplicationSettingService, and user settings are
            // loaded before the project file is opened.
            var appSettingService = _serviceProvider.GetService(typeof (IApplicationSettingService)) as ApplicationSettingService;
            appSettingService.GetUserSettings();
        }

        private void InitMonger()
        {
            if (_popMonger == null)
            {
                _popMonger = new PopMonger.PopMonger(_serviceProvider);
                _popMonger.IsService = true;
                _popMonger.MailboxService.MailboxStatusChanged += MailboxStatusChanged;
            }
            // The logger is set again on each load, even when the PopMonger already existed.
            _popMonger.LoggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
        }

        private bool LoadProject()
        {
            try
            {
                int i = 0;
                // Waits in steps of 250 ms; if the file is still open after 10 waits (2.5 seconds)
                // the load gives up with false. Any exception while waiting or opening also gives
                // false.
                while (FileHelper.IsFileOpen(_projectFilePath))
                {
                    Thread.Sleep(250);
                    i++;
                    if (i == 10)
                        return false;
                }

                _popMonger.Open(_projectFilePath);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void CalculateTime(Mailbox mailbox, ref PopMongerTask task)
        {
            // CheckTime is in minutes, and zero or below falls back to one minute; for example,
            // CheckTime 15 gives a 15-minute interval.
            if (mailbox.MailboxInfo.CheckTime > 0)
            {
                task.Interval = TimeSpan.FromMinutes(mailbox.MailboxInfo.CheckTime);
            }
            else
            {
                task.Interval = TimeSpan.FromMinutes(1); 
            }

            if (mailbox.MailboxInfo.ResetTime)
            {
                // With ResetTime set, the next time is calculated with no last run time at all.
                task.LastTime = null;
                task.CalcNextTime();
            }
            else
            {
                DateTime lastTime = mailbox.MailboxInfo.LastCheckTime;
                bool isLast = false;
                task.LastTime = mailbox.MailboxInfo.LastCheckTime;
                // If the last check plus the interval is already past, for example a last check at
                // 10:00 with 15 minutes and now 10:20, LastTime is cleared for CalcNextTime just
                // as in the reset case. It is then restored to 10:00 so the task still shows its
                // real last check. At 10:05 CalcNextTime works from LastTime 10:00.
                if (task.LastTime + task.Interval <= DateTime.Now)
                {
                    task.LastTime = null;
                    isLast = true;
                }
                task.CalcNextTime();
                if (isLast)
                    task.LastTime = lastTime;
            }
        }
        /// <summary>
        /// Сканирует выбранный файл проекта, вычитывает настройки и формирует список задач
        /// </summary>
        /// <param name="guidList">Идентификаторы ящиков</param>
        public void LoadTasks(List<Guid> guidList)
        {
            if (string.IsNullOrEmpty(_projectFilePath))
            {
                return;
            }

            LoadSettings();

            InitMonger();

            if (!LoadProject())
            {
                return;
            }

            // Ids with no matching mailbox in the opened file are skipped without notice.
            for (int i = 0; i < guidList.Count; i++)
            {
                var mailbox = FindMailBox(guidList[i], _popMonger.MailboxService.Mailboxes);
                if (mailbox != null)
                {
                    var task = new PopMongerTask();
                    task.ProjectID = _projectId;
                    task.PopMonger = _popMonger;
                    task.TaskID = guidList[i];
                    task.Name = mailbox.MailboxInfo.Name;
                    task.State = TaskState.Stopped;
                    task.CheckMode = mailbox.MailboxInfo.CheckMode;
                    CalculateTime(mailbox, ref task);
                   
                    AddTask(task);
                }
            }
        }

        private void AddTask(SchedulerTask task)
        {
            // Tasks are matched by TaskID, so the first task added for an id wins.
            var coincident = _tasks.Find(taskS => taskS.TaskID == task.TaskID);
            if (coincident == null)
                _tasks.Add((task));
        }
        public void Save()
        {
            // Nothing is saved while there is no PopMonger, as after deserialization before any
            // load.
            if (_popMonger == null)
            {
                return;
            }
            _popMonger.Save();
        }

        private Mailbox FindMailBox(Guid guid, System.Collections.ObjectModel.ReadOnlyCollection<Mailbox> collection)
        {
            // Searches the mailboxes one by one by MailboxId and returns null when none matches.
            foreach (Mailbox mailbox in collection)
            {
                if (mailbox.MailboxInfo.MailboxId == guid)
                {
                    return mailbox;
                }
            }
            return null;
        }

        /// <summary>
        /// Вызывает ивент об изменении состояния задачи
        /// </summary>
        public void MailboxStatusChanged(object sender, MailboxEventArgs e)
        {
            Guid guid = e.Mailbox.MailboxInfo.MailboxId; 

            TaskState state = e.Mailbox.State;

            // The delegate is copied first so that a handler removed between the null check and
            // the call cannot cause a null call.
            var handler = _schedulerEventHandler;

            // The task state is updated even with no subscribers, and the event is raised even
            // when no task has this id.
            SchedulerTask scTask = _tasks.Find(task => task.TaskID == guid);
            if (scTask != null)
            {
                scTask.State = state;
            }

            if (handler != null)
            {
                handler(this, new SchedulerEventArgs(guid, state));
            }
        }
    }
}
