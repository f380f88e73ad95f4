/*
 * About page of the Inbound section: the program's name and version and how it is registered.
 * An unregistered program says which features it limits. Next leads on to the licence agreement
 * and from there to the registration page.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Rensalio.Common.LicenceManager;
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.PopMonger
{
    public class AboutControlPage : UserControl, IWizardItem, IObjectEditor
    {
        private WizardControl _wizard;
        private IServiceProvider _serviceProvider;
        private bool _active;

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox;
        private Label labelProduct;
        private Label labelVersion;
        private Label labelRegistration;
        private Label labelLimits;

        public AboutControlPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
        }

        #region IObjectEditor Members

        public void Show(object obj)
        {
            if (!(obj is AboutStub))
                throw new ArgumentException("obj hasn't AboutStub type.");

            _wizard.SetPage(States.About);
        }

        #endregion

        #region IWizardItem Members

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public bool Change
        {
            get { return false; }
        }

        public string WizardEntityName
        {
            get { return null; }
        }

        public void Activate(WizardPageInfo info)
        {
            UpdateContent();

            info.CanBack = true;
            info.CanNext = true;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.Name = States.About;
            info.DisplayName = States.About;
            info.OnlineHelp = Resources.UrlHelp.RegistrationPage;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
        }

        public void Apply()
        {
        }

        public bool NextAction()
        {
            return true;
        }

        public bool BackAction()
        {
            return true;
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get { return States.License; }
        }

        public string Back
        {
            get { return States.Inbound; }
        }

        public WizardControl Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        #endregion

        private void UpdateContent()
        {
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            ILicenceService licenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
            if (licenceService != null && licenceService.GetRegisterType() == RegisterType.PM4Gold)
            {
                labelRegistration.Text = "Registered: PopMonger Gold" +
                    (String.IsNullOrEmpty(licenceService.Email) ? "" : " to " + licenceService.Email);
                labelLimits.Text = "";
            }
            else if (licenceService != null && licenceService.GetRegisterMailerType() != RegisterMailerType.M4Free)
            {
                labelRegistration.Text = "Registered with Rensalio Mailer v.4" +
                    (String.IsNullOrEmpty(licenceService.Email) ? "" : " to " + licenceService.Email);
                labelLimits.Text = "";
            }
            else
            {
                labelRegistration.Text = "Unregistered (free version)";
                labelLimits.Text = "The free version checks one mailbox and cannot redirect, reply or run scripts.\r\n" +
                    "Click Next to register PopMonger Gold.";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.pictureBox = new PictureBox();
            this.labelProduct = new Label();
            this.labelVersion = new Label();
            this.labelRegistration = new Label();
            this.labelLimits = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::SyvaRex.Properties.Resources.logo;
            this.pictureBox.Location = new Point(20, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(79, 101);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // labelProduct
            // 
            this.labelProduct.AutoSize = true;
            this.labelProduct.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelProduct.Location = new Point(110, 12);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new Size(170, 20);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "Rensalio PopMonger";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(112, 40);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(42, 13);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.Text = "Version";
            // 
            // labelRegistration
            // 
            this.labelRegistration.AutoSize = true;
            this.labelRegistration.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelRegistration.Location = new Point(112, 64);
            this.labelRegistration.Name = "labelRegistration";
            this.labelRegistration.Size = new Size(80, 13);
            this.labelRegistration.TabIndex = 3;
            // 
            // labelLimits
            // 
            this.labelLimits.Location = new Point(112, 86);
            this.labelLimits.Name = "labelLimits";
            this.labelLimits.Size = new Size(420, 40);
            this.labelLimits.TabIndex = 4;
            // 
            // AboutControlPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelRegistration);
            this.Controls.Add(this.labelLimits);
            this.Name = "AboutControlPage";
            this.Size = new Size(620, 419);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
