using System;
using System.IO;
using System.ServiceProcess;
using Rensalio.Common.Helpers;
using Rensalio.Scheduler.HelperTypes;
using Rensalio.Tests.Shared;
using Xunit;
using ServiceController = ServiceManager.ServiceController;

namespace Rensalio.Scheduler.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void ProjectAddedOverRemotingIsCheckedAndStaysScheduledOverARestart()
        {
            // the service's saved projects (appSettings "filePath" under the program data folder)
            string saved = Path.Combine(PathHelper.PathToBaseDirectory(), "schedulersettings.xml");
            File.Delete(saved);
            ServiceManagerFixture.RegisterService();
            string user = TestMailServer.NewMailbox("service");
            ServiceApplication.DeliverOne(user);
            SchedProjectData data = ServiceApplication.Instance.SaveProject(user);
            ServiceController service = new ServiceController(ServiceManagerFixture.ServiceName);
            ProgramClient client = ServiceManagerFixture.Client();
            try
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                Assert.Equal("All working.", client.WaitForAnswer());
                string response;
                Assert.True(client.AddProject(data, out response), response);
                ServiceApplication.WaitUntil(delegate { return TestMailServer.Count(user) == 0; }, "the message was not processed");

                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                ServiceApplication.DeliverOne(user);
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                client.WaitForAnswer();

                Assert.True(client.IsTaskExist(data.Tasks[0]), "not scheduled after the restart");
                // reloaded with its reset time, the single check is due again
                ServiceApplication.WaitUntil(delegate { return TestMailServer.Count(user) == 0; }, "the reloaded project was not checked");
            }
            finally
            {
                ServiceManagerFixture.StopServiceIfRunning();
                File.Delete(saved);
            }
        }
    }
}
