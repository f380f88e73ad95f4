/*
 * Holds the names and SQL text for the log database file log.db: table names, column names, create
 * statements for seven tables, and command prefixes. The create statements use IF NOT EXISTS and
 * the drop prefix uses IF EXISTS, so running them against a database that already has, or lacks, a
 * table does not fail. sessionId links Sessions to Mails, Tasks and Actions, while projectId and
 * mailboxId link LogTable and Sessions to Projects and MailBoxes.
 */
using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log.HelperTypes
{
    public static class LogHelper
    {
     
        // Base fields
        public  const string BASENAME="log.db";        // Base file name

        // Tables fields
        public const string TABLE_NAME_LOG = "LogTable";
        /// <summary>
        /// These table names repeat the names written out inside the COMMAND_CREATE_TABLE_*
        /// statements, so renaming a table means changing both places.
        /// </summary>
        public const string TABLE_SESSIONS = "Sessions";
        public const string TABLE_MAILS = "Mails";
        public const string TABLE_MAILBOXES = "MailBoxes";
        public const string TABLE_PROJECTS = "Projects";
        public const string TABLE_TASKS = "Tasks";
        public const string TABLE_ACTIONS = "Actions";

        // Common fields
        public const string PROJECTID = "projectId";
        /// <summary>
        /// Each column constant holds the exact column text, and some differ from the constant's
        /// name: MAIL_RES holds mailCount, FROM holds fromField and SUBJECT holds subjectField.
        /// </summary>
        public const string MAILBOXID = "mailboxId";
        public const string SESSIONID = "sessionId";
        public const string MAIL_RES = "mailCount";
        public const string MAIL_DEL = "mailDeleteCount";
        public const string TIME = "time";
        public const string MAILBOXNAME = "mailboxname";
        public const string MAILBOXTYPE = "mailboxtype";
        public const string PROJECTPATH = "projectpath";
        public const string DONE = "done";
        public const string TASKNAME = "taskname";
        public const string ACTIONNAME = "actionname";
        public const string MAILID = "mailId";
        public const string FROM = "fromField";
        public const string SUBJECT = "subjectField";
        public const string DELETED = "deleted";

        /// <summary>
        /// TYPE, DETAIL and INFORMATION name the three Text columns of LogTable.
        /// </summary>
        public const string TYPE="type";
        public const string DETAIL="detail";
        public const string INFORMATION = "information";

        // Create commands
        public const string COMMAND_CREATE_TABLE_LOG = @"CREATE TABLE IF NOT EXISTS LogTable 
                                                        (
                                                            projectId uniqueidentifier,
                                                            mailboxId uniqueidentifier,
                                                            time datetime,
                                                            type Text,
                                                            detail Text,
                                                            information Text
                                                        );";
        
        /// <summary>
        /// Each Sessions row ties one sessionId to its projectId, mailboxId and time.
        /// </summary>
        public const string COMMAND_CREATE_TABLE_SESSTION = @"CREATE TABLE IF NOT EXISTS Sessions 
                                                        (
                                                            projectId uniqueidentifier,
                                                            mailboxId uniqueidentifier,
                                                            sessionId uniqueidentifier,
                                                            time datetime
                                                        );";

        /// <summary>
        /// Mails rows belong to a session through sessionId, and deleted is a bit column.
        /// </summary>
        public const string COMMAND_CREATE_TABLE_MAILS = @"CREATE TABLE IF NOT EXISTS Mails 
                                                        (
                                                           sessionId uniqueidentifier,
                                                           mailId uniqueidentifier,
                                                           fromField Text,
                                                           subjectField Text,
                                                           deleted bit
                                                        );";

        public const string COMMAND_CREATE_TABLE_MAILBOXES = @"CREATE TABLE IF NOT EXISTS MailBoxes 
                                                        (
                                                          mailboxId uniqueidentifier,
                                                          mailboxname Text
                                                         );";

        /// <summary>
        /// Projects and MailBoxes each map an id to one text column, a path or a name.
        /// </summary>
        public const string COMMAND_CREATE_TABLE_PROJECTS = @"CREATE TABLE IF NOT EXISTS Projects
                                                         (
                                                          projectId uniqueidentifier,
                                                          projectpath Text
                                                          );";

        /// <summary>
        /// Tasks and Actions rows are keyed by sessionId and mailId. Actions adds an actionname
        /// under a taskname, and done is a bit in both tables.
        /// </summary>
        public const string COMMAND_CREATE_TABLE_TASKS = @"CREATE TABLE IF NOT EXISTS Tasks
                                                           (
                                                                sessionId uniqueidentifier,                                                                
                                                                mailId uniqueidentifier,
                                                                taskname Text,
                                                                done bit
                                                           );";

        public const string COMMAND_CREATE_TABLE_ACTIONS = @"CREATE TABLE IF NOT EXISTS Actions
                                                           (
                                                                sessionId uniqueidentifier,                                                                
                                                                mailId uniqueidentifier,
                                                                taskname Text,
                                                                actionname Text,
                                                                done bit
                                                           );";
        /// <summary>
        /// This is a prefix ending in a space, so a table name can be appended: COMMAND_DROP_TABLE
        /// + TABLE_MAILS gives DROP TABLE IF EXISTS Mails.
        /// </summary>
        public const string COMMAND_DROP_TABLE = "DROP TABLE IF EXISTS ";

        /// <summary>
        /// This is also a prefix: COMMAND_SELECT + TABLE_TASKS gives SELECT * FROM Tasks, which
        /// returns every column of every row.
        /// </summary>
        public const string COMMAND_SELECT = "SELECT * FROM ";

        /// <summary>
        /// This is a prefix only; the caller must append a table name and a parenthesized column
        /// list to make a valid statement.
        /// </summary>
        public const string COMMAND_CREATE_TABLE = "CREATE TABLE IF NOT EXISTS ";

        /// <summary>
        /// This fixed query equals COMMAND_SELECT + TABLE_NAME_LOG; the keyword case differs, but
        /// SQL keywords ignore case.
        /// </summary>
        public const string COMMAND_SELECT_LOG = "Select * FROM LogTable";

        public const string COMMAND_SELECT_SESSIONS = "Select * FROM Sessions";


       


    }
}
