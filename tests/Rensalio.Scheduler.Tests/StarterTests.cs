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
            ProgramClient client = ServiceManagerFixture.Client();
            try
            {
                Assert.Equal(0, ServiceManagerFixture.RunStarter("Start"));
                Assert.Equal("All working.", client.WaitForAnswer());

                Assert.Equal(0, ServiceManagerFixture.RunStarter("Stop"));
                Assert.ThrowsAny<Exception>(() => client.Test());

                Assert.Equal(255, ServiceManagerFixture.RunStarter("Pause")); // -1 as a process exit code
            }
            finally
            {
                ServiceManagerFixture.StopServiceIfRunning();
            }
        }
    }
}
