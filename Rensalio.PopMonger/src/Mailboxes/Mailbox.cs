/*
 * Holds a mailbox's ordered list of check tasks, raises change events when settings or order
 * change, and drives the connect, retry and stop lifecycle of the ReceiveClient that subclasses
 * supply. Subclasses start work through Run and pass CompleteConnect as the callback of
 * BeginConnect. CompleteConnect marks the connection as made and calls BeforeReceive. On failure
 * it waits and reconnects through WaitBeforeReConnect and RetryConnect until RetryFailConnection
 * retries are used up. Stop reads the shared flags _stopCommand, _retryWaiting, _connectedInit and
 * _inCompleteCallback to choose how to end the current phase, and uses the command broker's
 * SyncStop monitor when messages are being received.
 */
using System;
using System.Collections.Generic;

using Rensalio.PopMonger.Commands;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Common.Log.enums;
using Rensalio.Common.Tasks;
using System.Threading;
using System.Runtime.CompilerServices;
using Rensalio.Mail.Common;
using System.Collections.ObjectModel;
using Rensalio.ProjectSettings;
using Rensalio.Mail;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;

namespace Rensalio.PopMonger.Mailboxes
{
    //Представляет почтовый ящик, из которого происходит загрузка и проверка почтовых сообщений по расписанию
    public abstract class Mailbox : ITask, ICloneable, IDisposable, IServiceDetectSupport
    {
        #region Members
            /// <summary>
            /// Its Provider is where GetTimeOut and CompleteConnect look up the application
            /// settings, so it must be set before either of them runs.
            /// </summary>
            protected ISite _site = null;
            
            //сервіс, який зберігає і відсилає логи
            protected ILoggerService _loggerService;

            protected MailKepper _mailKepper;
            
            //интерфейс, исполняющий языковые команды
            protected CommandBrokerService _commandBroker;        
            
            //разные данные о почт. ящике
            protected MailboxInfo _mailboxInfo;
            
            //запускать проверку писем только раз
            protected bool _doNotReceiveAlreadyRecived;

            //состояние потока    
            protected TaskState _state = TaskState.Stopped;

            // Mailbox checking tasks
            protected CheckMailTaskCollection _tasks = new CheckMailTaskCollection();        
                        
            //команда stop выполняющая полную остановку потока
            protected bool _stopCommand = false;

            //проверка на то что команда stop вызвана в методах объявленных как completed
            protected bool _inCompleteCallback = false;
            
            //количество повторений при попытки подключения
            protected int _retryCount;

            //метод connectinit, необходим для понятия, что успешно установлено соединение и его нужно закрывать
            protected bool _connectedInit;

            #region Locker's for threads

            private object _stopLocker = new object();

            //свойство указывающее был ли объект созден как служба
            protected bool _isService;

            /// <summary>
            /// True only while WaitBeforeReConnect sleeps. Stop reads it to mark the mailbox
            /// stopped at once instead of shutting down the client.
            /// </summary>
            protected bool _retryWaiting;

            protected IAsyncResult _connectResult;

            protected IAsyncResult _getMessagesResult;

            #endregion 
        #endregion

        #region Constructors
            /// <summary>
            /// Only the info is stored here. The site, logger service and command broker are
            /// assigned elsewhere, and must be set before logging, connecting or stopping.
            /// </summary>
            public Mailbox(MailboxInfo info)
            {
                this._mailboxInfo = info;
            }
        #endregion

        #region Properties
            public ReadOnlyCollection<CheckMailTask> Tasks
            {
                get
                {
                    // The wrapper reads the live list, so tasks added or removed later show
                    // through it, but callers cannot change the list through it.
                    return new ReadOnlyCollection<CheckMailTask>(_tasks);
                }
            }

            public ISite Site
            {
                get
                {
                    return _site;
                }
                set
                {
                    _site = value;
                }
            }
            //do not receive already recived
            public bool DoNotReceiveAlreadyRecived
            {
                get
                {
                    return _doNotReceiveAlreadyRecived;
                }
                set
                {
                    _doNotReceiveAlreadyRecived = value;
                    // Raised on every assignment, even when the value does not change.
                    this.OnMailBoxChanged(this);
                }
            }

