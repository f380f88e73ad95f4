/*
 * Implements a wizard page where the user picks a mailbox of the loaded project, sets how many
 * minutes apart it is checked and whether its last check time is reset, and registers that mailbox
 * with the scheduler service. Activate puts the page in add mode and fills the combo box from the
 * project's mailboxes, while Show switches to edit mode for an existing task, first loading the
 * task's project when another one is open. Apply validates input, writes the values into the
 * mailbox's MailboxInfo, saves the project, adds the task only in add mode and then hands control
 * to the current UI state. The fields _edit, _task and the control snapshot in _controlsDic are
 * shared by these paths, and the wizard must be assigned before Activate or Show because error
 * display and the change indicator go through it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ServiceProcess;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Collections.ObjectModel;

using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.State;
using SyvaRex.PopMongerUI;

using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings.Interfaces;
using Rensalio.Common.Helpers;
using Rensalio.Scheduler;
using Divelements.SandRibbon;
using SyvaRex.Helpers;
using Rensalio.Common;
using SyvaRex.SchedulerHelper;
using SyvaRex.Scheduler.HelperTypes;

namespace SyvaRex.Scheduler
{
    public partial class SchedulerAddTaskPage : UserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Raised by OnStop after the ribbon stop button passes its rights check; subscribers do
        /// the actual stopping.
        /// </summary>
        public event EventHandler StopEvent;
        public event EventHandler AddNewTaskEvent;
        /// <summary>
        /// Raised with the edited task from Show, and with null from Activate so listeners know no
        /// task is selected.
        /// </summary>
        public event EventHandler<ItemEventArgs> TaskSelect;

        private WizardControl _wizard;
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// False in add mode (set by SetDefaultValues) and true after Show; it controls the
        /// duplicate check and task registration in Apply and how the edit and delete ribbon
        /// buttons respond.
        /// </summary>
        private bool _edit;
        private bool _active;
        /// <summary>
        /// Assigned only by Show; read by the delete handler and WizardEntityName.
        /// </summary>
        private SchedulerTask _task;
        /// <summary>
        /// Set to the task name by Show; Activate uses it as the page display name whenever it is
        /// not empty.
        /// </summary>
        private string _menuName="";
        /// <summary>
        /// Carries _task to subscribers when the user confirms deletion.
        /// </summary>
        public event EventHandler<SchedulerTaskEventArgs> DeleteTaskEvent;

        /// <summary>
        /// Stores controls and their state.
        /// </summary>
        Dictionary<Control, ControlState> _controlsDic = new Dictionary<Control, ControlState>();

        /// <summary>
        /// SchedulerAddTaskPage constructor.
        /// </summary>
        /// <param name="provider">Program global provider.</param>
        public SchedulerAddTaskPage(IServiceProvider provider)
        {
            // Builds the form controls, then the ribbon buttons, which live in a ribbon chunk
            // rather than in Controls.
            InitializeComponent();
            InitializeRibbon();
            // The provider must actually be a SyvaRexApplication, because several methods cast it
            // to that type.
            _serviceProvider = provider;
        }

        /// <summary>
        /// Show form for editing SchedulerTask.
        /// </summary>
        /// <param name="obj">Object must be SchedulerTask type</param>
        public void Show(object obj)
        {
            // Any argument other than a SchedulerTask, including null, is rejected with
            // ArgumentException.
            if (!(obj is SchedulerTask))
            {
                throw new ArgumentException("obj hasn't SchedulerTask type.");
            }

            PopmongerUIManager popMongerUIManager
                        = ((SyvaRexApplication)_serviceProvider).GetManager(typeof(PopmongerUIManager))
                            as PopmongerUIManager;

            // A task belongs to one project; if the open project differs, the task's project has
            // to be loaded before the task can be edited.
            if(popMongerUIManager.PopMonger.Setttings.ProjectID !=((SchedulerTask)obj).ProjectID)
            {
                // Yes saves the current project first, No discards it, and Cancel leaves Show
                // without changing anything.
                switch(MessageBox.Show("To edit this task you should load another project. Do you want to save current project before load another project to edit this task?",
                    "Question",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                                            try
                                            {
                                                // When Save reports false, the user is asked for a
                                                // new file via CreateNewPath; the project is saved
                                                // there and added to the recent list, and cancelling
                                                // the dialog aborts Show.
                                                if(!popMongerUIManager.PopMonger.Save())
                                                {
                                           
                                                    string projPath="";
                                                    if(CreateNewPath(out projPath))
                                                    {
                                                        popMongerUIManager.PopMonger.SaveAs(projPath);
                                                        UpdateRibbon(projPath);
                                                    }
                                                    else
                                                    {
                                                        return;
                                                    }
                                                 }
                                            }
                                            catch(UnauthorizedAccessException ex)
                                            {
                                                // An access error while saving stops Show before any
                                                // other project is opened.
                                                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                return;
                                            }
                                            break;
                  
                     case DialogResult.No:
                     break;

                     case DialogResult.Cancel:
                     return;
                }

                // GetPath asks the scheduler service for the project's file path and yields an
                // empty string when the service cannot be reached.
                string projFilePath=GetPath(((SchedulerTask)obj).ProjectID);
                    
                    // Open failures are reported and Show returns, so no edit state is set up.
                    if(System.IO.File.Exists(projFilePath))
                    {
                        try
                        {
                            popMongerUIManager.PopMonger.Open(GetPath(((SchedulerTask)obj).ProjectID));
                        }
                        catch(UnauthorizedAccessException ex)
                        {
                            MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        catch(System.IO.IOException ex)
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                            // A missing file is reported either as an access problem or as a file
                            // that does not exist, depending on the rights check for that path.
                            if(!FileHelper.HasAccessRights(projFilePath))
                            {
                                    MessageBox.Show("Access to the path " + projFilePath + " is denied.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                            }
                            else
                            {
                                    MessageBox.Show("Such file " + projFilePath + " not exists","Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                            }
                    } 
            }

            // A task's TaskID is matched against mailbox IDs, so a task whose mailbox was removed
            // from the project cannot be edited.
            if(!FindMailBoxInLoadedProject(((SchedulerTask)obj).TaskID))
            {
                MessageBox.Show("Can't edit mailbox, because it was deleted from project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _task=((SchedulerTask)obj);
            _menuName=_task.Name;

            // The edit-mode flags below are set after switching pages, so if activation during
            // SetPage resets them to add mode they are applied again afterwards.
            _wizard.SetPage(States.SchedulerTask);
            _edit = true;
            // The mailbox is locked in edit mode because the task is tied to that mailbox.
            cBMailBoxes.Enabled = false;

            // The mailbox and its values are loaded before the snapshot is taken, so the loaded
            // values count as unchanged and the apply indicator starts hidden.
            UpdateContent((SchedulerTask)obj);
            UpdateDetectAllControls();
            IsApplyEnabled = false;
            OnItemSelected(((SchedulerTask)obj));
        }

        /// <summary>
        /// Get or set Active.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }

        /// <summary>
        /// Get if some of properties were changed
        /// </summary>
        public bool Change
        {
            get
            {
                // True when any control's current value differs from the snapshot taken by
                // UpdateDetectAllControls.
                return ControlsChecker.Changes(_controlsDic);
            }
        }

        /// <summary>
        /// Activate the add task page.
        /// </summary>
        /// <param name="info">WizardPageInfo</param>
        public void Activate(WizardPageInfo info)
        {
            // Resets the buttons and controls to add mode before filling the page info, and takes
            // the snapshot last so the defaults count as unchanged.
            SetDefaultButtonState(info);
            SetDefaultValues();
            info.Name = States.SchedulerTask;
            info.DisplayName = "Task";
            info.OnlineHelp = SyvaRex.Resources.UrlHelp.SchedulerPage;
            UpdateAndFixRibbon(info);
  
            // After an edit has named the page, the task name replaces the generic display name.
            if (!string.IsNullOrEmpty(_menuName))
            {
                    info.DisplayName=_menuName;
            }
            UpdateContentandInstallMenu(info);
            UpdateDetectAllControls();
            OnItemSelected(null);
        }

        /// <summary>
        /// Set default buttons state to WizardPageInfo.
        /// </summary>
        /// <param name="info">WizardPageInfo</param>
        private void SetDefaultButtonState(WizardPageInfo info)
        {
            // Next is shown but disabled, so leaving the page goes through Back, Apply or the
            // ribbon.
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        /// <summary>
        /// Update and fix the ribbon chunk for the master page.
        /// </summary>
        /// <param name="info">WizardPageInfo</param>
        private void UpdateAndFixRibbon(WizardPageInfo info)
        {
            // Rebuilds the chunk on every activation and replaces all chunks in the page info, so
            // only this page's scheduler buttons appear on the tab.
            shedulerTasks.Items.Clear();
            shedulerTasks.Items.AddRange(new WidgetBase[]
            {
                rbntNewShedulerTask, rbntEditShedulerTask, rbntDeleteShedulerTask, rbtnStopSheduler, rbtnStartSheduler
            });
            info.TabName = "ribbonSchedulerTab";
            info.Chunks.Clear();
            info.Chunks.Add(shedulerTasks);
        }

        /// <summary>
        /// Go to next page of wizard control.
        /// </summary>
        /// <returns>Can go to next page</returns>
        public bool NextAction()
        {
            // Always allows moving forward; the Next button is disabled by SetDefaultButtonState
            // anyway.
            return true;
        }
        /// <summary>
        /// Go to prev page of wizard control.
        /// </summary>
        /// <returns>Can go to prev page</returns>
        public bool BackAction()
        {
            // Unsaved changes block going back unless the user agrees to discard them.
            if (Change && !UserApprove.UserAproveChangesDiscarding())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save info which user enter in this page.
        /// </summary>
        public void Apply()
        {
            // Clears any earlier error first, so only the problems found in this attempt are
            // shown.
            ClearError();
            if (!ValidateData())
            {
                return;
            }

            // ValidateData has already ensured the text parses to a whole number of at least 1, so
            // the parse result is used as is; for example "15" gives 15 minutes.
            int time = 1;

            int.TryParse(textBoxCheckTime.Text.Trim(), out time);

            // Without a selected Mailbox item nothing is saved, and no message is shown.
            Mailbox mailbox = cBMailBoxes.SelectedItem as Mailbox;
            if (mailbox == null)
            {
                return;
            }

            PopmongerUIManager popMongerUIManager
                        = ((SyvaRexApplication)_serviceProvider).GetManager(typeof(PopmongerUIManager))
                            as PopmongerUIManager;

            SchedulerControlPoint schedulerControlPoint = new SchedulerControlPoint();
            MailboxInfo mailboxInfo = mailbox.MailboxInfo;


            // In add mode a mailbox that already has a scheduled task is rejected with an error on
            // the combo box.
            if (!_edit && schedulerControlPoint.IsTaskExist(mailboxInfo.MailboxId))
            {
                ShowError(cBMailBoxes, "Mailbox is already schedule");
                return;
            }

            // The user confirms saving and applying; the prompt receives _edit so it can differ
            // between adding and editing.
            if (!UserApprove.UserSaveAndApplyScheduledOption(_edit))
            {
                return;
            }

            // The previous values are kept so they can be restored if saving fails with an access
            // error.
            bool oldResetTime =mailboxInfo.ResetTime;
            int oldCheckTime=mailboxInfo.CheckTime;


            // The new values go into MailboxInfo before saving so the saved project file contains
            // them.
            mailboxInfo.ResetTime = checkBoxReset.Checked;
            mailboxInfo.CheckTime = time;

            // The project ID is read before saving and passed to the scheduler below.
            Guid projID=popMongerUIManager.PopMonger.Setttings.ProjectID;
        
            try
            {
                     // A project without a path must first be saved through the dialog; the name
                     // gets the .PM4 extension and joins the recent documents, and cancelling
                     // stops Apply before any task is registered.
                     if (string.IsNullOrEmpty(popMongerUIManager.PopMonger.Setttings.ProjectPath))
                     {
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                    string path = FileHelper.ChangeExtension(saveFileDialog.FileName.Trim(), ".PM4");
                                    popMongerUIManager.PopMonger.Save(path);
                                    UpdateRibbon(path);
                            }
                            else
                            {
                                    return;
                            }
                     }
                     else
                     {
                            popMongerUIManager.PopMonger.Save();        
                     }
            }
            catch (UnauthorizedAccessException ex)
            {
                // On an access error the mailbox gets its old values back, so the in-memory
                // project matches what was last saved.
                MessageBox.Show(ex.Message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                mailboxInfo.ResetTime = oldResetTime;
                mailboxInfo.CheckTime = oldCheckTime;
                return;
            }
            

            // Only new tasks are registered with the scheduler, using the project ID, the mailbox
            // ID and the project path; a failure is shown as a warning and ends Apply.
            if (!_edit)
            {
                string messError;
                bool taskLoaded = SchedulerChecker.AddTask(projID,
                                                                                        mailboxInfo.MailboxId,
                                                                                        popMongerUIManager.PopMonger.Setttings.ProjectPath,
                                                                                        out messError);
                    if (!taskLoaded)
                    {
                            MessageBox.Show(messError, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
            }

            // The page is marked active again once the data has been saved.
            _active = true;

            IUIStateService iuiService = 
                _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            // Passes control to the current UI state with a SchedulerStub, after the project has
            // been saved and any new task added.
            iuiService.CurrentState.DoEdit(new SchedulerStub());
        }

        /// <summary>
        /// Allow to deactivate page.
        /// </summary>
        public bool Deactivate()
        {
            // The page never refuses deactivation; unsaved changes are checked in BackAction and
            // the new-task handler instead.
            return true;
        }

        /// <summary>
        /// Get next page name.
        /// </summary>
        public string Next
        {
            get 
            {
                // Both directions lead to the scheduler overview page.
                return States.Scheduler;
            }
        }

        /// <summary>
        /// Get prev page name.
        /// </summary>
        public string Back
        {
            get
            {
                return States.Scheduler;
            }
        }
        /// <summary>
        /// Get or set wizard.
        /// </summary>
        public WizardControl Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                _wizard = value;
            }
        }
        /// <summary>
        /// Update page content and install menu.
        /// </summary>
        private void UpdateContentandInstallMenu(WizardPageInfo info)
        {
            // The controller is disposed before the service is contacted; if the service is not
            // installed or not running, the install menu is built without a project list.
            using (SchedulerController controller=new SchedulerController())
            {
                if(!controller.ServiceInstalled)
                {
                    SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallScheduler(info, null);    
                    return;
                }

                if(controller.ServiceControllerStatus!=ServiceControllerStatus.Running)
                {
                    SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallScheduler(info, null);  
                    return;
                }
            }

            SchedulerControlPoint controlPoint=new SchedulerControlPoint();

            try
            {
                // Probes the scheduler connection; socket or remoting failures fall back to the
                // menu without projects and show a message.
                controlPoint.test();
            }
            catch (SocketException)
            {
                SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallScheduler(info, null);
                MessageBox.Show("Can't restart servise", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }
            catch (RemotingException)
            {
                SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallScheduler(info, null);
                MessageBox.Show("Can't restart servise", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }

            // The menu receives the scheduled projects only when the probe succeeded.
            SyvaRex.PopMonger.HelpersTypes.InstallMenu.InstallScheduler(info, controlPoint.Projects);
        }

        /// <summary>
        /// Update page content.
        /// </summary>
        /// <param name="task">Scheduler task.</param>
        private void UpdateContent(SchedulerTask task)
        {
            // A null task is ignored, otherwise the first combo item whose mailbox ID equals the
            // task ID is selected and its values loaded; with no match the selection stays as it
            // was.
            if (task == null)
            {
                return;
            }
            for (int i = 0; i < cBMailBoxes.Items.Count; i++)
            {
                Mailbox mailbox = cBMailBoxes.Items[i] as Mailbox;
                if (mailbox != null && mailbox.MailboxInfo.MailboxId == task.TaskID)
                {
                    cBMailBoxes.SelectedIndex = i;
                    UpdateData(mailbox.MailboxInfo);
                    break;
                }
            }
        }

        /// <summary>
        /// Set and initialize page default values.
        /// </summary>
        private void SetDefaultValues()
        {
            // Returns the page to add mode: errors cleared, combo unlocked and refilled from the
            // loaded project's mailboxes.
            ClearError();
            _active = true;
            _edit = false;
            IsApplyEnabled = true;
            cBMailBoxes.Enabled = true;
            cBMailBoxes.Items.Clear();

            PopmongerUIManager popMongerUIManager
                = ((SyvaRexApplication)_serviceProvider).GetManager(typeof(PopmongerUIManager))
                    as PopmongerUIManager;
            // Without the UI manager the combo box stays empty and the input values are left
            // unchanged.
            if (popMongerUIManager == null)
            {
                return;
            }

            foreach (Mailbox mailbox in popMongerUIManager.PopMonger.MailboxService.Mailboxes)
            {
                cBMailBoxes.Items.Add(mailbox);
            }
            // The first mailbox is preselected and its values loaded; with no mailboxes the inputs
            // fall back to 1 minute and no reset.
            if (cBMailBoxes.Items.Count > 0)
            {
                cBMailBoxes.SelectedIndex = 0;
                UpdateData((cBMailBoxes.Items[0] as Mailbox).MailboxInfo);
            }
            else
            {
                textBoxCheckTime.Text = "1";
                checkBoxReset.Checked = false;
            }
        }

        /// <summary>
        /// Fires only for selections the user commits, so the programmatic SelectedIndex changes in
        /// SetDefaultValues and UpdateContent call UpdateData themselves.
        /// </summary>
        private void cBMailBoxes_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Mailbox mailbox = cBMailBoxes.SelectedItem as Mailbox;
            if (mailbox == null)
            {
                return;
            }
            UpdateData(mailbox.MailboxInfo);
        }

        /// <summary>
        /// Copies the mailbox's stored settings into the inputs; a CheckTime of 30 shows as "30".
        /// </summary>
        private void UpdateData(MailboxInfo info)
        {
            checkBoxReset.Checked = info.ResetTime;
            textBoxCheckTime.Text = info.CheckTime.ToString();
        }

        /// <summary>
        /// Shows the wizard's error label and an error icon next to the given control; ClearError
        /// below undoes both.
        /// </summary>
        private void ShowError(Control control, string message)
        {
            _wizard.ErrorMessageLabel.Visible = true;
            errorProvider.SetError(control, message);
        }

        private void ClearError()
        {
            errorProvider.Clear();
            _wizard.ErrorMessageLabel.Visible = false;
        }

        #region Validation
        private void textBoxCheckTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as backspace are accepted; together with a maximum
            // length of 5 this limits typed values to 99999, and ValidateData parses the text
            // again.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        #endregion
        private void OnItemSelected(object task)
        {
            // The handler is copied to a local before the null check and then invoked.
            EventHandler<ItemEventArgs> handler = TaskSelect;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(task));
            }
        }

        /// <summary>
        /// Get the path if location.
        /// </summary>
        /// <param name="guid">Project id</param>
        /// <returns>Path to the project</returns>
        private string GetPath(Guid guid)
        {
            try
            {
                // Looks the project up through the scheduler service; connection failures over
                // sockets or remoting end in an empty string.
                SchedulerControlPoint controlPoint = new SchedulerControlPoint();
                SchedulerProject info=controlPoint.GetProject(guid);
                return info.ProjectFilePath;
            }
            catch (SocketException)
            {
            }
            catch (RemotingException)
            {
            }
            return "";
        }

        /// <summary>
        /// Check if controls have correct values.
        /// </summary>
        /// <returns>Validate result</returns>
        private bool ValidateData()
        {
            // Checks in order: mailbox chosen, minutes not empty, minutes a whole number, minutes
            // at least 1; for example "0" parses to 0 and fails the last check, and "007" passes
            // as 7.
            if (string.IsNullOrEmpty(cBMailBoxes.Text))
            {
                ShowError(cBMailBoxes, "Set mailbox for schedule");
                return false;
            }
            if (string.IsNullOrEmpty(textBoxCheckTime.Text))
            {
                ShowError(labelMinutes, "Enter correct minutes");
                return false;
            }

            int minutes = 1;

            if (!string.IsNullOrEmpty(textBoxCheckTime.Text) && !int.TryParse(textBoxCheckTime.Text.Trim(), out minutes))
            {
                ShowError(labelMinutes, "Enter correct minutes");
                return false;
            }

             if (minutes < 1)
            {
                ShowError(labelMinutes, "Enter correct minutes");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save controls and their values.
        /// </summary>
        private void UpdateDetectAllControls()
        {
            // Replaces the snapshot with the current values of all child controls, which Change
            // and ChangeApplyStatus compare against.
            _controlsDic.Clear();
            ControlsChecker.DetectAllControls(Controls, _controlsDic);
        }

        private bool FindMailBoxInLoadedProject(Guid guid)
        {
             // Reads the mailboxes of whatever project is loaded at the time of the call, so in
             // Show it sees the project opened just before.
             ReadOnlyCollection<Mailbox> mailBoxes = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService.Mailboxes;
             for (int i = 0; i < mailBoxes.Count; ++i)
             {
                    if (mailBoxes[i].MailboxInfo.MailboxId == guid)
                    {
                            return true;
                    }
             }
             return false;
        }
        #region Change State Detection

        /// <summary>
        /// Check id some value was changed.
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">EventArgs</param>
        private void textBoxCheckTime_TextChanged(object sender, EventArgs e)
        {
            // Typing, toggling the check box or changing the mailbox all go through
            // ChangeApplyStatus.
            ChangeApplyStatus();
        }

        /// <summary>
        /// Check id some value was changed.
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">EventArgs</param>
        private void checkBoxReset_CheckedChanged(object sender, EventArgs e)
        {
            ChangeApplyStatus();
        }

        /// <summary>
        /// Check id some value was changed.
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">EventArgs</param>
        private void cBMailBoxes_SelectedValueChanged(object sender, EventArgs e)
        {
            ChangeApplyStatus();
        }

        /// <summary>
        /// If some control values were changed enable setapply.
        /// </summary>
        private void ChangeApplyStatus()
        {
            // The indicator is shown only while values differ from the snapshot; typing the
            // original value back hides it again.
            IsApplyEnabled = ControlsChecker.Changes(_controlsDic);
        }

        /// <summary>
        /// Set ApplyEnables flag.
        /// </summary>
        private bool IsApplyEnabled
        {
            // Write-only: it just toggles the wizard's changes label.
            set
            {
                _wizard.ChangesMessageLabel.Visible = value;
            }
        }
        #endregion

       /// <summary>
       /// Adds the saved path to the recent documents and reloads that list on the ribbon.
       /// </summary>
       private void UpdateRibbon(string path)
       {
            IUIStateService iuiService = 
                _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            IUserSettingService userSettings = 
                (IUserSettingService)_serviceProvider.GetService(typeof(IUserSettingService));

            RibbonHelper.AddResentDocumentPath(path, iuiService.Ribbon, userSettings);
            RibbonHelper.LoadResentDocuments(iuiService.Ribbon, userSettings);
       }

        public string WizardEntityName
        {
            get
            {
                // Null until Show has assigned a task; in this class only Show sets _task.
                if(_task==null)
                {
                    return null;
                }

                // Joins name, task ID and project ID into one key, so two tasks with the same name
                // still give different values.
                return  _task.Name+_task.TaskID.ToString()+_task.ProjectID.ToString();
            }
        }

        /// <summary>
        /// Returns false with an empty path when the dialog is cancelled; otherwise the chosen name
        /// gets the .PM4 extension.
        /// </summary>
        private bool CreateNewPath(out string path)
        {
            path="";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                path = FileHelper.ChangeExtension(saveFileDialog.FileName.Trim(), ".PM4"); 
                return true;
            }
            return false;
        }

        private void SchedulerAddTaskPage_Load(object sender, EventArgs e)
        {
            // Draws onto copies, so the original resource images are left untouched.
            Bitmap bitmap = new Bitmap(rbtnStartSheduler.Image);

            // The shield image is half the button image's width and height and is drawn onto both
            // the start and stop icons.
            Bitmap newBitmap = DemoApplication.UacHelper.GetUacShieldImage2(rbtnStartSheduler.Image.Width / 2,
                rbtnStartSheduler.Image.Height / 2);

            DemoApplication.UacHelper.DrawImage(newBitmap, bitmap);

            rbtnStartSheduler.Image = bitmap;

            bitmap = new Bitmap(rbtnStopSheduler.Image);

            DemoApplication.UacHelper.DrawImage(newBitmap, bitmap);

            rbtnStopSheduler.Image = bitmap;
        }
        #region Ribbon Handlers
        /// <summary>
        /// Add new sheduler task.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void rbntNewShedulerTask_Activate(object sender, EventArgs e)
        {
            // Unsaved changes must be discarded with the user's approval before owners are told to
            // start a new task.
            if (Change)
            {
                if (!UserApprove.UserAproveChangesDiscarding())
                {
                    return;
                }
            }
            InvokeAddNewTaskEvent();
        }

        /// <summary>
        /// Edit sheduler task.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void rbntEditShedulerTask_Activate(object sender, EventArgs e)
        {
            // Editing is started elsewhere through Show, so this button only tells the user
            // whether a task is already being edited.
            if (_edit)
            {
                MessageBox.Show("You are already editing task.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Task isn't schedule, you can't edit it.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Delete sheduler task.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void rbntDeleteShedulerTask_Activate(object sender, EventArgs e)
        {
            // Deletion needs an edited task; after confirmation owners receive it and the wizard
            // returns to the scheduler page.
            if (!_edit)
            {
                MessageBox.Show("Task isn't schedule, you can't delete it.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!UserApprove.UserApproveDelete("Are you sure you want to delete shedule task?"))
            {
                return;
            }

            InvokeDeleteTaskEvent(_task);
            _wizard.SetPage(SyvaRex.State.States.Scheduler);
        }

        /// <summary>
        /// Stop service.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void rbtnStopSheduler_Activate(object sender, EventArgs e)
        {
            // On Vista or later the stop goes ahead at once; on earlier systems only an
            // administrator may stop the service.
            if (VistaHelper.IsRunningVistaOrLater())
            {
                OnStop();
            }
            else
            {
                if (VistaHelper.IsAdministrator())
                {
                    OnStop();
                }
                else
                {
                    MessageBox.Show("The service can not be stopped. Administrator rights are required!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void OnStop()
        {
            // Owners are notified before the wizard moves back to the scheduler overview.
            InvokeStopEvent();
            _wizard.SetPage(SyvaRex.State.States.Scheduler);
        }

        private void InvokeStopEvent()
        {
            // The same null-checked invoke pattern is used for the add-task and delete events
            // below.
            EventHandler handler = StopEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void InvokeAddNewTaskEvent()
        {
            EventHandler handler = AddNewTaskEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void InvokeDeleteTaskEvent(SchedulerTask task)
        {
            EventHandler<SchedulerTaskEventArgs> handler = DeleteTaskEvent;
            if (handler != null)
            {
                handler(this, new SchedulerTaskEventArgs(task));
            }
        }
        #endregion
    }
}
