namespace SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls
{
    partial class ExcelPane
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
            this.bthBrowse = new System.Windows.Forms.Button();
            this.tbBookPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.gtopuLocation = new System.Windows.Forms.GroupBox();
            this.tbEndingColumn = new System.Windows.Forms.TextBox();
            this.tbStartingColumn = new System.Windows.Forms.TextBox();
            this.tbRow = new System.Windows.Forms.TextBox();
            this.cbWorksheet = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.gtopuLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // bthBrowse
            // 
            this.bthBrowse.Location = new System.Drawing.Point(426, 0);
            this.bthBrowse.Name = "bthBrowse";
            this.bthBrowse.Size = new System.Drawing.Size(29, 20);
            this.bthBrowse.TabIndex = 2;
            this.bthBrowse.Text = "...";
            this.bthBrowse.UseVisualStyleBackColor = true;
            this.bthBrowse.Click += new System.EventHandler(this.bthBrowse_Click_1);
            // 
            // tbBookPath
            // 
            this.tbBookPath.Location = new System.Drawing.Point(95, 0);
            this.tbBookPath.Name = "tbBookPath";
            this.tbBookPath.Size = new System.Drawing.Size(325, 20);
            this.tbBookPath.TabIndex = 1;
            this.tbBookPath.TextChanged += new System.EventHandler(this.tbBookPath_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Path to file:";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Excel 97 - 2007 files (*.xls, *.xlsx)|*.xls;*.xlsx";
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
            this.gtopuLocation.Location = new System.Drawing.Point(3, 23);
            this.gtopuLocation.Name = "gtopuLocation";
            this.gtopuLocation.Size = new System.Drawing.Size(452, 67);
            this.gtopuLocation.TabIndex = 7;
            this.gtopuLocation.TabStop = false;
            this.gtopuLocation.Text = "Location of field names in spreadsheet";
            // 
            // tbEndingColumn
            // 
            this.tbEndingColumn.Location = new System.Drawing.Point(333, 42);
            this.tbEndingColumn.MaxLength = 3;
            this.tbEndingColumn.Name = "tbEndingColumn";
            this.tbEndingColumn.Size = new System.Drawing.Size(84, 20);
            this.tbEndingColumn.TabIndex = 10;
            this.tbEndingColumn.Text = "B";
            this.tbEndingColumn.TextChanged += new System.EventHandler(this.tbEndingColumn_TextChanged);
            this.tbEndingColumn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEndingColumn_KeyPress);
            // 
            // tbStartingColumn
            // 
            this.tbStartingColumn.Location = new System.Drawing.Point(333, 16);
            this.tbStartingColumn.MaxLength = 3;
            this.tbStartingColumn.Name = "tbStartingColumn";
            this.tbStartingColumn.Size = new System.Drawing.Size(84, 20);
            this.tbStartingColumn.TabIndex = 10;
            this.tbStartingColumn.Text = "A";
            this.tbStartingColumn.TextChanged += new System.EventHandler(this.tbStartingColumn_TextChanged);
            this.tbStartingColumn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbStartingColumn_KeyPress);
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
            this.tbRow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRow_KeyPress);
            // 
            // cbWorksheet
            // 
            this.cbWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorksheet.FormattingEnabled = true;
            this.cbWorksheet.Location = new System.Drawing.Point(102, 16);
            this.cbWorksheet.Name = "cbWorksheet";
            this.cbWorksheet.Size = new System.Drawing.Size(121, 21);
            this.cbWorksheet.TabIndex = 8;
            this.cbWorksheet.SelectedIndexChanged += new System.EventHandler(this.cbWorksheet_SelectedIndexChanged);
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
            // ExcelPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gtopuLocation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bthBrowse);
            this.Controls.Add(this.tbBookPath);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExcelPane";
            this.Size = new System.Drawing.Size(473, 93);
            this.gtopuLocation.ResumeLayout(false);
            this.gtopuLocation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button bthBrowse;
        public System.Windows.Forms.TextBox tbBookPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.GroupBox gtopuLocation;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox tbEndingColumn;
        public System.Windows.Forms.TextBox tbStartingColumn;
        public System.Windows.Forms.TextBox tbRow;
        public System.Windows.Forms.ComboBox cbWorksheet;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;

    }
}
