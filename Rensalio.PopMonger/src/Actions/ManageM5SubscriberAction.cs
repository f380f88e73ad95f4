/*
 * Posts the sender of a mail message to a subscriber server as a multipart form, along with a
 * stored login, password and preference value. Load fills the fields from an action XML fragment
 * and Save writes them back under a "type" attribute. Run checks the fields, reads the first From
 * address, builds the form body with CreateRequest, POSTs it to the server's upload page and
 * accepts only a reply starting with "100". Clone copies the configured fields, while Create
 * returns an unconfigured instance.
 */
using System;
using System.Text;
using System.Xml;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger;
using Rensalio.Common;
using Rensalio.Common.Log;
using System.IO;
using System.Net;
using Rensalio.PopMonger.ProjectSettings;
using System.Security.Permissions;

namespace Rensalio.PopMonger.Actions
{
    /// <summary>
    /// Changes M5 Subscriber subscription 
    /// field "Email Preference" 
    /// </summary>
    public sealed class ManageM5SubscriberAction : PopMongerAction
    {
        #region Contants types
        /// <summary>
        /// User subscribe
        /// </summary>
        public const string SUBSCRIBE = "subscribe";
        /// <summary>
        /// User unsubscribe
        /// </summary>
        public const string UNSUBSCRIBE = "unsubscribe";
        #endregion
        #region Back fields
        /// <summary>
        /// Fields start as empty strings, not null, so Run's IsNullOrEmpty checks fail until login,
        /// password and preference are set. The setters below reject null to keep the fields
        /// non-null.
        /// </summary>
        private string _name = SettingsHelper.default_ManageWithSubscriberActionName;
        private string _subscribeServer = "";
        private string _login = "";
        private string _pass = "";
        private string _m5_prefs = "";
        /// <summary>
        /// Default subscriber server
        /// </summary>
        private const string BASEHOSTNAME = "subscriber.vendor.example";
        /// <summary>
        /// Default page name
        /// </summary>
        private const string UPLOADPAGENAME = "upload.php";
        #endregion
        /// <summary>
        /// Set and get a current action type
        /// </summary>
        public override PopMongerActionType Type
        {
            get { return PopMongerActionType.ManageSubscriber; }
        }
        #region Public properties

