namespace SyvaRex.Settings
{
    public partial class BounceFailWizardPage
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

        private System.Windows.Forms.Label labelFailures;
        private SyvaRex.Components.RichTextBoxExtended richTextBoxFailures;
        private System.Windows.Forms.Label label1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labelFailures = new System.Windows.Forms.Label();
            richTextBoxFailures = new SyvaRex.Components.RichTextBoxExtended();
            label1 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // labelFailures
            // 
            labelFailures.AutoSize = true;
            labelFailures.Location = new System.Drawing.Point(20, 18);
            labelFailures.Name = "labelFailures";
            labelFailures.Size = new System.Drawing.Size(254, 13);
            labelFailures.TabIndex = 1;
            labelFailures.Text = "Recognize messages with these subjects as failures:";
            // 
            // richTextBoxFailures
            // 
            richTextBoxFailures.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richTextBoxFailures.Location = new System.Drawing.Point(20, 45);
            richTextBoxFailures.Name = "richTextBoxFailures";
            richTextBoxFailures.Size = new System.Drawing.Size(510, 292);
            richTextBoxFailures.TabIndex = 2;
            richTextBoxFailures.Text = "";
            richTextBoxFailures.TextChanged += new System.EventHandler(richTextBoxFailures_TextChanged);
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 351);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(446, 26);
            label1.TabIndex = 3;
            label1.Text = "Use ? and * as wildcards to match any character or a group of characters.  Case insensitive.  \r\nIn scripts, the original To: email address is available through the FailedAddress() function.";
            // 
            // BounceFailWizardPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(richTextBoxFailures);
            Controls.Add(label1);
            Controls.Add(labelFailures);
            Name = "BounceFailWizardPage";
            Size = new System.Drawing.Size(555, 395);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
