/*
 * Provides a wizard page that creates or edits one mail-handling action belonging to a check-mail
 * task. Activate takes the task and action from the wizard's current ActionWraper, builds the
 * menus and shows the Add-sender editor by default. When an action already exists, Activate loads
 * it and locks the type selector. The combo box picks which of seven reusable editor controls sits
 * in the panel; Delete mail uses none. Apply checks the name, dispatches on the combo text to a
 * Detect method that builds or updates the action, stores it through the mailbox service and
 * returns to the task view.
 */
using SyvaRex.State;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.Actions;
using SyvaRex.Retanslator.Events;
using System.ServiceProcess;
using SyvaRex.Attributes;
using SyvaRex.Components.Interfaces;

namespace SyvaRex.PopMongerUI
{
    /// <summary>
    /// Wizard page for one action. It has two modes, chosen in Activate: editing an existing action
    /// (_edit true) or creating a new one. Child editor controls report errors, changes and
    /// reactivation through events that this page relays.
    /// </summary>
    [WizardCallUpdatable]
    public class ActionPage : BaseUserControl, IWizardItem, IObjectEditor, IWizardCallReActivatable
    {
        /// <summary>
        /// Designer container. Its members, the error provider and the tooltip, are released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox ActionsComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ActionNameTextBox;
        private System.Windows.Forms.Label label1;
        private SyvaRex.Components.ErrorProviderFixed errorProvider;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Task that owns the action. Activate takes it from the wizard's ActionWraper. It can be
        /// null, in which case Activate stops early and BackAction refuses to navigate.
        /// </summary>
        CheckMailTask _task;
        /// <summary>
        /// Action being edited. It is null for a new action until a Detect method creates one
        /// during Apply.
        /// </summary>
        IAction _action;

        /// <summary>
        /// One editor per action type. Each is created once in the constructor and reused each time
        /// the type changes; SetControl resets it to defaults before showing it.
        /// </summary>
        PopMongerFake.Controls.AddSenderControl _addSenderControl;
        PopMongerFake.Controls.ExecuteScriptControl _executeScriptControl;
        PopMongerFake.Controls.M5SubcriberControl _m5SubcriberControl;
        PopMongerFake.Controls.ReplyWithTextControl _replyWithTextControl;
        PopMongerFake.Controls.RedirectControl _redirectControl;
        RunMailerControl _runMailerControl;
        UpdateDataBaseControl _updateDataBaseControl;

