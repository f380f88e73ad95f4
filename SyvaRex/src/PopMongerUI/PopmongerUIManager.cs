/*
 * Builds the console's editor pages and wires them, the left pane and a MailBoxController to one
 * core processing object. The constructor only creates these parts. Init then registers each page
 * in the RightPane wizard under a States key and, for most pages, maps the data types it edits in
 * the UI state service. After that it subscribes the pages and panes to project, mailbox, task,
 * filter, action, log, settings and wizard events. Page selections are forwarded to the left pane,
 * start and stop requests from either pane go to the one controller, and project events rewrite
 * the active window's title.
 */
using System;

using Rensalio.Common.Log;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Events;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings.Bounds;

using SyvaRex.PopMonger;
using SyvaRex.PopMonger.Controllers;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    internal class PopmongerUIManager
    {
        
        
        private LeftPane _leftPane;
        private RightPane _rightPane;
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// Looked up with an as-cast, so it is null when the provider has no IUIStateService; Init
        /// then fails with a NullReferenceException at its first editor mapping.
        /// </summary>
        private IUIStateService _stateService;
        private Rensalio.PopMonger.PopMonger _popMonger;
        /// <summary>
        /// Single controller that receives every start and stop request wired in Init, whether it
        /// comes from the inbounds page, the left pane or the mailbox summary page.
        /// </summary>
        private  MailBoxController mailBoxController;
        public PopmongerUIManager( IServiceProvider provider)
        {
            _serviceProvider = provider;
            _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
            // Every event subscription in Init hangs off this instance, so a core object swapped
            // in later would leave the pages listening to this one.
            _popMonger = new Rensalio.PopMonger.PopMonger(_serviceProvider);
            _leftPane = new LeftPane(provider);
            _rightPane = new RightPane(provider);
            mailBoxController= new MailBoxController(_serviceProvider);
        }


        /// <summary>
        /// Call once, after construction: every registration and every += subscription would be
        /// repeated by a second call, making each handler run twice per event. Init also hands the
        /// provider's ILoggerService to the core object and subscribes the logger page and the
        /// application's LogKeper to that logger's MessageLogged event. The provider must be the
        /// concrete application class, because it is cast to it for the log keeper and settings
        /// events; any other provider type throws an InvalidCastException.
        /// </summary>
        public void Init()
        {
            
           
            //Inbounds

            InboundsWizardPage inb = new InboundsWizardPage(_serviceProvider);
            // AddWizardPage keys the page by its States value; AddEditor, below, separately maps a
            // data type to the page that edits it.
            _rightPane.Wizard.AddWizardPage(States.Inbound, inb);
            // Every editor mapping in this method goes into the States.Inbound entry of the state
            // service, whatever state key the page itself was added under.
            _stateService[States.Inbound].AddEditor(typeof (MailboxesStub), inb);

            //User Settings
            UserSettingWizardPage uspg = new UserSettingWizardPage(_serviceProvider);
            // The user and server setting pages get no AddEditor mapping; only their States keys
            // refer to them here.
            _rightPane.Wizard.AddWizardPage(States.UserSettings, uspg);

            //Server settings

            ServerSettingWizard ssw = new ServerSettingWizard(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.ServerSettings, ssw);

            //MailBox wizard 

            MailboxWizardSummaryPage mbg = new MailboxWizardSummaryPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.MailBox, mbg);
            // One summary page instance edits all three mailbox kinds; a new mailbox type needs
            // its own AddEditor line here to be mapped to any page.
            _stateService[States.Inbound].AddEditor(typeof (Pop3Mailbox), mbg);
            _stateService[States.Inbound].AddEditor(typeof (Rensalio.PopMonger.Mailboxes.IMAPMailbox), mbg);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Mailboxes.MAPIMailbox), mbg);

            //  TaskItem
            TaskListPage taskpage = new TaskListPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Tasks, taskpage);
            _stateService[States.Inbound].AddEditor(typeof (TaskCollection), taskpage);
            //one task page
            TaskWizardPage task = new TaskWizardPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Task, task);
            _stateService[States.Inbound].AddEditor(typeof(CheckMailTaskWraper), task);


            //ActionItem
            ActionPage actionpage = new ActionPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Action, actionpage);
            // ActionPage is listed against each of the eight action types separately, so the one
            // page instance serves whichever of them is selected.
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.AddSenderToListAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.RedirectAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.DeleteWhenDoneAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.ManageM5SubscriberAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.ReplyWithTextAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.ExecuteScriptAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.RunMailerAction), actionpage);
            _stateService[States.Inbound].AddEditor(typeof(Rensalio.PopMonger.Actions.UpdateDataBaseAction), actionpage);

            //FilterItem
            FilterPage filterpage = new FilterPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Filter, filterpage);
            _stateService[States.Inbound].AddEditor(typeof(PopMongerFilterComposite), filterpage);

            // New Task WizardStep
            TaskStepSelectType tspg = new TaskStepSelectType(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepSelectType, tspg);
            // Of the new-task step pages, only TaskStepSelectType gets a type mapping, for
            // TaskWizardWrapperShow; the filter, action, welcome letter and reply steps are added
            // by States key alone.
            _stateService[States.Inbound].AddEditor(typeof(TaskWizardWrapperShow), tspg);
             TaskStepSelectFilter tsf = new TaskStepSelectFilter(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepSelectFilter,tsf);
             TaskStepSelectFilterConfirmation tsfc = new TaskStepSelectFilterConfirmation(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepSelectFilterConfirmation, tsfc);
            TaskStepSelectAction sac = new TaskStepSelectAction(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepSelectAction,sac);
            SyvaRex.PopMonger.TaskStepSelectActionExtended saex = new TaskStepSelectActionExtended(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepSelectActionExtended, saex);
            TaskStepWelcomeLetter twl = new SyvaRex.PopMonger.TaskStepWelcomeLetter(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepWelcomeMessage, twl);
            SyvaRex.PopMonger.TaskStepReplyWithText trwt = new TaskStepReplyWithText(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.TaskStepReplyWithText, trwt);

            //logger

            LoggerControl lg = new LoggerControl(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.Log, lg);
            _stateService[States.Inbound].AddEditor(typeof(SyvaRex.PopMonger.HelpersTypes.LoggerHelperStub), lg);

            //about
            AboutControlPage ap = new AboutControlPage(_serviceProvider);
            _rightPane.Wizard.AddWizardPage(States.About, ap);
            _stateService[States.Inbound].AddEditor(typeof(SyvaRex.PopMonger.HelpersTypes.AboutStub), ap);

            //licence

            SyvaRex.PopMonger.MailControls.LicenceAgrementPage lap = new SyvaRex.PopMonger.MailControls.LicenceAgrementPage(_serviceProvider);
            
            _rightPane.Wizard.AddWizardPage(States.License, lap);
            _stateService[States.Inbound].AddEditor(typeof(SyvaRex.PopMonger.HelpersTypes.LicenceStub), lap);

            //register

            RegisterPage r  = new RegisterPage(_serviceProvider);

            _rightPane.Wizard.AddWizardPage(States.Register, r);
            _stateService[States.Inbound].AddEditor(typeof(SyvaRex.PopMonger.HelpersTypes.RegisterStub), r);



