using System.Collections.ObjectModel;

namespace Rensalio.Common.Log.Report
{
    /// <summary>
    /// Describes an service that can show reports
    /// </summary>
    public interface IReport
    {

        /// <summary>
        /// Returns report parameters list.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<ReportParameter> Parameters
        { get; }

        /// <summary>
        /// Show report with given parameters and returns Report Result.
        /// </summary>
        object ShowReport(params object[] parameters);

    }

    
}
