// Stand-in for the Range of Microsoft.Office.Interop.Excel (Excel is not available here):
// a block of cells of an NPOI sheet. As in Excel, [row, column] counts from the range's top left
// cell (1-based) and may reach past the range's last row or column.
using System;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        #region Private fields

        private ISheet _sheet;
        private int _firstRow;
        private int _firstColumn;
        private int _rows;
        private int _columns;
        private bool _columnsView;

        #endregion

        internal Range(ISheet sheet, int firstRow, int firstColumn, int rows, int columns, bool columnsView)
        {
            _sheet = sheet;
            _firstRow = firstRow;
            _firstColumn = firstColumn;
            _rows = rows;
            _columns = columns;
            _columnsView = columnsView;
        }

        #region Public properties

        /// <summary>
        /// The range's columns; their Count is the number of columns.
        /// </summary>
        public Range Columns
        {
            get { return new Range(_sheet, _firstRow, _firstColumn, _rows, _columns, true); }
        }

        public int Count
        {
            get { return _columnsView ? _columns : _rows * _columns; }
        }

        /// <summary>
        /// The cell at RowIndex, ColumnIndex; setting it sets that cell's value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                return new Range(_sheet, _firstRow + Convert.ToInt32(RowIndex) - 1,
                    _firstColumn + Convert.ToInt32(ColumnIndex) - 1, 1, 1, false);
            }
            set
            {
                SetCellValue(GetCell(_firstRow + Convert.ToInt32(RowIndex) - 1,
                    _firstColumn + Convert.ToInt32(ColumnIndex) - 1, true), value);
            }
        }

        /// <summary>
        /// The displayed text of the top left cell.
        /// </summary>
        public object Text
        {
            get
            {
                ICell cell = GetCell(_firstRow, _firstColumn, false);
                if (cell == null)
                {
                    return string.Empty;
                }
                DataFormatter formatter = new DataFormatter();
                return formatter.FormatCellValue(cell, _sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator());
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The value of the top left cell: null when blank, else string, double, bool or DateTime.
        /// </summary>
        public object get_Value(object RangeValueDataType)
        {
            ICell cell = GetCell(_firstRow, _firstColumn, false);
            if (cell == null)
            {
                return null;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    string text = cell.StringCellValue;
                    return string.IsNullOrEmpty(text) ? null : text;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return cell.DateCellValue;
                    }
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.Error:
                    return (int)cell.ErrorCellValue;
                default:
                    return null;
            }
        }

        #endregion

        #region Private methods

        private ICell GetCell(int row, int column, bool create)
        {
            IRow sheetRow = _sheet.GetRow(row);
            if (sheetRow == null)
            {
                if (!create)
                {
                    return null;
                }
                sheetRow = _sheet.CreateRow(row);
            }
            ICell cell = sheetRow.GetCell(column);
            if (cell == null && create)
            {
                cell = sheetRow.CreateCell(column);
            }
            return cell;
        }

        private static void SetCellValue(ICell cell, object value)
        {
            if (value == null || value is DBNull)
            {
                cell.SetBlank();
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
            }
            else if (value is string || value is char)
            {
                cell.SetCellValue(value.ToString());
            }
            else if (value is IConvertible)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        #endregion
    }
}
