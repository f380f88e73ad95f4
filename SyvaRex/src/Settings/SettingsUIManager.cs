/*
 * Builds the Settings section's left and right panes. Init registers the settings pages in the
 * RightPane wizard under their States keys and maps the data types each page edits in the Settings
 * state; then it subscribes the pages and the left pane to the application settings' inbound,
 * outbound and proxy server events, forwards page selections to the left pane and hands the
 * outbound page's wizard-call answer to the relay. Init must run once, after the application
 * settings exist.
 */
using System;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Components.HelperTypes;
using SyvaRex.OutBounds;
using SyvaRex.OutBounds.HelperTypes;
using SyvaRex.Proxy;
using SyvaRex.Retanslator.Events;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.Settings
{
    internal class SettingsUIManager
    {
        private LeftPane _leftPane;
        private RightPane _rightPane;
        private IServiceProvider _serviceProvider;
        private IUIStateService _stateService;

        public SettingsUIManager(IServiceProvider provider)
        {
            _serviceProvider = provider;
            _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
            _leftPane = new LeftPane(provider);
            _rightPane = new RightPane(provider);
        }

        public void Init()
        {
            // PopMonger settings
            SettingsWizardPage settingsPage = new SettingsWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.PopMongerSettings, settingsPage);
            _stateService[States.Settings].AddEditor(typeof(MongerSettingsStub), settingsPage);

            // Bounce failures list
            BounceFailWizardPage bouncePage = new BounceFailWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.BounceFailList, bouncePage);
            _stateService[States.Settings].AddEditor(typeof(BounceFailStub), bouncePage);

            // Proxy servers and one proxy server
            ProxyWizardPage proxiesPage = new ProxyWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.ProxyServers, proxiesPage);
            _stateService[States.Settings].AddEditor(typeof(ProxyStub), proxiesPage);

            ProxyControlPage proxyPage = new ProxyControlPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Proxy, proxyPage);
            _stateService[States.Settings].AddEditor(typeof(Rensalio.ProjectSettings.Proxy), proxyPage);

            // Inbound mail servers and one inbound mail server
            SyvaRex.InboundsWizardPage inboundsPage = new SyvaRex.InboundsWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.SettingPageInbounds, inboundsPage);
            _stateService[States.Settings].AddEditor(typeof(InBoundsStub), inboundsPage);

            InboundsSummaryWizardPage inboundPage = new InboundsSummaryWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.SettingPageInbound, inboundPage);
            _stateService[States.Settings].AddEditor(typeof(Inbound), inboundPage);
            _stateService[States.Settings].AddEditor(typeof(FromInboundCreateInboundStub), inboundPage);

            // Outbound mail servers and one outbound mail server
            OutBoundsWizardPage outboundsPage = new OutBoundsWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.SettingPageOutbounds, outboundsPage);
            _stateService[States.Settings].AddEditor(typeof(OutBoundsStub), outboundsPage);

            OutBoundsSummaryWizardPage outboundPage = new OutBoundsSummaryWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.SettingPageOutbound, outboundPage);
            _stateService[States.Settings].AddEditor(typeof(OutBound), outboundPage);
            _stateService[States.Settings].AddEditor(typeof(FromInboundCreateOuboundStub), outboundPage);

            //__________________________________EVENTS____________________________________

            // The application settings keep the instance Init gets, so these subscriptions hold
            // after the settings are loaded.
            ApplicationSettings settings = ((SyvaRexApplication)_serviceProvider).ApplicationSettings;

            settings.InBoundCreated += new EventHandler<InBoundEventArgs>(inboundsPage.InBoundsCreated);
            settings.InBoundChanged += new EventHandler<InBoundEventArgs>(inboundsPage.InBoundsChanged);
            settings.InBoundDeleted += new EventHandler<InBoundEventArgs>(inboundsPage.InBoundsDeleted);
            settings.InBoundCreated += new EventHandler<InBoundEventArgs>(_leftPane.InBoundChanged);
            settings.InBoundChanged += new EventHandler<InBoundEventArgs>(_leftPane.InBoundChanged);
            settings.InBoundDeleted += new EventHandler<InBoundEventArgs>(_leftPane.InBoundChanged);

            settings.OutBoundCreated += new EventHandler<OutBoundEventArgs>(outboundsPage.OutBoundsCreated);
            settings.OutBoundChanged += new EventHandler<OutBoundEventArgs>(outboundsPage.OutBoundsChanged);
            settings.OutBoundDeleted += new EventHandler<OutBoundEventArgs>(outboundsPage.OutBoundsDeleted);
            settings.OutBoundCreated += new EventHandler<OutBoundEventArgs>(_leftPane.OutBoundChanged);
            settings.OutBoundChanged += new EventHandler<OutBoundEventArgs>(_leftPane.OutBoundChanged);
            settings.OutBoundDeleted += new EventHandler<OutBoundEventArgs>(_leftPane.OutBoundChanged);

            settings.ProxyCreated += new EventHandler<ProxyEventArgs>(proxiesPage.ProxyCreated);
            settings.ProxyChanged += new EventHandler<ProxyEventArgs>(proxiesPage.ProxyChanged);
            settings.ProxyDeleted += new EventHandler<ProxyEventArgs>(proxiesPage.ProxyDeleted);
            settings.ProxyCreated += new EventHandler<ProxyEventArgs>(_leftPane.ProxyChanged);
            settings.ProxyChanged += new EventHandler<ProxyEventArgs>(_leftPane.ProxyChanged);
            settings.ProxyDeleted += new EventHandler<ProxyEventArgs>(_leftPane.ProxyChanged);

            // Page selections go to the left pane.
            settingsPage.ItemSelected += new EventHandler<ItemEventArgs>(_leftPane.ItemSelected);
            inboundsPage.ItemSelected += new EventHandler<ItemEventArgs>(_leftPane.ItemSelected);
            proxiesPage.ItemSelected += new EventHandler<ItemEventArgs>(_leftPane.ItemSelected);

            // An outbound server made for a page of another section goes back to that page.
            IWizardCallRetranslatorService retranslatorService = _serviceProvider.GetService(typeof(IWizardCallRetranslatorService)) as IWizardCallRetranslatorService;
            outboundPage.WizardCallUpdateEvent += new WizardCallCreateOutboundServerEventHandler(retranslatorService.OnWizardCall);
        }

        public LeftPane LeftPane
        {
            get { return _leftPane; }
        }

        public RightPane RightPane
        {
            get { return _rightPane; }
        }
    }
}
