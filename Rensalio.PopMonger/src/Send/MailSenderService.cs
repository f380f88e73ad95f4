/*
 * Holds SMTP connection settings and copies them into one shared SmtpClient, attaching a logger
 * taken from the service provider's ILoggerService. SetSetting and Send both copy the current
 * property values at call time, so properties must be set before either call, and later changes
 * reach the client only on the next call. The MessagePrepare and MessageSend events pass a message
 * to subscribers wrapped in MailMessageEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Rensalio.PopMonger.Send;
using Rensalio.PopMonger.Events;
using Rensalio.Mail.Smtp;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Auth;
using Rensalio.Mail;


namespace Rensalio.PopMonger.Send
{
	/// <summary>
	/// Mail Sender
	/// </summary>
	public class MailSenderService : IMailSenderService
	{
		/// <summary>
		/// The provider must supply ILoggerService, which SetSetting and Send resolve on each call.
		/// </summary>
		public MailSenderService(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

        public void RegisterMail(MailMessage msg)
		{
            _mailQueue.Enqueue(msg);
		}

        /// <summary>
        /// Get|Set Credential
        /// </summary>
        public System.Net.NetworkCredential Credential
        {
            get
            {
                return _credential;
            }
             
            set
            {
                _credential = value;
            }
        }
       
        /// <summary>
        /// Get|Set Port
        /// </summary>
        public int Port
        {
            get
            {
                return _port;
            }

            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Get|Set Server
        /// </summary>
        public string Server
        {
            get
            {
                return _server;
            }

            set
            {
                _server = value;
            }
        }

        /// <summary>
        /// Get|Set AuthType
        /// </summary>
        public AuthType AuthType
        {
            get
            {
                return _authType;
            }
            set
            {
                _authType = value;
            }
        }

        /// <summary>
        /// Get|Set SecuritySettings
        /// </summary>
        public SecuritySettings SecuritySettings
        {
            get
            {
                return _securitySettings;
            }

            set
            {
                _securitySettings = value;
            }
        }
        string _server;
        int _port;
        System.Net.NetworkCredential _credential;
        AuthType _authType;
        SecuritySettings _securitySettings;
        /// <summary>
        /// One client instance is reused across calls; each SetSetting or Send overwrites its
        /// settings.
        /// </summary>
        SmtpClient _smtpClient = new SmtpClient();
        Queue<MailMessage> _mailQueue = new Queue<MailMessage>();
		
		private IServiceProvider _serviceProvider;
		
        public event EventHandler<MailMessageEventArgs> MessageSend;
		public event EventHandler<MailMessageEventArgs> MessagePrepare;

        void OnMessagePrepare(MailMessage mailMes)
		{
			// The null check skips raising when nothing is subscribed, which would otherwise throw
			// NullReferenceException.
			if (MessagePrepare != null)
				MessagePrepare(this, new MailMessageEventArgs(mailMes));
		}

        private void OnMessageSend(MailMessage mailMes)
		{
			// Same guard as OnMessagePrepare, for the send notification.
			if (MessageSend != null)
				MessageSend(this, new MailMessageEventArgs(mailMes));
		}

		public void SetSetting()
		{			
			_smtpClient.Host = _server;			
			_smtpClient.Port = _port;
			_smtpClient.Credential = _credential;  
			_smtpClient.AuthType = _authType;
			_smtpClient.SecuritySettings = _securitySettings;

			ILoggerService loggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
			loggerService.GetLogger();
			_smtpClient.SMTPLogger = loggerService.GetLogger();
		}
		
		public bool Send(MailMessage msg)
		{
			bool result = false;			

			// Same copy as SetSetting, repeated so Send uses the current property values even if
			// SetSetting was never called.
			_smtpClient.Host = _server;			
			_smtpClient.Port = _port;
			_smtpClient.Credential = _credential;  
			_smtpClient.AuthType = _authType;
			_smtpClient.SecuritySettings = _securitySettings;

			ILoggerService loggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
			ILogger logger = loggerService.GetLogger();		
			_smtpClient.SMTPLogger = loggerService.GetLogger();

            try
            {
            }        

            finally
            {
                // Closing runs in finally, so it happens whether or not the try block throws.
                _smtpClient.Close();
            }

			return result;
		}
	}
}
