namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
  partial class WizardExcelControl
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
      this.panelExcel = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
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
      this.openFileDialogExcel = new System.Windows.Forms.OpenFileDialog();
      this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
      this.panelExcel.SuspendLayout();
      this.panelAdd.SuspendLayout();
      this.gtopuLocation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // panelExcel
      // 
      this.panelExcel.Controls.Add(this.label1);
      this.panelExcel.Controls.Add(this.cbAddSenderToFieldList);
      this.panelExcel.Controls.Add(this.panelAdd);
      this.panelExcel.Controls.Add(this.LoadData);
      this.panelExcel.Controls.Add(this.gtopuLocation);
      this.panelExcel.Controls.Add(this.label2);
      this.panelExcel.Controls.Add(this.bthBrowse);
      this.panelExcel.Controls.Add(this.tbBookPath);
      this.panelExcel.Location = new System.Drawing.Point(0, 0);
      this.panelExcel.Name = "panelExcel";
      this.panelExcel.Size = new System.Drawing.Size(491, 231);
      this.panelExcel.TabIndex = 13;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(14, 147);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(156, 13);
      this.label1.TabIndex = 20;
      this.label1.Text = "Add sender to list in field named";
      // 
      // cbAddSenderToFieldList
      // 
      this.cbAddSenderToFieldList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbAddSenderToFieldList.FormattingEnabled = true;
      this.cbAddSenderToFieldList.Location = new System.Drawing.Point(176, 144);
      this.cbAddSenderToFieldList.Name = "cbAddSenderToFieldList";
      this.cbAddSenderToFieldList.Size = new System.Drawing.Size(246, 21);
      this.cbAddSenderToFieldList.TabIndex = 18;
      this.cbAddSenderToFieldList.SelectionChangeCommitted += new System.EventHandler(this.cbAddSenderToFieldList_SelectionChangeCommitted);
      // 
      // panelAdd
      // 
      this.panelAdd.Controls.Add(this.cBAllowDublicate);
      this.panelAdd.Controls.Add(this.cbAddDate);
      this.panelAdd.Controls.Add(this.cbDateTimeField);
      this.panelAdd.Location = new System.Drawing.Point(17, 168);
      this.panelAdd.Margin = new System.Windows.Forms.Padding(0);
      this.panelAdd.Name = "panelAdd";
      this.panelAdd.Size = new System.Drawing.Size(436, 54);
      this.panelAdd.TabIndex = 19;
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
      this.cbDateTimeField.Location = new System.Drawing.Point(159, 22);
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
      // openFileDialogExcel
      // 
      this.openFileDialogExcel.Filter = "Excel 97 - 2007 files (*.xls, *.xlsx)|*.xls;*.xlsx";
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // WizardExcelControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelExcel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "WizardExcelControl";
      this.Size = new System.Drawing.Size(497, 236);
      this.panelExcel.ResumeLayout(false);
      this.panelExcel.PerformLayout();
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
    private System.Windows.Forms.OpenFileDialog openFileDialogExcel;
    private SyvaRex.Components.ErrorProviderFixed errorProvider;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.ComboBox cbAddSenderToFieldList;
    public System.Windows.Forms.Panel panelAdd;
    public System.Windows.Forms.CheckBox cBAllowDublicate;
    public System.Windows.Forms.CheckBox cbAddDate;
    public System.Windows.Forms.ComboBox cbDateTimeField;
    #endregion
  }
}
