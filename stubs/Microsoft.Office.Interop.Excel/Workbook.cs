// Stand-in for the Workbook of Microsoft.Office.Interop.Excel (Excel is not available here):
// an NPOI workbook held in memory and written back to its file on Save.
using System;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        #region Private fields

        private Workbooks _owner;
        private IWorkbook _book;
        private string _fullName;
        private bool _readOnly;
        private string _password;
        private Sheets _sheets;

        #endregion

        internal Workbook(Workbooks owner, IWorkbook book, string fullName, bool readOnly, string password)
        {
            _owner = owner;
            _book = book;
            _fullName = fullName;
            _readOnly = readOnly;
            _password = password;
            _sheets = new Sheets(book);
        }

        #region Public properties

        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        public string FullName
        {
            get { return _fullName; }
        }

        public Sheets Sheets
        {
            get { return _sheets; }
        }

        public object ActiveSheet
        {
            get { return new Worksheet(_book.GetSheetAt(_book.ActiveSheetIndex)); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Writes the workbook back to the file it was opened from.
        /// </summary>
        public void Save()
        {
            if (_book == null)
            {
                throw new COMException("The workbook is closed.");
            }
            if (_readOnly)
            {
                throw new COMException("'" + _fullName + "' is read-only and can't be saved.");
            }
            if (!string.IsNullOrEmpty(_password))
            {
                throw new COMException("Saving a password-protected workbook is not available here.");
            }
            using (MemoryStream content = new MemoryStream())
            {
                _book.Write(content, true);
                File.WriteAllBytes(_fullName, content.ToArray());
            }
        }

        /// <summary>
        /// Closes the workbook, saving it first when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (_book == null)
            {
                return;
            }
            if (SaveChanges is bool && (bool)SaveChanges && !_readOnly)
            {
                Save();
            }
            _book.Close();
            _book = null;
            _owner.Remove(this);
        }

        #endregion
    }
}
