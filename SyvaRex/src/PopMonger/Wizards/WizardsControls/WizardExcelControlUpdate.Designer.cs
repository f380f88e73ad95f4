namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
    partial class WizardExcelControlUpdate
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardExcelControlUpdate));
            this.panelExcel = new System.Windows.Forms.Panel();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.cbUpdateTimeField = new System.Windows.Forms.ComboBox();
            this.rbUpdateDate = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSetField = new System.Windows.Forms.ComboBox();
            this.rbSetField = new System.Windows.Forms.RadioButton();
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
            this.rbMark = new System.Windows.Forms.RadioButton();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.cbAddSenderToFieldList = new System.Windows.Forms.ComboBox();
            this.panelAdd = new System.Windows.Forms.Panel();
            this.cBAllowDublicate = new System.Windows.Forms.CheckBox();
            this.cbAddDate = new System.Windows.Forms.CheckBox();
            this.cbDateTimeField = new System.Windows.Forms.ComboBox();
            this.LoadData = new System.Windows.Forms.Button();
            this.gtopuLocation = new System.Windows.Forms.GroupBox();
            this.tbEndingColumn = new System.Windows.Forms.TextBox();
            this.tbStartingColumn = new System.Windows.Forms.TextBox();
            this.tbRow = new System.Windows.Forms.TextBox();
            this.cbWorksheet = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.bthBrowse = new System.Windows.Forms.Button();
            this.tbBookPath = new System.Windows.Forms.TextBox();
            this.cbMark = new System.Windows.Forms.ComboBox();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.openFileDialogExcel = new System.Windows.Forms.OpenFileDialog();
            this.panelExcel.SuspendLayout();
            this.panelUpdate.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panelAdd.SuspendLayout();
            this.gtopuLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelExcel
            // 
            this.panelExcel.Controls.Add(this.panelUpdate);
            this.panelExcel.Controls.Add(this.rbMark);
            this.panelExcel.Controls.Add(this.rbAdd);
            this.panelExcel.Controls.Add(this.cbAddSenderToFieldList);
            this.panelExcel.Controls.Add(this.panelAdd);
            this.panelExcel.Controls.Add(this.LoadData);
            this.panelExcel.Controls.Add(this.gtopuLocation);
            this.panelExcel.Controls.Add(this.label2);
            this.panelExcel.Controls.Add(this.bthBrowse);
            this.panelExcel.Controls.Add(this.tbBookPath);
            this.panelExcel.Controls.Add(this.cbMark);
            this.panelExcel.Location = new System.Drawing.Point(3, 3);
            this.panelExcel.Name = "panelExcel";
            this.panelExcel.Size = new System.Drawing.Size(489, 332);
            this.panelExcel.TabIndex = 13;
            // 
            // panelUpdate
            // 
            this.panelUpdate.Controls.Add(this.cbUpdateTimeField);
            this.panelUpdate.Controls.Add(this.rbUpdateDate);
            this.panelUpdate.Controls.Add(this.label3);
            this.panelUpdate.Controls.Add(this.cbSetField);
            this.panelUpdate.Controls.Add(this.rbSetField);
            this.panelUpdate.Controls.Add(this.toolStrip);
            this.panelUpdate.Location = new System.Drawing.Point(16, 262);
            this.panelUpdate.Name = "panelUpdate";
            this.panelUpdate.Size = new System.Drawing.Size(469, 62);
            this.panelUpdate.TabIndex = 25;
            // 
            // cbUpdateTimeField
            // 
            this.cbUpdateTimeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUpdateTimeField.FormattingEnabled = true;
            this.cbUpdateTimeField.Location = new System.Drawing.Point(208, 33);
            this.cbUpdateTimeField.Name = "cbUpdateTimeField";
            this.cbUpdateTimeField.Size = new System.Drawing.Size(219, 21);
            this.cbUpdateTimeField.TabIndex = 5;
            this.cbUpdateTimeField.SelectionChangeCommitted += new System.EventHandler(this.cbUpdateTimeField_SelectionChangeCommitted);
            // 
            // rbUpdateDate
            // 
            this.rbUpdateDate.AutoSize = true;
            this.rbUpdateDate.Location = new System.Drawing.Point(12, 33);
            this.rbUpdateDate.Name = "rbUpdateDate";
            this.rbUpdateDate.Size = new System.Drawing.Size(190, 17);
            this.rbUpdateDate.TabIndex = 4;
            this.rbUpdateDate.TabStop = true;
            this.rbUpdateDate.Text = "by updating the date in field named";
            this.rbUpdateDate.UseVisualStyleBackColor = true;
            this.rbUpdateDate.CheckedChanged += new System.EventHandler(this.rbUpdateDate_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(257, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "to value";
            // 
            // cbSetField
            // 
            this.cbSetField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSetField.FormattingEnabled = true;
            this.cbSetField.Location = new System.Drawing.Point(145, 6);
            this.cbSetField.Name = "cbSetField";
            this.cbSetField.Size = new System.Drawing.Size(96, 21);
            this.cbSetField.TabIndex = 1;
            this.cbSetField.SelectionChangeCommitted += new System.EventHandler(this.cbSetField_SelectionChangeCommitted);
            // 
            // rbSetField
            // 
            this.rbSetField.AutoSize = true;
            this.rbSetField.Checked = true;
            this.rbSetField.Location = new System.Drawing.Point(12, 7);
            this.rbSetField.Name = "rbSetField";
            this.rbSetField.Size = new System.Drawing.Size(127, 17);
            this.rbSetField.TabIndex = 0;
            this.rbSetField.TabStop = true;
            this.rbSetField.Text = "by setting field named";
            this.rbSetField.UseVisualStyleBackColor = true;
            this.rbSetField.CheckedChanged += new System.EventHandler(this.rbSetField_CheckedChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlValue,
            this.tsLiteral});
            this.toolStrip.Location = new System.Drawing.Point(305, 7);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(162, 25);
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
            this.subjectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.subjectToolStripMenuItem.Text = "Subject";
            this.subjectToolStripMenuItem.Click += new System.EventHandler(this.subjectToolStripMenuItem_Click);
            // 
            // fromToolStripMenuItem
            // 
            this.fromToolStripMenuItem.Name = "fromToolStripMenuItem";
            this.fromToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.fromToolStripMenuItem.Text = "From";
            this.fromToolStripMenuItem.Click += new System.EventHandler(this.fromToolStripMenuItem_Click);
            // 
            // toToolStripMenuItem
            // 
            this.toToolStripMenuItem.Name = "toToolStripMenuItem";
            this.toToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.toToolStripMenuItem.Text = "To";
            this.toToolStripMenuItem.Click += new System.EventHandler(this.toToolStripMenuItem_Click);
            // 
            // replyToToolStripMenuItem
            // 
            this.replyToToolStripMenuItem.Name = "replyToToolStripMenuItem";
            this.replyToToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.replyToToolStripMenuItem.Text = "Reply-To";
            this.replyToToolStripMenuItem.Click += new System.EventHandler(this.replyToToolStripMenuItem_Click);
            // 
            // dAToolStripMenuItem
            // 
            this.dAToolStripMenuItem.Name = "dAToolStripMenuItem";
            this.dAToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dAToolStripMenuItem.Text = "Date";
            this.dAToolStripMenuItem.Click += new System.EventHandler(this.dAToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // literalToolStripMenuItem
            // 
            this.literalToolStripMenuItem.Name = "literalToolStripMenuItem";
            this.literalToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.literalToolStripMenuItem.Text = "Literal";
            this.literalToolStripMenuItem.Click += new System.EventHandler(this.literalToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // SenderToolStripMenuItem
            // 
            this.SenderToolStripMenuItem.Name = "SenderToolStripMenuItem";
            this.SenderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.SenderToolStripMenuItem.Text = "Sender";
            this.SenderToolStripMenuItem.Click += new System.EventHandler(this.SenderToolStripMenuItem_Click);
            // 
            // tsLiteral
            // 
            this.tsLiteral.Name = "tsLiteral";
            this.tsLiteral.ShortcutsEnabled = false;
            this.tsLiteral.Size = new System.Drawing.Size(70, 25);
            this.tsLiteral.Visible = false;
            this.tsLiteral.TextChanged += new System.EventHandler(this.tsLiteral_TextChanged);
            // 
            // rbMark
            // 
            this.rbMark.AutoSize = true;
            this.rbMark.Location = new System.Drawing.Point(17, 236);
            this.rbMark.Name = "rbMark";
            this.rbMark.Size = new System.Drawing.Size(356, 17);
            this.rbMark.TabIndex = 24;
            this.rbMark.TabStop = true;
            this.rbMark.Text = "Update the records that matches the Sender’s email in the field named";
            this.rbMark.UseVisualStyleBackColor = true;
            this.rbMark.CheckedChanged += new System.EventHandler(this.rbMark_CheckedChanged);
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Location = new System.Drawing.Point(17, 145);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(174, 17);
            this.rbAdd.TabIndex = 24;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "Add sender to list in field named";
            this.rbAdd.UseVisualStyleBackColor = true;
            this.rbAdd.CheckedChanged += new System.EventHandler(this.rbAdd_CheckedChanged);
            // 
            // cbAddSenderToFieldList
            // 
            this.cbAddSenderToFieldList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddSenderToFieldList.FormattingEnabled = true;
            this.cbAddSenderToFieldList.Location = new System.Drawing.Point(197, 145);
            this.cbAddSenderToFieldList.Name = "cbAddSenderToFieldList";
            this.cbAddSenderToFieldList.Size = new System.Drawing.Size(246, 21);
            this.cbAddSenderToFieldList.TabIndex = 21;
            this.cbAddSenderToFieldList.SelectionChangeCommitted += new System.EventHandler(this.cbAddSenderToFieldList_SelectionChangeCommitted);
            // 
            // panelAdd
            // 
            this.panelAdd.Controls.Add(this.cBAllowDublicate);
            this.panelAdd.Controls.Add(this.cbAddDate);
            this.panelAdd.Controls.Add(this.cbDateTimeField);
            this.panelAdd.Location = new System.Drawing.Point(17, 169);
            this.panelAdd.Margin = new System.Windows.Forms.Padding(0);
            this.panelAdd.Name = "panelAdd";
            this.panelAdd.Size = new System.Drawing.Size(469, 54);
            this.panelAdd.TabIndex = 22;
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
            // cbDateTimeField
            // 
            this.cbDateTimeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateTimeField.FormattingEnabled = true;
            this.cbDateTimeField.Location = new System.Drawing.Point(180, 22);
            this.cbDateTimeField.Name = "cbDateTimeField";
            this.cbDateTimeField.Size = new System.Drawing.Size(246, 21);
            this.cbDateTimeField.TabIndex = 2;
            this.cbDateTimeField.SelectionChangeCommitted += new System.EventHandler(this.cbDateTimeField_SelectionChangeCommitted);
            // 
            // LoadData
            // 
            this.LoadData.Location = new System.Drawing.Point(17, 116);
            this.LoadData.Name = "LoadData";
            this.LoadData.Size = new System.Drawing.Size(93, 23);
            this.LoadData.TabIndex = 16;
            this.LoadData.Text = "Load columns";
            this.LoadData.UseVisualStyleBackColor = true;
            this.LoadData.Click += new System.EventHandler(this.LoadData_Click);
            // 
            // gtopuLocation
            // 
            this.gtopuLocation.Controls.Add(this.tbEndingColumn);
            this.gtopuLocation.Controls.Add(this.tbStartingColumn);
            this.gtopuLocation.Controls.Add(this.tbRow);
            this.gtopuLocation.Controls.Add(this.cbWorksheet);
            this.gtopuLocation.Controls.Add(this.label8);
            this.gtopuLocation.Controls.Add(this.label7);
            this.gtopuLocation.Controls.Add(this.label6);
            this.gtopuLocation.Controls.Add(this.label5);
            this.gtopuLocation.Location = new System.Drawing.Point(17, 33);
            this.gtopuLocation.Name = "gtopuLocation";
            this.gtopuLocation.Size = new System.Drawing.Size(436, 67);
            this.gtopuLocation.TabIndex = 15;
            this.gtopuLocation.TabStop = false;
            this.gtopuLocation.Text = "Location of field names in spreadsheet";
            // 
            // tbEndingColumn
            // 
            this.tbEndingColumn.Location = new System.Drawing.Point(333, 42);
            this.tbEndingColumn.MaxLength = 3;
            this.tbEndingColumn.Name = "tbEndingColumn";
            this.tbEndingColumn.Size = new System.Drawing.Size(72, 20);
            this.tbEndingColumn.TabIndex = 10;
            this.tbEndingColumn.Text = "B";
            this.tbEndingColumn.TextChanged += new System.EventHandler(this.tbEndingColumn_TextChanged);
            // 
            // tbStartingColumn
            // 
            this.tbStartingColumn.Location = new System.Drawing.Point(333, 16);
            this.tbStartingColumn.MaxLength = 2;
            this.tbStartingColumn.Name = "tbStartingColumn";
            this.tbStartingColumn.Size = new System.Drawing.Size(72, 20);
            this.tbStartingColumn.TabIndex = 10;
            this.tbStartingColumn.Text = "A";
            this.tbStartingColumn.TextChanged += new System.EventHandler(this.tbStartingColumn_TextChanged);
            // 
            // tbRow
            // 
            this.tbRow.Location = new System.Drawing.Point(102, 42);
            this.tbRow.MaxLength = 6;
            this.tbRow.Name = "tbRow";
            this.tbRow.Size = new System.Drawing.Size(121, 20);
            this.tbRow.TabIndex = 9;
            this.tbRow.Text = "1";
            this.tbRow.TextChanged += new System.EventHandler(this.tbRow_TextChanged);
            // 
            // cbWorksheet
            // 
            this.cbWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorksheet.FormattingEnabled = true;
            this.cbWorksheet.Location = new System.Drawing.Point(102, 16);
            this.cbWorksheet.Name = "cbWorksheet";
            this.cbWorksheet.Size = new System.Drawing.Size(121, 21);
            this.cbWorksheet.TabIndex = 8;
            this.cbWorksheet.SelectionChangeCommitted += new System.EventHandler(this.cbWorksheet_SelectionChangeCommitted);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(246, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Ending column";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(246, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Starting column";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Row";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Worksheet name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Path to file:";
            // 
            // bthBrowse
            // 
            this.bthBrowse.Location = new System.Drawing.Point(428, 7);
            this.bthBrowse.Name = "bthBrowse";
            this.bthBrowse.Size = new System.Drawing.Size(25, 20);
            this.bthBrowse.TabIndex = 14;
            this.bthBrowse.Text = "...";
            this.bthBrowse.UseVisualStyleBackColor = true;
            this.bthBrowse.Click += new System.EventHandler(this.bthBrowse_Click);
            // 
            // tbBookPath
            // 
            this.tbBookPath.Location = new System.Drawing.Point(80, 7);
            this.tbBookPath.Name = "tbBookPath";
            this.tbBookPath.Size = new System.Drawing.Size(342, 20);
            this.tbBookPath.TabIndex = 13;
            this.tbBookPath.TextChanged += new System.EventHandler(this.tbBookPath_TextChanged);
            // 
            // cbMark
            // 
            this.cbMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMark.FormattingEnabled = true;
            this.cbMark.Location = new System.Drawing.Point(379, 235);
            this.cbMark.Name = "cbMark";
            this.cbMark.Size = new System.Drawing.Size(64, 21);
            this.cbMark.TabIndex = 11;
            this.cbMark.SelectionChangeCommitted += new System.EventHandler(this.cbMark_SelectionChangeCommitted);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // openFileDialogExcel
            // 
            this.openFileDialogExcel.Filter = "Excel 97 - 2007 files (*.xls, *.xlsx)|*.xls;*.xlsx";
            // 
            // WizardExcelControlUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelExcel);
            this.Name = "WizardExcelControlUpdate";
            this.Size = new System.Drawing.Size(508, 346);
            this.panelExcel.ResumeLayout(false);
            this.panelExcel.PerformLayout();
            this.panelUpdate.ResumeLayout(false);
            this.panelUpdate.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelAdd.ResumeLayout(false);
            this.panelAdd.PerformLayout();
            this.gtopuLocation.ResumeLayout(false);
            this.gtopuLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelExcel;
        private System.Windows.Forms.Button LoadData;
        private System.Windows.Forms.GroupBox gtopuLocation;
        public System.Windows.Forms.TextBox tbEndingColumn;
        public System.Windows.Forms.TextBox tbStartingColumn;
        public System.Windows.Forms.TextBox tbRow;
        public System.Windows.Forms.ComboBox cbWorksheet;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button bthBrowse;
        public System.Windows.Forms.TextBox tbBookPath;
        public SyvaRex.PopMonger.FilterControl.CoolToolStrip toolStrip;
        public System.Windows.Forms.ToolStripDropDownButton tlValue;
        public System.Windows.Forms.ToolStripMenuItem subjectToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem fromToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem toToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem replyToToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem dAToolStripMenuItem;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem literalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem SenderToolStripMenuItem;
        public System.Windows.Forms.ToolStripTextBox tsLiteral;
        public System.Windows.Forms.RadioButton rbSetField;
        public System.Windows.Forms.ComboBox cbUpdateTimeField;
        public System.Windows.Forms.ComboBox cbSetField;
        public System.Windows.Forms.ComboBox cbMark;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton rbUpdateDate;
        private SyvaRex.Components.ErrorProviderFixed errorProvider;
        private System.Windows.Forms.OpenFileDialog openFileDialogExcel;
        public System.Windows.Forms.ComboBox cbAddSenderToFieldList;
        public System.Windows.Forms.Panel panelAdd;
        public System.Windows.Forms.CheckBox cBAllowDublicate;
        public System.Windows.Forms.CheckBox cbAddDate;
        public System.Windows.Forms.ComboBox cbDateTimeField;
        private System.Windows.Forms.RadioButton rbMark;
        private System.Windows.Forms.RadioButton rbAdd;
        private System.Windows.Forms.Panel panelUpdate;
    }
}
