/*
 * Builds the scheduler's left and right panes. Init registers the scheduler wizard pages with the
 * right pane and their editors with the Scheduler state, then wires events between the pages and
 * the left pane. Init must run once after construction, since the constructor only creates the
 * panes; the panes are then exposed through properties.
 */
using System;
using SyvaRex.State;
using Rensalio.Scheduler;
using SyvaRex.Scheduler.HelperTypes;
using Rensalio.Common.LicenceManager;
using Rensalio.Common;


namespace SyvaRex.Scheduler
{
    class SchedulerUIManager
    {
        private LeftPane _leftPane = null;
        private RightPane _rightPane = null;
        private IServiceProvider _serviceProvider = null;
        private IUIStateService _stateService = null;

        public SchedulerUIManager(IServiceProvider provider)
        {
            this._serviceProvider = provider;
            // The state service is fetched with as, so it is null if the provider lacks it, and
            // Init would then throw at its first editor registration.
            this._stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
            this._leftPane = new LeftPane(provider);
            this._rightPane = new RightPane(provider);
        }

        public void Init()
        {
            SchedulerWizardPage spage = new SchedulerWizardPage(_serviceProvider);
            this._rightPane.Wizard.AddWizardPage(States.Scheduler, spage);
            // Editors are keyed by type within the Scheduler state, so editing a SchedulerStub,
            // PopMongerTask or LoggerViewWraper opens the matching page; the load-project page
            // gets no editor.
            this._stateService[States.Scheduler].AddEditor(typeof(SchedulerStub), spage);

            SchedulerAddTaskPage addTaskPage = new SchedulerAddTaskPage(_serviceProvider);
            this._rightPane.Wizard.AddWizardPage(States.SchedulerTask, addTaskPage);
            this._stateService[States.Scheduler].AddEditor(typeof(PopMongerTask), addTaskPage);
            LoadProject loadProject = new LoadProject(_serviceProvider);
            this._rightPane.Wizard.AddWizardPage(States.SchedulerLoadProject, loadProject);
            LoggerView loggerView = new LoggerView(_serviceProvider);
            this._rightPane.Wizard.AddWizardPage(States.SchedulerLogView, loggerView);
            this._stateService[States.Scheduler].AddEditor(typeof(LoggerViewWraper), loggerView);

            // Selection from either page, and task adds and deletes on the scheduler page, are
            // pushed to the left pane, and deletes made in the left pane flow back to the
            // scheduler page.
            spage.TaskSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(this._leftPane.ItemSelected);
            addTaskPage.TaskSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(this._leftPane.ItemSelected);

            spage.ShedulerTaskDeleted += new EventHandler<SchedulerTaskEventArgs>(this._leftPane.DeleteSchedulerTask);
            spage.ShedulerTaskAdded += new EventHandler<SchedulerTaskEventArgs>(this._leftPane.AddSchedulerTask);
            
            this._leftPane.ShedulerTaskDeleted += new EventHandler<SchedulerTaskEventArgs>(spage.leftPane_ShedulerTaskDeleted);

            // The provider must supply ILicenceService, otherwise the cast or the event
            // subscription throws.
            ILicenceService licService = (ILicenceService)this._serviceProvider.GetService(typeof(ILicenceService));
            licService.LicenceChange += new EventHandler(spage.OnLicenceChange);

            // Add TaskPage events.
            addTaskPage.StopEvent +=new EventHandler(spage.OnStopEventCatch);
            addTaskPage.AddNewTaskEvent +=new EventHandler(spage.OnAddNewTaskEventCatch);
            addTaskPage.DeleteTaskEvent += new EventHandler<SchedulerTaskEventArgs>(spage.OnDeleteTaskEventCatch);
        }
        
        public LeftPane LeftPane
        {
            get
            {
                return this._leftPane;        
            }
        }

        public RightPane RightPane
        {
            get
            {
                return this._rightPane;   
            }
        }
    }
}
