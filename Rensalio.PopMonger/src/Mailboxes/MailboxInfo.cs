using System;
using System.Net;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.Scheduler;
using System.Diagnostics;
using Rensalio.ProjectSettings;

namespace Rensalio.PopMonger.Mailboxes
{
	/// <summary>
	/// Mailbox Informanion
	/// </summary>
  [Serializable]
  public class MailboxInfo:ICloneable
  {
    public Rensalio.ProjectSettings.Inbound Inbound
    {
      get { return _inbound; }
      set { _inbound = value; }
    }

    /// <summary>
    /// Gets tasks to be executed on this mailbox
    /// </summary>
    public CheckMailTaskCollection Tasks
    {
      get { return _tasks; }
    }
   

    public bool ResetTime
    {
      get
      {
        return _resetTime;
      }
      set
      {
        _resetTime = value;
      }
    }

    /// <summary>
    /// Gets or sets the last checking time.
    /// </summary>
    /// <value>The last checking time.</value>
    public DateTime LastCheckTime
    {
      get { return _lastCheckTime; }
      set { _lastCheckTime = value; }
    }

    /// <summary>
    /// Gets or sets the check time.
    /// </summary>
    /// <value>The check time.</value>
    public int CheckTime
    {
      get { return _checkTime; }
      set { _checkTime = value; }
    }

   /// <summary>
   /// Gets or sets the check mode.
   /// </summary>
   /// <value>The check mode.</value>
    public CheckMode CheckMode
    {
      get { return _checkMode; }
      set { _checkMode = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [leave messages on server].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [leave messages on server]; otherwise, <c>false</c>.
    /// </value>
    public bool LeaveMessagesOnServer
    {
      get { return _leaveMessagesOnServer; }
      set { _leaveMessagesOnServer = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [delete messages on server after].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [delete messages on server after]; otherwise, <c>false</c>.
    /// </value>
    public bool DeleteMessagesOnServerAfter
    {
      get { return _deleteMessagesOnServerAfter; }
      set { _deleteMessagesOnServerAfter = value; }
    }

    /// <summary>
    /// Gets or sets the day count delete.
    /// </summary>
    /// <value>The day count delete.</value>
    public int DayCountDelete
    {
      get { return _dayCountDelete; }
      set { _dayCountDelete = value; }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:MailboxInfo"/> is active.
    /// </summary>
    /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
    public bool Active
    {
      get { return _active;} 
      set { _active = value;}
    }

    /// <summary>
    /// Gets or sets the protocol.
    /// </summary>
    /// <value>The protocol.</value>
    public string Protocol
    {
      get{return _protocol;}
      set
      {
        _protocol = value;
      }
    }
    /// <summary>
    /// Gets or sets the credential.
    /// </summary>
    /// <value>The credential.</value>
    public NetworkCredential Credential
    {
      get{return _credential;}
      set{ _credential = value;}
    }

    /// <summary>
    /// Gets or sets the mail box address.
    /// </summary>
    /// <value>The mail box address.</value>
    public string MailBoxAddress
    {
      get { return _mailboxAddress;}
      set{_mailboxAddress = value;}
    }

    /// <summary>
    /// Gets or sets the name of the <see cref="T:MailboxInfo"/>.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get{ return _name; }
      set{ _name= value;}
    }

    /// <summary>
    /// Gets or sets the mailbox id.
    /// </summary>
    /// <value>The mailbox id.</value>
    public Guid MailboxId
    {
      get { return _mailboxId; }
      set { _mailboxId = value; }
    }

    /// <summary>
    /// Gets or sets the inbound ID.
    /// </summary>
    /// <value>The inbound ID.</value>
    public Guid InboundID
    {
      get { return _inboundID; }
      set { _inboundID = value; }
    }

    /// <summary>
    /// Gets or sets the folder.
    /// </summary>
    /// <value>The folder.</value>
    public string Folder
    {
      get { return _folder; }
      set { _folder = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [check schedule enable].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [check schedule enable]; otherwise, <c>false</c>.
    /// </value>
    public bool CheckScheduleEnable
    {
      get { return _checkScheduleEnable; }
      set { _checkScheduleEnable = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _mailboxId = Guid.NewGuid();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _inboundID = Guid.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _active = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NetworkCredential _credential = new NetworkCredential();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name = "";
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _mailboxAddress = "";
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _lastCheckTime = DateTime.Now;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _dayCountDelete = 5;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _folder = "";
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _protocol;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _leaveMessagesOnServer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _deleteMessagesOnServerAfter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _checkTime = 1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CheckMailTaskCollection _tasks = new CheckMailTaskCollection();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _resetTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CheckMode _checkMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _checkScheduleEnable;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Inbound  _inbound;
    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public object Clone()
    {
      MailboxInfo info = new MailboxInfo();

      info._mailboxId = System.Guid.NewGuid();
      info._name = "Duplicate " + _name;
      info._mailboxAddress = _mailboxAddress;
      info._active = _active;
      info._protocol = _protocol;
      info._inboundID = _inboundID;
      info._credential = _credential;
      info._checkTime = _checkTime;
      info._dayCountDelete = _dayCountDelete;
      info._deleteMessagesOnServerAfter = _deleteMessagesOnServerAfter;
      info._folder = _folder;
      info._lastCheckTime = _lastCheckTime;
      info._leaveMessagesOnServer = _leaveMessagesOnServer;
      info._resetTime = _resetTime;
      info._checkScheduleEnable = _checkScheduleEnable;
      info._checkMode = _checkMode;

      return info;
    }

    #endregion
    }
}
