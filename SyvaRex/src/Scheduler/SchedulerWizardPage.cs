/*
 * Wizard page that lists the tasks of an external scheduler service in a grid and lets the user
 * add, edit and delete them and start or stop the service. A one-second timer polls the service
 * status through a fresh SchedulerController. On the move to Running, AddEvents connects a
 * SchedulerControlPoint and a repeater, and UpdateContent reloads the grid. Remote task-state and
 * project-deleted callbacks reach the UI thread through Invoke and update rows in place. Ribbon
 * buttons, form buttons, context menus and the public catch methods all funnel into the same
 * *PredFinal helpers. Grid changes are reported through the TaskSelect, ShedulerTaskAdded and
 * ShedulerTaskDeleted events.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Linq;
using Rensalio;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log;
using Rensalio.Common.Scheduler;
using Rensalio.Scheduler;
using SyvaRex.State;
using SyvaRex.Helpers;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.SchedulerHelper;
using SyvaRex.Resources;
using SyvaRex.Scheduler.HelperTypes;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.ServiceProcess;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.PopMongerUI;
using DemoApplication;

namespace SyvaRex.Scheduler
{
	public class SchedulerWizardPage : UserControl, IWizardItem, IObjectEditor
	{
		/// <summary>
		/// Owns the timer and both context menus; Dispose disposes it after detaching the remote
		/// events.
		/// </summary>
		private IContainer _components = null;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WizardControl _wizard;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IServiceProvider _serviceProvider;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _active;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SchedulerControlPoint _remoteObject;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SchedulerController _controller;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ServiceControllerStatus _status;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DataGridViewRow _selectedRow = null;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SchedulerControlPointRepeater _repeater;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isEventsActive = false;
		/// <summary>
		/// Delegate types used to re-invoke the remote callbacks on the grid's UI thread.
		/// </summary>
		private delegate void ProjectDeletedDelegate(object obj, SchedulerProjectEventArgs arg);
		private delegate void TaskStateChangeDelegate(object obj, SchedulerEventArgs arg);

		protected override void Dispose(bool disposing)
		{
			// The remote event detach sits inside the disposing branch, so it runs only on an
			// explicit Dispose, not during finalization.
			if (disposing && (_components != null))
			{
				RemoveEvents();
				_components.Dispose();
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
			this._components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridViewTasks = new System.Windows.Forms.DataGridView();
			this.colProject = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTaskName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLastTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNextTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colInterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLog = new System.Windows.Forms.DataGridViewLinkColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.cbProject = new System.Windows.Forms.ComboBox();
			this.timer = new System.Windows.Forms.Timer(this._components);
			this.labelFiles = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblScheduler = new System.Windows.Forms.Label();
			this.cmsSchedulers = new System.Windows.Forms.ContextMenuStrip(this._components);
			this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsScheduler = new System.Windows.Forms.ContextMenuStrip(this._components);
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAdd = new System.Windows.Forms.Button();
			this.bntEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.cmsSchedulers.SuspendLayout();
			this.cmsScheduler.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewTasks
			// 
			this.dataGridViewTasks.AllowUserToAddRows = false;
			this.dataGridViewTasks.AllowUserToDeleteRows = false;
			this.dataGridViewTasks.AllowUserToResizeRows = false;
			this.dataGridViewTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewTasks.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dataGridViewTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTasks.Columns.AddRange(new DataGridViewColumn[] {
            this.colProject,
            this.colTaskName,
            this.colLastTime,
            this.colNextTime,
            this.colInterval,
            this.colStatus,
            this.colLog});
			this.dataGridViewTasks.Location = new System.Drawing.Point(20, 131);
			this.dataGridViewTasks.MultiSelect = false;
			this.dataGridViewTasks.Name = "dataGridViewTasks";
			this.dataGridViewTasks.ReadOnly = true;
			this.dataGridViewTasks.RowHeadersVisible = false;
			this.dataGridViewTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewTasks.Size = new System.Drawing.Size(639, 245);
			this.dataGridViewTasks.TabIndex = 8;
			this.dataGridViewTasks.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTasks_CellMouseClick);
			this.dataGridViewTasks.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTasks_CellDoubleClick);
			this.dataGridViewTasks.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewTasks_MouseUp);
			this.dataGridViewTasks.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTasks_CellContentClick);
			// 
			// colProject
			// 
			this.colProject.HeaderText = "Project name";
			this.colProject.Name = "colProject";
			this.colProject.ReadOnly = true;
			this.colProject.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// colTaskName
			// 
			this.colTaskName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colTaskName.HeaderText = "Task name";
			this.colTaskName.MaxInputLength = 2000;
			this.colTaskName.MinimumWidth = 100;
			this.colTaskName.Name = "colTaskName";
			this.colTaskName.ReadOnly = true;
			// 
			// colLastTime
			// 
			dataGridViewCellStyle6.Format = "G";
			this.colLastTime.DefaultCellStyle = dataGridViewCellStyle6;
			this.colLastTime.HeaderText = "Last time";
			this.colLastTime.MaxInputLength = 2000;
			this.colLastTime.Name = "colLastTime";
			this.colLastTime.ReadOnly = true;
			this.colLastTime.Width = 130;
			// 
			// colNextTime
			// 
			dataGridViewCellStyle7.Format = "G";
			this.colNextTime.DefaultCellStyle = dataGridViewCellStyle7;
			this.colNextTime.HeaderText = "Next time";
			this.colNextTime.MaxInputLength = 2000;
			this.colNextTime.Name = "colNextTime";
			this.colNextTime.ReadOnly = true;
			this.colNextTime.Width = 130;
			// 
			// colInterval
			// 
			this.colInterval.HeaderText = "Interval";
			this.colInterval.Name = "colInterval";
			this.colInterval.ReadOnly = true;
			this.colInterval.Width = 70;
			// 
			// colStatus
			// 
			this.colStatus.HeaderText = "Status";
			this.colStatus.Name = "colStatus";
			this.colStatus.ReadOnly = true;
			this.colStatus.Width = 50;
			// 
			// colLog
			// 
			this.colLog.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.colLog.HeaderText = "Log";
			this.colLog.LinkColor = System.Drawing.Color.Orange;
			this.colLog.MinimumWidth = 60;
			this.colLog.Name = "colLog";
			this.colLog.ReadOnly = true;
			this.colLog.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this.colLog.Width = 60;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(108, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(337, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "You can manage time execution of each task. To schedule task click \r\nAdd Task but" +
                "ton on ribbon panel.";
			// 
			// cbProject
			// 
			this.cbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProject.FormattingEnabled = true;
			this.cbProject.Items.AddRange(new object[] {
            "All"});
			this.cbProject.Location = new System.Drawing.Point(173, 64);
			this.cbProject.Name = "cbProject";
			this.cbProject.Size = new System.Drawing.Size(355, 21);
			this.cbProject.TabIndex = 2;
			this.cbProject.SelectionChangeCommitted += new System.EventHandler(this.cbProject_SelectionChangeCommitted);
			this.cbProject.DropDown += new System.EventHandler(this.cbProject_DropDown);
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// labelFiles
			// 
			this.labelFiles.AutoSize = true;
			this.labelFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelFiles.Location = new System.Drawing.Point(108, 67);
			this.labelFiles.Name = "labelFiles";
			this.labelFiles.Size = new System.Drawing.Size(59, 13);
			this.labelFiles.TabIndex = 1;
			this.labelFiles.Text = "Project file:";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::SyvaRex.Properties.Resources.logo;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(20, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(79, 101);
			this.pictureBox1.TabIndex = 35;
			this.pictureBox1.TabStop = false;
			// 
			// lblScheduler
			// 
			this.lblScheduler.AutoSize = true;
			this.lblScheduler.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblScheduler.Location = new System.Drawing.Point(20, 105);
			this.lblScheduler.Name = "lblScheduler";
			this.lblScheduler.Size = new System.Drawing.Size(81, 17);
			this.lblScheduler.TabIndex = 9;
			this.lblScheduler.Text = "Scheduler";
			// 
			// cmsSchedulers
			// 
			this.cmsSchedulers.Items.AddRange(new ToolStripItem[] {
            this.tsmiAdd});
			this.cmsSchedulers.Name = "cmsSchedulers";
			this.cmsSchedulers.Size = new System.Drawing.Size(105, 26);
			// 
			// tsmiAdd
			// 
			this.tsmiAdd.Name = "tsmiAdd";
			this.tsmiAdd.Size = new System.Drawing.Size(104, 22);
			this.tsmiAdd.Text = "Add";
			this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
			// 
			// cmsScheduler
			// 
			this.cmsScheduler.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.cmsScheduler.Name = "cmsScheduler";
			this.cmsScheduler.Size = new System.Drawing.Size(117, 48);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.editToolStripMenuItem.Text = "Edit";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(111, 102);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// bntEdit
			// 
			this.bntEdit.Location = new System.Drawing.Point(192, 102);
			this.bntEdit.Name = "bntEdit";
			this.bntEdit.Size = new System.Drawing.Size(75, 23);
			this.bntEdit.TabIndex = 4;
			this.bntEdit.Text = "Edit";
			this.bntEdit.UseVisualStyleBackColor = true;
			this.bntEdit.Click += new System.EventHandler(this.bntEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(273, 102);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(354, 102);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(84, 23);
			this.btnStop.TabIndex = 6;
			this.btnStop.Text = "Stop Service";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(444, 102);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(84, 23);
			this.btnStart.TabIndex = 7;
			this.btnStart.Text = "Start Service";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// SchedulerWizardPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.bntEdit);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lblScheduler);
			this.Controls.Add(this.dataGridViewTasks);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelFiles);
			this.Controls.Add(this.cbProject);
			this.Controls.Add(this.label1);
			this.Name = "SchedulerWizardPage";
			this.Size = new System.Drawing.Size(677, 389);
			this.Load += new System.EventHandler(this.SchedulerWizardPage_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.cmsSchedulers.ResumeLayout(false);
			this.cmsScheduler.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region SandRibbon components

		/// <summary>
		/// Ribbon chunk and buttons are built by InitializeRibbon; UpdateAndFixRibbon re-fills the
		/// chunk on every activation.
		/// </summary>
		private Divelements.SandRibbon.RibbonChunk shedulerTasks;
		private Divelements.SandRibbon.Button rbntNewShedulerTask;
		private Divelements.SandRibbon.Button rbntEditShedulerTask;
		private Divelements.SandRibbon.Button rbntDeleteShedulerTask;
		private Divelements.SandRibbon.Button rbtnStopSheduler;
		private Divelements.SandRibbon.Button rbtnStartSheduler;
		/// <summary>
		/// Designer-created controls; column order in dataGridViewTasks fixes the cell indices used
		/// later: 2 last time, 3 next time, 5 status, 6 log link.
		/// </summary>
		private PictureBox pictureBox1;
		private Label label1;
		private ComboBox cbProject;
		private Timer timer;
		private Label labelFiles;
		private DataGridView dataGridViewTasks;
		private Label lblScheduler;
		private DataGridViewTextBoxColumn colProject;
		private DataGridViewTextBoxColumn colTaskName;
		private DataGridViewTextBoxColumn colLastTime;
		private DataGridViewTextBoxColumn colNextTime;
		private DataGridViewTextBoxColumn colInterval;
		private DataGridViewTextBoxColumn colStatus;
		private DataGridViewLinkColumn colLog;
		private ContextMenuStrip cmsSchedulers;
		private ToolStripMenuItem tsmiAdd;
		private ContextMenuStrip cmsScheduler;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private Button btnAdd;
		private Button bntEdit;
		private Button btnDelete;
		private Button btnStop;
		private Button btnStart;

		/// <summary>
		/// Initialize ribbon elements. Workes only with ribbon.
		/// </summary>
		private void InitializeRibbon()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerWizardPage));
			this.shedulerTasks = new Divelements.SandRibbon.RibbonChunk();
			this.rbntNewShedulerTask = new Divelements.SandRibbon.Button();
			this.rbntEditShedulerTask = new Divelements.SandRibbon.Button();
			this.rbntDeleteShedulerTask = new Divelements.SandRibbon.Button();
			this.rbtnStopSheduler = new Divelements.SandRibbon.Button();
			this.rbtnStartSheduler = new Divelements.SandRibbon.Button();
			// 
			// shedulerTasks
			// 
			this.shedulerTasks.FurtherOptions = false;
			// The five buttons go into the chunk in the same order that UpdateAndFixRibbon
			// restores.
			this.shedulerTasks.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.rbntNewShedulerTask,
            this.rbntEditShedulerTask,
            this.rbntDeleteShedulerTask,
            this.rbtnStopSheduler,
            this.rbtnStartSheduler});
			this.shedulerTasks.Text = "Schedule tasks";
			// 
			// rbntNewShedulerTask
			// 
			this.rbntNewShedulerTask.Guid = new System.Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
			this.rbntNewShedulerTask.Image = global::SyvaRex.Resources.Images.AddSchedulerTask;
			this.rbntNewShedulerTask.Text = "Add Task";
			this.rbntNewShedulerTask.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
			this.rbntNewShedulerTask.ToolTip = new Divelements.SandRibbon.SuperToolTip("Add new task to scheduler");
			// Each ribbon handler calls the same *PredFinal helper as the matching form button, so
			// the two stay in step.
			this.rbntNewShedulerTask.Activate += new System.EventHandler(this.rbntNewShedulerTask_Activate);
			// 
			// rbntEditShedulerTask
			// 
			this.rbntEditShedulerTask.Guid = new System.Guid("ac8ecb88-917b-45d6-8114-3166807d6c7c");
			this.rbntEditShedulerTask.Image = global::SyvaRex.Resources.Images.EditSchedulerTask;
			this.rbntEditShedulerTask.Text = "Edit Task";
			this.rbntEditShedulerTask.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
			this.rbntEditShedulerTask.ToolTip = new Divelements.SandRibbon.SuperToolTip("Edit the schedule task");
			this.rbntEditShedulerTask.Activate += new System.EventHandler(this.rbntEditShedulerTask_Activate);
			// 
			// rbntDeleteShedulerTask
			// 
			this.rbntDeleteShedulerTask.Guid = new System.Guid("4a8c9415-8b05-47a8-887c-efc970761ab6");
			this.rbntDeleteShedulerTask.Image = global::SyvaRex.Resources.Images.RemoveSchedulerTask;
			this.rbntDeleteShedulerTask.Text = "Delete Task";
			this.rbntDeleteShedulerTask.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
			this.rbntDeleteShedulerTask.ToolTip = new Divelements.SandRibbon.SuperToolTip("Delete the current task from scheduler");
			this.rbntDeleteShedulerTask.Activate += new System.EventHandler(this.rbntDeleteShedulerTask_Activate);
			// 
			// rbtnStopSheduler
			// 
			this.rbtnStopSheduler.Guid = new System.Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
			this.rbtnStopSheduler.Image = global::SyvaRex.Resources.Images.SchedulerStop;
			this.rbtnStopSheduler.Text = "Stop Service";
			this.rbtnStopSheduler.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
			this.rbtnStopSheduler.ToolTip = new Divelements.SandRibbon.SuperToolTip("Stop schedule service");
			this.rbtnStopSheduler.Activate += new System.EventHandler(this.rbtnStopSheduler_Activate);
			// 
			// rbtnStartSheduler
			// 
			this.rbtnStartSheduler.Guid = new System.Guid("d027c25c-2636-411a-acda-3cf857bef312");
			this.rbtnStartSheduler.Image = global::SyvaRex.Resources.Images.SchedulerStart;
			this.rbtnStartSheduler.Text = "Start Service";
			this.rbtnStartSheduler.TextContentRelation = Divelements.SandRibbon.TextContentRelation.Underneath;
			this.rbtnStartSheduler.ToolTip = new Divelements.SandRibbon.SuperToolTip("Start schedule service");
			this.rbtnStartSheduler.Activate += new System.EventHandler(this.rbtnStartSheduler_Activate);
		}

		#endregion

		#region Events

		#region ItemEvent

		/// <summary>
		/// Event is activated on occurring of the selecting a task
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler<ItemEventArgs> _taskSelect;

		/// <summary>
		/// Occurs when task item is selecting
		/// </summary>
		public event EventHandler<ItemEventArgs> TaskSelect
		{
			// Synchronized accessors lock on the instance while a handler is added or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _taskSelect += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _taskSelect -= value; }
		}

		/// <summary>
		/// Event is fired to delete a task item.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler<SchedulerTaskEventArgs> _shedulerTaskDeleted;

		/// <summary>
		/// Event is fired to delete a task item.
		/// </summary>
		public event EventHandler<SchedulerTaskEventArgs> ShedulerTaskDeleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shedulerTaskDeleted += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shedulerTaskDeleted -= value; }
		}

		/// <summary>
		/// Event is fired on occurring of the event when task is added.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler<SchedulerTaskEventArgs> _shedulerTaskAdded;

		/// <summary>
		/// Event is fired on occurring of the event when task is added.
		/// </summary>
		public event EventHandler<SchedulerTaskEventArgs> ShedulerTaskAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shedulerTaskAdded += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shedulerTaskAdded -= value; }
		}

		#endregion
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>		
		/// <param name="serviceProvider">Assigned service provider.</param>
		public SchedulerWizardPage(IServiceProvider serviceProvider)
		{
			// InitializeRibbon must follow InitializeComponent and precede timer.Start, because
			// the timer tick enables and disables the ribbon buttons.
			InitializeComponent();
			InitializeRibbon();

			_serviceProvider = serviceProvider;

			// Remoting is configured before any SchedulerControlPoint can be created in AddEvents.
			ConfugurateRemoting();

			// With no service installed, the page still starts the timer so the buttons are
			// disabled each second, but it never subscribes to events.
			if (!SchedulerChecker.IsServiceInstalled())
			{
				MessageBox.Show("Scheduler Service is not installed. PopMonger can't schedule tasks without it. Try to reinstall PopMonger.",
						"Service warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				timer.Start();
				return;
			}
			// получение событий со стороны службы
			AddEvents();
			// AddEvents may return early if the scheduler is not active yet; the timer's Running
			// branch retries it while _isEventsActive is false.
			timer.Start();
		}

		#endregion

		#region Private functions (Remote event system)

		/// <summary>
		/// Builds the relay chain: remote TaskStateChange and ProjectDeleted go through the
		/// repeater to this page's handlers, while the repeater's LicenceChange goes the other way
		/// into the remote object.
		/// </summary>
		private void AddEvents()
		{
			// Nothing is created while the scheduler is inactive, so _remoteObject and _repeater
			// stay as they were.
			if (!SchedulerChecker.IsSchedulerActive())
				return;

			if (_isEventsActive)
				return;

			_remoteObject = new SchedulerControlPoint();
			_repeater = new SchedulerControlPointRepeater();
			// Page handlers are attached to the repeater before the repeater is attached to the
			// remote object, so no relayed callback finds the page unsubscribed.
			_repeater.TaskStateChange += TaskStateChange;
			_remoteObject.TaskStateChange += _repeater.RepeatEvent;

			_repeater.ProjectDeleted += ProjectDeleted;
			_remoteObject.ProjectDeleted += _repeater.RepeatProjectEvent;

			// Opposite direction: RepeatLicenseEvent on the repeater reaches the remote object's
			// OnLicenseChange.
			_repeater.LicenceChange += _remoteObject.OnLicenseChange;

			_isEventsActive = true;

		}

		/// <summary>
		/// Asks both objects to drop their subscriptions and clears the flag, so the next AddEvents
		/// builds a new pair.
		/// </summary>
		private void RemoveEvents()
		{
			if (!_isEventsActive)
				return;
			_repeater.RemoveEvents();
			_remoteObject.RemoveEvents();
			_isEventsActive = false;
		}

		/// <summary>
		/// Runs when the service reports a deleted project; it removes that project's rows and its
		/// combobox entry.
		/// </summary>
		private void ProjectDeleted(object sender, SchedulerProjectEventArgs e)
		{
			// Remote callbacks can arrive off the UI thread; Invoke re-enters this method on the
			// grid's thread and waits for it to finish.
			if (dataGridViewTasks.InvokeRequired)
			{
				ProjectDeletedDelegate method = new ProjectDeletedDelegate(ProjectDeleted);
				this.dataGridViewTasks.Invoke(method, new object[] { sender, e });
			}
			else
			{
				// The index advances only when no row was removed, because RemoveAt shifts the
				// next row into slot i. Rows A(p1), B(p1), C(p2) with p1 deleted: remove A, remove
				// B, keep C, and i ends at 1.
				for (int i = 0; i < dataGridViewTasks.Rows.Count; )
				{
					if ((dataGridViewTasks.Rows[i].Tag as SchedulerTask).ProjectID == e.ProjectID)
					{
						// ShedulerTaskDeleted is raised per removed row while its Tag is still
						// reachable.
						OnTaskDeleted((SchedulerTask)dataGridViewTasks.Rows[i].Tag);
						dataGridViewTasks.Rows.RemoveAt(i);
						ReactivateNextButton();
					}
					else
						++i;
				}

                // удалить проект из комбобокса
				for (int i = 0; i < cbProject.Items.Count; i++)
				{
					if(cbProject.Items[i] is ProjectWraper)
					{
						var project = cbProject.Items[i] as ProjectWraper;
						if (project.ProjectId == e.ProjectID)
						{
							// If the deleted project is the current filter, the selection falls
							// back to All and the handler is called directly to reload every task,
							// because SelectionChangeCommitted does not fire for programmatic
							// changes.
							if (cbProject.SelectedIndex == i)
							{
								cbProject.Items.Remove(project);
								cbProject.SelectedItem = States.All;
								cbProject_SelectionChangeCommitted(this, EventArgs.Empty);
							}
							else
							{
								cbProject.Items.Remove(project);
							}
							// Stops after the first matching entry.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies a remote task update to the first row whose task has the same TaskID; if no row
		/// matches, nothing changes.
		/// </summary>
		private void TaskStateChange(object sender, SchedulerEventArgs e)
		{
			if (dataGridViewTasks.InvokeRequired)
			{
				this.dataGridViewTasks.Invoke(new TaskStateChangeDelegate(TaskStateChange), new object[] { sender, e });
				return;
			}
			for (int i = 0; i < dataGridViewTasks.Rows.Count; i++)
			{
				if ((dataGridViewTasks.Rows[i].Tag as SchedulerTask).TaskID == e.TaskID)
				{
					// State events write the Status column (index 5); any other event type writes
					// Last time (2) and Next time (3).
					if (e.EventType == ScheduleEventType.State)
						dataGridViewTasks.Rows[i].Cells[5].Value = e.TaskState;
					else
					{
						dataGridViewTasks.Rows[i].Cells[2].Value = e.LastTime;
						dataGridViewTasks.Rows[i].Cells[3].Value = e.NextTime;
					}
					return;
				}
			}
		}

		/// <summary>
		/// Configure remoting. 
		/// </summary>
		private static void ConfugurateRemoting()
		{
			// configured once for the process at start (Program); a second Configure would throw
			Program.ConfigureRemoting();
		}

		#endregion

		/// <summary>
		/// Shows the current page control.
		/// </summary>
		/// <param name="obj">Object is used to get parametrs for the selecting item. <see cref="SyvaRex.Scheduler.HelperTypes.SchedulerStub"/></param>
		/// <remarks>If the parameter obj has another object type, then it will be thrown an exception.</remarks>
		/// <exception cref="ArgumentException"/>
		public void Show(object obj)
		{
			// Any argument other than a SchedulerStub throws; a valid stub just navigates the
			// wizard to the scheduler page.
			if (!(obj is SchedulerStub))
				throw new ArgumentException("obj hasn't SchedulerStub type.");
			_wizard.SetPage(States.Scheduler);
		}

		#region IWizardItem Members

		/// <summary>
		/// Indicates whether the current object is active or not. If it is true, then this object is active, otherwise -- not.
		/// </summary>
		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}

		/// <summary>
		/// Activates the wizard.
		/// </summary>
		/// <param name="info">Assigned WizardPageInfo object.</param>
		public void Activate(WizardPageInfo info)
		{

			// Order matters here. Defaults first disable Back, Next and Apply, the page is named,
			// the ribbon is rebuilt, and then the content load may turn CanNext on.
			_active = true;
			
            SetDefaultButtonState(info);

			info.Name = States.Scheduler;
			info.DisplayName = States.SchedulerTasks;
			info.OnlineHelp = UrlHelp.SchedulerPage;

			UpdateAndFixRibbon(info);
			UpdateContentandInstallMenu(info);
			OnItemSelected(null); // in the beginning of the activate, it can't be any selected tasks in list
		}

		/// <summary>
		/// Set the default button states.
		/// </summary>
		/// <param name="info">The SyvaRex.Components.WizardPageInfo object</param>
		private void SetDefaultButtonState(WizardPageInfo info)
		{
			// All three wizard buttons are shown but disabled; only CanNext is recomputed later
			// from the grid's row count.
			info.VisibleBack = true;
			info.VisibleNext = true;
			info.VisibleApply = true;

			info.CanBack = false;
			info.CanNext = false;
			info.CanApply = false;
		}

		/// <summary>
		/// Update and fix the ribbon menu.
		/// </summary>
		/// <param name="info"></param>
		private void UpdateAndFixRibbon(WizardPageInfo info)
		{
			// Clearing and re-adding puts the same five buttons back in a fixed order each time
			// the page activates.
			shedulerTasks.Items.Clear();
			shedulerTasks.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
					this.rbntNewShedulerTask,
					this.rbntEditShedulerTask,
					this.rbntDeleteShedulerTask,
					this.rbtnStopSheduler,
					this.rbtnStartSheduler});

			info.TabName = "ribbonSchedulerTab";
			// The page's ribbon tab then holds only this chunk.
			info.Chunks.Clear();
			info.Chunks.Add(shedulerTasks);
		}

		/// <summary>
		/// Checks an event either it is available or not.
		/// </summary>
		public bool Change
		{
			// Reports no pending changes, so the wizard has nothing to save for this page.
			get { return false;}
		}

		/// <summary>
		/// Performs next action.
		/// </summary>
		/// <returns>Returns true if the action was succesful, otherwise -- false.</returns>
		public bool NextAction()
		{

			// Next needs a current row tagged with a SchedulerTask; it then opens that task in the
			// editor instead of moving to another page.
			if (!CurrentAvailable())
			{
				MessageBox.Show("Please select a schedule task before clicking the 'Next' button.",
                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			EditSceduleTask(dataGridViewTasks.CurrentRow.Tag as SchedulerTask);
			return true;
		}

		/// <summary>
		/// Performs back action.
		/// </summary>
		/// <returns>Returns true if the action was succesful, otherwise -- false.</returns>
		public bool BackAction()
		{
			// Back never blocks navigation.
			return true;
		}

		/// <summary>
		/// Does the additional continuous actions when applying.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Performs the deactivation of the page.
		/// </summary>
		/// <returns>Returns true if the action was succesful, otherwise -- false.</returns>
		public bool Deactivate()
		{
			// Deactivation never blocks.
			return true;
		}

		/// <summary>
		/// Next page name
		/// </summary>
		public string Next
		{
			get
			{
				// Empty next page name.
				return string.Empty;
			}
		}

		/// <summary>
		/// Back page name
		/// </summary>
		public string Back
		{
			get
			{
				// Back names States.Scheduler, the same name Activate assigns to this page.
				return States.Scheduler;
			}
		}

		/// <summary>
		/// Assigned wizard object.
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

		#endregion

		#region Event

		/// <summary>
		/// Set service appearance.
		/// </summary>
		private void SetElements()
		{
			// Expects the grid to be empty, the combobox to hold just "All", and _remoteObject to
			// exist. It adds one ProjectWraper per project and one row per task.
			for (int i = 0; i < _remoteObject.Projects.Length; i++)
			{
				int tasksLength = _remoteObject.Projects[i].Tasks.Length;
				var project = new ProjectWraper();
				project.FullProjectPath = _remoteObject.Projects[i].ProjectFilePath;
				project.ProjectId = _remoteObject.Projects[i].ProjectId;
				cbProject.Items.Add(project);

				for (int j = 0; j < tasksLength; j++)
				{
					DataGridViewRow viewRow = new DataGridViewRow();
					// The row Tag keeps the task object itself; every handler later reads TaskID,
					// ProjectID or equality from this Tag.
					viewRow.Tag = _remoteObject.Projects[i].Tasks[j];
				
					// Cell values follow the column order; "View log" is the link text for column
					// 6.
					viewRow.CreateCells(dataGridViewTasks,
						Path.GetFileName(_remoteObject.Projects[i].ProjectFilePath),
						_remoteObject.Projects[i].Tasks[j].Name,
						_remoteObject.Projects[i].Tasks[j].LastTime,
						_remoteObject.Projects[i].Tasks[j].NextTime,
						_remoteObject.Projects[i].Tasks[j].Interval,
						_remoteObject.Projects[i].Tasks[j].State,
						"View log"
						);
					dataGridViewTasks.Rows.Add(viewRow);
					// Every loaded task raises ShedulerTaskAdded, so listeners can rebuild after
					// each full reload.
					OnTaskAdded((SchedulerTask)viewRow.Tag);
				}

			}

			// Re-applies sorting after bulk insertion, then updates the wizard's CanNext from the
			// new row count.
			DataGridViewHelper.ReSorting(dataGridViewTasks);
			ReactivateNextButton();

		}

		/// <summary>
		/// Set the ribbon menu states.
		/// </summary>
		/// <param name="info"></param>
		private void UpdateContentandInstallMenu(WizardPageInfo info)
		{
			// When the scheduler is inactive, the install menu gets null projects and CanNext
			// reflects whatever rows the grid still holds.
			if (!SchedulerChecker.IsSchedulerActive())
			{
				InstallMenu.InstallSchedulerFirst(info, null);
				ActivateNextButton(info);
				return;
			}

			// Start is disabled and all other commands are enabled, on the assumption that the
			// service is up.
			SetVisibleButtons(true);


			ClearPanels();
			cbProject.Items.Clear();
			cbProject.Items.Add(States.All);
			cbProject.SelectedIndex = 0;

			// Any failure while loading is only logged. If SetElements throws, ActivateNextButton
			// is skipped and CanNext stays false from SetDefaultButtonState.
			try
			{
				InstallMenu.InstallSchedulerFirst(info, _remoteObject.Projects);
				SetElements();
				ActivateNextButton(info);
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Update the content.
		/// </summary>
		private void UpdateContent()
		{
			// Same reload as at activation, without touching WizardPageInfo; the combobox ends on
			// "All" with the full task list.
			if (!SchedulerChecker.IsSchedulerActive())
				return;

			SetVisibleButtons(true);

			ClearPanels();
			cbProject.Items.Clear();
			cbProject.Items.Add(States.All);
			cbProject.SelectedIndex = 0;

			try
			{
				SetElements();
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Creates schedule tasks
		/// </summary>
		/// <param name="guid">Assigned project unique identifier.</param>
		private void SelectItems(Guid guid)
		{
			// Guid.Empty, which GetSchedulerProjectID returns for "All" or no selection, loads
			// nothing and leaves the grid as it is.
			if (guid == Guid.Empty)
				return;

			// Only the grid is cleared; the combobox keeps its entries and current selection.
			ClearPanels();
			try
			{
				for (int i = 0; i < _remoteObject.Projects.Length; i++)
				{

					// The whole project array is scanned, and tasks are added for each project
					// whose id matches.
					if (_remoteObject.Projects[i].ProjectId != guid)
						continue;

					int tasksLength = _remoteObject.Projects[i].Tasks.Length;


					for (int j = 0; j < tasksLength; j++)
					{
						DataGridViewRow viewRow = new DataGridViewRow();
						viewRow.Tag = _remoteObject.Projects[i].Tasks[j];
						viewRow.CreateCells(dataGridViewTasks,
							Path.GetFileName(_remoteObject.Projects[i].ProjectFilePath),
							_remoteObject.Projects[i].Tasks[j].Name,
							_remoteObject.Projects[i].Tasks[j].LastTime,
							_remoteObject.Projects[i].Tasks[j].NextTime,
							_remoteObject.Projects[i].Tasks[j].Interval,
							_remoteObject.Projects[i].Tasks[j].State,
							"View log"
							);
						dataGridViewTasks.Rows.Add(viewRow);
						OnTaskAdded((SchedulerTask)viewRow.Tag);
					}
				}

				DataGridViewHelper.ReSorting(dataGridViewTasks);
				ReactivateNextButton();
			}
			catch (SocketException ex)
			{
				LogException(ex);
			}
			catch (RemotingException ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Set the visible status for components.
		/// </summary>
		/// <param name="enableServ">Indicates either service is enable or not.</param>
		private void SetVisibleButtons(bool enableServ)
		{
			// Start is the inverse of every other command: true gives disabled Start and enabled
			// Stop, Add, Edit, Delete and project combobox.
			rbtnStartSheduler.Enabled = !enableServ;
			btnStart.Enabled = !enableServ;
			SetVisibleButtonsPartial(enableServ);
		}

		/// <summary>
		/// Set the parameter elements visible property with -- true.
		/// </summary>
		/// <param name="enableServ">Indicates either service is enable or not.</param>
		private void SetVisibleButtonsPartial(bool enableServ)
		{

			// Sets every command except Start to the flag; the timer's not-installed branch uses
			// this to disable everything.
			rbtnStopSheduler.Enabled = enableServ;
			rbntNewShedulerTask.Enabled = enableServ;
			rbntDeleteShedulerTask.Enabled = enableServ;
			rbntEditShedulerTask.Enabled = enableServ;
			cbProject.Enabled = enableServ;
			btnStop.Enabled = enableServ;
			btnAdd.Enabled = enableServ;
			bntEdit.Enabled = enableServ;
			btnDelete.Enabled = enableServ;
		}

		/// <summary>
		/// Occurs when selection change commits.
		/// </summary>
		private void cbProject_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Fires on user selection and is also called directly by ProjectDeleted; a null
			// selection is ignored.
			object selectedItem = cbProject.SelectedItem;
			if (selectedItem == null)
				return;

			// "All" is matched by its text and reloads every project; a ProjectWraper filters the
			// grid to that project's tasks.
			if (cbProject.SelectedItem.ToString() == States.All)
			{
				UpdateContent();
				return;
			}

			if (!(selectedItem is ProjectWraper))
				return;

			SelectItems((selectedItem as ProjectWraper).ProjectId);
		}

		/// <summary>
		/// Clears the panels.
		/// </summary>
		private void ClearPanels()
		{
			(_serviceProvider as SyvaRexApplication).SchedulerUIManager.LeftPane.InitMainTreeView();
			// Callers refill the grid right after this and re-raise ShedulerTaskAdded for each row
			// they add.
			dataGridViewTasks.Rows.Clear();
		}

		/// <summary>
		/// Occurs when timer ticks.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{

			// Runs every 1000 ms; the previous controller is disposed before a new one reads the
			// service state.
			if (_controller != null) _controller.Dispose();
			_controller = new SchedulerController();
			// With no service installed, every command including Start is disabled and the status
			// memory is left untouched.
			if (!_controller.ServiceInstalled)
			{
				rbtnStartSheduler.Enabled = false;
				btnStart.Enabled = false;
				
				SetVisibleButtonsPartial(false);

				cbProject.Enabled = false;
				return;
			}

			// Only Stopped and Running are handled; pending or paused states leave the UI and
			// _status unchanged until a later tick.
			switch (_controller.ServiceControllerStatus)
			{
				case ServiceControllerStatus.Stopped:
					// While the service is stopped, the grid and combobox are reset on every tick,
					// so the page stays empty.
					ClearPanels();
					cbProject.Items.Clear();
					cbProject.Items.Add(States.All);
					cbProject.SelectedIndex = 0;
					SetVisibleButtons(false);

					// A Running-to-Stopped change is handled once: events are dropped and, if the
					// scheduler page is showing, the wizard reloads it.
					if (_status == ServiceControllerStatus.Running)
					{
						_isEventsActive = false;
						IUIStateService state = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
						RemoveEvents();
						if (state.CurrentState.StateName == States.Scheduler)
						{
							_wizard.SetPage(States.Scheduler);
						}
					}
					// Recording Stopped makes the next Running tick re-attach events and reload.
					_status = ServiceControllerStatus.Stopped;
					break;
				case ServiceControllerStatus.Running:

					// Commands are enabled on every Running tick.
					SetVisibleButtons(true);

					// the service manager reports Running before the service answers: retry until it does
					if (_status == ServiceControllerStatus.Stopped || !_isEventsActive)
					{
						// Trace: stopped, then started. The first Running tick sees _status
						// Stopped, so it calls AddEvents and UpdateContent and stores Running.
						// Later ticks skip the reload once _isEventsActive is true.
						AddEvents();
						UpdateContent();
					}

					_status = ServiceControllerStatus.Running;
					break;
			}
		}

		/// <summary>
		/// Occurs when cuurent cell content is clicked.
		/// </summary>
		private void dataGridViewTasks_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Guards against no current row, header clicks (RowIndex -1) and rows without a task.
			if (dataGridViewTasks.CurrentRow == null)
				return;

			if (e == null)
				return;

			if (e.RowIndex == -1)
				return;

			if (!(dataGridViewTasks.CurrentRow.Tag is SchedulerTask))
				return;

			// это колонка линка

			if (e.ColumnIndex != 6)
				return;

			// The log is looked up for the current row's task, taken from CurrentRow rather than
			// e.RowIndex.
			Guid taskId = (dataGridViewTasks.CurrentRow.Tag as SchedulerTask).TaskID;
			List<LogMes> list = new List<LogMes>();
			// A socket failure is swallowed, so the viewer opens with an empty list.
			try
			{
				list = (_serviceProvider as SyvaRexApplication).LogKeper.GetMailBoxLog(taskId);
			}
			catch (SocketException)
			{
			}
			LoggerViewWraper loggerView = new LoggerViewWraper();
			loggerView.List = list;
			loggerView.MailBox = taskId;
			IUIStateService irequest = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
			// The wrapped log is handed to the current UI state's DoEdit, which decides how to
			// show it.
			irequest.CurrentState.DoEdit(loggerView);
		}

		/// <summary>
		/// Occurs when current cell is double-clicked.
		/// </summary>
		private void dataGridViewTasks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header double-clicks are ignored; the edit then acts on the current row.
			if (e.RowIndex == -1)
				return;

			EditScheduleTaskPredFinal("Edit Task");
		}

		#region Button event handlers

		/// <summary>
		/// Occurs when new scheduler task is activated.
		/// </summary>
		private void rbntNewShedulerTask_Activate(object sender, EventArgs e)
		{
			// Ribbon Add goes through the same licence relay and mailbox check as the form's Add
			// button.
			AddScheduleTaskPredFinal();
		}

		/// <summary>
		/// Occurs when edit scheduler task is activated.
		/// </summary>
		private void rbntEditShedulerTask_Activate(object sender, EventArgs e)
		{
			EditScheduleTaskPredFinal("Edit Task");
		}

		/// <summary>
		/// Occurs when delete scheduler task is activated.
		/// </summary>
		private void rbntDeleteShedulerTask_Activate(object sender, EventArgs e)
		{
			DeleteScheduleTaskPredFinal("Delete Task");
		}

		/// <summary>
		/// Gets scheduler project id.
		/// </summary>
		private Guid GetSchedulerProjectID()
		{
			// Returns the filtered project's id, or Guid.Empty when nothing, "All" or a
			// non-wrapper is selected. DeleteScheduleTask uses it to tell whether the emptied
			// project is the one on screen.
			Guid schedulerProjectID = Guid.Empty;
			object selectedItem = cbProject.SelectedItem;
			if (selectedItem == null)
				return schedulerProjectID;

			if (cbProject.SelectedItem.ToString() == States.All)
				return schedulerProjectID;

			ProjectWraper project = selectedItem as ProjectWraper;
			if (project == null)
				return schedulerProjectID;

			return project.ProjectId;
		}

		/// <summary>
		/// Starts scheduler
		/// </summary>
		/// <param name="actionType">Specifies type action: either start or stop service.</param>
		private static bool SchedulerAction(string actionType)
		{
			// Runs a helper executable from the application base directory, with "Start" or "Stop"
			// as its argument, through the shell and with a hidden window.
			ProcessStartInfo proc = new ProcessStartInfo();
			proc.UseShellExecute = true;
		    proc.WindowStyle = ProcessWindowStyle.Hidden;
			proc.WorkingDirectory = Environment.CurrentDirectory;
            proc.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rensalio.SchedullerServiceUACStarter.exe");

			proc.Arguments = actionType;
			try
			{
				// Blocks the UI thread until the helper exits; exit code 0 counts as success, and
				// anything else as failure.
				using (Process p = System.Diagnostics.Process.Start(proc))
				{
					p.WaitForExit();
					return p.ExitCode == 0;
				}
			}
			catch (System.ComponentModel.Win32Exception )
			{
				return false;
			}

		}

		/// <summary>
		/// Starts scheduler
		/// </summary>
		private void StartSheduler()
		{
			// On success, events are attached and the page reloads. If the scheduler is not yet
			// active, AddEvents returns early and the timer attaches them later.
			if (SchedulerAction("Start"))
			{
				AddEvents();
				_wizard.SetPage(States.Scheduler);
			}
			else
				MessageBox.Show("Service haven't been started", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Stops scheduler
		/// </summary>
		private void StopScheduler()
		{
			// Events are detached before the stop request, so they stay detached even if the stop
			// fails; the timer's Running branch then re-attaches them because _isEventsActive is
			// false.
			RemoveEvents();
			if (!SchedulerAction("Stop"))
				MessageBox.Show("Service haven't been stoped", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void rbtnStartSheduler_Activate(object sender, EventArgs e)
		{
			// Start goes through the administrator check in StartServicePredFinal.
			StartServicePredFinal();
		}

		private void rbtnStopSheduler_Activate(object sender, EventArgs e)
		{
			// Stop goes through the administrator check in StopServicePrefFinal.
			StopServicePrefFinal();
		}

		#endregion



		/// <summary>
		/// Checks that the current row of the data grid view is a scheduler task.
		/// </summary>
		private bool IsSchedulerTask()
		{
			// The same test as CurrentAvailable: a current row must exist and its Tag must be a
			// SchedulerTask.
			if (dataGridViewTasks.CurrentRow == null)
				return false;
			if (!(dataGridViewTasks.CurrentRow.Tag is SchedulerTask))
				return false;
			return true;
		}

		/// <summary>
		/// Occurs when a scheduler task item is selected.
		/// </summary>
		private void OnItemSelected(object task)
		{
			// The handler is copied to a local first, so a concurrent unsubscribe between the null
			// check and the call cannot leave a null delegate.
			EventHandler<ItemEventArgs> taskSelect = _taskSelect;
			if (taskSelect != null)
				taskSelect(this, new ItemEventArgs(task));
		}

		/// <summary>
		/// Occurs when new task is added.
		/// </summary>
		private void tsmiAdd_Click(object sender, System.EventArgs e)
		{
			// The empty-area Add item calls AddNewScheduleTask directly, skipping the licence
			// relay that the Add buttons send first.
			AddNewScheduleTask();
		}

		/// <summary>
		/// Occurs when task is edited.
		/// </summary>
		private void editToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Acts on the right-clicked row saved by dataGridViewTasks_CellMouseClick.
			EditSceduleTask(_selectedRow.Tag as SchedulerTask);
		}

		/// <summary>
		/// Occurs when task is deleted.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Confirmation comes first, then the right-clicked row's task is deleted.
			if (!UserApprove.UserApproveDelete("Are you sure you want to delete shedule task?"))
				return;

			DeleteScheduleTaskPredFinal(_selectedRow.Tag as SchedulerTask);
		}

		/// <summary>
		/// Occurs when mouse buttons is up.
		/// </summary>
		private void dataGridViewTasks_MouseUp(object sender, MouseEventArgs e)
		{
			// Context menus are offered only while the scheduler is active.
			if (!SchedulerChecker.IsSchedulerActive())
				return;

			//Context menu
			if (e.Button == MouseButtons.Right)
			{
				DataGridView.HitTestInfo info = dataGridViewTasks.HitTest(e.X, e.Y);
				// Only a right-click on blank grid area shows the Add menu; right-clicks on cells
				// are handled by CellMouseClick.
				if (info.Type == DataGridViewHitTestType.None)
				{
					// диалог добавления предоставлен на случай, если пользователь имеет 0 строк, но хотел бы добавить новые.
					cmsSchedulers.Show(dataGridViewTasks, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Occurs when clicked cell of the data grid view.
		/// </summary>
		private void dataGridViewTasks_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Only right-clicks on real cells count; header clicks with index -1 are ignored.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				if (e.Button == MouseButtons.Right)
				{
					//Select row
					dataGridViewTasks.CurrentCell = dataGridViewTasks.Rows[e.RowIndex].Cells[e.ColumnIndex];
					dataGridViewTasks.Rows[e.RowIndex].Selected = true;
					_selectedRow = dataGridViewTasks.Rows[e.RowIndex];
					// e.X and e.Y are relative to the cell. A cell displayed at (130, 40), clicked
					// at (5, 3), places the menu at (135, 43).
					Rectangle rect = dataGridViewTasks.GetCellDisplayRectangle(e.ColumnIndex, dataGridViewTasks.SelectedRows[0].Index, true);
					cmsScheduler.Show((Control)sender, rect.X + e.X, rect.Y + e.Y);
				}
		}

		/// <summary>
		/// Adds new scheduler task
		/// </summary>
		private void AddNewScheduleTask()
		{
			// Adding requires at least one mailbox in the PopMonger mailbox service; otherwise the
			// user is told and the page stays put.
			PopmongerUIManager manager = (_serviceProvider as SyvaRexApplication).GetManager(typeof(PopmongerUIManager)) as PopmongerUIManager;
			if (manager.PopMonger.MailboxService.Mailboxes.Count == 0)
			{
				MessageBox.Show("Mailboxes not found. Add mailbox first in inbound panel.",
						"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Navigation to the task page does the actual adding; no row is created here.
			_wizard.SetPage(States.SchedulerTask);
		}

		/// <summary>
		/// Edit the specified scheduler task.
		/// </summary>
		/// <param name="task">The Rensalio.Scheduler.SchedulerTask object</param>
		private void EditSceduleTask(SchedulerTask task)
		{
			// A null task, such as a row without a task Tag, is ignored; otherwise the current UI
			// state's DoEdit opens the task.
			if (task == null)
				return;

			IUIStateService irequest = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

			irequest.CurrentState.DoEdit(task);
		}

		/// <summary>
		/// Deletes the specified scheduler task.
		/// </summary>
		/// <param name="task">Scheduler task for deleting.</param>
		private void DeleteScheduleTask(SchedulerTask task)
		{
			// A null task is ignored; otherwise the row is found by Tag equality with the given
			// task.
			if (task == null)
				return;

			foreach (DataGridViewRow row in dataGridViewTasks.Rows)
			{
				if (row.Tag.Equals(task))
				{
					try
					{
						// The task is removed on the service first, and then the project's
						// remaining tasks are queried.
						_remoteObject.RemoveTask(task);

						// должно поставить все таски, относящиеся к удаляемому проекту.
						var tasks = _remoteObject.GetTasks(task.ProjectID);
						// If the emptied project is the current filter, the project is removed and
						// the whole view reloads on "All". This path returns before OnTaskDeleted.
						if (tasks.Length == 0 && GetSchedulerProjectID() == task.ProjectID)
						{
							_remoteObject.RemoveProject(task.ProjectID);
							UpdateContent();
							return;
						}
						// Otherwise an emptied project is removed on the service, and its combobox
						// entry is dropped while the current selection is kept.
						if(tasks.Length == 0)
						{
							_remoteObject.RemoveProject(task.ProjectID);
							for (int i = 0; i < cbProject.Items.Count; i++)
							{
								if (cbProject.Items[i] is ProjectWraper)
								{
									var projectWraper = cbProject.Items[i] as ProjectWraper;
									if (projectWraper.ProjectId == task.ProjectID)
									{
										cbProject.Items.Remove(projectWraper);
										break;
									}
								}

							}
							
						}
						// Returning right after Rows.Remove keeps the foreach from continuing over
						// the modified collection.
						dataGridViewTasks.Rows.Remove(row);
						ReactivateNextButton();
					}
					catch (SocketException)
					{
						// A lost connection disables all commands except Start and skips the
						// deleted event.
						SetVisibleButtons(false);
						return;
					}
					catch (RemotingException)
					{
						SetVisibleButtons(false);
						return;
					}
					// ShedulerTaskDeleted fires only after the remote removal and row removal both
					// succeeded.
					OnTaskDeleted(task);
					return;
				}
			}
		}

		private void AddScheduleTaskPredFinal()
		{
			// A licence notification is relayed to the remote object before navigating; this
			// relies on _repeater having been created by AddEvents.
			_repeater.RepeatLicenseEvent(new object(), EventArgs.Empty);
			AddNewScheduleTask();
		}

		private void EditScheduleTaskPredFinal(string buttonName)
		{
			// buttonName only appears in the prompt, so ribbon and form buttons can name
			// themselves.
			if (!IsSchedulerTask())
			{
				MessageBox.Show("Please select a sheduler task to edit before clicking the '"
						+ buttonName + "' button.",
						"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			EditSceduleTask(dataGridViewTasks.CurrentRow.Tag as SchedulerTask);
		}

		private void DeleteScheduleTaskPredFinal(string buttonName)
		{
			if (!IsSchedulerTask())
			{
				MessageBox.Show("Please select a sheduler task to delete before clicking the '"
					+ buttonName + "' button.",
					"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The user confirms before deletion; declining leaves everything unchanged.
			if (!UserApprove.UserApproveDelete("Are you sure you want to delete shedule task?"))
				return;
			// The argument is typed SchedulerTask, so this resolves to the task overload, not back
			// to this string overload.
			DeleteScheduleTaskPredFinal(dataGridViewTasks.CurrentRow.Tag as SchedulerTask);
		}

		private void StopServicePrefFinal()
		{
			// On Vista or later the stop goes ahead without an administrator check here; earlier
			// systems require the current user to be an administrator.
			if (VistaHelper.IsRunningVistaOrLater())
			{
				StopScheduler();
				return;
			}
			if (VistaHelper.IsAdministrator())
			{
				StopScheduler();
				return;
			}
			MessageBox.Show("The service can not be stopped. Administrator rights are required!",
					"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void StartServicePredFinal()
		{
			// Same rule as stopping: no check on Vista or later, and administrator rights
			// otherwise.
			if (VistaHelper.IsRunningVistaOrLater())
			{
				StartSheduler();
				return;
			}
			if (VistaHelper.IsAdministrator())
			{
				StartSheduler();
				return;
			}
			MessageBox.Show("Administrator rights are required", "Information",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Deletes the specified scheduler task.
		/// </summary>
		/// <param name="task">Task for deleting.</param>
		private void DeleteScheduleTaskPredFinal(SchedulerTask task)
		{
			// Thin wrapper: no confirmation or selection check happens at this level.
			DeleteScheduleTask(task);
		}

		/// <summary>
		/// Occurs when license changes.
		/// </summary>
		public void OnLicenceChange(object sender, EventArgs e)
		{
			// Public hook for licence changes; it is silently ignored until AddEvents has created
			// the repeater.
			if (_repeater != null)
				_repeater.RepeatLicenseEvent(new object(), EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when the delete scheduler task item is deleted.
		/// </summary>
		public void leftPane_ShedulerTaskDeleted(object sender, SchedulerTaskEventArgs e)
		{
			// Deletion requested from the left pane runs without a confirmation prompt.
			DeleteScheduleTask(e.SchedulerTask);
		}

		/// <summary>
		/// Occurs when a scheduler task item is deleted.
		/// </summary>
		/// <param name="task">Task is deleted.</param>
		private void OnTaskDeleted(SchedulerTask task)
		{
			// Same copy-then-invoke pattern as OnItemSelected.
			EventHandler<SchedulerTaskEventArgs> taskDeleted = _shedulerTaskDeleted;
			if (taskDeleted != null)
				taskDeleted(this, new SchedulerTaskEventArgs(task));
		}

		/// <summary>
		/// Occurs when a scheduler task item is added.
		/// </summary>
		/// <param name="task">Task is added.</param>
		private void OnTaskAdded(SchedulerTask task)
		{
			// Raised once per row loaded by SetElements or SelectItems.
			EventHandler<SchedulerTaskEventArgs> taskAdded = _shedulerTaskAdded;
			if (taskAdded != null)
				taskAdded(this, new SchedulerTaskEventArgs(task));
		}

		/// <summary>
		/// Logs an exception.
		/// </summary>
		/// <param name="ex">Exception is logged.</param>
		private void LogException(Exception ex)
		{
			// Missing logger service or logger means the exception is dropped; only its message is
			// written, as a fundamental error.
			ILoggerService srv = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
			if (srv == null)
				return;
			ILogger logger = srv.GetLogger();
			if (logger == null)
				return;
			logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message));
		}

		/// <summary>
		/// Checks that the current row of the data grid view is a scheduler task.
		/// </summary>
		private bool CurrentAvailable()
		{
			// Used by NextAction; same conditions as IsSchedulerTask.
			if (dataGridViewTasks.CurrentRow == null)
				return false;
			if (!(dataGridViewTasks.CurrentRow.Tag is SchedulerTask))
				return false;
			return true;
		}

		/// <summary>
		/// Activates next button.
		/// </summary>
		/// <param name="info">Wizard is used for next button enabling.</param>
		private void ActivateNextButton(WizardPageInfo info)
		{
			// Used during activation, when the flag is written into WizardPageInfo rather than to
			// the wizard.
			info.CanNext = dataGridViewTasks.RowCount > 0;
		}

		/// <summary>
		/// Activates the next button.
		/// </summary>
		private void ReactivateNextButton()
		{
			// Used after activation to update the live wizard directly: an empty grid disables
			// Next, and one or more rows enable it.
			_wizard.CanNext = dataGridViewTasks.RowCount > 0;
		}

		#endregion



		private void SchedulerWizardPage_Load(object sender, EventArgs e)
		{
			// this elements initialization must made in load event
			Bitmap startImage = new Bitmap(rbtnStartSheduler.Image);
			// The shield is built at half the Start image's size, for example 16×16 for a 32×32
			// image, and reused for the Stop image.
			Bitmap shield = DemoApplication.UacHelper.GetUacShieldImage2(rbtnStartSheduler.Image.Width / 2, rbtnStartSheduler.Image.Height / 2);
			DemoApplication.UacHelper.DrawImage(shield, startImage);
			// New bitmaps replace the ribbon images, so the shield is drawn onto copies.
			rbtnStartSheduler.Image = startImage;

			Bitmap stopImage = new Bitmap(rbtnStopSheduler.Image);
			DemoApplication.UacHelper.DrawImage(shield, stopImage);
			rbtnStopSheduler.Image = stopImage;
		}

		/// <summary>
		/// Scrolls the combobox into view inside the splitter panel three parents above the wizard.
		/// If that chain is missing or is not a SplitterPanel, the resulting NullReferenceException
		/// is swallowed.
		/// </summary>
		void cbProject_DropDown(object sender, EventArgs e)
		{
			try
			{
				((_wizard.Parent.Parent.Parent) as SplitterPanel).ScrollControlIntoView(cbProject);
			}
			catch (NullReferenceException)
			{
			}
		}
		#region IObjectEditor Members

		public string WizardEntityName
		{
			// No entity name is reported to the object editor.
			get { return null; }
		}

		#endregion

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Form buttons mirror the ribbon handlers, but pass shorter names for the selection
			// prompts.
			AddScheduleTaskPredFinal();
		}

		private void bntEdit_Click(object sender, EventArgs e)
		{
			EditScheduleTaskPredFinal("Edit");
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteScheduleTaskPredFinal("Delete");
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			StopServicePrefFinal();
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			StartServicePredFinal();
		}

		#region Event catch methods

		public void OnStopEventCatch(object sender, EventArgs e)
		{
			// External stop request: it goes straight to StopScheduler, with no administrator
			// check.
			StopScheduler();
		}

		public void OnAddNewTaskEventCatch(object sender, EventArgs e)
		{
			// External add request: it takes the same licence relay and mailbox check as the Add
			// buttons.
			AddScheduleTaskPredFinal();
		}

		public void OnDeleteTaskEventCatch(object sender, SchedulerTaskEventArgs e)
		{
			// External delete request: no confirmation, and a null task is ignored by
			// DeleteScheduleTask.
			DeleteScheduleTask(e.SchedulerTask);
		}

		#endregion
	}
}
