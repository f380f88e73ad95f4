namespace SyvaRex.PopMonger
{
    partial class TaskStepReplyWithText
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
            this.errorProvider = new SyvaRex.Components.ErrorProviderFixed(this.components);
            this.labelHeader = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new System.Drawing.Point(11, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(282, 16);
            this.labelHeader.TabIndex = 22;
            this.labelHeader.Text = "Subscribe Request - Confirmation Email";
            // 
            // panel
            // 
            this.panel.Location = new System.Drawing.Point(10, 33);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(471, 211);
            this.panel.TabIndex = 23;
            // 
            // TaskStepReplyWithText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.labelHeader);
            this.Name = "TaskStepReplyWithText";
            this.Size = new System.Drawing.Size(500, 272);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SyvaRex.Components.ErrorProviderFixed errorProvider;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Panel panel;
    }
}
