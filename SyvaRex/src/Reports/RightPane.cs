/*
 * A user control that fills itself with a wizard control and acts as the right pane of the Reports
 * state. The state system shows it through Activate and hides it through Deactivate. Other code
 * reaches the wizard and its current item through the Wizard and WizardItem properties.
 */
using System;
using System.Windows.Forms;
using Divelements.SandRibbon;
using SyvaRex;
using SyvaRex.State;
using SyvaRex.Components;
using RestartManager;

namespace SyvaRex.Reports
{
  /// <summary>
  /// Правая панель в которой отображается Wizard настройки
  /// </summary>
  [StateItemAttribute(Place = StateItemPlace.RightPane, State = "Reports")]
  public partial class RightPane : UserControl, IStateObject, IWizardItemContainer
  {
    #region Members

    private IServiceProvider _serviceProvider;

    #endregion

    #region Methods

    public RightPane()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so wizardControl1 exists before the
    /// provider is assigned to it.
    /// </summary>
    public RightPane(IServiceProvider provider): this()
    {
      _serviceProvider = provider;
      wizardControl1.ServiceProvider = provider;
    }

    /// <summary>
    /// IStateObject.Activate
    /// </summary>
    public void Activate(bool restore)
    {
      Visible = true;

      // When restoring, the page is not reset, so the wizard keeps whatever page it last showed.
      if (restore)
        return;

      wizardControl1.SetPage(States.Reports);
    }

    /// <summary>
    /// IStateObject.IsChanged
    /// </summary>
    public bool IsChanged()
    {
      // This pane never reports unsaved changes.
      return false;
    }

    /// <summary>
    /// IStateObject.Deactivate
    /// </summary>
    public void Deactivate()
    {
      Visible = false;
    }

    #endregion

    #region Properties

    /// <summary>
    /// IWizardItemContainer.Wizard
    /// </summary>
    public WizardControl Wizard
    {
      get
      {
        return wizardControl1;
      }
    }

    /// <summary>
    /// IWizardItemContainer.WizardItem
    /// </summary>
    public IWizardItem WizardItem
    {
      get
      {
        return Wizard.CurrentItem;
      }
    }

    #endregion

  }
}
