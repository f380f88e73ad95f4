/*
 * Builds the outbound-mail part of the interface. The constructor gets the UI state service from
 * the provider and creates the left and right panes. Init then creates the two wizard pages and
 * registers each one with the right pane's wizard and as an editor in the Outbound state. It also
 * subscribes the pages and the left pane to mail-body, project and selection events. Init relies
 * on the fields set by the constructor and casts the provider to SyvaRexApplication to reach the
 * mail-bodies service and the project events.
 */
using System;
using SyvaRex.Scheduler;
using SyvaRex.Components;
using SyvaRex.State;
using SyvaRex.OutBounds.HelperTypes;
using MailerUI.Pages;
using Rensalio.PopMonger.MailBodys;
using SyvaRex.Retanslator.Events;

namespace SyvaRex.OutBounds
{
  /// <summary>
  /// Менеджер Исходящей Почты.
  /// Инстанцирует левую и правую панели интерфейса.
  /// </summary>
  class OutBoundsMailsUIManager
  {
    private LeftPane _leftPane;
    private RightPane _rightPane;

    private IServiceProvider _serviceProvider;

    private IUIStateService _stateService;

    public OutBoundsMailsUIManager(IServiceProvider provider)
    {
      _serviceProvider = provider;

      // Because the lookup uses `as`, a provider without IUIStateService leaves this field null,
      // and Init then throws NullReferenceException when it reaches the state service.
      _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;

      _leftPane = new LeftPane(provider);
      _rightPane = new RightPane(provider);
    }

    /// <summary>
    /// Инициализация страниц.
    /// </summary>
    public void Init()
    {
      // Создание страницы Outbound
      OutBoundsMailsWizardPage outBoundsMailsWizardPage = new OutBoundsMailsWizardPage(_serviceProvider);

      _rightPane.Wizard.AddWizardPage(States.OutboundMailWizartPage, outBoundsMailsWizardPage);
      // The same page instance serves as both the wizard page and the Outbound editor for
      // OutBoundsMailStub objects.
      _stateService[States.Outbound].AddEditor(typeof(OutBoundsMailStub), outBoundsMailsWizardPage);

      // Создание страницы редактирования Исходящего Письма
      EditMailWizardPage editMailWizardPage = new EditMailWizardPage(_serviceProvider);

      _rightPane.Wizard.AddWizardPage(States.OutboundEditMailWizardPage, editMailWizardPage);
      // One edit page is registered as the editor for two object types: MailBody and
      // FromInboundCreateMailStub.
      _stateService[States.Outbound].AddEditor(typeof(Rensalio.PopMonger.MailBodys.HelperClass.MailBody), editMailWizardPage);
      _stateService[States.Outbound].AddEditor(typeof(FromInboundCreateMailStub), editMailWizardPage);

      // События, связанные с сообщениями - здесь и далее.
      MailBodiesService service = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailBodiesService as MailBodiesService;

      // Each mail-body event gets two handlers, and a multicast delegate calls them in
      // subscription order, so the wizard page reacts before the left pane.
      service.MailBodyCreated += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(outBoundsMailsWizardPage.MailBodyCreated);
      service.MailBodyCreated += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(_leftPane.MailBodyCreated);

      service.MailBodyChanged += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(outBoundsMailsWizardPage.MailBodyChanged);
      service.MailBodyChanged += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(_leftPane.MailBodyChanged);

      service.MailBodyDeleted += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(outBoundsMailsWizardPage.MailBodyDeleted);
      service.MailBodyDeleted += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(_leftPane.MailBodyDeleted);

      // События, связанные с проектом
      (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.OpenProjectEvent += new EventHandler(_leftPane.OpenProject);
      (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.NewProjectEvent += new EventHandler(_leftPane.NewProject);

      (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.OpenProjectEvent += new EventHandler(outBoundsMailsWizardPage.OpenProject);
      (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.NewProjectEvent += new EventHandler(outBoundsMailsWizardPage.NewProject);

      // События, связанные с выбором письма
      outBoundsMailsWizardPage.MailBodySelect += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(_leftPane.outBoundsMailsWizardPage_MailBodySelect);
      // A selection on the edit page reaches both the left pane and the outbound page, while a
      // selection on the outbound page reaches only the left pane.
      editMailWizardPage.MailBodySelect += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(_leftPane.outBoundsMailsWizardPage_MailBodySelect);

      editMailWizardPage.MailBodySelect += new EventHandler<Rensalio.PopMonger.MailBodys.MailBodyEventArgs>(outBoundsMailsWizardPage.outBoundsMailsWizardPage_MailBodySelect);

      IWizardCallRetranslatorService retranslatorService = _serviceProvider.GetService(typeof(IWizardCallRetranslatorService)) as IWizardCallRetranslatorService;

      // Wizard-call updates raised by the edit page are passed on to the retranslator's
      // OnWizardCall.
      editMailWizardPage.WizardCallUpdateEvent += new WizardCallCreateMailEventHandler(retranslatorService.OnWizardCall);
    }

    /// <summary>
    /// Левая панель.
    /// </summary>
    public LeftPane LeftPane
    {
      get
      {
        return _leftPane;
      }
    }

    /// <summary>
    /// Правая панель.
    /// </summary>
    public RightPane RightPane
    {
      get
      {
        return _rightPane;
      }
    }
  }
}
