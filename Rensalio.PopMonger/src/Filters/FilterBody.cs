/*
 * Filters messages by their body text against a list of search strings. Load reads the name, case
 * and CSV flags, strings and match mode from a filter XML fragment, and Save writes them back into
 * the reused _xmlDoc. Pass hands the body text, strings, mode and case flag to
 * FilterHelper.MatchString. The match mode is stored as a numeric code that Load and
 * FromMathToString translate in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Mail.Mime;
using System.Diagnostics;

namespace Rensalio.PopMonger.Filters
{
    [DebuggerDisplay("Body filter")]
    public class FilterBody : PopMongerFilter
    {
        /// <summary>
        /// Identifier returned by the Type property; it is distinct from the "body" value that Save
        /// writes into the type attribute.
        /// </summary>
        private readonly string _type = "FilterBody";

        public FilterBody(){}

        public override IFilter Create()
        {
            return new FilterBody();
        }

        #region object constructor overload
        /// <summary>
        /// Copies the name, both flags and the search type, copies the search strings into the new
        /// filter's own list, and deep-clones the XML document.
        /// </summary>
        public override object Clone()
        {
            FilterBody filter = new FilterBody();
            filter._filterName = _filterName;
            filter._caseInsensitive = _caseInsensitive;
            filter._useCsvSepatator = _useCsvSepatator;
            filter._searchType = _searchType;
            filter._searchStrings.AddRange(_searchStrings);
            filter._xmlDoc = (XmlDocument)_xmlDoc.Clone();
            return filter;
        }
        #endregion

        public override void Load(string str)
        {
            _xmlDoc.LoadXml(str);            
            XmlNode node = _xmlDoc.SelectSingleNode(SettingsHelper.l8_filter);
            // A missing description falls back to "Filter...".
            _filterName = node.SelectSingleNode(SettingsHelper.l7_description) == null ? "Filter..." : node.SelectSingleNode(SettingsHelper.l7_description).InnerText;  
            // Flags are stored as integers, so "1" gives true and "0" gives false.
            _caseInsensitive = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode("ignore_case").InnerText));
            _useCsvSepatator = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode("csv").InnerText));            
            XmlNode strings = node.SelectSingleNode("strings");
            XmlNodeList stringNodes = strings.SelectNodes("string");
            foreach (XmlNode s in stringNodes)
            {
              _searchStrings.Add(s.InnerText);
            }
            // Codes 1, 2 and 3 map to Matches, StartWith and Contains. Code 4 is also read as
            // Contains and is written back by Save as 3. Any other code leaves _searchType as it
            // was.
            int match = Convert.ToInt32(node.SelectSingleNode("match").InnerText);
            switch (match) {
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
            // Clearing first keeps repeated saves from adding a second filter element.
            _xmlDoc.RemoveAll();
            XmlElement fi = _xmlDoc.CreateElement(SettingsHelper.l8_filter);
            XmlAttribute attr = _xmlDoc.CreateAttribute("type");
            attr.Value = "body";
            fi.Attributes.Append(attr);
            XmlElement de = _xmlDoc.CreateElement(SettingsHelper.l7_description);
            de.InnerText = _filterName;
            fi.AppendChild(de);
            XmlElement ss = _xmlDoc.CreateElement("strings");
            for(int i = 0; i< _searchStrings.Count; i++)
            {
                XmlElement ns = _xmlDoc.CreateElement("string");
                ns.InnerText = _searchStrings[i];
                ss.AppendChild(ns);
            }
            fi.AppendChild(ss);

            XmlElement icase = _xmlDoc.CreateElement("ignore_case");
            icase.InnerText= Convert.ToInt32(_caseInsensitive).ToString();
            fi.AppendChild(icase);
            XmlElement csv = _xmlDoc.CreateElement("csv");
            csv.InnerText = Convert.ToInt32(_useCsvSepatator).ToString();
            fi.AppendChild(csv);          
            XmlElement matchh = _xmlDoc.CreateElement("match");
            matchh.InnerText= FromMathToString(_searchType);
            fi.AppendChild(matchh);
            _xmlDoc.AppendChild(fi);
            return _xmlDoc.InnerXml;
        }
        /// <summary>
        /// With case-insensitive matching, both the body and the strings are lowercased.
        /// MatchString returns false for a null body and supports only Contains, StartWith and
        /// Matches, so any other mode never passes.
        /// </summary>
        public override bool Pass(MailMessage msg)
        {
            if (msg == null)
                throw new ArgumentNullException("msg");

            return FilterHelper.MatchString(msg.BodyText, _searchStrings, _searchType, _caseInsensitive);
        }
        /// <summary>
        /// Inverse of the code mapping in Load. Any mode outside the three supported ones is
        /// written as "1", which Load then reads back as Matches.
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

        public override string GetHint()
        {
            return String.Empty;
        }

        public override string Type
        {
            get { return _type; }
        }
    }
} 
