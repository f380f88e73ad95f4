/*
 * The splash screen shown while the main window is built. It is shown on the main thread and
 * repainted at each status, since the start does its work on that thread; with no splash shown
 * SetStatus and CloseForm do nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SplashScreen
{
    public class SplashScreen : Form
    {
        private static SplashScreen _splash;

        private Label lblTitle;
        private Label lblStatus;
        private PictureBox pictureBox;

        public SplashScreen()
        {
            InitializeComponent();
            pictureBox.Image = SyvaRex.Properties.Resources.logo;
        }

        public static void ShowSplashScreen()
        {
            if (_splash != null)
            {
                return;
            }
            _splash = new SplashScreen();
            _splash.Show();
            _splash.Refresh();
            Application.DoEvents();
        }

        public static void SetStatus(string status)
        {
            if (_splash == null)
            {
                return;
            }
            _splash.lblStatus.Text = status;
            _splash.Refresh();
            Application.DoEvents();
        }

        public static void CloseForm()
        {
            if (_splash == null)
            {
                return;
            }
            _splash.Close();
            _splash.Dispose();
            _splash = null;
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(16, 16);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(79, 101);
            this.pictureBox.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(108, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(270, 36);
            this.lblTitle.Text = "Rensalio PopMonger";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(108, 80);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(270, 40);
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(390, 134);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
