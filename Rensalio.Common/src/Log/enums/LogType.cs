/*
 * Tells a plain log, Log, apart from a log report, LogReport.
 */
using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log.enums
{
    public enum LogType
    {
        Log,
        LogReport
    }
}