            public bool Enabled
            {
                get
                {
                    return _mailboxInfo.Active;
                }
                set
                {
                    // The value is not stored here: OnMailBoxStateChanged writes it into
                    // MailboxInfo.Active and then raises MailBoxStateChanged.
                    this.OnMailBoxStateChanged(this, value);
                }
            }

            //информация о мейле
            public MailboxInfo MailboxInfo
            {
                get
                {
                    return _mailboxInfo;
                }
                set
                {
                    // Replacing the info raises no event.
                    _mailboxInfo = value;
                }
            }

            //возвращает состояние процесса        
            public TaskState State
            {
                get
                {
                    return _state;
                }
            }

            /// <summary>
            /// Stop, StopGetMessages and CompleteConnect all reach the client through this
            /// property.
            /// </summary>
            public abstract ReceiveClient ReceiveClient
            {
                get;
            }

        #endregion

        #region Methods

            public abstract void Run(); //стартует мейлбокс

            public abstract void Pause(); //ставит на паузу

            public abstract void Resume(); //возобновляет не наступивший точечный запуск

            public abstract object Clone();//клонирует объект

            public abstract void Dispose();//прерывает данные ура мол

            /// <summary>
            /// Called by CompleteConnect only after _connectedInit is set. An exception thrown here
            /// therefore stops the mailbox rather than starting a reconnect.
            /// </summary>
            protected abstract void BeforeReceive();

            public void AddTask(CheckMailTask task)
            {
                // The owner is set so that FilterToMove and ActionToMove can compare the mailboxes
                // of two tasks.
                task.Mailbox = this;
                _tasks.Add(task);
                this.OnMailBoxChanged(this);
            }

            public void DeleteTask(CheckMailTask task)
            {
                task.Mailbox = this;
                // MailBoxChanged is raised even when the task was not in the list and nothing was
                // removed.
                _tasks.Remove(task);
                this.OnMailBoxChanged(this);
            }

            #region Events

            // Event обозвначающий что объект был изменён
            public event EventHandler<MailboxEventArgs> MailBoxChanged;
            protected void OnMailBoxChanged(Mailbox mailbox)
            {
                // With no subscribers nothing is raised.
                if (MailBoxChanged != null)
                    MailBoxChanged(this, new MailboxEventArgs(mailbox));
            }

            // Event обозвначающий что изменилось состояние объекта
            public event EventHandler<MailboxEventArgs> MailBoxStatusChanged;
            protected void OnMailBoxStatusChanged(Mailbox mailbox, TaskState state)
            {
                // The field is updated before the event so that handlers reading State see the new
                // value.
                this._state = state;
                this.OnMailBoxStatusChanged(mailbox);
            }

            public event EventHandler<MailboxEventArgs> MailBoxStateChanged;
            protected void OnMailBoxStateChanged(Mailbox mailbox, bool enable)
            {
                // MailboxInfo must not be null here, because the Enabled setter reaches this line.
                this._mailboxInfo.Active = enable;
                this.OnMailBoxStateChanged(mailbox);
            }

            protected void OnMailBoxStatusChanged(Mailbox mailbox)
            {
                if (MailBoxStatusChanged != null)
                    MailBoxStatusChanged(this, new MailboxEventArgs(mailbox));
            }

            // Event обозвначающий что изменилось состояние объекта
            protected void OnMailBoxStateChanged(Mailbox mailbox)
            {
                if (MailBoxStateChanged != null)
                    MailBoxStateChanged(this, new MailboxEventArgs(mailbox));
            }
            #endregion

            #region Behavior

