using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Rensalio.Mailer.Install;
using Xunit;

namespace Rensalio.Scheduler.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void InstallRegistersTheServiceFromTargAndUninstallRemovesIt()
        {
            ServiceManagerFixture.Unregister();
            string targ = Path.Combine(Path.GetTempPath(), "pm-targ-" + Guid.NewGuid().ToString("N"));
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Rensalio Mailer");

            MailerInstaller installer = new MailerInstaller();
            installer.Context = new InstallContext();
            installer.Context.Parameters["targ"] = targ; // the setup's /targ=[TARGETDIR]
            Hashtable state = new Hashtable();
            installer.Install(state);
            // Mono's Installer.Install raises no AfterInstall step (.NET's does): play the install host's part.
            typeof(MailerInstaller).GetMethod("OnAfterInstall", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });

            Assert.True(Directory.Exists(dataFolder));
            Assert.Contains(ServiceManagerFixture.ServiceName, ServiceManagerFixture.RegisteredNames());
            Assert.Equal(Path.Combine(targ, "Rensalio.SchedullerService.exe"), ServiceManagerFixture.RegisteredExe());

            installer.Uninstall(state);
            Assert.DoesNotContain(ServiceManagerFixture.ServiceName, ServiceManagerFixture.RegisteredNames());
        }
    }
}
