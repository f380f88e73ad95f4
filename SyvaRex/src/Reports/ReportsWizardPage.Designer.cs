using System.Windows.Forms;

namespace SyvaRex.Reports
{
    partial class ReportsWizardPage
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
            this.labelProxyServersSetup = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dataGridViewSummary = new System.Windows.Forms.DataGridView();
            this.bView = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.linkLabelReportExporting = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelProxyServersSetup
            // 
            this.labelProxyServersSetup.AutoSize = true;
            this.labelProxyServersSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProxyServersSetup.Location = new System.Drawing.Point(124, 14);
            this.labelProxyServersSetup.Name = "labelProxyServersSetup";
            this.labelProxyServersSetup.Size = new System.Drawing.Size(110, 13);
            this.labelProxyServersSetup.TabIndex = 0;
            this.labelProxyServersSetup.Text = "You can view reports.\r\n";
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
            // dataGridViewSummary
            // 
            this.dataGridViewSummary.AllowUserToAddRows = false;
            this.dataGridViewSummary.AllowUserToDeleteRows = false;
            this.dataGridViewSummary.AllowUserToResizeRows = false;
            this.dataGridViewSummary.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.dataGridViewSummary.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSummary.Location = new System.Drawing.Point(255, 113);
            this.dataGridViewSummary.MultiSelect = false;
            this.dataGridViewSummary.Name = "dataGridViewSummary";
            this.dataGridViewSummary.ReadOnly = true;
            this.dataGridViewSummary.RowHeadersVisible = false;
            this.dataGridViewSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSummary.Size = new System.Drawing.Size(280, 266);
            this.dataGridViewSummary.TabIndex = 2;
            // 
            // bView
            // 
            this.bView.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.bView.Location = new System.Drawing.Point(17, 356);
            this.bView.Name = "bView";
            this.bView.Size = new System.Drawing.Size(75, 23);
            this.bView.TabIndex = 3;
            this.bView.Text = "View";
            this.bView.UseVisualStyleBackColor = true;
            this.bView.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnExport.Location = new System.Drawing.Point(168, 356);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            this.saveFileDialog.FileName = "Report";
            this.saveFileDialog.Filter = "(*.csv)|*.csv";
            // 
            // flowPanel
            // 
            this.flowPanel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left);
            this.flowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPanel.Location = new System.Drawing.Point(17, 113);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(226, 237);
            this.flowPanel.TabIndex = 1;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // linkLabelReportExporting
            // 
            this.linkLabelReportExporting.AutoSize = true;
            this.linkLabelReportExporting.LinkColor = System.Drawing.Color.Black;
            this.linkLabelReportExporting.Location = new System.Drawing.Point(126, 31);
            this.linkLabelReportExporting.Name = "linkLabelReportExporting";
            this.linkLabelReportExporting.Size = new System.Drawing.Size(139, 13);
            this.linkLabelReportExporting.TabIndex = 36;
            this.linkLabelReportExporting.TabStop = true;
            this.linkLabelReportExporting.Text = "Report exporting online help";
            this.linkLabelReportExporting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelReportExporting_LinkClicked);
            // 
            // ReportsWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabelReportExporting);
            this.Controls.Add(this.flowPanel);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.bView);
            this.Controls.Add(this.dataGridViewSummary);
            this.Controls.Add(this.labelProxyServersSetup);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ReportsWizardPage";
            this.Size = new System.Drawing.Size(553, 395);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelProxyServersSetup;
        private PictureBox pictureBox1;
        private DataGridView dataGridViewSummary;
        private Button bView;
        private Button btnExport;
        private SaveFileDialog saveFileDialog;
        private FlowLayoutPanel flowPanel;
        private Components.ErrorProviderFixed errorProvider;
        private LinkLabel linkLabelReportExporting;
    }
}
