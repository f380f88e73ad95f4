/*
 * Writes error entries to the Windows Application event log under a fixed source name; both
 * overloads catch any exception, so a logging failure does not reach the caller.
 */
using System;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// Summary description for SystemLog.
    /// </summary>
    public static class SystemLog
    {
		/// <summary>
		/// If this source is not registered and cannot be created, WriteEntry throws and the entry
		/// is silently lost.
		/// </summary>
		const string SOURSE = "Rensalio PopMonger";
        public static void WriteToLog(string str)
        { 
            try
            {
                using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application"))
                {
                    log.Source = SOURSE;
                    log.WriteEntry(str, System.Diagnostics.EventLogEntryType.Error);
                }
            }

            catch (Exception){}
        }

        /// <summary>
        /// Writes the exception to the event log
        /// </summary>
        public static void WriteToLog(Exception ex)
        {
            try
            {
                using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application"))
                {
                    log.Source = SOURSE;
                    // The entry joins the message, a "Stack trace:" label and the stack trace with
                    // newlines; a null ex throws here and is caught like other failures.
                    log.WriteEntry(ex.Message + Environment.NewLine +  "Stack trace:" + Environment.NewLine + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception) { }
        }
    }
}
