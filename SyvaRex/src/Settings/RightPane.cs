/*
 * Hosts a single wizard control that fills the pane and exposes it to the state system. Activation
 * shows the pane and, unless restoring, jumps to the settings page; deactivation hides it. Change
 * detection asks the wizard's current item, and Wizard and WizardItem hand the wizard and its
 * current item to other code.
 */
using System;
using System.Windows.Forms;
using SyvaRex.PopMonger;
using SyvaRex.Components;
using SyvaRex.State;

namespace SyvaRex.Settings
{
    [SyvaRex.State.StateItem(State = "Settings", Place = SyvaRex.State.StateItemPlace.RightPane)]
    public partial class RightPane : UserControl, SyvaRex.State.IStateObject, IWizardItemContainer
    {
        private IServiceProvider _serviceProvider = null;
        
        public RightPane()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the wizard control exists before the provider
        /// is handed to it.
        /// </summary>
        public RightPane(IServiceProvider provider):this()
        {
            this._serviceProvider = provider;
            wizardControl1.ServiceProvider = provider;
        }
        #region IStateObject Members

        public void Activate(bool restore)
        {
            this.Visible = true;
            if (restore == true)
                return;
            wizardControl1.SetPage(States.PopMongerSettings);
        }

        public void Deactivate()
        {
            this.Visible = false;
        }

        public bool IsChanged()
        {
            if (wizardControl1 == null)
                return false;
            return wizardControl1.IsCurrentItemChange();
        }

        #endregion

        public WizardControl Wizard
        {
            get { return wizardControl1; }
        }

        public IWizardItem WizardItem
        {
            get { return this.Wizard.CurrentItem; }
        }

        
    }
}
