using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log;
using Rensalio.Common.Log.enums;
using Rensalio.Common.Log.Report;
using Xunit;

namespace Rensalio.Common.Tests
{
    /// <summary>
    /// The log store (log.db under PathHelper.PathToBaseDirectory()) joined as the program joins it:
    /// LoggerService's logger → LogKeper.LoggerWrite, mailboxes writing through MailBoxLoggerService.
    /// </summary>
    [Collection("log.db")]
    public class LogStoreTests
    {
        private static LogKeper InitKeper(out ILoggerService loggerService)
        {
            LogKeper keper = new LogKeper();
            keper.Init();
            loggerService = new LoggerService();
            loggerService.GetLogger().MessageLogged += keper.LoggerWrite;
            return keper;
        }

        private static MailBoxLoggerService OpenSession(ILoggerService loggerService, Guid projectId, Guid mailboxId, string name, DateTime time)
        {
            MailBoxLoggerService mailboxLog = new MailBoxLoggerService(loggerService);
            mailboxLog.MailBoxID = mailboxId;
            mailboxLog.SessionID = Guid.NewGuid();
            LogMes session = new LogMes();
            session.TableName = "Sessions";
            session.ProjectID = projectId;
            session.MailBoxName = name;
            session.Time = time;
            mailboxLog.GetLogger().Write(session);
            return mailboxLog;
        }

        private static void WriteMail(MailBoxLoggerService mailboxLog, Guid mailId, string subject, bool deleted)
        {
            LogMes mail = new LogMes();
            mail.TableName = "Mails";
            mail.MailID = mailId;
            mail.From = "sender@example.org";
            mail.Subject = subject;
            mailboxLog.GetLogger().Write(mail);
            if (deleted)
            {
                LogMes update = new LogMes();
                update.TableName = "Mails";
                update.LogAction = LogAction.Update;
                update.MailID = mailId;
                update.Deleted = true;
                mailboxLog.GetLogger().Write(update);
            }
        }

        private static long Count(SQLiteConnection connection, string sql, string id)
        {
            connection.Open();
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sql, connection);
                cmd.Parameters.AddWithValue("@id", id);
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
            finally
            {
                connection.Close();
            }
        }

        [Fact]
        public void InitCreatesTablesAndLoggedSessionMailAndMessageReachThem()
        {
            ILoggerService loggerService;
            LogKeper keper = InitKeper(out loggerService);
            Assert.True(File.Exists(Path.Combine(PathHelper.PathToBaseDirectory(), "log.db")));
            foreach (string table in new string[] { "LogTable", "Sessions", "Mails", "MailBoxes", "Projects", "Tasks", "Actions" })
            {
                Assert.Equal(1L, Count(keper.Connection, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @id", table));
            }

            Guid mailboxId = Guid.NewGuid();
            MailBoxLoggerService mailboxLog = OpenSession(loggerService, Guid.NewGuid(), mailboxId, "box one", DateTime.Now);
            Guid mailId = Guid.NewGuid();
            WriteMail(mailboxLog, mailId, "hello", false);
            mailboxLog.GetLogger().Write(new LogMes(LogMessageType.Error, "connection refused"));

            string session = mailboxLog.SessionID.ToString();
            Assert.Equal(1L, Count(keper.Connection, "SELECT COUNT(*) FROM Sessions WHERE sessionId = @id", session));
            Assert.Equal(1L, Count(keper.Connection, "SELECT COUNT(*) FROM Mails WHERE sessionId = @id AND subjectField = 'hello'", session));
            Assert.Equal(1L, Count(keper.Connection, "SELECT COUNT(*) FROM MailBoxes WHERE mailboxId = @id AND mailboxname = 'box one'", mailboxId.ToString()));

            List<LogMes> log = keper.GetMailBoxLog(mailboxId);
            Assert.Single(log);
            Assert.Equal("connection refused", log[0].Message);
            Assert.Equal(LogMessageType.Error, log[0].LogMessageType);
            Assert.Equal(mailboxId, log[0].MailboxId);

            keper.DeleteMailBox(mailboxId);
            Assert.Empty(keper.GetMailBoxLog(mailboxId));
        }

        [Fact]
        public void InboundSummaryCountsReceivedAndDeletedPerSessionInRange()
        {
            ILoggerService loggerService;
            LogKeper keper = InitKeper(out loggerService);
            Guid projectId = Guid.NewGuid();
            Guid mailboxId = Guid.NewGuid();
            DateTime day = new DateTime(2031, 5, 14, 10, 30, 0);

            MailBoxLoggerService first = OpenSession(loggerService, projectId, mailboxId, "summary box", day);
            WriteMail(first, Guid.NewGuid(), "one", true);
            WriteMail(first, Guid.NewGuid(), "two", false);
            WriteMail(first, Guid.NewGuid(), "three", true);
            MailBoxLoggerService second = OpenSession(loggerService, projectId, mailboxId, "summary box", day.AddHours(2));
            WriteMail(second, Guid.NewGuid(), "four", false);
            // Outside the range asked for.
            MailBoxLoggerService later = OpenSession(loggerService, projectId, mailboxId, "summary box", day.AddDays(1));
            WriteMail(later, Guid.NewGuid(), "five", false);

            ReportMailBox report = new ReportMailBox();
            report.Connection = keper.Connection;
            DataTable table = (DataTable)report.ShowReport(day.Date, day.Date.AddHours(23).AddMinutes(59).AddSeconds(59), projectId, mailboxId);

            Assert.Equal(2, table.Rows.Count);
            DataRow[] rows = table.Select("", "Date");
            Assert.Equal("summary box", rows[0]["Mailbox"]);
            Assert.Equal(day, (DateTime)rows[0]["Date"]);
            Assert.Equal(3, rows[0]["Received"]);
            Assert.Equal(2, rows[0]["Deleted"]);
            Assert.Equal(1, rows[1]["Received"]);
            Assert.Equal(0, rows[1]["Deleted"]);
        }
    }
}
