using System;
using System.Diagnostics;

namespace Rensalio.Scheduler
{
  /// <summary>
  /// Name and hint of a mailbox task, carried with a scheduled task to the client.
  /// </summary>
  [Serializable]
  public class TaskHintWrapper
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _taskName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _hint;

    public TaskHintWrapper(string taskName, string hint)
    {
      _taskName = taskName;
      _hint = hint;
    }

    public string TaskName
    {
      get { return _taskName; }
    }

    public string Hint
    {
      get { return _hint; }
    }
  }
}
