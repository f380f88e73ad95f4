using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

using Rensalio.Mail;
using Rensalio.ProjectSettings.Exceptions;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// The project: its id, path and sections, saved as
    /// &lt;project&gt;&lt;version&gt;3.0&lt;/version&gt;&lt;projectid/&gt;&lt;sections&gt;…&lt;/sections&gt;&lt;/project&gt;.
    /// A file of an older format goes through the registered formatters first.
    /// </summary>
    public class ProjectSettings : IProjectService
    {
        #region Consts

        private const string PROJECT = "project";
        private const string VERSION = "version";
        private const string PROJECTID = "projectid";
        private const string SECTIONS = "sections";
        private const string CURRENT_VERSION = "3.0";

        #endregion

        #region Members

        private SectionsFactory _sectionsFactory;

        private IServiceProvider _serviceProvider;

        private Dictionary<string, ISettingsFormatter> _formatters = new Dictionary<string, ISettingsFormatter>();

        private List<string> _formatterNames = new List<string>();

        private Dictionary<string, ISettingsSection> _sections = new Dictionary<string, ISettingsSection>();

        private List<string> _sectionNames = new List<string>();

        private Guid _projectID = Guid.NewGuid();

        private string _projectPath = string.Empty;

        private ByteString _md5Hash = new ByteString(new byte[0]);

        #endregion

        #region Constructors

        public ProjectSettings(SectionsFactory sectionsFactory, IServiceProvider serviceProvider)
        {
            if (sectionsFactory == null)
                throw new ArgumentNullException("sectionsFactory");

            _sectionsFactory = sectionsFactory;
            _serviceProvider = serviceProvider;
        }

        #endregion

        #region Properties

        public Guid ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }

        public string ProjectPath
        {
            get { return _projectPath; }
            set { _projectPath = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// The hash of the project as it was last opened, saved or marked (CalculateInnerHash).
        /// </summary>
        public ByteString MD5Hash
        {
            get { return _md5Hash; }
        }

        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
        }

        #endregion

        #region Sections

        public void RegisterFormatter(string name, ISettingsFormatter formatter)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (formatter == null)
                throw new ArgumentNullException("formatter");

            if (!_formatters.ContainsKey(name))
                _formatterNames.Add(name);
            _formatters[name] = formatter;
        }

        /// <summary>
        /// Replaces every section by an empty one from its registered creator.
        /// </summary>
        public void Init()
        {
            _sections.Clear();
            _sectionNames.Clear();

            string[] names = _sectionsFactory.Names;
            for (int i = 0; i < names.Length; i++)
            {
                SetSection(names[i], _sectionsFactory.GetCreator(names[i]).Create(string.Empty));
            }
        }

        public ISettingsSection GetSection(string name)
        {
            ISettingsSection section;
            if (_sections.TryGetValue(name, out section))
                return section;
            return null;
        }

        public void SetSection(string name, ISettingsSection section)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (!_sections.ContainsKey(name))
                _sectionNames.Add(name);
            _sections[name] = section;
        }

        #endregion

        #region Open / Save

        /// <summary>
        /// Opens a project file. With asCopy the project gets a new id and no path
        /// (a copy that is saved elsewhere).
        /// </summary>
        public void Open(string path, bool asCopy)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            if (!IsCurrentFormat(doc))
                doc = ConvertToCurrent(doc);

            XmlNode root = doc.SelectSingleNode(PROJECT);

            Guid projectID = Guid.NewGuid();
            XmlNode idNode = root.SelectSingleNode(PROJECTID);
            if (idNode != null && !asCopy)
                projectID = ApplicationSettingsHelper.CreateGuid(idNode.InnerText);

            XmlNode sectionsNode = root.SelectSingleNode(SECTIONS);

            Dictionary<string, ISettingsSection> sections = new Dictionary<string, ISettingsSection>();
            List<string> sectionNames = new List<string>();
            string[] names = _sectionsFactory.Names;
            for (int i = 0; i < names.Length; i++)
            {
                XmlNode sectionNode = sectionsNode == null ? null : sectionsNode.SelectSingleNode(names[i]);
                string xml = sectionNode == null ? string.Empty : sectionNode.OuterXml;
                sections[names[i]] = _sectionsFactory.GetCreator(names[i]).Create(xml);
                sectionNames.Add(names[i]);
            }

            _sections = sections;
            _sectionNames = sectionNames;
            _projectID = projectID;
            _projectPath = asCopy ? string.Empty : path;
        }

        public void Save(string path)
        {
            XmlDocument doc = CreateDocument();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                doc.Save(writer);
            }

            _projectPath = path;
            CalculateInnerHash();
        }

        private bool IsCurrentFormat(XmlDocument doc)
        {
            XmlNode version = doc.SelectSingleNode(PROJECT + "/" + VERSION);
            return version != null && version.InnerText.Trim() == CURRENT_VERSION;
        }

        private XmlDocument ConvertToCurrent(XmlDocument doc)
        {
            string text = doc.OuterXml;
            Exception lastError = null;

            for (int i = 0; i < _formatterNames.Count; i++)
            {
                try
                {
                    XmlDocument converted = new XmlDocument();
                    converted.XmlResolver = null;
                    converted.LoadXml(_formatters[_formatterNames[i]].Format(text));
                    if (IsCurrentFormat(converted))
                        return converted;
                }
                catch (ConvertException ex)
                {
                    lastError = ex;
                }
            }

            throw new ConvertException("Unknown project format.", lastError);
        }

        private XmlDocument CreateDocument()
        {
            XmlDocument doc = new XmlDocument();

            XmlElement project = doc.CreateElement(PROJECT);
            doc.AppendChild(project);

            XmlElement element = doc.CreateElement(VERSION);
            element.InnerText = CURRENT_VERSION;
            project.AppendChild(element);

            element = doc.CreateElement(PROJECTID);
            element.InnerText = _projectID.ToString();
            project.AppendChild(element);

            XmlElement sections = doc.CreateElement(SECTIONS);
            project.AppendChild(sections);

            for (int i = 0; i < _sectionNames.Count; i++)
            {
                ISettingsSection section = _sections[_sectionNames[i]];
                if (section == null || section.Document == null || section.Document.DocumentElement == null)
                    continue;
                sections.AppendChild(doc.ImportNode(section.Document.DocumentElement, true));
            }

            return doc;
        }

        #endregion

        #region Hash

        /// <summary>
        /// MD5 of the project as it would be saved now.
        /// </summary>
        public ByteString CalculateHash()
        {
            byte[] data = Encoding.UTF8.GetBytes(CreateDocument().OuterXml);
            using (MD5 md5 = MD5.Create())
            {
                return new ByteString(md5.ComputeHash(data));
            }
        }

        /// <summary>
        /// Marks the project as unchanged: keeps its current hash in MD5Hash.
        /// </summary>
        public void CalculateInnerHash()
        {
            _md5Hash = CalculateHash();
        }

        #endregion
    }
}
