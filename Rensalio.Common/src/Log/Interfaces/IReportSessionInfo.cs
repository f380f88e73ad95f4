/*
 * Describes one session report record: project, session and mailbox Guids, the mailbox name, a
 * time, a deleted flag, and a LogAction marking insert or update.
 */
using System;
using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log.Interfaces
{
    public interface IReportSessionInfo
    {
        Guid ProjectID { get; set; }
        Guid SessionID { get; set; }
        Guid MailboxId { get; set; }
        string MailBoxName { get; set; }
        DateTime Time { get; set; }
        LogAction LogAction { get; set; }
        bool Deleted { get; set; }
    }
}