            public void MoveTaskTo(CheckMailTask taskToMove, CheckMailTask taskMoved)
            {
                // If either task is missing, the method returns with no change and no event.
                if (!(_tasks.Contains(taskToMove) &&
                      _tasks.Contains(taskMoved)))
                    return;

                // The task is inserted at the target's index, then the old copy is removed; the
                // old copy has shifted up by one if it sat at or after the insert point. For
                // [A,B,C,D], moving D onto B inserts at 1 to give [A,D,B,C,D], then removes index
                // 3+1=4 to give [A,D,B,C]. Moving A onto C inserts at 2 to give [A,B,A,C,D], then
                // removes index 0 to give [B,A,C,D]. Passing the same task twice leaves the list
                // unchanged.
                int indexOfTaskToMove = _tasks.IndexOf(taskToMove);
                int indexOfTaskMoved = _tasks.IndexOf(taskMoved);
                
                //insert current
                _tasks.Insert(indexOfTaskMoved, taskToMove);

                //remove current
                _tasks.RemoveAt(indexOfTaskMoved > indexOfTaskToMove ? indexOfTaskToMove : indexOfTaskToMove + 1);

                this.OnMailBoxChanged(this);
            }

            /// <summary>
            /// Reorders only when both tasks have equal Mailbox values, and uses only the first
            /// task's Filters list. MailBoxChanged is still raised when the mailboxes differ, but
            /// not when a filter is missing from that list.
            /// </summary>
            public void FilterToMove(IFilter filterToMove, IFilter filterMoved,
                CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
            {
                //target mailbox is the same
                if (taskFilterToMove.Mailbox.Equals(taskFilterMoved.Mailbox))
                {
                    //filter checking condition
                    CheckMailTask checkMailTask = taskFilterToMove;

                    if (!(checkMailTask.Filters.Contains(filterToMove) &&
                        checkMailTask.Filters.Contains(filterMoved)))
                        return;

                    int indexOfFilterToMove = checkMailTask.Filters.IndexOf(filterToMove);
                    int indexOfFilterMoved = checkMailTask.Filters.IndexOf(filterMoved);

                    // The insert-then-remove index arithmetic is the same as in MoveTaskTo.
                    checkMailTask.Filters.Insert(indexOfFilterMoved, filterToMove);
                    checkMailTask.Filters.RemoveAt(indexOfFilterMoved > indexOfFilterToMove ? indexOfFilterToMove : indexOfFilterToMove + 1);
                }
                this.OnMailBoxChanged(this);
            }



            /// <summary>
            /// Works like FilterToMove, but on the Actions list of the first task.
            /// </summary>
            public void ActionToMove(IAction actionToMove, IAction actionMoved,
                CheckMailTask taskFilterToMove, CheckMailTask taskFilterMoved)
            {
                //target mailbox is the same
                if (taskFilterToMove.Mailbox.Equals(taskFilterMoved.Mailbox))
                {
                    //filter checking condition
                    CheckMailTask checkMailTask = taskFilterToMove;

                    if (!(checkMailTask.Actions.Contains(actionToMove) &&
                        checkMailTask.Actions.Contains(actionMoved)))
                        return;

                    int indexOfFilterToMove = checkMailTask.Actions.IndexOf(actionToMove);
                    int indexOfFilterMoved = checkMailTask.Actions.IndexOf(actionMoved);

                    checkMailTask.Actions.Insert(indexOfFilterMoved, actionToMove);
                    checkMailTask.Actions.RemoveAt(indexOfFilterMoved > indexOfFilterToMove ? indexOfFilterToMove : indexOfFilterToMove + 1);
                }
                this.OnMailBoxChanged(this);
            }

            #endregion
        #endregion

            #region Loggers

            public override string ToString()            
            {
                // Gives a fixed label when no info has been assigned.
                if (_mailboxInfo == null )
                    return "Mailbox";
                return _mailboxInfo.Name;
            }


            protected void LogException(Exception ex)
            {
                // Only the exception message is written, not its type or stack trace.
                _loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message));
            }

            protected void LogInformation(string str)
            {
                _loggerService.GetLogger().Write(new LogMes(LogMessageType.Info, LogDetail.Fundamental, str));
            }

