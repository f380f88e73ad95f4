/*
 * Holds the Excel connection settings and fills them from the connectionData XML with a
 * forward-only XmlReader, matching element names at any depth. Unknown elements are ignored, a
 * setting whose element is missing keeps its default of an empty string or false, and a repeated
 * element overwrites the earlier value. ExcelDataMapper reads these values in Open and while
 * loading.
 */
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;
using Rensalio.Common;

namespace Rensalio.Data.XMLParsers
{
    public sealed class ExcelConnectionData : IConnectionData
    {
        #region Constructors

        /// <summary>
        /// Defaults only; ExcelDataMapper holds one of these until Create replaces it with a parsed
        /// instance.
        /// </summary>
        public ExcelConnectionData(){}
        public ExcelConnectionData(string xmlString)
        {
            if (xmlString == null)
            {
                throw new ArgumentNullException();
            }
            // ReadElementContentAs... leaves the reader on the node after the end tag, so the next
            // pass must examine that node rather than call Read; otherwise in
            // <range>A1:C1</range><password>x</password> the password element would be skipped.
            bool skipRead = false;
            using (XmlReader reader = XmlReader.Create(new StringReader(xmlString)))
            {
                while (skipRead || reader.Read())
                {
                    skipRead = false;
                    // Only element starts are examined; text, whitespace and end tags pass
                    // through.
                    if (reader.NodeType == XmlNodeType.Element)
                        switch (reader.Name)
                        {
                            case @"connectionString":
                                this._connectionString = reader.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case @"worksheet":
                                this._workSheet = reader.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case @"range":
                                this._range = reader.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case @"password":
                                this._password = reader.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case @"firstRowHeader":
                                // Accepts xs:boolean text, that is true, false, 1 or 0; other text
                                // makes the reader throw out of the constructor.
                                this._useFirtRowAsHeader = reader.ReadElementContentAsBoolean();
                                skipRead = true;
                                break;
                            case @"readonly":
                                this._readOnly = reader.ReadElementContentAsBoolean();
                                skipRead = true;
                                break;
                        }
                }
            }

        }
        
        #endregion

        #region Public properties
        /// <summary>
        /// Not set by the XML parser, only through this setter.
        /// </summary>
        public bool LoadAllByRange
        {
            set
            {
                this._loadAllByRange = value;
            }
            get
            {
                return this._loadAllByRange;
            }
        }
        /// <summary>
        /// Path of the workbook file; Open passes it to File.Exists and Workbooks.Open.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }
        /// <summary>
        /// An empty value means Open passes no password to Excel.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
        /// <summary>
        /// An empty value makes loading use the workbook's active sheet.
        /// </summary>
        public string WorkSheet
        {
            get
            {
                return _workSheet;
            }
            set
            {
                _workSheet = value;
            }
        }
        /// <summary>
        /// An address such as "A1:C1"; only its top-left cell and column count are used, and an
        /// empty value makes loading fail.
        /// </summary>
        public string Range
        {
            get
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }
        /// <summary>
        /// Not set by the XML parser, only through this setter.
        /// </summary>
        public bool IsHaveSpecialFields
        {
            set
            {
                _isSpec = value;
            }
            get
            {
                return _isSpec;
            }
        }
        /// <summary>
        /// True takes column names from the range's first row; false names the columns "Field 1",
        /// "Field 2" and so on.
        /// </summary>
        public bool UseFirstRowAsHeader
        {
            get
            {
                return _useFirtRowAsHeader;
            }
            set
            {
                _useFirtRowAsHeader = value;
            }
        }
        /// <summary>
        /// Opens the workbook read-only; when false, Open rejects a workbook that Excel opened
        /// read-only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }
        #endregion
        
        #region Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _connectionString = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _workSheet = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _range = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _password = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _useFirtRowAsHeader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isSpec;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _loadAllByRange;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;
        #endregion
    }
}