        #region Component Designer generated code
        /// <summary>
        /// Standard designer dispose. It releases the container's components before the base
        /// control tears down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on an explicit dispose and not during finalization, so
            // that managed components are not touched from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the page layout. The combo box item texts must stay identical to the strings in
        /// the switches in Apply and ActionsComboBox_SelectionChangeCommitted, and to those in the
        /// DefaultAction_* methods. This includes the double space in the Execute Script entry; any
        /// mismatch makes the dispatch fall through silently. Because the style is DropDownList,
        /// assigning Text selects the item with that exact text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ActionsComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ActionNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionsComboBox
            // 
            this.ActionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActionsComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActionsComboBox.FormattingEnabled = true;
            this.ActionsComboBox.Items.AddRange(new object[] {
            "Add sender to list",
            "Redirect to",
            "Manage with m5 subscriber",
            "Reply with text",
            "Delete mail",
            "Run Mailer",
            "Update database",
            "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)"});
            this.ActionsComboBox.Location = new System.Drawing.Point(94, 29);
            this.ActionsComboBox.Name = "ActionsComboBox";
            this.ActionsComboBox.Size = new System.Drawing.Size(358, 21);
            this.ActionsComboBox.TabIndex = 3;
            this.ActionsComboBox.SelectionChangeCommitted += new System.EventHandler(this.ActionsComboBox_SelectionChangeCommitted);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(17, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Action Type:";
            // 
            // ActionNameTextBox
            // 
            this.ActionNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActionNameTextBox.Location = new System.Drawing.Point(94, 3);
            this.ActionNameTextBox.MaxLength = 500;
            this.ActionNameTextBox.Name = "ActionNameTextBox";
            this.ActionNameTextBox.Size = new System.Drawing.Size(358, 20);
            this.ActionNameTextBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.ActionNameTextBox, "Action name.");
            this.ActionNameTextBox.TextChanged += new System.EventHandler(this.ActionNameTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(17, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Action Name:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.panel);
            this.groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox.Location = new System.Drawing.Point(20, 56);
            this.groupBox.Name = "groupBox";
            this.groupBox.Padding = new System.Windows.Forms.Padding(10);
            this.groupBox.Size = new System.Drawing.Size(657, 383);
            this.groupBox.TabIndex = 4;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Action detail";
            // 
            // panel
            // 
            this.panel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel.Location = new System.Drawing.Point(4, 13);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(640, 364);
            this.panel.TabIndex = 0;
            // 
            // ActionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.ActionsComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ActionNameTextBox);
            this.Controls.Add(this.label1);
            this.Name = "ActionPage";
            this.Size = new System.Drawing.Size(703, 453);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        //Retranslator events
        public event WizardCallCreateMailEventHandler WizardCallCreateMailEvent;
        /// <summary>
        /// Relayed to the reply, redirect and execute-script editors. The subscription is made in
        /// SubscribeToRetranlator.
        /// </summary>
        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;

        /// <summary>
        /// Raised by ReActivate and fanned out to the reply-with-text and redirect editors.
        /// </summary>
        public event EventHandler ReactivateEvent;
        /// <summary>
        /// Lets the wizard tell this page it has been shown again, so the editors that need it can
        /// refresh.
        /// </summary>
        public void ReActivate()
        {
            // Null check, because no handler is attached if construction failed before
            // SubscribeToReactivate ran.
            if (ReactivateEvent != null)
                ReactivateEvent(this, EventArgs.Empty);
        }
        #region Init and subscriptions
        /// <summary>
        /// The order matters. The sub-controls must exist before any subscription method attaches
        /// to their events. InitializeComponent must run first so that ActiveControl can refer to
        /// the name text box.
        /// </summary>
        public ActionPage(IServiceProvider provider)
        {
            InitializeComponent();
            // Stored for the later service lookups in ViewTask, Apply and IsRunning.
            _serviceProvider = provider;
            InitSubControls(provider);
            // A database-type switch in the update-database editor clears this page's errors, the
            // same way an ErrorSkipEvent does.
            _updateDataBaseControl.DataBaseTypeChangedEvent += RedirectClearErrors;
            // Focuses the name field when the page first appears.
            ActiveControl = ActionNameTextBox;
            //Subscribe to controls events
            SubscribeToRedirectEvents();
            // Each editor's ErrorSkipEvent clears the error marks shown on this page.
            SubscribeToRedirectSikpErrorEvents();
            // Any edit inside a child editor recomputes the Apply button state.
            SubscribeToControlChangeEvent();
            // Routes wizard-call events raised on this page down to the editors that handle them.
            SubscribeToRetranlator();
            // Runs last, after all editors have been created.
            SubscribeToReactivate();
        }

        /// <summary>
        /// Only the reply-with-text and redirect editors take part in reactivation.
        /// </summary>
        private void SubscribeToReactivate()
        {
            // Both handlers run, in subscription order, each time ReActivate is called.
            this.ReactivateEvent += _replyWithTextControl.OnReactivate;
            this.ReactivateEvent += _redirectControl.OnReactivate;
        }

        /// <summary>
        /// Connects every editor's ErrorSkipEvent to RedirectClearErrors, so that an editor can
        /// clear page-level error marks.
        /// </summary>
        private void SubscribeToRedirectSikpErrorEvents()
        {
            //Subscribe to controls events
            _addSenderControl.ErrorSkipEvent += RedirectClearErrors;
            // All seven editors are subscribed alike.
            _executeScriptControl.ErrorSkipEvent += RedirectClearErrors;
            _m5SubcriberControl.ErrorSkipEvent += RedirectClearErrors;
            _replyWithTextControl.ErrorSkipEvent += RedirectClearErrors;
            _redirectControl.ErrorSkipEvent += RedirectClearErrors;
            _runMailerControl.ErrorSkipEvent += RedirectClearErrors;
            _updateDataBaseControl.ErrorSkipEvent += RedirectClearErrors;
        }

        /// <summary>
        /// Connects every editor's ErrorOcurEvent to RedirectError, so that errors raised inside an
        /// editor appear on this page.
        /// </summary>
        private void SubscribeToRedirectEvents()
        {
            //Subscribe to controls events
            _addSenderControl.ErrorOcurEvent += RedirectError;
            // All seven editors are subscribed alike.
            _executeScriptControl.ErrorOcurEvent += RedirectError;
            _m5SubcriberControl.ErrorOcurEvent += RedirectError;
            _replyWithTextControl.ErrorOcurEvent += RedirectError;
            _redirectControl.ErrorOcurEvent += RedirectError;
            _runMailerControl.ErrorOcurEvent += RedirectError;
            _updateDataBaseControl.ErrorOcurEvent += RedirectError;
        }

        /// <summary>
        /// The page acts as a relay. Callers fire OnWizardCallCreateMailEventCatch or
        /// WizardCallCreateOutboundServerEventCatch on the page, and those methods raise these
        /// events to reach the editors.
        /// </summary>
        private void SubscribeToRetranlator()
        {
            //Subscribe to controls events
            WizardCallCreateMailEvent += _replyWithTextControl.OnWizardCallCreateMailEventCatch;

            // The outbound-server request reaches three editors: reply-with-text, redirect and
            // execute-script.
            WizardCallCreateOutboundServerEvent += _replyWithTextControl.OnWizardCallCreateOutboundServerEventCatch;
            WizardCallCreateOutboundServerEvent += _redirectControl.OnWizardCallCreateOutboundServerEventCatch;
            WizardCallCreateOutboundServerEvent += _executeScriptControl.OnWizardCallCreateOutboundServerEventCatch;
        }

        /// <summary>
        /// Connects every editor's ControlChange event to ControlWasChanged, which only refreshes
        /// the Apply button state.
        /// </summary>
        private void SubscribeToControlChangeEvent()
        {

            // Add-sender editor.
            _addSenderControl.ControlChange += ControlWasChanged;
            _executeScriptControl.ControlChange += ControlWasChanged;
            _m5SubcriberControl.ControlChange += ControlWasChanged;
            _replyWithTextControl.ControlChange += ControlWasChanged;
            _redirectControl.ControlChange += ControlWasChanged;
            _runMailerControl.ControlChange += ControlWasChanged;
            _updateDataBaseControl.ControlChange += ControlWasChanged;
        }

        /// <summary>
        /// Builds the seven editors, each given the same service provider.
        /// </summary>
        private void InitSubControls(IServiceProvider provider)
        {
            // Editors are created but not yet shown; SetControl places one in the panel later.
            _addSenderControl = new PopMongerFake.Controls.AddSenderControl(provider);
            _executeScriptControl = new PopMongerFake.Controls.ExecuteScriptControl(provider);
            _m5SubcriberControl = new PopMongerFake.Controls.M5SubcriberControl(provider);
            _replyWithTextControl = new PopMongerFake.Controls.ReplyWithTextControl(provider);
            _redirectControl = new PopMongerFake.Controls.RedirectControl(provider);
            _runMailerControl = new RunMailerControl(provider);
            _updateDataBaseControl = new UpdateDataBaseControl(provider);
        }


        #endregion

        /// <summary>
        /// Show control for object
        /// </summary>
        /// <param name="obj"></param>
        public void Show(object obj)
        {
            // Rejects anything that is not an IAction, instead of silently showing nothing.
            if (!(obj is IAction))
            {
                throw new ArgumentException("obj hasn't IAction type.");
            }
            // Turns change detection off while the page switches and the content loads, so that
            // programmatic updates are not counted as user edits. It is turned back on only after
            // the selection has been raised.
            EnableChangesDetecting = false;
            _action = obj as IAction;
            // Navigates the wizard to the Action state. Activate then runs and loads the task and
            // action from the wizard's current object.
            _wizard.SetPage(State.States.Action);
            // Processes pending window messages so the page switch finishes before the change
            // baseline is reset.
            Application.DoEvents();
            // Discards changes recorded during the switch.
            SkipDetection();
            // Raises ItemSelect with the action and an empty path.
            OnItemSelected(_action);
            EnableChangesDetecting = true;
        }
        
        /// <summary>
        /// True when the change checker finds a difference in the tracked controls. BackAction uses
        /// it to decide whether to ask before discarding.
        /// </summary>
        public bool Change
        {
            get
            {
                // _controlsDic is cleared at the start of Activate, so this reports nothing until
                // UpdateControlsChecking runs again.
                return ControlsChecker.Changes(_controlsDic) ;
            }
        }

        /// <summary>
        /// Resets the page for the current wizard object. If there is no task, it installs only the
        /// inbound menu. Otherwise it installs the mailbox, task list, task and action menus and
        /// shows the Add-sender editor by default. When an action is present it loads that action,
        /// switches to edit mode and disables Apply. When there is none, it stays in create mode
        /// with Apply enabled.
        /// </summary>
        public void Activate(SyvaRex.Components.WizardPageInfo info)
        {
            #region First actions block

            //Default state 
            ClearError();
            // Forgets the change tracking from any earlier activation.
            _controlsDic.Clear();
            // Starts in edit mode. The else branch below switches to create mode when there is no
            // action.
            _edit = true;
            // Deactivate returns this flag, so the page allows leaving after activation.
            _active = true;

            // Next stays disabled; this page finishes through Apply or Back only.
            info.CanNext = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;

            // Selects the inbound ribbon tab and resets the breadcrumb chunks before the Install*
            // calls add new ones.
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            // Name and DisplayName start as the state name. DisplayName is replaced by the action
            // name when editing.
            info.Name = State.States.Action;
            info.DisplayName = State.States.Action;
            // Cleared here; the DefaultAction_* methods set the help link on the wizard itself.
            info.OnlineHelp = string.Empty;
                    
            // Re-enables type selection. UpdateContent disables it again when an existing action
            // is loaded.
            ActionsComboBox.Enabled = true;
            
            //Get current object
            if (!(_wizard.CurrentObject is ActionWraper))
            {
                // The page cannot work without an ActionWraper carrying the task and action.
                throw new ArgumentException();
            }
            // Task and Action are read from the same wrapper. Either one may be null.
            _task = (_wizard.CurrentObject as ActionWraper).Task;
            _action = (_wizard.CurrentObject as ActionWraper).Action;

            //Install UI
            InstallMenu.InstallInbound(info, _serviceProvider);
            #endregion
            // Without a task there is nothing else to install or load; only the inbound menu is
            // present.
            if (_task == null)
            {
                // Early exit: mode flags stay as set above and no editor is placed in the panel.
                return;
            }
            //Install UI
            InstallMenu.InstallMailBox(info, _task.Mailbox);
            // Builds the tasks menu from the task's mailbox and that mailbox's full task list.
            InstallMenu.IntsallTasks(info, new TaskCollection()
            {
                MailBox = _task.Mailbox,
                Tasks = _task.Mailbox.Tasks
            });
            // Adds the selected task, then its actions, to the navigation.
            InstallMenu.InstallTask(info, _task);
            InstallMenu.InstallActions(info,_task);
            // Shows the Add-sender editor and the placeholder name first, so a new action starts
            // from a known type.
            DefaultAction_AddSender();
            // Runs once for the defaults. It runs again below after an existing action is loaded.
            UpdateControlsChecking();
            // Edit branch: an existing action was passed in.
            if (_action != null)
            {
                // Shows the action's own name in the wizard header.
                info.DisplayName = _action.Name;
                // Replaces the defaults with the action's values and locks the type combo.
                UpdateContent();
                // Runs again so that change detection works from the loaded values rather than the
                // defaults.
                UpdateControlsChecking();
                // Edit mode again, which steers Apply to ChangeAction and enables the rename
                // check.
                _edit = true;
                //Controls state
                _wizard.CanApply = false;
                // Apply starts disabled while editing. ApplyButtonState can enable it after user
                // edits.
                info.CanApply = false;
                info.CanBack = true;
                // Hides the unsaved-changes notice left over from an earlier page.
                _wizard.ChangesMessageLabel.Visible = false;
                // Selects the action itself in the navigation.
                OnItemSelected(_action);
            }
            else
            {
                //Controls state
                _edit = false;
                info.CanBack = true;
                info.CanApply = true;
                // Selects the task's Actions node, because there is no action item yet.
                OnItemSelected(_task, "Actions");
            }
        }

        /// <summary>
        /// Always allows Next.
        /// </summary>
        public bool NextAction()
        {
            return true;
        }

        /// <summary>
        /// Returns to the task view. It asks before discarding edits and refuses when there is no
        /// task or the user declines. Returning false keeps the wizard on this page.
        /// </summary>
        public bool BackAction()
        {
            if (_task == null)
            {
                // Nowhere to go back to without a task.
                return false;
            }
            if (Change)
            {
                // The user chose to discard the edits, so the page navigates away.
                if (UserApprove.UserAproveChangesDiscarding())
                {
                    ViewTask();
                }
                else
                {
                    // The user kept the edits, so the page stays.
                    return false;
                }
            }
            else
            {
                ViewTask();
            }
            return true;
        }

        /// <summary>
        /// Sends the UI state service an edit request for the task, wrapped with type Action so the
        /// task view opens on its actions.
        /// </summary>
        private void ViewTask()
        {
            // Resolved through the provider on each call. The result is used without a null check,
            // so the service must be registered.
            var stateService = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            CheckMailTaskWraper wraper = new CheckMailTaskWraper();
            wraper.Task = _task;
            wraper.Type = CheckMailTaskWraperEnum.Action;
            stateService.CurrentState.DoEdit(wraper);
        }

        /// <summary>
        /// Saves the action. The steps run in order: the name must not be blank, the mailbox must
        /// not be running, then the Detect method for the selected type builds and validates the
        /// action. A new action is added, adding its task first if the mailbox does not hold it
        /// yet. An existing action is changed in place. Finally the wizard's current object is
        /// cleared and the task view is shown. Any failed step leaves the page open.
        /// </summary>
        public void Apply()
        {
            //Validate fields
            if (string.IsNullOrEmpty(ActionNameTextBox.Text.Trim()))
            {
                // A blank or whitespace-only name is rejected before anything else, leaving any
                // earlier errors visible.
                ShowError(ActionNameTextBox, "Enter action name");
                ActionNameTextBox.Focus();
                return;
            }
            // Stays true when the combo text matches no case, and the save then continues with
            // _action unchanged.
            bool applyCanContinue = true;
            //Clear errors
            ClearError();

            #region Detection
            // Stops with an informational message when the mailbox is running.
            if (IsRunning(_task, _edit)) { return; }
            // The strings must match the combo items exactly. Trim removes only outer spaces and
            // leaves the inner double space in the Execute Script text.
            switch (ActionsComboBox.SelectedItem.ToString().Trim())
            {
                // Each case returns false on a type mismatch, a duplicate name or editor
                // validation failure.
                case "Add sender to list":
                    // Add-sender type.
                    applyCanContinue = DetectAddSenderAction();
                    break;
                // M5-subscriber type.
                case "Manage with m5 subscriber":
                    // Builds or validates a ManageM5SubscriberAction.
                    applyCanContinue = DetectM5SubcriberAction();
                    break;
                // Script type: long combo text with an inner double space.
                case "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)":
                    // Builds or validates an ExecuteScriptAction.
                    applyCanContinue = DetectExecuteScriptAction();
                    break;
                // Reply-with-text type.
                case "Reply with text":
                    // Builds or validates a ReplyWithTextAction.
                    applyCanContinue = DetectReplyWithTextAction();
                    break;
                // Redirect type.
                case "Redirect to":
                    // Builds or validates a RedirectAction.
                    applyCanContinue = DetectRedirectAction();
                    break;
                // Delete type, which has no editor control.
                case "Delete mail":
                    // Builds a DeleteWhenDoneAction.
                    applyCanContinue = DetectDeleteAction();
                    break;
                // Run-mailer type.
                case "Run Mailer":
                    // Builds or validates a RunMailerAction.
                    applyCanContinue = DetectRunMailerAction();
                    break;
                // Update-database type.
                case "Update database":
                    // Builds or validates an UpdateDataBaseAction.
                    applyCanContinue = DetectUpdateDataBaseAction();
                    break;
            }
            // Error marks and focus are already set by NameFailed or the editor.
            if (!applyCanContinue)
            {
                return;
            }
            #region Add actions
            // Create mode may also be creating the task. If the task is not yet in its mailbox's
            // list, it is added before the action so that AddAction has a registered owner.
            if (!_edit)
            {
                // Contains compares against the mailbox's current task list.
                if (!_task.Mailbox.Tasks.Contains(_task))
                {
                    (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.AddTask(_task);
                }
                (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.AddAction(_action, _task);
            }
            else
            {
                (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.ChangeAction(_action, _task);
            }
            // Clears the wizard's object so the page is not reloaded with the saved action.
            _wizard.CurrentObject = null;
            #endregion
            // Allows leaving the page.
            _active = true;
            // Shows the task view after saving.
            ViewTask();
            #endregion
        }

        /// <summary>
        /// The wizard may leave only when _active is set, which Activate and Apply both do.
        /// </summary>
        public bool Deactivate()
        {
            return _active;
        }

        /// <summary>
        /// The inbound state is the target after Next.
        /// </summary>
        public string Next
        {
            get { return State.States.Inbound; }
        }

        /// <summary>
        /// Empty, because BackAction does the navigation itself through ViewTask.
        /// </summary>
        public string Back
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Exposes the current action. Null values are rejected, so the setter cannot reset the
        /// page to create mode.
        /// </summary>
        public IAction Action
        {
            get 
            { 
                return _action; 
            }
            set 
            {
                // Throws instead of storing null.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _action = value; 
            }
        }

        #region Detections
        /// <summary>
        /// Rename check in edit mode. It is true when another action already uses the typed name.
        /// Keeping the action's own name is allowed. Example: for actions "A" and "B" while editing
        /// "A", typing "B" finds a match that differs from "A" and returns true; typing "A" returns
        /// false. It must run before _action.Name is overwritten, because it compares against the
        /// old name.
        /// </summary>
        private bool IsNameExistsOnEdit()
        {
            return _edit && _task.Actions.Find(action => action.Name == ActionNameTextBox.Text.Trim()) != null && ActionNameTextBox.Text.Trim() != _action.Name;
        }

        /// <summary>
        /// Create-mode duplicate check. It reads _action.Name, so it runs only after the Detect
        /// method has assigned the typed name. Example: when the task holds "A", creating another
        /// action named "A" returns true.
        /// </summary>
        private bool IsNameExistsOnCreate()
        {
            return !_edit && _task.Actions.Find(action => action.Name == _action.Name) != null;
        }

        /// <summary>
        /// Marks the name field with the duplicate-name error and focuses it so the user can
        /// retype.
        /// </summary>
        private void NameFailed()
        {
            ShowError(ActionNameTextBox, "Enter another action name, action with such name already exist");
            ActionNameTextBox.Focus();
        }

        /// <summary>
        /// Add-sender is one of the three types that replaces a leftover action of another type in
        /// create mode. In edit mode, a different type returns false without an error.
        /// </summary>
        private bool DetectAddSenderAction()
        {
            // Creates a fresh action when there is none, or when a new action has the wrong type.
            if (_action == null || (!_edit && !(_action is AddSenderToListAction)))
            {
                _action = new AddSenderToListAction();
            }           
            // Edit mode cannot turn an existing action into another type, so the mismatch aborts
            // quietly.
            if (!(_action is AddSenderToListAction))
            {
                return false;
            }
            // Old-name comparison, before the name is assigned.
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            // Assigned before the create check, which reads _action.Name.
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            // The editor shows its own validation errors through ErrorOcurEvent.
            if (!_addSenderControl.ValidateData())
            {
                return false;
            }
            // Copies the editor's values and the trimmed name into the action. The last argument
            // is passed as false.
            _addSenderControl.SetAction(_action as AddSenderToListAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Creates an action only when none exists. In create mode _action is null here, because a
        /// type change clears it. A non-null action of another type returns false without an error.
        /// </summary>
        private bool DetectM5SubcriberAction()
        {
            if (_action == null)
            {
                _action = new ManageM5SubscriberAction();
            }
            if (!(_action is ManageM5SubscriberAction))
            {
                return false;
            }
            // Same order as in the other types: rename check, name assignment, duplicate check,
            // editor validation, copy.
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            if (!_m5SubcriberControl.ValidateData())
            {
                return false;
            }
            // Fills the M5 subscriber action from its editor.
            _m5SubcriberControl.SetAction(_action as ManageM5SubscriberAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Script action. It follows the same create-or-reuse and validation order as the M5
        /// subscriber type.
        /// </summary>
        private bool DetectExecuteScriptAction()
        {
            if (_action == null)
            {
                _action = new ExecuteScriptAction();
            }
            if (!(_action is ExecuteScriptAction))
            {
                return false;
            }
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            // Same name assignment as in the other types.
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            if (!_executeScriptControl.ValidateData())
            {
                return false;
            }
            // Fills the script action from its editor.
            _executeScriptControl.SetAction(_action as ExecuteScriptAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Reply-with-text action. Only a null action is replaced, and another type returns false
        /// without an error.
        /// </summary>
        private bool DetectReplyWithTextAction()
        {
            if (_action == null)
            {
                _action = new ReplyWithTextAction();
            }

            if (!(_action is ReplyWithTextAction))
            {
                return false;
            }
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            // The editor validates its own fields and reports errors itself.
            if (!_replyWithTextControl.ValidateData())
            {
                return false;
            }
            // Fills the reply action from its editor.
            _replyWithTextControl.SetAction(_action as ReplyWithTextAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Redirect action, following the same steps as the other types.
        /// </summary>
        private bool DetectRedirectAction()
        {
            if (_action == null)
            {
                _action = new RedirectAction();
            }

            if (!(_action is RedirectAction))
            {
                return false;
            }
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            // The editor validates its own fields and reports errors itself.
            if (!_redirectControl.ValidateData())
            {
                return false;
            }
            // Fills the redirect action from its editor.
            _redirectControl.SetAction(_action as RedirectAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Delete action. It has no editor, so there is no validation step. In create mode, a
        /// leftover action of another type is replaced. The cast below relies on _action being a
        /// DeleteWhenDoneAction at that point.
        /// </summary>
        private bool DetectDeleteAction()
        {
            if (_action == null || (!_edit && !(_action is DeleteWhenDoneAction)))
            {
                _action = new DeleteWhenDoneAction();
            }

            // Rename check in edit mode.
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            // Name assignment, before the create-mode duplicate check.
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            (_action as DeleteWhenDoneAction).SkipRemainingAction = false;
            // The delete action has no further fields, so it succeeds once the name checks pass.
            return true;
        }

        /// <summary>
        /// Run-mailer action, following the same steps as the other types.
        /// </summary>
        private bool DetectRunMailerAction()
        {
            if (_action == null)
            {
                _action = new RunMailerAction();
            }

            if (!(_action is RunMailerAction))
            {
                return false;
            }
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            // The editor validates its own fields and reports errors itself.
            if (!_runMailerControl.ValidateData())
            {
                return false;
            }
            // Fills the run-mailer action from its editor.
            _runMailerControl.SetAction(_action as RunMailerAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }

        /// <summary>
        /// Update-database action. Like Add-sender and Delete, it replaces a leftover action of
        /// another type in create mode.
        /// </summary>
        public bool DetectUpdateDataBaseAction()
        {
            if (_action == null || (!_edit && !(_action is UpdateDataBaseAction)))
            {
                _action = new UpdateDataBaseAction();
            }
            // Rename check in edit mode.
            if (IsNameExistsOnEdit())
            {
                NameFailed();
                return false;
            }
            // Name assignment before the duplicate check.
            _action.Name = ActionNameTextBox.Text.Trim();
            if (IsNameExistsOnCreate())
            {
                NameFailed();
                return false;
            }
            // The editor validates its own fields and reports errors itself.
            if (!_updateDataBaseControl.ValidateData())
            {
                return false;
            }
            // Fills the database action from its editor.
            _updateDataBaseControl.SetAction(_action as UpdateDataBaseAction, ActionNameTextBox.Text.Trim(), false);
            return true;
        }
        #endregion
        #region AUI
        #region Content
        /// <summary>
        /// Update controls
        /// </summary>
        public void UpdateContent()
        {
            // Nothing to load in create mode.
            if (_action == null)
            {
                return;
            }
            // Only PopMongerAction carries the Type used for dispatch. Other IAction types leave
            // the defaults in place and the combo box stays enabled.
            PopMongerAction popmongerAction = _action as PopMongerAction;
            if (popmongerAction == null)
            {
                return;
            }
            // Each case first resets the name and shows the matching editor, then overwrites them
            // with the action's own values.
            switch (popmongerAction.Type)
            {
                // Add-sender editor.
                case PopMongerActionType.AddToList:
                    // Resets the name and shows the add-sender editor.
                    DefaultAction_AddSender();
                    UpdateContent_AddSender();
                    break;
                // M5 subscriber editor.
                case PopMongerActionType.ManageSubscriber:
                    // Resets the name and shows the M5 subscriber editor.
                    DefaultAction_ManageWithSubscriber();
                    UpdateContent_ManageWithSubscriber();
                    break;
                // Script editor.
                case PopMongerActionType.ExecuteScript:
                    // Resets the name and shows the script editor.
                    DefaultAction_ExecuteScript();
                    UpdateContent_ExecuteScript();
                    break;
                // Reply editor.
                case PopMongerActionType.ReplyWithText:
                    // Resets the name and shows the reply editor.
                    DefaultAction_ReplyWithText();
                    UpdateContent_ReplyWithText();
                    break;
                // Redirect editor.
                case PopMongerActionType.Redirect:
                    // Resets the name and shows the redirect editor.
                    DefaultAction_Redirect();
                    UpdateContent_Redirect();
                    break;
                // Delete has no editor; only its name is loaded.
                case PopMongerActionType.DeleteWhenDone:
                    // Resets the name and empties the panel.
                    DefaultAction_Delete();
                    UpdateContent_Delete();
                    break;
                // Run-mailer editor.
                case PopMongerActionType.RunMailer:
                    // Resets the name and shows the run-mailer editor.
                    Default_RunMailer();
                    UpdateContent_RunMailer();
                    break;
                // Update-database editor.
                case PopMongerActionType.UpdateDataBase:
                    // Resets the name and shows the database editor.
                    Default_UpdateDatabase();
                    UpdateContent_UpdateDatabase();
                    break;
            }
            // Locks the type of a loaded action, so it can only be edited within its type.
            ActionsComboBox.Enabled = false;
        }

        //Set action content
        private void DefaultActionName()
        {
            // Clears, then fills in the placeholder name.
            ActionNameTextBox.Clear();
            ActionNameTextBox.Text = "Action ...";
        }
        /// <summary>
        /// Resets the editor to defaults and makes it the only child of the panel. Reusing an
        /// editor therefore never shows values from an earlier action.
        /// </summary>
        private void SetControl(ParentActionControl control)
        {
            // Defaults are set before the editor is displayed.
            control.SetDefaultValues();
            // Removes the editor shown before, leaving exactly one.
            panel.Controls.Clear();
            panel.Controls.Add(control);
            // Repaints at once.
            panel.Update();
        }
        /// <summary>
        /// Selects Add-sender: placeholder name, matching combo entry, help link and editor.
        /// </summary>
        private void DefaultAction_AddSender()
        {
            DefaultActionName();
            // Must match a combo item for DropDownList selection to take effect.
            ActionsComboBox.Text = "Add sender to list";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsAddSenderToListPage;
            SetControl(_addSenderControl);
        }

        /// <summary>
        /// Selects the script type; the text must match the long combo item.
        /// </summary>
        private void DefaultAction_ExecuteScript()
        {
            DefaultActionName();
            // Exact combo item text, including the inner double space.
            ActionsComboBox.Text = "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsExecuteScript;
            SetControl(_executeScriptControl);
        }

        /// <summary>
        /// Selects the redirect type.
        /// </summary>
        private void DefaultAction_Redirect()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Redirect to";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsRedirectToPage;
            SetControl(_redirectControl);
        }

        /// <summary>
        /// Selects the reply-with-text type.
        /// </summary>
        private void DefaultAction_ReplyWithText()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Reply with text";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsReplyWithTextPage;
            SetControl(_replyWithTextControl);
        }

        /// <summary>
        /// Selects the delete type, which has no editor, so the panel is emptied instead.
        /// </summary>
        private void DefaultAction_Delete()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Delete mail";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsDeleteMailPage;
            // Removes the editor shown before.
            panel.Controls.Clear();
            panel.Update();
        }

        /// <summary>
        /// Selects the M5 subscriber type.
        /// </summary>
        private void DefaultAction_ManageWithSubscriber()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Manage with m5 subscriber";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsManageWithM5SubscriberPage;
            SetControl(_m5SubcriberControl);
        }

        /// <summary>
        /// Selects the run-mailer type.
        /// </summary>
        private void Default_RunMailer()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Run Mailer";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsRunMailer;
            SetControl(_runMailerControl);
        }

        /// <summary>
        /// Selects the update-database type.
        /// </summary>
        private void Default_UpdateDatabase()
        {
            DefaultActionName();
            ActionsComboBox.Text = "Update database";
            _wizard.OnlineHelp = SyvaRex.Resources.UrlHelp.CustomTaskActionsUpdateDatabase;
            SetControl(_updateDataBaseControl);
        }

        /// <summary>
        /// Writes the action's name over the placeholder.
        /// </summary>
        private void UpdateBase(PopMongerAction action)
        {
            ActionNameTextBox.Text = action.Name;
        }
        //Update content
        private void UpdateContent_AddSender()
        {
            // A null result from the cast leaves the defaults in place.
            AddSenderToListAction action = _action as AddSenderToListAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _addSenderControl.UpdateContent(action);
        }
        private void UpdateContent_ManageWithSubscriber()
        {
            // A cast mismatch keeps the defaults.
            ManageM5SubscriberAction action = _action as ManageM5SubscriberAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _m5SubcriberControl.UpdateContent(action);
        }
        private void UpdateContent_Redirect()
        {
            // A cast mismatch keeps the defaults.
            RedirectAction action = _action as RedirectAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _redirectControl.UpdateContent(action);

        }
        private void UpdateContent_ReplyWithText()
        {
            // A cast mismatch keeps the defaults.
            ReplyWithTextAction action = _action as ReplyWithTextAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _replyWithTextControl.UpdateContent(action);
        }
        private void UpdateContent_ExecuteScript()
        {
            // A cast mismatch keeps the defaults.
            ExecuteScriptAction action = _action as ExecuteScriptAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _executeScriptControl.UpdateContent(action);
        }

        private void UpdateContent_Delete()
        {
            // A cast mismatch keeps the placeholder name.
            DeleteWhenDoneAction action = _action as DeleteWhenDoneAction;
            if (action == null)
            {
                return;
            }
            // Only the name is loaded, because delete has no editor.
            UpdateBase(action);
        }
        private void UpdateContent_RunMailer()
        {
            // A cast mismatch keeps the defaults.
            RunMailerAction action = _action as RunMailerAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _runMailerControl.UpdateContent(action);
        }
        private void UpdateContent_UpdateDatabase()
        {
            // A cast mismatch keeps the defaults.
            UpdateDataBaseAction action = _action as UpdateDataBaseAction;
            if (action == null)
            {
                return;
            }
            // Loads the name, then the editor.
            UpdateBase(action);
            _updateDataBaseControl.UpdateContent(action);
        }
        #endregion
        #endregion
        # region Control events
        /// <summary>
        /// Switches the editor when the user picks a type. The typed name is kept even though the
        /// DefaultAction_* methods reset it. In create mode the action is dropped, so Apply builds
        /// a fresh one of the new type.
        /// </summary>
        private void ActionsComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Errors from the earlier type no longer apply.
            ClearError();
            // Saved because the default methods overwrite the name with the placeholder.
            string name = ActionNameTextBox.Text.Trim();
            // Create mode only. In edit mode the combo is disabled once content is loaded.
            if (!_edit) _action = null;
            //Default values
            switch (ActionsComboBox.SelectedItem.ToString())
            {
                // Add-sender.
                case "Add sender to list":
                    DefaultAction_AddSender();
                    break;
                // M5 subscriber.
                case "Manage with m5 subscriber":
                    DefaultAction_ManageWithSubscriber();
                    break;
                // Exact script item text.
                case "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)":
                    DefaultAction_ExecuteScript();
                    break;
                // Reply with text.
                case "Reply with text":
                    DefaultAction_ReplyWithText();
                    break;
                // Redirect.
                case "Redirect to":
                    DefaultAction_Redirect();
                    break;
                // Delete.
                case "Delete mail":
                    DefaultAction_Delete();
                    break;
                // Run mailer.
                case "Run Mailer":
                    Default_RunMailer();
                    break;
                // Update database.
                case "Update database":
                    Default_UpdateDatabase();
                    break;
            }
            // Restores the name the user typed.
            ActionNameTextBox.Text = name;
            // Recomputes Apply after the type switch.
            ApplyButtonState();
        }
        /// <summary>
        /// Any change in a child editor updates the Apply button state.
        /// </summary>
        private void ControlWasChanged(object sender, EventArgs e)
        {
            // Same handler as a name edit.
            ApplyButtonState();
        }
        /// <summary>
        /// Typing a name updates the Apply button state.
        /// </summary>
        private void ActionNameTextBox_TextChanged(object sender, EventArgs e)
        {
            ApplyButtonState();
        }
        #endregion

        /// <summary>
        /// Raised to tell listeners which navigation item to select: the action, or the task with
        /// an "Actions" path.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelect;

        /// <summary>
        /// Selects an item without a path.
        /// </summary>
        private void OnItemSelected(object obj)
        {
            // An empty path means no sub-node.
            OnItemSelected(obj, "");
        }

        /// <summary>
        /// Raises ItemSelect only when there is a listener.
        /// </summary>
        private void OnItemSelected(object task, string path)
        {
            if (ItemSelect != null)
            {
                ItemSelect(this, new ItemEventArgs(task,path));
            }
        }

        /// <summary>
        /// Chooses the message wording by mode, either "changing action" or "add action". Returns
        /// true, after telling the user, when the save must stop.
        /// </summary>
        private bool IsRunning(CheckMailTask task, bool edit)
        {

            if (edit)
            {
                // Edit-mode wording.
                return IsRunning("changing action", task);
            }
            else
            {
                // Create-mode wording.
                return IsRunning("add action", task);
            }
            
        }

        /// <summary>
        /// Asks the mailbox service whether the mailbox is running. If so, it shows an information
        /// box asking the user to stop it first.
        /// </summary>
        private bool IsRunning(string operation, CheckMailTask task)
        {
            // Casts the provider to the application type to reach the mailbox service.
            if((_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(_task))
            {
                // Example: in create mode the text reads "Please stop mailbox before add action."
                MessageBox.Show("Mailbox is running now. Please stop mailbox before " + operation + ".",
                "MailBox is running",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
                // True blocks Apply.
                return true;
            }
            // False lets Apply go on.
            return false;
        }

        /// <summary>
        /// Key for this page's entity, built by concatenating the action name, task name and
        /// mailbox id. Example: "Reply", "T1" and id 5 give "ReplyT15". It is null when any part is
        /// missing.
        /// </summary>
        public string WizardEntityName
        {
            get 
            {
                // Each link in the chain is checked, so a missing task, mailbox or mailbox info
                // returns null instead of throwing.
                if (_action == null || _task == null || _task.Mailbox == null || _task.Mailbox.MailboxInfo == null)
                {
                    return null;
                }
                else
                {
                    // Plain concatenation with no separator.
                    return _action.Name + _task.Name + _task.Mailbox.MailboxInfo.MailboxId.ToString(); 
                }
            }
        }

        /// <summary>
        /// for retranslator
        /// </summary>
        /// <param name="e"></param>
        public void OnWizardCallCreateMailEventCatch(object sender, WizardCallCreateMailEventArgs e)
        {
            // Forwards to the reply-with-text editor through the subscription made in the
            // constructor.
            if (WizardCallCreateMailEvent != null)
            {
                // Passes through the original sender and arguments unchanged.
                WizardCallCreateMailEvent(sender, e);
            }
        }
        /// <summary>
        /// for retranslator
        /// </summary>
        public void WizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            // Forwards to the reply, redirect and script editors in subscription order.
            if (WizardCallCreateOutboundServerEvent != null)
            {
                // Passes through the original sender and arguments unchanged.
                WizardCallCreateOutboundServerEvent(sender, e);
            }
        }
    }
}
