/*
 * Checks one mailbox over IMAP and passes each downloaded message to the mailbox's tasks. The
 * constructor wires the client's MessageReceived to ReceiveMessage, starts a command broker and
 * makes this mailbox the Site of every task, action and filter. Run validates the inbound server
 * and begins an asynchronous connect. BeforeReceive lists the messages and begins the download,
 * each message is queued on the broker as it arrives, and CompleteReceivingCallback finishes the
 * session.
 */
using System;
using Rensalio.PopMonger.Commands;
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
using Rensalio.Mail;


namespace Rensalio.PopMonger.Mailboxes
{
	public class IMAPMailbox : Mailbox, IServiceProvider, ISite 
	{
		public class IMAPMailboxCreator : IMailboxCreator
		{
			public Mailbox Create(ISite site, MailboxInfo info)
			{
				return new IMAPMailbox(site, info);
			}
		}//class IMAPMailboxCreator

		#region  IServiceProvider

		/// <summary>
		/// Returns the mailbox's own logger, tagged with its mailbox and session IDs, for
		/// ILoggerService; other requests go to the outer site's provider, or yield null without a
		/// site.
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

		/// <summary>
		/// The mailbox is its own provider, so sited children reach GetService above.
		/// </summary>
		public IServiceProvider Provider
		{
			get
			{
				return this;
			}
		}
		#endregion ISite


		private Rensalio.Mail.IMAPClient _imapClient = new Rensalio.Mail.IMAPClient();

		public Rensalio.Mail.IMAPClient IMAPClient
		{
			get
			{
				return _imapClient;
			}
		}

        /// <summary>
        /// Copies settings from the matching inbound entry onto the client; with no match the
        /// client silently keeps its old settings.
        /// </summary>
        private void UpdateImapClientSettings()
        {
            Inbound inb = FindInbound(_mailboxInfo.InboundID);
			
            if (inb != null)
            {
                _imapClient.Host = inb.Server;
                _imapClient.Port = inb.Port;
				_imapClient.Folder = _mailboxInfo.Folder ;
                _imapClient.Credential = _mailboxInfo.Credential;
				_imapClient.SecuritySettings.SslProtocols = inb.SecuritySettings.SslProtocols;
				_imapClient.TimeOut = GetTimeOut();
            }

		}

        /// <summary>
        /// Throws MailException for a missing inbound entry, an empty server or a port of zero or
        /// less.
        /// </summary>
        private void CheckImapClientSettings()
        {
             Inbound inb = FindInbound(_mailboxInfo.InboundID);
			
            
            if (inb == null)
                throw new MailException("Server not set.");
            
            if (string.IsNullOrEmpty(inb.Server))
                throw new MailException("Server not set.");
            
            if (inb.Port <= 0)
                throw new MailException("Port not correctly set.");

		}


		/// <summary>
		/// Searches the global and project inbound pools by GUID through the settings service on
		/// _site, which must already be set.
		/// </summary>
		private Inbound FindInbound(Guid guid)
		{
            ApplicationSettingService ss = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

			ApplicationSettings apps = ss.ApplicationSettings;
            return Rensalio.PopMonger.ProjectSettings.SettingsHelper.FindInbound(apps.InBoundPool, apps.ProjectInboundPool, guid);

		}


		public override Rensalio.Mail.ReceiveClient ReceiveClient
		{
			get
			{
				return _imapClient;
			}
		}

		public override void Pause()
		{
			_imapClient.PauseGetMessages();
		}

		public override void Resume()
		{
			_imapClient.ResumeGetMessages();
		}

