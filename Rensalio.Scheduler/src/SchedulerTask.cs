/*
 * Base class for one scheduled job: subclasses supply Run, and the class keeps its IDs, run state
 * and schedule. CalcNextTime derives NextTime from LastTime according to CheckMode. Scheduler
 * calls it after each run, and the Set methods choose the mode.
 */
using System;
using Rensalio.Common;
using Rensalio.Common.Scheduler;

namespace Rensalio.Scheduler
{
  using System.Diagnostics;

  [Serializable]
  public abstract class SchedulerTask : Rensalio.PopMonger.Commands.ICommand
  {

    /// <summary>
    /// A fresh ID unless replaced; ProjectID also starts as a new random GUID until it is set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _guid = Guid.NewGuid();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _parentGuid = Guid.NewGuid();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CheckMode _checkMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TaskState _state = TaskState.Stopped;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TimeSpan _interval;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime? _lastTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _nextTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name;


    public abstract void Run();

    #region Properties

    public TaskState State
    {
      get { return _state; }
      set { _state = value; }
    }

    public Guid TaskID
    {
      get { return _guid; }
      set { _guid = value; }
    }

    public Guid ProjectID
    {
      get { return _parentGuid; }
      set { _parentGuid = value; }
    }

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    public DateTime NextTime
    {
      get { return _nextTime; }
      set { _nextTime = value; }
    }

    public DateTime? LastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }

    public TimeSpan Interval
    {
      get { return _interval; }
      set { _interval = value; }
    }

    public CheckMode CheckMode
    {
      get { return _checkMode; }
      set { _checkMode = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Without a LastTime, the current time is used. Example: Period with a 15-minute Interval and
    /// LastTime 10:00 gives 10:15; Daily with LastTime 08:30 gives 08:30 the next day. Single gives
    /// now before its first run and DateTime.MaxValue after. Any other mode leaves NextTime
    /// unchanged.
    /// </summary>
    public void CalcNextTime()
    {
      DateTime lastTime = _lastTime ?? DateTime.Now;
      switch (CheckMode)
      {
        case CheckMode.Period:
          _nextTime = lastTime + Interval;
          break;
        case CheckMode.Daily:
          _nextTime = lastTime + new TimeSpan(1, 0, 0, 0);
          break;

        case CheckMode.Single:
          if (!_lastTime.HasValue)
            _nextTime = DateTime.Now;
          else
            _nextTime = DateTime.MaxValue;
          break;
      }
    }

    public void SetInterval(TimeSpan interval)
    {
      Interval = interval;
      CheckMode = CheckMode.Period;
      CalcNextTime();      
    }

    /// <summary>
    /// NextTime is taken as given, so the first run is at that time. Later runs are one day after
    /// the previous run finished, since Scheduler sets LastTime at the end of a run.
    /// </summary>
    public void SetDaily(DateTime time)
    {
      _nextTime = time;
      CheckMode = CheckMode.Daily;
    }

    /// <summary>
    /// Runs once at the given time; CalcNextTime then moves NextTime to DateTime.MaxValue.
    /// </summary>
    public void SetSingle(DateTime time)
    {
      _nextTime = time;
      CheckMode = CheckMode.Single;
    }

    #endregion

  }
}
