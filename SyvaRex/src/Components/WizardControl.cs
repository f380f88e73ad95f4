/*
 * Shows one page of a section at a time. Pages are added under a name; SetPage deactivates the page
 * shown, activates the named one with a fresh WizardPageInfo and then takes from that info the
 * state of the Back, Next and Apply buttons, the navigation path above the page, the help link and
 * the ribbon tab and chunks of the page. Back and Next ask the page (BackAction/NextAction) and go
 * to its Back/Next page; Apply calls the page's Apply. A path item or one of its commands either
 * sets its page with the item's object as CurrentObject (CommandType.Add) or has the current state
 * edit that object (CommandType.View).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon;
using SyvaRex.Helpers;
using SyvaRex.PopMongerUI;
using SyvaRex.State;

namespace SyvaRex.Components
{
    public class WizardControl : UserControl
    {
        #region Fields

        private Dictionary<string, IWizardItem> _pages = new Dictionary<string, IWizardItem>();
        private IWizardItem _currentItem;
        private object _currentObject;
        private IServiceProvider _serviceProvider;
        private NavigationPath _path = new NavigationPath();
        private bool _isMergeTab;
        private string _onlineHelp = "";

        private ToolStrip _pathStrip;
        private Panel _pagePanel;
        private Panel _bottomPanel;
        private Label _errorMessageLabel;
        private Label _changesMessageLabel;
        private LinkLabel _helpLink;
        private System.Windows.Forms.Button _backButton;
        private System.Windows.Forms.Button _nextButton;
        private System.Windows.Forms.Button _applyButton;

        #endregion

        public WizardControl()
        {
            InitializeComponent();
            _path.PathChanged += new EventHandler(OnPathChanged);
        }

        #region Properties

        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
            set { _serviceProvider = value; }
        }

        /// <summary>
        /// The object handed from one page to the next (a wizard's data, the item to edit).
        /// </summary>
        public object CurrentObject
        {
            get { return _currentObject; }
            set { _currentObject = value; }
        }

        /// <summary>
        /// The page shown now, or null before the first SetPage.
        /// </summary>
        public IWizardItem CurrentItem
        {
            get { return _currentItem; }
        }

        /// <summary>
        /// True while the wizard selects the ribbon tab of its page.
        /// </summary>
        public bool IsMergeTab
        {
            get { return _isMergeTab; }
        }

        public bool CanBack
        {
            get { return _backButton.Enabled; }
            set { _backButton.Enabled = value; }
        }

        public bool CanNext
        {
            get { return _nextButton.Enabled; }
            set { _nextButton.Enabled = value; }
        }

        public bool CanApply
        {
            get { return _applyButton.Enabled; }
            set { _applyButton.Enabled = value; }
        }

        /// <summary>
        /// Help page of the page shown (a UrlHelp value); the help link shows while it is set.
        /// </summary>
        public string OnlineHelp
        {
            get { return _onlineHelp; }
            set
            {
                _onlineHelp = value ?? "";
                _helpLink.Visible = _onlineHelp.Length > 0;
            }
        }

        /// <summary>
        /// The line that tells of errors on the page; pages show and hide it.
        /// </summary>
        public Label ErrorMessageLabel
        {
            get { return _errorMessageLabel; }
        }

        /// <summary>
        /// The line that tells of unapplied changes on the page; pages show and hide it.
        /// </summary>
        public Label ChangesMessageLabel
        {
            get { return _changesMessageLabel; }
        }

        /// <summary>
        /// The navigation path shown above the page.
        /// </summary>
        public NavigationPath NavigationPath
        {
            get { return _path; }
        }

        #endregion

        #region Pages

        public void AddWizardPage(string name, IWizardItem item)
        {
            _pages[name] = item;
            item.Wizard = this;
            Control control = item as Control;
            if (control != null)
            {
                control.Visible = false;
                control.Dock = DockStyle.Fill;
                _pagePanel.Controls.Add(control);
            }
        }

        /// <summary>
        /// Shows the page added under name.
        /// </summary>
        public void SetPage(string name)
        {
            IWizardItem item;
            if (name == null || !_pages.TryGetValue(name, out item))
            {
                throw new ArgumentException("There is no wizard page " + name + ".");
            }

            if (_currentItem != null)
            {
                _currentItem.Deactivate();
                if (_currentItem != item && _currentItem is Control)
                {
                    (_currentItem as Control).Visible = false;
                }
            }
            _currentItem = item;

            _errorMessageLabel.Visible = false;
            _changesMessageLabel.Visible = false;

            Control control = item as Control;
            if (control != null)
            {
                control.Visible = true;
                control.BringToFront();
            }

            WizardPageInfo info = new WizardPageInfo(name, name);
            item.Activate(info);
            if (_currentItem != item)
            {
                // The page sent the wizard on to another page while it was activated.
                return;
            }
            ApplyInfo(info);

            if (info.FocusAfterActivate && control != null && control.CanFocus)
            {
                control.Focus();
            }
        }

        public bool IsCurrentItemChange()
        {
            return _currentItem != null && _currentItem.Change;
        }

        /// <summary>
        /// Takes the buttons, the navigation path, the help page and the ribbon of the page shown
        /// from info (after the page was activated with it again).
        /// </summary>
        public void SetNavigationPath(WizardPageInfo info)
        {
            ApplyInfo(info);
        }

        private void ApplyInfo(WizardPageInfo info)
        {
            _backButton.Visible = info.VisibleBack;
            _nextButton.Visible = info.VisibleNext;
            _applyButton.Visible = info.VisibleApply;
            CanBack = info.CanBack;
            CanNext = info.CanNext;
            CanApply = info.CanApply;
            OnlineHelp = info.OnlineHelp;

            _path.Items.Clear();
            foreach (WizardPageInfo back in info.BackItems)
            {
                _path.Items.AddLast(new PathItem(back.Name, back.DisplayName, back.Commands, back.Tag, false, back.PathType, back.CommandType));
            }
            _path.Next(new PathItem(info.Name, info.DisplayName, info.Commands, _currentObject, true, info.PathType, CommandType.Add));

            MergeRibbon(info);
        }

        #endregion

        #region Ribbon

        /// <summary>
        /// Puts the page's chunks on its ribbon tab and selects the tab, when the wizard belongs to
        /// the state shown now.
        /// </summary>
        private void MergeRibbon(WizardPageInfo info)
        {
            IUIStateService stateService = GetStateService();
            if (stateService == null || stateService.Ribbon == null || string.IsNullOrEmpty(info.TabName))
            {
                return;
            }
            IStateObject pane = Parent as IStateObject;
            if (pane != null && stateService.CurrentState != null && !stateService.CurrentState.Items.Contains(pane))
            {
                return;
            }
            RibbonTab tab = FindTab(stateService.Ribbon, info.TabName);
            if (tab == null)
            {
                return;
            }
            tab.Chunks.Clear();
            tab.Chunks.AddRange(info.Chunks.ToArray());

            _isMergeTab = true;
            try
            {
                stateService.Ribbon.SelectedTab = tab;
            }
            finally
            {
                _isMergeTab = false;
            }
        }

        private static RibbonTab FindTab(Ribbon ribbon, string name)
        {
            foreach (Control control in ribbon.Controls)
            {
                if (control is RibbonTab && control.Name == name)
                {
                    return control as RibbonTab;
                }
            }
            return null;
        }

        private IUIStateService GetStateService()
        {
            if (_serviceProvider == null)
            {
                return null;
            }
            return _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
        }

        #endregion

        #region Navigation path

        private void OnPathChanged(object sender, EventArgs e)
        {
            _pathStrip.SuspendLayout();
            _pathStrip.Items.Clear();
            foreach (PathItem item in _path.Items)
            {
                if (_pathStrip.Items.Count > 0)
                {
                    ToolStripLabel arrow = new ToolStripLabel(">");
                    arrow.ForeColor = SystemColors.GrayText;
                    _pathStrip.Items.Add(arrow);
                }
                _pathStrip.Items.Add(CreatePathButton(item));
            }
            _pathStrip.ResumeLayout(true);
        }

        private ToolStripItem CreatePathButton(PathItem item)
        {
            ToolStripItem button;
            if (item.Commands != null && item.Commands.Count > 0)
            {
                ToolStripSplitButton split = new ToolStripSplitButton(item.DisplayName);
                foreach (CommandWraper command in item.Commands)
                {
                    if (command.DisplayName == "-")
                    {
                        split.DropDownItems.Add(new ToolStripSeparator());
                        continue;
                    }
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(command.DisplayName);
                    menuItem.Tag = command;
                    menuItem.Click += new EventHandler(OnCommandClick);
                    split.DropDownItems.Add(menuItem);
                }
                split.ButtonClick += new EventHandler(OnPathItemClick);
                button = split;
            }
            else
            {
                button = new ToolStripButton(item.DisplayName);
                button.Click += new EventHandler(OnPathItemClick);
            }
            button.Tag = item;
            if (item.IsLast)
            {
                button.Font = new Font(button.Font, FontStyle.Bold);
            }
            return button;
        }

        private void OnPathItemClick(object sender, EventArgs e)
        {
            PathItem item = (sender as ToolStripItem).Tag as PathItem;
            if (item == null || item.IsLast)
            {
                return;
            }
            Navigate(item.Name, item.Tag, item.CommandType);
        }

        private void OnCommandClick(object sender, EventArgs e)
        {
            CommandWraper command = (sender as ToolStripItem).Tag as CommandWraper;
            if (command == null || string.IsNullOrEmpty(command.Command))
            {
                return;
            }
            Navigate(command.Command, command.Tag, command.Type);
        }

        /// <summary>
        /// Goes to a page of the path: Add sets the page with tag as CurrentObject, View has the
        /// current state edit tag. Unapplied changes of the page shown are given up only when the
        /// user agrees.
        /// </summary>
        public void Navigate(string name, object tag, CommandType type)
        {
            if (IsCurrentItemChange() && !UserApprove.UserAproveWizardExit(_currentItem))
            {
                return;
            }
            IUIStateService stateService = GetStateService();
            if (type == CommandType.View && tag != null && stateService != null && stateService.CurrentState != null)
            {
                stateService.CurrentState.DoEdit(tag);
                return;
            }
            _currentObject = tag;
            SetPage(name);
        }

        #endregion

        #region Buttons

        private void OnBackClick(object sender, EventArgs e)
        {
            if (_currentItem == null)
            {
                return;
            }
            // The page's action may move the wizard itself; only then is its Back not followed.
            IWizardItem item = _currentItem;
            if (item.BackAction() && _currentItem == item && !string.IsNullOrEmpty(item.Back))
            {
                SetPage(item.Back);
            }
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            if (_currentItem == null)
            {
                return;
            }
            // The page's action may move the wizard itself; only then is its Next not followed.
            IWizardItem item = _currentItem;
            if (item.NextAction() && _currentItem == item && !string.IsNullOrEmpty(item.Next))
            {
                SetPage(item.Next);
            }
        }

        private void OnApplyClick(object sender, EventArgs e)
        {
            if (_currentItem != null)
            {
                _currentItem.Apply();
            }
        }

        private void OnHelpClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserHelper.BrowseHelpPage(_onlineHelp);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._pathStrip = new System.Windows.Forms.ToolStrip();
            this._pagePanel = new System.Windows.Forms.Panel();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._errorMessageLabel = new System.Windows.Forms.Label();
            this._changesMessageLabel = new System.Windows.Forms.Label();
            this._helpLink = new System.Windows.Forms.LinkLabel();
            this._backButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
            this._bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pathStrip
            // 
            this._pathStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._pathStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._pathStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._pathStrip.Name = "_pathStrip";
            this._pathStrip.TabStop = false;
            // 
            // _pagePanel
            // 
            this._pagePanel.AutoScroll = true;
            this._pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pagePanel.Name = "_pagePanel";
            this._pagePanel.TabIndex = 0;
            // 
            // _errorMessageLabel
            // 
            this._errorMessageLabel.AutoSize = true;
            this._errorMessageLabel.ForeColor = System.Drawing.Color.Red;
            this._errorMessageLabel.Location = new System.Drawing.Point(8, 4);
            this._errorMessageLabel.Name = "_errorMessageLabel";
            this._errorMessageLabel.Text = "Please correct the errors marked on this page.";
            this._errorMessageLabel.Visible = false;
            // 
            // _changesMessageLabel
            // 
            this._changesMessageLabel.AutoSize = true;
            this._changesMessageLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this._changesMessageLabel.Location = new System.Drawing.Point(8, 20);
            this._changesMessageLabel.Name = "_changesMessageLabel";
            this._changesMessageLabel.Text = "You have made changes on this page. Click Apply to save them.";
            this._changesMessageLabel.Visible = false;
            // 
            // _helpLink
            // 
            this._helpLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._helpLink.AutoSize = true;
            this._helpLink.Location = new System.Drawing.Point(322, 12);
            this._helpLink.Name = "_helpLink";
            this._helpLink.TabStop = true;
            this._helpLink.Text = "Online help";
            this._helpLink.Visible = false;
            this._helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHelpClick);
            // 
            // _backButton
            // 
            this._backButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._backButton.Location = new System.Drawing.Point(410, 7);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(75, 23);
            this._backButton.TabIndex = 1;
            this._backButton.Text = "< Back";
            this._backButton.UseVisualStyleBackColor = true;
            this._backButton.Click += new System.EventHandler(this.OnBackClick);
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._nextButton.Location = new System.Drawing.Point(491, 7);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(75, 23);
            this._nextButton.TabIndex = 2;
            this._nextButton.Text = "Next >";
            this._nextButton.UseVisualStyleBackColor = true;
            this._nextButton.Click += new System.EventHandler(this.OnNextClick);
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._applyButton.Location = new System.Drawing.Point(572, 7);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(75, 23);
            this._applyButton.TabIndex = 3;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this.OnApplyClick);
            // 
            // _bottomPanel
            // 
            this._bottomPanel.Controls.Add(this._errorMessageLabel);
            this._bottomPanel.Controls.Add(this._changesMessageLabel);
            this._bottomPanel.Controls.Add(this._helpLink);
            this._bottomPanel.Controls.Add(this._backButton);
            this._bottomPanel.Controls.Add(this._nextButton);
            this._bottomPanel.Controls.Add(this._applyButton);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(658, 38);
            this._bottomPanel.TabIndex = 1;
            // 
            // WizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pagePanel);
            this.Controls.Add(this._bottomPanel);
            this.Controls.Add(this._pathStrip);
            this.Name = "WizardControl";
            this.Size = new System.Drawing.Size(658, 438);
            this._bottomPanel.ResumeLayout(false);
            this._bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
