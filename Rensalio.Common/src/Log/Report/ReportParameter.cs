using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log.Report
{
    /// <summary>
    /// One input of a report: its caption and the control that shows or takes it.
    /// </summary>
    public class ReportParameter
    {
        private string _caption;
        private object _parametr;
        private ReportParameterType _type;

        public ReportParameter(string caption, object parametr, ReportParameterType type)
        {
            _caption = caption;
            _parametr = parametr;
            _type = type;
        }

        public string Caption
        {
            get { return _caption; }
        }

        public object Parametr
        {
            get { return _parametr; }
        }

        public ReportParameterType Type
        {
            get { return _type; }
        }
    }
}
