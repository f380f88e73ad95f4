/*
 * Backs the wizard page where the user picks what a subscribe-request task, or its confirmation
 * task, does with a matching message. Activate resets every check box and child control, takes the
 * task wrapper from the wizard, builds the page state and back menu, then refills the controls
 * from the task being edited. Check box handlers enable the matching child control and recompute
 * the Apply state. Apply validates the chosen controls, rebuilds the task's action list from them,
 * and adds or changes one or two tasks through the mailbox service. The page also relays wizard
 * events between its host and the reply and script child controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Tasks;
using Rensalio.PopMonger.Tasks.Enum;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Components.Interfaces;
using SyvaRex.PopMonger.Actions;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.PopMonger.Wizards.WizardsControls;
using SyvaRex.Resources;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;
using PopMongerFake.Controls;
using SyvaRex.PopMonger.HelpersTypes;

namespace SyvaRex.PopMonger
{
    [EditableWizard]
    [WizardCallUpdatable]
    public partial class TaskStepSelectActionExtended : BaseUserControl, IWizardItem, IWizardCallReActivatable, IWizardEditable
    {
        /// <summary>
        /// Suffix that CreateTaskNames appends to the initial-request task name; its presence in
        /// Task.Name is also how an edited pair is recognised as already named.
        /// </summary>
        private static readonly string INITIALREQUEST = ": [initial request]";
        /// <summary>
        /// Suffix appended to the confirmation task name, built from the initial task name when
        /// editing.
        /// </summary>
        private static readonly string CONFIRMATION = ": [confirmation]";

        /// <summary>
        /// Created fresh on each Activate; Next, Back, NextAction and BackAction all go through it,
        /// so they need Activate to have run first.
        /// </summary>
        private TaskWizardState _state;
        /// <summary>
        /// Set to null by SetDefaultValues and then taken from the wizard's current object in
        /// Activate; whether the page works on Task or ConfirmationTask depends on
        /// IsConfirmationStep of this wrapper.
        /// </summary>
        private TaskWizardWraper _taskWizardWrapper;
        /// <summary>
        /// Built in code rather than in the designer, then placed inside panelReply so that
        /// enabling the panel enables or disables the whole reply editor.
        /// </summary>
        private ReplyWithTextControl _replyWithTextControl;

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Constructor

        public TaskStepSelectActionExtended(IServiceProvider provider)
        {
            // Must run first, because the child controls used below and in SubcribeToEvents are
            // created here.
            InitializeComponent();
            _serviceProvider = provider;

            // Created before SubcribeToEvents, which attaches handlers to this control's events;
            // attaching them to a null reference would throw.
            _replyWithTextControl = new ReplyWithTextControl(_serviceProvider);
            executeSciptWizardControl1.ServiceProvider = _serviceProvider;
            SubcribeToEvents();
            panelReply.Controls.Add(_replyWithTextControl);
        }

        #endregion

        #region Events

        public event WizardCallCreateMailEventHandler WizardCallCreateMailEvent;
        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;
        public event EventHandler ReactivateEvent;
        #endregion

        #region SubcribeToEvents

        public void SubcribeToEvents()
        {
            // Events the host raises on this page are forwarded to the reply control, and
            // reactivation also reaches the script control.
            WizardCallCreateMailEvent +=_replyWithTextControl.OnWizardCallCreateMailEventCatch;
            WizardCallCreateOutboundServerEvent += _replyWithTextControl.OnWizardCallCreateOutboundServerEventCatch;
            ReactivateEvent += _replyWithTextControl.OnReactivate;

            WizardCallCreateOutboundServerEvent += executeSciptWizardControl1.OnWizardCallCreateOutboundServerEventCatch;
            ReactivateEvent += executeSciptWizardControl1.OnReactivate;

            // Error and change events from the reply control come back here so that the page's
            // error display and Apply state stay in step.
            _replyWithTextControl.ErrorSkipEvent += RedirectClearErrors;
            _replyWithTextControl.ErrorOcurEvent += RedirectError;
            _replyWithTextControl.ControlChange += OnControlChangeCatch;
            _replyWithTextControl.WizardCallReactivateEvent += ScrollToReplyWithTextControl;
            _replyWithTextControl.WizardCallReceiveMailEvent += ScrollToReplyWithTextControl;
            _replyWithTextControl.WizardCallReceiveServerEvent += ScrollToReplyWithTextControl;

            // All three child controls share the same show and hide handlers, so an error in any
            // of them toggles the one page-level error label.
            wizardExcelControl1.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            wizardExcelControl1.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            wizardExcelControl1.ControlChange += OnControlChangeCatch;

            executeSciptWizardControl1.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            executeSciptWizardControl1.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            executeSciptWizardControl1.ControlChange += OnControlChangeCatch;

            addSenderWizardControl1.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            addSenderWizardControl1.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            addSenderWizardControl1.ControlChange += OnControlChangeCatch;

            // Each of the script and reply controls hands its reactivate and receive-server events
            // to the other's OnUpdateServer handler, so the two controls are updated together.
            executeSciptWizardControl1.WizardCallReactivateEvent += _replyWithTextControl.OnUpdateServer;
            executeSciptWizardControl1.WizardCallReceiveServerEvent += _replyWithTextControl.OnUpdateServer;

            _replyWithTextControl.WizardCallReactivateEvent +=executeSciptWizardControl1.OnUpdateServer;
            _replyWithTextControl.WizardCallReceiveServerEvent += executeSciptWizardControl1.OnUpdateServer;

        }
        #endregion

        #region OnControlChangeCatch

        /// <summary>
        /// Any edit inside a child control re-runs the same Apply-state logic as toggling a check
        /// box.
        /// </summary>
        private void OnControlChangeCatch(object sender, EventArgs e)
        {
            SetAvailableState();
        }

        #endregion

        #region Change

        public bool Change
        {
            get
            {
                // True when the change checker reports that any registered control differs from
                // what it held when checking was last set up by UpdateControlsChecking.
                return ControlsChecker.Changes(_controlsDic);
            }
        }


        #endregion 

        #region Activate

        public void Activate(WizardPageInfo info)
        {
            // The order matters: SetDefaultValues nulls the wrapper before it unchecks the boxes,
            // so the handlers those resets fire reach the null guard in IsChangesOnPrevPages. The
            // wrapper is then reloaded, the menu and content need it, and change detection is set
            // up only after the controls hold their loaded values.
            SetDefaultValues();
            SetDefaultButtonState(info);
            SetDefaultRibbon(info);
            info.PathType = PathItemType.Wizard;
            _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;
            _state = new TaskWizardStateActionExtended(this, _taskWizardWrapper);
            InstallPageMenu(info);
            UpdateContent();
            UpdateControlsChecking();
            ChangeDetectionBehavior(info);
        }
        #endregion

        /// <summary>
        /// Tells whether an edit made on earlier wizard pages already makes the task differ, so
        /// Apply can be offered before anything on this page changes. It is false for a new task
        /// and while no wrapper is loaded.
        /// </summary>
        private bool IsChangesOnPrevPages()
        {
            if (_taskWizardWrapper == null)
            {
                return false;
            }

            if (IsConfirmationStep())
            {
                // In the confirmation step both tasks of the pair are checked: when editing, a
                // false counterpart result for either one counts as a change.
                return _taskWizardWrapper.IsForEdit &&
                       (!_taskWizardWrapper.IsTasksCounterpart() || !_taskWizardWrapper.IsConfirmationTasksCounterpart());
            }

            return _taskWizardWrapper.IsForEdit && !_taskWizardWrapper.IsTasksCounterpart();
        }

        private void ChangeDetectionBehavior(WizardPageInfo info)
        {
            // With earlier changes, detection stays active and Apply is enabled at once; otherwise
            // detection is skipped until the user edits something here.
            if (IsChangesOnPrevPages())
            {
                UnSkipDetecion();
                info.CanApply = true;
            }
            else
            {
                SkipDetection();
            }
        }

        #region InstallPageMenu

        /// <summary>
        /// Fills the back path with the earlier wizard steps. The confirmation flow has two more
        /// steps before this page, so this page is "Step 5" there and "Step 3" in the plain
        /// subscribe flow. Both flows use the same help page.
        /// </summary>
        private void InstallPageMenu(WizardPageInfo info)
        {
            InstallMenu.InstallInbound(info, _serviceProvider);
            InstallMenu.InstallMailBox(info, _taskWizardWrapper.Task.Mailbox);
            InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_taskWizardWrapper));
            info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectType, "Step 1", PathItemType.Wizard, _taskWizardWrapper,CommandType.Add));
            info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectFilter, "Step 2", PathItemType.Wizard,_taskWizardWrapper,CommandType.Add));

            if (IsConfirmationStep())
            {
                info.BackItems.Add(new WizardPageInfo(States.TaskStepReplyWithText, "Step 3", PathItemType.Wizard,_taskWizardWrapper, CommandType.Add));
                info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectFilterConfirmation, "Step 4", PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));
                info.DisplayName = "Step 5";
                labelHeader.Text = "Subscribe Request Confirmation - Actions";
                info.OnlineHelp = UrlHelp.TasksSubscribeRequestsPage;
            }
            else
            {
                info.DisplayName = "Step 3";
                labelHeader.Text = "Subscribe Request - Actions";
                info.OnlineHelp = UrlHelp.TasksSubscribeRequestsPage;
            }
        }

        #endregion

        #region UpdateContent

        /// <summary>
        /// New tasks keep the defaults set in SetDefaultValues; only an edited task is loaded back
        /// into the controls.
        /// </summary>
        private void UpdateContent()
        {
            if (!_taskWizardWrapper.IsForEdit)
            {
                return;
            }

            if (IsConfirmationStep())
            {
                UpdateData(_taskWizardWrapper.ConfirmationTask);
            }
            else
            {
                UpdateData(_taskWizardWrapper.Task);
            }
        }

        /// <summary>
        /// Turns a saved task back into the page: each known action type checks its box and passes
        /// the action to its child control, and any other action type is ignored. Checking a box
        /// here fires its handler. For the script and reply boxes this reruns the licence check,
        /// which may uncheck the box again.
        /// </summary>
        private void UpdateData(CheckMailTask task)
        {
            if (task == null)
            {
                return;
            }

            // Applied before the empty-actions return, so a task with no actions still restores
            // its skip flag.
            if (task.SkipRemaningTasks)
            {
                checkBoxSkip.Checked = true;
            }

            if (task.Actions.Count == 0)
            {
                return;
            }

            for (var i = 0; i < task.Actions.Count; i++)
            {
                if (task.Actions[i] is AddSenderToListAction)
                {
                    UpdateUpdateAddSenderAction(task.Actions[i] as AddSenderToListAction);
                }
                else if (task.Actions[i] is DeleteWhenDoneAction)
                {
                    checkBoxMarkToDelete.Checked = true;
                }
                else if (task.Actions[i] is ExecuteScriptAction)
                {
                    UpdateExecuteScript(task.Actions[i] as ExecuteScriptAction);
                }
                else if (task.Actions[i] is UpdateDataBaseAction)
                {
                    UpdateUpdateDataBaseAction(task.Actions[i] as UpdateDataBaseAction);
                }
                else if (task.Actions[i] is ReplyWithTextAction)
                {
                    UpdateReplyWithTextAction(task.Actions[i] as ReplyWithTextAction);
                }
            }
        }

        private void UpdateExecuteScript(ExecuteScriptAction action)
        {
            checkBoxExecuteScript.Checked = true;
            executeSciptWizardControl1.UpdateContent(action);
        }

        private void UpdateUpdateAddSenderAction(AddSenderToListAction action)
        {
            checkBoxAddSender.Checked = true;
            addSenderWizardControl1.UpdateContent(action);
        }

        private void UpdateUpdateDataBaseAction(UpdateDataBaseAction action)
        {
            checkBoxUpdateSpreadSheet.Checked = true;
            wizardExcelControl1.UpdateContent(action);
        }

        private void UpdateReplyWithTextAction(ReplyWithTextAction action)
        {
            checkBoxWelcome.Checked = true;
            _replyWithTextControl.UpdateContent(action);
        }

        #endregion

        #region SetDefaultRibbon

        /// <summary>
        /// Selects the inbound ribbon tab and removes any ribbon chunks left by an earlier page.
        /// </summary>
        private void SetDefaultRibbon(WizardPageInfo info)
        {
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
        }

        #endregion

        #region SetDefaultButtonState

        /// <summary>
        /// Next stays disabled on this page, which is the last step; it finishes through Apply.
        /// Apply starts disabled until change detection or ChangeDetectionBehavior turns it on.
        /// </summary>
        private void SetDefaultButtonState(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        #endregion

        private bool IsConfirmationStep()
        {
            return _taskWizardWrapper.IsConfirmationStep();
        }

        #region SetDefaultValues

        /// <summary>
        /// Returns the page to a blank state before each activation: errors are cleared, all boxes
        /// are unchecked, every child control is reset and their enabled state is synced to the
        /// unchecked boxes.
        /// </summary>
        private void SetDefaultValues()
        {
            ClearError();
            _active = true;
            _edit = true;

            _taskWizardWrapper = null;

            checkBoxMarkToDelete.Checked = false;
            checkBoxSkip.Checked = false;
            checkBoxExecuteScript.Checked = false;
            checkBoxWelcome.Checked = false;
            checkBoxUpdateSpreadSheet.Checked = false;
            checkBoxExecuteScript.Checked = false;
            checkBoxAddSender.Checked = false;

            wizardExcelControl1.SetDafultValues();
            addSenderWizardControl1.SetDefaultValues();
            executeSciptWizardControl1.SetDefaultValues();
            _replyWithTextControl.SetDefaultValues();
            SetVisible();
        }

        #endregion

        /// <summary>
        /// Each child editor is enabled only while its check box is checked. The delete and skip
        /// boxes have no editor.
        /// </summary>
        private void SetVisible()
        {
            panelReply.Enabled = checkBoxWelcome.Checked;
            wizardExcelControl1.Enabled = checkBoxUpdateSpreadSheet.Checked;
            addSenderWizardControl1.Enabled = checkBoxAddSender.Checked;
            executeSciptWizardControl1.Enabled = checkBoxExecuteScript.Checked;
        }

        #region NextAction

        /// <summary>
        /// Always reports success; the page state object does the navigation.
        /// </summary>
        public bool NextAction()
        {
            _state.NextAction();
            return true;
        }

        #endregion

        #region Back Action

        public bool BackAction()
        {
            // Short-circuit: the discard prompt is only shown when Change is true, and when the
            // user declines the page stays where it is.
            var approved = !Change || UserApprove.UserAproveChangesDiscarding();
            if (approved) _state.BackAction();
            return approved;
        }

        #endregion

        #region ClearActions

        /// <summary>
        /// Apply rebuilds the list from scratch each time, so the actions already held by the
        /// working task are dropped first to avoid duplicates.
        /// </summary>
        private void ClearActions()
        {
            if (IsConfirmationStep())
            {
                _taskWizardWrapper.ConfirmationTask.Actions.Clear();
            }
            else
            {
                _taskWizardWrapper.Task.Actions.Clear();
            }
        }

        #endregion

        #region AddAction

        /// <summary>
        /// Routes the action to the confirmation task in the confirmation step, otherwise to the
        /// initial task.
        /// </summary>
        private void AddAction(IAction action)
        {
            if (IsConfirmationStep())
            {
                _taskWizardWrapper.ConfirmationTask.Actions.Add(action);
            }
            else
            {
                _taskWizardWrapper.Task.Actions.Add(action);
            }
        }

        #endregion

        #region ApplyForEditedTask

        /// <summary>
        /// Replaces the filters and actions of the stored task (editedTask) with those of the
        /// working copy (task), using the helper's methods that do not set change state.
        /// </summary>
        private void ApplyForEditedTask(CheckMailTask editedTask,CheckMailTask task, IMailboxService iMailboxService)
        {
            MovementWizardHelper.ClearFiltersWithNoChangeState(editedTask, iMailboxService);
            MovementWizardHelper.ClearActionsWithNoChangeState(editedTask, iMailboxService);

            for (var i = 0; i < task.Filters.Count; i++)
            {
                MovementWizardHelper.AddFilterWithNoChangeState(task.Filters[i], editedTask, iMailboxService);
            }

            for (var i = 0; i < task.Actions.Count; i++)
            {
                MovementWizardHelper.AddActionWithNoChangeState(task.Actions[i], editedTask, iMailboxService);
            }
        }


        /// <summary>
        /// After filters and actions are copied, the skip flag and name are copied too, and the
        /// stored task is then passed to the mailbox service as changed.
        /// </summary>
        private void ApplyForInitialTask(IMailboxService iMailboxService)
        {
            ApplyForEditedTask(_taskWizardWrapper.EditedTask, _taskWizardWrapper.Task, iMailboxService);

            _taskWizardWrapper.EditedTask.SkipRemaningTasks = _taskWizardWrapper.Task.SkipRemaningTasks;
            _taskWizardWrapper.EditedTask.Name = _taskWizardWrapper.Task.Name;
            iMailboxService.ChangeTask(_taskWizardWrapper.EditedTask);
        }

        /// <summary>
        /// Same as ApplyForInitialTask, but for the stored confirmation task and its working copy.
        /// </summary>
        private void ApplyForConfirmationTask(IMailboxService iMailboxService)
        {
            ApplyForEditedTask(_taskWizardWrapper.EditedConfirmationTask, _taskWizardWrapper.ConfirmationTask, iMailboxService);

            _taskWizardWrapper.EditedConfirmationTask.SkipRemaningTasks = _taskWizardWrapper.ConfirmationTask.SkipRemaningTasks;
            _taskWizardWrapper.EditedConfirmationTask.Name = _taskWizardWrapper.ConfirmationTask.Name;
            iMailboxService.ChangeTask(_taskWizardWrapper.EditedConfirmationTask);
        }

        #endregion

        #region Apply

        public void Apply()
        {
            // The order of steps: validation, then the running-mailbox check, and only then are
            // the actions cleared, so a failed or blocked Apply leaves the working task's actions
            // as they were.
            ClearAllErrors();

            if (!ValidateData())
            {
                return;
            }

            if (IsRunning("add task", _taskWizardWrapper.Task))
            {
                return;
            }

            // The rebuilt list follows this order: add sender, execute script, update spreadsheet,
            // reply with text, delete when done.
            ClearActions();
            if (checkBoxAddSender.Checked)
            {
                AddAction(addSenderWizardControl1.GetAction());
            }
            if (checkBoxExecuteScript.Checked)
            {
                AddAction(executeSciptWizardControl1.GetAction());
            }
            if (checkBoxUpdateSpreadSheet.Checked)
            {
                AddAction(wizardExcelControl1.GetAction());
            }
            if (checkBoxWelcome.Checked)
            {
                // The reply action is a new object filled in by the reply control; the delete
                // action gets its name from the project settings default.
                var replyWithTextAction = new ReplyWithTextAction();
                _replyWithTextControl.SetAction(replyWithTextAction, "Reply with text action", false);
                AddAction(replyWithTextAction);
            }
            if (checkBoxMarkToDelete.Checked)
            {
                var deleteWhenDoneAction = new DeleteWhenDoneAction();
                deleteWhenDoneAction.Name = Rensalio.PopMonger.ProjectSettings.SettingsHelper.default_DeleteWhenDoneActionName;
                AddAction(deleteWhenDoneAction);
            }

            // The skip flag goes to whichever task this step edits, as in AddAction.
            if (IsConfirmationStep())
            {
                _taskWizardWrapper.ConfirmationTask.SkipRemaningTasks = checkBoxSkip.Checked;
            }
            else
            {
                _taskWizardWrapper.Task.SkipRemaningTasks = checkBoxSkip.Checked;
            }
            var iMailboxService = (((_serviceProvider as SyvaRexApplication)).PopMongerUIManager.PopMonger.MailboxService);
         
            // In the confirmation flow both tasks are saved and tagged with their task types. A
            // new pair is linked by setting each task's SubTaskID to the other's TaskID before
            // both are added.
            if (IsConfirmationStep())
            {
                CreateTaskNames();
                _taskWizardWrapper.Task.TaskType = TaskWizardType.ProcessSubscribeConfimationInitialRequest;
                _taskWizardWrapper.ConfirmationTask.TaskType = TaskWizardType.ProcessSubscribeConfimation;

                if (_taskWizardWrapper.IsForEdit)
                {
                    ApplyForInitialTask(iMailboxService);
                    ApplyForConfirmationTask(iMailboxService);
                }
                else
                {
                    _taskWizardWrapper.Task.SubTaskID = _taskWizardWrapper.ConfirmationTask.TaskID;
                    _taskWizardWrapper.ConfirmationTask.SubTaskID = _taskWizardWrapper.Task.TaskID;
                    iMailboxService.AddTask(_taskWizardWrapper.Task);
                    iMailboxService.AddTask(_taskWizardWrapper.ConfirmationTask);
                }
            }
            else
            {
                _taskWizardWrapper.Task.TaskType = Rensalio.PopMonger.Tasks.Enum.TaskWizardType.ProcessSubscribe;

                if (_taskWizardWrapper.IsForEdit)
                {
                    ApplyForInitialTask(iMailboxService);
                }
                else
                {
                    iMailboxService.AddTask(_taskWizardWrapper.Task);
                }
            }

            // The wizard's current object is cleared, and the UI state is then switched to editing
            // the task collection that the helper builds from the wrapper.
            _wizard.CurrentObject = null;
            TaskCollection taskCollection = MovementWizardHelper.GetTaskCollection(_taskWizardWrapper);
            var uiSateServvice = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            uiSateServvice.CurrentState.DoEdit(taskCollection);
        }

        /// <summary>
        /// New pair: each name gets its suffix and is then passed to TaskFinder.ChangeName. Edited
        /// pair whose initial name lacks the initial-request suffix: the confirmation name is built
        /// from the initial name, so "News" gives "News: [confirmation]" and the initial task
        /// becomes "News: [initial request]". If the suffix is already there, both names stay as
        /// they are.
        /// </summary>
        private void CreateTaskNames()
        {
            if (!_taskWizardWrapper.IsForEdit)
            {
                _taskWizardWrapper.Task.Name += INITIALREQUEST;
                _taskWizardWrapper.ConfirmationTask.Name += CONFIRMATION;
                ChangeName(_taskWizardWrapper.Task);
                ChangeName(_taskWizardWrapper.ConfirmationTask);
            }
            else
            {
                if (!_taskWizardWrapper.Task.Name.Contains(INITIALREQUEST))
                {
                    _taskWizardWrapper.ConfirmationTask.Name = _taskWizardWrapper.Task.Name + CONFIRMATION;
                    _taskWizardWrapper.Task.Name += INITIALREQUEST;
                }
            }
        }

        /// <summary>
        /// Clears the page's own error and those of the three designer-created child controls; the
        /// reply control is not cleared here.
        /// </summary>
        private void ClearAllErrors()
        {
            ClearError();
            wizardExcelControl1.ClearError();
            addSenderWizardControl1.ClearError();
            executeSciptWizardControl1.ClearError();
        }

        #endregion

        #region Deactivate

        /// <summary>
        /// Returns the _active flag, which SetDefaultValues sets to true on each activation.
        /// </summary>
        public bool Deactivate()
        {
            return _active;
        }
        #endregion

        #region Next

        public string Next
        {
            get { return _state.Next; }
        }

        #endregion

        #region Back

        public string Back
        {
            get { return _state.Back; }
        }
        #endregion

        #region Check boxes

        private void checkBoxExecuteScript_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box without scripting in the licence undoes the check and shows a
            // notice. The handler fires again for the uncheck, and that second run does the
            // unchecked path.
            if (checkBoxExecuteScript.Checked &&
                !LicenceActionChecker.IsScriptingAvailable(_serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService))
            {
                checkBoxExecuteScript.Checked = false;
                MessageBox.Show("Scripting is available in PopMonger Gold version or registered Gold version of Rensalio Mailer v.4", "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // An unchecked editor keeps no stale error marker.
            if (!checkBoxExecuteScript.Checked)
            {
                executeSciptWizardControl1.ClearError();
            }
            SetVisible();
            SetAvailableState();
        }

        private void checkBoxAddSender_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAddSender.Checked)
            {
                addSenderWizardControl1.ClearError();
            }
            SetVisible();
            SetAvailableState();
        }

        private void checkBoxWelcome_CheckedChanged(object sender, EventArgs e)
        {

            // Same licence gate as the script box, here for outgoing mail, which the reply step
            // needs.
            if (checkBoxWelcome.Checked && !LicenceActionChecker.IsRedirectAvailable(_serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService))
            {
                checkBoxWelcome.Checked = false;
                MessageBox.Show("Outgoing email is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SetVisible();
            SetAvailableState();
        }

        private void checkBoxMarkToDelete_CheckedChanged(object sender, EventArgs e)
        {
            SetAvailableState();
        }

        private void checkBoxSkip_CheckedChanged(object sender, EventArgs e)
        {
            SetAvailableState();
        }

        /// <summary>
        /// With changes from earlier pages, detection is kept active; otherwise the Apply button
        /// state is recomputed from this page alone.
        /// </summary>
        private void SetAvailableState()
        {
            if (IsChangesOnPrevPages())
            {
                UnSkipDetecion();
            }
            else
            {
                ApplyButtonState();
            }
        }

        #endregion

        private void cbUpdateSpreadSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxUpdateSpreadSheet.Checked)
            {
                wizardExcelControl1.ClearError();
            }
            SetVisible();
            SetAvailableState();
        }

        private bool IsNotCheckedAnyCheckBox()
        {
            // True only when all six boxes are unchecked; the skip and delete boxes count as
            // actions here.
            return !checkBoxAddSender.Checked && !checkBoxExecuteScript.Checked && !checkBoxMarkToDelete.Checked &&
                   !checkBoxSkip.Checked && !checkBoxWelcome.Checked && !checkBoxUpdateSpreadSheet.Checked;
        }

        private bool ValidateData()
        {
            if (IsNotCheckedAnyCheckBox())
            {
                // The error is attached to the header label, since no single control is at fault.
                ShowError(labelHeader, "Choose action");
                return false;
            }

            // Only the editors whose boxes are checked are validated, and the first one that fails
            // stops the rest.
            if (checkBoxExecuteScript.Checked)
            {
                if (!executeSciptWizardControl1.ValidateData())
                {
                    return false;
                }
            }
            if (checkBoxAddSender.Checked)
            {
                if (!addSenderWizardControl1.ValidateData())
                {
                    return false;
                }
            }
            if (checkBoxUpdateSpreadSheet.Checked)
            {
                if (!wizardExcelControl1.ValidateData())
                {
                    return false;
                }
            }
            if (checkBoxWelcome.Checked)
            {
                if (!_replyWithTextControl.ValidateData())
                {
                    return false;
                }
            }

            return true;
        }

        #region ChangeName

        private void ChangeName(CheckMailTask task)
        {
            TaskFinder.ChangeName(task);
        }

        #endregion

        private void wizardExcelControl1_HideErrorEvent(object sender, EventArgs e)
        {
            HideLabelError();
        }

        private void wizardExcelControl1_ShowErrorEvent(object sender, EventArgs e)
        {
            ShowLabelError();
        }

        /// <summary>
        /// Checks the mailbox of the given task.
        /// </summary>
        private bool IsRunning(string operation, CheckMailTask task)
        {
            return IsRunning(operation, task.Mailbox);
        }

        private bool IsRunning(string operation, Mailbox mailbox)
        {         
            // A running mailbox blocks the change: the user is told to stop it first, and true
            // makes Apply return without saving.
            if (((_serviceProvider as SyvaRexApplication)).PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(mailbox.MailboxInfo))
            {
                MessageBox.Show("Mailbox is running now. Please stop mailbox before " + operation, "MailBox is running", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return true;
            }         
            return false;
        }
        #region IWizardItem Members

        /// <summary>
        /// This page reports no entity name.
        /// </summary>
        public string WizardEntityName
        {
            get { return null; }
        }

        #endregion

        #region IWizardCallCreateMailBoxRetretateble Members

        /// <summary>
        /// Passes the host's request on to this page's own event, which SubcribeToEvents wired to
        /// the reply control; nothing happens if no one subscribed.
        /// </summary>
        public void OnWizardCallCreateMailEventCatch(object sender, WizardCallCreateMailEventArgs e)
        {
            if (WizardCallCreateMailEvent != null)
            {
                WizardCallCreateMailEvent(sender, e);
            }
        }


        #endregion

        #region IWizardCallCreateMailBoxRetretateble Members

        /// <summary>
        /// Forwarded to the reply and script controls through the handlers attached in
        /// SubcribeToEvents.
        /// </summary>
        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            if (WizardCallCreateOutboundServerEvent != null)
            {
                WizardCallCreateOutboundServerEvent(sender, e);
            }
        }

        #endregion

        #region ReceiveMail

        /// <summary>
        /// Scrolls the page so the reply editor can be seen after it raises reactivation or receive
        /// events, since it sits at the bottom of the scrolling page.
        /// </summary>
        public void ScrollToReplyWithTextControl(object sender, EventArgs e)
        {
            ScrollControlIntoView(_replyWithTextControl);
        }
        #endregion

        #region IWizardCallReActivatable Members

        /// <summary>
        /// Raised with this page as sender; the reply and script controls subscribed in
        /// SubcribeToEvents.
        /// </summary>
        public void ReActivate()
        {
            if (ReactivateEvent != null)
            {
                ReactivateEvent(this, EventArgs.Empty);
            }
        }
        #endregion

        public bool AllWizardChange
        {
            get
            {
                // A new task always counts as a whole-wizard change.
                if (!_taskWizardWrapper.IsForEdit)
                {
                    return true;
                }

                // For an edit, either the wrapper's counterpart check or a change on this page is
                // enough; the single | evaluates both sides.
                return _taskWizardWrapper.IsCounterPart() | Change;
            }
        }
    }
}
