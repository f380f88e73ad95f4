/*
 * Keeps mail body templates as an XML settings section. Create parses an XML string into a new
 * instance and fills its MailBodies list from the mail body elements. Save rebuilds the held
 * XmlDocument from a collection of bodies, storing each body as child elements for its id,
 * description, plain text and HTML text. The document and the list are kept apart: Save and the
 * InnerXml setter change only the document, and the list holds what Load read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.ProjectSettings;
using Rensalio.PopMonger.MailBodys.HelperClass;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.ProjectSettings.Exceptions;
using System.Collections.ObjectModel;


namespace Rensalio.PopMonger.MailBodys
{
    public sealed class MailBodySettings : ISettingsSection, ISectionCreator
    {
        #region members

        private IServiceProvider _servProvider;

        public IServiceProvider ServiceProvider
        {
            get { return _servProvider; }
        }


        /// <summary>
        /// Owns every element SaveMailBody creates, and holds whatever Load, Save or InnerXml last
        /// put in.
        /// </summary>
        private XmlDocument _xmlDocument = new XmlDocument();
        private List<MailBody> _mailBodies = new List<MailBody>();
        #endregion

        #region cons

        public MailBodySettings(IServiceProvider servProvider)
        {
            _servProvider = servProvider;
            // With no resolver, loading text does not fetch external DTDs or entities that the XML
            // refers to.
            _xmlDocument.XmlResolver = null;
        }

        #endregion

        #region properties

        public List<MailBody> MailBodies
        {
            get { return _mailBodies; }
        }

        #endregion

        #region ISettingsSection Members

        public XmlDocument Document
        {
            get { return _xmlDocument; }
        }

        public string InnerXml
        {
            get
            {
                return _xmlDocument.InnerXml;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                // Replaces the document content directly; MailBodies is not re-read from it.
                _xmlDocument.InnerXml = value;
            }
        }

        #endregion

        #region ISectionCreator Members

        public ISettingsSection Create(string xml)
        {

            // A new instance is built so this instance's list is not appended to; only the service
            // provider is shared.
            MailBodySettings settings = new MailBodySettings(this._servProvider);
            settings.Load(xml);
            return settings;
        }

        #endregion

        #region Save Methods

        public void Save(ReadOnlyCollection<MailBody> collection)
        {
            // Clearing first keeps a single root element when Save is called more than once.
            _xmlDocument.RemoveAll();
            XmlElement node = _xmlDocument.CreateElement(SettingsHelper.l2_mailbodies);
            foreach(MailBody body in collection)
            {
                node.AppendChild(SaveMailBody(body));
            }
            _xmlDocument.AppendChild(node);
        }

        /// <summary>
        /// The returned element belongs to _xmlDocument but is not attached to it; the caller must
        /// append it, as Save does.
        /// </summary>
        public XmlElement SaveMailBody(MailBody body)
        {

            XmlElement elem = _xmlDocument.CreateElement(SettingsHelper.l3_mailbody);

            XmlElement tmp = _xmlDocument.CreateElement(SettingsHelper.l5_id);
            // The default Guid text format is the one ParseMailBody's Guid constructor reads back.
            tmp.InnerText = body.BodyID.ToString();
            elem.AppendChild(tmp);

            tmp = _xmlDocument.CreateElement(SettingsHelper.l5_description);
            tmp.InnerText = body.Name;
            elem.AppendChild(tmp);
            
            tmp = _xmlDocument.CreateElement(SettingsHelper.l5_plain_body);
            tmp.InnerText = body.PlainBody;
            elem.AppendChild(tmp);

            tmp = _xmlDocument.CreateElement(SettingsHelper.l5_html_body);
            tmp.InnerText = body.HtmlBody;
            elem.AppendChild(tmp);

            return elem;
        }

        #endregion

        #region Load

        private void Load(string xml)
        {
            // Null or empty input leaves both the document and the list empty, without an error.
            if (string.IsNullOrEmpty(xml))
                return;
            _xmlDocument.LoadXml(xml);
            XmlNode node = _xmlDocument.SelectSingleNode(SettingsHelper.l2_mailbodies);
            // A document without the mail bodies root element is rejected with a plain Exception.
            if (node == null)
                throw new Exception();
            XmlNodeList nodeList = node.SelectNodes(SettingsHelper.l3_mailbody);
            foreach (XmlNode bodyNode in nodeList)
            {
                this._mailBodies.Add(ParseMailBody(bodyNode));
            }
        }

        private MailBody ParseMailBody(System.Xml.XmlNode node)
        {
            MailBody body = new MailBody();
            XmlNode tmp = node.SelectSingleNode(SettingsHelper.l5_id);
            // A missing id gives Guid.Empty, while id text that is not a valid Guid throws
            // FormatException.
            body.BodyID = tmp == null ? Guid.Empty : new Guid(tmp.InnerText);
            tmp = node.SelectSingleNode(SettingsHelper.l5_plain_body);
            // Missing children become empty strings, and children are found by name, so their
            // order in the XML does not matter.
            body.PlainBody = tmp == null ? "" : tmp.InnerText;
            tmp = node.SelectSingleNode(SettingsHelper.l5_html_body);
            body.HtmlBody = tmp == null ? "" : tmp.InnerText;
            tmp = node.SelectSingleNode(SettingsHelper.l5_description);
            body.Name = tmp == null ? "" : tmp.InnerText;
            return body;
        }

        #endregion

    }
    
}
