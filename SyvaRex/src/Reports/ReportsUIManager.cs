/*
 * Builds the Reports left and right panes from the service provider. Init then registers one
 * ReportsWizardPage instance in two places: on the right pane's wizard for States.Reports, and as
 * the editor for ReportsStub in that state's UI state entry.
 */
using System;
using Rensalio.ProjectSettings;
using SyvaRex.State;

namespace SyvaRex.Reports
    {
    class ReportsUIManager
        {
        private LeftPane _leftPane;
        private RightPane _rightPane;

        private IServiceProvider _serviceProvider;
        private IUIStateService _stateService;

        public ReportsUIManager(IServiceProvider provider)
            {
            _serviceProvider = provider;
            // The as-cast yields null if the provider returns something else, yet Init indexes
            // this service, so the provider must supply an IUIStateService.
            _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
            _leftPane = new LeftPane(provider);
            _rightPane = new RightPane(provider);
            }

        /// <summary>
        /// Call once after construction; the same page object serves both the wizard and the state
        /// editor.
        /// </summary>
        public void Init()
            {
            ReportsWizardPage reportsPage = new ReportsWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Reports, reportsPage);
            _stateService[States.Reports].AddEditor(typeof(Reports.HelperTypes.ReportsStub), reportsPage);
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
