/*
 * Checks one mailbox over POP3 and passes each downloaded message to the mailbox's tasks.
 * Construction subscribes ReceiveMessage to the client, starts the command broker, wraps the
 * site's logger and sites every task, action and filter on this mailbox, so their GetService calls
 * come here first. Run validates the inbound server and starts an asynchronous connect.
 * BeforeReceive gathers sizes and UIDLs and starts the download, and CompleteReceivingCallback
 * deletes, saves the keeper, closes the client and reports Stopped.
 */
using System;
using Rensalio.PopMonger.Commands;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.Mail.Pop3;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Common;
using Rensalio.Common.Log;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Xml.Serialization;
using System.Security.Authentication;
using Rensalio.ProjectSettings;
using Rensalio.Common;

namespace Rensalio.PopMonger
{
	public class Pop3Mailbox : Mailbox, IServiceProvider, ISite
	{
        public class Pop3MailboxCreator : Rensalio.PopMonger.Mailboxes.IMailboxCreator
        {
            public Mailbox Create(ISite site, MailboxInfo info)
            {
                return new Pop3Mailbox(site, info);
            }
        }//class Pop3MailboxCreator

        #region  IServiceProvider

        /// <summary>
        /// ILoggerService resolves to the mailbox's own logger, which carries the mailbox ID and
        /// session ID; any other service comes from the outer site, or null when there is none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILoggerService))
            {
                return _loggerService;
            }
            if (_site != null)
                return _site.Provider.GetService(serviceType);
            return null;
        }
        #endregion IServiceProvider

        #region ISite

        public IServiceProvider Provider
        {
            get
            {
                return this;
            }
        }
        #endregion ISite

        private Mail.Pop3.Pop3Client _pop3Client = new Mail.Pop3.Pop3Client();

        public Mail.Pop3.Pop3Client Pop3Client
		{
			get
			{
                return _pop3Client;
			}
		}


        /// <summary>
        /// _site must be assigned before the logger and settings lookups below, which both read it.
        /// Settings are applied here as well as in Run, so the client is configured from
        /// construction.
        /// </summary>
        public Pop3Mailbox(ISite site, MailboxInfo info)
            : base(info)
        {
			_site = site;
			
			if (_site is IServiceDetectSupport)
			{
				_isService = (site as IServiceDetectSupport).IsService;
			}
            
            _mailKepper = new MailKepper(info);
            _pop3Client.MessageReceived += new Rensalio.Mail.Pop3.MessageReceivedEventHandler(ReceiveMessage);


            _commandBroker = new CommandBrokerService();
			_commandBroker.Start();

			_loggerService = new MailBoxLoggerService(_site.Provider.GetService(typeof(ILoggerService)) as ILoggerService);
			(_loggerService as MailBoxLoggerService).MailBoxID = info.MailboxId;
			_pop3Client.ReceiveLogger = _loggerService.GetLogger();
			
			UpdatePop3ClientSettings();
			
			this._tasks = info.Tasks;

			// Pointing each task, action and filter at this mailbox gives them its logger through
			// GetService.
			for (int i=0; i<this._tasks.Count; i++)
			{
				this._tasks[i].Mailbox = this;
				this._tasks[i].Site = this;

				for (int j=0; j<this._tasks[i].Actions.Count; j++)
				{
					this._tasks[i].Actions[j].Site = this;
				}

				for (int j=0; j<this._tasks[i].Filters.Count; j++)
				{
					this._tasks[i].Filters[j].Site = this;
				}
			}

		}

		/// <summary>
		/// Copies server, port, credential, SSL protocols and timeout from the matching inbound
		/// entry; if none matches, the client keeps its previous values.
		/// </summary>
		private void UpdatePop3ClientSettings()
		{
			Inbound inb = FindInbound(_mailboxInfo.InboundID);
			
			if (inb != null)
			{
				_pop3Client.Host = inb.Server;
				_pop3Client.Port = inb.Port;
				_pop3Client.Credential = _mailboxInfo.Credential;

				_pop3Client.SecuritySettings.SslProtocols = inb.SecuritySettings.SslProtocols;
				_pop3Client.TimeOut = GetTimeOut();
			}
		}

