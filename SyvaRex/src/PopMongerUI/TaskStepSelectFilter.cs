/*
 * Configures the filter step for the main task, switching text and defaults between subscribe and
 * unsubscribe requests. Activate fetches the wrapper from the wizard, builds the filter state,
 * picks the help page, installs the menu and loads the values. Only then does it call
 * UpdateControlsChecking, so that call runs after the text boxes are filled. Defaults apply only
 * when the user arrives forward from the type-selection step, and SubscribeConfirmation is handled
 * like Subscribe throughout.
 */
namespace SyvaRex.PopMongerUI
{
  using System;
  using System.Windows.Forms;
  using SyvaRex.Attributes;
  using SyvaRex.Components;
  using SyvaRex.PopMonger;
  using SyvaRex.PopMonger.HelpersTypes;
  using SyvaRex.PopMonger.Wizards;
  using SyvaRex.State;

  using Rensalio.PopMonger;
  using Rensalio.PopMonger.Filters;

  [EditableWizard]
  public class TaskStepSelectFilter : TaskStepSelectFilterBase
  {
    public TaskStepSelectFilter(IServiceProvider provider) : base(provider) { }

    #region IWizardItem
    public override void Activate(WizardPageInfo info)
    {
      base.Activate(info);
      info.Name = States.TaskStepSelectFilter;
      info.DisplayName = "Step 2";
      _taskWizardWrapper = _wizard.CurrentObject as TaskWizardWraper;
      _state = new TaskWizardStateFilters(this, _taskWizardWrapper);
      // Both subscribe kinds share one help page; every other task type gets the unsubscribe page.
      if (_taskWizardWrapper.GuiWizardTaskType == GuiWizardTaskType.Subscribe ||
          _taskWizardWrapper.GuiWizardTaskType == GuiWizardTaskType.SubscribeConfirmation)
      {
        info.OnlineHelp = Resources.UrlHelp.TasksSubscribeRequestsPage;
      }
      else
      {
        info.OnlineHelp = Resources.UrlHelp.TasksUnsubscribeRequestsPage;
      }
      InstalPageMenu(info);
      SetValues();
      UpdateControlsChecking();
    }
    #endregion

    protected override bool IsConfirmationStep()
    {
      // Overrides the base so this page reads and writes the wrapper's Task, not its
      // ConfirmationTask.
      return false;
    }

    #region Implementation of a method and virtual methods (wizard object initialization)
    protected override void SetPageDefault()
    {
      base.SetPageDefault();
      // Any task type other than these three keeps the boxes the base cleared and the designer
      // labels.
      switch (_taskWizardWrapper.GuiWizardTaskType)
      {
        case GuiWizardTaskType.Subscribe:
        case GuiWizardTaskType.SubscribeConfirmation:
          SetSubscribeDefault();
          break;
        case GuiWizardTaskType.Unsubscribe:
          SetUnsubscribeDefault();
          break;
      }
    }

    protected override bool IsSetDefault()
    {
        // For example, moving Next from TaskStepSelectType resets the boxes, while coming back
        // here from a later step reloads the filter already saved on the task.
        return _taskWizardWrapper.MovType == MovementType.Next && _taskWizardWrapper.FromPage == States.TaskStepSelectType;
    }

    protected override void SetFilterName(IFilter filter)
    {
      // Other task types leave the name as constructed, because the base default of Filter is not
      // called.
      switch (_taskWizardWrapper.GuiWizardTaskType)
      {
        case GuiWizardTaskType.Subscribe:
        case GuiWizardTaskType.SubscribeConfirmation:
          filter.Name = "Subscribe";
          break;
        case GuiWizardTaskType.Unsubscribe:
          filter.Name = "Unsubscribe";
          break;
      }
    }
    #endregion Implementation of a method

    #region Initial SetDefault
    private void SetUnsubscribeDefault()
    {
      // If the user keeps these values, GetFilter uses the first box as one address and passes the
      // other two through FilterStringCombiner.Split.
      tbBlock1.Text = "unsubscribe@...";
      tbBlock2.Text = "unsubscribe, remove";
      tbBlock3.Text = "unsubscribe, remove";
      SetUnsubscribeLabels();
    }

    private void SetSubscribeDefault()
    {
      tbBlock1.Text = "subscribe@...";
      tbBlock2.Text = "subscribe, add";
      tbBlock3.Text = "To subscribe to our newsletter just reply";
      SetSubscribeLabels();
    }
    #endregion Initial SetDefault

    #region SetLabel
    private void SetUnsubscribeLabels()
    {
      // The header is a fixed English string, while the three prompts come from LocaleManager by
      // key.
      labelHeader.Text = "How do you want to match an unsubscribe request?";
      labelFirstFilter.Text = LocaleManager.GetLocalizedString("FirstFilterUnSubscribe");
      labelSecondFilter.Text = LocaleManager.GetLocalizedString("SecondFilterUnSubscribe");
      labelThirdFilter.Text = LocaleManager.GetLocalizedString("ThirdFilterUnSubscribe");
    }

    private void SetSubscribeLabels()
    {
      labelHeader.Text = "How do you want to match a subscribe request?";
      labelFirstFilter.Text = LocaleManager.GetLocalizedString("FirstFilterSubscribe");
      labelSecondFilter.Text = LocaleManager.GetLocalizedString("SecondFilterSubscribe");
      labelThirdFilter.Text = LocaleManager.GetLocalizedString("ThirdFilterSubscribe");
    }

    /// <summary>
    /// Called on the edit path, where the defaults and their labels are skipped.
    /// </summary>
    protected override void SetLabels()
    {
      switch (_taskWizardWrapper.GuiWizardTaskType)
      {
        case GuiWizardTaskType.Subscribe:
        case GuiWizardTaskType.SubscribeConfirmation:
          SetSubscribeLabels();
          break;
        case GuiWizardTaskType.Unsubscribe:
          SetUnsubscribeLabels();
          break;
      }
    }
    #endregion SetLabel
  }
}
