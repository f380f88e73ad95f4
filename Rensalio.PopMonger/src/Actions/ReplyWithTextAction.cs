/*
 * Builds and sends an automatic reply to the senders of an incoming message, with a body read from
 * a text file or taken from a stored mail body. Load and Save turn its settings into and out of an
 * action XML element, Prepare clears the cached body text, and Run does the sending. Run gets the
 * licence, logger, mail and settings services through Site, so Site must be set before Run or
 * GetHint, and LoggerService before Run. The outbound server is picked by id from the application
 * settings pool, and Run blocks until the mail service's command broker stops.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Permissions;

using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger.Send;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.MailBodys;
using Rensalio.PopMonger.MailBodys.HelperClass;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Mime.Headers;
using Rensalio.ProjectSettings;


namespace Rensalio.PopMonger.Actions
{
	public sealed class ReplyWithTextAction : PopMongerAction
	{
		public override PopMongerActionType Type
		{
			get
			{
                return PopMongerActionType.ReplyWithText;
			}
		}
		
        /// <summary>
        /// Set Reply Text File
        /// </summary>
		public string ReplyTextFile
		{
			get
			{
				return _reply_text_file;
			}

			set
			{
                // Null is rejected here, and Load stores an empty string when the element is
                // missing, so with the field's initializer this value is never null.
                if (value == null)
					throw new ArgumentNullException();

				_reply_text_file = value;
			}
		}

        /// <summary>
        /// Set From Address
        /// </summary>
		public string FromAddress
		{
			get
			{
				return _from_address;
			}

			set
			{
                if (value == null)
					throw new ArgumentNullException();

				_from_address = value;
			}
		}

		/// <summary>
		/// Set Subject
		/// </summary>
		public string Subject
		{
			get
			{   
				return _subject;
			}

			set
			{
                if (value == null)
					throw new ArgumentNullException();

				_subject = value;
			}
		}

        /// <summary>
        /// Set outBoundId
        /// </summary>
        public Guid OutBoundId
        {
            get
            {
                return _outBoundId;
            }

            set
            {                
                _outBoundId = value;
            }
        }

        /// <summary>
        /// Get|Set UseFile
        /// </summary>
        public bool UseFile
        {
            // True takes the body from ReplyTextFile; false takes the stored mail body whose id is
            // MailBodyID.
            get
            {
                return _useFile;
            }

            set
            {
                _useFile = value;
            }
        }

        /// <summary>
        /// Get|Set MailBodyID
        /// </summary>
        public Guid MailBodyID
        {
            get
            {
                return _mailBodyID;
            }

            set
            {
                _mailBodyID = value;
            }
        }

        /// <summary>
        /// Returns a fresh action with default settings, unlike Clone which copies this one.
        /// </summary>
        public override IAction Create()
		{
			return new ReplyWithTextAction();
		}

		public override string Name
		{
			
			set
			{
                if (value == null)
					throw new ArgumentNullException();

				_name = value;
			}

			get
			{
				return _name;
			}
		}
		
		public override void Load(string str)
		{
			// Null and empty input both throw ArgumentNullException; malformed XML only sets
			// StatusError through the catch below.
			if (string.IsNullOrEmpty(str))
				throw new ArgumentNullException();

			try
			{
				_xmlDoc.LoadXml(str);			
				XmlNode actionNode = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);
				
				XmlNode actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_reply_text_file);
				
				_reply_text_file = (actionPropertyNode == null) ? "" : actionPropertyNode.InnerText;

                actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_usefile);
                // A missing element means true, matching the field default; otherwise the text is
                // parsed by Convert.ToBoolean, which reads the "True" or "False" that Save writes.
                _useFile = (actionPropertyNode == null) || Convert.ToBoolean(actionPropertyNode.InnerText);
								
                actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_body_id);
                // A missing element gives Guid.Empty, which FindMailBody matches only against a
                // body whose id is also empty.
                _mailBodyID = (actionPropertyNode == null) ? Guid.Empty : new Guid(actionPropertyNode.InnerText);
				
				actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_from_address);
				_from_address = (actionPropertyNode == null) ? "" : actionPropertyNode.InnerText;
				
				actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_subject);
				_subject = (actionPropertyNode == null) ? "" : actionPropertyNode.InnerText;

				actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_skip_remaining);
				// Stored as an integer flag: "1" becomes true and "0" false, the form Save writes;
				// a missing element means false.
				_skipRemainingAction = (actionPropertyNode != null) && Convert.ToBoolean(Convert.ToInt32(actionPropertyNode.InnerText));

				actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l7_description);
				_name = (actionPropertyNode == null) ? SettingsHelper.default_ReplyWithTextActionName : actionPropertyNode.InnerText;

                actionPropertyNode = actionNode.SelectSingleNode(SettingsHelper.l9_mailserver_id);
                // CreateGuid turns malformed text into Guid.Empty instead of throwing, so a bad
                // server id makes Run log that no mail server was found.
                _outBoundId = (actionPropertyNode == null) ? Guid.Empty : HelperAction.CreateGuid(actionPropertyNode.InnerText);
			}

            catch (XmlException)
            {
                // skip action with bad settings
                _statusError = true;
            }
		}

		public override string Save()
		{
			// Clearing first is needed because an XmlDocument accepts only one root element;
			// without it a second Save would fail when appending root.
			_xmlDoc.RemoveAll();

			XmlElement root = _xmlDoc.CreateElement(SettingsHelper.l8_action);
			XmlAttribute xmlPropertyAttr = _xmlDoc.CreateAttribute("type");
			xmlPropertyAttr.Value = SettingsHelper.action_reply_with_text;
			root.Attributes.Append(xmlPropertyAttr);

			XmlElement xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l5_description);
			xmlPropertyNode.InnerText = _name;
			root.AppendChild(xmlPropertyNode);

            xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_usefile);
            // Written as "True" or "False" and read back by Convert.ToBoolean in Load.
            xmlPropertyNode.InnerText = _useFile.ToString();
            root.AppendChild(xmlPropertyNode);

            xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_body_id);
            xmlPropertyNode.InnerText = _mailBodyID.ToString();
            root.AppendChild(xmlPropertyNode);

			xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_reply_text_file);
			xmlPropertyNode.InnerText = _reply_text_file;
			root.AppendChild(xmlPropertyNode);
						
			xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_from_address);
			xmlPropertyNode.InnerText = _from_address;
			root.AppendChild(xmlPropertyNode);

			xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_subject);
			xmlPropertyNode.InnerText = _subject;
			root.AppendChild(xmlPropertyNode);

			xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
			// Written as "1" or "0"; Load converts it through Convert.ToInt32 back to a Boolean.
			xmlPropertyNode.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
			root.AppendChild(xmlPropertyNode);

            xmlPropertyNode = _xmlDoc.CreateElement(SettingsHelper.l9_mailserver_id);
            xmlPropertyNode.InnerText = _outBoundId.ToString();
            root.AppendChild(xmlPropertyNode);
						
			_xmlDoc.AppendChild(root);
			
			// The whole document as one string, the form Load accepts.
			return _xmlDoc.InnerXml;
		}		

		public override void Prepare()
		{
			// Drops the file text kept from an earlier Run before the next message is handled.
			_bodyText = "";
		}

        [FileIOPermission(SecurityAction.Demand)]
		public override bool Run(MailMessage msg)
		{
            ILicenceService licenseService = _site.Provider.GetService(typeof(ILicenceService)) as ILicenceService;

			ILogger logger = LoggerService.GetLogger();

			IAdvanceMailService mailService = Site.Provider.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;

            // Sending is refused, with an error logged and false returned, only when the licence
            // is not PM4Gold and the mailer registration is M4Free; either a Gold licence or a
            // non-free mailer lets it continue.
            if (licenseService.GetRegisterType() != RegisterType.PM4Gold && licenseService.GetRegisterMailerType() == RegisterMailerType.M4Free)
            {
                logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "Outgoing email is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4"));
                return false;
            }            

            MailMessage replymsg = new MailMessage();

            // The same encoding later names the charset in each Content-Type header built from
            // BodyEncoding.
            replymsg.BodyEncoding = Encoding.Default;
            replymsg.HeadersEncoding = Encoding.Default;
            
            replymsg.Subject = _subject;
            replymsg.From.Clear();
            replymsg.From.Add(new MailAddress(_from_address));

            replymsg.TO.Clear();
            // The reply goes to every address in the incoming message's From list.
            replymsg.TO.AddRange(msg.From);

            // plain text from file			
            if (_useFile)
            {
                // A missing file is logged at Detailed level and ends the run with false instead
                // of throwing.
                if (File.Exists(_reply_text_file) == false)
                {
                    logger.Write(new LogMes(LogDetail.Detailed, "File not found."));
                    return false;
                }

                try
                {
                    using (FileStream fs = File.Open(_reply_text_file, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                        {
                            _bodyText = sr.ReadToEnd();
                        }
                    }
                }

                catch (Exception e)
                {
                    // Any read failure is rethrown as ActionException, keeping the original as the
                    // inner exception.
                    throw new ActionException(e.Message, e);
                }

                replymsg.BodyText = _bodyText;
                // Single-part plain text; passing false gives no boundary and a charset taken from
                // BodyEncoding.
                replymsg.ContentType = GenerateContentTypeHeader(false, MimeMediaTypes.Text_plain, replymsg.BodyEncoding);
            }

            // plain text or alternative view from mailbods
            else
            {
                MailBody mailBody = FindMailBody(_mailBodyID);

                // Unlike a missing file, a missing stored body throws rather than returning false.
                if (mailBody == null)
                    throw new ActionException("Mail body not found.");

                // set plain text
                if (string.IsNullOrEmpty(mailBody.HtmlBody))
                {
                    // With no HTML part, only the plain text is sent as the body.
                    replymsg.BodyText = mailBody.PlainBody;
                }
                else
                {
                //set alternative view

                ContentTypeHeader mixedContentType = new ContentTypeHeader();
                // With HTML present the message becomes multipart/alternative: the plain part is
                // added first and the HTML part second, separated by the boundary set here.
                mixedContentType.MediaType = MimeMediaTypes.Multipart_alternative;
                mixedContentType.Boundary = MimeUtils.CreateBoundary();
                replymsg.ContentType = mixedContentType;

                MimePart mimePart1 = new MimePart();
                // Each part gets 7bit or 8bit transfer encoding according to its own text, so the
                // plain and HTML parts can differ.
                mimePart1.AddHeader(GenerateContentTransferEncodingHeader(mailBody.PlainBody));
                mimePart1.AddHeader(GenerateContentTypeHeader(false, MimeMediaTypes.Text_plain, replymsg.BodyEncoding));
                mimePart1.DataText = mailBody.PlainBody;
                replymsg.AlternativeView.Add(mimePart1);

                MimePart mimePart2 = new MimePart();
                mimePart2.AddHeader(GenerateContentTransferEncodingHeader(mailBody.HtmlBody));
                mimePart2.AddHeader(GenerateContentTypeHeader(false, MimeMediaTypes.Text_html, replymsg.BodyEncoding));
                mimePart2.DataText = mailBody.HtmlBody;
                replymsg.AlternativeView.Add(mimePart2);
                }
            }

            // Looked up by _outBoundId only after the body is built; no match logs an error and
            // returns false without sending.
            OutBound outBound = FindOutBound(_outBoundId);
            if (outBound == null)
            {
                logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "The message wasn't redirected. Mail server not found."));
                return false;
            }
            SendOption sendOptions = new SendOption();
            // Every connection setting is copied from the matched outbound entry, and its type is
            // converted to a send option type by SettingsHelper.
            sendOptions.Port = outBound.Port;
            sendOptions.Server = outBound.Server;
            sendOptions.Credential = outBound.Credential;
            sendOptions.AuthType = outBound.AuthType;
            sendOptions.SecuritySettings = outBound.SecuritySettings;
            sendOptions.LoggerService = LoggerService;
            sendOptions.SendOptionType = SettingsHelper.TypeConverter(outBound.Type);
            
            mailService.SendMessage(replymsg, sendOptions, null);

            // Blocks the caller: under the SyncStop lock, if the broker is not already Stopped,
            // Monitor.Wait releases the lock and returns only after another thread pulses
            // SyncStop. Checking the state inside the lock means a broker that stopped before this
            // point does not leave the call waiting.
            lock (mailService.CommandBrokerService.SyncStop)
            {
                if (mailService.CommandBrokerService.State != TaskState.Stopped)
                    System.Threading.Monitor.Wait(mailService.CommandBrokerService.SyncStop);
            }

            return true;
		}

        private ContentTransferEncodingHeader GenerateContentTransferEncodingHeader(string str)
        {
            ContentTransferEncodingHeader transferEncoding = new ContentTransferEncodingHeader();

            // Text that MimeUtils.IsAscii accepts is marked SevenBit, anything else EightBit.
            if (MimeUtils.IsAscii(str))
            {
                transferEncoding.TransferEncod = TransferEncoding.SevenBit;
            }

            else
            {
                transferEncoding.TransferEncod = TransferEncoding.EightBit;
            }

            return transferEncoding;
        }

        private ContentTypeHeader GenerateContentTypeHeader(bool miltipart, MimeMediaTypes type, Encoding enc)
        {
            ContentTypeHeader contentTypeHeader = new ContentTypeHeader();
            contentTypeHeader.MediaType = type;

            // Multipart headers get a fresh boundary and no charset; single parts get the encoding
            // and its HeaderName as charset, so a UTF8Encoding gives "utf-8".
            if (miltipart)
            {
                contentTypeHeader.Boundary = MimeUtils.CreateBoundary();
            }

            else
            {
                contentTypeHeader.HeaderEncoding = enc;
                contentTypeHeader.ContentCharSet = enc.HeaderName;
            }

            return contentTypeHeader;
        }

        private MailBody FindMailBody(Guid guid)
        {
            MailBodiesService mailBodyService = _site.Provider.GetService(typeof(MailBodiesService)) as MailBodiesService;

            // Linear search returning the first body whose BodyID equals guid, or null when none
            // does.
            for (int i = 0; i < mailBodyService.MailBodies.Count; i++)
            {
                if (mailBodyService.MailBodies[i].BodyID == guid)
                    return mailBodyService.MailBodies[i];
            }

            return null;
        }
		
        /// <summary>
        /// Find OutBound
        /// </summary>
        /// <param name="guid">Id</param>
        /// <returns>OutBound</returns>
        private OutBound FindOutBound(Guid guid)
        {                                  
            // The service is requested by interface but cast to the concrete
            // ApplicationSettingService, so a missing service or another implementation both yield
            // null.
            ApplicationSettingService appService = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

            if (appService == null)
                return null;

            ApplicationSettings settings = appService.ApplicationSettings;

            if (settings == null)
                return null;
                        
            // Returns the first pool entry with a matching Id, or null when none matches.
            for (int i = 0; i < settings.OutBoundPool.Count; i++)
            {                
                if (guid == settings.OutBoundPool[i].Id)
                    return settings.OutBoundPool[i];
            }

            return null;
        }

		public override object Clone()
		{
			// Copies the settings and shares the same Site; the XmlDocument is cloned so Save on
			// the copy, which clears its document, leaves the original's document untouched.
			return new ReplyWithTextAction
			{
				_outBoundId = _outBoundId,
                _useFile = _useFile,
				_reply_text_file = _reply_text_file,
                _mailBodyID = _mailBodyID,
				_bodyText = _bodyText,
				_from_address = _from_address,
				_name = _name,
				_site =_site,
				_skipRemainingAction = _skipRemainingAction,
				_subject = _subject,
				_xmlDoc = (XmlDocument)_xmlDoc.Clone()
			};
		}

		public override string ToString()
		{
			// The action name is what lists and logs show for this action.
			return _name;
		}

        public override string GetHint()
        {
            // In mail body mode this calls FindMailBody, so Site must be set, and an unknown id
            // shows "mail not found" instead of a name.
            StringBuilder sb = new StringBuilder();            
            sb.Append("Reply with text ");

            if (_useFile)
            {
                sb.Append("from file ");
                sb.Append(FileHelper.GetFileName(_reply_text_file));
            }

            else
            {
                sb.Append(" from outbound mail ");
                MailBody body = FindMailBody(_mailBodyID);
                if (body == null)
                {
                    sb.Append("mail not found");
                }
                else
                {
                    sb.Append("“" + body.Name + "”");
                }
            }
            sb.Append(" with subject ");
            sb.Append("“" + _subject + "”");
            sb.Append(" from address ");
            sb.Append(_from_address);
            return sb.ToString();
        }

		private string _name = SettingsHelper.default_ReplyWithTextActionName;
        /// <summary>
        /// File mode is the default, the same value Load uses when the usefile element is absent.
        /// </summary>
        private bool _useFile = true;
		private string _reply_text_file = "";		
        private Guid _mailBodyID = Guid.Empty;
		private string _from_address = "";		
		private string _subject = "";
		/// <summary>
		/// Holds the last file text read by Run; Prepare resets it.
		/// </summary>
		private string _bodyText = "";
        /// <summary>
        /// Starts as a fresh random id, so it normally matches no pool entry until Load or the
        /// OutBoundId setter supplies one.
        /// </summary>
        private Guid _outBoundId = Guid.NewGuid();
	}
}
