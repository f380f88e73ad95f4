/*
 * An internal contract that returns the list of Sessions for one project and mailbox pair, each
 * given by a Guid.
 */
using System;
using System.Collections.Generic;

using System.Data.SQLite;
using Rensalio.Common.Log.HelperTypes;
using Rensalio.Common.Log.Report;

namespace Rensalio.Common.Log.Interfaces
{
    internal interface IReportSession
    {
        List<Sessions> GetSessions(Guid projectID,Guid mailboxId);

    }
}
