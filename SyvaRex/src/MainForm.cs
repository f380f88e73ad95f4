/*
 * Hosts the application's main ribbon window. It builds the navigation spine and content area,
 * registers each section's left and right panes with a UI state service under a state name, and
 * routes the application menu's new, open, save, save-as and about commands. Navigation from the
 * spine or a ribbon tab ends in _stateService.SetState. Project commands first ask the current
 * state whether unsaved page edits may be dropped, then whether a changed project should be saved.
 * Closing, application exit and the restart window message share _isRestartMessageExit, so a
 * restart skips every prompt.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings.Interfaces;
using SyvaRex.Helpers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMongerUI;
using SyvaRex.Resources;
using SyvaRex.SchedulerHelper;
using SyvaRex.State;
using RestartManager;


namespace SyvaRex
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Set only by Restart. While it is true, FormClosing and ApplicationExit close the project
        /// without asking the user anything.
        /// </summary>
        bool _isRestartMessageExit;
        /// <summary>
        /// Counts ApplicationExit calls made outside a restart, so that the first call can be told
        /// apart from later ones.
        /// </summary>
        bool _firstOut;
        /// <summary>
        /// Resolved from _application in the constructor and used by every navigation path in the
        /// form to choose which section's panes are active.
        /// </summary>
        private IUIStateService _stateService;

        public MainForm()
        {
            InitializeComponent();
            // Runs first because it makes the base directory the process's current directory, and
            // relative paths used later resolve against it.
            InitializeFolders();

            // Attached here rather than in the designer. ShowSavingDialog turns off the dialog's
            // own OverwritePrompt, so this handler is the only overwrite check.
            saveFileDialog.FileOk += saveFileDialog_FileOk;
            ApplicationText = "";

            // Load closes the splash screen and opens a project named on the command line, so both
            // happen after construction has finished.
            this.Load += MainForm_Load;
            FormClosing += MainForm_FormClosing;
            Application.ApplicationExit += Application_ApplicationExit;

            // Hooks UI-thread and AppDomain exceptions; both handlers only write the exception to
            // SystemLog.
            InitExceptionInterception();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The form requires _application to provide an IUIStateService. The ribbon is handed
            // to it before any pane is registered.
            _stateService = _application.GetService(typeof (IUIStateService)) as IUIStateService;
            _stateService.Ribbon = ribbonMain;
            // Gives _application a StateChanger built from both the spine and the state service.
            _application.StateChanger = new StateChanger(leftSpine1, _stateService);

            // Spine entries and panes are registered before _application.Init runs.
            InitPanels();

            _application.Init();
            // Fills the application menu's recent-documents list from the user settings service.
            LoadRecentDocuments();

            // The window starts on the Inbound section.
            leftSpine1.ClickLeftPanel(States.Inbound);

            CenterToScreen();
            // The ribbon's help button opens the online help index page through BrowserHelper.
            ribbonMain.HelpButton.Activate += HelpButton_Activate;
            ribbonMain.HelpButton.ToolTip.Description = "Rensalio PopMonger online help";
        }

        private void HelpButton_Activate(object sender, EventArgs e)
        {
            BrowserHelper.BrowseHelpPage(UrlHelp.IndexPage);
        }

        /// <summary>
        /// Adds five spine entries in display order. Then, for each of five UI managers, it puts
        /// the left pane into the spine and the right pane into the content panel, and registers
        /// both panes under the same state name. That pairing lets one SetState call switch the
        /// left and right views together.
        /// </summary>
        private void InitPanels()
        {
            // The same States constant serves as the spine key and, through LocaleManager, as the
            // key for the displayed caption.
            leftSpine1.AddItem(States.Inbound, LocaleManager.GetLocalizedString(States.Inbound), Images.Inbound);
            leftSpine1.AddItem(States.Scheduler, LocaleManager.GetLocalizedString(States.Scheduler), Images.Scheduler);
            leftSpine1.AddItem(States.Outbound, LocaleManager.GetLocalizedString(States.Outbound), Images.OutBoundMail);
            leftSpine1.AddItem(States.Reports, LocaleManager.GetLocalizedString(States.Reports), Images.Reports);
            leftSpine1.AddItem(States.Settings, LocaleManager.GetLocalizedString(States.Settings), Images.Settings1);

            // Inbound uses the PopMongerUIManager panes. The project object of that manager is
            // what open, save and new act on in the rest of this form.
            leftSpine1.AddChild(_application.PopMongerUIManager.LeftPane);
            AddToContentPanel(_application.PopMongerUIManager.RightPane);
            _stateService.AddStateObject(States.Inbound, _application.PopMongerUIManager.LeftPane);
            _stateService.AddStateObject(States.Inbound, _application.PopMongerUIManager.RightPane);

            leftSpine1.AddChild(_application.SchedulerUIManager.LeftPane);
            AddToContentPanel(_application.SchedulerUIManager.RightPane);
            _stateService.AddStateObject(States.Scheduler, _application.SchedulerUIManager.LeftPane);
            _stateService.AddStateObject(States.Scheduler, _application.SchedulerUIManager.RightPane);

            leftSpine1.AddChild(_application.SettingsUIManager.LeftPane);
            AddToContentPanel(_application.SettingsUIManager.RightPane);
            _stateService.AddStateObject(States.Settings, _application.SettingsUIManager.LeftPane);
            _stateService.AddStateObject(States.Settings, _application.SettingsUIManager.RightPane);

            leftSpine1.AddChild(_application.OutBoundsMailsUIManager.LeftPane);
            AddToContentPanel(_application.OutBoundsMailsUIManager.RightPane);
            _stateService.AddStateObject(States.Outbound, _application.OutBoundsMailsUIManager.LeftPane);
            _stateService.AddStateObject(States.Outbound, _application.OutBoundsMailsUIManager.RightPane);

            leftSpine1.AddChild(_application.ReportsUIManager.LeftPane);
            AddToContentPanel(_application.ReportsUIManager.RightPane);
            _stateService.AddStateObject(States.Reports, _application.ReportsUIManager.LeftPane);
            _stateService.AddStateObject(States.Reports, _application.ReportsUIManager.RightPane);
        }

        private void InitExceptionInterception()
        {
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnAppDomainException;
        }

        /// <summary>
        /// Rebuilds the ribbon's recent-documents list from persisted user settings. It is called
        /// again after each open, fresh save or save-as, so the list shows the newly added path.
        /// </summary>
        private void LoadRecentDocuments()
        {
            RibbonHelper.LoadResentDocuments(ribbonMain, _application.GetService(typeof (IUserSettingService)) as IUserSettingService);
        }

        /// <summary>
        /// Removes a path from the persisted recent list and from the ribbon. It is used when a
        /// recent entry points to a file that no longer exists.
        /// </summary>
        private void DeleteRecentDocument(string path)
        {
            RibbonHelper.DeleteResentDocumentPath(path, ribbonMain, _application.GetService(typeof(IUserSettingService)) as IUserSettingService);
        }

        /// <summary>
        /// Records a path in the recent list through the user settings service. Callers follow it
        /// with LoadRecentDocuments to refresh the ribbon.
        /// </summary>
        private void AddResentElement(string path)
        {
            RibbonHelper.AddResentDocumentPath(path, ribbonMain, _application.GetService(typeof (IUserSettingService)) as IUserSettingService);
        }

        /// <summary>
        /// Handles a click on a recent document. The order is: confirm dropping page edits, check
        /// that the file still exists, offer to save a changed project, then open. Yes saves first
        /// and aborts if saving returns false or throws. No opens without saving. Cancel aborts. A
        /// missing file is removed from the recent list and reported in the log panel instead.
        /// </summary>
        private void LoadResendDocument(object sender, DocumentInformationEventArgs e)
        {
            if (!UserAproveNextAction("Are you really want to open project and lose you changes on this page?"))
            {
                return;
            }
            if (File.Exists(e.Document.Path))
            {
                if (_application.PopMongerUIManager.PopMonger.IsProjectChange())
                {
                    DialogResult result = MessageBox.Show("Current project was changed.\r\nDo you want to save changes?", "Confirmation",
                                                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.No:
                            break;
                        case DialogResult.Yes:
                            try
                            {
                                if (!Save())
                                {
                                    return;
                                }
                            }
                            catch (Exception exception)
                            {
                                LogExeptionAndGoTOLogPanel(exception);
                                return;
                            }

                            break;
                        case DialogResult.Cancel:

                            return;
                    }
                }

                OpenProject(e.Document.Path);
            }
            else
            {
                DeleteRecentDocument(e.Document.Path);
                LogStringAndGoTOLogPanel("Such file not exists");
            }
        }
  
        /// <summary>
        /// Closes the project object and then its mail sender service. It does nothing when there
        /// is no project object.
        /// </summary>
        private void ClosePopMonger()
        {
            if (_application.PopMongerUIManager.PopMonger != null)
            {
                _application.PopMongerUIManager.PopMonger.Close();
                _application.PopMongerUIManager.PopMonger.AdvanceMailSenderService.Close();
            }
        }

        #region Events member (Event Handlery)

        /// <summary>
        /// Runs on each Application.Exit. After a restart it closes the project at once. Otherwise
        /// the first call only sets _firstOut, and ClosePopMonger runs from the second call onward.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (_isRestartMessageExit)
            {
                ClosePopMonger();
                return;
            }
            if (!_firstOut)
            {
                _firstOut = true;
                return;
            }
            ClosePopMonger();
        }
       
        /// <summary>
        /// Application.Exit raises FormClosing on open forms, so the unsaved-change prompts in
        /// MainForm_FormClosing still apply to this menu item.
        /// </summary>
        private void mnuExit_Activate(object sender, EventArgs e)
        {
            Application.Exit();      
        }
        
        #region FormClosing event handler (обработчик события FormClosing)

        /// <summary>
        /// Decides whether the window may close. During a restart it closes the project and lets
        /// the window go. With no project object it closes without prompts. Otherwise it asks about
        /// page edits first, then offers to save a changed project: Yes cancels the close when Save
        /// returns false or throws, Cancel cancels it, and No closes without saving.
        /// </summary>
        private void MainForm_FormClosing(object sender, CancelEventArgs e)
        {
            if (_isRestartMessageExit)
            {
                ClosePopMonger();
                return;
            }

            if (_application.PopMongerUIManager.PopMonger == null)
            {
                return;
            }

            if (!UserAproveNextAction(TextResource.UnappliedChangesExitText))
            {
                e.Cancel = true;
                return;
            }

            if (_application.PopMongerUIManager.PopMonger.IsProjectChange())
            {
                DialogResult result = MessageBox.Show("Current project was changed.\r\nDo you want to save changes?", "Confirmation",
                                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                switch (result)
                {
                    case DialogResult.Yes:
                        try
                        {
                            if (!Save())
                            {
                                e.Cancel = true;
                            }
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            // Both catch blocks behave the same way: log the error, switch to the
                            // log panel, and keep the window open.
                            LogExeptionAndGoTOLogPanel(exception);
                            e.Cancel = true;
                        }
                        catch (Exception exception)
                        {
                            LogExeptionAndGoTOLogPanel(exception);
                            e.Cancel = true;
                        }
                        break;

                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }
        #endregion

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // UI-thread exceptions are only logged, and the application keeps running after them.
            SystemLog.WriteToLog(e.Exception);
        }

        private void OnAppDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            // The as cast yields null when the thrown object is not an Exception, and that null is
            // passed on to WriteToLog.
            SystemLog.WriteToLog(e.ExceptionObject as Exception);
        }

        #endregion

        #region Private Members (Закрытые члены)

        /// <summary>
        /// Writes only the exception's message, as a fundamental error entry, and then shows the
        /// log panel.
        /// </summary>
        private void LogExeptionAndGoTOLogPanel(Exception ex)
        {
            (_application.GetService(typeof(ILoggerService)) as ILoggerService).GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message));
            GoToLogPanel();
        }

        private void LogStringAndGoTOLogPanel(string message)
        {
            (_application.GetService(typeof(ILoggerService)) as ILoggerService).GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, message));
            GoToLogPanel();
        }

        private void GoToLogPanel()
        {
            // The log view is reached by switching to Inbound and then handing its current state a
            // LoggerHelperStub through DoEdit.
            _stateService.SetState(States.Inbound);
            _stateService.CurrentState.DoEdit(new LoggerHelperStub());
        }

        /// <summary>
        /// Saves the current project and reports whether it succeeded. An empty ProjectPath marks a
        /// project that was never saved. Such a project goes through the save dialog: any result
        /// other than OK returns false, and a saved path is added to the recent list. An existing
        /// project saves in place and returns the project object's own result. Only
        /// UnauthorizedAccessException is caught here; other exceptions reach the caller.
        /// </summary>
        private bool Save()
        {
            try
            {
                bool newProj = _application.PopMongerUIManager.PopMonger.Setttings.ProjectPath == string.Empty;
                if (newProj)
                {
                    string path;
                    if (SaveFreshProject(out path) != DialogResult.OK)
                    {
                        return false;
                    }
                    AddResentElement(path);
                    LoadRecentDocuments();
                }
                else
                {
                    return _application.PopMongerUIManager.PopMonger.Save();
                }

                return true;
            }
            catch (UnauthorizedAccessException exception)
            {
                LogExeptionAndGoTOLogPanel(exception);
                return false;
            }
        }

        private DialogResult ShowSavingDialog(out string path, string caption)
        {
            // Clears any previous name so the dialog opens empty. The out path is the trimmed file
            // name even when the user cancels.
            saveFileDialog.FileName = string.Empty;
            saveFileDialog.Title = caption;
            saveFileDialog.AddExtension = true;
            // The built-in overwrite prompt is off because saveFileDialog_FileOk makes its own
            // check, which also covers the name with .pm4 appended.
            saveFileDialog.OverwritePrompt = false;
            DialogResult result = saveFileDialog.ShowDialog();
            path = saveFileDialog.FileName.Trim();
            return result;
        }

        /// <summary>
        /// Asks before overwriting only when the chosen file exists. For a FileName like
        /// C:\a\proj.pm4 that exists, it asks about that file. For C:\a\proj without the extension,
        /// it asks only if C:\a\proj.pm4 also exists, and names that file. Answering No sets
        /// Cancel, which keeps the dialog open.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            SaveFileDialog sfd = sender as SaveFileDialog;
            if (sfd != null)
            {
                // ToUpper makes .pm4 and .PM4 both count as the project extension.
                bool hasProjectExtension = Path.GetExtension(sfd.FileName).ToUpper().Equals(".PM4");
                if (File.Exists(sfd.FileName))
                {
                    if (hasProjectExtension || (File.Exists(sfd.FileName + ".PM4".ToLower()) && !hasProjectExtension))
                    {
                        string file = hasProjectExtension ? sfd.FileName : sfd.FileName + ".PM4".ToLower();

                        DialogResult dr = MessageBox.Show("File " + file + " exists. \nDo you want to rewrite it?",
                                                          "Confirmation1", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        e.Cancel = dr == DialogResult.No;
                    }
                }
            }
        }


        /// <summary>
        /// A project that was never saved is written with the project object's Save(path). SaveAs
        /// below passes SaveAs instead, and SaveCommon shows the dialog for both.
        /// </summary>
        private DialogResult SaveFreshProject(out string path)
        {
            return SaveCommon(TextResource.SaveNewProjectCaption, _application.PopMongerUIManager.PopMonger.Save, out path);
        }

        private DialogResult SaveAs(out string path)
        {
            return SaveCommon(TextResource.SaveAsProjectCaption, _application.PopMongerUIManager.PopMonger.SaveAs, out path);
        }

        /// <summary>
        /// Only on OK does it run the path through FileHelper.ChangeExtension with .PM4 and call
        /// func with it. The changed path goes back through the out parameter, so callers record
        /// the same path that was written.
        /// </summary>
        private DialogResult SaveCommon(string caption, SaveFunc func, out string path)
        {
            DialogResult result = ShowSavingDialog(out path, caption);
            if (result == DialogResult.OK)
            {
                path = FileHelper.ChangeExtension(path, ".PM4");
                if (func != null)
                {
                    func(path);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs Save As and, on OK, adds the new path to the recent list. It returns false on
        /// cancel, and also on UnauthorizedAccessException, which it logs. Other exceptions are not
        /// caught here.
        /// </summary>
        private bool SaveAsExt()
        {
            try
            {
                string path;
                if (SaveAs(out path) != DialogResult.OK)
                {
                    return false;
                }
                AddResentElement(path);
                LoadRecentDocuments();
            }
            catch (UnauthorizedAccessException e)
            {
                LogExeptionAndGoTOLogPanel(e);
                return false;
            }
            return true;
        }

        #region Event Handlers(Обработчики событий)
        /// <summary>
        /// Creates a new project. If the project changed, a single Yes/No/Cancel question covers
        /// saving. Its wording also mentions page edits when the current state reports any. If the
        /// project did not change, the user only confirms dropping page edits. Both paths end on
        /// the Inbound section.
        /// </summary>
        private void NewItemAction(object sender, EventArgs e)
        {
            if (_application.PopMongerUIManager.PopMonger.IsProjectChange())
            {
                string message = "Would you like to save your existing project before you make a new one?";
                if (IsPageChanges())
                {
                    message = "Would you like to save your existing project and lost changes on this page before you make a new project?";
                }
                DialogResult result = MessageBox.Show(message, "Question", MessageBoxButtons.YesNoCancel,
                  MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    case DialogResult.Yes:
                        if (!Save())
                        {
                            return;
                        }
                        // Reuses the No branch, so a successful save is followed by the same reset
                        // as declining to save.
                        goto case DialogResult.No;
                    case DialogResult.No:
                        _application.PopMongerUIManager.PopMonger.CreateNewProject();
                        leftSpine1.ClickLeftPanel(States.Inbound);
                        _stateService.SetState(States.Inbound);
                        (_application.GetService(typeof (IUIStateService)) as IUIStateService).SetState(States.Inbound);
                        break;
                }
            }
            else
            {
                if (!UserAproveNextAction("Are you really want to create new project and lose you changes on this page?"))
                {
                    return;
                }

                _application.PopMongerUIManager.PopMonger.CreateNewProject();
                leftSpine1.ClickLeftPanel(States.Inbound);
                _stateService.SetState(States.Inbound);
                (_application.GetService(typeof (IUIStateService)) as IUIStateService).SetState(States.Inbound);
            }
        }

        /// <summary>
        /// Confirms leaving the current page, moves to Inbound, and sets its wizard to the About
        /// page.
        /// </summary>
        private void AboutItemAction(object sender, EventArgs e)
        {

            if (!UserAproveGoToAbout())
            {
                return;
            }
            leftSpine1.ClickLeftPanel(States.Inbound);
            _stateService.SetState(States.Inbound);
            _application.PopMongerUIManager.RightPane.Wizard.SetPage(States.About);
        }

        #region Open Event Handlers
        /// <summary>
        /// Handles the Open command with the same confirm-then-save steps as opening a recent
        /// document, but catches every exception from Save. It then lets the user pick a file. A
        /// trimmed path that does not exist gets a warning box rather than a log entry.
        /// </summary>
        private void OpenItemReaction(object sender, EventArgs e)
        {
            string path;

            if (!UserAproveNextAction("Are you really want to open project and lose you changes on this page?"))
            {
                return;
            }

            if (_application.PopMongerUIManager.PopMonger.IsProjectChange())
            {
                DialogResult result = MessageBox
                    .Show("Current project was changed.\r\nDo you want to save changes?", "Confirmation",
                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                switch (result)
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        try
                        {
                            if (!Save())
                            {
                                return;
                            }
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            LogExeptionAndGoTOLogPanel(exception);
                            return;
                        }
                        catch (Exception exception)
                        {
                            LogExeptionAndGoTOLogPanel(exception);
                            return;
                        }
                        break;
                    case DialogResult.Cancel:

                        return;
                }
            }

            if (openProjectFileDialog.ShowDialog() == DialogResult.OK)
            {
                path = openProjectFileDialog.FileName.Trim();
                if (File.Exists(path))
                {
                    OpenProject(path);
                }
                else
                {
                    MessageBox.Show("Enter correct path to file", "Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Opens a project file and moves the UI to Inbound. Any failure, including one in the
        /// old-format scheduling step, is logged and the log panel is shown. In that case the
        /// recent list is not updated.
        /// </summary>
        private void OpenProject(string path)
        {
            try
            {
                _application.PopMongerUIManager.PopMonger.Open(path);
                // The extension comes from the path the project object reports after opening, not
                // from the argument. Anything other than .PM4, such as a .pmo file, counts as the
                // older format.
                bool isOldFormtaDetected = Path.GetExtension(_application.PopMongerUIManager.PopMonger.Setttings.ProjectPath.ToUpper()) != ".PM4";
                if (isOldFormtaDetected)
                {
                    ScheduleOldMailboxes(_application.PopMongerUIManager.PopMonger.MailboxService.Mailboxes);
                }
                AddResentElement(path);
                LoadRecentDocuments();
                leftSpine1.ClickLeftPanel(States.Inbound);
                _stateService.SetState(States.Inbound);
                // Hands the Inbound state a MailboxesStub through DoEdit, the same call
                // GoToLogPanel makes with LoggerHelperStub.
                _stateService.CurrentState.DoEdit(new MailboxesStub());
            }
            catch (Exception ex)
            {
                LogExeptionAndGoTOLogPanel(ex);
            }
        }

        /// <summary>
        /// Adds the periodic checks of an older project to the scheduler, but only while
        /// SchedulerChecker reports the scheduler active. Each mailbox with CheckTime above zero
        /// gets CheckScheduleEnable set and a scheduler task. Before the first task, the user must
        /// agree to save in the new format.
        /// </summary>
        private void ScheduleOldMailboxes(ReadOnlyCollection<Mailbox> mbs)
        {
            if (SchedulerChecker.IsSchedulerActive())
            {
                bool projectSaved = false;

                foreach (var mb in mbs)
                {
                    if (mb.MailboxInfo.CheckTime > 0)
                    {
                        mb.MailboxInfo.CheckScheduleEnable = true;

                        if (!projectSaved)
                        {
                            // Save is attempted only after a Yes, because || stops at the first
                            // true operand. A refusal or a false result from Save ends the whole
                            // method.
                            if (MessageBox.Show("Do you want to save the project in new format and add mailboxes to scheduler?", "Question", MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Question) != DialogResult.Yes ||
                                !Save())
                            {
                                return;
                            }
                            // The question is asked once per call; later mailboxes rely on the
                            // first answer.
                            projectSaved = true;
                        }

                        var settingsService = _application.PopMongerUIManager.PopMonger.Setttings;

                        string message;
                        // Each task uses the project ID, the mailbox ID and the project path, read
                        // after the save has run.
                        SchedulerChecker.AddTask(settingsService.ProjectID, mb.MailboxInfo.MailboxId, settingsService.ProjectPath, out message);
                    }
                }
            }
        }

        /// <summary>
        /// args[0] is the executable path, so exactly two entries means one argument, which is
        /// opened as a project. Any other count opens nothing.
        /// </summary>
        private void LoadProjectWithCmd()
        {
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length == 2)
            {
                OpenProject(args[1]);
            }
        }
        #endregion
            
        #region Save Event handlers

        private void SaveItemReaction(object sender, EventArgs e)
        {
            // Save's own failures are logged by Save, and the boolean it returns is not shown to
            // the user here.
            if (!UserAproveNextAction("You have made changes to this page which will be not saved if you click 'Yes'. Are you really want to save project and not saved changes on this page?"))
            {
                return;
            }
            Save();
        }


        private void SaveAsItemReaction(object sender, EventArgs e)
        {
            if (!UserAproveNextAction("You have made changes to this page which will be not saved if you click 'Yes'. Are you really want to save project and not saved changes on this page?"))
            {
                return;
            }
            SaveAsExt();
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Matches the project object's Save(string) and SaveAs(string), so SaveCommon can run
        /// either one after the dialog.
        /// </summary>
        private delegate void SaveFunc(string path);

        #region Auto restart handling
        /// <summary>
        /// A message recognized by IsRestartMessage ends the application without prompts;
        /// BeginInvoke moves Restart onto the UI thread when needed. That message is consumed and
        /// not passed to base.WndProc. WM_SHOWMONGER is handled and then still passed on.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (PopMongerRestartManager.IsRestartMessage(m))
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(Restart));
                }
                else
                {
                    Restart();
                }
                return;
            }
            else if (m.Msg == NativeMethods.WM_SHOWMONGER)
	        {
                ShowPopMongerApp();
	        }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Restores a minimized window, then sets TopMost to true and back to its previous value.
        /// This brings the window to the front without leaving it topmost.
        /// </summary>
        private void ShowPopMongerApp()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            bool topMost = TopMost;
            TopMost = true;
            TopMost = topMost;
        }

        private void Restart()
        {
            // Set before Application.Exit so that FormClosing and ApplicationExit take their
            // no-prompt paths.
            _isRestartMessageExit = true;
            Application.Exit();
        }

        #endregion

        #region Ribbon reaction

        private void mnuFileOpen_Activate(object sender, EventArgs e)
        {
            OpenItemReaction(sender, e);
        }

        private void mnuFileNew_Activate(object sender, EventArgs e)
        {
            NewItemAction(sender, e);
        }

        private void mnuFileSave_Activate(object sender, EventArgs e)
        {
            SaveItemReaction(sender, e);
        }

        private void mnuFileSaveAs_Activate(object sender, EventArgs e)
        {
           SaveAsItemReaction(sender, e);
        }       

        private void mnuAbout_Activate(object sender, EventArgs e)
        {
            AboutItemAction(sender, e);
        }

        /// <summary>
        /// Set when the ribbon reports no selected tab, so the next selection change is ignored
        /// rather than switching sections.
        /// </summary>
        bool selectedTabNull;

        /// <summary>
        /// Maps a ribbon tab selection to a section. Events during disposal are ignored, and so is
        /// the first change after the selection was null. DetectSkip also blocks the switch while a
        /// merge-tab state is active.
        /// </summary>
        public void ribbonMain_SelectedTabChanged(object sender, EventArgs e)
        {
            if (Disposing)
            {
                return;
            }
            if (ribbonMain.SelectedTab == null)
            {
                selectedTabNull = true;
                return;
            }
            else if (selectedTabNull)
            {
                selectedTabNull = false;
                return;
            }
            if (DetectSkip())
            {
              return;
            }
            SelectRibbonTab();
        }

        /// <summary>
        /// Each listed tab maps to the section with the same name. Any other tab leaves the state
        /// unchanged.
        /// </summary>
        private void SelectRibbonTab()
        {
            if (ribbonMain.SelectedTab == ribbonInboundTab)
            {
                RibbonChangeTab(States.Inbound);
            }
            else if (ribbonMain.SelectedTab == ribbonOutboundTab)
            {
                RibbonChangeTab(States.Outbound);
            }
            else if (ribbonMain.SelectedTab == ribbonSettingsTab)
            {
                RibbonChangeTab(States.Settings);
            }
            else if (ribbonMain.SelectedTab == ribbonSchedulerTab)
            {
                RibbonChangeTab(States.Scheduler);
            }
            
            else if (ribbonMain.SelectedTab == ribbonReportsTab)
            {
                RibbonChangeTab(States.Reports);
            }

        }

        /// <summary>
        /// Returns true when any of four UI managers' wizards, or the state service itself, reports
        /// IsMergeTab. The Outbound manager's wizard is not part of this check.
        /// </summary>
        private bool DetectSkip()
        {
            if (_application.PopMongerUIManager.RightPane.Wizard.IsMergeTab ||
               _application.SchedulerUIManager.RightPane.Wizard.IsMergeTab ||
               _application.SettingsUIManager.RightPane.Wizard.IsMergeTab ||
               _application.ReportsUIManager.RightPane.Wizard.IsMergeTab ||
            _stateService.IsMergeTab)
            {
               return true;
            }
            return false;
        }

        private void RibbonChangeTab(string state)
        {
            // Moves the spine selection first and then the state service, the same order the other
            // navigation paths in this form use.
            leftSpine1.ClickLeftPanel(state);
            _stateService.SetState(state);

        }

        
        /// <summary>
        /// Returns true when leaving the current page is allowed, and allows at once when there is
        /// no current state. When IsRestoreEnable is set, every "this" in the message becomes
        /// "wizard" and the user is always asked; for example, "changes on this page" becomes
        /// "changes on wizard page". Otherwise the user is asked only if the state reports changes,
        /// with NotSaveExText appended.
        /// </summary>
        private bool UserAproveNextAction(string message)
        {
            if(_stateService.CurrentState == null)
            {  return true;}
            if (_stateService.IsRestoreEnable)
            {
                message = message.Replace("this", "wizard");
                return Components.UserApprove.UserAproveNextAction(message);
            }
            return !_stateService.CurrentState.IsChanged() || Components.UserApprove.UserAproveNextAction(message + TextResource.NotSaveExText);

        }

        /// <summary>
        /// Makes the same decision as UserAproveNextAction, with a fixed message for the wizard
        /// case and UserAproveChangesDiscarding for ordinary page changes.
        /// </summary>
        private bool UserAproveGoToAbout()
        {
            if (_stateService.CurrentState == null)
            { return true; }
            if (_stateService.IsRestoreEnable)
            {
                return Components.UserApprove.UserAproveNextAction("Are you really want to open about page and lose you changes on wizard page?");
            }
            return !_stateService.CurrentState.IsChanged() || Components.UserApprove.UserAproveChangesDiscarding();

        }

        private bool IsPageChanges()
        {
            // A missing current state counts as unchanged. This check only picks the wording of
            // the new-project question.
            if(_stateService.CurrentState == null)
            {
                return false;
            }
            return _stateService.CurrentState.IsChanged();
        }

        #endregion

        /// <summary>
        /// Keeps Panel2 at least Panel2MinSize wide after a resize by moving the splitter left.
        /// Example: width 900 with Panel2MinSize 600 and distance 350 gives 300, which is above
        /// Panel1MinSize 100, so the distance becomes 300. When width minus Panel2MinSize is not
        /// above Panel1MinSize, the distance is left alone.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (splitContainer1.SplitterDistance > splitContainer1.Width - splitContainer1.Panel2MinSize &&
                splitContainer1.Width - splitContainer1.Panel2MinSize > splitContainer1.Panel1MinSize)
            {
                splitContainer1.SplitterDistance = splitContainer1.Width - splitContainer1.Panel2MinSize;
            }
        }

        private void AddToContentPanel(Control ctrl)
        {
            // Every right pane is docked to fill m, so all of them occupy the same area.
            ctrl.Dock = DockStyle.Fill;
            m.Controls.Add(ctrl);
        }

        private void leftSpine1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Uses the clicked item's Tag, converted to a string, as the state name passed to
            // SetState.
            _stateService.SetState(e.ClickedItem.Tag.ToString());
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Closes the splash screen, brings this form forward by looking up its Name in
            // Application.OpenForms, and then opens any project given on the command line.
            SplashScreen.SplashScreen.CloseForm();
            Application.OpenForms[Name].Activate();
            LoadProjectWithCmd();
        }

        private void InitializeFolders()
        {
            // Creates the base directory if it is missing and makes it the current directory, so
            // later relative paths resolve inside it.
            string dir = PathHelper.PathToBaseDirectory();
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            Environment.CurrentDirectory = dir;
        }
    }
}
