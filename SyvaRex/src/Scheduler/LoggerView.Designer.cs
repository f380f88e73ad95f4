namespace SyvaRex.Scheduler
{
  partial class LoggerView
  {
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
    private void InitializeComponent()
    {
      this.dataGridViewLog = new System.Windows.Forms.DataGridView();
      this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colInform = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.btnClear = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLog)).BeginInit();
      this.SuspendLayout();
      // 
      // dataGridViewLog
      // 
      this.dataGridViewLog.AllowUserToAddRows = false;
      this.dataGridViewLog.AllowUserToDeleteRows = false;
      this.dataGridViewLog.AllowUserToResizeRows = false;
      this.dataGridViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridViewLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colTime,
            this.colInform});
      this.dataGridViewLog.Location = new System.Drawing.Point(20, 20);
      this.dataGridViewLog.MultiSelect = false;
      this.dataGridViewLog.Name = "dataGridViewLog";
      this.dataGridViewLog.ReadOnly = true;
      this.dataGridViewLog.RowHeadersVisible = false;
      this.dataGridViewLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewLog.Size = new System.Drawing.Size(516, 333);
      this.dataGridViewLog.TabIndex = 0;
      // 
      // colType
      // 
      this.colType.HeaderText = "Type";
      this.colType.Name = "colType";
      this.colType.ReadOnly = true;
      // 
      // colTime
      // 
      this.colTime.HeaderText = "Time";
      this.colTime.Name = "colTime";
      this.colTime.ReadOnly = true;
      // 
      // colInform
      // 
      this.colInform.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colInform.HeaderText = "Information";
      this.colInform.Name = "colInform";
      this.colInform.ReadOnly = true;
      // 
      // btnClear
      // 
      this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClear.Location = new System.Drawing.Point(461, 359);
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new System.Drawing.Size(75, 23);
      this.btnClear.TabIndex = 1;
      this.btnClear.Text = "Clear Log";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // LoggerView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnClear);
      this.Controls.Add(this.dataGridViewLog);
      this.Name = "LoggerView";
      this.Size = new System.Drawing.Size(555, 395);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLog)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.DataGridView dataGridViewLog;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.DataGridViewTextBoxColumn colType;
    private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
    private System.Windows.Forms.DataGridViewTextBoxColumn colInform;
  }
}
