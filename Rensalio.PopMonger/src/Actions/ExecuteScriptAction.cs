/*
 * Runs a user script file against a mail message, choosing the JavaScript, VBScript, PHP or C#
 * engine from the file extension. The script sees a ScriptObject registered as "popmonger", which
 * carries the message, the site, any parsed feedback fields and send options. Run checks the
 * licence, reads the script, resolves the outbound server by id through FindOutBound, and builds
 * the send options from it. When parsing is on, it extracts the text between two delimiters
 * through the ParseFeedBack overloads. If the field count is wrong and forwarding is set, it
 * forwards a copy to a configured address and waits for sending to stop. Load and Save round-trip
 * the settings through the shared _xmlDoc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Rensalio.Common;
using Rensalio.Common.LicenceManager;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.Scripting;

namespace Rensalio.PopMonger.Actions
{
    public sealed class ExecuteScriptAction : PopMongerAction
    {
        #region fields

        private string _name = SettingsHelper.default_ExecuteScriptName;
        private string _script_file = "";
        private string _delimeter_1 = "";
        private string _delimeter_2 = "";
        private bool _parse_feedback = false;
        /// <summary>
        /// ParseFeedBack must return exactly this many fields. A different count triggers the
        /// bad-format handling, but the script still runs with whatever fields were parsed.
        /// </summary>
        private int _expecting_fields = 0;
        private bool _forward_badformat = false;
        private string _bad_format_address = "";
        /// <summary>
        /// Identifies the entry in the application's outbound pool that supplies the send options.
        /// Load replaces it, with Guid.Empty when the XML has no server id.
        /// </summary>
        private Guid _outBoundId = Guid.NewGuid();
        /// <summary>
        /// True parses only BodyText; false parses the DataText of every alternative view and
        /// concatenates the results. Load and Save do not handle it, though Clone copies it.
        /// </summary>
        private bool _searchInBodyTextOnly = true;

        /// <summary>
        /// Each instance, clones included, gets its own factory through this initializer.
        /// </summary>
        private ScriptFactory _scriptFactory = new ScriptFactory();

        #endregion

        #region public methods

        public Guid OutBoundId
        {
            get { return _outBoundId; }
            set { _outBoundId = value; }
        }

        public override PopMongerActionType Type
        {
            get
            {
                return PopMongerActionType.ExecuteScript;
            }
        }

        public bool SearchInBodyTextOnly
        {
            get { return _searchInBodyTextOnly; }
            set { _searchInBodyTextOnly = value; }
        }

        public string ScriptFile
        {
            get
            {
                return _script_file;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _script_file = value;
            }
        }

        public bool ParseFeedback
        {
            get
            {
                return _parse_feedback;
            }
            set { _parse_feedback = value; }
        }

        public int ExpectingFields
        {
            get
            {
                return _expecting_fields;
            }
            set { _expecting_fields = value; }
        }

        public string Delimeter_1
        {
            get
            {
                return _delimeter_1;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _delimeter_1 = value;
            }
        }

        public string Delimeter_2
        {
            get
            {
                return _delimeter_2;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _delimeter_2 = value;
            }
        }

        public bool ForwardBadFormat
        {
            get
            {
                return _forward_badformat;
            }
            set { _forward_badformat = value; }
        }

        public string BadFormatAddress
        {
            get
            {
                return _bad_format_address;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _bad_format_address = value;
            }
        }

        #endregion

        #region PopMongerAction Members

        public override IAction Create()
        {
            return new ExecuteScriptAction();
        }

        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _name = value;
            }
        }

        public override void Load(string str)
        {
            if (String.IsNullOrEmpty(str)) throw new ArgumentNullException();
            // Only XmlException is caught here. A non-numeric flag or field count, or a missing
            // action node, propagates to the caller instead of setting _statusError.
            try
            {
                _xmlDoc.LoadXml(str);
                XmlNode nAction = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);

                XmlNode nScriptFile = nAction.SelectSingleNode(SettingsHelper.l9_script_file);
                _script_file = nScriptFile == null ? "" : nScriptFile.InnerText;

                XmlNode nDelimeter_1 = nAction.SelectSingleNode(SettingsHelper.l9_delimeter_1);
                _delimeter_1 = nDelimeter_1 == null ? "" : nDelimeter_1.InnerText;

                XmlNode nDelimeter_2 = nAction.SelectSingleNode(SettingsHelper.l9_delimeter_2);
                _delimeter_2 = nDelimeter_2 == null ? "" : nDelimeter_2.InnerText;

                XmlNode nBadAddress = nAction.SelectSingleNode(SettingsHelper.l9_bad_format_address);
                _bad_format_address = nBadAddress == null ? "" : nBadAddress.InnerText;

                XmlNode nForwardBadFormat = nAction.SelectSingleNode(SettingsHelper.l9_forward_badformat);
                _forward_badformat = (nForwardBadFormat != null) && Convert.ToBoolean(Convert.ToInt32(nForwardBadFormat.InnerText));

                XmlNode nParseFeedback = nAction.SelectSingleNode(SettingsHelper.l9_parse_feedback);
                _parse_feedback = (nParseFeedback != null) && Convert.ToBoolean(Convert.ToInt32(nParseFeedback.InnerText));

                XmlNode nExpectingFields = nAction.SelectSingleNode(SettingsHelper.l9_expecting_fields);
                // A missing node gives a field count of 0.
                _expecting_fields = nExpectingFields == null ? 0 : Convert.ToInt32(nExpectingFields.InnerText);

                XmlNode nSkipRemainingAction = nAction.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                _skipRemainingAction = (nSkipRemainingAction != null) && Convert.ToBoolean(Convert.ToInt32(nSkipRemainingAction.InnerText));

                XmlNode nDescription = nAction.SelectSingleNode(SettingsHelper.l7_description);
                _name = nDescription == null ? SettingsHelper.default_ExecuteScriptName : nDescription.InnerText;

                XmlNode nmailserverId = nAction.SelectSingleNode(SettingsHelper.l9_mailserver_id);
                // A missing server id gives Guid.Empty. Any other value is converted by
                // HelperAction.CreateGuid.
                _outBoundId = nmailserverId == null ? Guid.Empty : HelperAction.CreateGuid(nmailserverId.InnerText);
            }
            catch (XmlException)
            {
                _statusError = true;
            }
        }

        public override string Save()
        {
            // Clears the previous content so repeated Save calls produce a single root element.
            _xmlDoc.RemoveAll();
            XmlElement nAction = _xmlDoc.CreateElement(SettingsHelper.l8_action);
            XmlAttribute nType = _xmlDoc.CreateAttribute("type");
            nType.Value = SettingsHelper.action_execute_script;
            nAction.Attributes.Append(nType);
            
            XmlElement nDescription = _xmlDoc.CreateElement(SettingsHelper.l7_description);
            nDescription.InnerText = _name;
            nAction.AppendChild(nDescription);
            
            XmlElement nScriptFile = _xmlDoc.CreateElement(SettingsHelper.l9_script_file);
            nScriptFile.InnerText = _script_file;
            nAction.AppendChild(nScriptFile);
            
            XmlElement nDelimeter_1 = _xmlDoc.CreateElement(SettingsHelper.l9_delimeter_1);
            nDelimeter_1.InnerText = _delimeter_1;
            nAction.AppendChild(nDelimeter_1);
            
            XmlElement nDelimeter_2 = _xmlDoc.CreateElement(SettingsHelper.l9_delimeter_2);
            nDelimeter_2.InnerText = _delimeter_2;
            nAction.AppendChild(nDelimeter_2);
            
            XmlElement nBadAddress = _xmlDoc.CreateElement(SettingsHelper.l9_bad_format_address);
            nBadAddress.InnerText = _bad_format_address;
            nAction.AppendChild(nBadAddress);
            
            XmlElement nForwardBadFormat = _xmlDoc.CreateElement(SettingsHelper.l9_forward_badformat);
            nForwardBadFormat.InnerText = Convert.ToInt32(_forward_badformat).ToString();
            nAction.AppendChild(nForwardBadFormat);
            
            XmlElement nParseFeedback = _xmlDoc.CreateElement(SettingsHelper.l9_parse_feedback);
            nParseFeedback.InnerText = Convert.ToInt32(_parse_feedback).ToString();
            nAction.AppendChild(nParseFeedback);
            
            XmlElement nExpectingFields = _xmlDoc.CreateElement(SettingsHelper.l9_expecting_fields);
            nExpectingFields.InnerText = _expecting_fields.ToString();
            nAction.AppendChild(nExpectingFields);

            XmlElement nSkipRemainingAction = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
            nSkipRemainingAction.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
            nAction.AppendChild(nSkipRemainingAction);
            
            XmlElement nmailserverId = _xmlDoc.CreateElement(SettingsHelper.l9_mailserver_id);
            // The Guid is written in its default string form, which Load passes to
            // HelperAction.CreateGuid.
            nmailserverId.InnerText = _outBoundId.ToString();
            nAction.AppendChild(nmailserverId);

            _xmlDoc.AppendChild(nAction);
            return _xmlDoc.InnerXml;
        }

        public override void Prepare()
        {
            return;
        }

        [System.Security.Permissions.FileIOPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override bool Run(MailMessage msg)
        {
            var licenceService = _site.Provider.GetService(typeof (ILicenceService)) as ILicenceService;
            var logger = LoggerService.GetLogger();
            var scriptBody = "";
            // Scripting runs only if either the PopMonger registration or the Mailer registration
            // is the Gold type. Otherwise the action logs an error and returns false without
            // throwing.
            if (licenceService.GetRegisterType() != RegisterType.PM4Gold &&
                licenceService.GetRegisterMailerType() != RegisterMailerType.M4Gold)
            {
                logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, @"Scripting is available in PopMonger Gold version or registered Gold version of Rensalio Mailer v.4"));
                return false;
            }
            // A missing path or file throws ActionException before any reading, so the caller
            // receives an error rather than false.
            if (String.IsNullOrEmpty(_script_file))
                throw new ActionException("Invalid data");

            if (!File.Exists(_script_file))
                throw new ActionException("File not found at path " + _script_file);

            try
            {
                using (FileStream stream = File.Open(_script_file, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        scriptBody = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Read failures are wrapped with the original exception kept as the inner
                // exception.
                throw new ActionException(ex.Message, ex);
            }
            if (String.IsNullOrEmpty(scriptBody))
                throw new ActionException("Script body is empty");

            string engineType = "";

            // The extension is taken from the lowercased path, so ".JS" also selects the
            // JavaScript engine. Any other extension throws.
            switch (Common.FileHelper.GetExtension(_script_file.ToLower()))
            {
                case ".js":
                    engineType = CommonStringHelper.jscript;
                    break;
                case ".vbs":
                    engineType = CommonStringHelper.vbscript;
                    break;
                case ".php":
                    engineType = CommonStringHelper.phpscript;
                    break;
                case ".cs":
                    engineType = CommonStringHelper.csharp;
                    break;
                default :
                    throw new ActionException("Unable to recognize script language");                    

            }

            IScriptEngine scriptEngine = _scriptFactory.GetEngine(engineType);
   
            List<string> parsedFeedBack = new List<string>();

            // The send service and the outbound server are both required even when nothing is
            // forwarded. A missing service throws; a missing server is logged and returns false.
            Send.IAdvanceMailService sendMailService = _site.Provider.GetService(typeof (Send.IAdvanceMailService)) as Send.IAdvanceMailService;
            if (sendMailService == null)
                throw new ActionException("Sender service not available");

            OutBound currentoutbound = FindOutBound(_outBoundId);
            if (currentoutbound == null)
            {
                logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, @"Mail server not found"));
                return false;
            }

            // These options go both to the forwarding call and to the script object, so the script
            // sends through the same server.
            var options = new Mail.SendOption
                             {
                                 Port = currentoutbound.Port,
                                 Server = currentoutbound.Server,
                                 Credential = currentoutbound.Credential,
                                 AuthType = currentoutbound.AuthType,
                                 SecuritySettings = currentoutbound.SecuritySettings,
                                 LoggerService = LoggerService,
                                 SendOptionType = SettingsHelper.TypeConverter(currentoutbound.Type)
                             };


            if (_parse_feedback)
            {
                logger.Write(new LogMes("Start parsing feedback"));
                parsedFeedBack = ParseFeedBack(msg);
                // ParseFeedBack returns an empty list on a parse error. With an expected count of
                // 0, an unparseable body therefore counts as a match. With an expected count of 2,
                // for example, the body "[a] [b" yields 0 fields and is treated as bad format.
                if (parsedFeedBack.Count != _expecting_fields)
                {
                    logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, @"Unexpected number of fields"));
                    if (_forward_badformat)
                    {
                        // An empty forward address only logs a failure; the message is not sent
                        // and the script still runs.
                        if (String.IsNullOrEmpty(_bad_format_address))
                        {
                            logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, @"Forward failed"));
                        }
                        else
                        {
                            // A clone is sent so the message handed to the script stays the one
                            // that was received.
                            var mailmessage = (MailMessage)msg.Clone();
                            var addresses = new List<MailAddress>();
                            addresses.Add(new MailAddress(_bad_format_address));
                            sendMailService.SendMessage(mailmessage, options, addresses);

                            // Blocks this thread until the command broker's SyncStop object is
                            // pulsed, unless the broker is already Stopped. Monitor.Wait releases
                            // the lock while it waits, so another thread can take the lock to
                            // signal.
                            lock (sendMailService.CommandBrokerService.SyncStop)
                            {
                                if (sendMailService.CommandBrokerService.State != TaskState.Stopped)
                                    System.Threading.Monitor.Wait(sendMailService.CommandBrokerService.SyncStop);
                            }
                        }
                    }
                }
                else { logger.Write(new LogMes("Parsing successfully end")); }
            }

            var osc = new ScriptObject(msg, _site, parsedFeedBack, options);

            // PHP scripts also need the interpreter location from the application settings,
            // registered under CommonStringHelper.path before the script runs.
            if (CommonStringHelper.phpscript == engineType)
            {
                var appSettingService = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
                var aps = appSettingService.ApplicationSettings;
                scriptEngine.RegisterExternalObject(CommonStringHelper.path, aps.PhpLocation);
            }
            // Registration, Prepare and Run must happen in this order. Any engine error is wrapped
            // in ActionException.
            try
            {
                scriptEngine.RegisterExternalObject("popmonger", osc);
                scriptEngine.Prepare(scriptBody);
                logger.Write(new LogMes("Run script"));
                scriptEngine.Run();
            }
            catch (Exception ex)
            {
                throw new ActionException(ex.Message, ex);
            }

            logger.Write(new LogMes("Script executed"));
            return true;
        }

        private List<string> ParseFeedBack(MailMessage msg)
        {
            var result = new List<string>();
            if (_searchInBodyTextOnly)
            {
                result = ParseFeedBack(msg.BodyText);
            }
            else
            {
                // Results from all alternative views are appended in view order, so
                // ExpectingFields must count fields across every view.
                for (int i = 0; i < msg.AlternativeView.Count; i++)
                {
                    result.AddRange(ParseFeedBack((msg.AlternativeView[i]).DataText));
                }        
            }
            return result;
        }

        private List<string> ParseFeedBack(string str)
        {
            var result = new List<string>();
            int indBegin = 0;
            int indEnd = 0;
            bool parseError = false;
            // Only the case where both delimiters are empty returns early, with no fields.
            if (_delimeter_1.Length == 0 && _delimeter_2.Length == 0) return result;

            // Each search for the opening delimiter starts just past the previous closing
            // delimiter. For example, with "[" and "]" the text "a[x]b[y]" yields "x" then "y".
            while (((indBegin = str.IndexOf(_delimeter_1, indEnd))) != -1 && !parseError)
            {
                indEnd = str.IndexOf(_delimeter_2, indBegin + _delimeter_1.Length);
                // An opening delimiter with no closing delimiter after it is a parse error. The
                // error discards every field found so far, so "a[x]b[y" yields nothing.
                if (indEnd == -1)
                {
                    parseError = true;
                    break;
                }
                result.Add(str.Substring(indBegin + _delimeter_1.Length, indEnd - indBegin - _delimeter_1.Length));
                // Skips past the closing delimiter so the next search cannot find text inside it.
                indEnd += _delimeter_2.Length;
            }
            if (parseError) result.Clear();
            return result;
        }

        public override object Clone()
        {
            // Copies the settings and the site reference, and deep-copies the XML document. The
            // object initializer gives the clone a new script factory.
            return new ExecuteScriptAction
                {
                    _script_file = _script_file,
                    _parse_feedback = _parse_feedback,
                    _delimeter_1 = _delimeter_1,
                    _delimeter_2 = _delimeter_2,
                    _expecting_fields = _expecting_fields,
                    _forward_badformat = _forward_badformat,
                    _bad_format_address = _bad_format_address,
                    _outBoundId = _outBoundId,
                    _name = _name,
                    _site = _site,
                    _skipRemainingAction = _skipRemainingAction,
                    _searchInBodyTextOnly = _searchInBodyTextOnly,
                    _xmlDoc = (XmlDocument)_xmlDoc.Clone()
                };
        }

        public override string ToString()
        {
            return _name;
        }

        private OutBound FindOutBound(Guid guid)
        {
            // Each step can yield null, and FindOutBound returns null in every such case. The cast
            // is to the concrete ApplicationSettingService, so a service of another type also
            // gives null.
            var appSettingService = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

            if (appSettingService == null) return null;
            ApplicationSettings aps = appSettingService.ApplicationSettings;
            if (aps == null) return null;

            // A linear search that returns the first pool entry whose Id matches.
            for (int i = 0; i < aps.OutBoundPool.Count; i++)
            {
                if (guid == aps.OutBoundPool[i].Id)
                {
                    return aps.OutBoundPool[i];
                }
            }

            return null;
        }

        public override string GetHint()
        {
            var sb = new StringBuilder();
            sb.Append("Execute ");
            // Mirrors the extension switch in Run, but an unknown extension produces text here
            // instead of throwing.
            switch (Common.FileHelper.GetExtension(_script_file.ToLower()))
            {
                case ".js":
                    sb.Append("javascript ");
                    break;
                case ".vbs":
                    sb.Append("visual basic script ");
                    break;
                case ".php":
                    sb.Append("php script ");
                    break;
                case ".cs":
                    sb.Append("c# script ");
                    break;
                default :
                    sb.Append("unidentified script ");
                    break;

            }
            sb.Append("from file ");
            sb.Append(Common.FileHelper.GetFileName(_script_file));
            if (_parse_feedback)
            {
                sb.Append(" with parsing feedback.");
                sb.Append(" Expected ");
                sb.Append(_expecting_fields.ToString());
                // Picks singular or plural, for example "Expected 1 field." or "Expected 3
                // fields."
                sb.Append(_expecting_fields == 1 ? " field." : " fields.");
            }
            if (_forward_badformat)
            {
                // AppendLine puts the forward address on a new line of the hint.
                sb.AppendLine(" Forward badly feedback to ");
                sb.Append(_bad_format_address);
            }

            return sb.ToString();
        }

        #endregion

    }
}
