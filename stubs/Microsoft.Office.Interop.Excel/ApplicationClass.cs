// Stand-in for the Excel COM application object of Microsoft.Office.Interop.Excel
// (Excel is not available here). Only the members Rensalio.Data's ExcelDataMapper calls;
// the workbooks are read and written with NPOI.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass
    {
        #region Private fields

        private bool _displayAlerts = true;
        private Workbooks _workbooks = new Workbooks();

        #endregion

        #region Public properties

        public bool DisplayAlerts
        {
            get { return _displayAlerts; }
            set { _displayAlerts = value; }
        }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Quits: closes every open workbook without saving it.
        /// </summary>
        public void Quit()
        {
            _workbooks.CloseAll();
        }

        #endregion
    }

    public enum XlPlatform
    {
        xlMacintosh = 1,
        xlWindows = 2,
        xlMSDOS = 3
    }
}
