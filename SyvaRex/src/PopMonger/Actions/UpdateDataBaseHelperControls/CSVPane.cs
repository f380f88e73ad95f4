/*
 * Path picker row for a data file, made of a text box, a browse button and an open-file dialog
 * filtered to .txt with an all-files fallback. Picking an existing file writes its trimmed path
 * into the text box, which raises TextChanged and so OnControlChange, and then raises
 * FileSelected. Typing a path reports only a control change, not FileSelected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using ParentActionControl = SyvaRex.PopMonger.Actions.ParentActionControl;

namespace SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls
{
	public class CSVPane : ParentActionControl
	{
		/// <summary>
		/// Public delegate field rather than an event; it is invoked only after a browsed file
		/// passes the existence check.
		/// </summary>
		public EventHandler FileSelected;

		private System.ComponentModel.IContainer components;

		public Button bthBrowse;

		private OpenFileDialog openFileDialog;

		private Label label1;

		public TextBox tbCSV;

		public CSVPane(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			InitializeComponent();
		}

		/// <summary>
		/// A dialog result other than OK, or a trimmed path that does not exist, leaves the text
		/// box unchanged.
		/// </summary>
		private void bthBrowse_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;
			if (!File.Exists(openFileDialog.FileName.Trim()))
			{
				MessageBox.Show("Enter correct path to file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			tbCSV.Text = openFileDialog.FileName.Trim();
			OnFileSelected();
		}

		/// <summary>
		/// Clearing a non-empty box also raises TextChanged, so a control change is reported.
		/// </summary>
		public override void SetDefaultValues()
		{
			tbCSV.Clear();
		}

		private void tbCSV_TextChanged(object sender, EventArgs e)
		{
			OnControlChange();
		}

		/// <summary>
		/// This method escape event about change selection data file
		/// </summary>
		private void OnFileSelected()
		{
			var handler = FileSelected;
			if (handler != null)
				handler(this, EventArgs.Empty);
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
			this.bthBrowse = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.tbCSV = new System.Windows.Forms.TextBox();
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
			this.bthBrowse.Click += new System.EventHandler(this.bthBrowse_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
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
			// tbCSV
			// 
			this.tbCSV.Location = new System.Drawing.Point(95, 0);
			this.tbCSV.Name = "tbCSV";
			this.tbCSV.Size = new System.Drawing.Size(325, 20);
			this.tbCSV.TabIndex = 1;
			this.tbCSV.TextChanged += new System.EventHandler(this.tbCSV_TextChanged);
			// 
			// CSVPane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bthBrowse);
			this.Controls.Add(this.tbCSV);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CSVPane";
			this.Size = new System.Drawing.Size(497, 29);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
