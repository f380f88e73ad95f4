/*
 * Hosts one wizard control that fills the pane and connects it to the state framework. Activation
 * shows the pane and, unless it is restoring, sends the wizard to the outbound mail page;
 * deactivation only hides it. The service provider given to the constructor is passed on to the
 * wizard, and unsaved changes are reported by asking the wizard about its current item.
 */
using System;
using SyvaRex.State;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SyvaRex.Components;
using SyvaRex.Settings;
using SyvaRex.PopMonger;


namespace SyvaRex.OutBounds
{
  [StateItem(State = "OutBounds", Place = StateItemPlace.RightPane)]
  public class RightPane : UserControl, IStateObject, IWizardItemContainer
  {
    private IServiceProvider _serviceProvider = null;
    private IContainer components = null;
    private WizardControl wizardControl1;

    public RightPane()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Calls the parameterless constructor first, so the wizard already exists when the provider is
    /// assigned to it.
    /// </summary>
    public RightPane(IServiceProvider provider): this()
    {
      _serviceProvider = provider;
      this.wizardControl1.ServiceProvider = provider;
    }

    #region IStateObject Members

    public void Activate(bool restore)
    {
      this.Visible = true;
      // When restoring, the wizard stays on whatever page it was showing.
      if (restore == false)
      {
        wizardControl1.SetPage(States.OutboundMailWizartPage);
      }
    }

    public void Deactivate()
    {
      this.Visible = false;
    }

    #endregion

    public bool IsChanged()
    {
      if (wizardControl1 == null)
      {
        return false;
      }
      return wizardControl1.IsCurrentItemChange();
    }

    public WizardControl Wizard
    {
      get {
       return wizardControl1;
      }
    }
    
    public IWizardItem WizardItem
    {
      get { 
        return this.Wizard.CurrentItem;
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

    private void InitializeComponent()
    {
      this.wizardControl1 = new WizardControl();
      this.SuspendLayout();
      // 
      // wizardControl1
      // 
      this.wizardControl1.CurrentObject = null;
      this.wizardControl1.Dock = DockStyle.Fill;
      this.wizardControl1.Location = new Point(0, 0);
      this.wizardControl1.Name = "wizardControl1";
      this.wizardControl1.ServiceProvider = null;
      this.wizardControl1.Size = new Size(658, 438);
      this.wizardControl1.TabIndex = 0;
      // 
      // RightPane
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.wizardControl1);
      this.Name = "RightPane";
      this.Size = new Size(658, 438);
      this.ResumeLayout(false);
    }
  }
}

namespace SyvaRex.OutBounds.HelperTypes
{
	internal class OutBoundsStub
	{
		public OutBoundsStub()
		{
		}
	}
}
