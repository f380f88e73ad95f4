/*
 * Loads a delimited text file into an in-memory DataTable, derives a column schema from it,
 * applies edits made on that schema back to the table, and writes the table back to the same path.
 * Create parses the XML settings, checks that the file exists and returns this same instance, so
 * each Create replaces the settings of one shared object. Load must run before UpdateSchema or
 * Update for the table to hold file data. Open and Close do nothing because the file is read and
 * written whole. The table, schema and settings are fields that Load, UpdateSchema and Update read
 * or replace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Text;

namespace Rensalio.Data
{
    /// <summary>
    /// Csv Data Mapper.
    /// </summary>
    public sealed class CsvDataMapper : IM5DataMaperCreator, IM5DataMaper
    {
        #region Data

        /// <summary>
        /// Combined flags; callers can test for example (SupportedActions &amp;
        /// SupportedActions.Update) != 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const SupportedActions _supportActions =
            SupportedActions.Load | SupportedActions.Update | SupportedActions.UpdateSchema;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CsvConnectionData _conectionData = new CsvConnectionData();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataTable _dataTable = new DataTable();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataSchema _dataSchema = new DataSchema();

        #endregion

        #region IM5DataMaperCreator Members

        [FileIOPermission(SecurityAction.Demand)]
        public IM5DataMaper Create(string XmlString)
        {
            // Only the settings are replaced; the table and schema from an earlier Load are kept
            // until the next Load.
            _conectionData = new CsvConnectionData(XmlString);

            if (!File.Exists(_conectionData.ConnectionString))
                throw new M5DataException("Csv file not found at path " + _conectionData.ConnectionString);

            return this;
        }

        #endregion

        #region IM5DataMaper Members

        public void Open()
        {
        }


        public void Close()
        {
        }

        [FileIOPermission(SecurityAction.Demand)]
        public void Load()
        {
            DataMappers.CsvParser parser = new DataMappers.CsvParser();
            // The whole table is replaced by a new one whose columns are all strings. CreateSchema
            // then rebuilds the schema from it.
            _dataTable = parser.ParseCSVFile(_conectionData.ConnectionString,
                _conectionData.CSVDelimeter, _conectionData.UseFirstRowAsHeader);
            CreateSchema();
        }

        /// <summary>
        /// A partial schema is produced here by doing a full load.
        /// </summary>
        public void LoadPartialSchema()
        {
            Load();
        }

        public void Update()
        {
       
            // Only an empty path is refused; the file need not exist, because SaveDataTableToFile
            // creates it.
            if (string.IsNullOrEmpty(_conectionData.ConnectionString))
                throw new M5DataException("Can't save file.");

            SaveDataTableToFile();
        }

        public void UpdateSchema()
        {
            if (_dataSchema == null)
                throw new ArgumentNullException();

            // Each schema column is classified by its two names. An empty new name drops the
            // column, an empty original name adds one, and differing names rename the column and
            // retype it if needed. Equal names with a changed type only retype it.
            foreach (DataSchemaColumn schemaColumn in _dataSchema.Columns)
            {
                if (string.IsNullOrEmpty(schemaColumn.Name))
                {
                    // Dropping a column that is not in the table is silently ignored.
                    if (_dataTable.Columns.Contains(schemaColumn.NameOriginal))
                        _dataTable.Columns.Remove(schemaColumn.NameOriginal);
                }
                else if (string.IsNullOrEmpty(schemaColumn.NameOriginal))
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = schemaColumn.Name;
                    column.DataType = schemaColumn.FieldType;
                    _dataTable.Columns.Add(column);
                }
                else if (!schemaColumn.Name.Equals(schemaColumn.NameOriginal))
                {
                    // The rename happens first, so the type check and ChangeColumnType must look
                    // the column up under its new name.
                    _dataTable.Columns[schemaColumn.NameOriginal].ColumnName = schemaColumn.Name;
                    if (_dataTable.Columns[schemaColumn.Name].DataType != schemaColumn.FieldType)
                        ChangeColumnType(schemaColumn.Name, schemaColumn.FieldType);
                }
                else if (schemaColumn.FieldType != schemaColumn.FieldTypeOriginal)
                {
                    ChangeColumnType(schemaColumn.NameOriginal, schemaColumn.FieldType);
                }
            }

            // Runs only after every column edit has been applied to the table.
            _dataSchema.UpdateSchema();
        }

        /// <summary>
        /// A column holding data can't change its type: the rows go into a copy of the table with the new type.
        /// </summary>
        private void ChangeColumnType(string columnName, Type type)
        {
            DataTable converted = _dataTable.Clone();
            // Clone copies the columns but no rows, so the type can be set while the column is
            // still empty. ImportRow then copies each row into the new column layout.
            converted.Columns[columnName].DataType = type;
            foreach (DataRow row in _dataTable.Rows)
                converted.ImportRow(row);
            // The table reference is replaced, so a DataTable obtained earlier from Table is no
            // longer the mapper's table.
            _dataTable = converted;
        }

        public DataTable Table
        {
            get
            {
                return _dataTable;
            }
        }

        public DataSchema Schema
        {
            get
            {
                return _dataSchema;
            }
        }

        public SupportedActions SupportedActions
        {
            get
            {
                return _supportActions;
            }
        }

        public IConnectionData ConnectionData
        {
            get
            {
                return _conectionData;
            }
        }

        #endregion

        /// <summary>
        /// Save data of table to file.
        /// </summary>       
        [FileIOPermission(SecurityAction.Demand)]
        private void SaveDataTableToFile()
        {
            StringBuilder strBld = new StringBuilder();
            {

                // The header line is written only when the settings say the first row holds names,
                // which mirrors how Load consumed it.
                if (_conectionData.UseFirstRowAsHeader)
                {
                    // All but the last field are followed by a delimiter, and the last ends the
                    // line. For example, columns A, B, C with ',' give the line A,B,C.
                    for (int i = 0; i < _dataTable.Columns.Count - 1; i++)
                    {
                        strBld.Append(CheckField(_dataTable.Columns[i].ColumnName,
                            _conectionData.CSVDelimeter));
                        strBld.Append(_conectionData.CSVDelimeter);
                    }

                    strBld.AppendLine(CheckField(
                        _dataTable.Columns[_dataTable.Columns.Count - 1].ColumnName,
                        _conectionData.CSVDelimeter));
                }

                for (int i = 0; i < _dataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < _dataTable.Columns.Count - 1; j++)
                    {
                        // DBNull.ToString() is an empty string, so null cells are written as empty
                        // fields.
                        strBld.Append(CheckField(_dataTable.Rows[i][j].ToString(),
                            _conectionData.CSVDelimeter));
                        strBld.Append(_conectionData.CSVDelimeter);
                    }

                    strBld.AppendLine(CheckField(_dataTable.Rows[i]
                        [_dataTable.Columns.Count - 1].ToString(), _conectionData.CSVDelimeter));
                }

            }

            // The whole text is built in memory before the old file is deleted and the new one is
            // written in a single pass.
            if (File.Exists(_conectionData.ConnectionString))
                File.Delete(_conectionData.ConnectionString);

            using (StreamWriter strWr = new StreamWriter(_conectionData.ConnectionString))
            {
                strWr.Write(strBld.ToString());
            }
        }

        /// <summary>
        /// Handle delimeter.
        /// </summary>     
        private string CheckField(string str, char delimeter)
        {
            // Double quotes become single quotes instead of being doubled, so a value "x" reads
            // back as 'x'. Only fields containing the delimiter are wrapped in quotes, so a,b with
            // ',' becomes "a,b".
            str = str.Replace("\"", "'");
            if (str.IndexOf(delimeter) > -1)
                return "\"" + str + "\"";
            return str;
        }

        /// <summary>
        /// Create schema from data table.
        /// </summary>    
        private void CreateSchema()
        {
            // The schema is emptied and rebuilt with one entry per table column, in column order,
            // and each type is taken from DataBaseHelper.GetColumnType.
            _dataSchema.Columns.Clear();

            for (int i = 0; i < _dataTable.Columns.Count; i++)
                _dataSchema.Columns.Add(new DataSchemaColumn(_dataTable.Columns[i].ColumnName,
                    DataBaseHelper.GetColumnType(_dataTable, i), true));
        }
    }
}
