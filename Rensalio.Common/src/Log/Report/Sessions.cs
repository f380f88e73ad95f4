/*
 * Carries one session record as plain mutable properties: two identifiers, a name, a time and two
 * integer counts. Nothing here validates or links the values; the class only holds them for the
 * code that fills and reads it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SQLite;

namespace Rensalio.Common.Log.Report
{
    public sealed class Sessions
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field in the debugger, so only the matching
        /// public property is shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _id = Guid.Empty;
        public Guid SessionID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _mailBoxID = Guid.Empty;
        public Guid MailBoxID
        {
            get { return _mailBoxID; }
            set { _mailBoxID = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mailBoxName = "";
        public string MailBoxName
        {
            get { return _mailBoxName; }
            set { _mailBoxName = value; }
        }

        /// <summary>
        /// _time has no initializer, so CheckTime reads DateTime.MinValue until it is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _time;
        public DateTime CheckTime
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// _mailRes defaults to 0 without an initializer, the same starting value _mailDel gets
        /// explicitly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _mailRes;
        public int MailRes
        {
            get { return _mailRes; }
            set { _mailRes = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _mailDel = 0;
        public int MailDel
        {
            get { return _mailDel; }
            set { _mailDel = value; }
        }

        
    }
}
