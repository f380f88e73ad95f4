namespace SyvaRex.PopMonger.Actions {
    partial class UpdateDataBaseControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyvaRex.PopMonger.Actions.UpdateDataBaseControl));
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.cBAllowDublicate = new System.Windows.Forms.CheckBox();
            this.cbAddDate = new System.Windows.Forms.CheckBox();
            this.rbMark = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rbSetField = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.rbUpdateDate = new System.Windows.Forms.RadioButton();
            this.panelAdd = new System.Windows.Forms.Panel();
            this.cbDateTimeField = new System.Windows.Forms.ComboBox();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.toolStrip = new SyvaRex.PopMonger.FilterControl.CoolToolStrip();
            this.tlValue = new System.Windows.Forms.ToolStripDropDownButton();
            this.subjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.literalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLiteral = new System.Windows.Forms.ToolStripTextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cbSetField = new System.Windows.Forms.ComboBox();
            this.cbUpdateTimeField = new System.Windows.Forms.ComboBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.cbDataBaseType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panelDataBaseType = new System.Windows.Forms.Panel();
            this.cbAddSenderToFieldList = new System.Windows.Forms.ComboBox();
            this.LoadData = new System.Windows.Forms.Button();
            this.cbMark = new System.Windows.Forms.ComboBox();
            this.errorProviderLoadColumns = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.panelAdd.SuspendLayout();
            this.panelUpdate.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLoadColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Checked = true;
            this.rbAdd.Location = new System.Drawing.Point(10, 155);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(174, 17);
            this.rbAdd.TabIndex = 4;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "Add sender to list in field named";
            this.rbAdd.UseVisualStyleBackColor = true;
            this.rbAdd.CheckedChanged += new System.EventHandler(this.rbAdd_CheckedChanged);
            // 
            // cBAllowDublicate
            // 
            this.cBAllowDublicate.AutoSize = true;
            this.cBAllowDublicate.Location = new System.Drawing.Point(10, 3);
            this.cBAllowDublicate.Name = "cBAllowDublicate";
            this.cBAllowDublicate.Size = new System.Drawing.Size(102, 17);
            this.cBAllowDublicate.TabIndex = 0;
            this.cBAllowDublicate.Text = "Allow duplicates";
            this.cBAllowDublicate.UseVisualStyleBackColor = true;
            this.cBAllowDublicate.CheckedChanged += new System.EventHandler(this.cBAllowDublicate_CheckedChanged);
            // 
            // cbAddDate
            // 
            this.cbAddDate.AutoSize = true;
            this.cbAddDate.Location = new System.Drawing.Point(10, 26);
            this.cbAddDate.Name = "cbAddDate";
            this.cbAddDate.Size = new System.Drawing.Size(137, 17);
            this.cbAddDate.TabIndex = 1;
            this.cbAddDate.Text = "Add date in field named";
            this.cbAddDate.UseVisualStyleBackColor = true;
            this.cbAddDate.CheckedChanged += new System.EventHandler(this.cbAddDate_CheckedChanged);
            // 
            // rbMark
            // 
            this.rbMark.AutoSize = true;
            this.rbMark.Location = new System.Drawing.Point(9, 232);
            this.rbMark.Name = "rbMark";
            this.rbMark.Size = new System.Drawing.Size(270, 17);
            this.rbMark.TabIndex = 7;
            this.rbMark.TabStop = true;
            this.rbMark.Text = "Update the records that matches the Sender’s email";
            this.rbMark.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(94, 256);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "in the field named";
            // 
            // rbSetField
            // 
            this.rbSetField.AutoSize = true;
            this.rbSetField.Checked = true;
            this.rbSetField.Location = new System.Drawing.Point(11, 3);
            this.rbSetField.Name = "rbSetField";
            this.rbSetField.Size = new System.Drawing.Size(127, 17);
            this.rbSetField.TabIndex = 0;
            this.rbSetField.TabStop = true;
            this.rbSetField.Text = "by setting field named";
            this.rbSetField.UseVisualStyleBackColor = true;
            this.rbSetField.CheckedChanged += new System.EventHandler(this.rbSetField_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(247, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "to value";
            // 
            // rbUpdateDate
            // 
            this.rbUpdateDate.AutoSize = true;
            this.rbUpdateDate.Location = new System.Drawing.Point(11, 32);
            this.rbUpdateDate.Name = "rbUpdateDate";
            this.rbUpdateDate.Size = new System.Drawing.Size(190, 17);
            this.rbUpdateDate.TabIndex = 4;
            this.rbUpdateDate.TabStop = true;
            this.rbUpdateDate.Text = "by updating the date in field named";
            this.rbUpdateDate.UseVisualStyleBackColor = true;
            this.rbUpdateDate.CheckedChanged += new System.EventHandler(this.rbUpdateDate_CheckedChanged);
            // 
            // panelAdd
            // 
            this.panelAdd.Controls.Add(this.cBAllowDublicate);
            this.panelAdd.Controls.Add(this.cbAddDate);
            this.panelAdd.Controls.Add(this.cbDateTimeField);
            this.panelAdd.Location = new System.Drawing.Point(21, 175);
            this.panelAdd.Margin = new System.Windows.Forms.Padding(0);
            this.panelAdd.Name = "panelAdd";
            this.panelAdd.Size = new System.Drawing.Size(469, 54);
            this.panelAdd.TabIndex = 6;
            // 
            // cbDateTimeField
            // 
            this.cbDateTimeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateTimeField.FormattingEnabled = true;
            this.cbDateTimeField.Location = new System.Drawing.Point(170, 22);
            this.cbDateTimeField.Name = "cbDateTimeField";
            this.cbDateTimeField.Size = new System.Drawing.Size(260, 21);
            this.cbDateTimeField.TabIndex = 2;
            this.cbDateTimeField.SelectionChangeCommitted += new System.EventHandler(this.cbDateTimeField_SelectionChangeCommitted);
            // 
            // panelUpdate
            // 
            this.panelUpdate.Controls.Add(this.toolStrip);
            this.panelUpdate.Controls.Add(this.textBox1);
            this.panelUpdate.Controls.Add(this.cbSetField);
            this.panelUpdate.Controls.Add(this.cbUpdateTimeField);
            this.panelUpdate.Controls.Add(this.label3);
            this.panelUpdate.Controls.Add(this.rbUpdateDate);
            this.panelUpdate.Controls.Add(this.rbSetField);
            this.panelUpdate.Location = new System.Drawing.Point(20, 283);
            this.panelUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.panelUpdate.Name = "panelUpdate";
            this.panelUpdate.Size = new System.Drawing.Size(470, 61);
            this.panelUpdate.TabIndex = 10;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlValue,
            this.tsLiteral});
            this.toolStrip.Location = new System.Drawing.Point(295, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(59, 25);
            this.toolStrip.Stretch = true;
            this.toolStrip.TabIndex = 3;
            this.toolStrip.TabStop = true;
            this.toolStrip.Text = "toolStripValue";
            // 
            // tlValue
            // 
            this.tlValue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlValue.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subjectToolStripMenuItem,
            this.fromToolStripMenuItem,
            this.toToolStripMenuItem,
            this.replyToToolStripMenuItem,
            this.dAToolStripMenuItem,
            this.toolStripSeparator1,
            this.literalToolStripMenuItem,
            this.toolStripSeparator2,
            this.SenderToolStripMenuItem});
            this.tlValue.Image = ((System.Drawing.Image)(resources.GetObject("tlValue.Image")));
            this.tlValue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlValue.Name = "tlValue";
            this.tlValue.Size = new System.Drawing.Size(56, 22);
            this.tlValue.Text = "Subject";
            // 
            // subjectToolStripMenuItem
            // 
            this.subjectToolStripMenuItem.Name = "subjectToolStripMenuItem";
            this.subjectToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.subjectToolStripMenuItem.Text = "Subject";
            this.subjectToolStripMenuItem.Click += new System.EventHandler(this.subjectToolStripMenuItem_Click);
            // 
            // fromToolStripMenuItem
            // 
            this.fromToolStripMenuItem.Name = "fromToolStripMenuItem";
            this.fromToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.fromToolStripMenuItem.Text = "From";
            this.fromToolStripMenuItem.Click += new System.EventHandler(this.fromToolStripMenuItem_Click);
            // 
            // toToolStripMenuItem
            // 
            this.toToolStripMenuItem.Name = "toToolStripMenuItem";
            this.toToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.toToolStripMenuItem.Text = "To";
            this.toToolStripMenuItem.Click += new System.EventHandler(this.toToolStripMenuItem_Click);
            // 
            // replyToToolStripMenuItem
            // 
            this.replyToToolStripMenuItem.Name = "replyToToolStripMenuItem";
            this.replyToToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.replyToToolStripMenuItem.Text = "Reply-To";
            this.replyToToolStripMenuItem.Click += new System.EventHandler(this.replyToToolStripMenuItem_Click);
            // 
            // dAToolStripMenuItem
            // 
            this.dAToolStripMenuItem.Name = "dAToolStripMenuItem";
            this.dAToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.dAToolStripMenuItem.Text = "Date";
            this.dAToolStripMenuItem.Click += new System.EventHandler(this.dAToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(125, 6);
            // 
            // literalToolStripMenuItem
            // 
            this.literalToolStripMenuItem.Name = "literalToolStripMenuItem";
            this.literalToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.literalToolStripMenuItem.Text = "Literal";
            this.literalToolStripMenuItem.Click += new System.EventHandler(this.literalToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(125, 6);
            // 
            // SenderToolStripMenuItem
            // 
            this.SenderToolStripMenuItem.Name = "SenderToolStripMenuItem";
            this.SenderToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.SenderToolStripMenuItem.Text = "Sender";
            this.SenderToolStripMenuItem.Click += new System.EventHandler(this.SenderToolStripMenuItem_Click);
            // 
            // tsLiteral
            // 
            this.tsLiteral.Name = "tsLiteral";
            this.tsLiteral.ShortcutsEnabled = false;
            this.tsLiteral.Size = new System.Drawing.Size(85, 25);
            this.tsLiteral.Visible = false;
            this.tsLiteral.TextChanged += new System.EventHandler(this.tsLiteral_TextChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(148, 242);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(187, 20);
            this.textBox1.TabIndex = 5;
            // 
            // cbSetField
            // 
            this.cbSetField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSetField.FormattingEnabled = true;
            this.cbSetField.Location = new System.Drawing.Point(144, 4);
            this.cbSetField.Name = "cbSetField";
            this.cbSetField.Size = new System.Drawing.Size(96, 21);
            this.cbSetField.TabIndex = 1;
            this.cbSetField.SelectionChangeCommitted += new System.EventHandler(this.cbSetField_SelectionChangeCommitted);
            // 
            // cbUpdateTimeField
            // 
            this.cbUpdateTimeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUpdateTimeField.FormattingEnabled = true;
            this.cbUpdateTimeField.Location = new System.Drawing.Point(207, 31);
            this.cbUpdateTimeField.Name = "cbUpdateTimeField";
            this.cbUpdateTimeField.Size = new System.Drawing.Size(223, 21);
            this.cbUpdateTimeField.TabIndex = 5;
            this.cbUpdateTimeField.SelectionChangeCommitted += new System.EventHandler(this.cbUpdateTimeField_SelectionChangeCommitted);
            // 
            // cbDataBaseType
            // 
            this.cbDataBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataBaseType.FormattingEnabled = true;
            this.cbDataBaseType.Items.AddRange(new object[] {
            "SQL Server",
            "Text",
            "Excel"});
            this.cbDataBaseType.Location = new System.Drawing.Point(100, 4);
            this.cbDataBaseType.Name = "cbDataBaseType";
            this.cbDataBaseType.Size = new System.Drawing.Size(124, 21);
            this.cbDataBaseType.TabIndex = 1;
            this.cbDataBaseType.SelectionChangeCommitted += new System.EventHandler(this.cbDataBaseType_SelectionChangeCommitted);
            this.cbDataBaseType.Click += new System.EventHandler(this.cbDataBaseType_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Database Type:";
            // 
            // panelDataBaseType
            // 
            this.panelDataBaseType.Location = new System.Drawing.Point(5, 28);
            this.panelDataBaseType.Margin = new System.Windows.Forms.Padding(0);
            this.panelDataBaseType.Name = "panelDataBaseType";
            this.panelDataBaseType.Size = new System.Drawing.Size(485, 94);
            this.panelDataBaseType.TabIndex = 2;
            // 
            // cbAddSenderToFieldList
            // 
            this.cbAddSenderToFieldList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddSenderToFieldList.FormattingEnabled = true;
            this.cbAddSenderToFieldList.Location = new System.Drawing.Point(191, 154);
            this.cbAddSenderToFieldList.Name = "cbAddSenderToFieldList";
            this.cbAddSenderToFieldList.Size = new System.Drawing.Size(259, 21);
            this.cbAddSenderToFieldList.TabIndex = 5;
            this.cbAddSenderToFieldList.SelectionChangeCommitted += new System.EventHandler(this.cbAddSenderToFieldList_SelectionChangeCommitted);
            // 
            // LoadData
            // 
            this.LoadData.Location = new System.Drawing.Point(8, 125);
            this.LoadData.Name = "LoadData";
            this.LoadData.Size = new System.Drawing.Size(102, 23);
            this.LoadData.TabIndex = 3;
            this.LoadData.Text = "Load columns";
            this.LoadData.UseVisualStyleBackColor = true;
            this.LoadData.Click += new System.EventHandler(this.LoadData_Click);
            // 
            // cbMark
            // 
            this.cbMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMark.FormattingEnabled = true;
            this.cbMark.Location = new System.Drawing.Point(190, 253);
            this.cbMark.Name = "cbMark";
            this.cbMark.Size = new System.Drawing.Size(260, 21);
            this.cbMark.TabIndex = 9;
            this.cbMark.SelectionChangeCommitted += new System.EventHandler(this.cbMark_SelectionChangeCommitted);
            // 
            // errorProviderLoadColumns
            // 
            this.errorProviderLoadColumns.ContainerControl = this;
            // 
            // UpdateDataBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LoadData);
            this.Controls.Add(this.cbMark);
            this.Controls.Add(this.cbAddSenderToFieldList);
            this.Controls.Add(this.panelDataBaseType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbDataBaseType);
            this.Controls.Add(this.panelUpdate);
            this.Controls.Add(this.panelAdd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbMark);
            this.Controls.Add(this.rbAdd);
            this.Name = "UpdateDataBaseControl";
            this.Size = new System.Drawing.Size(535, 353);
            this.panelAdd.ResumeLayout(false);
            this.panelAdd.PerformLayout();
            this.panelUpdate.ResumeLayout(false);
            this.panelUpdate.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLoadColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.RadioButton rbAdd;
        public System.Windows.Forms.CheckBox cBAllowDublicate;
        public System.Windows.Forms.CheckBox cbAddDate;
        public System.Windows.Forms.RadioButton rbMark;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.RadioButton rbSetField;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton rbUpdateDate;
        public System.Windows.Forms.Panel panelAdd;
        public System.Windows.Forms.Panel panelUpdate;
        public SyvaRex.PopMonger.FilterControl.CoolToolStrip toolStrip;
        public System.Windows.Forms.ToolStripDropDownButton tlValue;
        public System.Windows.Forms.ToolStripMenuItem subjectToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem fromToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem toToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem replyToToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem dAToolStripMenuItem;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem literalToolStripMenuItem;
        public System.Windows.Forms.ToolStripTextBox tsLiteral;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelDataBaseType;
        public System.Windows.Forms.ComboBox cbDataBaseType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem SenderToolStripMenuItem;
        public System.Windows.Forms.TextBox textBox1;
        public System.Windows.Forms.ComboBox cbAddSenderToFieldList;
        public System.Windows.Forms.ComboBox cbDateTimeField;
        public System.Windows.Forms.ComboBox cbSetField;
        public System.Windows.Forms.ComboBox cbUpdateTimeField;
        public System.Windows.Forms.ComboBox cbMark;
        private SyvaRex.Components.ErrorProviderFixed errorProviderLoadColumns;
        public System.Windows.Forms.Button LoadData;
    }
}
