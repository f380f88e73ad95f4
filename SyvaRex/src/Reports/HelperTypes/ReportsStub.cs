/*
 * Two small holder types: ReportsStub carries a report type name fixed at construction, and
 * ReportSessionsWraper holds three private strings that start empty and are not exposed.
 */
using Rensalio.Common.Log;
using Rensalio.PopMonger;

namespace SyvaRex.Reports.HelperTypes
{
    /// <summary>
    /// helper class
    /// </summary>
    internal class ReportsStub
    {
        /// <summary>
        /// Report type name
        /// </summary>
        private string _reportType;
        /// <summary>
        /// Read-only; null when the parameterless constructor was used.
        /// </summary>
        public string ReportType
        {
            get { return _reportType; }
        }
        public ReportsStub()
        {
        }
        public ReportsStub(string reportType)
        {
            _reportType = reportType;
        }
    }
    /// <summary>
    /// Helper class
    /// </summary>
    public sealed class ReportSessionsWraper
    {
        public ReportSessionsWraper()
        {
        }
        private string _date = "";
        private string _mailRes = "";
        private string _mailDel = "";
    }
}
