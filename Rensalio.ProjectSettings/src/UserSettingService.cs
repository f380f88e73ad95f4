using System;
using System.IO;
using System.Text;
using System.Xml;

using Rensalio.Common.Helpers;
using Rensalio.ProjectSettings.Interfaces;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Keeps UserSettings in an xml file under PathHelper.PathToUserSettings().
    /// </summary>
    public class UserSettingService : IUserSettingService
    {
        #region Consts

        public const string FILE_NAME = "UserSettings.xml";

        private const string ROOT = "usersettings";
        private const string RECENT_DOCUMENTS = "recent_documents";

        #endregion

        private UserSettings _userSettings;

        public static string SettingsFilePath
        {
            get { return Path.Combine(PathHelper.PathToUserSettings(), FILE_NAME); }
        }

        public UserSettings LoadUserSettings()
        {
            if (_userSettings != null)
                return _userSettings;

            UserSettings settings = new UserSettings();
            string path = SettingsFilePath;
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode node = doc.DocumentElement.SelectSingleNode(RECENT_DOCUMENTS);
                if (node != null)
                    settings.RecentDocuments = node.InnerText;
            }

            _userSettings = settings;
            return _userSettings;
        }

        public void SaveUserSettings()
        {
            if (_userSettings == null)
                return;

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ROOT);
            doc.AppendChild(root);
            XmlElement element = doc.CreateElement(RECENT_DOCUMENTS);
            element.InnerText = _userSettings.RecentDocuments;
            root.AppendChild(element);

            string dir = PathHelper.PathToUserSettings();
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(SettingsFilePath, settings))
            {
                doc.Save(writer);
            }
        }
    }
}
