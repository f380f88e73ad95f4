/*
 * The program's main window, built as Program.Main builds it: its five sections, the project
 * files of the application menu (New, Save As, Open, the recent list, the command line) and the
 * About page. Each test keeps its user settings (the recent list) in a folder of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Samples;
using Divelements.SandRibbon;
using SyvaRex;
using SyvaRex.Components;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.MailControls;
using SyvaRex.State;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class MainFormTests : IDisposable
    {
        private readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _serviceManagerDir = Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR");

        /// <summary>
        /// Gives the next tests the user folder and service database they had.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", _serviceManagerDir);
        }

        /// <summary>
        /// Points the user settings (LocalApplicationData) at a new folder, and registers the
        /// scheduler service (not running) in a service database there, as an installed program has
        /// it.
        /// </summary>
        private static string NewUserFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm-ui-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", Path.Combine(folder, "services"));
            string service = Rensalio.Common.Helpers.ServiceHelper.ServiceName();
            ServiceManager.ServiceDatabase.CreateService(service, service, "Rensalio.SchedullerService.exe");
            return folder;
        }

        private static T Field<T>(object target, string name)
        {
            return (T)UiRunner.GetField(target, name);
        }

        /// <summary>
        /// Builds and shows the main window as Program.Main does. Its questions whether to save the
        /// project are answered No.
        /// </summary>
        private static MainForm ShowMainForm(UiRunner ui)
        {
            ui.MessageAnswer = DialogResult.No;
            MainForm form = new MainForm();
            form.Show();
            UiRunner.Pump(300);
            return form;
        }

        private static WidgetBase MenuItem(MainForm form, string name)
        {
            return Field<WidgetBase>(form, name);
        }

        [Fact]
        public void MainWindow_ShowsEachOfItsFiveSectionsWithItsPaneAndRibbonTab()
        {
            NewUserFolder();
            UiRunner.Run(delegate(UiRunner ui)
            {
                MainForm form = ShowMainForm(ui);
                SyvaRexApplication application = Field<SyvaRexApplication>(form, "_application");
                IUIStateService states = (IUIStateService)application.GetService(typeof(IUIStateService));
                Ribbon ribbon = Field<Ribbon>(form, "ribbonMain");
                ToolStrip sections = Field<ToolStrip>(Field<LeftSpine>(form, "leftSpine1"), "_stackStrip");

                Dictionary<string, Control> panes = new Dictionary<string, Control>();
                panes[States.Inbound] = application.PopMongerUIManager.RightPane;
                panes[States.Scheduler] = application.SchedulerUIManager.RightPane;
                panes[States.Outbound] = application.OutBoundsMailsUIManager.RightPane;
                panes[States.Reports] = application.ReportsUIManager.RightPane;
                panes[States.Settings] = application.SettingsUIManager.RightPane;

                Assert.Equal(States.Inbound, states.CurrentState.StateName);
                Assert.Equal(5, sections.Items.Count);
                foreach (string state in new string[] { States.Scheduler, States.Outbound, States.Reports, States.Settings, States.Inbound })
                {
                    ToolStripItem button = null;
                    foreach (ToolStripItem item in sections.Items)
                    {
                        if (state.Equals(item.Tag))
                        {
                            button = item;
                        }
                    }
                    button.PerformClick();
                    UiRunner.Pump(100);

                    Assert.Equal(state, states.CurrentState.StateName);
                    foreach (KeyValuePair<string, Control> pane in panes)
                    {
                        Assert.Equal(pane.Key == state, pane.Value.Visible);
                    }
                    Assert.Equal("ribbon" + state + "Tab", ribbon.SelectedTab.Name);
                }

                form.Close();
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void ProjectFiles_NewSaveAsAndOpen_AreKeptInTheRecentListAcrossARestart()
        {
            NewUserFolder();
            string folder = Path.Combine(Path.GetTempPath(), "pm-projects-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string first = Path.Combine(folder, "first.pm4");
            string second = Path.Combine(folder, "second.pm4");

            UiRunner.Run(delegate(UiRunner ui)
            {
                MainForm form = ShowMainForm(ui);
                SyvaRexApplication application = Field<SyvaRexApplication>(form, "_application");
                Rensalio.PopMonger.PopMonger popMonger = application.PopMongerUIManager.PopMonger;

                MenuItem(form, "mnuFileNew").PerformClick();
                UiRunner.Pump(100);
                Assert.Equal(string.Empty, popMonger.Setttings.ProjectPath);

                // The name is saved as a project (.pm4) file, with or without the extension typed.
                ui.EnqueueFileName(Path.Combine(folder, "first"));
                MenuItem(form, "mnuFileSaveAs").PerformClick();
                Assert.True(File.Exists(first));
                Assert.Equal(first, popMonger.Setttings.ProjectPath);

                ui.EnqueueFileName(Path.Combine(folder, "second.pm4"));
                MenuItem(form, "mnuFileSaveAs").PerformClick();
                Assert.True(File.Exists(second));

                ui.EnqueueFileName(first);
                MenuItem(form, "mnuFileOpen").PerformClick();
                UiRunner.Pump(100);
                Assert.Equal(first, popMonger.Setttings.ProjectPath);
                Assert.Equal(first, Field<Ribbon>(form, "ribbonMain").ApplicationMenu.RecentDocuments.Documents[0].Path);
                form.Close();

                // The next start lists the same documents, the last opened first.
                form = ShowMainForm(ui);
                DocumentInformation[] documents = Field<Ribbon>(form, "ribbonMain").ApplicationMenu.RecentDocuments.Documents;
                Assert.Equal(new string[] { first, second }, Array.ConvertAll(documents, delegate(DocumentInformation d) { return d.Path; }));

                // Opening from the recent list opens the project; a file gone is dropped from it.
                File.Delete(second);
                Field<Ribbon>(form, "ribbonMain").ApplicationMenu.OpenRecentDocument(documents[1]);
                UiRunner.Pump(100);
                Assert.Single(Field<Ribbon>(form, "ribbonMain").ApplicationMenu.RecentDocuments.Documents);
                form.Close();
            });
        }

        [Fact]
        public void Program_OpensTheProjectGivenOnTheCommandLine()
        {
            string userFolder = NewUserFolder();
            string project = Path.Combine(userFolder, "command line.PM4");
            UiRunner.Run(delegate(UiRunner ui)
            {
                MainForm form = ShowMainForm(ui);
                Field<SyvaRexApplication>(form, "_application").PopMongerUIManager.PopMonger.SaveAs(project);
                form.Close();
            });
            string settingsFile = Path.Combine(Path.Combine(userFolder, "Rensalio Mailer"), "UserSettings.xml");
            File.Delete(settingsFile);

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PopMonger.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + project + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_DATA_HOME"] = userFolder;
            start.EnvironmentVariables["SERVICE_MANAGER_DIR"] = Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR");
            using (Process process = Process.Start(start))
            {
                try
                {
                    // The window adds the project it opened to the recent list it saves.
                    DateTime end = DateTime.Now.AddSeconds(90);
                    while (DateTime.Now < end && !(File.Exists(settingsFile) && ReadShared(settingsFile).Contains(project)))
                    {
                        Assert.False(process.HasExited, "PopMonger.exe ended");
                        Thread.Sleep(500);
                    }
                    Assert.Contains(project, ReadShared(settingsFile));
                }
                finally
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
        }

        private static string ReadShared(string path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (IOException)
            {
                return "";
            }
        }

        [Fact]
        public void AboutPage_TellsTheUnregisteredLicence_AndLeadsToTheLicenceAgreement()
        {
            NewUserFolder();
            UiRunner.Run(delegate(UiRunner ui)
            {
                MainForm form = ShowMainForm(ui);
                SyvaRexApplication application = Field<SyvaRexApplication>(form, "_application");
                WizardControl wizard = application.PopMongerUIManager.RightPane.Wizard;

                MenuItem(form, "mnuAbout").PerformClick();
                UiRunner.Pump(100);

                AboutControlPage about = Assert.IsType<AboutControlPage>(wizard.CurrentItem);
                Assert.Contains("Unregistered", Field<Label>(about, "labelRegistration").Text);
                Assert.Equal(States.Inbound, ((IUIStateService)application.GetService(typeof(IUIStateService))).CurrentState.StateName);

                Assert.True(wizard.CanNext);
                Field<System.Windows.Forms.Button>(wizard, "_nextButton").PerformClick();
                Assert.IsType<LicenceAgrementPage>(wizard.CurrentItem);
                form.Close();
            });
        }
    }
}
