/*
 * Wraps a SchedulerProjectHelper and passes every call and property through to it, except
 * ProjectInfo, which is held here. The helper's TaskStateChange events are raised again with this
 * object as sender, and that is the event SchedulerControlPoint subscribes to. Dispose disposes
 * the helper.
 */
using System;
using System.Collections.Generic;
using Rensalio.Common;
using Rensalio.Common.Exceptions;
using Rensalio.Common.Log;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using Rensalio.Common.Serializers;
using Rensalio.Common.Helpers;

namespace Rensalio.Scheduler
{
  public class SchedulerProject : IDisposable
  {
    private Rensalio.ProjectSettings.ProjectInfoStruct _info;
    private SchedulerProjectHelper _helper;

    #region ISchedulerController Members

    /// <summary>
    /// The helper is created and subscribed here, so every other member can assume it is present.
    /// </summary>
    public SchedulerProject(IServiceProvider serviceProvider)
    {
      _helper = new SchedulerProjectHelper(serviceProvider);
      _helper.TaskStateChange += new SchedulerEventHandler(helper_TaskStateChange);
    }

    public event SchedulerEventHandler TaskStateChange;

    public bool IsTaskExist(Guid guid)
    {
      return _helper.IsTaskExist(guid);
    }

    public bool IsTaskPopMongerTask(Guid guid)
    {
      return _helper.IsTaskPopMongerTask(guid);
    }

    public IServiceProvider ServiceProvider
    {
      get
      {
        return _helper.ServiceProvider;
      }
      set
      {
        _helper.ServiceProvider = value;
      }
    }

    public string ProjectFilePath
    {
      get { return _helper.ProjectFilePath; }
      set { _helper.ProjectFilePath = value; }
    }

    public Guid ProjectId
    {
      get { return _helper.ProjectId; }
      set { _helper.ProjectId = value; }
    }

    public Guid ProjectLicenceID 
    {
      get { return _helper.ProjectLicenceID; }
      set { _helper.ProjectLicenceID = value; }
    }

    /// <summary>
    /// Hands out whatever list the helper returns. SchedulerControlPoint.UpdateProject clears it
    /// through this property before calling UpdateTasks.
    /// </summary>
    public List<SchedulerTask> RawTasks
    {
      get { return _helper.RawTasks; }
    }

    /// <summary>
    /// Read by SchedulerControlPoint, which relies on newly loaded tasks coming after the existing
    /// ones.
    /// </summary>
    public SchedulerTask[] Tasks
    {
      get { return _helper.Tasks; }
      set { _helper.Tasks = value; }
    }

    public void LoadSettings()
    {
      _helper.LoadSettings();
    }

    public void LoadTasks()
    {
      _helper.LoadTasks();
    }

    /// <summary>
    /// Called by AddProject, for both new and existing projects, with the IDs from
    /// SchedProjectData.
    /// </summary>
    public void LoadTasks(List<Guid> ids)
    {
      _helper.LoadTasks(ids);
    }

    public void UpdateTasks(List<SavedTaskState> oldState)
    {
      _helper.UpdateTasks(oldState);
    }

    public void UnloadTask(Guid id)
    {
      _helper.UnloadTask(id);
    }

    public void SaveSettings()
    {
      _helper.SaveSettings();
    }

    public object GetParametr(Guid guid)
    {
      return _helper.GetParametr(guid);
    }

    /// <summary>
    /// This is the only state held by this class rather than by the helper; nothing in this class
    /// reads it.
    /// </summary>
    public Rensalio.ProjectSettings.ProjectInfoStruct ProjectInfo
    {
      get { return _info; }
      set { _info = value; }
    }

    public void Dispose()
    {
      if (_helper != null)
        _helper.Dispose();
    }

    #endregion


    #region Event Methods
    private void OnTaskStateChange(SchedulerEventArgs args)
    {
      // Copied to a local before the null check, so a handler removed in between does not leave a
      // null to call.
      SchedulerEventHandler ev = TaskStateChange;
      if (ev != null)
        ev(this, args);
    }

    private void helper_TaskStateChange(object sender, SchedulerEventArgs e)
    {
      OnTaskStateChange(e);
    }

    #endregion
  }
}
