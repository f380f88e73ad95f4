/*
 * Splits a configuration XML string into the mapper type key and the connectionData element, which
 * DataMaperFactory uses to pick and configure a mapper. Malformed XML and missing elements become
 * M5DataException.
 */
using System;
using System.Xml;

namespace Rensalio.Data
{
    public sealed class MainDataSetting
    {
        private string _type = String.Empty;
        private string _conectionData = String.Empty;

        public MainDataSetting(string xmlString)
        {
            if (xmlString == null)
            {
                throw new ArgumentNullException();
            }
            XmlDocument xmlParse = new XmlDocument();
            // With no resolver, external DTDs and entities that the string references are not
            // fetched.
            xmlParse.XmlResolver = null;
            try
            {
                xmlParse.LoadXml(xmlString);
            }
            catch(XmlException ex)
            {
                throw new M5DataException("Error while load xml file.", ex);
            }
            
            // "//" matches at any depth and the first match in document order is used; its text
            // must equal a factory key such as "sqlserver".
            XmlNodeList nodeList = xmlParse.SelectNodes("//type");
            if (nodeList.Count == 0) throw new M5DataException("Type element not found in xml.", null);
            _type = nodeList[0].InnerText;
            
            nodeList =  xmlParse.SelectNodes("//connectionData");
            if (nodeList.Count == 0) throw new M5DataException("Connection data element not found in xml.", null);
            // OuterXml keeps the element's own tags, so the mapper receives a complete
            // connectionData fragment to parse.
            _conectionData = nodeList[0].OuterXml;            
        }
        public string Type
        {
            get { return _type; }
            set 
            {
                if (value==null)
                {
                    throw new ArgumentNullException();
                }
                _type = value;
            }
        }
        public string ConectionData
        {
            get { return _conectionData; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _conectionData = value;
            }
        }
    }
}
