// Stand-in for the Sheets collection of Microsoft.Office.Interop.Excel (Excel is not available
// here): the worksheets of an NPOI workbook, by name or by 1-based index.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets : IEnumerable
    {
        private IWorkbook _book;

        internal Sheets(IWorkbook book)
        {
            _book = book;
        }

        public int Count
        {
            get { return _book.NumberOfSheets; }
        }

        public object this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    for (int i = 0; i < _book.NumberOfSheets; i++)
                    {
                        if (string.Equals(_book.GetSheetName(i), (string)Index, StringComparison.OrdinalIgnoreCase))
                        {
                            return new Worksheet(_book.GetSheetAt(i));
                        }
                    }
                }
                else if (Index is int && (int)Index >= 1 && (int)Index <= _book.NumberOfSheets)
                {
                    return new Worksheet(_book.GetSheetAt((int)Index - 1));
                }
                throw new COMException("Invalid index: no sheet " + Index + ".", unchecked((int)0x8002000B));
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < _book.NumberOfSheets; i++)
            {
                yield return new Worksheet(_book.GetSheetAt(i));
            }
        }
    }
}