//__________________________________EVENTS____________________________________

            _popMonger.OpenProjectEvent += new EventHandler(_leftPane.OpenProject);
            // Handlers of one event run in the order they were added. On open and on new project
            // this means the left pane, then the inbounds page, then the title handler, then the
            // logger page.
            _popMonger.OpenProjectEvent += new EventHandler(inb.OpenProject);
            // A new project is shown through the same OpenProject handlers as an opened one.
            _popMonger.NewProjectEvent += new EventHandler(_leftPane.OpenProject);
            _popMonger.NewProjectEvent += new EventHandler(inb.OpenProject);

            _popMonger.OpenProjectEvent += new EventHandler(_popMonger_OpenProject);
            _popMonger.NewProjectEvent += new EventHandler(_popMonger_NewProject);
            // Saving reuses the open-project title handler, so after a save the title is rebuilt
            // from the current project path and no longer reads as a new project.
            _popMonger.SaveProjectEvent += new EventHandler(_popMonger_OpenProject);

            // Register for project creation/loading event	
            _popMonger.OpenProjectEvent += new EventHandler(lg.OnOpenProjectEvent);
            _popMonger.NewProjectEvent += new EventHandler(lg.OnNewProjectEvent);
            // For MailboxCreated the logger page runs first, then the left pane, then the inbounds
            // page. MailboxDeleted likewise reaches the logger page before the two panes.
            _popMonger.MailboxService.MailboxCreated += new EventHandler<MailboxEventArgs>(lg.OnMailboxCreated);
            _popMonger.MailboxService.MailboxDeleted += new EventHandler<MailboxEventArgs>(lg.OnMailboxDeleted);
            _popMonger.MailboxService.MailboxCreated += new EventHandler<MailboxEventArgs>(_leftPane.MailboxCreated);
            _popMonger.MailboxService.MailboxCreated += new EventHandler<MailboxEventArgs>(inb.MailboxCreated);
            _popMonger.MailboxService.MailboxChanged += new EventHandler<MailboxEventArgs>(_leftPane.MailboxChanged);
            _popMonger.MailboxService.MailboxChanged += new EventHandler<MailboxEventArgs>(inb.MailboxChanged);
            _popMonger.MailboxService.MailboxChanged += new EventHandler<MailboxEventArgs>(lg.OnMailboxChanged);
            _popMonger.MailboxService.MailboxStatusChanged += new EventHandler<MailboxEventArgs>(_leftPane.MailboxStatusChanged);
            _popMonger.MailboxService.MailboxStatusChanged += new EventHandler<MailboxEventArgs>(inb.MailboxStatusChanged);
            _popMonger.MailboxService.MailboxStateChanged += new EventHandler<MailboxEventArgs>(_leftPane.MailboxStateChanged);
            _popMonger.MailboxService.MailboxStateChanged += new EventHandler<MailboxEventArgs>(inb.MailboxStateChanged);
            _popMonger.MailboxService.MailboxDeleted += new EventHandler<MailboxEventArgs>(_leftPane.MailboxDeleted);
            _popMonger.MailboxService.MailboxDeleted += new EventHandler<MailboxEventArgs>(inb.MailboxDeleted);
            // Task, filter and action create, delete and change events go only to the left pane;
            // the inbounds and logger pages are not subscribed to them.
            _popMonger.MailboxService.TaskCreated += new EventHandler<TaskEventArgs>(_leftPane.TaskCreated);
            _popMonger.MailboxService.FilterCreated += new EventHandler<FilterEventArgs>(_leftPane.FilterCreated);
            _popMonger.MailboxService.ActionCreated += new EventHandler<ActionEventArgs>(_leftPane.ActionCreated);
            _popMonger.MailboxService.TaskDeleted += new EventHandler<TaskEventArgs>(_leftPane.TaskDeleted);
            _popMonger.MailboxService.FilterDeleted += new EventHandler<FilterEventArgs>(_leftPane.FilterDeleted);
            _popMonger.MailboxService.ActionDeleted += new EventHandler<ActionEventArgs>(_leftPane.ActionDeleted);
            _popMonger.MailboxService.TaskChanged += new EventHandler<TaskEventArgs>(_leftPane.TaskChanged);
            _popMonger.MailboxService.FilterChanged += new EventHandler<FilterEventArgs>(_leftPane.FilterChanged);
            _popMonger.MailboxService.ActionChanged += new EventHandler<ActionEventArgs>(_leftPane.ActionChanged);

            // Each move event has its own argument type, so each needs a left-pane handler with
            // the matching signature.
            _popMonger.MailboxService.TaskMove += new EventHandler<ObjectMovedEventArgs>(_leftPane.TaskMoved);
            _popMonger.MailboxService.FilterMove += new EventHandler<FilterMovedEventArgs>(_leftPane.FilterMoved);
            _popMonger.MailboxService.ActionMove += new EventHandler<ActionMovedEventArgs>(_leftPane.ActionMoved);
            



            //SUBSCRIBE FOR LOG HELPER

            _popMonger.LoggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
            (_serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService).GetLogger().MessageLogged += new EventHandler<LogEventArgs>(lg.LoggerWrite);
            (_serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService).GetLogger().MessageLogged += new EventHandler<LogEventArgs>(((SyvaRexApplication)_serviceProvider).LogKeper.LoggerWrite);


            //subscribe for mailbox change


            ((SyvaRexApplication)_serviceProvider).ApplicationSettings.InBoundChanged += new EventHandler<InBoundEventArgs>(inb.InBoundsChanged);
            ((SyvaRexApplication)_serviceProvider).ApplicationSettings.InBoundDeleted += new EventHandler<InBoundEventArgs>(inb.InBoundsDeleted);
            

            //right selectItemevent

            inb.MailBoxSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            // All page selection events converge on the left pane's single ItemSelected handler,
            // which takes the same ItemEventArgs from each page.
            taskpage.TaskSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            task.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            mbg.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            // Only the mailbox summary page also notifies the inbounds page, and it does so after
            // the left pane.
            mbg.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(inb.ItemSelected);
            actionpage.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            filterpage.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            uspg.ItemSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            tspg.TaskSelect += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            lg.ItemSelected += new EventHandler<SyvaRex.Components.HelperTypes.ItemEventArgs>(_leftPane.ItemSelected);
            // Fetched with an as-cast; if the provider lacks this service, serv is null and the
            // next subscription throws a NullReferenceException.
            IWizardCallRetranslatorService serv = _serviceProvider.GetService(typeof(SyvaRex.IWizardCallRetranslatorService)) as IWizardCallRetranslatorService;

           
            // Each request is broadcast to every subscribed page in the order added here, so the
            // ActionPage handlers run first.
            serv.WizardCallCreateMailEvent              += new WizardCallCreateMailEventHandler(actionpage.OnWizardCallCreateMailEventCatch);
            serv.WizardCallCreateOutboundServerEvent    += new WizardCallCreateOutboundServerEventHandler(actionpage.WizardCallCreateOutboundServerEventCatch);
            serv.WizardCallCreateMailEvent              += new WizardCallCreateMailEventHandler(trwt.OnWizardCallCreateMailEventCatch);
            serv.WizardCallCreateOutboundServerEvent    += new WizardCallCreateOutboundServerEventHandler(trwt.OnWizardCallCreateOutboundServerEventCatch);
            serv.WizardCallCreateMailEvent              += new WizardCallCreateMailEventHandler(twl.OnWizardCallCreateMailEventCatch);
            serv.WizardCallCreateOutboundServerEvent    += new WizardCallCreateOutboundServerEventHandler(twl.OnWizardCallCreateOutboundServerEventCatch);
            serv.WizardCallCreateMailEvent              += new WizardCallCreateMailEventHandler(saex.OnWizardCallCreateMailEventCatch);
            serv.WizardCallCreateOutboundServerEvent    += new WizardCallCreateOutboundServerEventHandler(saex.OnWizardCallCreateOutboundServerEventCatch);


            //mailbox controller events


            inb.StopAllMailBoxes += new EventHandler(mailBoxController.OnStopAllMailBoxes);
            // The inbounds page and the left pane raise the same four start and stop events, and
            // each pair is routed to the same controller method.
            _leftPane.StopAllMailBoxes += new EventHandler(mailBoxController.OnStopAllMailBoxes);
            inb.StartAllMailBoxes += new EventHandler(mailBoxController.OnStartAllMailBoxes);
            _leftPane.StartAllMailBoxes += new EventHandler(mailBoxController.OnStartAllMailBoxes);
            inb.StopMailBox += new EventHandler<MailboxEventArgs>(mailBoxController.OnStopMailbox);
            _leftPane.StopMailBox += new EventHandler<MailboxEventArgs>(mailBoxController.OnStopMailbox);
            inb.StartMailBox += new EventHandler<MailboxEventArgs>(mailBoxController.OnStartMailbox);
            _leftPane.StartMailBox += new EventHandler<MailboxEventArgs>(mailBoxController.OnStartMailbox);
            // The summary page raises its start request with MailboxInfoEventArgs rather than
            // MailboxEventArgs, so it binds to a different OnStartMailbox overload of the
            // controller.
            mbg.StartMailBox += new EventHandler<MailboxInfoEventArgs>(mailBoxController.OnStartMailbox);





        }

        /// <summary>
        /// Read-only access for the host; in this code the instances are assigned only in the
        /// constructor.
        /// </summary>
        public LeftPane LeftPane { get { return _leftPane; } }
        public RightPane RightPane { get { return _rightPane; } }
        public Rensalio.PopMonger.PopMonger PopMonger { get { return _popMonger; } }
        private void _popMonger_OpenProject(object sender, EventArgs e)
        {
            // The title is a fixed prefix plus the file name that FileHelper.GetFileName takes
            // from the project path.
            SetTitleText("Rensalio PopMonger - " + Rensalio.Common.FileHelper.GetFileName(_popMonger.Setttings.ProjectPath));
        }
        private void _popMonger_NewProject(object sender, EventArgs e)
        {
            SetTitleText("Rensalio PopMonger - New Project");
        }

           //popmonger title control

        private void SetTitleText(string title)
        {
            // Form.ActiveForm is null when no form of the application is active, for example while
            // another program has focus, and the title is then left as it was. Otherwise whichever
            // form is active gets the text.
            if (System.Windows.Forms.Form.ActiveForm != null) System.Windows.Forms.Form.ActiveForm.Text = title;
        }




    }



}
