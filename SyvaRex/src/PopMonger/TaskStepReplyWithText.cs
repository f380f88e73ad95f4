/*
 * Edits a single reply-with-text action as the "Step 3" page of a task wizard. The constructor
 * builds an embedded ReplyWithTextControl, relays this page's wizard events to it, and routes its
 * error events back to the page. Activate takes the TaskWizardWraper from the wizard, creates the
 * step state, fills the menu and back links, and loads any existing reply action into the control.
 * NextAction validates the control and replaces the task's actions with a new ReplyWithTextAction.
 * Next, Back, NextAction and BackAction use the state object that Activate creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using SyvaRex.Components;
using SyvaRex.Components.Interfaces;
using SyvaRex.Attributes;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;

namespace SyvaRex.PopMonger
{
    [EditableWizard]
    [WizardCallUpdatable]
    public partial class TaskStepReplyWithText : BaseUserControl, IWizardItem, IWizardCallReActivatable, IWizardEditable
    {
        private readonly PopMongerFake.Controls.ReplyWithTextControl _replyWithTextControl;
        #region IWizardCallCreateMailEvent members

        public event WizardCallCreateMailEventHandler WizardCallCreateMailEvent;
        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;
        public event EventHandler ReactivateEvent;

        #endregion

        public TaskStepReplyWithText(IServiceProvider provider)
        {
            this.InitializeComponent();

            this._serviceProvider = provider;
            _replyWithTextControl = new PopMongerFake.Controls.ReplyWithTextControl(_serviceProvider);
            
            // Subscribing here, in the constructor, means events raised through the Catch and
            // ReActivate methods always have at least the control as a listener.
            SubcribeToEvents();

            panel.Controls.Add(_replyWithTextControl);
        }

        private void SubcribeToEvents()
        {
            WizardCallCreateMailEvent += _replyWithTextControl.OnWizardCallCreateMailEventCatch;
            WizardCallCreateOutboundServerEvent += _replyWithTextControl.OnWizardCallCreateOutboundServerEventCatch;
            ReactivateEvent += _replyWithTextControl.OnReactivate;
            _replyWithTextControl.ErrorSkipEvent += RedirectClearErrors;
            _replyWithTextControl.ErrorOcurEvent += RedirectError;
        }

        public bool Change
        {
            // BackAction reads this to decide whether to ask the user before leaving the step.
            get{ return ControlsChecker.Changes(_controlsDic); }
        }

        private void SetDefaultValues()
        {
            _replyWithTextControl.SetDefaultValues();
        }

        #region IWizardAction members

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            // Defaults are set before UpdateContent, so the control keeps them when the task has
            // no reply action and has them overwritten when it does.
            SetDefaultValues();

            SetDefaultButtonsState(info);
            SetDefaultRibbon(info);

            info.Name = States.TaskStepReplyWithText;
            info.DisplayName = "Step 3";
            info.PathType = PathItemType.Wizard;
            info.OnlineHelp = Resources.UrlHelp.TasksSubscribeRequestsPage;

            // The wizard's current object must be a TaskWizardWraper. The as cast gives null
            // otherwise, and SetMenuPage and UpdateContent dereference it.
            _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;
            _state = new TaskWizardStateReplyWithText(this, _taskWizardWrapper);
            
            SetMenuPage(info);
            UpdateContent(_taskWizardWrapper.Task);
            UpdateControlsChecking();
        }

        /// <summary>
        /// Wrapper fill item of ribbon menu
        /// </summary>
        /// <param name="info"></param>
        private void SetMenuPage(WizardPageInfo info)
        {
            InstallMenu.InstallInbound(info, _serviceProvider);
            InstallMenu.InstallMailBox(info, _taskWizardWrapper.Task.Mailbox);
            InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_taskWizardWrapper));

            // Both back links pass the same wrapper with CommandType.Add, listed in order Step 1
            // then Step 2.
            info.BackItems.Add(new WizardPageInfo(
                States.TaskStepSelectType,
                "Step 1",
                PathItemType.Wizard,
                _taskWizardWrapper,
                CommandType.Add));

            info.BackItems.Add(new WizardPageInfo(
                States.TaskStepSelectFilter,
                    "Step 2",
                    PathItemType.Wizard,
                    _taskWizardWrapper,
                    CommandType.Add));
        }

        /// <summary>
        /// Set Tab and remove Chunks
        /// </summary>
        /// <param name="info"></param>
        private void SetDefaultRibbon(WizardPageInfo info)
        {
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
        }

        /// <summary>
        /// Set Default Conf Button
        /// </summary>
        /// <param name="info"></param>
        private void SetDefaultButtonsState(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = true;
            // Apply is visible but disabled on this step.
            info.CanApply = false;

            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        /// <summary>
        /// Update control for current task
        /// </summary>
        /// <param name="task">current task</param>
        private void UpdateContent(Rensalio.PopMonger.CheckMailTask task)
        {
            this.ClearError();

            // Only the first action is examined. With no actions, or with a different action type
            // first, the control keeps its default values.
            if (task.Actions.Count == 0)
            {
                return;
            }

            if (!(task.Actions[0] is ReplyWithTextAction))
            {
                return;
            }

            ReplyWithTextAction replyAction = task.Actions[0] as ReplyWithTextAction;
            _replyWithTextControl.UpdateContent(replyAction);
        }

        public void Apply()
        {
        }

        private void ClearActions()
        {
            _taskWizardWrapper.Task.Actions.Clear();
        }

        private void AddAction(Rensalio.PopMonger.IAction action)
        {
            _taskWizardWrapper.Task.Actions.Add(action);
        }

        public bool NextAction()
        {
            ClearError();

            // When validation fails, this returns false before the task's actions are touched, so
            // the task stays as it was.
            if (!_replyWithTextControl.ValidateData())
            {
                return false;
            }

            var replyWithText = new ReplyWithTextAction();
            _replyWithTextControl.SetAction(replyWithText, "Reply with text action", false);
            
            // Clearing before adding leaves exactly one action. A task holding
            // [ReplyWithTextAction, other] ends as [new ReplyWithTextAction], and the other action
            // is dropped.
            ClearActions();
            AddAction(replyWithText);

            _active = true;
            _state.NextAction();
            
            return true;
        }

        public bool BackAction()
        {
            // The state's BackAction runs first, whatever the user then answers. The result is
            // true when nothing changed or the user approves leaving.
            _state.BackAction();
            return !Change || UserApprove.UserAproveWizardExit(this);
        }

        public bool Deactivate()
        {
            // Activate and a successful NextAction both set this flag to true.
            return _active;
        }

        #endregion

        #region IWizardCallCreateMailEvent members

        public void OnWizardCallCreateMailEventCatch(object sender, WizardCallCreateMailEventArgs e)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a NullReferenceException.
            WizardCallCreateMailEventHandler handler = WizardCallCreateMailEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnWizardCallCreateOutboundServerEventCatch(object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            WizardCallCreateOutboundServerEventHandler handler = WizardCallCreateOutboundServerEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void ReActivate()
        {
            EventHandler handler = ReactivateEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
        
        #region IWizardEditable members

        public string Next
        {
            get { return _state.Next; }
        }

        public string Back
        {
            get { return _state.Back; }
        }

        public string WizardEntityName
        {
            get
            {
                // This returns null before Activate has set the wrapper, or when the wrapper holds
                // no task.
                if (_taskWizardWrapper == null || _taskWizardWrapper.Task == null)
                {
                    return null;
                }
                else
                {
                    return _taskWizardWrapper.Task.Name;
                }
            }
        }

        #endregion

        #region IWizardEditableAll members

        public bool AllWizardChange
        {
            get
            {
                // A task that is not being edited always counts as changed. For an edited task,
                // the non-short-circuit | evaluates both IsCounterPart and Change, and either one
                // being true reports a change.
                if (!_taskWizardWrapper.IsForEdit)
                { 
                    return true; 
                }

                return _taskWizardWrapper.IsCounterPart() | Change;
            }
        }

        #endregion

        #region members

        private TaskWizardWraper _taskWizardWrapper;
        private Wizards.TaskWizardState _state;

        #endregion
    }
}