        public override Mail.ReceiveClient ReceiveClient
		{
			get
			{
                return _pop3Client;
			}
		}//ReceiveClient



		/// <summary>
		/// Fails with MailException when no inbound entry matches, its server is empty, or its port
		/// is zero or negative.
		/// </summary>
		private void CheckPop3ClientSettings()
		{
			Inbound inb = FindInbound(_mailboxInfo.InboundID);
			if (inb == null)
				throw new MailException("Server not set.");
            if (string.IsNullOrEmpty(inb.Server))
				throw new MailException("Server not set.");
            if (inb.Port <= 0)
				throw new MailException("Port not correctly set.");
		}
		#region

		/// <summary>
		/// Finds the inbound entry by GUID in the global and project pools, using the settings
		/// service reached through _site.
		/// </summary>
		private Inbound FindInbound(Guid guid)
		{
			ApplicationSettingService ss = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

			ApplicationSettings apps = ss.ApplicationSettings;
			return Rensalio.PopMonger.ProjectSettings.SettingsHelper.FindInbound(apps.InBoundPool, apps.ProjectInboundPool, guid);
		}
		#endregion

		/// <summary>
		/// Does nothing when disabled and throws when a check is still running. Flags are reset and
		/// a new session GUID is set and logged, then the connect starts.
		/// </summary>
		public override void Run()
		{
			if (Enabled == false)
			{
				return;
			}
			if (_state != TaskState.Stopped)
			{
				throw new Mail.Common.MailException("Mail box is busy.");
			}
			_stopCommand = false;
			_connectedInit = false;
			_inCompleteCallback = false;
			_retryCount = 0;
			OnMailBoxStatusChanged(this, TaskState.Started);
			try
			{
				(_loggerService as MailBoxLoggerService).SessionID = System.Guid.NewGuid();
				SendNewSessionInLog();

				CheckPop3ClientSettings();
				UpdatePop3ClientSettings();

				_loggerService.GetLogger().Write(new LogMes("------------ Checking: " +  _mailboxInfo.Name + " ------------"));
				// The async result is kept; completion is handled in CompleteConnect.
				_connectResult = _pop3Client.BeginConnect(new AsyncCallback(CompleteConnect));
			}
			catch (Exception exp)
			{
				// Reports Stopped again so a failed start does not leave the mailbox busy.
				OnMailBoxStatusChanged(this, TaskState.Stopped);
				throw new MailException(exp.Message, exp);
			}
        }

		protected override void BeforeReceive()
		{
			// While _connectedInit is still false the check ends with Stopped and nothing is
			// downloaded.
			if (_connectedInit == false)
			{
				OnMailBoxStatusChanged(this, TaskState.Stopped);
				return ;
			}
			OnMailBoxStatusChanged(this, TaskState.Started);
			Mail.Pop3.MessageInfoCollection messages = new Mail.Pop3.MessageInfoCollection();
			// Sizes and UIDLs are fetched into one collection. With LeaveMessagesOnServer the
			// keeper's result replaces it, so only that list is counted, e.g. "There are 2
			// messages", and downloaded.
			_pop3Client.GetMessagesSize(messages);
			_pop3Client.GetMessagesUidl(messages);
			// if leave message in server option - true
			if (_mailboxInfo.LeaveMessagesOnServer)
			{
				messages = _mailKepper.GetCollectionReciving(messages);
			}

			string str = "There " + ((messages.Count == 1 ) ? "is ": "are ") + messages.Count.ToString() + " message" + ((messages.Count == 1 ) ? "" : "s") + " in the mailbox.";
			_loggerService.GetLogger().Write( new LogMes(str));
			_mailboxInfo.LastCheckTime = DateTime.Now;
			_getMessagesResult = _pop3Client.BeginGetMessages(messages, new AsyncCallback(CompleteReceivingCallback), null);
		}

