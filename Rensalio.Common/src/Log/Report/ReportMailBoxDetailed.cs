/*
 * Defines the parameter controls for a detailed per-mailbox report and runs its SQLite query
 * against the assigned Connection. The constructor lays out label/input pairs for mailbox, period,
 * subject and sender email. ShowReport takes the mailbox id and the date range, then locks and
 * opens the connection. It joins Sessions with Mails for that mailbox and period and collects one
 * Sessions object per joined row. In finally it disposes the reader and command and closes the
 * connection, before CreateTable builds the returned table. Unlike ReportMailBox, any exception
 * here is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Data.SQLite;

namespace Rensalio.Common.Log.Report
{
    public class ReportMailBoxDetailed : IReport
    {
        #region Properties

        /// <summary>
        /// Hidden from the debugger's variable windows, so inspect it through Connection.
        /// ShowReport locks on this object, so it must be set first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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
        /// Holds ten entries added by the constructor; Parameters wraps this list in a new
        /// read-only view on each get.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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
        /// Pairs come in this order: Mailbox label and combo box, From label and date picker, To
        /// label and date picker, Subject label and text box, Sender email label and text box.
        /// These date pickers keep their default range, unlike the ones in ReportMailBox.
        /// </summary>
        public ReportMailBoxDetailed()
        {
            Label mailBoxLabel = new Label();
            mailBoxLabel.Text = "Mailbox:";
            _parametrs.Add(new ReportParameter(
                "Mailbox:",
                mailBoxLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _parametrs.Add(new ReportParameter(
                "Mailbox:",
                comboBox,
                Rensalio.Common.Log.enums.ReportParameterType.List));

            Label fromLabel = new Label();
            fromLabel.Text = "From:";
            _parametrs.Add(new ReportParameter(
                "From:",
                fromLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            _parametrs.Add(new ReportParameter(
                "From:",
                new DateTimePicker(),
                Rensalio.Common.Log.enums.ReportParameterType.Date));

            Label toLabel = new Label();
            toLabel.Text = "To:";
            _parametrs.Add(new ReportParameter(
                "To:",
                toLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            _parametrs.Add(new ReportParameter(
                "To:",
                new DateTimePicker(),
                Rensalio.Common.Log.enums.ReportParameterType.Date));

            Label subjectLabel = new Label();
            subjectLabel.Text = "Subject:";
            _parametrs.Add(new ReportParameter(
                "Subject:",
                subjectLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            _parametrs.Add(new ReportParameter(
                "Subject:",
                new TextBox(),
                Rensalio.Common.Log.enums.ReportParameterType.Text));

            Label senderEmailLabel = new Label();
            senderEmailLabel.Text = "Sender email:";
            _parametrs.Add(new ReportParameter(
                "Sender email:",
                senderEmailLabel,
                Rensalio.Common.Log.enums.ReportParameterType.Label));

            _parametrs.Add(new ReportParameter(
                "Sender email:",
                new TextBox(),
                Rensalio.Common.Log.enums.ReportParameterType.Text));

        }
        #endregion

        /// <summary>
        /// Показ отчета.
        /// </summary>
        /// <param name="parameters">Набор параметров.</param>
        public object ShowReport(params object[] parameters)
        {
            // Holds the connection object for the whole run, so concurrent calls on reports
            // sharing it run one at a time.
            lock (_connection)
            {

                DataTable table = new DataTable();
                // Fewer than three arguments returns an empty table. Arguments are read as [0]
                // mailbox id, [1] dateFrom and [2] dateTo; anything after these is ignored.
                if (parameters.Length < 3)
                {
                    return table;
                }

                List<Sessions> sessionsList = new List<Sessions>();
                List<Mails> result = new List<Mails>();
                SQLiteCommand command = null;
                SQLiteDataReader dataReader = null;

                try
                {
                    #region Find sessions.
                    _connection.Open();
                    command = new SQLiteCommand(_connection);

                    SQLiteParameter mailBoxParameter = new SQLiteParameter();
                    mailBoxParameter.ParameterName = "mailID";
                    // Typed as Guid, so parameters[0] is expected to hold a Guid value rather than
                    // text.
                    mailBoxParameter.DbType = System.Data.DbType.Guid;
                    mailBoxParameter.Value = parameters[0];

                    SQLiteParameter dateFrom = new SQLiteParameter();
                    dateFrom.ParameterName = "dateFrom";
                    dateFrom.DbType = DbType.DateTime;
                    dateFrom.Value = parameters[1];

                    SQLiteParameter dateTo = new SQLiteParameter();
                    dateTo.ParameterName = "dateTo";
                    dateTo.DbType = DbType.DateTime;
                    dateTo.Value = parameters[2];

                    command.Parameters.Add(mailBoxParameter);
                    command.Parameters.Add(dateFrom);
                    command.Parameters.Add(dateTo);

                    System.Text.StringBuilder query = new System.Text.StringBuilder();
                    query.Append(string.Concat("SELECT * FROM ", "Sessions"));
                    query.Append(" INNER JOIN ");
                    query.Append("Mails");
                    query.Append(" ON ");
                    query.Append(string.Concat("Sessions", ".", "sessionId"));
                    query.Append(" = ");
                    query.Append(string.Concat("Mails", ".", "sessionId"));
                    query.Append(" AND ");
                    // The mailbox condition sits in the ON clause of an inner join, where it
                    // filters rows the same way a WHERE condition would.
                    query.Append(string.Concat("Sessions", ".", "mailboxId", " = ", "@mailID"));
                    query.Append(" WHERE ");
                    query.Append(string.Concat("time", " >= ", "@dateFrom", " AND "));
                    // Both date bounds are inclusive. Each mail of each matching session yields
                    // one row, so a session with three mails adds three Sessions entries.
                    query.Append(string.Concat("time", " <= ", "@dateTo"));

                    command.CommandText = query.ToString();

                    dataReader = command.ExecuteReader();
                    while (dataReader.Read())
                    {
                        Sessions sessRec = new Sessions();
                        // A NULL subjectField makes this cast throw InvalidCastException, which
                        // the catch passes on to the caller after finally has run.
                        string mailSubject = (string)(dataReader["subjectField"]);
                        sessRec.SessionID = dataReader["sessionId"].GetType() == typeof(DBNull) ? Guid.Empty : (Guid)(dataReader["sessionId"]);
                        sessRec.MailBoxID = dataReader["mailboxId"].GetType() == typeof(DBNull) ? Guid.Empty : (Guid)(dataReader["mailboxId"]);
                        // Ordinal 3 refers to the joined SELECT * row, where the Sessions columns
                        // come first, so this depends on the Sessions column order.
                        sessRec.CheckTime = dataReader.GetDateTime(3);
                        sessionsList.Add(sessRec);
                    }
                    dataReader.Close();
                    #endregion

                    for (int i = 0; i < sessionsList.Count; i++)
                    {
                        // Re-executes the command with its current text, the join above, once per
                        // collected entry. The last row read sets MailBoxName, and a NULL becomes
                        // an empty string.
                        dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            sessionsList[i].MailBoxName = dataReader["mailboxname"].GetType() == typeof(DBNull) ? "" : (string)(dataReader["mailboxname"]);
                        }
                        dataReader.Close();
                    }

                }
                catch (System.Exception) { throw; }
                finally
                {
                    // The reader and command can still be null if Open or command creation failed,
                    // hence the checks; the connection is closed in every case.
                    if (dataReader != null) dataReader.Dispose();
                    if (command != null) command.Dispose();
                    _connection.Close();
                }

                table = CreateTable(result);
                return table;
            }
        }

        #region Help methods
        private DataTable CreateTable(List<Mails> list)
        {
            DataTable dataTable = new DataTable();

            return dataTable;
        }
        #endregion
    }
}
