/*
 * A contract that takes one session's Guid to get its mails; GetMails returns nothing.
 */
using System;

using System.Data.SQLite;
using Rensalio.Common.Log.HelperTypes;
using Rensalio.Common.Log.Interfaces;

namespace Rensalio.Common.Log.Interfaces
{
    public interface IReportMails
    {
        void GetMails(Guid sessionID);
    }
}