		#region BeginGetMessages callback

		/// <summary>
		/// Ignores completion after a stop request. Otherwise it waits on SyncStop while the broker
		/// is not Stopped, so MarkForDelete is read only after the broker reports Stopped.
		/// </summary>
		private void CompleteReceivingCallback(IAsyncResult result)
		{
			if (_stopCommand)
				return ;

			_inCompleteCallback = true;
			try
			{

				lock(_commandBroker.SyncStop)
				{
					if (_commandBroker.State != TaskState.Stopped)
					{
						Monitor.Wait(_commandBroker.SyncStop);
					}
				}

				ReadOnlyCollection<MailMessage> messages = _pop3Client.EndGetMessages(result);
				
				for (int i = 0; i < messages.Count; i++)
				{
					if (messages[i].ActionInfo.MarkForDelete)
					{
						// POP3 deletes by message number, so the stored number is converted to
						// int.
						_pop3Client.DeleteMessage(Convert.ToInt32(messages[i].ActionInfo.NumberInMailBox));
						SendMailStatusInLog(messages[i].MailGuid);
					}
				}

				if (_mailboxInfo.LeaveMessagesOnServer)
				{
					if (_mailboxInfo.DeleteMessagesOnServerAfter)
					{
						// The keeper's entries are deleted by their integer key, passed as the
						// message number; then the keeper is saved, including entries added in
						// ReceiveMessage.
						MessageInfoCollection messagesForDelete = _mailKepper.GetCollectionForDelete();
						foreach(KeyValuePair<int, MessageInfo> item in messagesForDelete)
						{
						   _pop3Client.DeleteMessage(item.Key);
						}
					}
					_mailKepper.Save();
				}
			}
			catch (Exception exp)
			{
				// Failures are only logged; the finally block still closes the client and returns
				// the state to Stopped.
				_loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Detailed, exp.Message));
			}
			finally
			{
				_mailboxInfo.LastCheckTime = DateTime.Now;
				_pop3Client.Close();
				OnMailBoxStatusChanged(this, TaskState.Stopped);
			}

			
		}
		#endregion
		


        public override void Pause()
        {
			_pop3Client.PauseGetMessages();
        }
        public override void Resume()
        {
            
            _pop3Client.ResumeGetMessages();
        }

		#region Receive messages

		private void ReceiveMessage(object sender, Mail.Pop3.MessageReceivedEventArgs e)
		{
			if (_mailboxInfo.LeaveMessagesOnServer)
			{
				// With LeaveMessagesOnServer the message's UID and receive time are recorded;
				// processing is then queued on the broker instead of run inline.
				_mailKepper.MessageCollection.Add(new StoreFormat(e.Message.ActionInfo.UidlInMailBox, DateTime.Now, true));
			}
			
			_commandBroker.Enqueue(new MessageProcessingCommand(this.Tasks, e.Message, _site));
		}
		#endregion Receive messages


		#region ICloneable Members

        /// <summary>
        /// The copy is built from a cloned info, so its tasks are re-sited to it; a Started state
        /// is copied as Stopped so the copy can run.
        /// </summary>
        public override object Clone()
		{
			
			MailboxInfo mbInfo = (MailboxInfo)_mailboxInfo.Clone();
			Pop3Mailbox mb = new Pop3Mailbox(_site, mbInfo);
			
			mb._doNotReceiveAlreadyRecived = _doNotReceiveAlreadyRecived;
			mb._state = this._state == TaskState.Started ? TaskState.Stopped : this._state;
			
			return mb;
		}

		#endregion

		#region IDisposable Members

		public override void Dispose()
		{
			_commandBroker.Dispose();
		}

		#endregion IDisposable Members

	}//class Pop3Mailbox
}
