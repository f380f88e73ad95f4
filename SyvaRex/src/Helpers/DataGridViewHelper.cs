/*
 * Static helpers that drop or reapply a DataGridView's current sort; both return early for a null
 * grid or one with no sorted column.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SyvaRex.Helpers
{
    sealed class DataGridViewHelper
    {
        public static void ClearSorting(DataGridView gridView)
        {
            if (gridView == null) return;

            DataGridViewColumn column = gridView.SortedColumn;

            if (column == null)
                return;

            // Switching to NotSortable drops the column's sorted state, and switching back to
            // Automatic lets users sort it again by clicking its header.
            column.SortMode = DataGridViewColumnSortMode.NotSortable;

            column.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        public static void ReSorting(DataGridView gridView)
        {
            if (gridView == null) return;
            if (gridView.SortedColumn == null) return;
            if (gridView.SortOrder == SortOrder.None) return;
            // This re-sorts by the same column and direction, for example after the underlying
            // data changed.
            gridView.Sort(gridView.SortedColumn, ConvertSortOrder(gridView.SortOrder));
        }

        private static ListSortDirection ConvertSortOrder(SortOrder order)
        {
            // Any value other than Ascending, None included, maps to Descending, so callers must
            // exclude None first, as ReSorting does.
            if (order == SortOrder.Ascending)
                return ListSortDirection.Ascending;
            else
                return ListSortDirection.Descending;
        }
    }
}
