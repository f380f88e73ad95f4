/*
 * The Scheduler section against the scheduler service run by mono-service through the service
 * manager stand-in: Start and Stop through the service starter, a scheduled check of a mailbox of
 * the open project added (the project saved, the service's AddProject called), its interval edited,
 * its log viewed and cleared, and the task deleted; and the section with the service absent.
 * The service (008) and its starter (009) are built beside the tests, as beside the program.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using Rensalio.Common.Log;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.Scheduler;
using SyvaRex.Components;
using SyvaRex.State;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class SchedulerTests
    {
        private static readonly string ServiceName = Rensalio.Common.Helpers.ServiceHelper.ServiceName();

        /// <summary>
        /// A service database of the test's own, with the scheduler service built beside the tests
        /// registered in it, or nothing registered.
        /// </summary>
        private static void NewServiceDatabase(bool withService)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm-services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", folder);
            if (withService)
            {
                ServiceManager.ServiceDatabase.CreateService(ServiceName, ServiceName,
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rensalio.SchedullerService.exe"));
            }
        }

        private static DataGridViewRow TaskRow(DataGridView grid, Guid mailboxId)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (((SchedulerTask)row.Tag).TaskID == mailboxId)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The service's control point, as the program reaches it (a remoting proxy).
        /// </summary>
        private static SchedulerControlPoint ControlPoint()
        {
            return new SchedulerControlPoint();
        }

        private static SchedulerTask RemoteTask(Guid projectId, Guid mailboxId)
        {
            SchedulerControlPoint controlPoint = ControlPoint();
            SchedulerTask[] tasks = controlPoint.GetTasks(projectId);
            foreach (SchedulerTask task in tasks ?? new SchedulerTask[0])
            {
                if (task.TaskID == mailboxId)
                {
                    return task;
                }
            }
            return null;
        }

        [Fact]
        public void ScheduledCheck_StartAddEditViewLogDeleteAndStop()
        {
            NewServiceDatabase(true);
            string project = Path.Combine(Path.GetTempPath(), "pm-scheduled-" + Guid.NewGuid().ToString("N") + ".PM4");
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                try
                {
                    // A mailbox of the open project, saved.
                    Rensalio.PopMonger.PopMonger popMonger = ui.Application.PopMongerUIManager.PopMonger;
                    Inbound inbound = new Inbound(true);
                    inbound.Server = "127.0.0.1";
                    inbound.Port = 10110;
                    ui.Application.ApplicationSettings.AddInBound(inbound);
                    MailboxInfo info = new MailboxInfo();
                    info.Name = "scheduled box";
                    info.Protocol = "Pop3";
                    info.Inbound = inbound;
                    info.InboundID = inbound.Id;
                    info.Credential = new System.Net.NetworkCredential("scheduled", "secret");
                    info.CheckTime = 1;
                    popMonger.MailboxService.AddMailbox(info);
                    popMonger.SaveAs(project);
                    Guid projectId = popMonger.Setttings.ProjectID;

                    ui.OpenSection(States.Scheduler);
                    WizardControl wizard = ui.Application.SchedulerUIManager.RightPane.Wizard;
                    object page = wizard.CurrentItem;
                    DataGridView grid = SectionUi.Field<DataGridView>(page, "dataGridViewTasks");
                    Button add = SectionUi.Field<Button>(page, "btnAdd");
                    Button start = SectionUi.Field<Button>(page, "btnStart");
                    // The page follows the service's state: stopped, it offers Start only.
                    SectionUi.WaitFor(delegate { return !add.Enabled; });
                    Assert.True(start.Enabled);

                    SectionUi.ClickThroughMessageLoop(page, "btnStart");
                    SectionUi.WaitFor(delegate { return add.Enabled && (bool)UiRunner.GetField(page, "_isEventsActive"); });
                    Assert.Equal(ServiceControllerStatus.Running, new ServiceManager.ServiceController(ServiceName).Status);

                    // Add: the mailbox checked every 5 minutes.
                    SectionUi.Click(page, "btnAdd");
                    object taskPage = wizard.CurrentItem;
                    ComboBox mailboxes = SectionUi.Field<ComboBox>(taskPage, "cBMailBoxes");
                    Assert.Equal("scheduled box", ((Mailbox)mailboxes.SelectedItem).MailboxInfo.Name);
                    SectionUi.Field<TextBox>(taskPage, "textBoxCheckTime").Text = "5";
                    runner.MessageAnswer = DialogResult.Yes;
                    SectionUi.Apply(wizard);
                    Assert.Same(page, wizard.CurrentItem);
                    SectionUi.WaitFor(delegate { return TaskRow(grid, info.MailboxId) != null; });
                    DataGridViewRow row = TaskRow(grid, info.MailboxId);
                    Assert.Equal("scheduled box", row.Cells["colTaskName"].Value);
                    Assert.Equal(Path.GetFileName(project), row.Cells["colProject"].Value);
                    Assert.NotNull(row.Cells["colStatus"].Value);
                    Assert.Equal(TimeSpan.FromMinutes(5), RemoteTask(projectId, info.MailboxId).Interval);

                    // Edit the interval: the project is saved and the service reads it again.
                    grid.CurrentCell = row.Cells[1];
                    SectionUi.Click(page, "bntEdit");
                    Assert.Same(taskPage, wizard.CurrentItem);
                    Assert.Equal("5", SectionUi.Field<TextBox>(taskPage, "textBoxCheckTime").Text);
                    SectionUi.Field<TextBox>(taskPage, "textBoxCheckTime").Text = "9";
                    SectionUi.Apply(wizard);
                    SectionUi.WaitFor(delegate
                    {
                        SchedulerTask read = RemoteTask(projectId, info.MailboxId);
                        return read != null && read.Interval == TimeSpan.FromMinutes(9);
                    });
                    Assert.Equal(TimeSpan.FromMinutes(9), RemoteTask(projectId, info.MailboxId).Interval);

                    // The list shows what the service held when the page opened, which may have been
                    // while it was reading the saved project again: choosing "All" lists it afresh.
                    ComboBox projects = SectionUi.Field<ComboBox>(page, "cbProject");
                    Func<DataGridViewRow> listedRow = delegate
                    {
                        SectionUi.WaitFor(delegate
                        {
                            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(projects, new object[] { EventArgs.Empty });
                            return TaskRow(grid, info.MailboxId) != null;
                        });
                        return TaskRow(grid, info.MailboxId);
                    };

                    // Editing it from a new project: when saving that project is cancelled, it stays open.
                    popMonger.CreateNewProject();
                    Guid newProjectId = popMonger.Setttings.ProjectID;
                    grid.CurrentCell = listedRow().Cells[1];
                    runner.DialogOwners.Add(taskPage);
                    runner.EnqueueFileName(null);
                    SectionUi.Click(page, "bntEdit");
                    Assert.Equal(newProjectId, popMonger.Setttings.ProjectID);
                    Assert.Same(page, wizard.CurrentItem);
                    popMonger.Open(project);

                    // The task's log: a message the mailbox logged, viewed and cleared.
                    MailBoxLoggerService mailboxLog = new MailBoxLoggerService((ILoggerService)ui.Application.GetService(typeof(ILoggerService)));
                    mailboxLog.MailBoxID = info.MailboxId;
                    mailboxLog.GetLogger().Write(new LogMes(LogMessageType.Error, "scheduled check failed"));
                    row = listedRow();
                    grid.CurrentCell = row.Cells["colLog"];
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new DataGridViewCellEventArgs(row.Cells["colLog"].ColumnIndex, row.Index) });
                    object logPage = wizard.CurrentItem;
                    Assert.IsType<SyvaRex.Scheduler.LoggerView>(logPage);
                    DataGridView log = SectionUi.Field<DataGridView>(logPage, "dataGridViewLog");
                    Assert.Equal(1, log.Rows.Count);
                    Assert.Equal("Error", log.Rows[0].Cells[0].Value);
                    Assert.Equal("scheduled check failed", log.Rows[0].Cells[2].Value);
                    SectionUi.Click(logPage, "btnClear");
                    Assert.Equal(0, log.Rows.Count);
                    Assert.Empty(ui.Application.LogKeper.GetMailBoxLog(info.MailboxId));

                    // Delete the task: the service drops it and the project it was the last task of.
                    SectionUi.Click(wizard, "_backButton");
                    Assert.Same(page, wizard.CurrentItem);
                    SectionUi.WaitFor(delegate { return TaskRow(grid, info.MailboxId) != null; });
                    grid.CurrentCell = TaskRow(grid, info.MailboxId).Cells[1];
                    SectionUi.Click(page, "btnDelete");
                    Assert.Null(TaskRow(grid, info.MailboxId));
                    SchedulerControlPoint service = ControlPoint();
                    Assert.Null(service.GetProject(projectId));

                    SectionUi.Click(page, "btnStop");
                    SectionUi.WaitFor(delegate { return start.Enabled; });
                    Assert.Equal(ServiceControllerStatus.Stopped, new ServiceManager.ServiceController(ServiceName).Status);
                    Assert.False(add.Enabled);
                    ui.CloseSavingProject(runner);
                }
                finally
                {
                    ServiceManager.ServiceController service = new ServiceManager.ServiceController(ServiceName);
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                }
            });
        }

        [Fact]
        public void ServiceAbsent_TheProgramStartsWithAWarning_AndTheSectionOffersNothingToDo()
        {
            NewServiceDatabase(false);
            UiRunner.Run(delegate(UiRunner runner)
            {
                SyvaRex.MainForm form = new SyvaRex.MainForm();
                form.Show();
                UiRunner.Pump(1500);
                Assert.Contains(runner.Messages, delegate(string m) { return m.Contains("Scheduler Service is not installed"); });

                SyvaRex.SyvaRexApplication application = SectionUi.Field<SyvaRex.SyvaRexApplication>(form, "_application");
                application.StateChanger.Change(States.Scheduler);
                UiRunner.Pump(1500);
                object page = application.SchedulerUIManager.RightPane.Wizard.CurrentItem;
                Assert.IsType<SyvaRex.Scheduler.SchedulerWizardPage>(page);
                Assert.False(SectionUi.Field<Button>(page, "btnStart").Enabled);
                Assert.False(SectionUi.Field<Button>(page, "btnAdd").Enabled);
                form.Close();
                Assert.True(form.IsDisposed);
            });
        }
    }
}
