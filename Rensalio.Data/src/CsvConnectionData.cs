/*
 * Holds the settings for reading and writing a delimited text file: its path, the field delimiter,
 * whether the first row holds column names, and a special-fields flag. Settings come either from
 * the setters or from an XML fragment read once in the constructor. Elements other than the three
 * known names are skipped. Defaults are an empty path, a comma, and no header row.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;

namespace Rensalio.Data
{
    /// <summary>
    /// Information about connection to csv file
    /// </summary>
    public sealed class CsvConnectionData : IConnectionData 
    {
        #region Data

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _connectionString = string.Empty;
        /// <summary>
        /// Only stored and returned here; no code in this class reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Boolean _isSpec = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private char _csvDelimeter = ',';
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Boolean _firstRowHeader = false; 

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every default in place; the CSV mapper starts with such an instance until Create
        /// replaces it.
        /// </summary>
        public CsvConnectionData()
        {

        }

        public CsvConnectionData(string xmlString)
        {
            // A null string throws before any reader is created.
            if (xmlString == null) throw new ArgumentNullException();
            Boolean skipRead = false;

            using (XmlReader xmlread = XmlReader.Create(new StringReader(xmlString)))
                while (skipRead || xmlread.Read())
                {
                    // ReadElementContentAsString leaves the reader on the node after the element's
                    // end tag. Without skipRead, the next Read would step past that node, so in
                    // <a>x</a><b>y</b> the b element would be missed.
                    skipRead = false;
                    if (xmlread.NodeType == XmlNodeType.Element)
                        switch (xmlread.Name)
                        {
                            // Names are matched case-sensitively and at any depth, so the elements
                            // may sit inside a root element. A repeated element overwrites the
                            // earlier value.
                            case "connectionString":
                                _connectionString = xmlread.ReadElementContentAsString();
                                skipRead = true;
                                break;
                            case "delimeter":
                                // Only the first character of the element text is kept, so ";;"
                                // gives ';'. An empty element leaves an empty array, and indexing
                                // it throws.
                                _csvDelimeter = xmlread.ReadElementContentAsString().ToCharArray()[0];
                                skipRead = true;
                                break;
                            case "firstRowHeader":
                                // The text must be an XML Schema boolean such as "true", "false",
                                // "1" or "0"; other text makes the read throw.
                                _firstRowHeader = xmlread.ReadElementContentAsBoolean();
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
                // Null is refused, so the getter never returns null, but an empty string is
                // accepted.
                if (value == null) throw new ArgumentNullException();
                _connectionString = value;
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
                _isSpec = value;
            }
        }

        #endregion

        #region Properties

        public Char CSVDelimeter
        {
            get
            {
                return _csvDelimeter;
            }
            set
            {
                _csvDelimeter = value;
            }
        }

        public Boolean UseFirstRowAsHeader
        {
            get
            {
                return _firstRowHeader;
            }
            set
            {
                _firstRowHeader = value;
            }
        }

        #endregion
    }


}
