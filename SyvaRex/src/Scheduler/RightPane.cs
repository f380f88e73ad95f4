/*
 * A user control that fills the Scheduler right-pane slot with one docked WizardControl; the
 * StateItem attribute ties it to the "Scheduler" state. Activate shows the pane and, unless
 * restoring, asks the current UI state to edit a new SchedulerStub. Deactivate only hides the
 * pane. The provider given to the constructor is also handed to the wizard.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Scheduler.HelperTypes;
using SyvaRex.State;

namespace SyvaRex.Scheduler
{
    [StateItem(Place = StateItemPlace.RightPane, State = "Scheduler")]

    public class RightPane : UserControl, IStateObject, IWizardItemContainer
    {
        private System.IServiceProvider _serviceProvider;

        #region Constructors, Init
        public RightPane() { this.InitializeComponent(); }

        /// <summary>
        /// The parameterless constructor only builds the controls. This overload also stores the
        /// provider for the pane and for its wizard.
        /// </summary>
        public RightPane(System.IServiceProvider provider) : this() 
        {
            _serviceProvider = provider;
            this.wizardControl1.ServiceProvider = provider;
        }
        #endregion

        public void Activate(bool restore)
        {
            Visible = true;

            // When restoring, the pane is shown without starting a new edit.
            if (restore) return;

            IUIStateService state = this._serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;

            // Looks up IUIStateService from the stored provider and starts editing a fresh
            // SchedulerStub in the current state.
            state.CurrentState.DoEdit(new SchedulerStub());
        }

        public void Deactivate()
        {
            Visible = false;
        }

        #region Methods
        /// <summary>
        /// Returns false when there is no wizard; otherwise reports whether the wizard's current
        /// item has changed.
        /// </summary>
        public bool IsChanged()
        {
            if (wizardControl1 == null) return false;

            return wizardControl1.IsCurrentItemChange();
        }

        #endregion

        #region Properties

        public WizardControl Wizard { get { return this.wizardControl1; } }

        /// <summary>
        /// Returns whichever item the wizard currently shows.
        /// </summary>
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
