using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using Rensalio.Common.Helpers;
using Rensalio.Mail.Auth;
using Rensalio.ProjectSettings.Bounds;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Keeps ApplicationSettings in one machine-wide xml file under PathHelper.PathToBaseDirectory(),
    /// shared by the program and the scheduler service.
    /// </summary>
    public class ApplicationSettingService : IApplicationSettingService
    {
        #region Consts

        public const string FILE_NAME = "ApplicationSettings.xml";

        private const string ROOT = "applicationsettings";
        private const string OPERATION_TIMEOUT = "operation_timeout";
        private const string RETRY_FAIL_CONNECTION = "retry_fail_connection";
        private const string INTERVAL_SECONDS = "interval_seconds";
        private const string LOOP_PREVENTION = "loop_prevention";
        private const string LOOP_EMAILS = "loop_emails";
        private const string LOOP_MINUTES = "loop_minutes";
        private const string WIZARD_SHOW_MESSAGE = "wizard_show_message";
        private const string WIZARD_ENABLE = "wizard_enable";
        private const string SHOW_TASK_EDIT_MESSAGEBOX = "show_task_edit_messagebox";
        private const string PHP_LOCATION = "php_location";
        private const string MAILER_LOCATION = "mailer_location";
        private const string FAILURES = "failures";
        private const string FAILURE = "failure";
        private const string INBOUNDS = "inbounds";
        private const string INBOUND = "inbound";
        private const string OUTBOUNDS = "outbounds";
        private const string OUTBOUND = "outbound";
        private const string PROXIES = "proxies";
        private const string PROXY = "proxy";
        private const string ID = "id";
        private const string SERVER = "server";
        private const string PORT = "port";
        private const string SSLTYPE = "ssltype";
        private const string PROXYID = "proxyid";
        private const string TYPE = "type";
        private const string AUTHTYPE = "authtype";
        private const string USERNAME = "username";
        private const string PASSWORD = "password";
        private const string USEAUTH = "useauth";

        #endregion

        #region Members

        private ApplicationSettings _applicationSettings;

        #endregion

        #region Properties

        public ApplicationSettings ApplicationSettings
        {
            get { return _applicationSettings; }
        }

        public static string SettingsFilePath
        {
            get { return Path.Combine(PathHelper.PathToBaseDirectory(), FILE_NAME); }
        }

        #endregion

        #region IApplicationSettingService

        public void Init(ApplicationSettings settings)
        {
            _applicationSettings = settings;
        }

        public ApplicationSettings GetUserSettings()
        {
            if (_applicationSettings == null)
                _applicationSettings = new ApplicationSettings();

            string path = SettingsFilePath;
            if (!File.Exists(path))
                return _applicationSettings;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            _applicationSettings.Reload(Read(doc.DocumentElement));
            return _applicationSettings;
        }

        public void SetUserSettings()
        {
            if (_applicationSettings == null)
                return;

            XmlDocument doc = Write(_applicationSettings);

            string dir = PathHelper.PathToBaseDirectory();
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // the scheduler service may read the file at any time: write aside, then replace
            string path = SettingsFilePath;
            string temp = path + ".tmp";
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(temp, settings))
            {
                doc.Save(writer);
            }

            if (File.Exists(path))
                File.Replace(temp, path, null);
            else
                File.Move(temp, path);
        }

        #endregion

        #region Reading

        private static ApplicationSettings Read(XmlNode root)
        {
            ApplicationSettings settings = new ApplicationSettings();

            settings.OperationTimeOut = ReadInt(root, OPERATION_TIMEOUT, settings.OperationTimeOut);
            settings.RetryFailConnection = ReadInt(root, RETRY_FAIL_CONNECTION, settings.RetryFailConnection);
            settings.IntervalSeconds = ReadInt(root, INTERVAL_SECONDS, settings.IntervalSeconds);
            settings.LoopPrevention = ReadBool(root, LOOP_PREVENTION, settings.LoopPrevention);
            settings.LoopEmails = ReadInt(root, LOOP_EMAILS, settings.LoopEmails);
            settings.LoopMinutes = ReadInt(root, LOOP_MINUTES, settings.LoopMinutes);
            settings.WizadShowMessage = ReadBool(root, WIZARD_SHOW_MESSAGE, settings.WizadShowMessage);
            settings.WizadEnable = ReadBool(root, WIZARD_ENABLE, settings.WizadEnable);
            settings.ShowTaskEditMessageBox = ReadBool(root, SHOW_TASK_EDIT_MESSAGEBOX, settings.ShowTaskEditMessageBox);
            settings.PhpLocation = ReadString(root, PHP_LOCATION, settings.PhpLocation);
            settings.MailerLocation = ReadString(root, MAILER_LOCATION, settings.MailerLocation);

            XmlNode failures = root.SelectSingleNode(FAILURES);
            if (failures != null)
            {
                settings.FailuresList.Clear();
                foreach (XmlNode node in failures.SelectNodes(FAILURE))
                    settings.FailuresList.Add(node.InnerText);
            }

            foreach (XmlNode node in root.SelectNodes(PROXIES + "/" + PROXY))
            {
                Proxy proxy = new Proxy();
                proxy.Id = ApplicationSettingsHelper.CreateGuid(ReadString(node, ID, ""));
                proxy.Type = ApplicationSettingsHelper.ConvertProxyType(ReadString(node, TYPE, ""));
                proxy.Server = ReadString(node, SERVER, "");
                proxy.Port = ReadInt(node, PORT, proxy.Port);
                proxy.UseAuthentification = ReadBool(node, USEAUTH, false);
                proxy.Credential.UserName = ReadString(node, USERNAME, "");
                proxy.Credential.Password = ReadString(node, PASSWORD, "");
                settings.AddProxy(proxy);
            }

            foreach (XmlNode node in root.SelectNodes(INBOUNDS + "/" + INBOUND))
            {
                Inbound inbound = new Inbound(false);
                inbound.Id = ApplicationSettingsHelper.CreateGuid(ReadString(node, ID, ""));
                inbound.Server = ReadString(node, SERVER, "");
                inbound.Port = ReadInt(node, PORT, inbound.Port);
                inbound.SecuritySettings.SslProtocols = ApplicationSettingsHelper.ConvertSslType(ReadString(node, SSLTYPE, ""));
                string proxyId = ReadString(node, PROXYID, "");
                inbound.ProxyId = proxyId.Length == 0 ? Guid.Empty : ApplicationSettingsHelper.CreateGuid(proxyId);
                settings.AddInBound(inbound);
            }

            foreach (XmlNode node in root.SelectNodes(OUTBOUNDS + "/" + OUTBOUND))
            {
                OutBound outBound = new OutBound(false);
                outBound.Id = ApplicationSettingsHelper.CreateGuid(ReadString(node, ID, ""));
                outBound.Type = ReadString(node, TYPE, "") == OutBoundType.Express.ToString() ? OutBoundType.Express : OutBoundType.SMTP;
                outBound.Server = ReadString(node, SERVER, "");
                outBound.Port = ReadInt(node, PORT, outBound.Port);
                outBound.SecuritySettings.SslProtocols = ApplicationSettingsHelper.ConvertSslType(ReadString(node, SSLTYPE, ""));
                outBound.AuthType = ReadAuthType(ReadString(node, AUTHTYPE, ""));
                outBound.Credential.UserName = ReadString(node, USERNAME, "");
                outBound.Credential.Password = ReadString(node, PASSWORD, "");
                settings.AddOutBound(outBound);
            }

            return settings;
        }

        private static string ReadString(XmlNode parent, string name, string defaultValue)
        {
            XmlNode node = parent.SelectSingleNode(name);
            return node == null ? defaultValue : node.InnerText;
        }

        private static int ReadInt(XmlNode parent, string name, int defaultValue)
        {
            int value;
            if (int.TryParse(ReadString(parent, name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return defaultValue;
        }

        private static bool ReadBool(XmlNode parent, string name, bool defaultValue)
        {
            bool value;
            if (bool.TryParse(ReadString(parent, name, ""), out value))
                return value;
            return defaultValue;
        }

        private static AuthType ReadAuthType(string str)
        {
            if (str.Length == 0)
                return AuthType.None;
            try
            {
                return (AuthType)Enum.Parse(typeof(AuthType), str);
            }
            catch (ArgumentException)
            {
                return AuthType.None;
            }
        }

        #endregion

        #region Writing

        private static XmlDocument Write(ApplicationSettings settings)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ROOT);
            doc.AppendChild(root);

            AddElement(root, OPERATION_TIMEOUT, settings.OperationTimeOut.ToString(CultureInfo.InvariantCulture));
            AddElement(root, RETRY_FAIL_CONNECTION, settings.RetryFailConnection.ToString(CultureInfo.InvariantCulture));
            AddElement(root, INTERVAL_SECONDS, settings.IntervalSeconds.ToString(CultureInfo.InvariantCulture));
            AddElement(root, LOOP_PREVENTION, settings.LoopPrevention.ToString());
            AddElement(root, LOOP_EMAILS, settings.LoopEmails.ToString(CultureInfo.InvariantCulture));
            AddElement(root, LOOP_MINUTES, settings.LoopMinutes.ToString(CultureInfo.InvariantCulture));
            AddElement(root, WIZARD_SHOW_MESSAGE, settings.WizadShowMessage.ToString());
            AddElement(root, WIZARD_ENABLE, settings.WizadEnable.ToString());
            AddElement(root, SHOW_TASK_EDIT_MESSAGEBOX, settings.ShowTaskEditMessageBox.ToString());
            AddElement(root, PHP_LOCATION, settings.PhpLocation);
            AddElement(root, MAILER_LOCATION, settings.MailerLocation);

            XmlElement failures = AddElement(root, FAILURES, null);
            for (int i = 0; i < settings.FailuresList.Count; i++)
                AddElement(failures, FAILURE, settings.FailuresList[i]);

            XmlElement proxies = AddElement(root, PROXIES, null);
            for (int i = 0; i < settings.ProxyPool.Count; i++)
            {
                Proxy proxy = settings.ProxyPool[i];
                XmlElement node = AddElement(proxies, PROXY, null);
                AddElement(node, ID, proxy.Id.ToString());
                AddElement(node, TYPE, ApplicationSettingsHelper.ConvertProxyType(proxy.Type));
                AddElement(node, SERVER, proxy.Server);
                AddElement(node, PORT, proxy.Port.ToString(CultureInfo.InvariantCulture));
                AddElement(node, USEAUTH, proxy.UseAuthentification.ToString());
                AddElement(node, USERNAME, proxy.Credential.UserName);
                AddElement(node, PASSWORD, proxy.Credential.Password);
            }

            // servers of the open project are saved in the project file, not here
            XmlElement inbounds = AddElement(root, INBOUNDS, null);
            for (int i = 0; i < settings.InBoundPool.Count; i++)
            {
                Inbound inbound = settings.InBoundPool[i];
                XmlElement node = AddElement(inbounds, INBOUND, null);
                AddElement(node, ID, inbound.Id.ToString());
                AddElement(node, SERVER, inbound.Server);
                AddElement(node, PORT, inbound.Port.ToString(CultureInfo.InvariantCulture));
                AddElement(node, SSLTYPE, ApplicationSettingsHelper.ConvertSslType(inbound.SecuritySettings.SslProtocols));
                AddElement(node, PROXYID, inbound.ProxyId.ToString());
            }

            XmlElement outbounds = AddElement(root, OUTBOUNDS, null);
            for (int i = 0; i < settings.OutBoundPool.Count; i++)
            {
                OutBound outBound = settings.OutBoundPool[i];
                XmlElement node = AddElement(outbounds, OUTBOUND, null);
                AddElement(node, ID, outBound.Id.ToString());
                AddElement(node, TYPE, outBound.Type.ToString());
                AddElement(node, SERVER, outBound.Server);
                AddElement(node, PORT, outBound.Port.ToString(CultureInfo.InvariantCulture));
                AddElement(node, SSLTYPE, ApplicationSettingsHelper.ConvertSslType(outBound.SecuritySettings.SslProtocols));
                AddElement(node, AUTHTYPE, outBound.AuthType.ToString());
                AddElement(node, USERNAME, outBound.Credential.UserName);
                AddElement(node, PASSWORD, outBound.Credential.Password);
            }

            return doc;
        }

        private static XmlElement AddElement(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (text != null)
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        #endregion
    }
}
