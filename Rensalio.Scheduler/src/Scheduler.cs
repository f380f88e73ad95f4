/*
 * Polls a set of registered tasks and runs each one on the thread pool once its NextTime has
 * passed. The instance hands itself to a CommandBrokerService as its command, and Start, Stop,
 * Pause, Resume and Dispose only forward to that broker. ICommand.Run is the loop that calls
 * Process every 200 ms. Tasks and worker threads sit in two collections, each guarded by its own
 * lock. After each run a task gets new LastTime and NextTime values, and the TaskStateChange event
 * reports them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Common;

namespace Rensalio.Scheduler
{
  using Rensalio.PopMonger.Commands;

  public class Scheduler : ICommand, IDisposable
  {

    #region Fields

    private Dictionary<Guid, SchedulerTask> _tasks = new Dictionary<Guid,SchedulerTask>();
    private CommandBrokerService _commandBroker = new CommandBrokerService();

    private List<Thread> _threads = new List<Thread>();

    private IServiceProvider _serviceProvider;
    private SchedulerEventHandler _taskStateChange;

    #endregion

    #region Constructors

    public Scheduler()
    {
      _commandBroker.Enqueue(this);
    }

    public Scheduler(IServiceProvider serviceProvider) : this()
    {
      _serviceProvider = serviceProvider;
    }

    #endregion

    #region Methods
    /// <summary>
    /// A second task whose ID is already registered is ignored, so the first one stays.
    /// </summary>
    public void Register(SchedulerTask task)
    {
      lock (_tasks)
      {
        if (_tasks.ContainsKey(task.TaskID))
          return;

        _tasks.Add(task.TaskID, task);
      }
    }

    /// <summary>
    /// This only stops future scheduling; a task already queued or running is not affected.
    /// </summary>
    public void Remove(Guid key)
    {
      lock (_tasks)
      {
        _tasks.Remove(key);
      }
    }

    public bool IsTaskExist(Guid guid)
    {
      bool res;
      lock (_tasks)
      {
        res = _tasks.ContainsKey(guid);
      }
      return res;
    }

    public SchedulerTask[] Tasks
    {
      get
      {
        lock (_tasks)
        {
          SchedulerTask[] tasks = new SchedulerTask[_tasks.Values.Count];
          _tasks.Values.CopyTo(tasks, 0);
          return tasks;
        }
      }
    }

    public void Start()
    {
      _commandBroker.Start();
    }

    public void Stop()
    {
      _commandBroker.Stop();
    }

    public void Pause()
    {
      _commandBroker.Pause();
    }

    public void Resume()
    {
      _commandBroker.Resume();
    }

    /// <summary>
    /// Aborting outside the lock lets each aborted thread's finally block take the lock and remove
    /// itself.
    /// </summary>
    public void StopTasks()
    {
      Thread[] threads;
      lock (_threads)
        threads = _threads.ToArray();
      foreach (Thread thread in threads)
        thread.Abort();
    }

    /// <summary>
    /// Works on a copy so that Register and Remove are not blocked while tasks are checked.
    /// </summary>
    private void Process()
    {
      List<SchedulerTask> taskList = new List<SchedulerTask>();

      lock (_tasks)
      {
        taskList.AddRange(_tasks.Values);
      }

      for (int i = 0; i < taskList.Count; i++)
      {
        if ((taskList[i].State == TaskState.Stopped) && IsInTime(taskList[i]))
        {
          // Marking the task Starting before queuing it keeps the next poll, 200 ms later, from
          // queuing it a second time, since only Stopped tasks are picked.
          taskList[i].State = TaskState.Starting;
          ThreadPool.QueueUserWorkItem(new WaitCallback(RunTask), taskList[i]);
        }
      }
    }

    /// <summary>
    /// Example: a NextTime of 10:00:00 is due at any poll from 10:00:00 on. A Single task has
    /// DateTime.MaxValue after its run and is never due again.
    /// </summary>
    private bool IsInTime(SchedulerTask task)
    {
      return task.NextTime <= DateTime.Now;
    }

    private void WriteToLog(Exception ex)
    {
      ILoggerService loggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
      if (loggerService != null)
        loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message));
    }

    private void RunTask(object state)
    {
      SchedulerTask task = (SchedulerTask)state;

      // Recorded so that StopTasks can abort this thread while the task runs.
      lock (_threads)
        _threads.Add(Thread.CurrentThread);
      try
      {
        task.State = TaskState.Started;
        task.Run();
        task.State = TaskState.Stopped;
      }
      catch (MailException e)
      {
        // Mail errors go to the logger service taken from the provider; every other exception,
        // including an abort, goes to SystemLog.
        WriteToLog(e);
      }
      catch (ThreadAbortException exce)
      {
        SystemLog.WriteToLog(exce);
      }
      catch (Exception e)
      {
        SystemLog.WriteToLog(e);
      }
      finally
      {
        lock (_threads)
          _threads.Remove(Thread.CurrentThread);
        // State goes back to Stopped only after NextTime is recalculated, so Process never sees a
        // Stopped task with its old, already passed NextTime.
        task.LastTime = DateTime.Now;
        task.CalcNextTime();
        OnTaskChange(task.TaskID, task.LastTime, task.NextTime);
        task.State = TaskState.Stopped;
      }
    }

    #endregion

    #region Properties
    public IServiceProvider ServiceProvider
    {
      get { return _serviceProvider; }
      set { _serviceProvider = value; }
    }

    #endregion

    #region ICommand Members

    void ICommand.Run()
    {
      //слушаем пока не заколдобим :)
      while (true)
      {
        Process();
        Thread.Sleep(200);
      }
      // ReSharper disable FunctionNeverReturns
    }
    // ReSharper restore FunctionNeverReturns

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      _commandBroker.Stop();
    }

    #endregion

    #region Events

    private void OnTaskChange(Guid guid, DateTime? lastTime, DateTime? nextTime)
    {
      SchedulerEventHandler changeEvent = _taskStateChange;
      if (changeEvent != null)
        changeEvent(this, new SchedulerEventArgs(guid, lastTime, nextTime));
    }

    #endregion

    #region Events
    public event SchedulerEventHandler TaskStateChange
    {
      add { lock (this) { _taskStateChange += value; } }
      remove { lock (this) { _taskStateChange -= value; } }
    }

    #endregion
  }
}
