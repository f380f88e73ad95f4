/*
 * Lists the tasks of one mailbox (the TaskCollection the page edits) in their run order: whether
 * each is enabled, its name and what it does. Add opens the task wizard on a new task, Edit opens
 * it on the selected task, Duplicate adds a copy, Delete removes the task, Enable switches it on
 * or off and Up/Down change the order. Changes go through the engine's mailbox service, so the
 * tree follows them. Nothing is changed while the mailbox is being checked.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    public class TaskListPage : UserControl, IWizardItem, IObjectEditor
    {
        private IServiceProvider _serviceProvider;
        private WizardControl _wizard;
        private bool _active;
        private TaskCollection _collection;

        public event EventHandler<ItemEventArgs> TaskSelect;

        public TaskListPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
        }

        #region IObjectEditor Members

        public void Show(object obj)
        {
            if (!(obj is TaskCollection))
                throw new ArgumentException("obj hasn't TaskCollection type.");

            _wizard.CurrentObject = obj;
            _wizard.SetPage(States.Tasks);
        }

        #endregion

        #region IWizardItem Members

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public bool Change
        {
            get { return false; }
        }

        public string WizardEntityName
        {
            get { return null; }
        }

        public WizardControl Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public void Activate(WizardPageInfo info)
        {
            if (_wizard.CurrentObject is TaskCollection)
            {
                _collection = _wizard.CurrentObject as TaskCollection;
            }

            info.CanBack = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.CanApply = false;
            info.VisibleApply = true;
            info.Name = States.Tasks;
            info.DisplayName = States.Tasks;
            info.OnlineHelp = UrlHelp.TasksPage;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();

            InstallMenu.InstallInbound(info, _serviceProvider);
            if (_collection != null)
            {
                InstallMenu.InstallMailBox(info, _collection.MailBox);
            }

            FillList(null);
            info.CanNext = dataGridViewTasks.RowCount > 0;

            OnTaskSelected(_collection == null ? null : _collection.MailBox, States.Tasks);
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Next edits the selected task
        /// </summary>
        public bool NextAction()
        {
            CheckMailTask task = SelectedTask();
            if (task == null)
            {
                MessageBox.Show("Please select a Task before clicking the 'Next' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            EditTask(task);
            return true;
        }

        /// <summary>
        /// Back shows the mailbox of the tasks
        /// </summary>
        public bool BackAction()
        {
            if (_collection != null)
            {
                StateService.CurrentState.DoEdit(_collection.MailBox);
            }
            return true;
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get { return String.Empty; }
        }

        public string Back
        {
            get { return String.Empty; }
        }

        #endregion

        #region Helpers

        private IUIStateService StateService
        {
            get { return _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService; }
        }

        private IMailboxService MailboxService
        {
            get { return ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService; }
        }

        private ReadOnlyCollection<CheckMailTask> Tasks
        {
            get
            {
                if (_collection == null || _collection.MailBox == null)
                {
                    return new ReadOnlyCollection<CheckMailTask>(new CheckMailTask[0]);
                }
                return _collection.MailBox.Tasks;
            }
        }

        private void FillList(CheckMailTask selected)
        {
            dataGridViewTasks.Rows.Clear();
            ReadOnlyCollection<CheckMailTask> tasks = Tasks;
            for (int i = 0; i < tasks.Count; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dataGridViewTasks, tasks[i].Enable ? "Enabled" : "Disabled", tasks[i].Name, tasks[i].GetHint());
                row.Tag = tasks[i];
                dataGridViewTasks.Rows.Add(row);
                if (tasks[i] == selected)
                {
                    row.Selected = true;
                    dataGridViewTasks.CurrentCell = row.Cells[0];
                }
            }
        }

        private CheckMailTask SelectedTask()
        {
            if (dataGridViewTasks.CurrentRow == null)
            {
                return null;
            }
            return dataGridViewTasks.CurrentRow.Tag as CheckMailTask;
        }

        private CheckMailTask SelectedTask(string button)
        {
            CheckMailTask task = SelectedTask();
            if (task == null)
            {
                MessageBox.Show("Please select a Task before clicking the " + button + " button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return task;
        }

        private bool IsRunning(string action)
        {
            if (_collection == null || !UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, _collection.MailBox))
            {
                return false;
            }
            MessageBox.Show("Mailbox is running now. Please stop mailbox before " + action + ".", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return true;
        }

        private void OnTaskSelected(object item, string path)
        {
            EventHandler<ItemEventArgs> handler = TaskSelect;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(item, path));
            }
        }

        #endregion

        #region Task operations

        private void NewTask()
        {
            if (_collection == null || IsRunning("add task")) return;

            _wizard.CurrentObject = MovementWizardHelper.GetTaskWizardWraper(_collection.MailBox);
            _wizard.SetPage(States.TaskStepSelectType);
        }

        private void EditTask(CheckMailTask task)
        {
            StateService.CurrentState.DoEdit(new TaskWizardWrapperShow(task));
        }

        private void DuplicateTask(CheckMailTask task)
        {
            if (IsRunning("duplicate task")) return;

            CheckMailTask copy = task.CopyForDuplicate();
            MailboxService.AddTask(copy);
            FillList(copy);
        }

        private void DeleteTask(CheckMailTask task)
        {
            if (IsRunning("delete task")) return;
            if (!UserApprove.UserApproveDelete("Are you sure you want to remove task?")) return;

            MailboxService.DeleteTask(task);
            FillList(null);
            _wizard.CanNext = dataGridViewTasks.RowCount > 0;
        }

        private void EnableTask(CheckMailTask task)
        {
            if (IsRunning("change task")) return;

            task.Enable = !task.Enable;
            MailboxService.ChangeTask(task);
            FillList(task);
        }

        private void MoveTask(CheckMailTask task, int offset)
        {
            if (IsRunning("move task")) return;

            ReadOnlyCollection<CheckMailTask> tasks = Tasks;
            int index = tasks.IndexOf(task);
            int other = index + offset;
            if (index < 0 || other < 0 || other >= tasks.Count) return;

            // The engine moves the later task in front of the earlier one.
            if (offset < 0)
            {
                MailboxService.MoveTaskTo(task, tasks[other]);
            }
            else
            {
                MailboxService.MoveTaskTo(tasks[other], task);
            }
            FillList(task);
        }

        #endregion

        #region Event handlers

        private void btnAdd_Click(object sender, EventArgs e)
        {
            NewTask();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Edit'");
            if (task != null) EditTask(task);
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Duplicate'");
            if (task != null) DuplicateTask(task);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Delete'");
            if (task != null) DeleteTask(task);
        }

        private void btnEnable_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Enable/Disable'");
            if (task != null) EnableTask(task);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Up'");
            if (task != null) MoveTask(task, -1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            CheckMailTask task = SelectedTask("'Down'");
            if (task != null) MoveTask(task, 1);
        }

        private void dataGridViewTasks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            btnEdit_Click(sender, e);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label labelHeader;
        private DataGridView dataGridViewTasks;
        private DataGridViewTextBoxColumn colEnabled;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colDescription;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDuplicate;
        private Button btnDelete;
        private Button btnEnable;
        private Button btnUp;
        private Button btnDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button NewButton(string name, string text, int x, int tabIndex, EventHandler click)
        {
            Button button = new Button();
            button.Location = new Point(x, 30);
            button.Name = name;
            button.Size = new Size(75, 23);
            button.TabIndex = tabIndex;
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.labelHeader = new Label();
            this.dataGridViewTasks = new DataGridView();
            this.colEnabled = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colDescription = new DataGridViewTextBoxColumn();
            this.btnAdd = NewButton("btnAdd", "Add", 20, 1, new EventHandler(this.btnAdd_Click));
            this.btnEdit = NewButton("btnEdit", "Edit", 100, 2, new EventHandler(this.btnEdit_Click));
            this.btnDuplicate = NewButton("btnDuplicate", "Duplicate", 180, 3, new EventHandler(this.btnDuplicate_Click));
            this.btnDelete = NewButton("btnDelete", "Delete", 260, 4, new EventHandler(this.btnDelete_Click));
            this.btnEnable = NewButton("btnEnable", "Enable/Disable", 340, 5, new EventHandler(this.btnEnable_Click));
            this.btnEnable.Size = new Size(95, 23);
            this.btnUp = NewButton("btnUp", "Up", 440, 6, new EventHandler(this.btnUp_Click));
            this.btnDown = NewButton("btnDown", "Down", 520, 7, new EventHandler(this.btnDown_Click));
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new Point(20, 6);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new Size(50, 17);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "Tasks:";
            // 
            // dataGridViewTasks
            // 
            this.dataGridViewTasks.AllowUserToAddRows = false;
            this.dataGridViewTasks.AllowUserToDeleteRows = false;
            this.dataGridViewTasks.AllowUserToResizeRows = false;
            this.dataGridViewTasks.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridViewTasks.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTasks.Columns.AddRange(new DataGridViewColumn[] { this.colEnabled, this.colName, this.colDescription });
            this.dataGridViewTasks.Location = new Point(20, 60);
            this.dataGridViewTasks.MultiSelect = false;
            this.dataGridViewTasks.Name = "dataGridViewTasks";
            this.dataGridViewTasks.ReadOnly = true;
            this.dataGridViewTasks.RowHeadersVisible = false;
            this.dataGridViewTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTasks.Size = new Size(581, 340);
            this.dataGridViewTasks.TabIndex = 8;
            this.dataGridViewTasks.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewTasks_CellDoubleClick);
            // 
            // colEnabled
            // 
            this.colEnabled.HeaderText = "Status";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.ReadOnly = true;
            this.colEnabled.Width = 80;
            // 
            // colName
            // 
            this.colName.HeaderText = "Task name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 200;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // TaskListPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnDuplicate);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEnable);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.dataGridViewTasks);
            this.Name = "TaskListPage";
            this.Size = new Size(620, 419);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
