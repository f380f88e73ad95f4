/*
 * Serializable carrier for one project: the path of its project file, its ID, and the IDs of the
 * tasks to load. SchedulerControlPoint.AddProject reads all three.
 */
namespace Rensalio.Scheduler.HelperTypes
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;

  [Serializable]
  public class SchedProjectData
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _projectPath = "";
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _projectID = Guid.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Guid> _tasks = new List<Guid>();

    public string ProjectPath
    {
      get { return _projectPath; }
      set { _projectPath = value; }
    }

    public Guid ProjectID
    {
      get { return _projectID; }
      set { _projectID = value; }
    }

    /// <summary>
    /// There is only a getter, so callers fill the list in place.
    /// </summary>
    public List<Guid> Tasks
    {
      get { return _tasks; }
    } 
  }
}
