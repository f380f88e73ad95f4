// Stand-in for the Worksheet of Microsoft.Office.Interop.Excel (Excel is not available here):
// an NPOI sheet.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private ISheet _sheet;

        internal Worksheet(ISheet sheet)
        {
            _sheet = sheet;
        }

        public string Name
        {
            get { return _sheet.SheetName; }
        }

        /// <summary>
        /// The range given by an A1 reference ("$A$1:$C$1", "A1"), or spanning Cell1 to Cell2.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            string reference = (string)Cell1;
            if (Cell2 != null && !(Cell2 is Missing))
            {
                reference += ":" + (string)Cell2;
            }
            CellRangeAddress area;
            try
            {
                area = CellRangeAddress.ValueOf(reference);
            }
            catch (Exception ex)
            {
                throw new COMException("Invalid range '" + reference + "'.", ex);
            }
            return new Range(_sheet, area.FirstRow, area.FirstColumn,
                area.LastRow - area.FirstRow + 1, area.LastColumn - area.FirstColumn + 1, false);
        }
    }
}