            //Writes to log table saying that mail hasn't received
            protected void SendMailStatusInLog(Guid guid)
            {
                // An update to the "Mails" table that marks the mail with the given id as deleted.
                LogMes lm = new LogMes();
                lm.TableName = "Mails";
                lm.LogAction = LogAction.Update;
                lm.MailID = guid;
                lm.Deleted = true;
                _loggerService.GetLogger().Write(lm);
            }

            //Writes to log table for received groups in Rensalio Mailer log 
            protected void SendNewSessionInLog()
            {
                (_loggerService as MailBoxLoggerService).MailBoxID = _mailboxInfo.MailboxId;
                // The cast just above sets MailBoxID on the logger service first, which requires
                // the service to be a MailBoxLoggerService. The "Sessions" row written here then
                // carries the current time and the mailbox name.
                LogMes lm = new LogMes();
                lm.TableName = "Sessions";
                lm.Time = DateTime.Now;
                lm.MailBoxName = _mailboxInfo.Name;
                _loggerService.GetLogger().Write(lm);
            }

            #endregion

        #region Realize of IServiceDetect

            public bool IsService
            {
                get
                {
                    return _isService;
                }
                set
                {
                    _isService = value;
                }
            }

        //getting time of timeout from settings
            protected int GetTimeOut()
            {
                // The setting is in seconds and the result in milliseconds; for example 30 gives
                // 30000.
                ApplicationSettingService appService =
                    _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

                ApplicationSettings settings = appService.ApplicationSettings;

                return settings.OperationTimeOut * 1000;
            }

        #endregion

        #region Retry connection

            protected void WaitBeforeReConnect(ApplicationSettings settings)
            {
                // The wait happens only while retries remain. With RetryFailConnection 3 and
                // _retryCount already 3, it returns at once, and RetryConnect then stops the
                // mailbox.
                if (settings.RetryFailConnection > _retryCount)
                {
                    TimeSpan timeSpan = new TimeSpan(0, 0, settings.IntervalSeconds);

                    _loggerService.GetLogger().Write(new LogMes("Wait " + settings.IntervalSeconds.ToString() +
                        " second" + (settings.IntervalSeconds == 1 ? "" : "s") + "."));
                    // Stop may run during this sleep. The sleep still finishes, and
                    // CompleteConnect then checks _stopCommand before trying again.
                    _retryWaiting = true;
                    Thread.Sleep(timeSpan);
                    _retryWaiting = false;
                }
            }

            protected void RetryConnect(ApplicationSettings settings,
                ReceiveClient client, AsyncCallback completeConnect)
            {
                // Retries happen only if no connection was ever made and the count is below the
                // limit. With a limit of 2, the first failure logs "Retry 1 of 2", the second logs
                // "Retry 2 of 2", and the third stops the mailbox, for three connect attempts in
                // all.
                if ((!_connectedInit) && settings.RetryFailConnection > _retryCount)
                {
                    _retryCount++;
                    string str = "Retry " + _retryCount.ToString() + " of " + settings.RetryFailConnection.ToString() + ".";
                    _loggerService.GetLogger().Write(new LogMes(str));
                    // CompleteConnect is passed back in, so each failed attempt schedules the next
                    // one through the same callback.
                    client.BeginConnect(completeConnect);
                }
                else
                {
                    OnMailBoxStatusChanged(this, TaskState.Stopped);
                }
            }

        #endregion

            #region Stop methods

