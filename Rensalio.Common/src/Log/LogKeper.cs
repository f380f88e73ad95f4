/*
 * Stores log messages, mail-session records and mailbox names in a SQLite file named log.db in the
 * application's base directory, and reads log rows back as LogMes objects. Init must run first: it
 * creates the one shared connection and the tables, then leaves that connection closed. After
 * that, each operation locks on the connection, opens it, runs its commands and closes it again,
 * so locked calls run one at a time and the connection stays closed between them. Writes arrive
 * through SetLogMes, which sends each message to the Sessions, Mails or LogTable writer according
 * to its TableName. Exceptions raised inside the database work are caught and discarded, so
 * failures do not reach callers.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Collections.Generic;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log.enums;

namespace Rensalio.Common.Log
{
    /// <summary>
    /// Holds one SQLiteConnection shared by all methods; the connection object is also the lock
    /// every locking method takes, and it is open only while one such operation runs.
    /// </summary>
    public sealed class LogKeper
    {
        /// <summary>
        /// Null until Init assigns it, so the methods that lock on it need Init to have run first,
        /// because locking on null throws ArgumentNullException. The attribute hides the field from
        /// debugger variable windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SQLiteConnection _connection = null;

        /// <summary>
        /// Hands out the shared connection as is; code that uses it directly does not take the lock
        /// on it, and the connection is normally closed between operations.
        /// </summary>
        public SQLiteConnection Connection
        {
            get
            {
                return _connection;
            }
        }
        /// <summary>
        /// Builds a connection string such as "Data Source=&lt;base dir&gt;\log.db;Version=3;",
        /// opens the connection, creates any missing tables and then closes it in the finally
        /// block, so later calls always find it closed and open it themselves. Errors while opening
        /// or creating are swallowed.
        /// </summary>
        public void Init()
        {
            try
            {
                try
                {
                    string path = PathHelper.PathToBaseDirectory();
                    // CreateDirectory does nothing when the directory already exists, so calling
                    // Init again does not fail at this step.
                    System.IO.Directory.CreateDirectory(path);
                    var tmppath = System.IO.Path.Combine(path, "log.db");
                    var connectstring = "Data Source=" + tmppath + ";Version=3;";
                    
                    _connection = new SQLiteConnection(connectstring);
                    _connection.Open();
                    // Needs the connection opened just above; the CREATE ... IF NOT EXISTS
                    // statements leave existing tables and their rows untouched.
                    ExecuteCreateTablesCommands();
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
            }
            finally
            {
                // Runs on success too, so the connection ends Init closed.
                _connection.Close();
            }
        }

        /// <summary>
        /// Drops only LogTable, Sessions and Mails; Projects, MailBoxes, Tasks and Actions keep
        /// their rows. The next SetLogMes recreates the dropped tables, because it runs the create
        /// statements before each write. An error stops the remaining drops and is discarded.
        /// </summary>
        public void DropTables()
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();

                    SQLiteCommand cmd = _connection.CreateCommand();
                    cmd.CommandText = "DROP TABLE IF EXISTS LogTable";
                    cmd.ExecuteNonQuery();

                    cmd = _connection.CreateCommand();
                    cmd.CommandText = "DROP TABLE IF EXISTS Sessions";
                    cmd.ExecuteNonQuery();

                    cmd = _connection.CreateCommand();
                    cmd.CommandText = "DROP TABLE IF EXISTS Mails";
                    cmd.ExecuteNonQuery();
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                } 
            }
        }

        /// <summary>
        /// Wraps the name as a double-quoted SQL identifier with embedded quotes doubled, so a name
        /// like a"b becomes "a""b" and is read as one identifier. Because of IF EXISTS, a missing
        /// table is not an error.
        /// </summary>
        public void DropTable(string tableName)
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();

                    SQLiteCommand cmd = _connection.CreateCommand();
                    cmd.CommandText = "DROP TABLE IF EXISTS \"" + tableName.Replace("\"", "\"\"") + "\"";
                    cmd.ExecuteNonQuery();
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                } 
            }
        }

        /// <summary>
        /// Runs seven CREATE TABLE IF NOT EXISTS statements in order on a connection that is
        /// already open; it opens nothing itself, so callers must open first. Each statement does
        /// nothing when its table exists, which lets it run before every write. Types such as
        /// uniqueidentifier and bit are only declared types; the writers below store GUIDs as their
        /// string form and flags as 0 or 1.
        /// </summary>
        private void ExecuteCreateTablesCommands()
        {
            SQLiteCommand cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS LogTable 
                                                        (
                                                            projectId uniqueidentifier,
                                                            mailboxId uniqueidentifier,
                                                            time datetime,
                                                            type Text,
                                                            detail Text,
                                                            information Text
                                                        );";
            cmd.ExecuteNonQuery();

            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Sessions 
                                                        (
                                                            projectId uniqueidentifier,
                                                            mailboxId uniqueidentifier,
                                                            sessionId uniqueidentifier,
                                                            time datetime
                                                        );";
            cmd.ExecuteNonQuery();

            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Mails 
                                                        (
                                                           sessionId uniqueidentifier,
                                                           mailId uniqueidentifier,
                                                           fromField Text,
                                                           subjectField Text,
                                                           deleted bit
                                                        );";
            cmd.ExecuteNonQuery();

            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Projects
                                                         (
                                                          projectId uniqueidentifier,
                                                          projectpath Text
                                                          );";
            cmd.ExecuteNonQuery();

            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS MailBoxes 
                                                        (
                                                          mailboxId uniqueidentifier,
                                                          mailboxname Text
                                                         );";
            cmd.ExecuteNonQuery();

            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Tasks
                                                           (
                                                                sessionId uniqueidentifier,                                                                
                                                                mailId uniqueidentifier,
                                                                taskname Text,
                                                                done bit
                                                           );";
            cmd.ExecuteNonQuery();
            cmd = _connection.CreateCommand();
            cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Actions
                                                           (
                                                                sessionId uniqueidentifier,                                                                
                                                                mailId uniqueidentifier,
                                                                taskname Text,
                                                                actionname Text,
                                                                done bit
                                                           );";
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Returns every LogTable row; there is no ORDER BY, so rows come in whatever order SQLite
        /// yields.
        /// </summary>
        public List<LogMes> GetAllLog()
        {
            var query = "SELECT * FROM LogTable";
            return GetLog(query);
        }

        /// <summary>
        /// Puts the filter into the SQL as a quoted literal instead of a parameter: QuotString
        /// doubles any single quote and wraps the text, so a GUID string g becomes 'g'. The
        /// comparison is against the string form that SetLog stores for mailboxId.
        /// </summary>
        public List<LogMes> GetMailBoxLog(Guid guid)
        {
            var query = "SELECT * FROM LogTable WHERE mailboxId = " + QuotString(guid.ToString());
            return GetLog(query);
        }

        /// <summary>
        /// Runs the given SELECT against LogTable and maps each row into a LogMes. An exception at
        /// any row, such as a type name Enum.Parse cannot match or a cast that fails, ends the
        /// reading and is discarded, so the caller gets the rows read before it, possibly an empty
        /// list.
        /// </summary>
        private List<LogMes> GetLog(string selectQuery)
        {
            var retList = new List<LogMes>();
            lock (_connection)
            {
                try
                {
                    _connection.Open();
                    // The command is disposed at the end of the using block, while the connection
                    // stays open until the finally block closes it.
                    using (var cmd = new SQLiteCommand(_connection))
                    {
                        cmd.CommandText = selectQuery;

                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Reads information by column name; a NULL value becomes an empty
                                // string, because DBNull.ToString returns "".
                                var mes = new LogMes(reader["information"].ToString());
                                mes.MailboxId = (Guid)reader["mailboxId"];
                                mes.ProjectID = (Guid)reader["projectId"];
                                // The stored text must be a LogMessageType member name, which is
                                // what SetLog writes through ToString; Enum.Parse throws on any
                                // other text, and the string cast throws on NULL.
                                mes.LogMessageType = ConvertMessageType((string)reader["type"]);
                                mes.Detail = ConvertLogDetailType((string)reader["detail"]);
                                // Ordinal 2 is the time column in the LogTable schema (projectId,
                                // mailboxId, time, ...), so this read depends on SELECT * keeping
                                // that column order.
                                mes.Time = reader.GetDateTime(2);

                                retList.Add(mes);
                            }
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                } 
            }
            return retList;
        }

        /// <summary>
        /// Removes the project's LogTable rows, matching the GUID's string form through a named
        /// parameter; Sessions and the other tables are not touched.
        /// </summary>
        public void DeleteProject(Guid guid)
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();
                    // CreateParam yields "@projectId" for both the parameter name and the
                    // placeholder in the SQL, so the two match.
                    var parameter = new SQLiteParameter(CreateParam("projectId"), DbType.AnsiString);
                    parameter.Value = guid.ToString();

                    var cmd = _connection.CreateCommand();
                    cmd.CommandText = "DELETE FROM LogTable" +
                                      " WHERE " + "projectId" + " = " + CreateParam("projectId");
                    cmd.Parameters.Add(parameter);
                    cmd.ExecuteNonQuery(); 
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                } 
            }
        }

        /// <summary>
        /// Removes only the mailbox's LogTable rows; DeleteMailBoxFromDataBase also clears
        /// Sessions.
        /// </summary>
        public void DeleteMailBox(Guid guid)
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();

                    SQLiteCommand cmd = _connection.CreateCommand();
                    var parameter = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
                    parameter.Value = guid.ToString();
                    // The parameter can be added before CommandText is set, because parameters are
                    // bound when the command executes.
                    cmd.Parameters.Add(parameter);
                    cmd.CommandText = "DELETE FROM " + "LogTable" +
                                        " WHERE " + "mailboxId" + " = " + CreateParam("mailboxId");
                    cmd.ExecuteNonQuery(); 
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                }
            }
        }

        /// <summary>
        /// Has the event-handler shape: the sender is ignored, and the LogMes carried in the event
        /// args is written through SetLogMes.
        /// </summary>
        public void LoggerWrite(Object o, LogEventArgs arg)
        {
            SetLogMes(arg.LogMes);
        }

        /// <summary>
        /// Writes one message under the lock: it opens the connection, recreates any missing
        /// tables, then routes the message by table name. The nested calls find the connection
        /// already open, so CheckMailboxLogName leaves it open and this finally block is the one
        /// that closes it. Close sits in its own try so that a failure there cannot escape.
        /// </summary>
        public void SetLogMes(LogMes mes)
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();
                    // Running the create statements on every write brings back tables removed by
                    // DropTables or DropTable before the insert runs.
                    ExecuteCreateTablesCommands();
                    SetLogToTable(mes);
                    
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    try
                    {
                        _connection.Close();
                    }
                    catch (Exception)
                    {
                    }
                }   
            }
        }

        /// <summary>
        /// Picks the target table from TableName: "Sessions" and "Mails" go to their own writers,
        /// and any other value, null included, falls through to LogTable. The same LogMes is passed
        /// where the session and mail info interfaces are expected.
        /// </summary>
        private void SetLogToTable(LogMes mes)
        {
            switch (mes.TableName)
            {
                case "Sessions":
                    SetSessionLine(mes);
                    break;
                case "Mails":
                    SetMailsLine(mes);
                    break;
                default:
                    SetLog(mes);
                    break;
            }
        }

        /// <summary>
        /// First makes sure MailBoxes holds a row with the current mailbox name, then inserts a new
        /// Sessions row. There is no duplicate check, so repeated calls add repeated rows. A
        /// failure in the mailbox step is swallowed inside CheckMailboxLogName, and the insert
        /// still runs.
        /// </summary>
        private void SetSessionLine(Interfaces.IReportSessionInfo info)
        {
            // Runs inside SetLogMes's lock; Monitor lets the same thread enter the lock again, so
            // CheckMailboxLogName does not block here.
            UpdateData(info);
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO Sessions ( ");
            sb.Append("projectId , mailboxId , sessionId , time) ");
            sb.Append("VALUES ( ");
            sb.Append(CreateParam("projectId") + " , ");
            sb.Append(CreateParam("mailboxId") + " , ");
            sb.Append(CreateParam("sessionId") + " , ");
            sb.Append(CreateParam("time") + " ); ");

            // Four parameters, one for each placeholder above; GUIDs are bound as their string
            // form and time as a DateTime.
            var param = new SQLiteParameter[4];
            param[0] = new SQLiteParameter(CreateParam("projectId"), DbType.AnsiString);
            param[0].Value = info.ProjectID.ToString();

            param[1] = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
            param[1].Value = info.MailboxId.ToString();

            param[2] = new SQLiteParameter(CreateParam("sessionId"), DbType.AnsiString);
            param[2].Value = info.SessionID.ToString();

            param[3] = new SQLiteParameter(CreateParam("time"), DbType.DateTime);
            param[3].Value = info.Time;

            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), _connection);
            cmd.Parameters.AddRange(param);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Two cases on LogAction: Insert adds a Mails row with deleted set to 0; any other action
        /// only updates the deleted flag of rows that match both sessionId and mailId, and changes
        /// nothing when no row matches.
        /// </summary>
        private void SetMailsLine(Interfaces.IReportMailInfo info)
        {
            var sb = new StringBuilder();
            SQLiteParameter[] param;
            if (info.LogAction == LogAction.Insert)
            {
                param = new SQLiteParameter[5];
                param[0] = new SQLiteParameter(CreateParam("sessionId"), DbType.AnsiString);
                param[0].Value = info.SessionID.ToString();

                param[1] = new SQLiteParameter(CreateParam("mailId"), DbType.AnsiString);
                param[1].Value = info.MailID.ToString();

                param[2] = new SQLiteParameter(CreateParam("fromField"), DbType.String);
                param[2].Value = info.From;

                param[3] = new SQLiteParameter(CreateParam("subjectField"), DbType.String);
                param[3].Value = info.Subject;

                // Every new mail row starts as not deleted; the update branch later sets the flag
                // to 1 or 0 from Deleted.
                param[4] = new SQLiteParameter(CreateParam("deleted"), DbType.SByte);
                param[4].Value = 0;


                sb.Append("INSERT INTO Mails ( ");
                sb.Append("sessionId , ");
                sb.Append("mailId , ");
                sb.Append("fromField , ");
                sb.Append("subjectField , ");
                sb.Append("deleted");
                sb.Append(") VALUES ( ");
                sb.Append(CreateParam("sessionId") + " , ");
                sb.Append(CreateParam("mailId") + " , ");
                sb.Append(CreateParam("fromField") + " , ");
                sb.Append(CreateParam("subjectField") + " , ");
                sb.Append(CreateParam("deleted"));
                sb.Append(" );");
            }
            else
            {
                param = new SQLiteParameter[3];
                param[0] = new SQLiteParameter(CreateParam("sessionId"), DbType.AnsiString);
                param[0].Value = info.SessionID.ToString();

                param[1] = new SQLiteParameter(CreateParam("mailId"), DbType.AnsiString);
                param[1].Value = info.MailID.ToString();

                param[2] = new SQLiteParameter(CreateParam("deleted"), DbType.SByte);
                // Maps true to 1 and false to 0.
                param[2].Value = info.Deleted ? 1 : 0;
                

                sb.Append("UPDATE Mails");
                sb.Append(" SET deleted" +
                                        " = " + CreateParam("deleted"));
                sb.Append(" WHERE ");
                sb.Append("sessionId = " + CreateParam("sessionId") + " AND ");
                sb.Append("mailId = " + CreateParam("mailId"));
            }

            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), _connection);
            cmd.Parameters.AddRange(param);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one LogTable row. Enum values are stored by member name through ToString, which
        /// is the form GetLog parses back with Enum.Parse.
        /// </summary>
        private void SetLog(LogMes mes)
        {
            var sb = new StringBuilder();
            SQLiteParameter[] param = new SQLiteParameter[6];
            param[0] = new SQLiteParameter(CreateParam("projectId"), DbType.AnsiString);
            param[0].Value = mes.ProjectID.ToString();

            param[1] = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
            param[1].Value = mes.MailboxId.ToString();

            param[2] = new SQLiteParameter(CreateParam("time"), DbType.DateTime);
            param[2].Value = mes.Time;

            param[3] = new SQLiteParameter(CreateParam("type"), DbType.String);
            param[3].Value = ConvertMessageType(mes.LogMessageType);

            param[4] = new SQLiteParameter(CreateParam("detail"), DbType.String);
            param[4].Value = ConvertLogDetailType(mes.Detail);

            param[5] = new SQLiteParameter(CreateParam("information"), DbType.String);
            // Goes into information, which GetLog passes back as the LogMes constructor argument.
            param[5].Value = mes.Message;


            sb.Append("INSERT INTO " + "LogTable" + " ( ");
            sb.Append("projectId , ");
            sb.Append("mailboxId , ");
            sb.Append("time , ");
            sb.Append("type , ");
            sb.Append("detail , ");
            sb.Append("information");
            sb.Append(" ) VALUES ( ");
            sb.Append(CreateParam("projectId") + " , ");
            sb.Append(CreateParam("mailboxId") + " , ");
            sb.Append(CreateParam("time") + " , ");
            sb.Append(CreateParam("type") + " , ");
            sb.Append(CreateParam("detail") + " , ");
            sb.Append(CreateParam("information") + "  )");

            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), _connection);
            cmd.Parameters.AddRange(param);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only forwards to SetMailBoxLine.
        /// </summary>
        private void UpdateData(Interfaces.IReportSessionInfo info)
        {
            SetMailBoxLine(info);
        }


        /// <summary>
        /// Deletes the mailbox's LogTable rows and then its Sessions rows; MailBoxes and Mails rows
        /// stay. A failure in the first delete skips the second.
        /// </summary>
        public void DeleteMailBoxFromDataBase(Guid guid)
        {
            lock (_connection)
            {
                try
                {
                    _connection.Open();
                    SQLiteCommand cmd = _connection.CreateCommand();
                    var param = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
                    param.Value = guid.ToString();
                    cmd.Parameters.Add(param);
                    cmd.CommandText = "DELETE FROM " + "LogTable" +
                                        " WHERE " + "mailboxId" + " = " + CreateParam("mailboxId");
                    cmd.ExecuteNonQuery();
                    // Reuses the same command and its @mailboxId parameter and changes only the
                    // text, so the bound GUID still applies.
                    cmd.CommandText = "DELETE FROM " + "Sessions" + " WHERE " + "mailboxId" + " = " + CreateParam("mailboxId");

                    cmd.ExecuteNonQuery();
                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    _connection.Close();
                } 
            }
        }

        /// <summary>
        /// Takes the name and id from the session info and hands them to CheckMailboxLogName.
        /// </summary>
        public void SetMailBoxLine(Interfaces.IReportSessionInfo info)
        {
            CheckMailboxLogName(info.MailBoxName, info.MailboxId);
        }

        /// <summary>
        /// Keeps MailBoxes in step with the given name. With no row for the id, it inserts one;
        /// with a row, it compares the names and updates only when they differ. It opens the
        /// connection only when it finds it closed, and closes it only in that case, so inside
        /// SetLogMes the caller's open connection stays open.
        /// </summary>
        public void CheckMailboxLogName(string name, Guid id)
        {
            lock (_connection)
            {
                bool isNeedToclose = false;
                try
                {
                    // isNeedToclose records whether this call opened the connection; the finally
                    // block relies on it.
                    if (_connection.State == ConnectionState.Closed)
                    {
                        _connection.Open();
                        isNeedToclose = true;
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM " + "MailBoxes" + " WHERE " + "mailboxId" + " = ");
                    sb.Append(CreateParam("mailboxId"));
                    var param = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
                    param.Value = id.ToString();

                    using (var commandForCheck = new SQLiteCommand(sb.ToString(), _connection))
                    {
                        commandForCheck.Parameters.Add(param);

                        using (var reader = commandForCheck.ExecuteReader())
                        {
                            // Only the first matching row is looked at, and both branches return
                            // after it, so any further rows with the same id are ignored.
                            while (reader.Read())
                            {
                                // A NULL mailboxname is read as "", so a stored NULL and an empty
                                // new name count as equal.
                                var pname = reader["mailboxname"].GetType() == typeof(DBNull) ? "" : (string)reader["mailboxname"];
                                // Closed before the update so that no reader is still open on the
                                // connection while the UPDATE runs.
                                reader.Close();
                                if (pname != name)
                                {
                                    UpdateMailboxName(name, id.ToString());
                                    // Returning passes through the finally block, which closes the
                                    // connection only if this call opened it.
                                    return;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            reader.Close();
                        }
                    }
                    // Reached only when the SELECT returned no row.
                    CreateNewMailboxLog(name, id);

                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (isNeedToclose && _connection.State == ConnectionState.Open)
                        _connection.Close();

                }
            }
        }

        public void UpdateMailboxName(Interfaces.IReportSessionInfo info)
        {
            UpdateMailboxName(info.MailBoxName, info.MailboxId.ToString());
		}

        /// <summary>
        /// Sets the name on every MailBoxes row with this id; mailboxId is the GUID's string form,
        /// as the other writers store it. Like CheckMailboxLogName, it opens and closes the
        /// connection only when it found it closed, so it can run inside a caller that already
        /// opened it.
        /// </summary>
        public void UpdateMailboxName(string newName, string mailboxId)
        {
            lock (_connection)
            { 
                bool isNeedToclose = false;
                try
                {
                    if (_connection.State == ConnectionState.Closed)
                    {
                        _connection.Open();
                        isNeedToclose = true;
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append("UPDATE " + "MailBoxes");
                    sb.Append(" SET mailboxname" +
                                            " = " + CreateParam("mailboxname"));
                    sb.Append(" WHERE ");
                    sb.Append("mailboxId" + " = " + CreateParam("mailboxId"));

                    var nameParam = new SQLiteParameter(CreateParam("mailboxname"), DbType.String);
                    nameParam.Value = newName;
                    var idParam = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
                    idParam.Value = mailboxId;

                    SQLiteCommand cmd = _connection.CreateCommand();
                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Add(nameParam);
                    cmd.Parameters.Add(idParam);

                    cmd.ExecuteNonQuery();


                }
                catch (InvalidOperationException)
                {
                }
                catch (SQLiteException)
                {
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (isNeedToclose && _connection.State == ConnectionState.Open)
                        _connection.Close();
                }
            }
        }

        /// <summary>
        /// Takes no lock and opens nothing itself; it depends on CheckMailboxLogName holding the
        /// lock with the connection open.
        /// </summary>
        private void CreateNewMailboxLog(string name, Guid id)
        {
            var idParam = new SQLiteParameter(CreateParam("mailboxId"), DbType.AnsiString);
            idParam.Value = id.ToString();
            var nameParam = new SQLiteParameter(CreateParam("mailboxname"), DbType.String);
            nameParam.Value = name;
            var param = new SQLiteParameter[2];
            param[0] = idParam;
            param[1] = nameParam;

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO " + "MailBoxes" + " ( ");
            sb.Append("mailboxId , ");
            sb.Append("mailboxname");
            sb.Append(" ) VALUES ( ");
            sb.Append(CreateParam("mailboxId") + " , ");
            sb.Append(CreateParam("mailboxname") + " ); ");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), _connection);
            cmd.Parameters.AddRange(param);
            cmd.ExecuteNonQuery();
        }


        #region Private methods
        private static string CreateParam(string str)
        {
            return "@" + str;
        }

        /// <summary>
        /// Escapes text for a single-quoted SQL literal by doubling quotes, so it's becomes
        /// 'it''s'.
        /// </summary>
        private static string QuotString(string str)
        {
            str = str.Replace("'", "''");
            return "'" + str + "'";
        }

        /// <summary>
        /// The four converters below map enums to and from their member names; the string overloads
        /// throw on text that names no member.
        /// </summary>
        private static string ConvertMessageType(LogMessageType type)
        {
            return type.ToString();
        }

        private static LogMessageType ConvertMessageType(string str)
        {
            return (LogMessageType)Enum.Parse(typeof(LogMessageType), str);
        }

        private static string ConvertLogDetailType(LogDetail detail)
        {
            return detail.ToString();
        }

        private static LogDetail ConvertLogDetailType(string str)
        {
            return (LogDetail)Enum.Parse(typeof(LogDetail), str);
        }

        #endregion

    }
}
