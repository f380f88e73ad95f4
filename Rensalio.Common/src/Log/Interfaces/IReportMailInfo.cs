/*
 * Describes one mail report record: mail and session Guids, sender, subject, a deleted flag, and
 * an insert-or-update LogAction.
 */
using System;

using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log.Interfaces
{
    public interface IReportMailInfo
    {
        Guid MailID { get; set; }
        Guid SessionID { get; set; }
        string From { get; set; }
        string Subject { get; set; }
        bool Deleted { get; set; }
        LogAction LogAction { get; set; }

    }
}
