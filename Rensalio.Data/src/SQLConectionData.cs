/*
 * Holds the settings for a SQL data source: a connection string, the select, insert, update and
 * delete command texts, and a special-fields flag. Values come from the setters or from an XML
 * fragment read once in the constructor, where each known element fills one field and any other
 * element is skipped. Every string field starts empty and every string setter refuses null, so the
 * getters never return null. Nothing here opens a connection or runs a command.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;

namespace Rensalio.Data
{
    /// <summary>
    /// Sql connection data.
    /// </summary>
    public sealed class SQLConectionData : IConnectionData
    {
        #region Data

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _connectionString = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _select = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _insert = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _update = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _delete = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Boolean _isSpec = false;

        #endregion

        #region Constructors

        public SQLConectionData()
        {

        }

        public SQLConectionData(string xmlString)
        {
            // A null string throws before any reader is created.
            if (xmlString == null) throw new ArgumentNullException();
            Boolean skipRead = false;

            using (XmlReader xmlread = XmlReader.Create(new StringReader(xmlString)))
                while (skipRead || xmlread.Read())
                {
                    // ReadElementContentAsString already moves the reader past the element.
                    // Without skipRead, the next Read would skip a following sibling, so in
                    // <selectCommand/><insertCommand/> the insert command would be missed.
                    skipRead = false;
                    if (xmlread.NodeType == XmlNodeType.Element)
                        switch (xmlread.Name)
                        {
                            // Names are matched case-sensitively and at any depth, and a repeated
                            // element overwrites the earlier value. An element left out keeps its
                            // empty default.
                            case "connectionString":
                                _connectionString = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case "selectCommand":
                                _select = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case "updateCommand":
                                _update = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case "deleteCommand":
                                _delete = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case "insertCommand":
                                _insert = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                        }
                }
        }

        #endregion

        #region IConnectionData Members

        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                // Empty strings are accepted; only null is refused.
                if (value == null) throw new ArgumentNullException();
                _connectionString = value;
            }
        }

        public string Select
        {
            get
            {
                return _select;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _select = value;
            }
        }

        public string Update
        {
            get
            {
                return _update;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _update = value;
            }
        }

        public string Insert
        {
            get
            {
                return _insert;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _insert = value;
            }
        }

        public string Delete
        {
            get
            {
                return _delete;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _delete = value;
            }
        }

        public Boolean IsHaveSpecialFields
        {
            get
            {
                return _isSpec;
            }
            set
            {
                // Stored as given, with no check.
                _isSpec = value;
            }
        }
        #endregion
    }
}
