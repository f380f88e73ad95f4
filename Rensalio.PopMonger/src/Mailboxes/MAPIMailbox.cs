/*
 * Polls a mailbox through a WebDAV client and hands each received message to a command broker that
 * runs the mailbox's tasks. The constructor wires the client's MessageReceived event, starts the
 * broker, wraps the site's logger service and makes this mailbox the site of every task, action
 * and filter. Run validates the settings and begins an asynchronous connect; BeforeReceive lists
 * message sizes and uidls, passes that list through the keeper when messages stay on the server,
 * and starts fetching. When fetching ends, CompleteReceivingCallback waits on the broker, deletes
 * marked messages, saves the keeper, closes the connection and reports Stopped.
 */
#region using
using System;
using System.Threading;
using Rensalio.PopMonger.Commands;

using Rensalio.Mail;
using Rensalio.Mail.Common;
using Rensalio.Mail.Pop3;
using Rensalio.Mail.Mime;
using Rensalio.Mail.MapiWebDav;

using Rensalio.Common;
using Rensalio.Common.Log;
#endregion



namespace Rensalio.PopMonger.Mailboxes
{
	/// <summary>
	/// Mailbox that receives messages over MAPI (WebDAV).
	/// </summary>
    public class MAPIMailbox : Mailbox, IServiceProvider, ISite
    {
		#region Members
        private MAPIClientWebDav _mapiClient = new MAPIClientWebDav();

		#region ISite
        public object GetService(System.Type serviceType)
        {
            // Logger requests get this mailbox's own wrapper, which holds its mailbox id and
            // session id; every other service comes from the parent site, and null is returned
            // when there is no site.
            if (serviceType == typeof(ILoggerService))
            {
                return this._loggerService;
            }
            if (_site != null)
            {
                return _site.Provider.GetService(serviceType);
            }
            return null;}        public IServiceProvider Provider
        {
            get { return this; }
        }
        #endregion //IServiceProvider

        #region TaskCompleted event
        public event System.EventHandler TaskCompleted;
        #endregion
		#endregion

		
        #region Constructor
        public MAPIMailbox( ISite site, MailboxInfo info): base(info)
		{
			_site = site;
            if (_site is IServiceDetectSupport)
            {
                _isService = (site as IServiceDetectSupport).IsService;
            }
            _mailKepper = new MailKepper(info);

			_mapiClient.MessageReceived += new MessageReceivedEventHandler( ReceiveMessage );

			_commandBroker = new Rensalio.PopMonger.Commands.CommandBrokerService();
			_commandBroker.Start();

			// The site must not be null here, since its provider supplies the logger service
			// passed into the wrapper.
			this._loggerService = new MailBoxLoggerService( _site.Provider.GetService(typeof(ILoggerService)) as ILoggerService );
            (_loggerService as MailBoxLoggerService).MailBoxID = info.MailboxId;
            _mapiClient.ReceiveLogger = _loggerService.GetLogger();

            this.UpdateMAPIClientSettings();

			this._tasks = info.Tasks;
			for(int i = 0; i < _tasks.Count; i++)
			{
				_tasks[i].Mailbox = this;
				_tasks[i].Site = this;
				for(int j = 0; j < _tasks[i].Actions.Count; j++)
				{
					_tasks[i].Actions[j].Site = this;
				}
				for(int j = 0; j < _tasks[i].Filters.Count; j++)
				{
					_tasks[i].Filters[j].Site = this;
				}
			}
        }
        #endregion




		#region Methods
		void ReceiveMessage( object sender, MessageReceivedEventArgs e )
		{
			// When messages stay on the server, each received uidl is added to the keeper with the
			// current time; the keeper is saved once fetching completes.
			if( this._mailboxInfo.LeaveMessagesOnServer )
            {
                _mailKepper.MessageCollection.Add(new StoreFormat(e.Message.ActionInfo.UidlInMailBox, DateTime.Now) );
			}

			// Run all filters
			_commandBroker.Enqueue(new MessageProcessingCommand(this.Tasks, e.Message, _site));
		}

        public override ReceiveClient ReceiveClient
        {
            get { return this._mapiClient; }
        }

        public void UpdateMAPIClientSettings()
        {
            _mapiClient.Server = this._mailboxInfo.Credential.Domain;
            _mapiClient.MailBox = this._mailboxInfo.Credential.UserName;
            _mapiClient.Password = this._mailboxInfo.Credential.Password;
            this._mapiClient.TimeOut = GetTimeOut();
        }
        /// <summary>
        ///  Check mailbox setting.
        /// </summary>
        private void CheckMAPIClientSettings()
        {
            if (String.IsNullOrEmpty(_mailboxInfo.Credential.Domain)) throw new MailException("Server not set");
            if (String.IsNullOrEmpty(_mailboxInfo.Credential.UserName)) throw new MailException("Mailbox not set");
        }

