/*
 * Maps the result of a SQL Server query to a DataTable through SqlDataAdapter, and writes table
 * changes, ad hoc statements or the configured insert and update statements back. Create parses
 * the connection XML and builds the SqlConnection; Load opens it, fills the table from the
 * configured select, attaches a SqlCommandBuilder and rebuilds the schema from the filled columns.
 * Every operation opens and closes the connection itself, so Open and Close have no work, and the
 * Execute methods and Update require a prior Load because they check the adapter it creates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Permissions;
using System.Diagnostics;
using Rensalio.Common;

namespace Rensalio.Data
{
    public sealed class SqlDataMapper: IM5DataMaperCreator, IM5DataMaper
    {
        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SQLConectionData _conectionData = new SQLConectionData();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SupportedActions _supportActions = SupportedActions.Load | SupportedActions.Update;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataTable _dataTable = new DataTable();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataSchema _dataSchema = new DataSchema();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SqlConnection _sqlConnection;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SqlDataAdapter _dataAdapter;

        #endregion

        #region IM5DataMaperCreator Members

        /// <summary>
        /// Parses the connectionData XML and builds the connection without opening it; a malformed
        /// connection string fails here as an M5DataException, and this instance is returned as the
        /// mapper.
        /// </summary>
        public IM5DataMaper Create(string XmlString)
        {
            _conectionData = new SQLConectionData(XmlString);
            try
            {
                _sqlConnection = new SqlConnection(_conectionData.ConnectionString);
            }
            catch (ArgumentException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            return this;
        }

        #endregion

        #region IM5DataMaper Members

        /// <summary>
        /// Nothing to do: each operation below opens and closes the connection itself.
        /// </summary>
        public void Open()
        {            
        }

        public void Close()
        {
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void Load()
        {
            if (_sqlConnection==null)
            {
                throw new ArgumentNullException();
            }            
            try
            {
                _sqlConnection.Open();
                SqlCommand cmd = new SqlCommand(_conectionData.Select, _sqlConnection);
                _dataAdapter = new SqlDataAdapter(cmd);
                // Reset drops the previous columns and rows, so a changed query does not mix old
                // and new columns.
                _dataTable.Reset();
                _dataAdapter.Fill(_dataTable);
                // The builder registers itself with the adapter and generates its insert, update
                // and delete commands when Update runs, so no reference to it needs to be kept.
                SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(_dataAdapter);
            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
            finally
            {
                // Closes on every path, including the rethrown errors.
                _sqlConnection.Close();
            }
            // Runs only when the fill completed, since every failure above leaves the method by an
            // exception.
            CreateSchema();
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void LoadPartialSchema()
        {
            // A full Load, since the query result already carries column names and types.
            Load();
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public bool ExecuteSelect(string selectCommand)
        {
            if (_sqlConnection == null || _dataAdapter==null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                _sqlConnection.Open();
                SqlCommand cmd = new SqlCommand(selectCommand, _sqlConnection);
                SqlDataReader rdr = cmd.ExecuteReader();
                return rdr.Read(); //return false if not read

            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
            finally
            {
                _sqlConnection.Close();
            }
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void ExecuteUpdate(string str)
        {
            if (_sqlConnection == null || _dataAdapter == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                _sqlConnection.Open();
                SqlCommand cmd = new SqlCommand(str, _sqlConnection);                
                cmd.ExecuteNonQuery();
            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                // SQL errors here get a fixed message instead of the server's, with the original
                // kept as the inner exception.
                throw new M5DataException("SQL Exception in Update Method.", ex);
            }
            finally
            {
                _sqlConnection.Close();
            }
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void ExecuteInsert()
        {
            if (_sqlConnection == null || _dataAdapter == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                _sqlConnection.Open();
                SqlCommand cmd = new SqlCommand(_conectionData.Insert, _sqlConnection);                
                cmd.ExecuteNonQuery();
            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
            finally
            {
                _sqlConnection.Close();
            }
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void ExecuteUpdate()
        {
            if (_sqlConnection == null || _dataAdapter == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                _sqlConnection.Open();
                SqlCommand cmd = new SqlCommand(_conectionData.Update, _sqlConnection);                
                cmd.ExecuteNonQuery();
            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
            finally
            {
                _sqlConnection.Close();
            }
        }

        [SqlClientPermissionAttribute(SecurityAction.Demand)]
        public void Update()
        {
            if (_sqlConnection == null || _dataAdapter == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                _sqlConnection.Open();
                // Sends every added, changed and deleted row through the builder's generated
                // commands, which for updates and deletes need the select to return a primary key
                // or unique column.
                _dataAdapter.Update(_dataTable);
            }
            catch (InvalidOperationException ex)
            {
                throw new M5DataException("Cannot open a connection without specifying a data source or server.", ex);
            }
            catch (SqlException ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
            finally
            {
                _sqlConnection.Close();
            }
        }

        public void UpdateSchema()
        {
            throw new NotSupportedException();
        }

        public DataTable Table
        {
            get { return _dataTable; }
        }

        public DataSchema Schema
        {
            get { return _dataSchema; }
        }

        public SupportedActions SupportedActions
        {
            get { return _supportActions; }
        }

        public IConnectionData ConnectionData
        {
            get { return _conectionData; }
        }

        #endregion

        #region Private methods

        private void CreateSchema()
        {
            _dataSchema.Columns.Clear();
            foreach(DataColumn column in _dataTable.Columns)
            {
                // Types are taken straight from the filled columns, unlike the Excel mapper, which
                // infers them from text.
                _dataSchema.Columns.Add(new DataSchemaColumn(column.ColumnName,column.DataType, true));
            }
        }

        #endregion
    }
}
