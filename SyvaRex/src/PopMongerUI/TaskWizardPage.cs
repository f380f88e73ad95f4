/*
 * Edits one mail-checking task inside a wizard: its name, the skip-remaining-tasks flag, whether
 * any or all filters must match, and ordered lists of filters and actions. The wizard host calls
 * Activate to reset the page and rebuild its ribbon chunks and menus. Show, or Activate with a
 * CheckMailTask as the wizard's current object, loads a task into the controls through
 * UpdateContent. Reordering and deleting go straight through the mailbox service and then reload
 * the lists from the task. Adding or editing a filter or action instead hands a wrapper object to
 * the wizard, and Apply validates the name and then adds or changes the task depending on the
 * _edit flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Divelements.SandRibbon;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.ProjectSettings;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Helpers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Properties;
using SyvaRex.Resources;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    /// <summary>
    /// Implements IWizardItem for page navigation (Activate, NextAction, BackAction, Apply,
    /// Deactivate) and IObjectEditor for loading a task through Show. The ribbon chunks built here
    /// are attached to the WizardPageInfo again on each activation.
    /// </summary>
    public class TaskWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Container that owns the error provider and the tooltip, so both are released when
        /// Dispose runs with disposing set to true.
        /// </summary>
        private IContainer components = null;

        #region Constructors

        /// <summary>
        /// The ribbon buttons must exist before Activate runs, because UpdateAndFixRibbon adds them
        /// to the chunks. The provider is cast to SyvaRexApplication in GetMailboxService, so every
        /// mailbox operation needs it to be that type.
        /// </summary>
        public TaskWizardPage(IServiceProvider provider)
        {
            InitializeComponent();       
            InitializeRibbon();

            _serviceProvider = provider;
        }

        #endregion
                
        #region Protected methods

        /// <summary>
        /// Only the designer container is disposed here; the ribbon chunks and ribbon buttons are
        /// not added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Implementation of Component Designers generated code

        /// <summary>
        /// Lays out the task name box (at most 500 characters), the skip checkbox, and a tab
        /// control with a Filters page and an Actions page, each holding Add/Edit/Delete buttons,
        /// an item list and Up/Down buttons. "Any filter matches" starts checked. Only the Any
        /// radio button has a CheckedChanged handler, but both radio buttons share one container,
        /// so checking All unchecks Any and still reaches ChangeAvailableState.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelTaskName = new System.Windows.Forms.Label();
            this.textBoxTaskName = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFilters = new System.Windows.Forms.TabPage();
            this.linkLabelFilters = new System.Windows.Forms.LinkLabel();
            this.radioButtonAllFilter = new System.Windows.Forms.RadioButton();
            this.radioButtonAnyFilter = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonDownFilter = new System.Windows.Forms.Button();
            this.buttonUpFilter = new System.Windows.Forms.Button();
            this.FilterList = new System.Windows.Forms.ListBox();
            this.buttonDeleteFilter = new System.Windows.Forms.Button();
            this.buttonEditFilter = new System.Windows.Forms.Button();
            this.buttonAddFilter = new System.Windows.Forms.Button();
            this.tabPageAction = new System.Windows.Forms.TabPage();
            this.linkLabelActions = new System.Windows.Forms.LinkLabel();
            this.buttonDownAction = new System.Windows.Forms.Button();
            this.buttonUpAction = new System.Windows.Forms.Button();
            this.ActionList = new System.Windows.Forms.ListBox();
            this.buttonDeleteAction = new System.Windows.Forms.Button();
            this.buttonEditAction = new System.Windows.Forms.Button();
            this.buttonAddAction = new System.Windows.Forms.Button();
            this.errorProvider = new ErrorProviderFixed(this.components);
            this.cbSkipTasks = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageFilters.SuspendLayout();
            this.tabPageAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTaskName
            // 
            this.labelTaskName.AutoSize = true;
            this.labelTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTaskName.Location = new System.Drawing.Point(20, 15);
            this.labelTaskName.Name = "labelTaskName";
            this.labelTaskName.Size = new System.Drawing.Size(89, 17);
            this.labelTaskName.TabIndex = 0;
            this.labelTaskName.Text = "Task Name";
            // 
            // textBoxTaskName
            // 
            this.textBoxTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxTaskName.Location = new System.Drawing.Point(115, 15);
            this.textBoxTaskName.MaxLength = 500;
            this.textBoxTaskName.Name = "textBoxTaskName";
            this.textBoxTaskName.Size = new System.Drawing.Size(328, 22);
            this.textBoxTaskName.TabIndex = 1;
            this.textBoxTaskName.TextChanged += new System.EventHandler(this.textBoxTaskName_TextChanged);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageFilters);
            this.tabControl.Controls.Add(this.tabPageAction);
            this.tabControl.Location = new System.Drawing.Point(23, 66);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(508, 343);
            this.tabControl.TabIndex = 2;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageFilters
            // 
            this.tabPageFilters.Controls.Add(this.linkLabelFilters);
            this.tabPageFilters.Controls.Add(this.radioButtonAllFilter);
            this.tabPageFilters.Controls.Add(this.radioButtonAnyFilter);
            this.tabPageFilters.Controls.Add(this.label1);
            this.tabPageFilters.Controls.Add(this.buttonDownFilter);
            this.tabPageFilters.Controls.Add(this.buttonUpFilter);
            this.tabPageFilters.Controls.Add(this.FilterList);
            this.tabPageFilters.Controls.Add(this.buttonDeleteFilter);
            this.tabPageFilters.Controls.Add(this.buttonEditFilter);
            this.tabPageFilters.Controls.Add(this.buttonAddFilter);
            this.tabPageFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageFilters.Location = new System.Drawing.Point(4, 22);
            this.tabPageFilters.Name = "tabPageFilters";
            this.tabPageFilters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFilters.Size = new System.Drawing.Size(500, 317);
            this.tabPageFilters.TabIndex = 0;
            this.tabPageFilters.Text = "Filters";
            this.tabPageFilters.UseVisualStyleBackColor = true;
            // 
            // linkLabelFilters
            // 
            this.linkLabelFilters.AutoSize = true;
            this.linkLabelFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabelFilters.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelFilters.LinkColor = System.Drawing.Color.Black;
            this.linkLabelFilters.Location = new System.Drawing.Point(250, 19);
            this.linkLabelFilters.Name = "linkLabelFilters";
            this.linkLabelFilters.Size = new System.Drawing.Size(92, 13);
            this.linkLabelFilters.TabIndex = 9;
            this.linkLabelFilters.TabStop = true;
            this.linkLabelFilters.Text = "Filters Online Help";
            this.linkLabelFilters.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFilters_LinkClicked);
            // 
            // radioButtonAllFilter
            // 
            this.radioButtonAllFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonAllFilter.AutoSize = true;
            this.radioButtonAllFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.245F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonAllFilter.Location = new System.Drawing.Point(88, 294);
            this.radioButtonAllFilter.Name = "radioButtonAllFilter";
            this.radioButtonAllFilter.Size = new System.Drawing.Size(95, 17);
            this.radioButtonAllFilter.TabIndex = 8;
            this.radioButtonAllFilter.Text = "All filters match";
            this.radioButtonAllFilter.UseVisualStyleBackColor = true;
            // 
            // radioButtonAnyFilter
            // 
            this.radioButtonAnyFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonAnyFilter.AutoSize = true;
            this.radioButtonAnyFilter.Checked = true;
            this.radioButtonAnyFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButtonAnyFilter.Location = new System.Drawing.Point(88, 275);
            this.radioButtonAnyFilter.Name = "radioButtonAnyFilter";
            this.radioButtonAnyFilter.Size = new System.Drawing.Size(108, 17);
            this.radioButtonAnyFilter.TabIndex = 7;
            this.radioButtonAnyFilter.TabStop = true;
            this.radioButtonAnyFilter.Text = "Any filter matches";
            this.radioButtonAnyFilter.UseVisualStyleBackColor = true;
            this.radioButtonAnyFilter.CheckedChanged += new System.EventHandler(this.radioButtonAnyFilter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(11, 275);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Perform task if";
            // 
            // buttonDownFilter
            // 
            this.buttonDownFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDownFilter.Location = new System.Drawing.Point(434, 69);
            this.buttonDownFilter.Name = "buttonDownFilter";
            this.buttonDownFilter.Size = new System.Drawing.Size(56, 21);
            this.buttonDownFilter.TabIndex = 5;
            this.buttonDownFilter.Text = "Down";
            this.buttonDownFilter.UseVisualStyleBackColor = true;
            this.buttonDownFilter.Click += new System.EventHandler(this.buttonDownFilter_Click);
            // 
            // buttonUpFilter
            // 
            this.buttonUpFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonUpFilter.Location = new System.Drawing.Point(434, 42);
            this.buttonUpFilter.Name = "buttonUpFilter";
            this.buttonUpFilter.Size = new System.Drawing.Size(56, 21);
            this.buttonUpFilter.TabIndex = 4;
            this.buttonUpFilter.Text = "Up";
            this.buttonUpFilter.UseVisualStyleBackColor = true;
            this.buttonUpFilter.Click += new System.EventHandler(this.buttonUpFilter_Click);
            // 
            // FilterList
            // 
            this.FilterList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FilterList.FormattingEnabled = true;
            this.FilterList.Location = new System.Drawing.Point(7, 42);
            this.FilterList.Name = "FilterList";
            this.FilterList.Size = new System.Drawing.Size(412, 212);
            this.FilterList.TabIndex = 3;
            this.FilterList.SelectedIndexChanged += new System.EventHandler(this.FilterList_SelectedIndexChanged);
            this.FilterList.DoubleClick += new System.EventHandler(this.FilterList_DoubleClick);
            // 
            // buttonDeleteFilter
            // 
            this.buttonDeleteFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDeleteFilter.Location = new System.Drawing.Point(169, 15);
            this.buttonDeleteFilter.Name = "buttonDeleteFilter";
            this.buttonDeleteFilter.Size = new System.Drawing.Size(75, 21);
            this.buttonDeleteFilter.TabIndex = 2;
            this.buttonDeleteFilter.Text = "Delete";
            this.buttonDeleteFilter.UseVisualStyleBackColor = true;
            this.buttonDeleteFilter.Click += new System.EventHandler(this.buttonDeleteFilter_Click);
            // 
            // buttonEditFilter
            // 
            this.buttonEditFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonEditFilter.Location = new System.Drawing.Point(88, 15);
            this.buttonEditFilter.Name = "buttonEditFilter";
            this.buttonEditFilter.Size = new System.Drawing.Size(75, 21);
            this.buttonEditFilter.TabIndex = 1;
            this.buttonEditFilter.Text = "Edit";
            this.buttonEditFilter.UseVisualStyleBackColor = true;
            this.buttonEditFilter.Click += new System.EventHandler(this.buttonEditFilter_Click);
            // 
            // buttonAddFilter
            // 
            this.buttonAddFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonAddFilter.Location = new System.Drawing.Point(7, 15);
            this.buttonAddFilter.Name = "buttonAddFilter";
            this.buttonAddFilter.Size = new System.Drawing.Size(75, 21);
            this.buttonAddFilter.TabIndex = 0;
            this.buttonAddFilter.Text = "Add";
            this.buttonAddFilter.UseVisualStyleBackColor = true;
            this.buttonAddFilter.Click += new System.EventHandler(this.buttonAddFilter_Click);
            // 
            // tabPageAction
            // 
            this.tabPageAction.Controls.Add(this.linkLabelActions);
            this.tabPageAction.Controls.Add(this.buttonDownAction);
            this.tabPageAction.Controls.Add(this.buttonUpAction);
            this.tabPageAction.Controls.Add(this.ActionList);
            this.tabPageAction.Controls.Add(this.buttonDeleteAction);
            this.tabPageAction.Controls.Add(this.buttonEditAction);
            this.tabPageAction.Controls.Add(this.buttonAddAction);
            this.tabPageAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageAction.Location = new System.Drawing.Point(4, 22);
            this.tabPageAction.Name = "tabPageAction";
            this.tabPageAction.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAction.Size = new System.Drawing.Size(500, 317);
            this.tabPageAction.TabIndex = 1;
            this.tabPageAction.Text = "Actions";
            this.tabPageAction.UseVisualStyleBackColor = true;
            // 
            // linkLabelActions
            // 
            this.linkLabelActions.AutoSize = true;
            this.linkLabelActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabelActions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelActions.LinkColor = System.Drawing.Color.Black;
            this.linkLabelActions.Location = new System.Drawing.Point(250, 19);
            this.linkLabelActions.Name = "linkLabelActions";
            this.linkLabelActions.Size = new System.Drawing.Size(100, 13);
            this.linkLabelActions.TabIndex = 15;
            this.linkLabelActions.TabStop = true;
            this.linkLabelActions.Text = "Actions Online Help";
            this.linkLabelActions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelActions_LinkClicked);
            // 
            // buttonDownAction
            // 
            this.buttonDownAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDownAction.Location = new System.Drawing.Point(434, 69);
            this.buttonDownAction.Name = "buttonDownAction";
            this.buttonDownAction.Size = new System.Drawing.Size(56, 21);
            this.buttonDownAction.TabIndex = 14;
            this.buttonDownAction.Text = "Down";
            this.buttonDownAction.UseVisualStyleBackColor = true;
            this.buttonDownAction.Click += new System.EventHandler(this.buttonDownAction_Click);
            // 
            // buttonUpAction
            // 
            this.buttonUpAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonUpAction.Location = new System.Drawing.Point(434, 42);
            this.buttonUpAction.Name = "buttonUpAction";
            this.buttonUpAction.Size = new System.Drawing.Size(56, 21);
            this.buttonUpAction.TabIndex = 13;
            this.buttonUpAction.Text = "Up";
            this.buttonUpAction.UseVisualStyleBackColor = true;
            this.buttonUpAction.Click += new System.EventHandler(this.buttonUpAction_Click);
            // 
            // ActionList
            // 
            this.ActionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ActionList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActionList.FormattingEnabled = true;
            this.ActionList.Location = new System.Drawing.Point(7, 42);
            this.ActionList.Name = "ActionList";
            this.ActionList.Size = new System.Drawing.Size(412, 264);
            this.ActionList.TabIndex = 12;
            this.ActionList.SelectedIndexChanged += new System.EventHandler(this.ActionList_SelectedIndexChanged);
            this.ActionList.DoubleClick += new System.EventHandler(this.ActionList_DoubleClick);
            // 
            // buttonDeleteAction
            // 
            this.buttonDeleteAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDeleteAction.Location = new System.Drawing.Point(169, 15);
            this.buttonDeleteAction.Name = "buttonDeleteAction";
            this.buttonDeleteAction.Size = new System.Drawing.Size(75, 21);
            this.buttonDeleteAction.TabIndex = 11;
            this.buttonDeleteAction.Text = "Delete";
            this.buttonDeleteAction.UseVisualStyleBackColor = true;
            this.buttonDeleteAction.Click += new System.EventHandler(this.buttonDeleteAction_Click);
            // 
            // buttonEditAction
            // 
            this.buttonEditAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonEditAction.Location = new System.Drawing.Point(88, 15);
            this.buttonEditAction.Name = "buttonEditAction";
            this.buttonEditAction.Size = new System.Drawing.Size(75, 21);
            this.buttonEditAction.TabIndex = 10;
            this.buttonEditAction.Text = "Edit";
            this.buttonEditAction.UseVisualStyleBackColor = true;
            this.buttonEditAction.Click += new System.EventHandler(this.buttonEditAction_Click);
            // 
            // buttonAddAction
            // 
            this.buttonAddAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonAddAction.Location = new System.Drawing.Point(7, 15);
            this.buttonAddAction.Name = "buttonAddAction";
            this.buttonAddAction.Size = new System.Drawing.Size(75, 21);
            this.buttonAddAction.TabIndex = 9;
            this.buttonAddAction.Text = "Add";
            this.buttonAddAction.UseVisualStyleBackColor = true;
            this.buttonAddAction.Click += new System.EventHandler(this.buttonAddAction_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // cbSkipTasks
            // 
            this.cbSkipTasks.AutoSize = true;
            this.cbSkipTasks.Location = new System.Drawing.Point(23, 43);
            this.cbSkipTasks.Name = "cbSkipTasks";
            this.cbSkipTasks.Size = new System.Drawing.Size(123, 17);
            this.cbSkipTasks.TabIndex = 3;
            this.cbSkipTasks.Text = "Skip remaining tasks";
            this.toolTip.SetToolTip(this.cbSkipTasks, "Allow to skip remaining task.");
            this.cbSkipTasks.UseVisualStyleBackColor = true;
            this.cbSkipTasks.CheckedChanged += new System.EventHandler(this.cbSkipTasks_CheckedChanged);
            // 
            // TaskWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSkipTasks);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.textBoxTaskName);
            this.Controls.Add(this.labelTaskName);
            this.Name = "TaskWizardPage";
            this.Size = new System.Drawing.Size(548, 426);
            this.tabControl.ResumeLayout(false);
            this.tabPageFilters.ResumeLayout(false);
            this.tabPageFilters.PerformLayout();
            this.tabPageAction.ResumeLayout(false);
            this.tabPageAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds two ribbon chunks of three buttons each. The ribbon Activate handlers call the
        /// same AddFilter, EditFilter and DeleteFilter helpers (and their action counterparts) as
        /// the on-page buttons, differing only in the button label quoted in prompts.
        /// </summary>
        private void InitializeRibbon()
        {
            // The chunks are created once per page instance; UpdateAndFixRibbon empties and
            // refills them on every activation.
            filterChunk = new RibbonChunk();
            actionChunk = new RibbonChunk();
            rbntNewFilter = new Divelements.SandRibbon.Button();
            rbntNewAction = new Divelements.SandRibbon.Button();
            rbntEditFilter = new Divelements.SandRibbon.Button();
            rbntEditAction = new Divelements.SandRibbon.Button();
            rbntDeleteFilter = new Divelements.SandRibbon.Button();
            rbntDeleteAction = new Divelements.SandRibbon.Button();

            filterChunk.FurtherOptions = false;
            filterChunk.Items.AddRange(new WidgetBase[] { rbntNewFilter, rbntEditFilter, rbntDeleteFilter});
            filterChunk.Text = "Filters";

            actionChunk.FurtherOptions = false;
            actionChunk.Items.AddRange(new WidgetBase[] { rbntNewAction, rbntEditAction, rbntDeleteAction });
            actionChunk.Text = "Actions";


            // Each of the six buttons is set up the same way: a constant Guid, an image from the
            // resources, a label, a small icon with text, a tooltip and an Activate handler.
            rbntNewFilter.Guid = new Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            rbntNewFilter.Image = Resources.Images.AddFilter;
            rbntNewFilter.Text = "Add Filter";
            rbntNewFilter.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntNewFilter.ToolTip = new SuperToolTip("Create a new filter");
            rbntNewFilter.Activate += new EventHandler(rbntNewFilter_Activate);            
            
            rbntEditFilter.Guid = new Guid("d027c25c-2636-411a-acda-3cf857bef312");
            rbntEditFilter.Image = Resources.Images.EditFilter;
            rbntEditFilter.Text = "Edit Filter";
            rbntEditFilter.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntEditFilter.ToolTip = new SuperToolTip("Edit the current filter");
            rbntEditFilter.Activate += new EventHandler(rbntEditFilter_Activate);

            rbntDeleteFilter.Guid = new Guid("d027c25c-2636-411a-acda-3cf857bef317");
            rbntDeleteFilter.Image = Resources.Images.DeleteFilter;
            rbntDeleteFilter.Text = "Delete Filter";
            rbntDeleteFilter.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntDeleteFilter.ToolTip = new SuperToolTip("Delete the current filter");
            rbntDeleteFilter.Activate += new EventHandler(rbntDeleteFilter_Activate);

            rbntNewAction.Guid = new Guid("95E54000-EF14-460a-BB8D-0AF7F9AE01F9");
            rbntNewAction.Image = Resources.Images.AddAction;
            rbntNewAction.Text = "Add Action";
            rbntNewAction.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntNewAction.ToolTip = new SuperToolTip("Create a new action");
            rbntNewAction.Activate += new EventHandler(rbntNewAction_Activate);            

            rbntEditAction.Guid = new Guid("58D68D63-C470-4109-850D-A896EF5DDFE2");
            rbntEditAction.Image = Resources.Images.EditAction;
            rbntEditAction.Text = "Edit Action";
            rbntEditAction.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntEditAction.ToolTip = new SuperToolTip("Edit the current action");
            rbntEditAction.Activate += new EventHandler(rbntEditAction_Activate);

            rbntDeleteAction.Guid = new Guid("3FC55627-CA31-4d80-8C1E-4F02CFE0A6CC");
            rbntDeleteAction.Image = Resources.Images.DeleteAction;
            rbntDeleteAction.Text = "Delete Action";
            rbntDeleteAction.TextContentRelation = TextContentRelation.SmallIconOverflowsToText;
            rbntDeleteAction.ToolTip = new SuperToolTip("Delete the current action");
            rbntDeleteAction.Activate += new EventHandler(rbntDeleteAction_Activate);
        }

        #endregion

        #region Events

        /// <summary>
        /// Explicit accessors over _itemSelect; the event is raised by the two OnItemSelected
        /// overloads, with the task and, from Show, an optional "Filters" or "Actions" path.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelect
        {
            add { _itemSelect += value; }
            remove { _itemSelect -= value; }
        }


        #endregion

        #region IObjectEditor implementation

        /// <summary>
        /// Accepts only a CheckMailTaskWraper; anything else, null included because the is test
        /// fails on null, throws ArgumentException. It makes the wrapped task the wizard's current
        /// object, switches to the Task page and marks the page as editing an existing task. It
        /// then loads the controls and picks the tab according to the wrapper's Type.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is CheckMailTaskWraper))
                throw new ArgumentException("obj hasn't CheckMailTaskWraper type.");

            // The wrapper's Task must not be null, because UpdateContent reads its name, policy
            // and lists directly.
            _task = (obj as CheckMailTaskWraper).Task;

            // _edit and the wizard buttons are set after SetPage. They therefore hold these values
            // from here on, even if the page change runs Activate, whose SetDefaultValues sets
            // _edit back to false.
            _wizard.CurrentObject = _task;
            _wizard.SetPage(States.Task);

            _edit = true;
            // This value is provisional: UpdateContent ends in ReactivateNext, which sets CanNext
            // from the item count of the selected tab.
            _wizard.CanNext = true;
            _wizard.CanApply = false;

            // The controls are filled from the task before UpdateControlsChecking runs, so that
            // call sees the task's values rather than the defaults.
            UpdateContent(_task);
            UpdateControlsChecking();
          
            // The Filter and Action cases select their tab, call ForceReSelect, select the first
            // item if there is one, and raise ItemSelect with a path. The Task case selects the
            // Filters tab and raises ItemSelect without a path.
            switch ((obj as CheckMailTaskWraper).Type)
            {
                case CheckMailTaskWraperEnum.Filter:
                    {
                        tabControl.SelectTab("tabPageFilters");
                        // Called explicitly because SelectTab raises SelectedIndexChanged only
                        // when the selected tab actually changes. Without this call, an
                        // already-selected tab would keep the previous chunk visibility and Next
                        // state.
                        this.ForceReSelect();
                        if (this.FilterList.Items.Count > 0)
                        {
                            this.FilterList.SelectedIndex = 0;
                        }

                        OnItemSelected(_task, "Filters");
                    } break;
                case CheckMailTaskWraperEnum.Action:
                    {
                        tabControl.SelectTab("tabPageAction");
                        this.ForceReSelect();
                        if (this.ActionList.Items.Count > 0)
                        {
                            this.ActionList.SelectedIndex = 0;
                        }

                        OnItemSelected(_task,"Actions");
                    }break;
                case CheckMailTaskWraperEnum.Task:
                    {
                        // There is no ForceReSelect here, so the ribbon chunks update only through
                        // tabControl_SelectedIndexChanged when the tab really changes.
                        tabControl.SelectTab("tabPageFilters");                        
                        if (this.FilterList.Items.Count > 0)
                        {
                            this.FilterList.SelectedIndex = 0;
                        }
                        this.OnItemSelected(_task);
                    }
                break;
            }

            SkipDetection();
        }

        /// <summary>
        /// True when ControlsChecker reports a difference for the controls registered in
        /// _controlsDic. Commands that leave the page ask the user to confirm discarding changes
        /// whenever this is true.
        /// </summary>
        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }

        /// <summary>
        /// Resets the page to a new-task state, sets the default button states and ribbon chunks,
        /// and then names the page and installs the inbound menu. If the wizard's current object is
        /// a CheckMailTask, that task is loaded and ItemSelect raised. _edit stays false from
        /// SetDefaultValues in that case, so a later Apply adds the task rather than changing it.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            SetDefaultValues();

            SetDefaultButtonState(info);
            UpdateAndFixRibbon(info);

            info.Name = States.Task;
            info.DisplayName = States.Task;
            info.OnlineHelp = UrlHelp.TasksCustomTask;

            InstallMenu.InstallInbound(info, _serviceProvider);

            UpdateControlsChecking();

            if (_wizard.CurrentObject is CheckMailTask)
            {
                _task = _wizard.CurrentObject as CheckMailTask;
                OnItemSelected(_task);
                UpdateContent(_task);
                UpdateControlsChecking();
                SkipDetection();
            }

            // SetDefaultValues does not clear _task. A task loaded by an earlier Show or Activate
            // therefore still passes this check and installs its mailbox and task menus.
            if (_task == null)
                return;

            InstallMenu.InstallMailBox(info, _task.Mailbox);
            TaskCollection tc = MovementWizardHelper.GetTaskCollection(_task.Mailbox);
            InstallMenu.IntsallTasks(info, tc);
            // DisplayName starts as the state name and is replaced by the task name only when a
            // task is known.
            info.DisplayName = _task.Name;
        }

        /// <summary>
        /// Next starts disabled while Back and Apply are enabled, and all three are visible;
        /// ReactivateNext later enables Next when the visible tab's list has items.
        /// </summary>
        private void SetDefaultButtonState(WizardPageInfo info)
        {
            info.CanBack = true;
            info.CanNext = false;
            info.CanApply = true;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
        }

        /// <summary>
        /// The page info's chunk list is replaced with just these two chunks under the
        /// "ribbonInboundTab" tab name, so chunks added by an earlier page do not remain.
        /// </summary>
        private void UpdateAndFixRibbon(WizardPageInfo info)
        {
            filterChunk.Items.Clear();
            filterChunk.Items.AddRange(new WidgetBase[] { rbntNewFilter, rbntEditFilter, rbntDeleteFilter });

            actionChunk.Items.Clear();
            actionChunk.FurtherOptions = false;
            actionChunk.Items.AddRange(new WidgetBase[] { rbntNewAction, rbntEditAction, rbntDeleteAction });

            info.Chunks.Clear();
            info.Chunks.Add(filterChunk);            
            info.Chunks.Add(actionChunk);
            info.TabName = "ribbonInboundTab";
        }

        /// <summary>
        /// Opens the editor for the selected item on the visible tab. It returns false, leaving the
        /// page as it is, when the user declines to discard changes or nothing is selected.
        /// Otherwise it passes the item to EditFilterFinal or EditActionFinal and returns true.
        /// </summary>
        public bool NextAction()
        {
            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return false;

            // Any tab other than Filters is treated as the Actions tab.
            if (tabControl.SelectedTab == tabPageFilters)
            {
                if (!(FilterList.SelectedItem is IFilter))
                {
                    MessageBox.Show("Please select a filter before clicking the 'Next' button.", "Information",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                EditFilterFinal(FilterList.SelectedItem as IFilter, _task);
            }
            else
            {                
                if (!(ActionList.SelectedItem is IAction))
                {
                    MessageBox.Show("Please select a action before clicking the 'Next' button.", "Information",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                EditActionFinal(ActionList.SelectedItem as IAction, _task);                
            }

            return true;
        }

        /// <summary>
        /// With no task loaded, returns false. Otherwise it shows the mailbox's task collection,
        /// asking first only when Change is true; declining returns false.
        /// </summary>
        public bool BackAction()
        {
            if (_task == null)
                return false;

            if (Change)
            {
                if (UserApprove.UserAproveChangesDiscarding())
                    ViewTasks();
                else
                    return false;
            }
            else
            {
                ViewTasks(); 
            }

            return true;
        }

        /// <summary>
        /// Validates the form, then writes the edited fields into _task and saves it. Example: "
        /// Inbox  " is trimmed to "Inbox". If another task in the same mailbox is already named
        /// "Inbox" and _task.Name is not "Inbox", an error is shown and nothing is saved.
        /// </summary>
        public void Apply()
        {            
            ClearError();

            if (string.IsNullOrEmpty(textBoxTaskName.Text.Trim()))
            {
                ShowError(textBoxTaskName, "Enter task name");
                textBoxTaskName.Focus();
                return;
            }

            // CheckTaskName also finds the current task itself, so the comparison with _task.Name
            // is what lets a task keep its own name.
            if (CheckTaskName(textBoxTaskName.Text.Trim()) && textBoxTaskName.Text.Trim() != _task.Name)
            {
                ShowError(textBoxTaskName, "Enter another task name, task with such name already exist");
                textBoxTaskName.Focus();
                return;    
            }
          
            // Unlike IsRunning, this check ignores _edit. It runs before any field of _task is
            // changed, so a refused Apply leaves the task untouched.
            if (GetMailboxService().IsRunningMailBox(_task))
            {
                MessageBox.Show("Mailbox is running now. Please stop mailbox before changing task", "MailBox is running",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // Only the name, skip flag and filter policy are written here; filter and action order
            // and membership are already changed through the mailbox service.
            _task.Name = textBoxTaskName.Text.Trim();
            _task.SkipRemaningTasks = cbSkipTasks.Checked;
            _task.FilterPolicy = radioButtonAllFilter.Checked ?
                FiltersPolicy.All :
                FiltersPolicy.Any;
            // The first Apply on a new task adds it and sets _edit, so every later Apply calls
            // ChangeTask instead.
            if (!_edit)
            {
                _edit = true;

                GetMailboxService().AddTask(_task);
            }
            else
            {
                GetMailboxService().ChangeTask(_task);
            }

            // Reopens this task through the UI state service, wrapped with the Task type.
            ViewTask();
        }

        /// <summary>
        /// Always lets the wizard leave the page.
        /// </summary>
        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// Both properties return empty strings.
        /// </summary>
        public string Next { get { return string.Empty; } }
        public string Back { get { return string.Empty; } }

        #endregion

        #region Handlers

        /// <summary>
        /// Also raised when All is checked, since checking All unchecks this button.
        /// </summary>
        private void radioButtonAnyFilter_CheckedChanged(object sender, EventArgs e)
        {
            ChangeAvailableState();
        }

        /// <summary>
        /// Moves the selected filter one place earlier. It does nothing when no filter is selected,
        /// when the mailbox is running, or when the filter is already first. UpdateContent rebuilds
        /// the list and selects index 0, so the loop finds the moved filter by reference and
        /// selects it again. This only works if task.Filters holds the same objects that were in
        /// the list.
        /// </summary>
        private void buttonUpFilter_Click(object sender, EventArgs e)
        {
            if (!(FilterList.SelectedItem is IFilter))
                return;

            if (IsRunning("change filter position"))
                return;

            IFilter select = FilterList.SelectedItem as IFilter;
            int index = FilterList.Items.IndexOf(select);

            if (index == 0)
                return;

            // Example: filters A, B, C with C selected at index 2 gives previous = B, and
            // MoveFilterTo receives (C, B).
            IFilter previous = (IFilter)FilterList.Items[index - 1];

            GetMailboxService().MoveFilterTo(select, previous, _task, _task);
            UpdateContent(_task);

            for (int i = 0; i < FilterList.Items.Count; i++)
            {
                if (select == FilterList.Items[i])
                {
                    FilterList.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Same as the Up handler, but the following filter is passed first and the selected one
        /// second. Nothing happens when the selected filter is the last item, index Count - 1.
        /// </summary>
        private void buttonDownFilter_Click(object sender, EventArgs e)
        {
            if (!(FilterList.SelectedItem is IFilter))
                return;

            if (IsRunning("change filter position"))
                return;

            IFilter select = FilterList.SelectedItem as IFilter;
            int index = FilterList.Items.IndexOf(select);

            if (index == FilterList.Items.Count - 1)
                return;

            IFilter next = (IFilter)FilterList.Items[index + 1];

            GetMailboxService().MoveFilterTo(next, select, _task, _task);
            UpdateContent(_task);

            for (int i = 0; i < FilterList.Items.Count; i++)
            {
                if (select == FilterList.Items[i])
                {
                    FilterList.SelectedIndex = i;
                    break;
                }
            }
        }


        /// <summary>
        /// Action counterpart of the filter Up handler, using MoveActionTo and reselecting the
        /// moved action by reference after the reload.
        /// </summary>
        private void buttonUpAction_Click(object sender, EventArgs e)
        {
            if (!(ActionList.SelectedItem is IAction))
                return;

            if (IsRunning("change action position"))
                return;

            IAction select = ActionList.SelectedItem as IAction;
            int index = ActionList.Items.IndexOf(select);

            if (index == 0)
                return;

            IAction previous = (IAction)ActionList.Items[index - 1];

            GetMailboxService().MoveActionTo(select, previous, _task, _task);
            UpdateContent(_task);

            for (int i = 0; i < ActionList.Items.Count; i++)
            {
                if (select == ActionList.Items[i])
                {
                    ActionList.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Action counterpart of the filter Down handler: the following action is passed first and
        /// the selected one second.
        /// </summary>
        private void buttonDownAction_Click(object sender, EventArgs e)
        {
            if (!(ActionList.SelectedItem is IAction))
                return;

            if (IsRunning("change action position"))
                return;

            IAction select = ActionList.SelectedItem as IAction;
            int index = ActionList.Items.IndexOf(select);

            if (index == ActionList.Items.Count - 1)
                return;

            IAction next = (IAction)ActionList.Items[index + 1];

            GetMailboxService().MoveActionTo(next, select, _task, _task);
            UpdateContent(_task);

            for (int i = 0; i < ActionList.Items.Count; i++)
            {
                if (select == ActionList.Items[i])
                {
                    ActionList.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the selected filter's editor, first asking to discard changes when Change is true;
        /// clicks with no filter selected are ignored.
        /// </summary>
        private void FilterList_DoubleClick(object sender, EventArgs e)
        {
            if (FilterList.SelectedItem == null)
                return;

            if (!(FilterList.SelectedItem is IFilter))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            EditFilterFinal(FilterList.SelectedItem as IFilter, _task);
        }

        /// <summary>
        /// The quoted button label is inserted into the message shown when no filter is selected.
        /// </summary>
        private void buttonDeleteFilter_Click(object sender, EventArgs e)
        {
            DeleteFilter("'Delete'");
        }

        private void buttonEditFilter_Click(object sender, EventArgs e)
        {
            EditFilter("'Edit'");
        }

        private void buttonAddFilter_Click(object sender, EventArgs e)
        {
            AddFilter();
        }

        /// <summary>
        /// Action counterpart of FilterList_DoubleClick.
        /// </summary>
        private void ActionList_DoubleClick(object sender, EventArgs e)
        {
            if (ActionList.SelectedItem == null)
                return;

            if (!(ActionList.SelectedItem is IAction))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            EditActionFinal(ActionList.SelectedItem as IAction, _task);
        }

        private void buttonAddAction_Click(object sender, EventArgs e)
        {
            AddAction();
        }

        /// <summary>
        /// Returns true when the trimmed name is non-empty and, in edit mode, not used by another
        /// task of the mailbox. Otherwise it shows the error, focuses the name box and returns
        /// false. Duplicates are not checked here for a new task; Apply checks them.
        /// </summary>
        private bool TaskNameExists()
        {
            if (string.IsNullOrEmpty(textBoxTaskName.Text.Trim()))
            {
                ShowError(textBoxTaskName, "Enter task name");
                textBoxTaskName.Focus();
                return false;
            }

            if (_edit && CheckTaskName(textBoxTaskName.Text.Trim()) &&
                textBoxTaskName.Text.Trim() != _task.Name)
            {
                ShowError(textBoxTaskName,
                          "Enter another task name, task with such name already exist");
                textBoxTaskName.Focus();
                return false;
            }
            return true;
        }

        private void buttonEditAction_Click(object sender, EventArgs e)
        {
            EditAction("'Edit'");
        }

        private void buttonDeleteAction_Click(object sender, EventArgs e)
        {
            DeleteAction("'Delete'");
        }       

        /// <summary>
        /// The ribbon handlers pass their own button labels, so prompts name the control the user
        /// actually used.
        /// </summary>
        private void rbntNewFilter_Activate(object sender, EventArgs e)
        {
            AddFilter();
        }

        private void rbntEditFilter_Activate(object sender, EventArgs e)
        {
            EditFilter("'Edit Filter'");
        }

        private void rbntDeleteFilter_Activate(object sender, EventArgs e)
        {
            DeleteFilter("'Delete Filter'");
        }

        private void rbntNewAction_Activate(object sender, EventArgs e)
        {
            AddAction();
        }

        private void rbntEditAction_Activate(object sender, EventArgs e)
        {
            EditAction("'Edit Action'");
        }

        private void rbntDeleteAction_Activate(object sender, EventArgs e)
        {
            DeleteAction("'Delete Action'");
        }

        #endregion
        
        #region Private methods

        /// <summary>
        /// The checks run in order: usable name, mailbox not running, changes discarded if any.
        /// Only after all three does AddFilterFinal switch to the Filter page.
        /// </summary>
        private void AddFilter()
        {
            if (!TaskNameExists()) return;

            if (IsRunning("add filter"))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            AddFilterFinal();
        }

        /// <summary>
        /// Editing checks only the selection and the discard confirmation; the running-mailbox
        /// check is not applied here.
        /// </summary>
        private void EditFilter(string buttonName)
        {
            if (!(FilterList.SelectedItem is IFilter))
            {
                MessageBox.Show("Please select a filter to edit before clicking the " + buttonName + " button.", "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            EditFilterFinal(FilterList.SelectedItem as IFilter, _task);
        }

        /// <summary>
        /// Checks the selection, that the mailbox is not running, and the discard confirmation. It
        /// then asks a separate delete confirmation before anything is removed.
        /// </summary>
        private void DeleteFilter(string buttonName)
        {
            if (!(FilterList.SelectedItem is IFilter))
            {
                MessageBox.Show("Please select a filter to delete before clicking the " + buttonName + " button.",
                                "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (IsRunning("delete filter"))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            if (UserApprove.UserApproveDelete("Are you sure you want to remove filter?"))
                DeleteFilterFinal(FilterList.SelectedItem as IFilter, _task);
        }        

        /// <summary>
        /// Same sequence of checks as AddFilter, ending in the Action page.
        /// </summary>
        private void AddAction()
        {
            if (!TaskNameExists()) return;

            if (IsRunning("add action"))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            AddActionFinal();
        }

        /// <summary>
        /// Same as EditFilter, for the selected action.
        /// </summary>
        private void EditAction(string buttonName)
        {
            if (!(ActionList.SelectedItem is IAction))
            {
                MessageBox.Show("Please select a action to edit before clicking the " + buttonName + " button.", "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            EditActionFinal(ActionList.SelectedItem as IAction, _task);
        }

        /// <summary>
        /// Same sequence of checks as DeleteFilter, for the selected action.
        /// </summary>
        private void DeleteAction(string buttonName)
        {
            if (!(ActionList.SelectedItem is IAction))
            {
                MessageBox.Show("Please select a action to delete before clicking the " + buttonName + " button.", "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (IsRunning("delete action"))
                return;

            if (Change && !UserApprove.UserAproveChangesDiscarding())
                return;

            if (UserApprove.UserApproveDelete("Are you sure you want to remove action?"))
                DeleteActionFinal(ActionList.SelectedItem as IAction, _task);
        }
        
        #region Final methods (menu action)

        // Filter
        private void AddFilterFinal()
        {
            // The wrapper carries the owning task and no filter, and the wizard is moved to the
            // Filter state.
            FilterWraper filterWraper = new FilterWraper();
            filterWraper.Task = _task;
            _wizard.CurrentObject = filterWraper;
            _wizard.SetPage(States.Filter);
        }

        /// <summary>
        /// Does not call SetPage. It makes the wrapper the current object and asks the UI state
        /// service's current state to edit the filter itself. The service must be registered,
        /// because the cast result is used without a check.
        /// </summary>
        private void EditFilterFinal(IFilter filter, CheckMailTask task)
        {
            FilterWraper fw = new FilterWraper();
            fw.Task = task;
            fw.Filter = filter;
            _wizard.CurrentObject = fw;

            IUIStateService svc = (_serviceProvider.GetService(typeof(IUIStateService))) as IUIStateService;
            svc.CurrentState.DoEdit(filter);
        }

        /// <summary>
        /// Deletes through the mailbox service, then rebuilds every control from the task, so the
        /// list reflects the service's result.
        /// </summary>
        private void DeleteFilterFinal(IFilter filter, CheckMailTask task)
        {
            GetMailboxService().DeleteFilter(filter, task);
            FilterList.Items.Clear();
            UpdateContent(task);
        }
        
        // Action
        private void AddActionFinal()
        {
            // Action counterpart of AddFilterFinal, switching the wizard to the Action state.
            ActionWraper actionWraper = new ActionWraper();
            actionWraper.Task = _task;
            _wizard.CurrentObject = actionWraper;

            _wizard.SetPage(States.Action);
        }

        /// <summary>
        /// Action counterpart of EditFilterFinal; it also depends on a registered IUIStateService.
        /// </summary>
        private void EditActionFinal(IAction action, CheckMailTask task)
        {
            ActionWraper actionWraper = new ActionWraper();
            actionWraper.Task = task;
            actionWraper.Action = action;

            _wizard.CurrentObject = actionWraper;

            IUIStateService svc = (_serviceProvider.GetService(typeof(IUIStateService))) as IUIStateService;
            svc.CurrentState.DoEdit(action);
        }

        /// <summary>
        /// Deletes the action through the service, then rebuilds the controls from the task.
        /// </summary>
        private void DeleteActionFinal(IAction action, CheckMailTask task)
        {
            GetMailboxService().DeleteAction(action, task);
            ActionList.Items.Clear();
            UpdateContent(task);
        }

        #endregion

        /// <summary>
        /// Exactly one of the two chunks is visible and enabled at any time.
        /// </summary>
        private void SetFilterChunk(bool showFilters)
        {
            filterChunk.Visible = showFilters;
            filterChunk.Enabled = showFilters;
            actionChunk.Visible = !showFilters;
            actionChunk.Enabled = !showFilters;
        }

        private void OnItemSelected(object obj)
        {
            // The delegate is copied to a local before the null test, so the test and the call use
            // the same value.
            var handler = _itemSelect;
            if (handler != null) handler(this, new ItemEventArgs(obj));
        }

        private void OnItemSelected(object obj, string path)
        {
            var handler = _itemSelect;
            if (handler != null) handler(this, new ItemEventArgs(obj, path));
        }

        /// <summary>
        /// Edits to the task name recompute the Apply state through ChangeAvailableState.
        /// </summary>
        private void textBoxTaskName_TextChanged(object sender, EventArgs e)
        {
            ChangeAvailableState();
        }

        private void cbSkipTasks_CheckedChanged(object sender, EventArgs e)
        {
            ChangeAvailableState();
        }

        /// <summary>
        /// Only consults the service in edit mode; for a task not yet added it returns false. The
        /// command text completes the message, for example "...before delete filter".
        /// </summary>
        private bool IsRunning(string command)
        {
            if (this._edit && GetMailboxService().IsRunningMailBox(this._task))
            {
                MessageBox.Show("Mailbox is running now. Please stop mailbox before " + command, "MailBox is running",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Single point through which edits to the name, skip flag and filter policy reach
        /// ApplyButtonState.
        /// </summary>
        private void ChangeAvailableState()
        {
            ApplyButtonState();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ForceReSelect();
        }


        /// <summary>
        /// The Filters tab shows the filter chunk and any other tab shows the action chunk; Next is
        /// then recomputed for that tab.
        /// </summary>
        private void ForceReSelect()
        {
            if (tabControl.SelectedTab == tabPageFilters)
                this.SetFilterChunk(true);
            else
                this.SetFilterChunk(false);

            this.ReactivateNext();
        }
    
        #region Wizard control

        /// <summary>
        /// Requires _task to be non-null: it fetches the task collection of the task's mailbox and
        /// hands it to the current UI state to edit.
        /// </summary>
        private void ViewTasks()
        {
            TaskCollection tasks = MovementWizardHelper.GetTaskCollection(_task.Mailbox);

            IUIStateService svc = (_serviceProvider.GetService(typeof(IUIStateService))) as IUIStateService;
            svc.CurrentState.DoEdit(tasks);
        }

        private void ViewTask()
        {
            // A Task-type wrapper makes Show select the Filters tab and raise ItemSelect without a
            // path.
            CheckMailTaskWraper wraper = new CheckMailTaskWraper();
            wraper.Type = CheckMailTaskWraperEnum.Task;
            wraper.Task = _task;

            IUIStateService svc = (_serviceProvider.GetService(typeof(IUIStateService))) as IUIStateService;
            svc.CurrentState.DoEdit(wraper);
        }
        #endregion

        /// <summary>
        /// Linear scan with string ==, an exact, case-sensitive match. The task being edited is
        /// included whenever it is already in the mailbox.
        /// </summary>
        private bool CheckTaskName(string name)
        {
            for (int i = 0; i < _task.Mailbox.Tasks.Count; i++)
            {
                if (_task.Mailbox.Tasks[i].Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rewrites all controls from the task, which raises TextChanged and CheckedChanged along
        /// the way. Example with 3 actions: Up and Down are enabled because the count is above 1.
        /// Selecting index 0 then runs ActionList_SelectedIndexChanged, leaving Up off and Down on.
        /// With 1 action, both stay off.
        /// </summary>
        private void UpdateContent(CheckMailTask task)
        {
            textBoxTaskName.Text = task.Name;

            // Any policy other than All is shown as "Any filter matches".
            if (task.FilterPolicy == FiltersPolicy.All)
            {
                radioButtonAllFilter.Checked = true;
            }
            else
            {
                radioButtonAnyFilter.Checked = true;
            }
            cbSkipTasks.Checked = task.SkipRemaningTasks;


            ActionList.Items.Clear();
            for (int i = 0; i < task.Actions.Count; i++)
            {
                ActionList.Items.Add(task.Actions[i]);
            }

            buttonUpAction.Enabled = ActionList.Items.Count > 1;
            buttonDownAction.Enabled = ActionList.Items.Count > 1;

            if (ActionList.Items.Count > 0)
            {
                buttonUpAction.Enabled = false;
                ActionList.SelectedIndex = 0;
            }

            FilterList.Items.Clear();
            for (int i = 0; i < task.Filters.Count; i++)
            {
                FilterList.Items.Add(task.Filters[i]);
            }

            buttonUpFilter.Enabled = FilterList.Items.Count > 1;
            buttonDownFilter.Enabled = FilterList.Items.Count > 1;

            if (FilterList.Items.Count > 0)
            {
                FilterList.SelectedIndex = 0;
                buttonUpFilter.Enabled = false;
            }
            // Recomputed after both lists are filled, so Next matches the final item counts.
            this.ReactivateNext();
        }

        /// <summary>
        /// Example: on the Filters tab with 0 filters, Next is disabled even when the task has
        /// actions.
        /// </summary>
        private void ReactivateNext()
        {
            if (tabControl.SelectedTab == tabPageFilters)
                _wizard.CanNext = FilterList.Items.Count > 0;
            else
                _wizard.CanNext = ActionList.Items.Count > 0;
        }

        /// <summary>
        /// Resets the page to a new-task state: clears errors and the tracked controls, sets the
        /// page active and not editing, clears both lists, loads the default name and shows the
        /// filter chunk. It does not reset _task or the filter-policy radio buttons.
        /// </summary>
        private void SetDefaultValues()
        {
            ClearError();

            _controlsDic.Clear();

            _active = true;
            _edit = false;

            cbSkipTasks.Checked = false;            
            FilterList.Items.Clear();
            ActionList.Items.Clear();
            textBoxTaskName.Clear();
            textBoxTaskName.Text = SettingsHelper.default_TaskName;

            SetFilterChunk(true);
        }

        /// <summary>
        /// Example: with 3 items and index 2 selected, Up is on and Down is off. With no selection
        /// (-1), Up is on, but the click handler then returns early because SelectedItem is not an
        /// IFilter.
        /// </summary>
        private void FilterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonUpFilter.Enabled = FilterList.SelectedIndex != 0;
            buttonDownFilter.Enabled = FilterList.SelectedIndex != FilterList.Items.Count - 1;
        }

        /// <summary>
        /// Same rule as FilterList_SelectedIndexChanged, applied to the action list.
        /// </summary>
        private void ActionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonUpAction.Enabled = ActionList.SelectedIndex != 0;
            buttonDownAction.Enabled = ActionList.SelectedIndex != ActionList.Items.Count - 1;
        }

        #endregion

        #region Properties

        public string WizardEntityName
        {
            get
            {
                // Concatenates the task name and mailbox id with no separator, so name "Inbox"
                // with id 7 gives "Inbox7". It returns null when the task, its mailbox or the
                // mailbox info is missing.
                return _task != null && _task.Mailbox != null && _task.Mailbox.MailboxInfo != null ?
                    _task.Name + _task.Mailbox.MailboxInfo.MailboxId.ToString() : null;
            }
        }

        #endregion Properties

        private Rensalio.PopMonger.Mailboxes.IMailboxService GetMailboxService()
        {
            // With a provider of any other type, the as cast yields null and the member access
            // throws NullReferenceException.
            return (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService;
        }

        /// <summary>
        /// Opens the help page for task filters; the Actions link opens its own page.
        /// </summary>
        private void linkLabelFilters_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserHelper.BrowseHelpPage(UrlHelp.CustomTaskFiltersPage);
        }

        private void linkLabelActions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserHelper.BrowseHelpPage(UrlHelp.CustomTaskActionsPage);
        }

        #region Variables declaration

        private ErrorProviderFixed errorProvider;
        /// <summary>
        /// The task being edited; set by Show or Activate and kept across activations.
        /// </summary>
        private CheckMailTask _task;        
        private System.Windows.Forms.Label labelTaskName;
        private System.Windows.Forms.TextBox textBoxTaskName;
        private TabControl tabControl;
        private TabPage tabPageFilters;
        private System.Windows.Forms.Button buttonEditFilter;
        private System.Windows.Forms.Button buttonAddFilter;
        private System.Windows.Forms.Button buttonDownFilter;
        private System.Windows.Forms.Button buttonUpFilter;
        private ListBox FilterList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonAllFilter;
        private System.Windows.Forms.RadioButton radioButtonAnyFilter;
        private TabPage tabPageAction;
        private System.Windows.Forms.Button buttonDownAction;
        private System.Windows.Forms.Button buttonUpAction;
        private ListBox ActionList;
        private System.Windows.Forms.Button buttonDeleteAction;
        private System.Windows.Forms.Button buttonEditAction;
        private System.Windows.Forms.Button buttonAddAction;
        private System.Windows.Forms.Button buttonDeleteFilter;

        /// <summary>
        /// Backing delegate for the ItemSelect event.
        /// </summary>
        private EventHandler<ItemEventArgs> _itemSelect;
        private System.Windows.Forms.CheckBox cbSkipTasks;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Ribbon chunks handed to the wizard on each activation; SetFilterChunk switches between
        /// them.
        /// </summary>
        private RibbonChunk filterChunk;
        private RibbonChunk actionChunk;
        private Divelements.SandRibbon.Button rbntNewFilter;        
        private Divelements.SandRibbon.Button rbntNewAction;
        private Divelements.SandRibbon.Button rbntEditFilter;
        private Divelements.SandRibbon.Button rbntEditAction;
        private Divelements.SandRibbon.Button rbntDeleteFilter;
        private Divelements.SandRibbon.Button rbntDeleteAction;
        private LinkLabel linkLabelFilters;
        private LinkLabel linkLabelActions;

        #endregion

    }
}
