/*
 * Data source pane of the update-database action for SQL Server: a connection string and the
 * table to update. Every edit raises OnControlChange.
 */
using System;
using System.Windows.Forms;
using ParentActionControl = SyvaRex.PopMonger.Actions.ParentActionControl;

namespace SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls
{
	public class SQLServerPane : ParentActionControl
	{
		private System.ComponentModel.IContainer components;

		private Label label1;

		private Label label2;

		public TextBox tbConnectionString;

		public TextBox tbTable;

		public SQLServerPane(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			InitializeComponent();
		}

		public override void SetDefaultValues()
		{
			tbConnectionString.Clear();
			tbTable.Clear();
		}

		private void tbConnectionString_TextChanged(object sender, EventArgs e)
		{
			OnControlChange();
		}

		private void tbTable_TextChanged(object sender, EventArgs e)
		{
			OnControlChange();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbConnectionString = new System.Windows.Forms.TextBox();
			this.tbTable = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Connection string:";
			// 
			// tbConnectionString
			// 
			this.tbConnectionString.Location = new System.Drawing.Point(95, 0);
			this.tbConnectionString.Name = "tbConnectionString";
			this.tbConnectionString.Size = new System.Drawing.Size(360, 20);
			this.tbConnectionString.TabIndex = 1;
			this.tbConnectionString.TextChanged += new System.EventHandler(this.tbConnectionString_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Table:";
			// 
			// tbTable
			// 
			this.tbTable.Location = new System.Drawing.Point(95, 26);
			this.tbTable.Name = "tbTable";
			this.tbTable.Size = new System.Drawing.Size(360, 20);
			this.tbTable.TabIndex = 3;
			this.tbTable.TextChanged += new System.EventHandler(this.tbTable_TextChanged);
			// 
			// SQLServerPane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbConnectionString);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbTable);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SQLServerPane";
			this.Size = new System.Drawing.Size(497, 52);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
