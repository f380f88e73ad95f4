/*
 * Hosts the wizard of the Inbound section and connects it to the state framework. Activation
 * shows the pane and, unless it is restoring, has the Inbound state edit the mailbox list;
 * deactivation only hides it. Unsaved changes are reported by asking the wizard about its page.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    [StateItem(Place = StateItemPlace.RightPane, State = "Inbound")]
    public class RightPane : UserControl, IStateObject, IWizardItemContainer
    {
        private IServiceProvider _serviceProvider;

        #region Constructors, Init
        public RightPane() { this.InitializeComponent(); }

        public RightPane(IServiceProvider provider) : this()
        {
            _serviceProvider = provider;
            this.wizardControl1.ServiceProvider = provider;
        }
        #endregion

        #region IStateObject Members

        public void Activate(bool restore)
        {
            Visible = true;

            if (restore) return;

            IUIStateService state = this._serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            state.CurrentState.DoEdit(new MailboxesStub());
        }

        public void Deactivate()
        {
            Visible = false;
        }

        public bool IsChanged()
        {
            if (wizardControl1 == null) return false;

            return wizardControl1.IsCurrentItemChange();
        }

        #endregion

        #region Properties

        public WizardControl Wizard { get { return this.wizardControl1; } }

        public IWizardItem WizardItem { get { return Wizard.CurrentItem; } }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private WizardControl wizardControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wizardControl1 = new SyvaRex.Components.WizardControl();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.CurrentObject = null;
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.ServiceProvider = null;
            this.wizardControl1.Size = new System.Drawing.Size(658, 438);
            this.wizardControl1.TabIndex = 0;
            // 
            // RightPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl1);
            this.Name = "RightPane";
            this.Size = new System.Drawing.Size(658, 438);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
