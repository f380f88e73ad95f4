/*
 * Implements the first page of the task wizard, where the user names a mail-checking task and
 * picks its kind: message failures, unsubscribe, subscribe with optional confirmation, or custom.
 * Show turns an existing task into a TaskWizardWraper and points the wizard at this page. Activate
 * then reads that wrapper back from _wizard.CurrentObject, resets the controls and fills them for
 * editing or for a new task. NextAction validates the name, writes the name and chosen
 * GuiWizardTaskType into the wrapper and moves to the filter, action or custom page. BackAction
 * returns to the task list, asking first when Change reports edits. _wizWrapper and _cacheName are
 * rebuilt on every Activate, so Activate must run before navigation or Change is used.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

using SyvaRex.State;
using SyvaRex.Components;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Attributes;


using Rensalio.PopMonger;
using Rensalio.PopMonger.Tasks.Enum;
using Rensalio.Mail;
using Rensalio.Scheduler;
using Rensalio.Common;
using Rensalio.Common.LicenceManager;

using SyvaRex.Components.Interfaces;

namespace SyvaRex.PopMongerUI
{
    /// <summary>
    /// TaskStepSelectType
    /// </summary>
    [EditableWizard]
    public partial class TaskStepSelectType : BaseUserControl, IWizardItem, IFirstWizardPage, IObjectEditor, IWizardEditable
    {
        #region Fiels
        /// <summary>
        /// Set from _wizard.CurrentObject in Activate, just after SetDefaultValues nulls it; most
        /// members dereference it directly and so rely on Activate having run.
        /// </summary>
        private TaskWizardWraper _wizWrapper;
        #endregion

        #region Cache
        /// <summary>
        /// Holds the working task name between RestoreNameTask and RestoreNameField while Activate
        /// fills the page in edit mode.
        /// </summary>
        private class CacheName
        {
            #region Fiels
            private string _taskName = string.Empty;
            #endregion

            #region Properties
            public string TaskName
            {
                get { return _taskName; }
                set { _taskName = value; }
            }
            #endregion
        }

        /// <summary>
        /// SetDefaultValues empties this on each Activate, so a cached name never carries over from
        /// one activation to the next.
        /// </summary>
        private CacheName _cacheName = new CacheName();
        #endregion

        #region Ctor
        /// <summary>
        /// Create a new instance of TaskStepSelectType
        /// </summary>
        /// <param name="provider">Service provider instance.</param>
        public TaskStepSelectType(IServiceProvider provider)
            : base()
        {
            InitializeComponent();
           // Kept for later lookups of IUIStateService and ILicenceService.
           this._serviceProvider = provider;
        }
        #endregion

        #region WizardTaskWrapper from TaskEditor
        /// <summary>
        /// Set a new TaskWizardWraper for the task being shown 
        /// </summary>
        /// <param name="obj">Obj of TaskWizardWrapperShow type.</param>
        public void Show(object obj)
        {
            // Anything that is not a TaskWizardWrapperShow, including null, fails this test and
            // raises ArgumentException.
            if (!(obj is TaskWizardWrapperShow))
            {
                throw new ArgumentException("obj hasn't TaskWizardWrapperShow type.");
            }
            ConstractWraper((obj as TaskWizardWrapperShow).InnerTask);
        }

        /// <summary>
        /// task and innerTask are the same object, so the TaskType changes below alter the caller's
        /// task. For two-part subscribe tasks, the partner is found by SubTaskID in the same
        /// mailbox; if it is missing, the task is marked Custom and edited alone. The originals go
        /// to the wrapper constructor, while Task and ConfirmationTask get clones.
        /// </summary>
        private void ConstractWraper(CheckMailTask innerTask)
        {
            TaskWizardWraper wraper;
            CheckMailTask task = innerTask;

            switch (innerTask.TaskType)
            {
                // innerTask is the initial-request half here, so it stays the main task and its
                // partner becomes ConfirmationTask; if either is Custom, both are marked Custom.
                case TaskWizardType.ProcessSubscribeConfimationInitialRequest:
                    CheckMailTask subscribeTask =
                        FindSubtask(innerTask.SubTaskID, innerTask.Mailbox.Tasks);
                    if (subscribeTask == null)
                    {
                        task.TaskType = TaskWizardType.Custom;
                        wraper = new TaskWizardWraper(true, task, null);
                        wraper.Task = (CheckMailTask)task.Clone();
                    }
                    else
                    {
                        if (task.TaskType == TaskWizardType.Custom ||
                            subscribeTask.TaskType == TaskWizardType.Custom)
                        {
                            task.TaskType = TaskWizardType.Custom;
                            subscribeTask.TaskType = TaskWizardType.Custom;
                        }
                        wraper = new TaskWizardWraper(true, task, subscribeTask);
                        wraper.Task = (CheckMailTask)task.Clone();
                        wraper.ConfirmationTask = (CheckMailTask)subscribeTask.Clone();
                    }
                    break;
                // innerTask is the confirmation half here; in the normal path the roles swap, so
                // the partner found by SubTaskID becomes the main Task and innerTask becomes
                // ConfirmationTask.
                case TaskWizardType.ProcessSubscribeConfimation:
                    CheckMailTask confirmationTask =
                        FindSubtask(innerTask.SubTaskID, innerTask.Mailbox.Tasks);

                    if (confirmationTask == null)
                    {
                        task.TaskType = TaskWizardType.Custom;
                        wraper = new TaskWizardWraper(true, task, null);
                        wraper.Task = (CheckMailTask)task.Clone();
                    }
                    else
                    {
                        if (task.TaskType == TaskWizardType.Custom ||
                            confirmationTask.TaskType == TaskWizardType.Custom)
                        {
                            // A Custom pair keeps innerTask first, unlike the swapped order used
                            // below.
                            task.TaskType = TaskWizardType.Custom;
                            confirmationTask.TaskType = TaskWizardType.Custom;
                            wraper = new TaskWizardWraper(true, task, confirmationTask);
                            wraper.Task = task.Clone() as CheckMailTask;
                            wraper.ConfirmationTask = confirmationTask.Clone() as CheckMailTask;
                            break;
                        }
                        wraper = new TaskWizardWraper(true, confirmationTask, task);
                        wraper.Task = confirmationTask.Clone() as CheckMailTask;
                        wraper.ConfirmationTask = task.Clone() as CheckMailTask;
                        break;
                    }
                    break;
                // Every other type is edited as a single task with no confirmation part.
                default:
                    wraper = new TaskWizardWraper(true, task, null);
                    wraper.Task = (CheckMailTask)task.Clone();
                    break;
            }

            // Activate of this page reads the wrapper back from CurrentObject, so it must be set
            // before SetPage.
            _wizard.CurrentObject = wraper;
            _wizard.SetPage(States.TaskStepSelectType);
        }
        #endregion
                
        #region SaveChanging for TaskEditor

        #region Properties
        /// <summary>
        /// Has changes been made?
        /// </summary>
        public bool Change
        {
            get
            {
                // A new task always counts as changed. When editing, only control changes count on
                // the first visit (FromPage null); after returning from a later page,
                // IsCounterPart also counts. The non-short-circuit | evaluates both checks.
                if (_wizWrapper.IsForEdit)
                {
                    if (_wizWrapper.FromPage == null)
                    {
                        return Components.ControlsChecker.
                            Changes(_controlsDic);
                    }

                    return IsChangesHaveBeenDoneWhileEditing() | 
                           Components.ControlsChecker.Changes(_controlsDic);
                }
                return true;
            }
        }

        #region Chek Changess
        private bool IsConfirmationStep()
        {
            return _wizWrapper.IsConfirmationStep();
        }

        private bool IsChangesHaveBeenDoneWhileEditing()
        {
            // With no wrapper there is nothing to compare, so this reports no changes.
            if (_wizWrapper == null) return false;

            return _wizWrapper.IsCounterPart();
        }
        #endregion
        #endregion
        #endregion

        #region IWizardItem Members SetInterface

        /// <summary>
        /// Order matters: SetDefaultValues nulls the wrapper and resets the controls before the
        /// wrapper is read again. The radio changes it makes raise the CheckedChanged handlers, and
        /// SetVisible there tolerates the null wrapper.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            _active = true;
            SetDefaultValues();
            SetDefaultButtonState(info);

            SetDefaultRibbon(info);
            _wizWrapper = _wizard.CurrentObject as TaskWizardWraper;
            info.Name = States.TaskStepSelectType;
            info.DisplayName = "Step 1";
            InstallMenu.InstallInbound(info, _serviceProvider);

            info.PathType = PathItemType.Wizard;
            info.OnlineHelp = Resources.UrlHelp.TasksMessageFailures;
            InstallMenu.InstallMailBox(info, _wizWrapper.Task.Mailbox);
            InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_wizWrapper));

            if (_wizWrapper.IsForEdit)
            {
                SetInterfaceForEdit(_wizWrapper.Task);
            }
            else
            {
                SetInterfaceForNew(_wizWrapper);
            }

            // In edit mode the textbox first gets the saved name, UpdateControlsChecking runs with
            // it, and then RestoreNameField shows the working name. Example: saved "Alpha",
            // working "Beta" after going forward and back: cache "Beta", Task.Name "Alpha",
            // textbox "Alpha", then "Beta".
            RestoreNameTask();
            this.textBoxTaskName.Text =
                _wizWrapper.Task.Name;

            UpdateControlsChecking();

            RestoreNameField();

            // Raises TaskSelect: the edited task when editing, otherwise the mailbox with the
            // Tasks path.
            if (_wizWrapper.IsForEdit)
            {
                OnItemSelected(_wizWrapper.EditedTask, "");
                return;
            }
            OnItemSelected(_wizWrapper.Task.Mailbox, States.Tasks);
        }

        /// <summary>
        /// Restores the earlier choice when the user comes back to this page; an unmatched type
        /// leaves the ManageFailures default from SetDefaultValues. SetVisible then enables the
        /// confirmation box only for Subscribe.
        /// </summary>
        private void SetInterfaceForNew(TaskWizardWraper wraper)
        {
            if (wraper.GuiWizardTaskType == GuiWizardTaskType.ManageFailures)
            {
                this.radioButtonManageFailures.Checked = true;
            }
            else if (wraper.GuiWizardTaskType == GuiWizardTaskType.Unsubscribe)
            {
                this.radioButtonUnSubscribe.Checked = true;
            }
            else if (wraper.GuiWizardTaskType == GuiWizardTaskType.Subscribe)
            {
                this.radioButtonSubscribe.Checked = true;
                this.checkBoxAddConfirmation.Checked = false;
            }
            else if (wraper.GuiWizardTaskType == GuiWizardTaskType.SubscribeConfirmation)
            {
                this.radioButtonSubscribe.Checked = true;
                this.checkBoxAddConfirmation.Checked = true;
            }

            this.SetVisible();
        }

        /// <summary>
        /// All type choices are disabled, and only the task's own type is re-enabled, so its kind
        /// cannot change. SetElemntsEnable leaves the Custom radio enabled, so switching to manual
        /// editing remains possible.
        /// </summary>
        private void SetInterfaceForEdit(CheckMailTask task)
        {
            SetElemntsEnable(false);

            switch (task.TaskType)
            {
                case TaskWizardType.ManageMessageFailures:
                    radioButtonManageFailures.Enabled = true;
                    radioButtonManageFailures.Checked = true;
                    break;
                case TaskWizardType.ProcessUnsibscribe:
                    radioButtonUnSubscribe.Enabled = true;
                    radioButtonUnSubscribe.Checked = true;
                    break;
                case TaskWizardType.ProcessSubscribe:
                    radioButtonSubscribe.Enabled = true;
                    radioButtonSubscribe.Checked = true;
                    checkBoxAddConfirmation.Checked = false;
                    break;
                case TaskWizardType.ProcessSubscribeConfimationInitialRequest:
                case TaskWizardType.ProcessSubscribeConfimation:
                    radioButtonSubscribe.Enabled = true;
                    radioButtonSubscribe.Checked = true;
                    // Checking the box raises its handler, which runs the licence check even in
                    // edit mode and may uncheck it with a message.
                    checkBoxAddConfirmation.Checked = true;
                    break;
                case TaskWizardType.Custom:
                default:
                    radioButtonCustom.Checked = true;
                    break;
            }
        }

        private void SetDefaultRibbon(WizardPageInfo info)
        {
            // Clearing Chunks removes ribbon groups left by the previous page.
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
        }

        private void SetDefaultButtonState(WizardPageInfo info)
        {
            // Apply stays disabled on this page; Back and Next are both usable.
            info.CanBack = true;
            info.CanNext = true;
            info.CanApply = false;
            info.VisibleNext = true;
            info.VisibleBack = true;
            info.VisibleApply = true;
        }

        public void Apply()
        {
        }

        public bool Deactivate()
        {
            // True once Activate or NextAction has run on this control.
            return _active;
        }
        #endregion

        #region ValidateData
        private bool ValidateData(string name, CheckMailTask task)
        {
            // Callers pass the trimmed textbox text, so a name of only spaces fails here.
            if (string.IsNullOrEmpty(name))
            {
                ShowError(textBoxTaskName, "Enter task name");
                textBoxTaskName.Focus();
                return false;
            }

            // The lookup covers every task in the mailbox, including the task being edited. When
            // editing, a match is accepted only if it is the task's own current name. Example:
            // mailbox has "A" and "B" while editing "A": "A" passes and "B" fails; for a new task,
            // "A" fails.
            if (CheckTaskName(textBoxTaskName.Text.Trim(), task))
            {
                if (_wizWrapper.IsForEdit ? name != task.Name : true)
                {
                    ShowError(textBoxTaskName, "Enter another task name, task with such name already exist");
                    textBoxTaskName.Focus();
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Navigation
        private void RestoreNameTask()
        {
            // Only edits have a saved name to restore; the working name is cached and Task.Name is
            // reset to the saved one, which ValidateData then treats as the task's own name.
            if (!_wizWrapper.IsForEdit) return;

            if (_wizWrapper != null && _wizWrapper.Task != null && _wizWrapper.EditedTask != null)
            {
                _cacheName.TaskName = _wizWrapper.Task.Name;
                _wizWrapper.Task.Name = _wizWrapper.EditedTask.Name;
            }
        }

        private void RestoreNameField()
        {
            if (!_wizWrapper.IsForEdit) return;
            // If RestoreNameTask found no EditedTask, the cache is still empty and the textbox is
            // cleared.
            this.textBoxTaskName.Text = _cacheName.TaskName;
        }

        public bool NextAction()
        {
            // A false return keeps the user on this page with the error shown beside the textbox.
            ClearError();

            if (!ValidateData(this.textBoxTaskName.Text.Trim(), this._wizWrapper.Task))
            {
                return false;
            }
            _active = true;

            GoToNextPage();

            return true;
        }

        /// <summary>
        /// If user choice custom or re-choice task type, 
        /// previous filters and actins will be removed
        /// </summary>
        private void ClearBeforeGoToNextPage()
        {
            if (this._wizWrapper.Task != null)
            {
                // For edits, the working copy is replaced by a fresh clone of the saved task, so
                // later pages start from its saved filters and actions; a new task keeps its
                // object but loses them.
                if (_wizWrapper.IsForEdit && this._wizWrapper.EditedTask != null)
                {
                    this._wizWrapper.Task = this._wizWrapper.EditedTask.Clone() as CheckMailTask;
                }
                else
                {
                    this._wizWrapper.Task.Filters.Clear();
                    this._wizWrapper.Task.Actions.Clear();
                }
            }

            if (this._wizWrapper.ConfirmationTask != null)
            {
                if (_wizWrapper.IsForEdit && this._wizWrapper.EditedConfirmationTask != null)
                {
                    this._wizWrapper.ConfirmationTask = this._wizWrapper.EditedConfirmationTask.Clone() as CheckMailTask;
                }
                else
                {
                    this._wizWrapper.ConfirmationTask.Filters.Clear();
                    this._wizWrapper.ConfirmationTask.Actions.Clear();
                }
            }
        }

        private void GoToNextPage()
        {
            // New tasks are cleared on every Next, so returning here and pressing Next again
            // empties the filters and actions already chosen; edits are cleared only on the first
            // pass.
            if ((_wizWrapper.IsForEdit && _wizWrapper.FromPage == null) || (!_wizWrapper.IsForEdit))
            {
                ClearBeforeGoToNextPage();
            }

            // FromPage marks later passes, and the name is written after clearing because the edit
            // reset replaces Task with a clone holding the saved name.
            _wizWrapper.FromPage = States.TaskStepSelectType;
            _wizWrapper.Task.Name = this.textBoxTaskName.Text.Trim();

            if (this.radioButtonManageFailures.Checked)
            {
                _wizWrapper.GuiWizardTaskType = GuiWizardTaskType.ManageFailures;
                // Message failures go straight to the action page; the unsubscribe and subscribe
                // choices below go to the filter page first.
                GoToWizardPage(States.TaskStepSelectAction);
            }
            else if (this.radioButtonUnSubscribe.Checked)
            {
                _wizWrapper.GuiWizardTaskType = GuiWizardTaskType.Unsubscribe;
                GoToWizardPage(States.TaskStepSelectFilter);
            }
            else if (this.radioButtonSubscribe.Checked)
            {
                _wizWrapper.GuiWizardTaskType =
                    this.checkBoxAddConfirmation.Checked ?
                    GuiWizardTaskType.SubscribeConfirmation :
                    GuiWizardTaskType.Subscribe;

                // For a new task the confirmation half is rebuilt from Task.Copy() on each pass;
                // edits keep the pair built by ConstractWraper.
                if (this.checkBoxAddConfirmation.Checked && !_wizWrapper.IsForEdit)
                {
                    _wizWrapper.ConfirmationTask = _wizWrapper.Task.Copy();
                }
                GoToWizardPage(States.TaskStepSelectFilter);
            }
            else
            {
                // A custom edit opens the task editor on the saved task, while a new custom task
                // hands the bare Task, not the wrapper, to the wizard's Task page.
                if (_wizWrapper.IsForEdit)
                {
                    GoToCustomPageEdit();
                }
                else
                {
                    GoToCustomPageNew();
                }
            }
        }

        private void GoToWizardPage(string state)
        {
            // The direction is set before the page switch so the target page can read it from the
            // wrapper.
            _wizWrapper.MovType = PopMonger.Wizards.MovementType.Next;
            _wizard.CurrentObject = _wizWrapper;
            _wizard.SetPage(state);
        }

        private void GoToCustomPageNew()
        {
            _wizard.CurrentObject = _wizWrapper.Task;
            _wizard.SetPage(States.Task);
        }

        private void GoToCustomPageEdit()
        {
            IUIStateService uiStateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            CheckMailTaskWraper wraper = new CheckMailTaskWraper();
            wraper.Type = CheckMailTaskWraperEnum.Task;
            // The editor gets the saved EditedTask, not the wizard's working copy, so changes made
            // in the wizard are not carried into it.
            wraper.Task = _wizWrapper.EditedTask;

            uiStateService.CurrentState.DoEdit(wraper);
        }

        //page 1
        public bool BackAction()
        {
            // Leaving from the first page exits the wizard to the task list. A new task always
            // counts as changed, so exiting one always asks; a refusal returns false and stays.
            if (!Change)
            {
                ViewTasks();
                return true;
            }

            if (!UserApprove.UserAproveWizardExit(this))
            {
                return false;
            }
            ViewTasks();
            return true;
        }

        private void ViewTasks() 
        {
            // Shows the same task collection that Activate put into the menu.
            TaskCollection collection = MovementWizardHelper.GetTaskCollection(_wizWrapper);


            IUIStateService uiStateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            uiStateService.CurrentState.DoEdit(collection);
        }
        public string Next
        {
            get { return string.Empty; }
        }
        #endregion

        #region SetDefaultValues
        /// <summary>
        /// May raise the CheckedChanged handlers, which update OnlineHelp and the checkbox state;
        /// unchecking the confirmation box does nothing in its handler.
        /// </summary>
        private void SetDefaultValues()
        {
            ClearError();

            _wizWrapper = null;
            _cacheName.TaskName = string.Empty;

            textBoxTaskName.Clear();
            textBoxTaskName.Text = "Task ...";
            radioButtonManageFailures.Checked = true;
            checkBoxAddConfirmation.Checked = false;
            
            SetElemntsEnable(true);
            SetVisible();
        }
        /// <summary>
        /// The Custom radio is left out, so it keeps its enabled state.
        /// </summary>
        private void SetElemntsEnable(bool enable)
        {
            radioButtonManageFailures.Enabled = enable;
            radioButtonUnSubscribe.Enabled = enable;
            radioButtonSubscribe.Enabled = enable;
            checkBoxAddConfirmation.Enabled = enable;
        }
        #endregion

        #region IPathSupport Members

        public string Back
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Click on RadioButton
        /// <summary>
        /// Each handler runs whenever its button is checked or unchecked, and points the wizard
        /// help at that type's page.
        /// </summary>
        private void radioButtonUnSubscribe_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();

            _wizard.OnlineHelp = Resources.UrlHelp.TasksUnsubscribeRequestsPage;
        }

        private void radioButtonSubscribe_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            _wizard.OnlineHelp = Resources.UrlHelp.TasksSubscribeRequestsPage;
        }

        private void radioButtonCustom_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            _wizard.OnlineHelp = Resources.UrlHelp.TasksCustomTask;
        }

        private void radioButtonManageFailures_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            _wizard.OnlineHelp = Resources.UrlHelp.TasksMessageFailures;
        }

        private void SetVisible()
        {
            // In edit mode the enabled states set by SetInterfaceForEdit are kept.
            if (_wizWrapper != null && _wizWrapper.IsForEdit)
            {
                return;
            }

            // The checkbox keeps its Checked value when disabled; GoToNextPage reads it only when
            // Subscribe is chosen.
            checkBoxAddConfirmation.Enabled = radioButtonSubscribe.Checked;
        }
        #endregion

        #region Click on Addressbook tree item
        /// <summary>
        /// Occuries when user pick some item in Tree
        /// </summary>
        public event EventHandler<Components.HelperTypes.ItemEventArgs> TaskSelect;

        private void OnItemSelected(object task, string path)
        {
            // The delegate is copied to a local so the null check and the call use the same
            // handler list.
            EventHandler<Components.HelperTypes.ItemEventArgs> handler = TaskSelect;

            if (handler != null)
            {
                handler(this, new Components.HelperTypes.ItemEventArgs(task, path));
            }
        }
        #endregion

        #region Custom control checked
        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxAddConfirmation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxAddConfirmation_CheckedChanged(object sender, EventArgs e)
        {
            // The licence is checked only when the box becomes checked. Unchecking it again
            // re-enters this handler with Checked false, which does nothing, so no loop occurs.
            if (checkBoxAddConfirmation.Checked &&
                !LicenceActionChecker.IsRedirectAvailable(
                _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService))
            {
                checkBoxAddConfirmation.Checked = false;
                MessageBox.Show(
                    "This wizard contains outgoing email wich is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4",
                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public string WizardEntityName
        {
            get { return null; }
        }

        #region Finders
        /// <summary>
        /// Linear search by TaskID that returns the first match, or null; ConstractWraper turns a
        /// null result into a Custom task.
        /// </summary>
        private CheckMailTask FindSubtask(Guid guid, ReadOnlyCollection<CheckMailTask> tasks)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].TaskID == guid)
                {
                    return tasks[i];
                }
            }
            return null;
        }
        private bool CheckTaskName(string name, CheckMailTask task)
        {
            ReadOnlyCollection<CheckMailTask> tasks =
                        task.Mailbox.Tasks;
            for (int i = 0; i < tasks.Count; i++)
            {
                // String == is ordinal and case-sensitive, so "Task" and "task" count as different
                // names.
                if (tasks[i].Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Properties - AllWizardChange

        public bool AllWizardChange
        {
            get 
			{
                // A new task always counts as changed; an edit defers to Change.
                if (!_wizWrapper.IsForEdit)
                {
                    return true;
                }
                return Change;
            }
        }
        #endregion
    }
}
