using System;
using System.IO;
using System.Security.Authentication;
using Rensalio.Mail.Auth;
using Rensalio.ProjectSettings.Bounds;
using Xunit;

namespace Rensalio.ProjectSettings.Tests
{
    public class ApplicationSettingServiceTests
    {
        [Fact]
        public void SavedSettingsReloadIntoTheInstanceAFreshServiceWasGiven()
        {
            string path = ApplicationSettingService.SettingsFilePath;
            string backup = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                ApplicationSettings settings = new ApplicationSettings();
                ApplicationSettingService service = new ApplicationSettingService();
                service.Init(settings);
                settings.OperationTimeOut = 42;
                settings.LoopPrevention = false;
                settings.WizadEnable = false;
                settings.PhpLocation = "/usr/bin";
                settings.FailuresList.Clear();
                settings.FailuresList.Add("Returned mail*");

                Proxy proxy = new Proxy();
                proxy.Type = ProxyType.Socks5;
                proxy.Server = "127.0.0.1";
                proxy.Port = 1081;
                settings.AddProxy(proxy);
                Inbound inbound = new Inbound(false);
                inbound.Server = "127.0.0.1";
                inbound.Port = 995;
                inbound.ProxyId = proxy.Id;
                inbound.SecuritySettings.SslProtocols = SslProtocols.Tls;
                settings.AddInBound(inbound);
                Inbound projectInbound = new Inbound(true);
                projectInbound.Server = "project.local";
                settings.AddInBound(projectInbound);
                OutBound outBound = new OutBound();
                outBound.Server = "127.0.0.1";
                outBound.Port = 2525;
                outBound.AuthType = AuthType.Login;
                outBound.Credential.UserName = "user";
                outBound.Credential.Password = "secret";
                settings.AddOutBound(outBound);
                service.SetUserSettings();

                // The GUI subscribes its pages to the instance before the file is read.
                ApplicationSettings fresh = new ApplicationSettings();
                Inbound stale = new Inbound(false);
                fresh.AddInBound(stale);
                int created = 0, deleted = 0;
                fresh.InBoundCreated += delegate(object s, InBoundEventArgs e) { created++; };
                fresh.InBoundDeleted += delegate(object s, InBoundEventArgs e) { deleted++; };
                ApplicationSettingService freshService = new ApplicationSettingService();
                freshService.Init(fresh);

                Assert.Same(fresh, freshService.GetUserSettings());
                Assert.Equal(1, created);
                Assert.Equal(1, deleted);
                Assert.Equal(42, fresh.OperationTimeOut);
                Assert.False(fresh.LoopPrevention);
                Assert.False(fresh.WizadEnable);
                Assert.Equal("/usr/bin", fresh.PhpLocation);
                Assert.Equal(new string[] { "Returned mail*" }, fresh.FailuresList.ToArray());

                Assert.Empty(fresh.ProjectInboundPool);
                Inbound readInbound = Assert.Single(fresh.InBoundPool);
                Assert.Equal(inbound.Id, readInbound.Id);
                Assert.Equal(995, readInbound.Port);
                Assert.Equal(proxy.Id, readInbound.ProxyId);
                Assert.Equal(SslProtocols.Tls, readInbound.SecuritySettings.SslProtocols);
                Assert.False(readInbound.IsProject);

                OutBound readOutBound = Assert.Single(fresh.OutBoundPool);
                Assert.Equal(outBound.Id, readOutBound.Id);
                Assert.Equal(2525, readOutBound.Port);
                Assert.Equal(AuthType.Login, readOutBound.AuthType);
                Assert.Equal("secret", readOutBound.Credential.Password);

                Proxy readProxy = Assert.Single(fresh.ProxyPool);
                Assert.Equal(ProxyType.Socks5, readProxy.Type);
                Assert.Equal(1081, readProxy.Port);
            }
            finally
            {
                if (backup != null)
                    File.WriteAllText(path, backup);
                else if (File.Exists(path))
                    File.Delete(path);
            }
        }

        [Fact]
        public void DeletingEveryProjectInboundEmptiesTheProjectPool()
        {
            // The engine clears the project servers this way on open and new.
            ApplicationSettings settings = new ApplicationSettings();
            settings.AddInBound(new Inbound(true));
            settings.AddInBound(new Inbound(true));
            settings.AddInBound(new Inbound(false));
            settings.DeleteInBound(settings.ProjectInboundPool[0]);
            settings.DeleteInBound(settings.ProjectInboundPool[0]);
            Assert.Empty(settings.ProjectInboundPool);
            Assert.Single(settings.InBoundPool);
        }
    }
}
