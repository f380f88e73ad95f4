/*
 * Tests one named mail header against a list of search strings and stores its settings as XML.
 * Pass reads the first value of the header and hands it, with the search strings, match mode and
 * case flag, to FilterHelper.MatchString. Save writes every setting as a child of one filter
 * element in the inherited _xmlDoc, and Load reads the same children back. Both must therefore
 * agree on element names and on the numeric codes used for flags and match modes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.Mail.Mime;

namespace Rensalio.PopMonger
{
    public class FilterHeader : PopMongerFilter
    {
        private readonly string _type = "FilterHeader";
        private string _headerName = "";
        private bool _bounce_failure = false;

        public override string Type
        {
            get
            {
                return _type;
            }
        }

        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                // Only the setter rejects null or empty names. Load assigns the field directly and
                // can leave it empty, which makes Pass return false.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException();
                _headerName = value;
            }
        }

        public bool BounceFailure
        {
            get { return _bounce_failure; }
            set { _bounce_failure = value; }
        }

        public override IFilter Create()
        {
            return new FilterHeader();
        }


        public override void Load(string str)
        {
            if (string.IsNullOrEmpty(str))
                throw new ArgumentNullException();

            // The filter element, fixNode, must exist. headerName and the description fall back to
            // an empty string and "Filter..." when absent. The csv, bounce failure, strings,
            // ignore_case and match nodes are read without a check and must be present.
            _xmlDoc.LoadXml(str);

            XmlNode fixNode = _xmlDoc.SelectSingleNode(ProjectSettings.SettingsHelper.l8_filter);            
            _headerName = fixNode.SelectSingleNode("headerName") == null ? "" : fixNode.SelectSingleNode("headerName").InnerText;
            _filterName = fixNode.SelectSingleNode(ProjectSettings.SettingsHelper.l7_description) == null ? "Filter..." : fixNode.SelectSingleNode(ProjectSettings.SettingsHelper.l7_description).InnerText;
            // Flags are stored as integers: Convert.ToInt32 then Convert.ToBoolean makes "0" false
            // and any other number true.
            _useCsvSepatator = Convert.ToBoolean(Convert.ToInt32(fixNode.SelectSingleNode("csv").InnerText));
            int tempType = Convert.ToInt32(fixNode.SelectSingleNode(ProjectSettings.SettingsHelper.l9_bounce_failure).InnerText);
            // Bounce failure uses 1 for true and 2 for false; any other number leaves the current
            // value unchanged.
            switch (tempType)
            {
                case 1:
                    _bounce_failure = true;
                    break;
                case 2:
                    _bounce_failure = false;
                    break;
            }

            XmlNode stringsNode = fixNode.SelectSingleNode("strings");
            XmlNodeList xmlNodeList = stringsNode.SelectNodes("string");
            // Each string child is appended to _searchStrings in document order.
            foreach (XmlNode node in xmlNodeList)
            {
                _searchStrings.Add(node.InnerText);
            }

            _caseInsensitive = Convert.ToBoolean(Convert.ToInt32(fixNode.SelectSingleNode("ignore_case").InnerText));
            // Match codes: 1 is Matches, 2 is StartWith, and both 3 and 4 are Contains; Save only
            // ever writes 1 to 3. An unknown code keeps the previous search type.
            switch (Convert.ToInt32(fixNode.SelectSingleNode("match").InnerText))
            {
                case 1:
                    _searchType = SearchType.Matches;
                    break;
                case 2:
                    _searchType = SearchType.StartWith;
                    break;
                case 3:
                case 4:
                    _searchType = SearchType.Contains;
                    break;
            }
        }

        public override string Save()
        {
            // Clears the shared document first. An XmlDocument holds only one root element, so
            // appending a second filter element on a repeated Save would throw.
            _xmlDoc.RemoveAll();
            XmlElement filterEl = _xmlDoc.CreateElement(ProjectSettings.SettingsHelper.l8_filter);
            // The type attribute is written as "header", but Load does not read it.
            XmlAttribute attr = _xmlDoc.CreateAttribute("type");
            attr.Value = "header";
            filterEl.Attributes.Append(attr);

            XmlElement el = _xmlDoc.CreateElement("headerName");
            el.InnerText = _headerName;
            filterEl.AppendChild(el);
            el = _xmlDoc.CreateElement(ProjectSettings.SettingsHelper.l7_description);
            el.InnerText = _filterName;
            filterEl.AppendChild(el);

            el = _xmlDoc.CreateElement(ProjectSettings.SettingsHelper.l9_bounce_failure);
            if (_bounce_failure)
            {
                el.InnerText = "1";
            }
            else
            {
                el.InnerText = "2";
            }
            filterEl.AppendChild(el);                   

            XmlElement xmlElement = _xmlDoc.CreateElement("strings");
            for (int i = 0; i < _searchStrings.Count; i++)
            {
                el = _xmlDoc.CreateElement("string");
                el.InnerText = _searchStrings[i];
                xmlElement.AppendChild(el);
            }
            filterEl.AppendChild(xmlElement);

            el = _xmlDoc.CreateElement("ignore_case");
            // Booleans are written as 0 or 1, which Load turns back with Convert.ToBoolean.
            el.InnerText = (Convert.ToInt32(_caseInsensitive)).ToString();
            filterEl.AppendChild(el);

            el = _xmlDoc.CreateElement("csv");
            el.InnerText = (Convert.ToInt32(_useCsvSepatator)).ToString();
            filterEl.AppendChild(el);

            el = _xmlDoc.CreateElement("match");
            el.InnerText = FromMathToString(_searchType);
            filterEl.AppendChild(el);

            _xmlDoc.AppendChild(filterEl);
            return _xmlDoc.InnerXml;
        }

        /// <summary>
        /// Maps the search type to the code Load expects. Any value outside the three listed falls
        /// back to "1", so it reloads as Matches.
        /// </summary>
        private string FromMathToString(SearchType type)
        {
            switch (type)
            {               
                case SearchType.Matches:
                    return "1";
                case SearchType.StartWith:
                    return "2";
                case SearchType.Contains:
                    return "3";
                default:
                    return "1";
            }
        }
        public override bool Pass(MailMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }
            bool pass = false;
            // With no header name the filter never matches, whatever the message holds.
            if (string.IsNullOrEmpty(_headerName))
                return pass;

            string sourceString = GetSourseStringFromHeader(_headerName, msg);
            pass = Filters.FilterHelper.MatchString(sourceString, _searchStrings, _searchType, _caseInsensitive);
            return pass;
        }

        /// <summary>
        /// Returns the value of the first header stored under the name, or an empty string when the
        /// name is missing or has no entries. Later headers with the same name are ignored.
        /// </summary>
        private string GetSourseStringFromHeader(string headerName, MailMessage msg)
        {
          
            if (msg.Headers.ContainsKey(headerName))
            {
                foreach (MailHeader value in msg.Headers[headerName])
                {
                    return value.Value;
                }
            }
            return "";
        }

        public override object Clone()
        {
            FilterHeader f = new FilterHeader();
            f._filterName = _filterName;
            f._caseInsensitive = _caseInsensitive;
            f._bounce_failure = _bounce_failure;
            f._headerName = _headerName;
            f._searchType = _searchType;
            f._useCsvSepatator = _useCsvSepatator;
            // Copies the entries of _searchStrings into the new filter's list rather than
            // assigning the list reference, and gives the copy its own clone of the XML document.
            f._searchStrings.AddRange(_searchStrings);
            f._xmlDoc = (XmlDocument)_xmlDoc.Clone();            
            return f;
        }

        public override string GetHint()
        {
         
            return "";
        }
    }
}