		#region Controled
		public override void Run()
		{
			if (!this.Enabled)
				return;

			// Only a stopped mailbox may start, so a second Run during a check throws instead of
			// overlapping it.
			if (this._state != TaskState.Stopped)
			{
				throw new MailException("Mail box is busy.");
			}
			// Per-check flags are reset; _stopCommand is tested first in the completion callback,
			// which returns at once when it is set.
			this._stopCommand = false;
			this._connectedInit = false;
			this._inCompleteCallback = false;
			
			this._retryCount = 0;

			this.OnMailBoxStatusChanged(this, TaskState.Started);

			try
			{
                (this._loggerService as MailBoxLoggerService).SessionID = Guid.NewGuid();
				
				this.SendNewSessionInLog();
				_loggerService.GetLogger().Write(new LogMes("------------ Checking: " + this._mailboxInfo.Name + " ------------"));

				// Validation runs inside the try, so a missing server or mailbox name reports
				// Stopped and is rethrown wrapped in a MailException with the original as its
				// inner exception.
				this.CheckMAPIClientSettings();
                UpdateMAPIClientSettings();
                // The connect completes asynchronously in CompleteConnect; Run returns before any
                // message is fetched.
                this._mapiClient.BeginConnect(new AsyncCallback(CompleteConnect));
			}
			catch(Exception e)
			{
				this.OnMailBoxStatusChanged(this, TaskState.Stopped);
				throw new MailException(e.Message, e);
			}
		}

		public override void Pause()
		{
			this._mapiClient.PauseGetMessages();
		}
		public override void Resume()
		{
			this._mapiClient.ResumeGetMessages();
		}
		#endregion

        protected override void BeforeReceive()
        {
            this.OnMailBoxStatusChanged(this, TaskState.Started);

            // Get ids of all of messages in mailbox.
            MessageInfoCollection messages = new MessageInfoCollection();
            _mapiClient.GetMessagesSizeAndUidl(messages);

            if (_mailboxInfo.LeaveMessagesOnServer)
            {
                // The keeper's result replaces the full list, so only the messages it returns are
                // fetched.
                messages = this._mailKepper.GetCollectionReciving(messages);
            }
            //Log
            string countMessagesInMailBox = "There " + ((messages.Count == 1) ? "is " : "are ") + messages.Count.ToString() + " message" + ((messages.Count == 1) ? "" : "s") + " in the mailbox.";
            // One message gives "There is 1 message in the mailbox.", three give "There are 3
            // messages in the mailbox."; zero uses the plural form.
            this._loggerService.GetLogger().Write(new LogMes(countMessagesInMailBox));

            this._mailboxInfo.LastCheckTime = DateTime.Now;
            _mapiClient.BeginGetMessages(messages, new AsyncCallback(this.CompleteReceivingCallback), null);
        }

		#region Handlers
		private void CompleteReceivingCallback(IAsyncResult result)
		{
			if (this._stopCommand==true) return;

			this._inCompleteCallback = true;

			try
			{
				// The lock is taken before checking the broker state, so the check and
				// Monitor.Wait happen under the same lock; Wait releases it and blocks until
				// SyncStop is pulsed, so deletion marks are read only after that.
				lock (this._commandBroker.SyncStop)
				{
					if (this._commandBroker.State != TaskState.Stopped)
					{
						Monitor.Wait(this._commandBroker.SyncStop);
					}
				}
				
				System.Collections.ObjectModel.ReadOnlyCollection<MailMessage> lmsg = this._mapiClient.EndGetMessages(result);

				for (int i = 0; i < lmsg.Count; i++)
				{
					if (lmsg[i].ActionInfo.MarkForDelete == true)
					{
						this._mapiClient.DeleteMessage(lmsg[i].ActionInfo.UidlInMailBox);
                        // Log
                        this.SendMailStatusInLog(lmsg[i].MailGuid);
					}
				}

				if (this._mailboxInfo.LeaveMessagesOnServer == true)
				{
					if (this._mailboxInfo.DeleteMessagesOnServerAfter == true)
					{
                        // With delete-after enabled, the keeper supplies the stored entries to
                        // remove, and each is deleted by its uidl.
                        MessageInfoCollection messageInfo = this._mailKepper.GetCollectionForDelete();
						foreach (System.Collections.Generic.KeyValuePair<int, MessageInfo> info in messageInfo)
						{
							this._mapiClient.DeleteMessage(info.Value.Uidl);
						}
					}
					this._mailKepper.Save();
				}
			}
			catch(Exception e)
			{
                this._loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, e.Message));
			}
			finally
			{
				// These steps run whatever happened above: the check time is refreshed,
				// TaskCompleted is raised, the connection is closed and the status returns to
				// Stopped so Run can be called again.
				this._mailboxInfo.LastCheckTime = DateTime.Now;
				OnTaskCompleted();

				// Disconnect from mailbox
				this._mapiClient.Close();

				this.OnMailBoxStatusChanged(this, TaskState.Stopped);
			}
		}
		#endregion

		private void OnTaskCompleted()
		{
			EventHandler handler = this.TaskCompleted;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}

		#region ICloneable
		public override object Clone()
		{
            // Cloning goes through the constructor, so the copy gets its own client, broker and
            // logger wrapper over a cloned settings object.
            MAPIMailbox mailbox = new MAPIMailbox(this._site, (MailboxInfo)this._mailboxInfo.Clone());
			mailbox._doNotReceiveAlreadyRecived = this._doNotReceiveAlreadyRecived;
			// A clone of a started mailbox begins Stopped, so Run on the clone is not rejected as
			// busy; other states are copied.
			mailbox._state = this._state == TaskState.Started ? TaskState.Stopped : this._state;
			return mailbox;
		}
		#endregion

		#region IDisposable
		public override void Dispose()
		{
			this._commandBroker.Dispose();
		}
		#endregion
		#endregion Methods
	

		public class MAPIMailboxCreator : IMailboxCreator
		{
			public Mailbox Create( ISite site, MailboxInfo info)
			{
                return new MAPIMailbox(site, info);
			}
		}
    }
}
