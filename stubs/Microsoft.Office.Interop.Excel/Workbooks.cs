// Stand-in for the Workbooks collection of Microsoft.Office.Interop.Excel (Excel is not available
// here): Open reads a .xls/.xlsx file with NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private List<Workbook> _workbooks = new List<Workbook>();

        /// <summary>
        /// Opens the workbook at Filename. Of the arguments only Filename, ReadOnly and Password are used.
        /// </summary>
        public Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            string path = Path.GetFullPath((string)Filename);
            string password = (Password == null || Password is Missing) ? null : Password.ToString();
            bool readOnly = (ReadOnly is bool) && (bool)ReadOnly;
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                readOnly = true;
            }

            IWorkbook book;
            try
            {
                using (MemoryStream content = new MemoryStream(File.ReadAllBytes(path)))
                {
                    book = WorkbookFactory.Create(content, password, false);
                }
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new COMException("'" + path + "' is not a workbook that can be opened: " + ex.Message, ex);
            }
            Workbook workbook = new Workbook(this, book, path, readOnly, password);
            _workbooks.Add(workbook);
            return workbook;
        }

        public int Count
        {
            get { return _workbooks.Count; }
        }

        internal void Remove(Workbook workbook)
        {
            _workbooks.Remove(workbook);
        }

        internal void CloseAll()
        {
            foreach (Workbook workbook in _workbooks.ToArray())
            {
                workbook.Close(false, Type.Missing, Type.Missing);
            }
        }
    }
}
