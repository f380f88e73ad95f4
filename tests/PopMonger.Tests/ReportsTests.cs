/*
 * The Reports section: the inbound summary of the check sessions logged to log.db, for a date range
 * and all mailboxes or one mailbox of the open project, and its export to a CSV file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Rensalio.Common.Log;
using Rensalio.Common.Log.enums;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Components;
using SyvaRex.State;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class ReportsTests
    {
        /// <summary>
        /// Logs a check session of the mailbox with its received mails, as a mailbox logs through
        /// the program's logger.
        /// </summary>
        private static void LogSession(ILoggerService loggerService, Guid projectId, Mailbox mailbox, DateTime time, int received, int deleted)
        {
            MailBoxLoggerService log = new MailBoxLoggerService(loggerService);
            log.MailBoxID = mailbox.MailboxInfo.MailboxId;
            log.SessionID = Guid.NewGuid();
            LogMes session = new LogMes();
            session.TableName = "Sessions";
            session.ProjectID = projectId;
            session.MailBoxName = mailbox.MailboxInfo.Name;
            session.Time = time;
            log.GetLogger().Write(session);
            for (int i = 0; i < received; i++)
            {
                LogMes mail = new LogMes();
                mail.TableName = "Mails";
                mail.MailID = Guid.NewGuid();
                mail.From = "sender@example.org";
                mail.Subject = "mail " + i;
                log.GetLogger().Write(mail);
                if (i < deleted)
                {
                    LogMes update = new LogMes();
                    update.TableName = "Mails";
                    update.LogAction = LogAction.Update;
                    update.MailID = mail.MailID;
                    update.Deleted = true;
                    log.GetLogger().Write(update);
                }
            }
        }

        private static Mailbox AddMailbox(Rensalio.PopMonger.PopMonger popMonger, string name)
        {
            MailboxInfo info = new MailboxInfo();
            info.Name = name;
            info.Protocol = "Pop3";
            return popMonger.MailboxService.AddMailbox(info);
        }

        private static List<string> Column(DataGridView grid, string column)
        {
            List<string> values = new List<string>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                values.Add(Convert.ToString(row.Cells[column].Value));
            }
            return values;
        }

        [Fact]
        public void InboundSummary_ForADateRangeAndAMailboxOrAll_IsShownAndExportedToCsv()
        {
            // A day of its own, so only this test's sessions fall in the range.
            DateTime day = new DateTime(2003, 1, 1).AddDays(new Random().Next(9000));
            string csv = Path.Combine(Path.GetTempPath(), "pm-report-" + Guid.NewGuid().ToString("N") + ".csv");
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                Rensalio.PopMonger.PopMonger popMonger = ui.Application.PopMongerUIManager.PopMonger;
                Guid projectId = popMonger.Setttings.ProjectID;
                Mailbox first = AddMailbox(popMonger, "first box");
                Mailbox second = AddMailbox(popMonger, "second box");
                ILoggerService loggerService = (ILoggerService)ui.Application.GetService(typeof(ILoggerService));
                LogSession(loggerService, projectId, first, day.AddHours(9), 3, 1);
                LogSession(loggerService, projectId, second, day.AddHours(10), 2, 2);
                LogSession(loggerService, projectId, first, day.AddDays(1).AddHours(9), 5, 0);

                ui.OpenSection(States.Reports);
                WizardControl wizard = ui.Application.ReportsUIManager.RightPane.Wizard;
                object page = wizard.CurrentItem;
                FlowLayoutPanel parameters = SectionUi.Field<FlowLayoutPanel>(page, "flowPanel");
                DateTimePicker from = (DateTimePicker)parameters.Controls[1];
                DateTimePicker to = (DateTimePicker)parameters.Controls[3];
                ComboBox mailboxes = (ComboBox)parameters.Controls[5];
                DataGridView grid = SectionUi.Field<DataGridView>(page, "dataGridViewSummary");

                from.Value = day.AddHours(15);
                to.Value = day;
                Assert.Equal("All mailboxes", mailboxes.SelectedItem);
                SectionUi.Click(page, "bView");
                Assert.Equal(new string[] { "first box", "second box" }, Column(grid, "Mailbox").ToArray());
                Assert.Equal(new string[] { "3", "2" }, Column(grid, "Received").ToArray());
                Assert.Equal(new string[] { "1", "2" }, Column(grid, "Deleted").ToArray());

                to.Value = day.AddDays(1);
                mailboxes.SelectedItem = first;
                SectionUi.Click(page, "bView");
                Assert.Equal(new string[] { "first box", "first box" }, Column(grid, "Mailbox").ToArray());
                Assert.Equal(new string[] { "3", "5" }, Column(grid, "Received").ToArray());

                // Export: the file dialog of the page is answered with the CSV file's name.
                FileDialog dialog = SectionUi.Field<FileDialog>(page, "saveFileDialog");
                Timer answer = new Timer();
                answer.Interval = 200;
                answer.Tick += delegate
                {
                    Button save = UiRunner.GetField(dialog, "openSaveButton") as Button;
                    ComboBox name = UiRunner.GetField(dialog, "fileNameComboBox") as ComboBox;
                    if (save != null && name != null && save.Visible)
                    {
                        answer.Stop();
                        name.Text = csv;
                        save.PerformClick();
                    }
                };
                answer.Start();
                SectionUi.Click(page, "btnExport");
                answer.Dispose();

                // A range that ends before it starts is refused; the grid keeps the last report.
                to.Value = day.AddDays(-1);
                SectionUi.Click(page, "bView");
                Assert.True(wizard.ErrorMessageLabel.Visible);
                Assert.Equal(2, grid.Rows.Count);
                ui.Application.LogKeper.DeleteMailBoxFromDataBase(first.MailboxInfo.MailboxId);
                ui.Application.LogKeper.DeleteMailBoxFromDataBase(second.MailboxInfo.MailboxId);
                ui.CloseSavingProject(runner);
            });

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(3, lines.Length);
            string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            Assert.Equal(string.Join(separator, new string[] { "\"Mailbox\"", "\"Date\"", "\"Received\"", "\"Deleted\"" }), lines[0]);
            Assert.StartsWith("\"first box\"" + separator, lines[1]);
            Assert.EndsWith(separator + "\"3\"" + separator + "\"1\"", lines[1]);
            Assert.EndsWith(separator + "\"5\"" + separator + "\"0\"", lines[2]);
        }
    }
}
