/*
 * Wizard page for choosing what a mail task does with matched messages: add the sender to a list,
 * run a script, delete the message, or update a spreadsheet. Activate resets every control, takes
 * the task wrapper from the wizard's current object, builds the state object that handles
 * Next/Back, installs the path menu and, when editing, refills the checkboxes from the task's
 * existing actions. Each checkbox enables its own sub-control, and the sub-controls' error and
 * change events all feed back into this page's button state. Apply validates, rebuilds the task's
 * action list in a fixed order, adds a bounce filter for failure tasks, stores the task through
 * the mailbox service and returns to the task list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Tasks.Enum;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Components.Interfaces;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.PopMonger.Wizards.WizardsControls;
using SyvaRex.Resources;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    [WizardCallUpdatable]
    [EditableWizard]
    public class TaskStepSelectAction : BaseUserControl, IWizardItem, IWizardCallReActivatable, IWizardEditable
    {
        #region Properties

        /// <summary>
        /// Re-raised by OnWizardCallCreateOutboundServerEventCatch; the script control subscribes
        /// in SubscribeToEvents.
        /// </summary>
        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;
        /// <summary>
        /// Raised by ReActivate so the script control can refresh itself when the wizard comes back
        /// to this page.
        /// </summary>
        public event EventHandler ReactivateEvent;
               
        #endregion

        #region Fields

        private IContainer components;
        private CheckBox checkBoxMarkToDelete;
        private CheckBox checkBoxExecuteScript;
        private CheckBox checkBoxAddSender;
        private OpenFileDialog openFileDialog;
        private ErrorProviderFixed errorProvider;
        private Label labelHeader;
        private CheckBox checkBoxUpdateSpreadSheet;
        private OpenFileDialog openFileDialogExcel;
        private OpenFileDialog openFileDialog1;
        private WizardExcelControlUpdate wizardExcelControlUpdate1;
        private AddSenderWizardControl addSenderWizardControl;
        private ExecuteSciptWizardControl executeSciptWizardControl1;
        /// <summary>
        /// Assigned in Activate from the wizard's current object; it stays null until the first
        /// Activate.
        /// </summary>
        private TaskWizardWraper _taskWizardWrapper;
        /// <summary>
        /// Recreated on every Activate; Next, Back, NextAction and BackAction all delegate to it.
        /// </summary>
        private TaskWizardState _state;

        #endregion

        #region Constructors

        public TaskStepSelectAction(IServiceProvider provider)
        {
            // The script control is created here, so its service provider can only be set
            // afterwards.
            InitializeComponent();

            _serviceProvider = provider;
            executeSciptWizardControl1.ServiceProvider = _serviceProvider;

            // Wiring comes last because it attaches to the child controls that InitializeComponent
            // creates.
            SubscribeToEvents();
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBoxMarkToDelete = new System.Windows.Forms.CheckBox();
            this.checkBoxExecuteScript = new System.Windows.Forms.CheckBox();
            this.checkBoxAddSender = new System.Windows.Forms.CheckBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.labelHeader = new System.Windows.Forms.Label();
            this.checkBoxUpdateSpreadSheet = new System.Windows.Forms.CheckBox();
            this.openFileDialogExcel = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.wizardExcelControlUpdate1 = new SyvaRex.PopMonger.Wizards.WizardsControls.WizardExcelControlUpdate();
            this.addSenderWizardControl = new SyvaRex.PopMonger.Wizards.WizardsControls.AddSenderWizardControl();
            this.executeSciptWizardControl1 = new SyvaRex.PopMonger.Wizards.ExecuteSciptWizardControl();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxMarkToDelete
            // 
            this.checkBoxMarkToDelete.AutoSize = true;
            this.checkBoxMarkToDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxMarkToDelete.Location = new System.Drawing.Point(20, 30);
            this.checkBoxMarkToDelete.Name = "checkBoxMarkToDelete";
            this.checkBoxMarkToDelete.Size = new System.Drawing.Size(163, 17);
            this.checkBoxMarkToDelete.TabIndex = 1;
            this.checkBoxMarkToDelete.Text = "Delete message from mailbox";
            this.checkBoxMarkToDelete.UseVisualStyleBackColor = true;
            this.checkBoxMarkToDelete.CheckedChanged += new System.EventHandler(this.checkBoxMarkToDelete_CheckedChanged);
            // 
            // checkBoxExecuteScript
            // 
            this.checkBoxExecuteScript.AutoSize = true;
            this.checkBoxExecuteScript.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxExecuteScript.Location = new System.Drawing.Point(20, 461);
            this.checkBoxExecuteScript.Name = "checkBoxExecuteScript";
            this.checkBoxExecuteScript.Size = new System.Drawing.Size(93, 17);
            this.checkBoxExecuteScript.TabIndex = 2;
            this.checkBoxExecuteScript.Text = "Execute script";
            this.checkBoxExecuteScript.UseVisualStyleBackColor = true;
            this.checkBoxExecuteScript.CheckedChanged += new System.EventHandler(this.checkBoxExecuteScript_CheckedChanged);
            // 
            // checkBoxAddSender
            // 
            this.checkBoxAddSender.AutoSize = true;
            this.checkBoxAddSender.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxAddSender.Location = new System.Drawing.Point(20, 55);
            this.checkBoxAddSender.Name = "checkBoxAddSender";
            this.checkBoxAddSender.Size = new System.Drawing.Size(147, 17);
            this.checkBoxAddSender.TabIndex = 5;
            this.checkBoxAddSender.Text = "Add sender address to list";
            this.checkBoxAddSender.UseVisualStyleBackColor = true;
            this.checkBoxAddSender.CheckedChanged += new System.EventHandler(this.checkBoxAddSender_CheckedChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "JavaScript files (*.js)|*.js|Visual Basic files(*.vbs)|*.vbs|Php files (*.php)|*.php|C# files (*.cs)|*.cs";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new System.Drawing.Point(17, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(183, 16);
            this.labelHeader.TabIndex = 8;
            this.labelHeader.Text = "Message failure - Actions";
            // 
            // checkBoxUpdateSpreadSheet
            // 
            this.checkBoxUpdateSpreadSheet.AutoSize = true;
            this.checkBoxUpdateSpreadSheet.Location = new System.Drawing.Point(20, 107);
            this.checkBoxUpdateSpreadSheet.Name = "checkBoxUpdateSpreadSheet";
            this.checkBoxUpdateSpreadSheet.Size = new System.Drawing.Size(150, 17);
            this.checkBoxUpdateSpreadSheet.TabIndex = 9;
            this.checkBoxUpdateSpreadSheet.Text = "Update excel spreadsheet";
            this.checkBoxUpdateSpreadSheet.UseVisualStyleBackColor = true;
            this.checkBoxUpdateSpreadSheet.CheckedChanged += new System.EventHandler(this.cbUpdateSpredSheet_CheckedChanged);
            // 
            // openFileDialogExcel
            // 
            this.openFileDialogExcel.Filter = "Excel 97 - 2007 files (*.xls, *.xlsx)|*.xls;*.xlsx";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "txt";
            this.openFileDialog1.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            this.openFileDialog1.Title = "Open file to append";
            // 
            // wizardExcelControlUpdate1
            // 
            this.wizardExcelControlUpdate1.Location = new System.Drawing.Point(0, 125);
            this.wizardExcelControlUpdate1.Name = "wizardExcelControlUpdate1";
            this.wizardExcelControlUpdate1.Size = new System.Drawing.Size(508, 330);
            this.wizardExcelControlUpdate1.TabIndex = 13;
            // 
            // addSenderWizardControl
            // 
            this.addSenderWizardControl.Location = new System.Drawing.Point(12, 74);
            this.addSenderWizardControl.Margin = new System.Windows.Forms.Padding(20);
            this.addSenderWizardControl.Name = "addSenderWizardControl";
            this.addSenderWizardControl.Size = new System.Drawing.Size(489, 33);
            this.addSenderWizardControl.TabIndex = 14;
            // 
            // executeSciptWizardControl1
            // 
            this.executeSciptWizardControl1.Location = new System.Drawing.Point(12, 482);
            this.executeSciptWizardControl1.Name = "executeSciptWizardControl1";
            this.executeSciptWizardControl1.Size = new System.Drawing.Size(495, 58);
            this.executeSciptWizardControl1.TabIndex = 15;
            // 
            // TaskStepSelectAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.executeSciptWizardControl1);
            this.Controls.Add(this.addSenderWizardControl);
            this.Controls.Add(this.wizardExcelControlUpdate1);
            this.Controls.Add(this.checkBoxUpdateSpreadSheet);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.checkBoxAddSender);
            this.Controls.Add(this.checkBoxExecuteScript);
            this.Controls.Add(this.checkBoxMarkToDelete);
            this.Name = "TaskStepSelectAction";
            this.Size = new System.Drawing.Size(509, 555);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        
        /// <summary>
        /// The three child controls share the same show-error, hide-error and change handlers, so
        /// any of them can set or clear the page-level error label and refresh the buttons.
        /// </summary>
        private void SubscribeToEvents()
        {
            WizardCallCreateOutboundServerEvent += executeSciptWizardControl1.OnWizardCallCreateOutboundServerEventCatch;
            ReactivateEvent += executeSciptWizardControl1.OnReactivate;

            wizardExcelControlUpdate1.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            wizardExcelControlUpdate1.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            wizardExcelControlUpdate1.ControlChange += OnControlChangeCatch;

            addSenderWizardControl.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            addSenderWizardControl.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            addSenderWizardControl.ControlChange += OnControlChangeCatch;

            executeSciptWizardControl1.ShowErrorEvent += wizardExcelControl1_ShowErrorEvent;
            executeSciptWizardControl1.HideErrorEvent += wizardExcelControl1_HideErrorEvent;
            executeSciptWizardControl1.ControlChange += OnControlChangeCatch;
        }

        #region Controls Catches

        /// <summary>
        /// A change inside any child control re-evaluates whether Apply can be enabled.
        /// </summary>
        private void OnControlChangeCatch(object sender, EventArgs e)
        {
            SetAvailableState();
        }
        private void wizardExcelControl1_HideErrorEvent(object sender, EventArgs e)
        {
            HideLabelError();
        }


        private void wizardExcelControl1_ShowErrorEvent(object sender, EventArgs e)
        {
            ShowLabelError();
        }
        #endregion

        #region Controllers Chenges Detection

        /// <summary>
        /// BackAction uses this to decide whether to ask before discarding edits, and
        /// AllWizardChange uses it when editing.
        /// </summary>
        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }
        #endregion

        #region IwizardItem Members

        /// <summary>
        /// SetDefaultValues unchecks everything first so that UpdateContent starts from a blank
        /// page. The wrapper must be read before the state object, the menu and UpdateContent are
        /// built, because all three dereference it.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            // Setting Checked here fires the checkbox handlers. They reach IsChangesOnPrevPages,
            // which tolerates a null wrapper on the first activation.
            SetDefaultValues();

            SetDefaultButtonsState(info);
            SetDefaultRibbon(info);
            
            info.Name = States.TaskStepSelectAction;
            info.PathType = PathItemType.Wizard;
            _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;

            _state = new TaskWizardStateAction(this, _taskWizardWrapper);
            
            InstallPageMenu(info);

            SetVisible();            

            // Checking the boxes programmatically fires their CheckedChanged handlers. Each
            // handler calls SetVisible again, so sub-controls end up enabled to match the loaded
            // actions.
            UpdateContent();
            UpdateControlsChecking();

            ChangeDetectionBehavior(info);
        }

        private void SetDefaultRibbon(WizardPageInfo info)
        {
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();            
        }

        /// <summary>
        /// When an edited task was changed on earlier pages, Apply is enabled at once even though
        /// nothing on this page has changed.
        /// </summary>
        private void ChangeDetectionBehavior(WizardPageInfo info)
        {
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

        /// <summary>
        /// Step 1 is always a back item. For unsubscribe tasks the filter page is added as Step 2
        /// and this page becomes Step 3. Other task types leave the display name and header as they
        /// were.
        /// </summary>
        private void InstallPageMenu(WizardPageInfo info)
        {
            InstallMenu.InstallInbound(info, _serviceProvider);
            InstallMenu.InstallMailBox(info, _taskWizardWrapper.Task.Mailbox);
            InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_taskWizardWrapper));
            info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectType, "Step 1", PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));
            
            switch (_taskWizardWrapper.GuiWizardTaskType)
            {
                case GuiWizardTaskType.ManageFailures:
                    info.DisplayName = "Step 2";
                    labelHeader.Text = "Message failure - Actions";
                    info.OnlineHelp = UrlHelp.TasksMessageFailures;
                    break;
                case GuiWizardTaskType.Unsubscribe:
                    info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectFilter, "Step 2", PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));

                    info.DisplayName = "Step 3";
                    labelHeader.Text = "What do you want to do with your unsubscribe requests?";
                    info.OnlineHelp = UrlHelp.TasksUnsubscribeRequestsPage;
                    break;
            }
        }

        /// <summary>
        /// Only runs for edits. Each action in the task checks its matching box and is passed to
        /// its sub-control in list order; action types not tested here are ignored.
        /// </summary>
        private void UpdateContent()
        {
            if (!_taskWizardWrapper.IsForEdit)
                return;

            CheckMailTask task = _taskWizardWrapper.Task;
            for (int i = 0; i < task.Actions.Count; ++i)
            {
                if (task.Actions[i] is AddSenderToListAction)
                    UpdateAddSenderToListAction(task.Actions[i] as AddSenderToListAction);
                else
                    if (task.Actions[i] is ExecuteScriptAction)
                        UpdateExecuteScriptAction(task.Actions[i] as ExecuteScriptAction);
                    else
                        if (task.Actions[i] is DeleteWhenDoneAction)
                            UpdateDeleteWhenDoneAction();
                        else
                            if (task.Actions[i] is UpdateDataBaseAction)
                                UpdateUpdateDataBaseAction(task.Actions[i] as UpdateDataBaseAction);
            }
        }

        private void UpdateUpdateDataBaseAction(UpdateDataBaseAction action)
        {
            checkBoxUpdateSpreadSheet.Checked = true;
            wizardExcelControlUpdate1.UpdateContent(action);
        }

        private void UpdateDeleteWhenDoneAction()
        {
            checkBoxMarkToDelete.Checked = true;
        }

        private void UpdateExecuteScriptAction(ExecuteScriptAction action)
        {
            checkBoxExecuteScript.Checked = true;
            executeSciptWizardControl1.UpdateContent(action);
        }

        private void UpdateAddSenderToListAction(AddSenderToListAction action)
        {
            checkBoxAddSender.Checked = true;
            addSenderWizardControl.UpdateContent(action);
        }

        /// <summary>
        /// Next stays disabled because this page finishes the wizard through Apply.
        /// </summary>
        private void SetDefaultButtonsState(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        public bool NextAction()
        {
            _state.NextAction();
            return true;
        }

        public bool BackAction()
        {
            // With no changes the user is not asked; if the user refuses to discard changes, false
            // keeps the wizard on this page.
            var approved = !Change || UserApprove.UserAproveChangesDiscarding();
            if (approved) _state.BackAction();
            return approved;
        }

        private void ClearActions()
        {
            _taskWizardWrapper.Task.Actions.Clear();
        }

        private void ClearFilters()
        {
            _taskWizardWrapper.Task.Filters.Clear();
        }

        private void AddAction(IAction action)
        {
            _taskWizardWrapper.Task.Actions.Add(action);
        }

        private void ClearAllErrors()
        {
            ClearError();
            wizardExcelControlUpdate1.ClearError();
            addSenderWizardControl.ClearError();
            executeSciptWizardControl1.ClearError();
        }

        /// <summary>
        /// Name and the skip flag are copied from the working copy onto the original task object
        /// before the service saves it.
        /// </summary>
        private void ApplyEditTask(IMailboxService iMailboxService)
        {
            _taskWizardWrapper.EditedTask.SkipRemaningTasks = _taskWizardWrapper.Task.SkipRemaningTasks;
            _taskWizardWrapper.EditedTask.Name = _taskWizardWrapper.Task.Name;
            iMailboxService.ChangeTask(_taskWizardWrapper.EditedTask);
        }

        /// <summary>
        /// Nothing is written until validation passes. The action list is then rebuilt from scratch
        /// in the order add sender, script, delete, spreadsheet, so an edited task ends up with at
        /// most one action of each kind.
        /// </summary>
        public void Apply()
        {
            ClearAllErrors();

            if (!ValidateData())
                return;

            ClearActions();

            // A running mailbox blocks the save after a message box. The working copy's actions
            // have already been cleared at this point.
            if (IsRunning("add task", _taskWizardWrapper.Task))
                return;
            
            if (checkBoxAddSender.Checked)
                AddAction(addSenderWizardControl.GetAction());

            if (checkBoxExecuteScript.Checked)
                AddAction(executeSciptWizardControl1.GetAction());

            if (checkBoxMarkToDelete.Checked)
            {
                DeleteWhenDoneAction act = new DeleteWhenDoneAction();
                act.Name = "Delete mail";
                AddAction(act);
            }

            if (checkBoxUpdateSpreadSheet.Checked)
                AddAction(wizardExcelControlUpdate1.GetAction());

            // A failure task gets its filters replaced by a single composite filter with
            // BounceFailure set and no search blocks.
            if (_taskWizardWrapper.GuiWizardTaskType == GuiWizardTaskType.ManageFailures)
            {
                ClearFilters();

                PopMongerFilterComposite filterComposite = new PopMongerFilterComposite();
                filterComposite.Name = "Message failures";
                filterComposite.BounceFailure = true;
                filterComposite.SearchBlocks.Clear();

                _taskWizardWrapper.Task.Filters.Add(filterComposite);
            }

            IMailboxService mailboxService = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService;

            // When editing, the original task's filters and actions are cleared through the
            // helper, then each of the working copy's filters and actions is added back one at a
            // time before ApplyEditTask saves it.
            if (_taskWizardWrapper.IsForEdit)
            {
                MovementWizardHelper.ClearFiltersWithNoChangeState(_taskWizardWrapper.EditedTask, mailboxService);
                MovementWizardHelper.ClearActionsWithNoChangeState(_taskWizardWrapper.EditedTask, mailboxService);

                for (int i = 0; i < _taskWizardWrapper.Task.Filters.Count; ++i)
                    MovementWizardHelper.AddFilterWithNoChangeState(_taskWizardWrapper.Task.Filters[i], _taskWizardWrapper.EditedTask, mailboxService);

                for (int i = 0; i < _taskWizardWrapper.Task.Actions.Count; ++i)
                    MovementWizardHelper.AddActionWithNoChangeState(_taskWizardWrapper.Task.Actions[i], _taskWizardWrapper.EditedTask, mailboxService);
                                
                ApplyEditTask(mailboxService);

            }
            else
            {
                // A new task is handed to the service as the working object itself.
                mailboxService.AddTask(_taskWizardWrapper.Task);

            }

            SetTaskType();

            // Setting _active lets Deactivate allow leaving, and clearing CurrentObject detaches
            // the wrapper from the wizard before the task list is shown.
            _active = true;

            _wizard.CurrentObject = null;
            GoToTasks();
        }

        /// <summary>
        /// Any wizard type other than ManageFailures maps to ProcessUnsibscribe.
        /// </summary>
        private void SetTaskType()
        {
            _taskWizardWrapper.Task.TaskType = _taskWizardWrapper.GuiWizardTaskType == GuiWizardTaskType.ManageFailures
                ? TaskWizardType.ManageMessageFailures
                : TaskWizardType.ProcessUnsibscribe;
        }

        /// <summary>
        /// Asks the UI state service to open the task collection that the new or edited task
        /// belongs to.
        /// </summary>
        private void GoToTasks()
        {
            TaskCollection tasks = MovementWizardHelper.GetTaskCollection(_taskWizardWrapper);

            IUIStateService uiService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            uiService.CurrentState.DoEdit(tasks);
        }

        /// <summary>
        /// Returns the flag that SetDefaultValues and Apply set to true.
        /// </summary>
        public bool Deactivate()
        {
            return _active;
        }

        public string Next
        {
            get { return _state.Next; }
        }

        public string Back
        {
            get { return _state.Back; }
        }

        #endregion

        /// <summary>
        /// Checking the box without a scripting licence unchecks it again. That re-enters this
        /// handler with Checked false, which clears the script error and updates the page, so the
        /// outer call just returns after the message.
        /// </summary>
        private void checkBoxExecuteScript_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxExecuteScript.Checked && !LicenceActionChecker.IsScriptingAvailable(_serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService))
            {
                checkBoxExecuteScript.Checked = false;
                MessageBox.Show("Scripting is available in PopMonger Gold version or registered Gold version of Rensalio Mailer v.4", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!checkBoxExecuteScript.Checked)
                executeSciptWizardControl1.ClearError();
            SetVisible();            
            SetAvailableState();
        }

        private void checkBoxAddSender_CheckedChanged(object sender, EventArgs e)
        {            
            if (!checkBoxAddSender.Checked)
               addSenderWizardControl.ClearError();
            
            SetVisible();            
            SetAvailableState();
        }

        /// <summary>
        /// At least one box must be checked. Then each checked sub-control validates in the order
        /// add sender, spreadsheet, script, stopping at the first failure. Deletion needs no
        /// settings, so it has no check.
        /// </summary>
        private bool ValidateData()
        {
            if (!checkBoxAddSender.Checked && !checkBoxExecuteScript.Checked && !checkBoxMarkToDelete.Checked && !checkBoxUpdateSpreadSheet.Checked)
            {
                ShowError(labelHeader, "Choose action");
                return false;
            }

            if (checkBoxAddSender.Checked && !addSenderWizardControl.ValidateData())
                return false;

            if (checkBoxUpdateSpreadSheet.Checked && !wizardExcelControlUpdate1.ValidateData())
                return false;

            if (checkBoxExecuteScript.Checked && !executeSciptWizardControl1.ValidateData())
                return false;

            return true;
        }

        private bool IsChangesOnPrevPages()
        {
            // True only for an edit whose task differs from its counterpart. The null check covers
            // handlers that fire before the first Activate has assigned the wrapper.
            return _taskWizardWrapper != null && _taskWizardWrapper.IsForEdit && !_taskWizardWrapper.IsTasksCounterpart();
        }

        /// <summary>
        /// Edits with earlier-page changes force change detection on; otherwise the button state is
        /// recomputed from this page alone.
        /// </summary>
        private void SetAvailableState()
        {
            if (IsChangesOnPrevPages())
                UnSkipDetecion();
            else
                ApplyButtonState();
        }

        private void SetDefaultValues()
        {
            _active = true;
            _edit = true;
            checkBoxMarkToDelete.Checked = false;
            checkBoxAddSender.Checked = false;
            checkBoxUpdateSpreadSheet.Checked = false;
            checkBoxExecuteScript.Checked = false;
            wizardExcelControlUpdate1.SetDafultValues();
            addSenderWizardControl.SetDefaultValues();
            executeSciptWizardControl1.SetDefaultValues();
            errorProvider.Clear();
            ClearError();
        }

        /// <summary>
        /// Sub-controls are enabled or disabled, not shown or hidden, to match their checkbox.
        /// </summary>
        private void SetVisible()
        {
            wizardExcelControlUpdate1.Enabled = checkBoxUpdateSpreadSheet.Checked;
            addSenderWizardControl.Enabled = checkBoxAddSender.Checked;
            executeSciptWizardControl1.Enabled = checkBoxExecuteScript.Checked;
        }

        /// <summary>
        /// Checks the task's mailbox.
        /// </summary>
        private bool IsRunning(string operation, CheckMailTask task)
        {
            return IsRunning(operation, task.Mailbox);
        }

        private bool IsRunning(string operation, Mailbox mailbox)
        {
            // When the mailbox is running, a message naming the operation is shown and true is
            // returned, so the caller can stop.
            if (((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(mailbox.MailboxInfo))
            {
                MessageBox.Show("Mailbox is running now. Please stop mailbox before " + operation, "MailBox is running", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        public string WizardEntityName
        {
            get { return null; }
        }


        private void checkBoxMarkToDelete_CheckedChanged(object sender, EventArgs e)
        {
            SetAvailableState();
        }

        private void cbUpdateSpredSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxUpdateSpreadSheet.Checked)
                wizardExcelControlUpdate1.ClearError();

            SetVisible();
            SetAvailableState();
        }

        /// <summary>
        /// The handler is copied to a local variable first, so an unsubscribe between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            WizardCallCreateOutboundServerEventHandler handler = WizardCallCreateOutboundServerEvent;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Lets the owning wizard tell the script control that the page was shown again without a
        /// full Activate.
        /// </summary>
        public void ReActivate()
        {
            EventHandler handler = ReactivateEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }


        public bool AllWizardChange
        {
            get 
            {
                // A new task always counts as changed.
                if (!_taskWizardWrapper.IsForEdit)
                    return true;
                // The non-short-circuit | evaluates Change even when the counterpart check is
                // already true.
                return _taskWizardWrapper.IsCounterPart() | Change;
            }
        }
    }
}
