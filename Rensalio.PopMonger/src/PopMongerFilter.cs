/*
 * Abstract base for mail filters, holding the state every filter shares: name, search area and
 * mode, search blocks, case and CSV flags, a custom header, search strings, the hosting site and a
 * scratch XML document. It exposes most of this through properties. Concrete filters supply Load,
 * Save, Pass, Clone, Create, GetHint and Type, serializing this state through _xmlDoc.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.Common;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.Filters;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// The base realization of Filter. 
    /// </summary>
    public abstract class PopMongerFilter : IFilter
    {
        /// <summary>
        /// One document per instance; Load replaces its content and Save clears and rebuilds it, so
        /// it holds only the last filter read or written.
        /// </summary>
        protected XmlDocument            _xmlDoc = new XmlDocument();        
        /// <summary>
        /// Starts empty even though the Name setter rejects empty values.
        /// </summary>
        protected string                 _filterName = "";
        protected SearchArea            _filterArea;
        protected SearchType            _searchType;
        protected BlockComposite         _searchBlocks = new BlockComposite();
        protected bool                   _caseInsensitive;
        protected bool                   _useCsvSepatator;
        protected string                 _customHeader = "";
        protected List<string>           _searchStrings = new List<string>();
        protected ISite                  _site;
        #region bubilder interface
        public abstract object Clone();
        public abstract string Type { get;}
        public abstract void Load(string str);
        public abstract string Save();
        public abstract bool Pass(MailMessage msg);
        public abstract IFilter Create();
        public abstract string GetHint();

        public ISite Site
        {
            get { return _site; }
            set { _site = value; }
        }
        #endregion
        /// <summary>
        /// Has no setter; callers change the composite in place.
        /// </summary>
        public BlockComposite SearchBlocks
        {
            get { return _searchBlocks; }
        }
        /// <summary>
        /// The setter replaces the list reference, so a list the caller keeps becomes the filter's
        /// live list.
        /// </summary>
        public List<string> SearchStrings
        {
            get { return _searchStrings; }
            set { _searchStrings = value; }
        }

        protected PopMongerFilter() {}
        #region IFilter Members

        public SearchArea FilterArea
        {
            get { return _filterArea; }
            set { _filterArea = value; }
        }
        public SearchType MatchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }
        public bool CaseInsensitive
        {
            get { return _caseInsensitive; }
            set { _caseInsensitive = value; }
        }
        public bool UseCsvSeparator
        {
            get { return _useCsvSepatator; }
            set { _useCsvSepatator = value; }
        }
        /// <summary>
        /// Rejects both null and empty names with ArgumentNullException.
        /// </summary>
        public string Name
        {
            get { return _filterName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException();
                _filterName = value;
            }
        }

        public override string ToString()
        {
            return _filterName;
        }

        #endregion
    }
}
