using Divelements.SandRibbon;
using SyvaRex.Components;
namespace SyvaRex.Scheduler
{
    partial class SchedulerAddTaskPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
            this.labelMailBox = new System.Windows.Forms.Label();
            this.cBMailBoxes = new System.Windows.Forms.ComboBox();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.textBoxCheckTime = new System.Windows.Forms.TextBox();
            this.checkBoxReset = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMailBox
            // 
            this.labelMailBox.AutoSize = true;
            this.labelMailBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMailBox.Location = new System.Drawing.Point(20, 16);
            this.labelMailBox.Name = "labelMailBox";
            this.labelMailBox.Size = new System.Drawing.Size(46, 13);
            this.labelMailBox.TabIndex = 0;
            this.labelMailBox.Text = "Mailbox:";
            // 
            // cBMailBoxes
            // 
            this.cBMailBoxes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBMailBoxes.FormattingEnabled = true;
            this.cBMailBoxes.Location = new System.Drawing.Point(72, 13);
            this.cBMailBoxes.Name = "cBMailBoxes";
            this.cBMailBoxes.Size = new System.Drawing.Size(325, 21);
            this.cBMailBoxes.TabIndex = 1;
            this.cBMailBoxes.SelectionChangeCommitted += new System.EventHandler(this.cBMailBoxes_SelectionChangeCommitted);
            this.cBMailBoxes.SelectedValueChanged += new System.EventHandler(this.cBMailBoxes_SelectedValueChanged);
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMinutes.Location = new System.Drawing.Point(180, 44);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(43, 13);
            this.labelMinutes.TabIndex = 4;
            this.labelMinutes.Text = "minutes";
            // 
            // textBoxCheckTime
            // 
            this.textBoxCheckTime.Location = new System.Drawing.Point(93, 40);
            this.textBoxCheckTime.MaxLength = 5;
            this.textBoxCheckTime.Name = "textBoxCheckTime";
            this.textBoxCheckTime.Size = new System.Drawing.Size(81, 20);
            this.textBoxCheckTime.TabIndex = 3;
            this.textBoxCheckTime.Text = "1";
            this.textBoxCheckTime.TextChanged += new System.EventHandler(this.textBoxCheckTime_TextChanged);
            this.textBoxCheckTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCheckTime_KeyPress);
            // 
            // checkBoxReset
            // 
            this.checkBoxReset.AutoSize = true;
            this.checkBoxReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxReset.Location = new System.Drawing.Point(23, 66);
            this.checkBoxReset.Name = "checkBoxReset";
            this.checkBoxReset.Size = new System.Drawing.Size(308, 17);
            this.checkBoxReset.TabIndex = 5;
            this.checkBoxReset.Text = "Reset the last check time  when project changed or  loaded";
            this.checkBoxReset.UseVisualStyleBackColor = true;
            this.checkBoxReset.CheckedChanged += new System.EventHandler(this.checkBoxReset_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(20, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Check every";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "pm4";
            this.saveFileDialog.Filter = "PopMonger4 files (*.pm4)|*.pm4";
            // 
            // SchedulerAddTaskPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMinutes);
            this.Controls.Add(this.textBoxCheckTime);
            this.Controls.Add(this.checkBoxReset);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cBMailBoxes);
            this.Controls.Add(this.labelMailBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "SchedulerAddTaskPage";
            this.Size = new System.Drawing.Size(426, 98);
            this.Load += new System.EventHandler(this.SchedulerAddTaskPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        #region Ribbon generated code

        /// <summary>
        /// Initialize ribbon control
        /// </summary>
        private void InitializeRibbon()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SchedulerWizardPage));

            this.shedulerTasks = new RibbonChunk();
            this.rbntNewShedulerTask = new Button();
            this.rbntEditShedulerTask = new Button();
            this.rbntDeleteShedulerTask = new Button();
            this.rbtnStopSheduler = new Button();
            this.rbtnStartSheduler = new Button();

            //
            //shedulerTasks
            //
            this.shedulerTasks.FurtherOptions = false;
            this.shedulerTasks.Items.AddRange(new WidgetBase[]
            {
                this.rbntNewShedulerTask,
                this.rbntEditShedulerTask,
                this.rbntDeleteShedulerTask,
                this.rbtnStopSheduler,
                this.rbtnStartSheduler
            });
            this.shedulerTasks.Text = "Schedule tasks";
            //
            //rbntNewShedulerTask
            //
            this.rbntNewShedulerTask.Guid = new System.Guid("ac8ecb88-917b-45d6-8904-3166807d6c7c");
            this.rbntNewShedulerTask.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.AddSchedulerTask));
            this.rbntNewShedulerTask.Text = "Add Task";
            this.rbntNewShedulerTask.TextContentRelation = TextContentRelation.Underneath;
            this.rbntNewShedulerTask.ToolTip = new SuperToolTip("Add new task to scheduler");
            this.rbntNewShedulerTask.Activate += new System.EventHandler(this.rbntNewShedulerTask_Activate);

            //
            //rbntEditShedulerTask
            //
            this.rbntEditShedulerTask.Guid = new System.Guid("ac8ecb88-917b-45d6-8114-3166807d6c7c");
            this.rbntEditShedulerTask.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.EditSchedulerTask));
            this.rbntEditShedulerTask.Text = "Edit Task";
            this.rbntEditShedulerTask.TextContentRelation = TextContentRelation.Underneath;
            this.rbntEditShedulerTask.ToolTip = new SuperToolTip("Edit the schedule task");
            this.rbntEditShedulerTask.Activate += new System.EventHandler(this.rbntEditShedulerTask_Activate);

            //
            //rbntDeleteShedulerTask
            //
            this.rbntDeleteShedulerTask.Guid = new System.Guid("4a8c9415-8b05-47a8-887c-efc970761ab6");
            this.rbntDeleteShedulerTask.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.RemoveSchedulerTask));
            this.rbntDeleteShedulerTask.Text = "Delete Task";
            this.rbntDeleteShedulerTask.TextContentRelation = TextContentRelation.Underneath;
            this.rbntDeleteShedulerTask.ToolTip = new SuperToolTip("Delete the current task from scheduler");
            this.rbntDeleteShedulerTask.Activate += new System.EventHandler(this.rbntDeleteShedulerTask_Activate);

            //
            //rbtnStopSheduler
            //
            this.rbtnStopSheduler.Guid = new System.Guid("4a1819f2-7fe9-4335-b770-af0b7e28b9d1");
            this.rbtnStopSheduler.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.SchedulerStop));
            this.rbtnStopSheduler.Text = "Stop Service";
            this.rbtnStopSheduler.TextContentRelation = TextContentRelation.Underneath;
            this.rbtnStopSheduler.ToolTip = new SuperToolTip("Stop schedule service");
            this.rbtnStopSheduler.Activate += new System.EventHandler(this.rbtnStopSheduler_Activate);

            //
            //rbtnStartSheduler
            //
            this.rbtnStartSheduler.Guid = new System.Guid("d027c25c-2636-411a-acda-3cf857bef312");
            this.rbtnStartSheduler.Image = ((System.Drawing.Image)(SyvaRex.Resources.Images.SchedulerStart));
            this.rbtnStartSheduler.Text = "Start Service";
            this.rbtnStartSheduler.TextContentRelation = TextContentRelation.Underneath;
            this.rbtnStartSheduler.ToolTip = new SuperToolTip("Start schedule service");
            this.rbtnStartSheduler.Enabled = false;
        }

        private RibbonChunk shedulerTasks;
        private Button rbntNewShedulerTask;
        private Button rbntEditShedulerTask;
        private Button rbntDeleteShedulerTask;
        private Button rbtnStopSheduler;
        private Button rbtnStartSheduler;
        #endregion

        private System.Windows.Forms.Label labelMailBox;
        private System.Windows.Forms.ComboBox cBMailBoxes;
        private System.Windows.Forms.Label labelMinutes;
        private System.Windows.Forms.TextBox textBoxCheckTime;
        private System.Windows.Forms.CheckBox checkBoxReset;
        private System.Windows.Forms.Label label1;
        private ErrorProviderFixed errorProvider;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
