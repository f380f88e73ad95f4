/*
 * Produces a per-session mailbox report from the SQLite log. The constructor builds the Windows
 * Forms controls a caller can show to collect the period and the mailbox. ShowReport locks on the
 * assigned Connection and opens it. It then selects the sessions whose time falls in the given
 * range, counts received and deleted mails for each one, and looks up each mailbox name. The
 * connection is closed in finally. The collected Sessions objects go to CreateDataTable, which
 * gives one row per session. Connection must be set before ShowReport is called, and it is opened
 * and closed within each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace Rensalio.Common.Log.Report
{
    /// <summary>
    /// Отчет представляет собой сессии для почтовых ящиков. В отчет входит количество полученных и удаленных писем
    /// за определенную сессию(дату) при checkMail.
    /// </summary>
    public sealed class ReportMailBox : IReport
    {        
        #region Properties

        /// <summary>
        /// Exposed through Connection. ShowReport locks on this object, so a null value makes the
        /// lock throw ArgumentNullException before any query runs.
        /// </summary>
        private SQLiteConnection _connection;
        /// <summary>
        /// Параметр для подключения к журналу
        /// </summary>
        public SQLiteConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        /// <summary>
        /// Filled once in the constructor as label/input pairs. Parameters wraps this same list in
        /// a new read-only view on each get, so callers can read it but cannot add or remove
        /// entries.
        /// </summary>
        private List<ReportParameter> _parametrs = new List<ReportParameter>();
        /// <summary>
        /// Параметры для поиска информации о проэкте.
        /// </summary>
        public ReadOnlyCollection<ReportParameter> Parameters
        {
            get
            {
                return new ReadOnlyCollection<ReportParameter>(_parametrs);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Adds six parameters in a fixed order: From label, From date picker, To label, To date
        /// picker, Mailbox label, Mailbox combo box. Each label shares its caption with the input
        /// that follows it.
        /// </summary>
        public ReportMailBox()
        {
            Label fromLabel = new Label();
            fromLabel.Text = "From:";
            _parametrs.Add(new ReportParameter(
                "From:",
                fromLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            DateTimePicker fromDatePicker = new DateTimePicker();
            fromDatePicker.MaxDate = new DateTime(2050, 12, 31, 0, 0, 0, 0);
            fromDatePicker.MinDate = new DateTime(2001, 1, 1, 0, 0, 0, 0);

            _parametrs.Add(new ReportParameter(
                "From:",
                fromDatePicker,
                Rensalio.Common.Log.enums.ReportParameterType.Date));

            Label toLabel = new Label();
            toLabel.Text = "To:";
            _parametrs.Add(new ReportParameter(
                "To:",
                toLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            DateTimePicker toDatePicker = new DateTimePicker();
            toDatePicker.MaxDate = new DateTime(2050, 12, 31, 0, 0, 0, 0);
            toDatePicker.MinDate = new DateTime(2001, 1, 1, 0, 0, 0, 0);
            _parametrs.Add(new ReportParameter(
                "To:",
                toDatePicker,
                Rensalio.Common.Log.enums.ReportParameterType.Date));

            Label mailBoxLabel = new Label();
            mailBoxLabel.Text = "Mailbox:";
            _parametrs.Add(new ReportParameter(
                "Mailbox:",
                mailBoxLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            ComboBox comboBox = new ComboBox();
            // DropDownList lets the user only pick one of the combo's items, not type a mailbox.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _parametrs.Add(new ReportParameter(
                "Mailbox:",
                comboBox,
                Rensalio.Common.Log.enums.ReportParameterType.List));
        }
        #endregion

        /// <summary>
        /// Показ отчета.
        /// </summary>
        /// <param name="parameters">Набор параметров.</param>
        public object ShowReport(params object[] parameters)
        {
            // Runs that share one connection object go one at a time; the lock is held through the
            // open, all queries, the close and the building of the table.
            lock (_connection)
            {
                DataTable table = new DataTable();
                // Fewer than three arguments returns a table with no columns. The order read is
                // dateFrom, dateTo, then projectId and mailboxId. With exactly three arguments, or
                // five or more, only the date range applies, because the extra filter is added
                // only when the length is exactly 4.
                if (parameters.Length < 3)
                {
                    return table;
                }

                List<Sessions> sessionsList = new List<Sessions>();
                
                try
                {
                    #region Add sessions in this period.
                    _connection.Open();
                    // One command object serves every query in this method, so parameters added to
                    // it stay bound for all later command texts.
                    SQLiteCommand command = new SQLiteCommand(_connection);

                    SQLiteParameter dateFrom = new SQLiteParameter();
                    dateFrom.ParameterName = "dateFrom";
                    dateFrom.DbType = System.Data.DbType.DateTime;
                    dateFrom.Value = parameters[0];

                    SQLiteParameter dateTo = new SQLiteParameter();
                    dateTo.ParameterName = "dateTo";
                    dateTo.DbType = System.Data.DbType.DateTime;
                    dateTo.Value = parameters[1];

                    command.Parameters.Add(dateFrom);
                    command.Parameters.Add(dateTo);

                    System.Text.StringBuilder query = new System.Text.StringBuilder();
                    query.Append("SELECT * FROM Sessions");
                    query.Append(" WHERE ");
                    // Both bounds are inclusive: a session whose time equals either @dateFrom or
                    // @dateTo is included.
                    query.Append(string.Concat("time", " >= ", "@dateFrom", " AND "));
                    query.Append(string.Concat("time", " <= ", "@dateTo"));

                    //Если рассматриваю проэкты.
                    if (parameters.Length == 4)
                    {
                        query.Append(" AND projectId = @projectId AND ");
                        query.Append("mailboxId = @mailboxId");
                        // Both ids are bound as their ToString() text.
                        command.Parameters.AddWithValue("projectId", parameters[2].ToString());
                        command.Parameters.AddWithValue("mailboxId", parameters[3].ToString());
                    }

                    command.CommandText = query.ToString();
                    SQLiteDataReader dataReader = command.ExecuteReader();

                    while (dataReader.Read())
                    {
                        Sessions session = new Sessions();
                        // A NULL id becomes Guid.Empty rather than causing a cast exception.
                        session.SessionID = dataReader["sessionId"].GetType() == typeof(DBNull) ? Guid.Empty : (Guid)(dataReader["sessionId"]);
                        session.MailBoxID = dataReader["mailboxId"].GetType() == typeof(DBNull) ? Guid.Empty : (Guid)(dataReader["mailboxId"]);
                        // CheckTime is read by ordinal 3, so this depends on the column order of
                        // Sessions as returned by SELECT *.
                        session.CheckTime = dataReader.GetDateTime(3);
                        sessionsList.Add(session);
                    }
                    dataReader.Close();
                    #endregion

                    #region Add count mails for sessions.
                    SQLiteParameter sessionParameter = new SQLiteParameter();
                    sessionParameter.ParameterName = "sessionId";
                    // Added once; each iteration only changes its Value, and both count queries
                    // below read it.
                    command.Parameters.Add(sessionParameter);

                    for (int i = 0; i < sessionsList.Count; i++)
                    {
                        sessionParameter.Value = sessionsList[i].SessionID.ToString();

                        // GROUP BY over a single session gives one row, or no row when the session
                        // has no mails. In that case the read loop never runs, and MailRes keeps
                        // the value the Sessions object already had.
                        command.CommandText = "SELECT Count(*) as mailRes\r\n" +
                                                "FROM Sessions , Mails\r\n" +
                                                "WHERE Sessions.sessionId = Mails.sessionId AND Sessions.sessionId = @sessionId\r\n" +
                                                "GROUP BY Sessions.sessionId";

                        dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            sessionsList[i].MailRes = dataReader["mailRes"].GetType() == typeof(DBNull) ? 0 : dataReader.GetInt32(0);
                        }
                        dataReader.Close();

                        // The same count, limited to mails whose deleted column equals '1'. For
                        // example, five mails of which two are marked deleted give MailRes 5 and
                        // MailDel 2.
                        command.CommandText = "SELECT Count(*) as mailDel\r\n" +
                                                "FROM Sessions , Mails\r\n" +
                                                "WHERE Sessions.sessionId = Mails.sessionId AND Sessions.sessionId = @sessionId AND Mails.deleted = '1' \r\n" +
                                                "GROUP BY Sessions.sessionId";

                        dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            sessionsList[i].MailDel = dataReader["mailDel"].GetType() == typeof(DBNull) ? 0 : dataReader.GetInt32(0);
                        }
                        dataReader.Close();
                    }
                    #endregion

                    #region Add mailbox names.
                    SQLiteParameter sessionMailBoxParameter = new SQLiteParameter();
                    sessionMailBoxParameter.ParameterName = "sessionMailboxId";
                    command.Parameters.Add(sessionMailBoxParameter);

                    for (int i = 0; i < sessionsList.Count; i++)
                    {
                        sessionMailBoxParameter.Value = sessionsList[i].MailBoxID.ToString();
                        // If no MailBoxes row matches, MailBoxName is left as it was; if several
                        // match, the last one read wins. A NULL name becomes an empty string.
                        command.CommandText = "SELECT * FROM MailBoxes WHERE mailboxId = @sessionMailboxId";
                        dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            sessionsList[i].MailBoxName = dataReader["mailboxname"].GetType() == typeof(DBNull) ? "" : (string)(dataReader["mailboxname"]);
                        }
                        dataReader.Close();
                    }
                    #endregion

                }
                catch (System.Exception){}
                finally
                {
                    // Runs whether the queries succeed or an exception was swallowed by the empty
                    // catch, so the connection is closed on every path through the try.
                    _connection.Close();
                }

                // Built from whatever sessions were collected before any failure, so a failure
                // partway still returns the columns with the rows gathered so far.
                table = CreateDataTable(sessionsList);

                return table;
            }
        }
        #region Help methods
        /// <summary>
        /// Gives four columns: Mailbox with the default string type, Date as DateTime, and Received
        /// and Deleted as Int32. It adds one row per session in list order; an empty list gives the
        /// columns with no rows.
        /// </summary>
        private DataTable CreateDataTable(List<Sessions> list)
        {
            DataTable dataTable = new DataTable();

            DataColumn dataColumn = new DataColumn("Mailbox");
            dataColumn.Caption = "Mailbox";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("Date");
            dataColumn.Caption = "Date";
            dataColumn.DataType = typeof(System.DateTime);
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("Received");
            dataColumn.Caption = "Received";
            dataColumn.DataType = typeof(System.Int32);
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("Deleted");
            dataColumn.Caption = "Deleted";
            dataColumn.DataType = typeof(System.Int32);
            dataTable.Columns.Add(dataColumn);

            for (int i = 0; i < list.Count; i++)
            {
                DataRow row = dataTable.NewRow();
                row["Mailbox"] = list[i].MailBoxName;
                row["Date"] = list[i].CheckTime;
                row["Received"] = list[i].MailRes;
                row["Deleted"] = list[i].MailDel;
                dataTable.Rows.Add(row);
            }
            

            return dataTable;
        }

        #endregion
    }
}
