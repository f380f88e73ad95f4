/*
 * Provides the wizard page that creates or edits one filter of a mail-check task, choosing between
 * a bounce-or-failure filter and a header filter whose criteria come from the embedded layout
 * panel. Activate resets every control, reads the task and filter from the wizard's current
 * FilterWraper, and loads an existing filter or starts a blank one. Apply checks that the mailbox
 * is stopped and the name is valid and unique, writes the controls into a
 * PopMongerFilterComposite, hands it to the mailbox service as an add or a change, and returns to
 * the task's filter view. BackAction returns to that view too, asking first when Change reports
 * unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Filters;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Helpers;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    public class FilterPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Owning task, taken from the wizard wrapper in Activate; while it is null, Activate stops
        /// before loading and BackAction refuses to leave.
        /// </summary>
        private CheckMailTask _task;

        /// <summary>
        /// Filter being edited; null means a new filter, which Apply then creates.
        /// </summary>
        private IFilter _filter;

        /// <summary>
        /// Raised with the selected object and a path: the filter with an empty path, or the task
        /// with "Filters" when a new filter is started.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelect;

        private System.ComponentModel.IContainer components;
        private TextBox textBoxFilterName;
        private Label label2;
        private CheckBox CaseInsCheckBox;
        private Label label1;
        private RadioButton HeaderFilterRadioButton;
        private Panel ComponentPanel;
        private RadioButton BounceRadioButton;
        private SyvaRex.PopMonger.FilterControl.FilterLayoutPanel flowLayoutPanel;
        private LinkLabel linkLabel1;

        /// <summary>
        /// Edits inside the criteria panel raise ControlChangeState, so they re-evaluate the Apply
        /// state just like the name box and checkbox do.
        /// </summary>
        public FilterPage(IServiceProvider provider)
        {
            this.InitializeComponent();
            _serviceProvider = provider;
            flowLayoutPanel.ControlChangeState += ControlChangeState;
            ActiveControl = textBoxFilterName;
        }

        #region IObjectEditor Members

        /// <summary>
        /// Because "is" is false for null, a null argument also throws.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is IFilter))
                throw new ArgumentException("obj hasn't IFilter type.");
            _wizard.SetPage(States.Filter);
            _edit = true;
            _filter = obj as IFilter;
            UpdateControlsChecking();
            SkipDetection();
            OnItemSelected(_filter);
        }

        /// <summary>
        /// True when ControlsChecker finds differences in _controlsDic; SetDefaultValues empties
        /// that dictionary at every activation.
        /// </summary>
        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }

        #endregion

        #region IWizardItem Members

        /// <summary>
        /// Next is shown but disabled; Activate may later turn Apply off when an existing filter is
        /// loaded.
        /// </summary>
        private void DefineWizardSettings(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            info.Name = States.Filter;
            info.DisplayName = States.Filter;
            info.OnlineHelp = string.Empty;
        }

        /// <summary>
        /// Requires a non-null _task; Activate calls this only after its null check.
        /// </summary>
        private void InitMenu(WizardPageInfo info)
        {
            InstallMenu.InstallInbound(info, _serviceProvider);
            InstallMenu.InstallMailBox(info, _task.Mailbox);
            TaskCollection tasks = MovementWizardHelper.GetTaskCollection(_task.Mailbox);
            InstallMenu.IntsallTasks(info, tasks);
            InstallMenu.InstallTask(info, _task);
            InstallMenu.InstallFilters(info, _task);
        }

        /// <summary>
        /// Called then current page has become active page.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            // Controls are reset before loading so values from a previously shown filter do not
            // carry over.
            _active = true;
            SetDefaultValues();
            ClearError();
            DefineWizardSettings(info);

            // Any other current object, including null, throws.
            FilterWraper filterWraper = _wizard.CurrentObject as FilterWraper;
            if (filterWraper == null)
                throw new ArgumentException();
            _task = filterWraper.Task;
            _filter = filterWraper.Filter;
            if (_task == null)
                return;

            UpdateControlsChecking();
            if (_filter != null)
            {
                UpdateContent(_filter);
                UpdateControlsChecking();

                info.DisplayName = _filter.Name;
                _edit = true;
                // An existing filter opens with Apply off in both the wizard and the page info.
                _wizard.CanApply = false;
                info.CanApply = false;
                _wizard.ChangesMessageLabel.Visible = false;
                OnItemSelected(_filter);
            }
            else
            {
                _edit = false;
                OnItemSelected(_task, "Filters");
            }
            InitMenu(info);
        }

        public bool NextAction()
        {
            return true;
        }

        /// <summary> 
        /// Called then the Back button has pressed
        /// </summary>
        public bool BackAction()
        {
            // Stays on the page (returns false) when there is no task or the user declines to
            // discard changes; otherwise returns to the task view and returns true.
            if (_task == null)
                return false;

            if (Change)
            {
                if (UserApprove.UserAproveChangesDiscarding())
                {
                    ViewTask();
                }
                else
                {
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
        /// Asks the current UI state to edit the task wrapped as a Filter view, which leaves this
        /// page.
        /// </summary>
        private void ViewTask()
        {
            IUIStateService stateService = _serviceProvider.GetService(typeof (IUIStateService)) as IUIStateService;
            CheckMailTaskWraper wraper = new CheckMailTaskWraper();
            wraper.Task = _task;
            wraper.Type = CheckMailTaskWraperEnum.Filter;
            stateService.CurrentState.DoEdit(wraper);
        }

        /// <summary>
        /// The name is trimmed first, so a whitespace-only name such as "   " counts as empty.
        /// </summary>
        private bool CheckFilterName()
        {
            if (string.IsNullOrEmpty(textBoxFilterName.Text.Trim()))
            {
                ShowError(textBoxFilterName, "Enter filter name");
                textBoxFilterName.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match on the trimmed name; when editing, the filter itself is
        /// excluded, so keeping its own name, e.g. "Spam", passes.
        /// </summary>
        private bool FilterWithNameExists(string filterName)
        {
            if (_task.Filters.Find(filter => filter.Name == filterName && !(_edit && filter == _filter)) != null)
            {
                ShowError(textBoxFilterName, "Enter another filter name, filter with such name already exist.");
                textBoxFilterName.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a new filter the task is registered with the mailbox service first if its mailbox
        /// does not yet contain it, then the filter is added; editing calls ChangeFilter instead.
        /// </summary>
        private void AddNewFilter(IFilter filter)
        {
            SyvaRexApplication app = _serviceProvider as SyvaRexApplication;
            if (!_edit)
            {
                if (!_task.Mailbox.Tasks.Contains(_task))
                    app.PopMongerUIManager.PopMonger.MailboxService.AddTask(_task);
                app.PopMongerUIManager.PopMonger.MailboxService.AddFilter(filter, _task);
            }
            else
            {
                app.PopMongerUIManager.PopMonger.MailboxService.ChangeFilter(filter, _task);
            }
        }

        /// <summary>
        /// Checks run in order: mailbox running, empty name, duplicate name; each failure shows a
        /// message and returns before anything is saved.
        /// </summary>
        public void Apply()
        {
            ClearError();
            if (IsRunning(_task, _edit))
                return;

            if (!CheckFilterName())
                return;
            if (FilterWithNameExists(textBoxFilterName.Text.Trim()))
                return;

            if (_filter == null)
            {
                _filter = new PopMongerFilterComposite();
            }

            PopMongerFilterComposite newFilter = _filter as PopMongerFilterComposite;
            newFilter.Name = textBoxFilterName.Text.Trim();
            newFilter.BounceFailure = BounceRadioButton.Checked;
            // Cleared so that a bounce filter is saved with no criteria; header mode replaces them
            // with the panel's blocks.
            newFilter.SearchBlocks.Clear();

            if (HeaderFilterRadioButton.Checked)
            {
                newFilter.CaseInsensitive = CaseInsCheckBox.Checked;
                newFilter.SearchBlocks = flowLayoutPanel.GetCompositeContant();
            }

            AddNewFilter(_filter);

            // Keeps Deactivate returning true so the wizard may leave the page.
            _active = true;
            ViewTask();
        }

        /// <summary>
        /// Returns the flag set by Activate and Apply.
        /// </summary>
        public bool Deactivate()
        {
            return _active;
        }

        public string Next
        {
            get { return States.Inbound; }
        }

        public string Back
        {
            get { return string.Empty; }
        }

        #endregion

        /// <summary>
        /// Disables or enables the criteria controls and re-evaluates Apply.
        /// </summary>
        private void BounceRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _wizard.OnlineHelp = UrlHelp.CustomTaskFiltersBounceFailure;
            SetVisible();
            ApplyButtonState();
        }

        /// <summary>
        /// Selecting this button unchecks the bounce button in the same container, so the bounce
        /// handler, which updates the Apply state, runs as well.
        /// </summary>
        private void HeaderFilterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _wizard.OnlineHelp = UrlHelp.CustomTaskFiltersAnyMessagWhere;
            SetVisible();
        }

        /// <summary>
        /// Values are read from _filter; the argument only gates on null. Bounce filters stop after
        /// setting their radio button; header filters also restore the case flag and, if any exist,
        /// the search blocks.
        /// </summary>
        private void UpdateContent(IFilter filtertRaw)
        {
            if (filtertRaw == null)
                return;

            PopMongerFilterComposite filter = _filter as PopMongerFilterComposite;
            if (filter == null)
                return;
            textBoxFilterName.Text = filter.Name;

            if (filter.BounceFailure)
            {
                BounceRadioButton.Checked = true;
                SetVisible();
                return;
            }

            HeaderFilterRadioButton.Checked = true;
            SetVisible();
            CaseInsCheckBox.Checked = filter.CaseInsensitive;
            if (filter.SearchBlocks.Count == 0)
                return;

            flowLayoutPanel.UpdateContent(filter.SearchBlocks);
        }

        private void SetControlsInEditMode(bool enable)
        {
            BounceRadioButton.Enabled = enable;
            HeaderFilterRadioButton.Enabled = enable;
        }

        /// <summary>
        /// Removes the deleted criterion control from the panel; a null control is ignored.
        /// </summary>
        private void control_DeleteControl(object sender, NextFilterControlEventArgs e)
        {
            if (e.NetxFilterControl == null)
                return;

            flowLayoutPanel.Controls.Remove(e.NetxFilterControl);

            ApplyButtonState();
        }

        private void ControlChangeState(object sender, EventArgs e)
        {
            ApplyButtonState();
        }

        private void OnItemSelected(object obj)
        {
            OnItemSelected(obj, string.Empty);
        }

        /// <summary>
        /// The handler is copied to a local so an unsubscribe between the check and the call cannot
        /// make it null.
        /// </summary>
        private void OnItemSelected(object task, string path)
        {
            EventHandler<ItemEventArgs> handler = ItemSelect;
            if (handler != null)
                handler(this, new ItemEventArgs(task, path));
        }

        /// <summary>
        /// Defaults are bounce mode, the placeholder name "Filter ...", and case-insensitive
        /// checked; SetVisible then disables the checkbox and panel because bounce is checked.
        /// </summary>
        private void SetDefaultValues()
        {
            _edit = false;
            _controlsDic.Clear();
            textBoxFilterName.Clear();
            textBoxFilterName.Text = "Filter ...";
            ComponentPanel.Enabled = true;
            CaseInsCheckBox.Enabled = true;
            CaseInsCheckBox.Checked = true;
            flowLayoutPanel.SetDefaultValues();
            BounceRadioButton.Checked = true;
            SetVisible();
        }

        private void SetVisible()
        {
            // Enables rather than shows: the case checkbox and criteria panel are usable only in
            // header mode.
            bool enable = !BounceRadioButton.Checked;
            CaseInsCheckBox.Enabled = enable;
            ComponentPanel.Enabled = enable;
        }

        private bool IsRunning(CheckMailTask task, bool edit)
        {
            // Only picks the operation text used in the message.
            return edit ? IsRunning("changing filter", task) : IsRunning("add filter", task);
        }

        private bool IsRunning(string operation, CheckMailTask task)
        {
            SyvaRexApplication app = _serviceProvider as SyvaRexApplication;
            // When the mailbox is running the user is told to stop it and true is returned, so the
            // caller aborts.
            if (app.PopMongerUIManager.PopMonger.MailboxService.IsRunningMailBox(_task))
            {
                MessageBox.Show("Mailbox is running now. Please stop mailbox before " + operation + ".",
                                "MailBox is running",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        public string WizardEntityName
        {
            get
            {
                // Returns null when any link in the chain is missing.
                if (_filter == null || _task == null || _task.Mailbox == null || _task.Mailbox.MailboxInfo == null)
                    return null;
                // Parts are joined without separators, e.g. "Spam" + "Check" + "7" gives
                // "SpamCheck7".
                return _filter.Name + _task.Name + _task.Mailbox.MailboxInfo.MailboxId;
            }
        }

        /// <summary>
        /// Opens the help page for combining multiple criteria.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserHelper.BrowseHelpPage(UrlHelp.CustomTaskFiltersCombiningMultipleCriteria);
        }

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base class
            // release its resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxFilterName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CaseInsCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BounceRadioButton = new System.Windows.Forms.RadioButton();
            this.HeaderFilterRadioButton = new System.Windows.Forms.RadioButton();
            this.ComponentPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel = new SyvaRex.PopMonger.FilterControl.FilterLayoutPanel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.ComponentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxFilterName
            // 
            this.textBoxFilterName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxFilterName.Location = new System.Drawing.Point(90, 15);
            this.textBoxFilterName.MaxLength = 500;
            this.textBoxFilterName.Name = "textBoxFilterName";
            this.textBoxFilterName.Size = new System.Drawing.Size(291, 20);
            this.textBoxFilterName.TabIndex = 1;
            this.textBoxFilterName.TextChanged += new System.EventHandler(this.ControlChangeState);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(20, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Filter name: ";
            // 
            // CaseInsCheckBox
            // 
            this.CaseInsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CaseInsCheckBox.AutoSize = true;
            this.CaseInsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CaseInsCheckBox.Location = new System.Drawing.Point(25, 372);
            this.CaseInsCheckBox.Name = "CaseInsCheckBox";
            this.CaseInsCheckBox.Size = new System.Drawing.Size(102, 17);
            this.CaseInsCheckBox.TabIndex = 7;
            this.CaseInsCheckBox.Text = "Case insensitive";
            this.CaseInsCheckBox.UseVisualStyleBackColor = true;
            this.CaseInsCheckBox.CheckedChanged += new System.EventHandler(this.ControlChangeState);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(20, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "If";
            // 
            // BounceRadioButton
            // 
            this.BounceRadioButton.AutoSize = true;
            this.BounceRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BounceRadioButton.Location = new System.Drawing.Point(44, 43);
            this.BounceRadioButton.Name = "BounceRadioButton";
            this.BounceRadioButton.Size = new System.Drawing.Size(214, 17);
            this.BounceRadioButton.TabIndex = 3;
            this.BounceRadioButton.TabStop = true;
            this.BounceRadioButton.Text = "is bounce or failure ( see settings panel )";
            this.BounceRadioButton.UseVisualStyleBackColor = true;
            this.BounceRadioButton.CheckedChanged += new System.EventHandler(this.BounceRadioButton_CheckedChanged);
            // 
            // HeaderFilterRadioButton
            // 
            this.HeaderFilterRadioButton.AutoSize = true;
            this.HeaderFilterRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.HeaderFilterRadioButton.Location = new System.Drawing.Point(44, 66);
            this.HeaderFilterRadioButton.Name = "HeaderFilterRadioButton";
            this.HeaderFilterRadioButton.Size = new System.Drawing.Size(146, 17);
            this.HeaderFilterRadioButton.TabIndex = 4;
            this.HeaderFilterRadioButton.TabStop = true;
            this.HeaderFilterRadioButton.Text = "is any messages where ...";
            this.HeaderFilterRadioButton.UseVisualStyleBackColor = true;
            this.HeaderFilterRadioButton.CheckedChanged += new System.EventHandler(this.HeaderFilterRadioButton_CheckedChanged);
            // 
            // ComponentPanel
            // 
            this.ComponentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComponentPanel.AutoScroll = true;
            this.ComponentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ComponentPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ComponentPanel.Controls.Add(this.flowLayoutPanel);
            this.ComponentPanel.Location = new System.Drawing.Point(23, 89);
            this.ComponentPanel.Name = "ComponentPanel";
            this.ComponentPanel.Size = new System.Drawing.Size(601, 277);
            this.ComponentPanel.TabIndex = 5;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.flowLayoutPanel.Embedded = false;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.LevelHandler = null;
            this.flowLayoutPanel.Location = new System.Drawing.Point(4, 3);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(594, 271);
            this.flowLayoutPanel.TabIndex = 0;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(24, 392);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(182, 13);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Combining multiple criteria online help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // FilterPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.ComponentPanel);
            this.Controls.Add(this.BounceRadioButton);
            this.Controls.Add(this.textBoxFilterName);
            this.Controls.Add(this.HeaderFilterRadioButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CaseInsCheckBox);
            this.Controls.Add(this.label1);
            this.Name = "FilterPage";
            this.Size = new System.Drawing.Size(637, 420);
            this.ComponentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

    }
}