                //Stop checking mailbox
                [MethodImpl(MethodImplOptions.Synchronized)]
                public void Stop()
                {
                    // The Synchronized attribute makes concurrent Stop calls on one instance run
                    // one at a time. A mailbox that is already stopped is ignored, and a second
                    // call while _stopCommand is set returns at once.
                    if (_state != TaskState.Stopped)
                    {
                        if (_stopCommand)
                            return;
                        this._stopCommand = true;

                        // If user stop retry connection
                        if (_retryWaiting)
                        {
                            // The reconnect wait is still sleeping at this point; when it wakes,
                            // CompleteConnect sees _stopCommand and does not reconnect.
                            OnMailBoxStatusChanged(this, TaskState.Stopped);
                            LogInformation("Retry connection was canceled by user");
                            return;
                        }

                        // If we stopped connection than we do simple disposing.
                        if (!_connectedInit)
                        {
                            // No session is open yet, so only the client is shut down. If the
                            // pending connect then ends with a false EndConnect or an
                            // AbortException, CompleteConnect reports the cancellation.
                            this.ReceiveClient.ShutDown();
                            return;
                        }

                        //  If we stopping this in complete method we must get done such things
                        if (_inCompleteCallback)
                        {
                            // When the stop comes from inside a completion callback, the broker is
                            // freed and restarted. SyncStop is then pulsed so that a thread
                            // waiting on that monitor, such as StopGetMessages, can go on.
                            this._commandBroker.Free();

                            this._commandBroker.Restart();
                            lock (_commandBroker.SyncStop)
                            {
                                Monitor.Pulse(this._commandBroker.SyncStop);
                            }
                        }

                        // Stop getting messsages using callback, we are waiting for complete command if it is
                        // currently running
                        this.ReceiveClient.StopGetMessages(this.StopGetMessages);
                    }
                }

                // Callback method for stopping
                private void StopGetMessages(object obj, EventArgs e)
                {
                    // Here we need  to say Receive Client method END~~~ :)
                    this._commandBroker.Free();
                    // After freeing the broker, this waits on SyncStop for a pulse unless the
                    // broker already reports Stopped. Only then is the client closed and the
                    // mailbox marked stopped.
                    lock (_commandBroker.SyncStop)
                    {
                        if (_commandBroker.State != TaskState.Stopped)
                            Monitor.Wait(this._commandBroker.SyncStop);
                    }
                    // Close client
                    this.ReceiveClient.Close();

                    // This has the same effect as OnMailBoxStatusChanged(this, TaskState.Stopped).
                    this._state = TaskState.Stopped;
                    this.OnMailBoxStatusChanged(this);
                }

                private void CancelMailBoxConnect()
                {
                    OnMailBoxStatusChanged(this, TaskState.Stopped);
                    LogInformation("Retry connection was canceled by user");
                }

                // Complete connect callback
                protected void CompleteConnect(IAsyncResult result)
                {
                    try
                    {
                        // A false result counts as a user cancel only when _stopCommand is set.
                        if (!this.ReceiveClient.EndConnect(result))
                        {
                            if (this._stopCommand)
                            {
                                this.CancelMailBoxConnect();
                                return;
                            }
                        }
                        // The flag is set before BeforeReceive so that a failure inside it stops
                        // the mailbox instead of reconnecting, and so that Stop takes the full
                        // shutdown path.
                        this._connectedInit = true;
                        this.BeforeReceive();
                    }
                    catch (AbortException)
                    {
                        // An aborted connect is reported as a cancel by the user, with no retry.
                        this.CancelMailBoxConnect();
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);

                        // No retry is made once a connection has been made or a stop has been
                        // asked for.
                        if (_connectedInit || _stopCommand)
                        {
                            OnMailBoxStatusChanged(this, TaskState.Stopped);
                            return;
                        }

                        _connectedInit = false;

                        ApplicationSettingService appService =
                            _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

                        ApplicationSettings settings = appService.ApplicationSettings;

                        // This can block the callback thread for IntervalSeconds before the next
                        // attempt.
                        this.WaitBeforeReConnect(settings);
                        // Catches a Stop that arrived during the wait, so no new connect is
                        // started.
                        if (this._stopCommand)
                        {
                            OnMailBoxStatusChanged(this, TaskState.Stopped);
                            return;
                        }
                        this.RetryConnect(settings, this.ReceiveClient, CompleteConnect);

                    }
                }

            #endregion
    }                                         
}