		/// <summary>
		/// _site is set first because the logger and FindInbound read it; the wrapped logger is
		/// given to the client so receive logging carries the mailbox ID.
		/// </summary>
		public IMAPMailbox(ISite site, MailboxInfo info) : base(info) 
		{
			_site = site;
			
			if (_site is IServiceDetectSupport)
			{
				_isService = (site as IServiceDetectSupport).IsService;
			}
			_mailKepper = new MailKepper(info);

			_imapClient.MessageReceived += new Rensalio.Mail.Pop3.MessageReceivedEventHandler(ReceiveMessage);
			_commandBroker = new CommandBrokerService();
			_commandBroker.Start();
			_loggerService = new MailBoxLoggerService(_site.Provider.GetService(typeof(ILoggerService)) as ILoggerService);
			(_loggerService as MailBoxLoggerService).MailBoxID = info.MailboxId;
			_imapClient.ReceiveLogger = _loggerService.GetLogger();
			UpdateImapClientSettings();
			
			this._tasks = info.Tasks;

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
		/// Returns quietly when disabled and throws unless Stopped; run flags are reset so each
		/// check starts fresh, and a new session GUID precedes the session log line.
		/// </summary>
		public override void Run()
		{
			
			if (Enabled == false)
			{
				return ;
			}
			if (_state != TaskState.Stopped)
			{
				throw new MailException("Mail box is busy.");
			}
			_stopCommand = false;
			_inCompleteCallback = false;
			_retryCount = 0;
			_connectedInit = false;
			OnMailBoxStatusChanged(this, TaskState.Started);
			try
			{	
				(_loggerService as MailBoxLoggerService).SessionID = System.Guid.NewGuid();
				SendNewSessionInLog();

				CheckImapClientSettings();
				UpdateImapClientSettings();
				_loggerService.GetLogger().Write(new LogMes("------------ Checking: " +  _mailboxInfo.Name + " ------------"));
				// Returns at once; the connect finishes in CompleteConnect.
				_imapClient.BeginConnect(new AsyncCallback(CompleteConnect));
			}
			catch (Exception exp)
			{
				// Reverts Started so the mailbox can be run again, then rethrows as MailException.
				OnMailBoxStatusChanged(this, TaskState.Stopped);
				throw new MailException(exp.Message, exp);                
			}
		}//Run()

		protected override void BeforeReceive()
		{
			OnMailBoxStatusChanged(this, TaskState.Started);
			MessageInfoCollection messages = new MessageInfoCollection();
			// With LeaveMessagesOnServer the keeper's result replaces the full list, so the logged
			// count, e.g. "There is 1 message" or "There are 3 messages", is the number passed to
			// the download.
			_imapClient.GetMessagesSizeAndUidl(messages);
			if (_mailboxInfo.LeaveMessagesOnServer)
			{
				messages = _mailKepper.GetCollectionReciving(messages);
			}
			string str = "There " + ((messages.Count == 1 ) ? "is ": "are ") + messages.Count.ToString() + " message" + ((messages.Count == 1 ) ? "" : "s") + " in the mailbox.";
			_loggerService.GetLogger().Write( new LogMes(str));
			_mailboxInfo.LastCheckTime = DateTime.Now;
			_imapClient.BeginGetMessages(messages, new AsyncCallback(CompleteReceivingCallback), null);
		}

		#region Command completion callback methods

		
		
		/// <summary>
		/// Returns at once after a stop request. Otherwise it waits on SyncStop while the broker is
		/// not Stopped, so the delete pass reads MarkForDelete only once the broker reports
		/// Stopped.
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

				ReadOnlyCollection<Rensalio.Mail.Mime.MailMessage> messages = _imapClient.EndGetMessages(result);
				
				for (int i = 0; i < messages.Count; i++)
				{
					if (messages[i].ActionInfo.MarkForDelete)
					{
						// IMAP deletes by UID rather than sequence number.
						_imapClient.DeleteMessage(messages[i].ActionInfo.UidlInMailBox);
						SendMailStatusInLog(messages[i].MailGuid);
                    }
				}

				if (_mailboxInfo.LeaveMessagesOnServer)
				{
					if (_mailboxInfo.DeleteMessagesOnServerAfter)
					{
						// Entries the keeper reports for deletion are removed by UID; then the
						// keeper, including entries added in ReceiveMessage, is saved for the next
						// check.
						MessageInfoCollection messagesForDelete = _mailKepper.GetCollectionForDelete();
						foreach(KeyValuePair<int, MessageInfo> item in messagesForDelete)
						{
						   _imapClient.DeleteMessage(item.Value.Uidl);
						}
					}
					_mailKepper.Save();
				}
			}
			catch (Exception exp)
			{
				// Errors are only logged; finally still closes the client and reports Stopped, so
				// Run works again.
				_loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Detailed, exp.Message));
			}
			finally
			{
				_mailboxInfo.LastCheckTime = DateTime.Now;
				_imapClient.Close();
				OnMailBoxStatusChanged(this, TaskState.Stopped);
			}
		}


		#endregion Command completion callback methods

		/// <summary>
		/// For each downloaded message, its UID and time go into the keeper when
		/// LeaveMessagesOnServer is set; processing is then queued on the broker rather than run
		/// inline.
		/// </summary>
		private void ReceiveMessage(object sender, Rensalio.Mail.Pop3.MessageReceivedEventArgs e)
		{
            if (_mailboxInfo.LeaveMessagesOnServer)
			{
				 _mailKepper.MessageCollection.Add(new StoreFormat(e.Message.ActionInfo.UidlInMailBox, DateTime.Now));
            }

            _commandBroker.Enqueue(new MessageProcessingCommand(this.Tasks, e.Message, _site));
		}

		/// <summary>
		/// The new mailbox re-sites the cloned info's tasks to itself; a Started state becomes
		/// Stopped so the copy can run, and the client timeout is copied over.
		/// </summary>
		public override object Clone()
		{
			MailboxInfo mbInfo = (MailboxInfo)_mailboxInfo.Clone();
			IMAPMailbox mb = new IMAPMailbox(_site, mbInfo);
			
			mb._doNotReceiveAlreadyRecived = _doNotReceiveAlreadyRecived;
			mb._state = this._state == TaskState.Started ? TaskState.Stopped : this._state;
			mb._imapClient.TimeOut = this._imapClient.TimeOut;
			
			return mb;
		}

		public override void Dispose()
		{
			_commandBroker.Dispose();
		}

	}//class IMAPMailbox
}
