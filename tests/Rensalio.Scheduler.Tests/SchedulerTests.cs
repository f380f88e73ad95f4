using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Rensalio.Common;
using Rensalio.Common.LicenceManager;
using Rensalio.Common.Log;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.Scheduler.HelperTypes;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.Scheduler.Tests
{
    /// <summary>
    /// The services the scheduler service hands the scheduler (as SchedullerService.GetService does).
    /// One per process, as in the service: the engine keeps the first provider for its project sections.
    /// </summary>
    internal sealed class ServiceApplication : IServiceProvider
    {
        public static readonly ServiceApplication Instance = new ServiceApplication();

        private readonly ILoggerService _loggerService = new LoggerService();
        private readonly IApplicationSettingService _appSettingService = new ApplicationSettingService();
        private readonly ILicenceService _licenceService = new LicenceService(true);

        private ServiceApplication()
        {
            _appSettingService.Init(new ApplicationSettings());
            _appSettingService.GetUserSettings();
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILoggerService))
                return _loggerService;
            if (serviceType == typeof(IApplicationSettingService))
                return _appSettingService;
            if (serviceType == typeof(ILicenceService))
                return _licenceService;
            return null;
        }

        /// <summary>
        /// Saves a project with one POP3 mailbox of the test server, single check mode, due now,
        /// whose one task deletes every message; returns its data for the scheduler.
        /// </summary>
        public SchedProjectData SaveProject(string user)
        {
            PopMonger.PopMonger engine = new PopMonger.PopMonger(this);
            engine.LoggerService = _loggerService;
            engine.CreateNewProject();
            Inbound inbound = new Inbound(true);
            inbound.Server = TestMailServer.Host;
            inbound.Port = TestMailServer.Pop3Port;
            ((IApplicationSettingService)GetService(typeof(IApplicationSettingService))).ApplicationSettings.AddInBound(inbound);
            MailboxInfo info = new MailboxInfo();
            info.Name = user;
            info.Protocol = "Pop3";
            info.InboundID = inbound.Id;
            info.Credential = new NetworkCredential(user, TestMailServer.Password);
            info.CheckMode = CheckMode.Single;
            info.ResetTime = true;
            Mailbox mailbox = engine.MailboxService.AddMailbox(info);
            CheckMailTask task = new CheckMailTask();
            task.Name = "all";
            task.Mailbox = mailbox;
            task.Actions.Add(new DeleteWhenDoneAction());
            engine.MailboxService.AddTask(task);

            string dir = Path.Combine(Path.GetTempPath(), "pm-scheduler-tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, user + ".PM4");
            engine.Save(path);

            SchedProjectData data = new SchedProjectData();
            data.ProjectID = engine.Setttings.ProjectID;
            engine.Close();
            data.ProjectPath = path;
            data.Tasks.Add(info.MailboxId);
            return data;
        }

        public static void DeliverOne(string user)
        {
            TestMailServer.Deliver(user, "From: alice@example.com\r\nTo: " + user + "@localhost\r\nSubject: scheduled\r\n" +
                "Message-ID: <" + Guid.NewGuid().ToString("N") + "@test>\r\nDate: " + DateTime.UtcNow.ToString("r") +
                "\r\n\r\nhello\r\n");
        }

        public static void WaitUntil(Func<bool> condition, string what)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, what);
                Thread.Sleep(200);
            }
        }
    }

    public class SchedulerTests
    {
        [Fact]
        public void DueMailboxIsCheckedAndReportedThenRemoveTaskAndRemoveProjectDropIt()
        {
            string user = TestMailServer.NewMailbox("sched");
            ServiceApplication.DeliverOne(user);
            ServiceApplication app = ServiceApplication.Instance;
            SchedProjectData data = app.SaveProject(user);
            Guid taskId = data.Tasks[0];

            SchedulerControlPoint controlPoint = new SchedulerControlPoint();
            controlPoint.ServiceProvider = app;
            List<Guid> reported = new List<Guid>();
            controlPoint.TaskStateChange += delegate(object sender, SchedulerEventArgs e)
            {
                if (e.EventType == ScheduleEventType.Time) // the scheduler's report after the run
                    lock (reported)
                        reported.Add(e.TaskID);
            };
            string response;
            Assert.True(controlPoint.AddProject(data, out response), response);
            controlPoint.Scheduler.Start();
            try
            {
                ServiceApplication.WaitUntil(delegate { return TestMailServer.Count(user) == 0; }, "the message was not processed");
                ServiceApplication.WaitUntil(delegate { lock (reported) return reported.Contains(taskId); }, "the task was not reported");

                SchedulerTask task = Assert.Single(controlPoint.GetTasks(data.ProjectID));
                Assert.Equal(DateTime.MaxValue, task.NextTime); // single mode: checked once
                controlPoint.RemoveTask(task);
                Assert.False(controlPoint.IsTaskExist(taskId));
                Assert.Empty(controlPoint.GetTasks(data.ProjectID));

                controlPoint.RemoveProject(data.ProjectID);
                Assert.Empty(controlPoint.Projects);
            }
            finally
            {
                controlPoint.Scheduler.Stop();
            }
        }

        [Fact]
        public void DailyTaskNeverCheckedIsDueADayFromNow()
        {
            PopMongerTask task = new PopMongerTask();
            task.CheckMode = CheckMode.Daily;
            task.LastTime = null;
            DateTime before = DateTime.Now;
            task.CalcNextTime();
            Assert.InRange(task.NextTime, before.AddDays(1), DateTime.Now.AddDays(1));
        }
    }
}
