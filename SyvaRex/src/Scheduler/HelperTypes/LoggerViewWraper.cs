using System;
using System.Collections.Generic;
using Rensalio.Common.Log;

namespace SyvaRex.Scheduler.HelperTypes
{
    /// <summary>
    /// The saved log of one scheduled mailbox, as LoggerView shows it.
    /// </summary>
    public sealed class LoggerViewWraper
    {
        private List<LogMes> _list = new List<LogMes>();
        private Guid _mailBox = Guid.Empty;

        /// <summary>
        /// Log messages of the mailbox.
        /// </summary>
        public List<LogMes> List
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// Mailbox (task) id whose log is shown.
        /// </summary>
        public Guid MailBox
        {
            get { return _mailBox; }
            set { _mailBox = value; }
        }
    }
}
