/*
 * Base for mail actions: subclasses load and save their settings as XML, describe themselves and
 * run against a message, while the base keeps the shared site, logger service and the skip and
 * error flags.
 */
using System;
using System.Xml;

using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Mail;
using Rensalio.Common;
using Rensalio.Mail.Mime;
using Rensalio.Common.Log;


namespace Rensalio.PopMonger.Actions
{
    public abstract class PopMongerAction : IAction
	{        
		/// <summary>
		/// Shared by subclasses for building and parsing their settings XML.
		/// </summary>
		protected XmlDocument _xmlDoc = new XmlDocument();
		protected ISite _site;
		protected ILoggerService _loggerService;
		protected bool _skipRemainingAction = false;
		protected bool _statusError = false;
		
        public abstract void Load(string str);
		public abstract string Save();
				
		public abstract PopMongerActionType Type { get; }
										
        public abstract IAction Create();
		public abstract object Clone();
        
		public abstract string GetHint();

		public abstract string Name { get; set; }
		
		public abstract void Prepare();
		public abstract bool Run(MailMessage msg);

		public bool SkipRemainingAction
		{
			get
			{
				return _skipRemainingAction;
			}

			set
			{
				_skipRemainingAction = value;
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
                // A null site is rejected, since subclasses reach their services through it.
                if (value == null)
					throw new ArgumentNullException();

				_site = value;
			}
		}

		public ILoggerService LoggerService
		{
			get
			{
				return _loggerService;
			}

			set
			{
				_loggerService = value;
			}
		}

		public bool StatusError
		{
			get
			{
				// Read-only here; a subclass sets it, as ReplyWithTextAction does when Load meets
				// malformed XML.
				return _statusError;
			}
		}
	}
}
