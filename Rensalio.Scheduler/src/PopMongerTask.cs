/*
 * A scheduled task that checks one PopMonger mailbox, using its own TaskID as the mailbox ID, and
 * keeps a serializable snapshot of that mailbox's task names and hints. The live PopMonger is not
 * serialized, so after deserialization it must be set again before Run. The snapshot is refreshed
 * from it just before serialization.
 */
using System;
using System.Collections.Generic;
using Rensalio.Common;
using Rensalio.PopMonger;
using System.Runtime.Serialization;
using Rensalio.Common.Scheduler;

namespace Rensalio.Scheduler
{
  [Serializable]
  public class PopMongerTask : SchedulerTask
  {

    #region Fields

    [NonSerialized]
    private PopMonger.PopMonger _popMonger;

    private List<TaskHintWrapper> _tasks = new List<TaskHintWrapper>();

    #endregion

    #region Serializing

    /// <summary>
    /// If no PopMonger is set, or no mailbox ID matches TaskID, the previous snapshot is kept
    /// unchanged.
    /// </summary>
    [OnSerializing]
    private void SaveTasks(StreamingContext sc)
    {
      if (_popMonger == null)
        return;

      for (int i = 0; i < _popMonger.MailboxService.Mailboxes.Count; i++)
      {
        if (TaskID == _popMonger.MailboxService.Mailboxes[i].MailboxInfo.MailboxId)
        {
          _tasks.Clear();
          for (int j = 0; j < _popMonger.MailboxService.Mailboxes[i].Tasks.Count; j++)
          {
            _tasks.Add(new TaskHintWrapper(_popMonger.MailboxService.Mailboxes[i].Tasks[j].Name, _popMonger.MailboxService.Mailboxes[i].Tasks[j].GetHint()));
          }
          break;
        }
      }
    }

    #endregion

    #region Properties

    public PopMonger.PopMonger PopMonger
    {
      get { return _popMonger; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("PopMonger object is null.");
        _popMonger = value;
      }
    }
    #endregion

    #region Methods
    public override void Run()
    {
      _popMonger.CheckMailbox(TaskID);
    }

    /// <summary>
    /// Returns a copy of the last snapshot, not the live mailbox tasks.
    /// </summary>
    public TaskHintWrapper[] GetPopMongerTasks()
    {
      return _tasks.ToArray();
    }
    #endregion
  }
}
