/*
 * Reads a block of cells from an Excel workbook through COM interop into a DataTable of text,
 * infers a type per column for the DataSchema, and can write the table back and save. Create only
 * parses settings; Open starts Excel, opens the workbook and switches the thread culture to en-US;
 * Load or LoadPartialSchema picks the worksheet and range and builds the columns; Update writes
 * into that same range; Close releases the COM objects and restores the culture. Update relies on
 * the worksheet and range a load leaves in the fields, so calls go Create, Open, a load, Update,
 * then Close.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using Rensalio.Data.XMLParsers;
using System.IO;
using Rensalio.Common;

namespace Rensalio.Data.DataMappers
{
    public sealed class ExcelDataMapper : IM5DataMaperCreator, IM5DataMaper
    {
        #region Private fields

        /// <summary>
        /// Culture in effect before Open switched the thread to en-US; Close puts it back in its
        /// finally block.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        CultureInfo _culInfo;

        #endregion

        #region Private fields

        /// <summary>
        /// COM references set by Open (application, workbook) and by LoadColumsName (worksheet,
        /// range); Close releases them child first, and Update requires all four.
        /// </summary>
        ApplicationClass _excelApp;
        Workbook _excelWorkbook;
        Microsoft.Office.Interop.Excel.Worksheet _excelWorksheet;
        Microsoft.Office.Interop.Excel.Range _excelRange;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExcelConnectionData _connectionData = new ExcelConnectionData();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SupportedActions _supportActions = SupportedActions.Load |
                                       SupportedActions.Update | SupportedActions.UpdateSchema;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Data.DataTable _dataTable = new System.Data.DataTable();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataSchema _dataSchema = new DataSchema();
        /// <summary>
        /// Titles of columns whose header text was not empty; Update writes a header cell only for
        /// these, so a column that DataTable named by default does not write that name into an
        /// empty header cell.
        /// </summary>
        private List<string> _nameExisting = new List<string>();

        #endregion

        #region IM5DataMaperCreator Members

        /// <summary>
        /// Only parses the connection XML and returns this same instance; Excel is not started
        /// until Open.
        /// </summary>
        public IM5DataMaper Create(string XmlString)
        {
            _connectionData = new ExcelConnectionData(XmlString);
            return this;
        }

        #endregion

        #region IM5DataMaper Members

        [FileIOPermission(SecurityAction.Demand)]
        public void Open()
        {
            _culInfo = Thread.CurrentThread.CurrentCulture;
            if(!File.Exists(_connectionData.ConnectionString))
            {
                // A missing path is reported as access denied when FileHelper.HasAccessRights
                // returns false, and as not found otherwise.
                if(!FileHelper.HasAccessRights(_connectionData.ConnectionString))
                {
                    throw new M5DataException("Access to the path " + _connectionData.ConnectionString + " is denied");
                }
                throw new M5DataException("Excel file not found at path " + _connectionData.ConnectionString);
            }
            try
            {
                // Set before Excel starts, so cell values read later convert under en-US rules,
                // and DetectType parsing during Load also runs under this culture until Close.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                _excelApp = new ApplicationClass();
                if (_excelApp==null)
                {
                    throw new M5DataException("Can't find Excel");
                }
                _excelApp.DisplayAlerts = false;
                // Links are not updated and the read-only flag comes from the configuration; an
                // empty password is passed as Type.Missing, so Excel sees no password argument,
                // and the file is kept off the recent-files list.
                _excelWorkbook = _excelApp.Workbooks.Open(
                    _connectionData.ConnectionString, false, _connectionData.ReadOnly, 5,
                    string.IsNullOrEmpty(_connectionData.Password) ? System.Type.Missing : _connectionData.Password,
                    Type.Missing, Type.Missing, XlPlatform.xlWindows, Type.Missing, true, Type.Missing,
                    Type.Missing, false, Type.Missing, Type.Missing);
                // A workbook requested as writable but opened read-only is rejected before Update
                // could try to save it; _excelApp is already set at this point, so only Close
                // releases that Excel instance.
                if (!_connectionData.ReadOnly)
                {
                    if (_excelWorkbook.ReadOnly)
                    {
                        throw new M5DataException("Excel workbook is readonly.");
                    }
                }

            }
            catch (M5DataException)
            {
                throw;
            }
            catch (COMException ex)
            {
                throw new M5DataException("Can't open excel file", ex);
            }
            catch(Exception ex)
            {
                throw new M5DataException("Can't open excel file", ex);
            }
        }

        public void Close()
        {
            try
            {
                if (_excelRange != null)
                {
                    Marshal.ReleaseComObject(_excelRange);
                    _excelRange = null;
                }
                if (_excelWorksheet != null)
                {
                    Marshal.ReleaseComObject(_excelWorksheet);
                    _excelWorksheet = null;
                }
                if (_excelWorkbook != null)
                {
                    // Passing true saves pending changes as the workbook closes.
                    _excelWorkbook.Close(true,System.Type.Missing, System.Type.Missing);
                    Marshal.ReleaseComObject(_excelWorkbook);
                    _excelWorkbook = null;
                }
                if (_excelApp != null)
                {
                    _excelApp.Quit();
                    Marshal.ReleaseComObject(_excelApp);
                    _excelApp = null;
                }
                // Two collections around WaitForPendingFinalizers let the runtime release any
                // remaining COM wrappers so the Excel process can exit.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when releasing fails, so the thread returns to the culture that Open
                // saved.
                Thread.CurrentThread.CurrentCulture = _culInfo;
            }
        }

        [FileIOPermission(SecurityAction.Demand)]
        public void Load()
        {
            try
            {
                // Order matters: LoadColumsName resets the table and sets the worksheet and range
                // that LoadData reads, and CreateSchema needs the filled rows to infer types.
                LoadColumsName();
                LoadData();
                CreateSchema();
            }
            catch(M5DataException)
            {
                throw;
            }
            catch (COMException ex)
            {
                // COM failures while reading get a fixed message; a ThreadAbortException is not
                // wrapped, and the runtime raises it again after its empty handler.
                throw new M5DataException("Can't load data from excel file", ex);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                throw new M5DataException(ex.Message,ex);
            }
        }

        [FileIOPermission(SecurityAction.Demand)]
        public void Update()
        {
            // The worksheet and range exist only after Load or LoadPartialSchema on an opened
            // workbook.
            if (_excelApp == null || _excelWorkbook==null || _excelWorksheet==null || _excelRange==null)
            {
                throw new M5DataException("Can't save file, Excel application not created.");
            }
            int startRow = 0;
            try
            {
                // With a header row, names go into range row 1 and data starts one row lower, so
                // table row 0 lands in range row 2.
                if (_connectionData.UseFirstRowAsHeader)
                {
                    for (int i = 0; i < _dataTable.Columns.Count; i++)
                    {
                        if (_nameExisting.Contains(_dataTable.Columns[i].ColumnName))
                        {
                            _excelRange[1, i + 1] = _dataTable.Columns[i].ColumnName;
                        }
                    }
                    startRow = 1;
                }
                for (int i = 0; i < _dataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < _dataTable.Columns.Count; j++)
                    {
                        // Range indexes are 1-based and relative to the range's top-left cell, and
                        // rows below the range's last row are reachable too, so every table row is
                        // written whatever the range height.
                        _excelRange[i + 1 + startRow, j + 1] = _dataTable.Rows[i][j];
                    }
                }
                _excelWorkbook.Save();
            }
            catch (Exception ex)
            {
                throw new M5DataException(ex.Message,ex);
            }

        }

        public void LoadPartialSchema()
        {
            try
            {
                // Reads header names only: every schema column is typed string and no data rows
                // are read, so Table has columns but no rows.
                LoadColumsName();
                for (int i = 0; i < _dataTable.Columns.Count; i++)
                {
                    _dataSchema.Columns.Add(new DataSchemaColumn(_dataTable.Columns[i].ColumnName, typeof(string), true));
                }
            }
            catch (M5DataException)
            {
                throw;
            }
            catch (COMException ex)
            {
                throw new M5DataException("Can't load data from excel file", ex);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
        }

        public void UpdateSchema()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Needs an open workbook; returns the sheet names in the workbook's order as a read-only
        /// list.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> GetExcelWorkSheets()
        {
            List<string> listWorksheets = new List<string>();
            foreach (Worksheet wSheet in _excelWorkbook.Sheets)
            {
                listWorksheets.Add(wSheet.Name);
            }
            return new ReadOnlyCollection<string>(listWorksheets);
        }

        private int GetExcelWorkSheetsCount()
        {
            return _excelWorkbook.Sheets.Count;
        }
        public System.Data.DataTable Table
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
            get { return _connectionData; }
        }

        #endregion

        #region Private methods 

        private void LoadColumsName()
        {
            // Clearing first keeps a repeated load from adding columns, rows or schema entries on
            // top of the previous ones.
            ClearData();
            //try set worksheet
            if (string.IsNullOrEmpty(_connectionData.WorkSheet))
            {
                // With no sheet name the active sheet is used; a name that does not exist makes
                // the Sheets lookup fail, and Load turns that failure into an M5DataException.
                _excelWorksheet = _excelWorkbook.ActiveSheet as Worksheet;
            }
            else
            {
                _excelWorksheet = _excelWorkbook.Sheets[_connectionData.WorkSheet] as Worksheet;
            }
            //try set range
            if (string.IsNullOrEmpty(_connectionData.Range))
            {
                throw new M5DataException("Range not set");
            }
            // Only the range's top-left cell and column count matter here and in LoadData: "A1:C1"
            // gives three columns, and rows are read downward until a blank one whatever the range
            // height.
            _excelRange = _excelWorksheet.get_Range(_connectionData.Range, System.Type.Missing);
            //load column        
            for (int columnCounter = 0; columnCounter < _excelRange.Columns.Count; columnCounter++)
            {
                Microsoft.Office.Interop.Excel.Range firstRow = (Microsoft.Office.Interop.Excel.Range)(_excelRange[1, columnCounter + 1]);
                // The cell's Value is used when present, otherwise its displayed Text, and Value
                // is turned into text under the current culture.
                string title = (firstRow.get_Value(System.Type.Missing) == null) ? (string)firstRow.Text : firstRow.get_Value(Type.Missing).ToString();
                // Without a header row the first row is data, and the columns are named as in CSV files.
                if (!_connectionData.UseFirstRowAsHeader)
                {
                    title = "Field " + (columnCounter + 1);
                }
                // Empty titles stay out of _nameExisting; when such a column is added, DataTable
                // gives it a default name.
                if (!string.IsNullOrEmpty(title))
                {
                    this._nameExisting.Add(title);
                }

                DataColumn dc = new DataColumn(title);
                // A repeated title, such as two header cells that both read "Name", ends loading
                // with an M5DataException that names it.
                if (_dataTable.Columns.Contains(title))
                {
                    throw new M5DataException("Double column name " + title);
                }
                _dataTable.Columns.Add(dc);
            }
        }

        private void LoadData()
        {
            bool haveRowsInExcelSheet = true;
            // Range row offset of the first data row: 0 without a header, 1 with one, because the
            // header fills the first row.
            int startRowNumber = 0;
            Microsoft.Office.Interop.Excel.Range tempRange;
            if (_connectionData.UseFirstRowAsHeader)
            {
                startRowNumber = 1;
            }
            while (haveRowsInExcelSheet)
            {
                DataRow dataRow = _dataTable.NewRow();
                string rowText = "";
                //loading data from excel to tadlable for each row
                for (int columnCounter = 0; columnCounter < _excelRange.Columns.Count; columnCounter++)
                {
                    tempRange = (Microsoft.Office.Interop.Excel.Range)
                        (_excelRange[startRowNumber + 1, columnCounter + 1]);
                    string cellValue = (tempRange.get_Value(System.Type.Missing) == null) ? (string)tempRange.Text : tempRange.get_Value(Type.Missing).ToString();
                    // Cells are stored as text, so typed values exist only in the schema that
                    // CreateSchema infers.
                    dataRow[columnCounter] = cellValue;
                    rowText += cellValue;
                }
                // A row whose cells all read empty ends the scan and is not added, so rows below
                // the first blank row are not loaded.
                if (String.IsNullOrEmpty(rowText))
                {
                    haveRowsInExcelSheet = false;
                }
                else
                {
                    _dataTable.Rows.Add(dataRow);
                    startRowNumber++;
                }
            }
        }
        private void CreateSchema()
        {
            _dataSchema.Columns.Clear();
            for (int i = 0; i < _dataTable.Columns.Count; i++)
            {
                // Types come from the column's text through DataBaseHelper.GetColumnType, so the
                // values "1" and "2" give Int32, and the column is marked as original.
                _dataSchema.Columns.Add(new DataSchemaColumn(_dataTable.Columns[i].ColumnName, DataBaseHelper.GetColumnType(_dataTable, i), true));
            }
        }
        private void ClearData()
        {
            // Resets the table, the header list and the schema together so they describe the same
            // range.
            _dataTable.Columns.Clear();
            _dataTable.Rows.Clear();
            _dataTable.Clear();
            _nameExisting.Clear();
            _dataSchema.Columns.Clear();
        }


        #endregion
    }
}
