/*
 * The Settings section as a user goes through it in the main window: the program settings and the
 * bounce failure subjects saved to the application settings file, the proxy, inbound and outbound
 * server lists with their edit pages, and the Test buttons of the server pages against the test
 * mail servers on 127.0.0.1 (tests/servers/start.sh).
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Rensalio.Mail.Auth;
using Rensalio.ProjectSettings;
using SyvaRex;
using SyvaRex.Components;
using SyvaRex.OutBounds.HelperTypes;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;
using Xunit;

namespace PopMonger.Tests
{
    /// <summary>
    /// The main window of a test and the moves a user makes in it.
    /// </summary>
    internal sealed class SectionUi
    {
        private readonly MainForm _form;
        private readonly SyvaRexApplication _application;

        private SectionUi(MainForm form)
        {
            _form = form;
            _application = Field<SyvaRexApplication>(form, "_application");
        }

        /// <summary>
        /// Shows the main window with the user settings in a new folder and the scheduler service
        /// registered (not running), as an installed program has it.
        /// </summary>
        private static SectionUi Show()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm-ui-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            if (Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR") == null)
            {
                Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", Path.Combine(folder, "services"));
            }
            string service = Rensalio.Common.Helpers.ServiceHelper.ServiceName();
            if (!File.Exists(Path.Combine(Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR"), "rensalio_mailer_scheduler.service")))
            {
                ServiceManager.ServiceDatabase.CreateService(service, service, "Rensalio.SchedullerService.exe");
            }
            MainForm form = new MainForm();
            form.Show();
            UiRunner.Pump(300);
            return new SectionUi(form);
        }

        public SyvaRexApplication Application
        {
            get { return _application; }
        }

        public IUIStateService States
        {
            get { return (IUIStateService)_application.GetService(typeof(IUIStateService)); }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)UiRunner.GetField(target, name);
        }

        /// <summary>
        /// Clicks a section of the left spine.
        /// </summary>
        public void OpenSection(string state)
        {
            _application.StateChanger.Change(state);
            UiRunner.Pump(100);
        }

        /// <summary>
        /// Opens an item of the current section as a click on its tree node does.
        /// </summary>
        public void Edit(object item)
        {
            States.CurrentState.DoEdit(item);
            UiRunner.Pump(50);
        }

        public static void Click(object page, string button)
        {
            Field<Button>(page, button).PerformClick();
            UiRunner.Pump(50);
        }

        /// <summary>
        /// Clicks a button through the window's message loop, as a user's click comes: an error
        /// of its handler goes to the program's handler of thread exceptions.
        /// </summary>
        public static void ClickThroughMessageLoop(object page, string button)
        {
            Button target = Field<Button>(page, button);
            target.BeginInvoke(new MethodInvoker(target.PerformClick));
            UiRunner.Pump(200);
        }

        /// <summary>
        /// Clicks a button whose work runs in the background and ends on the UI thread. Mono's
        /// WinForms synchronization context hands every completion to the first UI thread of the
        /// process, and each test has a UI thread of its own: the completion is handed to this one.
        /// </summary>
        public static void ClickRunningInBackground(Control page, string button)
        {
            SynchronizationContext.SetSynchronizationContext(new ThisThreadContext(page));
            Click(page, button);
        }

        private sealed class ThisThreadContext : SynchronizationContext
        {
            private readonly Control _control;

            public ThisThreadContext(Control control)
            {
                _control = control;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, new object[] { state });
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, new object[] { state });
            }

            public override SynchronizationContext CreateCopy()
            {
                return new ThisThreadContext(_control);
            }
        }

        public static void Apply(WizardControl wizard)
        {
            Click(wizard, "_applyButton");
        }

        public static void Next(WizardControl wizard)
        {
            Click(wizard, "_nextButton");
        }

        /// <summary>
        /// Selects a grid row as a click on it does.
        /// </summary>
        public static void SelectRow(DataGridView grid, Predicate<object> tag)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (tag(row.Tag))
                {
                    grid.CurrentCell = row.Cells[0];
                    return;
                }
            }
            throw new InvalidOperationException("No such row.");
        }

        public static bool HasRow(DataGridView grid, object tag)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.Tag == tag)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets the window work until the condition holds (a test of a server ends in time).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition() && DateTime.Now < end)
            {
                UiRunner.Pump(100);
            }
        }

        /// <summary>
        /// The application settings as the settings file holds them now.
        /// </summary>
        public static ApplicationSettings SavedSettings()
        {
            return new ApplicationSettingService().GetUserSettings();
        }

        /// <summary>
        /// Runs a test on the UI thread with a main window shown; a window a failed test leaves
        /// open is disposed, so the next test gets the UI thread alone.
        /// </summary>
        public static void Run(Action<UiRunner, SectionUi> body)
        {
            UiRunner.Run(delegate(UiRunner runner)
            {
                SectionUi ui = Show();
                try
                {
                    body(runner, ui);
                }
                finally
                {
                    if (!ui._form.IsDisposed)
                    {
                        try
                        {
                            ui._form.Dispose();
                        }
                        catch (Exception)
                        {
                            // the test's own failure is the one to report
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Closes the main window of a changed project: asked, the user saves it to a new file.
        /// </summary>
        public void CloseSavingProject(UiRunner runner)
        {
            runner.MessageAnswer = DialogResult.Yes;
            runner.EnqueueFileName(Path.Combine(Path.GetTempPath(), "pm-closed-" + Guid.NewGuid().ToString("N") + ".PM4"));
            Close();
        }

        /// <summary>
        /// Closes the main window as the user does (its questions answered as the runner answers).
        /// </summary>
        public void Close()
        {
            _form.Close();
            Assert.True(_form.IsDisposed);
        }
    }

    [Collection("MainForm")]
    public class SettingsTests
    {
        /// <summary>
        /// The test mail servers of tests/servers/start.sh (any user, this password).
        /// </summary>
        private static class TestMailServer
        {
            public const string Host = "127.0.0.1";
            public const int Pop3Port = 10110;
            public const int SmtpPort = 10025;
            public const string Password = "secret";
        }

        private static WizardControl SettingsWizard(SectionUi ui)
        {
            return ui.Application.SettingsUIManager.RightPane.Wizard;
        }

        [Fact]
        public void ProgramSettings_ApplySavesThemToTheSettingsFile_AndAValueOutOfRangeIsRefused()
        {
            string php = Path.Combine(Path.GetTempPath(), "pm-php-" + Guid.NewGuid().ToString("N"));
            // Values other than the ones saved before, so each is a change.
            int timeout = 11 + new Random().Next(500);
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                ui.OpenSection(States.Settings);
                WizardControl wizard = SettingsWizard(ui);
                object page = wizard.CurrentItem;
                Assert.IsType<SyvaRex.Settings.SettingsWizardPage>(page);

                SectionUi.Field<NumericUpDown>(page, "upOperatopnTimeOut").Value = timeout;
                SectionUi.Field<NumericUpDown>(page, "upRetryFailConnection").Value = 3;
                SectionUi.Field<NumericUpDown>(page, "upIntervals").Value = 25;
                SectionUi.Field<CheckBox>(page, "checkBoxLoopPrevention").Checked = true;
                SectionUi.Field<NumericUpDown>(page, "upLoopEmails").Value = 7;
                SectionUi.Field<NumericUpDown>(page, "upLoopMinutes").Value = 15;
                SectionUi.Field<TextBox>(page, "textBoxPhpLocation").Text = php;
                SectionUi.Field<TextBox>(page, "tbMailer").Text = php + "-mailer";
                Assert.True(wizard.CanApply);
                SectionUi.Apply(wizard);

                ApplicationSettings saved = SectionUi.SavedSettings();
                Assert.Equal(timeout, saved.OperationTimeOut);
                Assert.Equal(3, saved.RetryFailConnection);
                Assert.Equal(25, saved.IntervalSeconds);
                Assert.True(saved.LoopPrevention);
                Assert.Equal(7, saved.LoopEmails);
                Assert.Equal(15, saved.LoopMinutes);
                Assert.Equal(php, saved.PhpLocation);
                Assert.Equal(php + "-mailer", saved.MailerLocation);

                // The operation timeout takes 10 to 600 seconds: 5 shows an error and saves nothing.
                SectionUi.Field<NumericUpDown>(page, "upOperatopnTimeOut").Value = 5;
                SectionUi.Apply(wizard);
                Assert.True(wizard.ErrorMessageLabel.Visible);
                Assert.Equal(timeout, SectionUi.SavedSettings().OperationTimeOut);
                ui.CloseSavingProject(runner);
            });
        }

        [Fact]
        public void BounceFailures_OneSubjectALine_AreSavedAsTheFailuresList()
        {
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                ui.OpenSection(States.Settings);
                ui.Edit(new BounceFailStub());
                WizardControl wizard = SettingsWizard(ui);
                object page = wizard.CurrentItem;

                SectionUi.Field<RichTextBox>(page, "richTextBoxFailures").Text = "Undeliverable: *\r\nDelivery Status Notification\nReturned mail\r\n";
                SectionUi.Apply(wizard);

                Assert.Equal(new string[] { "Undeliverable: *", "Delivery Status Notification", "Returned mail" },
                             SectionUi.SavedSettings().FailuresList.ToArray());
                ui.CloseSavingProject(runner);
            });
        }

        [Fact]
        public void ProxyServers_AddEditAndDeleteThroughTheListAndItsEditPage()
        {
            string host = "proxy-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".test";
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                ui.OpenSection(States.Settings);
                ui.Edit(new ProxyStub());
                WizardControl wizard = SettingsWizard(ui);
                object list = wizard.CurrentItem;

                SectionUi.Click(list, "btnNew");
                object page = wizard.CurrentItem;
                SectionUi.Field<RadioButton>(page, "radioButtonUseSocks5").Checked = true;
                SectionUi.Field<TextBox>(page, "textBoxProxyHost").Text = host;
                SectionUi.Field<TextBox>(page, "textProxyPort").Text = "1081";
                SectionUi.Field<CheckBox>(page, "checkBoxAuthentification").Checked = true;
                SectionUi.Field<TextBox>(page, "textBoxProxyUser").Text = "proxyuser";
                SectionUi.Field<TextBox>(page, "textBoxPassword").Text = "proxypass";
                SectionUi.Apply(wizard);

                Assert.Same(list, wizard.CurrentItem);
                Rensalio.ProjectSettings.Proxy saved = FindProxy(host);
                Assert.Equal(ProxyType.Socks5, saved.Type);
                Assert.Equal(1081, saved.Port);
                Assert.True(saved.UseAuthentification);
                Assert.Equal("proxyuser", saved.Credential.UserName);
                Assert.Equal("proxypass", saved.Credential.Password);

                // Edit: SOCKS4 takes no login, so the credentials are dropped.
                DataGridView grid = SectionUi.Field<DataGridView>(list, "dataGridViewProxys");
                SectionUi.SelectRow(grid, delegate(object tag) { return ((Rensalio.ProjectSettings.Proxy)tag).Server == host; });
                SectionUi.Click(list, "btnEdit");
                Assert.Equal(host, SectionUi.Field<TextBox>(page, "textBoxProxyHost").Text);
                SectionUi.Field<RadioButton>(page, "radioButtonUseSocks4").Checked = true;
                SectionUi.Field<TextBox>(page, "textProxyPort").Text = "1090";
                SectionUi.Apply(wizard);
                saved = FindProxy(host);
                Assert.Equal(ProxyType.Socks4, saved.Type);
                Assert.Equal(1090, saved.Port);
                Assert.Equal("", saved.Credential.UserName);

                runner.MessageAnswer = DialogResult.Yes;
                SectionUi.SelectRow(grid, delegate(object tag) { return ((Rensalio.ProjectSettings.Proxy)tag).Server == host; });
                SectionUi.Click(list, "btnDelete");
                Assert.Null(FindProxy(host));
                ui.CloseSavingProject(runner);
            });
        }

        private static Rensalio.ProjectSettings.Proxy FindProxy(string host)
        {
            foreach (Rensalio.ProjectSettings.Proxy proxy in SectionUi.SavedSettings().ProxyPool)
            {
                if (proxy.Server == host)
                {
                    return proxy;
                }
            }
            return null;
        }

        [Fact]
        public void InboundServer_TestConnectsToTheServer_AndApplyAddsItToTheInboundPool()
        {
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                ui.OpenSection(States.Settings);
                ui.Edit(new InBoundsStub());
                WizardControl wizard = SettingsWizard(ui);
                object list = wizard.CurrentItem;
                SectionUi.Click(list, "btnAdd");
                object page = wizard.CurrentItem;
                Assert.IsType<SyvaRex.Settings.InboundsSummaryWizardPage>(page);

                Label result = SectionUi.Field<Label>(page, "labelConnection");
                SectionUi.Field<TextBox>(page, "textBoxServerName").Text = TestMailServer.Host;
                SectionUi.Field<TextBox>(page, "textBoxPort").Text = TestMailServer.Pop3Port.ToString();
                SectionUi.ClickRunningInBackground((Control)page, "buttonTest");
                SectionUi.WaitFor(delegate { return result.Text != "Connecting..."; });
                Assert.Equal("Connection OK.", result.Text);

                // Nothing listens on port 1.
                SectionUi.Field<TextBox>(page, "textBoxPort").Text = "1";
                SectionUi.ClickRunningInBackground((Control)page, "buttonTest");
                SectionUi.WaitFor(delegate { return result.Text != "Connecting..."; });
                Assert.Equal("Connection test failed.", result.Text);

                SectionUi.Field<TextBox>(page, "textBoxPort").Text = TestMailServer.Pop3Port.ToString();
                SectionUi.Apply(wizard);
                Assert.Same(list, wizard.CurrentItem);
                Inbound added = null;
                foreach (Inbound inbound in ui.Application.ApplicationSettings.InBoundPool)
                {
                    if (SectionUi.HasRow(SectionUi.Field<DataGridView>(list, "dataGridViewInboundSetting"), inbound))
                    {
                        added = inbound;
                    }
                }
                Assert.NotNull(added);
                Assert.Contains(SectionUi.SavedSettings().InBoundPool, delegate(Inbound i) { return i.Id == added.Id && i.Port == TestMailServer.Pop3Port; });

                runner.MessageAnswer = DialogResult.Yes;
                SectionUi.SelectRow(SectionUi.Field<DataGridView>(list, "dataGridViewInboundSetting"), delegate(object tag) { return tag == added; });
                SectionUi.Click(list, "btnDelete");
                Assert.DoesNotContain(SectionUi.SavedSettings().InBoundPool, delegate(Inbound i) { return i.Id == added.Id; });
                ui.CloseSavingProject(runner);
            });
        }

        [Fact]
        public void OutboundServer_TestConnectsWithAndWithoutAuthentication_AndApplySavesIt()
        {
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                ui.OpenSection(States.Settings);
                ui.Edit(new OutBoundsStub());
                WizardControl wizard = SettingsWizard(ui);
                object list = wizard.CurrentItem;
                SectionUi.Click(list, "btnAdd");
                object page = wizard.CurrentItem;
                Label result = SectionUi.Field<Label>(page, "labelConnection");

                SectionUi.Field<TextBox>(page, "textBoxServerName").Text = TestMailServer.Host;
                SectionUi.Field<TextBox>(page, "textBoxPort").Text = TestMailServer.SmtpPort.ToString();
                SectionUi.ClickRunningInBackground((Control)page, "buttonTest");
                SectionUi.WaitFor(delegate { return result.Text != "Connecting..."; });
                Assert.Equal("Connection OK.", result.Text);

                // Password / ESMTP: a LOGIN with the right password passes, a wrong one fails.
                string user = "tester" + Guid.NewGuid().ToString("N").Substring(0, 6);
                SectionUi.Field<CheckBox>(page, "checkBoxShowAuth").Checked = true;
                SectionUi.Field<CheckBox>(page, "checkBoxForseAuth").Checked = true;
                SectionUi.Field<RadioButton>(page, "rbESMTP").Checked = true;
                SectionUi.Field<TextBox>(page, "textBoxUserName").Text = user;
                SectionUi.Field<TextBox>(page, "textBoxPassword").Text = "wrong";
                SectionUi.ClickRunningInBackground((Control)page, "buttonTest");
                SectionUi.WaitFor(delegate { return result.Text != "Connecting..."; });
                Assert.Equal("Connection test failed.", result.Text);

                SectionUi.Field<TextBox>(page, "textBoxPassword").Text = TestMailServer.Password;
                SectionUi.ClickRunningInBackground((Control)page, "buttonTest");
                SectionUi.WaitFor(delegate { return result.Text != "Connecting..."; });
                Assert.Equal("Connection OK.", result.Text);

                SectionUi.Apply(wizard);
                Assert.Same(list, wizard.CurrentItem);
                OutBound saved = null;
                foreach (OutBound outBound in SectionUi.SavedSettings().OutBoundPool)
                {
                    if (outBound.Credential.UserName == user)
                    {
                        saved = outBound;
                    }
                }
                Assert.NotNull(saved);
                Assert.Equal(TestMailServer.Host, saved.Server);
                Assert.Equal(TestMailServer.SmtpPort, saved.Port);
                Assert.Equal(AuthType.Login, saved.AuthType);
                Assert.Equal(TestMailServer.Password, saved.Credential.Password);

                runner.MessageAnswer = DialogResult.Yes;
                SectionUi.SelectRow(SectionUi.Field<DataGridView>(list, "dataGridViewMailServers"), delegate(object tag) { return ((OutBound)tag).Id == saved.Id; });
                SectionUi.Click(list, "btnDelete");
                Assert.DoesNotContain(SectionUi.SavedSettings().OutBoundPool, delegate(OutBound o) { return o.Id == saved.Id; });
                ui.CloseSavingProject(runner);
            });
        }
    }
}
