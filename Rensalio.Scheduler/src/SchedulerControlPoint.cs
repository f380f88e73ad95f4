/*
 * Remotable front end that keeps one SchedulerProject and one FileSystemWatcher per project ID and
 * registers the projects' tasks with a single Scheduler. Adding a project loads its tasks,
 * registers them and starts watching its project file. Edits to the file reload the tasks, a
 * rename retargets the watcher, and a deletion or a changed project ID removes the project. Task
 * state changes and project removals are passed on to subscribers asynchronously. Both
 * dictionaries are guarded by one static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log;
using Rensalio.Common.LicenceManager;
using Rensalio.Common.Scheduler;
using Rensalio.Mail.Common;
using Rensalio.Scheduler.HelperTypes;
using Rensalio.ProjectSettings;

namespace Rensalio.Scheduler
{
  public sealed class SchedulerControlPoint : MarshalByRefObject, ISchedulerController
  {
    #region Fields

    private Dictionary<Guid, SchedulerProject> _projects = new Dictionary<Guid, SchedulerProject>();
    private Dictionary<Guid, FileSystemWatcher> _watchers = new Dictionary<Guid, FileSystemWatcher>();
    private Scheduler _scheduler;
    private IServiceProvider _serviceProvider;
    /// <summary>
    /// Static, so every instance of this class locks on the same object.
    /// </summary>
    private static object _syncObject = new object();

    #endregion

    #region events

    public event SchedulerEventHandler TaskStateChange;
    public event SchedulerProjectEventHandler ProjectDeleted;

    #endregion

    #region Constructors

    /// <summary>
    /// The scheduler starts with no service provider; setting ServiceProvider later passes one on.
    /// </summary>
    public SchedulerControlPoint()
    {
      _scheduler = new Scheduler();

      _scheduler.TaskStateChange += new SchedulerEventHandler(scheduler_TaskStateChange);
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// Returning null gives the remoting lease no expiry, so the object stays alive for remote
    /// clients.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    #endregion

    #region ISchedulerController Members

    public Scheduler Scheduler
    {
      get { return _scheduler; }
      set { _scheduler = value; }
    }

    public IServiceProvider ServiceProvider
    {
      get { return _serviceProvider; }
      set
      {
        _serviceProvider = value;
        _scheduler.ServiceProvider = value;
      }
    }

    public bool IsTaskExist(Guid guid)
    {
      return _scheduler.IsTaskExist(guid);
    }

    public SchedulerProject GetProject(Guid guid)
    {
      lock (_syncObject)
      {
        if (!_projects.ContainsKey(guid))
          return null;

        return _projects[guid];
      }
    }

    public bool AddProject(SchedProjectData data, out string response)
    {
      response = String.Empty;
      lock (_syncObject)
      {
        if (_projects.ContainsKey(data.ProjectID))
        {
          // Only tasks past the old count are registered, which assumes LoadTasks appends new
          // tasks after the existing ones. For example, 3 tasks before and 5 after registers
          // indexes 3 and 4.
          int oldCount = _projects[data.ProjectID].Tasks.Length;
          _projects[data.ProjectID].LoadTasks(data.Tasks);
          for (int i = oldCount; i < _projects[data.ProjectID].Tasks.Length; i++)
            _scheduler.Register(_projects[data.ProjectID].Tasks[i]);
        }
        else
        {
          // The provider goes to both the constructor and the property. The project's task events
          // are routed to the same client notification as the scheduler's.
          SchedulerProject project = new SchedulerProject(_serviceProvider);
          project.ServiceProvider = _serviceProvider;
          project.ProjectFilePath = data.ProjectPath;
          project.ProjectId = data.ProjectID;
          project.TaskStateChange += new SchedulerEventHandler(scheduler_TaskStateChange);
          project.LoadTasks(data.Tasks);
          _projects.Add(project.ProjectId, project);

          for (int i = 0; i < project.Tasks.Length; i++)
            _scheduler.Register(project.Tasks[i]);

          // If the watcher cannot be set up, for example because the directory of the path does
          // not exist, every step of the add is undone and the error message is returned in
          // response.
          try
          {
            AddWatcher(project.ProjectId, project.ProjectFilePath);
          }
          catch (Exception e)
          {
            for (int i = 0; i < project.Tasks.Length; i++)
              _scheduler.Remove(project.Tasks[i].TaskID);
            _projects.Remove(project.ProjectId);
            // AddWatcher stores the watcher before setting its path, so a half-configured watcher
            // may be present here and is disposed.
            if (_watchers.ContainsKey(project.ProjectId))
              _watchers[project.ProjectId].Dispose();
            _watchers.Remove(project.ProjectId);

            response = e.Message;
            return false;
          }
        }
      }
      // Also reached for an existing project, so reloading tasks into it counts as success.
      return true;
    }

    private void AddWatcher(Guid projectID, string path)
    {
      // Watches the file's directory, filtered to the file's name. Deletes, renames and edits all
      // go to UpdateFromProjectFile on a thread-pool thread.
      FileSystemWatcher watcher = new FileSystemWatcher();
      _watchers.Add(projectID, watcher);
      watcher.Path = System.IO.Path.GetDirectoryName(path);
      watcher.Filter = System.IO.Path.GetFileName(path);
      // DirectoryName is added to the filter only when VistaHelper reports a system older than
      // Vista.
      watcher.NotifyFilter = VistaHelper.IsRunningVistaOrLater() ?
        (NotifyFilters.LastWrite | NotifyFilters.FileName) :
        (NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName);

      watcher.Deleted += new FileSystemEventHandler(UpdateFromProjectFile);
      watcher.Renamed += new RenamedEventHandler(UpdateFromProjectFile);
      watcher.Changed += new FileSystemEventHandler(UpdateFromProjectFile);
      watcher.EnableRaisingEvents = true;
    }

    /// <summary>
    /// A rename is looked up by its old path because the project still stores that path; other
    /// changes use the current path.
    /// </summary>
    private void UpdateFromProjectFile(object sender, FileSystemEventArgs e)
    {
      Guid projectID = Guid.Empty;
      if (e.ChangeType == WatcherChangeTypes.Renamed)
      {
        projectID = FindProjectGuid((e as RenamedEventArgs).OldFullPath);
      }
      else
      {
        projectID = FindProjectGuid(e.FullPath);
        // If the file now names a different project ID, the project is dropped. For a path that no
        // project owns the ID is empty, so RemoveProject finds nothing.
        if (ProjectIDWasChanged(e.FullPath, projectID))
        {
          RemoveProject(projectID);
          return;
        }
      }
      if (projectID == Guid.Empty)
        return;

      switch (e.ChangeType)
      {
        case WatcherChangeTypes.Renamed:
          lock (_syncObject)
          {
            // Events are switched off while Path and Filter change, then switched back on for the
            // new name, so the watcher follows the file.
            if (!_projects.ContainsKey(projectID) || !_watchers.ContainsKey(projectID))
              break;
            _projects[projectID].ProjectFilePath = e.FullPath;
            _watchers[projectID].EnableRaisingEvents = false;
            _watchers[projectID].Path = Path.GetDirectoryName(e.FullPath);
            _watchers[projectID].Filter = Path.GetFileName(e.FullPath);
            _watchers[projectID].EnableRaisingEvents = true;
          }
          break;

        case WatcherChangeTypes.Deleted:
          RemoveProject(projectID);
          break;

        case WatcherChangeTypes.Changed:
          UpdateProject(projectID);
          break;

        case (WatcherChangeTypes.Created | WatcherChangeTypes.Deleted):
          break;
      }
    }

    /// <summary>
    /// Reads the first projectid element anywhere in the file. A missing file, a missing element,
    /// unreadable XML, an unparsable GUID or an empty GUID all count as unchanged.
    /// </summary>
    private bool ProjectIDWasChanged(string path, Guid oldID)
    {
      if (File.Exists(path))
      {
        try
        {
          XmlDocument doc = new XmlDocument();
          // With no resolver, external DTDs and entities are not fetched while loading.
          doc.XmlResolver = null;
          doc.Load(path);
          Guid changedID = (doc.SelectSingleNode("//projectid") == null) ? (Guid.Empty) : new Guid(doc.SelectSingleNode("//projectid").InnerText);
          return (changedID != oldID) && (changedID != Guid.Empty);
        }
        catch (Exception)
        {
        }
      }
      return false;
    }

    /// <summary>
    /// Uses an exact, case-sensitive string match against each stored ProjectFilePath and returns
    /// Guid.Empty when none matches.
    /// </summary>
    private Guid FindProjectGuid(string path)
    {
      lock (_syncObject)
      {
        foreach (KeyValuePair<Guid, SchedulerProject> keyValuePair in _projects)
        {
          if (keyValuePair.Value.ProjectFilePath == path)
            return keyValuePair.Key;
        }
      }
      return Guid.Empty;
    }

    /// <summary>
    /// Saves each old task's ID, NextTime, Interval and parameter and unregisters the task. It then
    /// clears the raw task list, lets UpdateTasks rebuild the tasks from the saved states, and
    /// registers every resulting task again.
    /// </summary>
    public void UpdateProject(Guid projectId)
    {
      lock (_syncObject)
      {
        if (!_projects.ContainsKey(projectId))
          return;

        int oldCount = _projects[projectId].Tasks.Length;
        List<SavedTaskState> list = new List<SavedTaskState>();
        for (int i = 0; i < oldCount; i++)
        {
          list.Add(new SavedTaskState(_projects[projectId].Tasks[i].TaskID, _projects[projectId].Tasks[i].NextTime, _projects[projectId].Tasks[i].Interval, _projects[projectId].GetParametr(_projects[projectId].Tasks[i].TaskID)));
          _scheduler.Remove(_projects[projectId].Tasks[i].TaskID);
        }
        _projects[projectId].RawTasks.Clear();
        _projects[projectId].UpdateTasks(list);
        oldCount = _projects[projectId].Tasks.Length;
        for (int i = 0; i < oldCount; i++)
          _scheduler.Register(_projects[projectId].Tasks[i]);
      }
    }

    public SchedulerProject[] Projects
    {
      get
      {
        lock (_syncObject)
        {
          SchedulerProject[] array = new SchedulerProject[_projects.Count];
          _projects.Values.CopyTo(array, 0);
          return array;
        }
      }
    }

    /// <summary>
    /// Assumes a watcher exists for every stored project, which AddProject keeps true. Subscribers
    /// are told only after both entries are gone.
    /// </summary>
    public void RemoveProject(Guid projectId)
    {
      lock (_syncObject)
      {
        if (!_projects.ContainsKey(projectId))
          return;

        int length = _projects[projectId].Tasks.Length;
        for (int i = 0; i < length; i++)
          _scheduler.Remove(_projects[projectId].Tasks[i].TaskID);

        _watchers[projectId].EnableRaisingEvents = false;
        _watchers[projectId].Dispose();
        _watchers.Remove(projectId);
        _projects.Remove(projectId);
        OnProjectDeleted(new SchedulerProjectEventArgs(projectId));
      }
    }

    /// <summary>
    /// If the task's project is unknown, the task stays registered with the scheduler.
    /// </summary>
    public void RemoveTask(SchedulerTask task)
    {
      lock (_syncObject)
      {
        if (!_projects.ContainsKey(task.ProjectID))
          return;

        _projects[task.ProjectID].UnloadTask(task.TaskID);
        _scheduler.Remove(task.TaskID);
      }
    }

    public SchedulerTask[] GetTasks(Guid projectId)
    {
      lock (_syncObject)
      {
        if (!_projects.ContainsKey(projectId))
          throw new SchedulerException("The project doesn't exists.");

        return _projects[projectId].Tasks;
      }
    }

    /// <summary>
    /// Runs the first task with a matching ID synchronously on the caller's thread, outside the
    /// Scheduler: State, LastTime and NextTime are not changed and no event is raised. An unknown
    /// ID does nothing.
    /// </summary>
    public void RunTask(Guid taskId)
    {
      bool isComplete = false;

      foreach (SchedulerProject project in Projects)
      {
        if (isComplete)
          break;

        SchedulerTask[] tasks;
        // Only reading the task array is locked; the run itself happens outside the lock.
        lock (_syncObject) tasks = project.Tasks;
        for (int i = 0; i < tasks.Length; i++)
        {
          if (tasks[i].TaskID == taskId)
          {
            tasks[i].Run();
            isComplete = true;
            break;
          }
        }
      }
    }

    public void StopTask(Guid taskId)
    {
      throw new NotSupportedException("Stopping a single task is not supported.");
    }

    public string test()
    {
      return "All working.";
    }

    #endregion

    #region Event Methods

    /// <summary>
    /// Each subscriber is started separately with BeginInvoke, so one slow client does not hold up
    /// the others. A handler whose BeginInvoke throws is unsubscribed.
    /// </summary>
    private void NotifyClients(SchedulerEventArgs args)
    {
      if (TaskStateChange == null)
        return;

      Delegate[] delegates = TaskStateChange.GetInvocationList();
      foreach (SchedulerEventHandler handler in delegates)
      {
        try
        {
          handler.BeginInvoke(this, args, null, null);
        }
        catch (Exception)
        {
          TaskStateChange -= handler;
        }
      }
    }

    /// <summary>
    /// Uses the same delivery and unsubscribe rule as NotifyClients, and is called while
    /// RemoveProject holds the lock.
    /// </summary>
    private void OnProjectDeleted(SchedulerProjectEventArgs args)
    {
      if (ProjectDeleted == null)
        return;

      Delegate[] delegates = ProjectDeleted.GetInvocationList();
      foreach (SchedulerProjectEventHandler handler in delegates)
      {
        try
        {
          handler.BeginInvoke(this, args, null, null);
        }
        catch (Exception)
        {
          ProjectDeleted -= handler;
        }
      }
    }

    private void scheduler_TaskStateChange(object sendrer, SchedulerEventArgs e)
    {
      NotifyClients(e);
    }

    #endregion

    #region CallBacks

    /// <summary>
    /// This event is raised when user updates the license.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">EventArgument.</param>
    public void OnLicenseChange(object sender, EventArgs e)
    {
      // Throws if no service provider is set or if it has no licence service.
      ILicenceService ls = (ILicenceService) _serviceProvider.GetService(typeof (ILicenceService));

      ls.Reload();
    }

    #endregion

    /// <summary>
    /// Removes every subscriber from both events, one invocation-list entry at a time.
    /// </summary>
    public void RemoveEvents()
    {
      if (TaskStateChange != null)
        foreach (SchedulerEventHandler del in TaskStateChange.GetInvocationList())
          TaskStateChange -= del;

      if (ProjectDeleted != null)
        foreach (SchedulerProjectEventHandler del in ProjectDeleted.GetInvocationList())
          ProjectDeleted -= del;
    }
  }
}