        /// <summary>
        /// User a m5 subscriber address 
        /// he subscribed in that server
        /// </summary>
        public string SubscribeServer
        {
            get
            {
                return _subscribeServer;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                _subscribeServer = value;
            }
        }
        /// <summary>
        /// User m5 subscriber login
        /// </summary>
        public string Login
        {
            get
            {
                return _login;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                _login = value;
            }
        }
        /// <summary>
        /// Users m5 subscriber password
        /// </summary>
        public string Password
        {
            get
            {
                return _pass;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                _pass = value;
            }
        }
        /// <summary>
        /// Set user action: 
        /// "subscribe" or "unsubscribe"
        /// </summary>
        public string Prefs
        {
            get
            {
                return _m5_prefs;
            }
            // The value is not checked against SUBSCRIBE or UNSUBSCRIBE; any non-empty text is
            // sent as the Preference form field.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _m5_prefs = value;
            }
        }
        #endregion
        #region Interface
        /// <summary>
        /// Create ManageM5SubscriberAction action
        /// </summary>
        /// <returns></returns>
        public override IAction Create()
        {
            // Returns a fresh instance with default fields, unlike Clone, which copies this
            // instance's configuration.
            return new ManageM5SubscriberAction();
        }
        /// <summary>
        /// Gets or set ManageM5SubscriberAction action name
        /// </summary>
        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                _name = value;
            }
        }
        /// <summary>
        /// Loading to ManageM5SubscriberAction action
        /// a current xml document
        /// </summary>
        /// <param name="str">Xml action document</param>
        public override void Load(string str)
        {
            // Null and empty text are rejected before parsing; string.Compare(str, null) is 0 only
            // when str is null.
            if ((0 == string.Compare(str, null) || string.Compare(str, "") == 0))
            {
                throw new System.ArgumentNullException();
            }
            try
            {
                // Any parse or lookup failure below lands in the catch and sets _statusError. That
                // includes a missing root node or a non-numeric skip value. Fields assigned before
                // the failure keep their new values.
                _xmlDoc.LoadXml(str);
                XmlNode root = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);
                XmlNode node = root.SelectSingleNode(SettingsHelper.l9_m5_subscriber);
                // A missing server element falls back to BASEHOSTNAME. Missing login, password and
                // preference become empty strings, which makes Run throw until they are set.
                _subscribeServer = node == null ? BASEHOSTNAME : node.InnerText;
                node = root.SelectSingleNode(SettingsHelper.l9_m5_login);
                _login = node == null ? "" : node.InnerText;
                node = root.SelectSingleNode(SettingsHelper.l9_m5_password);
                _pass = node == null ? "" : node.InnerText;
                node = root.SelectSingleNode(SettingsHelper.l9_m5_prefs);
                _m5_prefs = node == null ? "" : node.InnerText;
                node = root.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                // The skip flag is stored as an integer: "0" gives false, any other integer such
                // as "1" or "2" gives true, and a missing element gives false.
                _skipRemainingAction = (node != null) && Convert.ToBoolean(Convert.ToInt32(node.InnerText));
                node = root.SelectSingleNode(SettingsHelper.l7_description);
                // A missing description restores the default action name.
                _name = node == null ? SettingsHelper.default_ManageWithSubscriberActionName : node.InnerText;
            }
            catch (Exception)
            {
                _statusError = true;
            }
        }
        /// <summary>
        /// Save current action in a xml document
        /// </summary>
        /// <returns></returns>
        public override string Save()
        {
            // The document is reused across calls, so it is cleared first; appending a second root
            // element to a non-empty XmlDocument would throw.
            _xmlDoc.RemoveAll();
            XmlElement actionElement = _xmlDoc.CreateElement(SettingsHelper.l8_action);
            XmlAttribute attribute = _xmlDoc.CreateAttribute("type");
            attribute.Value = SettingsHelper.action_manage_m5_subscriber;
            actionElement.Attributes.Append(attribute);
            XmlElement element = _xmlDoc.CreateElement(SettingsHelper.l5_description);
            element.InnerText = _name;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_m5_subscriber);
            element.InnerText = _subscribeServer;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_m5_login);
            element.InnerText = _login;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_m5_password);
            element.InnerText = _pass;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_m5_prefs);
            element.InnerText = _m5_prefs;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
            // Convert.ToInt32 writes the flag as "1" or "0", the form Load reads back.
            element.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
            actionElement.AppendChild(element);
            _xmlDoc.AppendChild(actionElement);
            return _xmlDoc.InnerXml;
        }
        /// <summary>
        /// Does nothing
        /// </summary>
        public override void Prepare()
        {
        }
        /// <summary>
        /// Run a ManageM5SubscriberAction 
        /// </summary>
        /// <param name="msg">Current message</param>
        /// <returns>Object</returns>
        [WebPermission(SecurityAction.Demand)]
        public override bool Run(MailMessage msg)
        {
            // Checks run in this order: message, then login, password and preference, then a
            // usable sender address. Each failure throws before any network work.
            if (msg == null)
            {
                throw new ArgumentNullException(@"msg");
            }
            if (String.IsNullOrEmpty(_login) || String.IsNullOrEmpty(_pass) || String.IsNullOrEmpty(_m5_prefs))
            {
                throw new ActionException("Not all information available.");
            }
            string sendToAddress = "";
            // Only the first From entry is used; a missing or empty From list leaves the address
            // empty and triggers the bad-address exception.
            if (msg.From != null && msg.From.Count > 0)
            {
                sendToAddress = msg.From[0].Address;
            }

            if (String.IsNullOrEmpty(sendToAddress))
            {
                throw new ActionException("Bad format address.");
            }
            // An empty server is replaced by the default host, and the replacement is stored, so
            // later runs and Save see it.
            if (String.IsNullOrEmpty(_subscribeServer))
            {
                _subscribeServer = ManageM5SubscriberAction.BASEHOSTNAME;
            }
            string uploadPath = _subscribeServer + "/" + ManageM5SubscriberAction.UPLOADPAGENAME;
            ILogger logger = LoggerService.GetLogger();
            try
            {
                // Text that Uri cannot parse throws UriFormatException, which the catch below
                // wraps in ActionException.
                Uri uri = new Uri(uploadPath);
                string content = "";
                if (msg.From != null && msg.From.Count > 0)
                {
                    content = CreateRequest(msg.From[0].Address);
                }
                // ContentLength must be the byte count after encoding, not the character count, so
                // the body is encoded before the header is set.
                byte[] buffer = System.Text.Encoding.Default.GetBytes(content);
                logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Start Request"));
                HttpWebRequest rs = (HttpWebRequest)WebRequest.Create(uri);
                rs.Method = "POST";
                // This boundary must match CreateRequest, whose delimiter lines are this boundary
                // prefixed with two hyphens.
                rs.ContentType = "multipart/form-data; boundary=----------M5Expressbdry";
                rs.ContentLength = buffer.Length;
                // The request stream is closed before GetResponse is called.
                using (Stream st = rs.GetRequestStream())
                {
                    st.Write(buffer, 0, buffer.Length);
                    st.Flush();
                }
                {
                    // HTTP error statuses surface from GetResponse as WebException and are wrapped
                    // below.
                    HttpWebResponse response = (HttpWebResponse)rs.GetResponse();
                    logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Get Response"));
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        string str = sr.ReadToEnd();
                        if (String.IsNullOrEmpty(str))
                        {
                            throw new ActionException("Response Failed.");
                        }
                        // The reply text must begin with "100". For example, "100 OK" passes,
                        // while any other reply becomes the ActionException message verbatim.
                        if (!str.StartsWith("100"))
                        {
                            throw new ActionException(str);
                        }
                    }
                }

            }
            catch (WebException wex)
            {
                // Web and URI errors are rewrapped as ActionException with the original as the
                // inner exception; other exception types propagate unchanged.
                throw new ActionException(wex.Message, wex);
            }
            catch (UriFormatException ufex)
            {
                throw new ActionException(ufex.Message, ufex);
            }
            logger.Write(new LogMes(LogMessageType.Info, LogDetail.Fundamental, "Subscriber action successfully done."));
            // Run never returns false: it either returns true or throws.
            return true;
        }
        #endregion
        #region Private
        /// <summary>
        /// Create m5 http request
        /// </summary>
        /// <param name="BackAddress">Current user address</param>
        /// <returns></returns>
        private string CreateRequest(string BackAddress)
        {
            // The multipart body is built by hand. Each part is a delimiter line, a
            // Content-Disposition header naming the field, a blank line and the value. Subscriber
            // is always "1" and Mode always "replace"; the other values come from the fields and
            // the sender address.
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Account\"\r\n\r\n");
            sb.Append(_login);
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Password\"\r\n\r\n");
            sb.Append(_pass);
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Subscriber\"\r\n\r\n");
            sb.Append("1");
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Mode\"\r\n\r\n");
            sb.Append("replace");
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"email\"\r\n\r\n");
            sb.Append(BackAddress);
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Preference\"\r\n\r\n");
            sb.Append(_m5_prefs);
            sb.Append("\r\n------------M5Expressbdry");
            sb.Append("\r\nContent-Disposition: form-data; name=\"Submit\"\r\n\r\n");
            sb.Append("Submit");
            sb.Append("\r\n------------M5Expressbdry");
            return sb.ToString();
        }
        #endregion

        #region Interface
        /// <summary>
        /// Clone ManageM5SubscriberAction action
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Assigns fields directly, bypassing the null-checking setters. The XML document is
            // cloned so the copy's Save does not clear the original's document.
            return new ManageM5SubscriberAction {
                _subscribeServer = _subscribeServer,
                _login = _login,
                _pass = _pass,
                _m5_prefs = _m5_prefs,
                _name = _name,
                _site = _site,
                _skipRemainingAction = _skipRemainingAction,
                _xmlDoc = (XmlDocument) _xmlDoc.Clone()
            };
        }

        /// <summary>
        /// Rerturn a action name
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _name;
        }
        /// <summary>
        /// Return action hint
        /// </summary>
        /// <returns></returns>
        public override string GetHint()
        {
            StringBuilder text = new StringBuilder();
            // For example, Prefs "unsubscribe" yields: Set M5 Subscriber subscription field “Email
            // Preference” to “unsubscribe”.
            text.Append("Set M5 Subscriber subscription field “Email Preference” to ");
            text.Append("“" + _m5_prefs + "”");
            return text.ToString();
        }
        #endregion
    }
}
