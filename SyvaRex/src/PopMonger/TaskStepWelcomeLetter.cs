/*
 * Task wizard step that answers a subscriber with a welcome letter: a reply-with-text action
 * (text from a file or a prepared mail, sent through an outbound server) put first on the task.
 * It is registered under States.TaskStepWelcomeMessage between the filter step and the action
 * step of a subscribe task. The wizard calls to create an outbound server or a mail come back
 * here through the retranslator.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Components.Interfaces;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;

namespace SyvaRex.PopMonger
{
    [EditableWizard]
    [WizardCallUpdatable]
    public class TaskStepWelcomeLetter : BaseUserControl, IWizardItem, IWizardCallReActivatable, IWizardEditable
    {
        private readonly PopMongerFake.Controls.ReplyWithTextControl _replyWithTextControl;
        private TaskWizardWraper _taskWizardWrapper;

        public event WizardCallCreateMailEventHandler WizardCallCreateMailEvent;
        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;
        public event EventHandler ReactivateEvent;

        public TaskStepWelcomeLetter(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
            _replyWithTextControl = new PopMongerFake.Controls.ReplyWithTextControl(_serviceProvider);

            WizardCallCreateMailEvent += _replyWithTextControl.OnWizardCallCreateMailEventCatch;
            WizardCallCreateOutboundServerEvent += _replyWithTextControl.OnWizardCallCreateOutboundServerEventCatch;
            ReactivateEvent += _replyWithTextControl.OnReactivate;
            _replyWithTextControl.ErrorSkipEvent += RedirectClearErrors;
            _replyWithTextControl.ErrorOcurEvent += RedirectError;

            panel.Controls.Add(_replyWithTextControl);
        }

        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }

        #region IWizardItem members

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            _replyWithTextControl.SetDefaultValues();

            info.CanBack = true;
            info.CanNext = true;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();

            info.Name = States.TaskStepWelcomeMessage;
            info.DisplayName = "Welcome letter";
            info.PathType = PathItemType.Wizard;
            info.OnlineHelp = Resources.UrlHelp.TasksSubscribeRequestsPage;

            _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;

            InstallMenu.InstallInbound(info, _serviceProvider);
            InstallMenu.InstallMailBox(info, _taskWizardWrapper.Task.Mailbox);
            InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_taskWizardWrapper));
            info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectType, "Step 1",
                PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));
            info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectFilter, "Step 2",
                PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));

            ClearError();
            for (int i = 0; i < _taskWizardWrapper.Task.Actions.Count; i++)
            {
                if (_taskWizardWrapper.Task.Actions[i] is ReplyWithTextAction)
                {
                    _replyWithTextControl.UpdateContent(_taskWizardWrapper.Task.Actions[i] as ReplyWithTextAction);
                    break;
                }
            }
            UpdateControlsChecking();
        }

        public void Apply()
        {
        }

        public bool NextAction()
        {
            ClearError();

            if (!_replyWithTextControl.ValidateData())
            {
                return false;
            }

            ReplyWithTextAction welcome = new ReplyWithTextAction();
            _replyWithTextControl.SetAction(welcome, "Welcome letter", false);

            for (int i = _taskWizardWrapper.Task.Actions.Count - 1; i >= 0; i--)
            {
                if (_taskWizardWrapper.Task.Actions[i] is ReplyWithTextAction)
                {
                    _taskWizardWrapper.Task.Actions.RemoveAt(i);
                }
            }
            _taskWizardWrapper.Task.Actions.Insert(0, welcome);

            _active = true;
            _taskWizardWrapper.MovType = MovementType.Next;
            _taskWizardWrapper.FromPage = States.TaskStepWelcomeMessage;
            _wizard.CurrentObject = _taskWizardWrapper;
            return true;
        }

        public bool BackAction()
        {
            _taskWizardWrapper.MovType = MovementType.Back;
            _taskWizardWrapper.FromPage = States.TaskStepWelcomeMessage;
            _wizard.CurrentObject = _taskWizardWrapper;
            return !Change || UserApprove.UserAproveWizardExit(this);
        }

        public bool Deactivate()
        {
            return _active;
        }

        public string Next
        {
            get { return States.TaskStepSelectActionExtended; }
        }

        public string Back
        {
            get { return States.TaskStepSelectFilter; }
        }

        public string WizardEntityName
        {
            get
            {
                if (_taskWizardWrapper == null || _taskWizardWrapper.Task == null)
                {
                    return null;
                }
                return _taskWizardWrapper.Task.Name;
            }
        }

        public bool AllWizardChange
        {
            get
            {
                if (_taskWizardWrapper == null || !_taskWizardWrapper.IsForEdit)
                {
                    return true;
                }
                return _taskWizardWrapper.IsCounterPart() | Change;
            }
        }

        #endregion

        #region Retranslator members

        public void OnWizardCallCreateMailEventCatch(object sender, WizardCallCreateMailEventArgs e)
        {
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

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label labelHeader;
        private Panel panel;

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
            this.labelHeader = new Label();
            this.panel = new Panel();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new Point(11, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new Size(250, 16);
            this.labelHeader.TabIndex = 22;
            this.labelHeader.Text = "Subscribe Request - Welcome Letter";
            // 
            // panel
            // 
            this.panel.Location = new Point(10, 33);
            this.panel.Name = "panel";
            this.panel.Size = new Size(471, 211);
            this.panel.TabIndex = 23;
            // 
            // TaskStepWelcomeLetter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.labelHeader);
            this.Name = "TaskStepWelcomeLetter";
            this.Size = new Size(500, 272);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
