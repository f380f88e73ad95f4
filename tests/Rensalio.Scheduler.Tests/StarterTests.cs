using System;
using Xunit;

namespace Rensalio.Scheduler.Tests
{
    public class StarterTests
    {
        [Fact]
        public void StartMakesTheServiceAnswerStopSilencesItAndAnUnknownActionFails()
        {
            ServiceManagerFixture.RegisterService();
            SchedulerControlPoint controlPoint = ServiceManagerFixture.RemoteControlPoint();
            try
            {
                Assert.Equal(0, ServiceManagerFixture.RunStarter("Start"));
                Assert.Equal("All working.", ServiceManagerFixture.WaitForAnswer(controlPoint));

                Assert.Equal(0, ServiceManagerFixture.RunStarter("Stop"));
                Assert.ThrowsAny<Exception>(() => controlPoint.test());

                Assert.Equal(255, ServiceManagerFixture.RunStarter("Pause")); // -1 as a process exit code
            }
            finally
            {
                ServiceManagerFixture.StopServiceIfRunning();
            }
        }
    }
}
