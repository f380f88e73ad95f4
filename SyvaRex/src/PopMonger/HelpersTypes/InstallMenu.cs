/*
 * Builds the wizard's navigation menus by filling WizardPageInfo objects with CommandWraper
 * entries. Most menus come in two forms: the plain method creates a child WizardPageInfo, fills
 * its Commands and appends it to the parent's BackItems, while the "First" form writes the same
 * commands straight into the given page's Commands. Each list shows one View-style command per
 * item in collection order, carrying the item (or a wrapper around it) as payload, then a "-"
 * separator, then a "New..." Add command. Data is read from the service provider cast to
 * SyvaRexApplication, from IApplicationSettingService, or from the task and scheduler objects
 * passed in.
 */
using Rensalio.PopMonger;
using Rensalio.PopMonger.MailBodys;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.Scheduler;
using System;
using Rensalio.PopMonger.MailBodys.HelperClass;
using SyvaRex.Components;
using SyvaRex.State;

namespace SyvaRex.PopMonger.HelpersTypes
{
    /// <summary>
    /// Holds no state of its own; every method only appends to lists on the page passed in, so
    /// calling one twice on the same page adds a second copy of its entries.
    /// </summary>
    public static class InstallMenu
    {
        /// <summary>
        /// Adds a child page keyed States.Inbound, titled States.MailBoxes and carrying a bare
        /// placeholder object, listing every mailbox. Example: two mailboxes with the wizard
        /// enabled give four commands: the two names (to States.MailBox), "-", and "New..."
        /// pointing to States.UserSettings.
        /// </summary>
        public static void InstallInbound(WizardPageInfo info, IServiceProvider serviceProvider)
        {
            WizardPageInfo child = new WizardPageInfo(States.Inbound, States.MailBoxes, new object(), CommandType.Add);

            //Инсталим майлбоксы
            var mailboxes = (serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.Mailboxes;
            for (int i = 0; i < mailboxes.Count; i++)
            {
                // The mailbox itself is the payload, so the MailBox page opened from here gets
                // that exact instance.
                child.Commands.Add(new CommandWraper(mailboxes[i].MailboxInfo.Name, States.MailBox, CommandType.View, mailboxes[i]));
            }
            // A separator is a View command labelled "-" with an empty target state and null
            // payload; every menu here uses this same form.
            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            // The service is looked up by its interface and then cast to the concrete class, so a
            // differently implemented registration gives null and fails on the next line.
            ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings settings = applicationService.ApplicationSettings;
            string nextState = States.MailBox;
            // With the wizard setting on, "New..." starts at the user settings step instead of
            // opening an empty mailbox page.
            if (settings.WizadEnable)
            {
                nextState = States.UserSettings;
            }

            child.Commands.Add(new CommandWraper("New...", nextState, CommandType.Add, null));
            info.BackItems.Add(child);
        }

        /// <summary>
        /// Builds a child page keyed States.OutboundMailWizartPage and titled "Mail messages",
        /// listing each mail body by Name.
        /// </summary>
        public static void InstallInboundMailBodys(WizardPageInfo info, IServiceProvider serviceProvider)
        {
            WizardPageInfo child = new WizardPageInfo(States.OutboundMailWizartPage, "Mail messages", new object(), CommandType.Add);
            // Install mail bodys
            MailBodiesService service = (serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailBodiesService as MailBodiesService;
            var mailboodies = service.MailBodies;
            for (int i = 0; i < mailboodies.Count; i++)
            {
                child.Commands.Add(new CommandWraper(mailboodies[i].Name, States.OutboundEditMailWizardPage, CommandType.View, mailboodies[i]));
            }
            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            // "New..." targets the same edit page as the existing bodies; that page receives
            // CommandType.Add with a null payload instead of a body.
            child.Commands.Add(new CommandWraper("New...", States.OutboundEditMailWizardPage, CommandType.Add, null));
            info.BackItems.Add(child);
        }

        /// <summary>
        /// Lists the global InBoundPool first and then ProjectInboundPool under one child page;
        /// both open States.SettingPageInbound. Nothing is merged, so a server present in both
        /// pools is listed twice.
        /// </summary>
        public static void InstallInboundServers(WizardPageInfo info, IServiceProvider serviceProvider)
        {
            WizardPageInfo child = new WizardPageInfo(States.SettingPageInbounds, "Inbound Mail Servers", new object(), CommandType.Add);
            //Install InboundServers
            ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings settings = applicationService.ApplicationSettings;
            var inbounds = settings.InBoundPool;
            var inboundsProject = settings.ProjectInboundPool;
            for (int i = 0; i < inbounds.Count; i++)
            {
                // The label is the entry's Server value, and the entry itself is the payload.
                child.Commands.Add(new CommandWraper(inbounds[i].Server,
                    States.SettingPageInbound, CommandType.View, inbounds[i]));
            }

            for (int i = 0; i < inboundsProject.Count; i++)
            {
                child.Commands.Add(new CommandWraper(inboundsProject[i].Server,
                    States.SettingPageInbound, CommandType.View, inboundsProject[i]));
            }
            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            child.Commands.Add(new CommandWraper("New...", States.SettingPageInbound, CommandType.Add, null));
            info.BackItems.Add(child);
        }

        /// <summary>
        /// Same layout as the inbound menu, but for OutBoundPool followed by ProjectOutBoundPool.
        /// </summary>
        public static void InstallOutBoundServers(WizardPageInfo info, IServiceProvider serviceProvider)
        {
            WizardPageInfo child = new WizardPageInfo(States.SettingPageOutbounds, "Outbound Mail Servers", new object(), CommandType.Add);
            ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings settings = applicationService.ApplicationSettings;
            var outbounds = settings.OutBoundPool;
            var outboundsProject = settings.ProjectOutBoundPool;
            for (int i = 0; i < outbounds.Count; i++)
            {
                // Outbound entries are labelled with their ToString() result rather than a Server
                // property.
                child.Commands.Add(new CommandWraper(outbounds[i].ToString(),
                    States.SettingPageOutbound, CommandType.View, outbounds[i]));
            }

            for (int i = 0; i < outboundsProject.Count; i++)
            {
                child.Commands.Add(new CommandWraper(outboundsProject[i].ToString(),
                    States.SettingPageOutbound, CommandType.View, outboundsProject[i]));
            }
            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            child.Commands.Add(new CommandWraper("New...", States.SettingPageOutbound, CommandType.Add, null));
            info.BackItems.Add(child);
        }

        /// <summary>
        /// Writes the mail-body list directly into infoItem.Commands; no child page is created and
        /// BackItems is not touched.
        /// </summary>
        public static void InstallInboundMailBodysFirst(WizardPageInfo infoItem, IServiceProvider serviceProvider)
        {
            MailBodiesService service = (serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailBodiesService as MailBodiesService;
            var mailboodies = service.MailBodies;
            for (int i = 0; i < mailboodies.Count; i++)
            {
                infoItem.Commands.Add(new CommandWraper(mailboodies[i].Name,
                    States.OutboundEditMailWizardPage, CommandType.View, mailboodies[i]));
            }
            infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            infoItem.Commands.Add(new CommandWraper("New...", States.OutboundEditMailWizardPage, CommandType.Add, null));
        }
        /// <summary>
        /// Same command list as InstallInbound, including the WizadEnable choice for "New...", but
        /// added to infoItem itself.
        /// </summary>
        public static void InstallInboundFirst(WizardPageInfo infoItem, IServiceProvider serviceProvider)
        {
            //Инсталим майлбоксы
            var mailboxes = (serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.Mailboxes;
            for (int i = 0; i < mailboxes.Count; i++)
            {
                infoItem.Commands.Add(new CommandWraper(mailboxes[i].MailboxInfo.Name,
                    States.MailBox, CommandType.View, mailboxes[i]));
            }
            infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings settings = applicationService.ApplicationSettings;
            string nextState = States.MailBox;
            if (settings.WizadEnable)
            {
                nextState = States.UserSettings;
            }
            // The target of "New..." comes from the same setting check as in InstallInbound, so
            // the two menus stay consistent.
            infoItem.Commands.Add(new CommandWraper("New...", nextState, CommandType.Add,null));
        }

        /// <summary>
        /// Lists ProxyPool entries by Server into infoItem; each opens States.Proxy with the proxy
        /// as payload.
        /// </summary>
        public static void InstallProxyFirst(WizardPageInfo infoItem, IServiceProvider serviceProvider)
        {
            ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings settings = applicationService.ApplicationSettings;
            var proxies = settings.ProxyPool;
            for (int i = 0; i < proxies.Count; i++)
            {
                infoItem.Commands.Add(new CommandWraper(proxies[i].Server,
                    States.Proxy, CommandType.View, proxies[i]));
            }
            infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

            infoItem.Commands.Add(new CommandWraper("New...", States.Proxy, CommandType.Add, null));
        }

       /// <summary>
       /// The child page uses States.ProxyServers as both its state key and its title.
       /// </summary>
       public static void InstallProxy(WizardPageInfo info, IServiceProvider serviceProvider)
       {
           WizardPageInfo child = new WizardPageInfo(States.ProxyServers, States.ProxyServers, new object(), CommandType.Add);
           ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
           ApplicationSettings settings = applicationService.ApplicationSettings;
           var proxies = settings.ProxyPool;
           for (int i = 0; i < proxies.Count; i++)
           {
               child.Commands.Add(new CommandWraper(proxies[i].Server,
                   States.Proxy, CommandType.View, proxies[i]));
           }
           child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

           child.Commands.Add(new CommandWraper("New...", States.Proxy, CommandType.Add, null));
           info.BackItems.Add(child);
       }

       /// <summary>
       /// Direct form of InstallInboundServers: global pool entries, then project pool entries,
       /// separator and "New...".
       /// </summary>
       public static void InstallInboundServersFirst(WizardPageInfo infoItem, IServiceProvider serviceProvider)
       {
           ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
           ApplicationSettings settings = applicationService.ApplicationSettings;
           var inbounds = settings.InBoundPool;
           var inboundsProject = settings.ProjectInboundPool;
           for (int i = 0; i < inbounds.Count; i++)
           {
               infoItem.Commands.Add(new CommandWraper(inbounds[i].Server,
                   States.SettingPageInbound, CommandType.View, inbounds[i]));
           }

           for (int i = 0; i < inboundsProject.Count; i++)
           {
               infoItem.Commands.Add(new CommandWraper(inboundsProject[i].Server,
                   States.SettingPageInbound, CommandType.View, inboundsProject[i]));
           }
           infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

           infoItem.Commands.Add(new CommandWraper("New...", States.SettingPageInbound, CommandType.Add, null));
       }

       /// <summary>
       /// Direct form of InstallOutBoundServers, using ToString() labels in the same pool order.
       /// </summary>
       public static void InstallOutbounServersFirst(WizardPageInfo infoItem, IServiceProvider serviceProvider)
       {
           ApplicationSettingService applicationService = serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
           ApplicationSettings settings = applicationService.ApplicationSettings;
           var outbounds = settings.OutBoundPool;
           var outboundsProject = settings.ProjectOutBoundPool;
           for (int i = 0; i < outbounds.Count; i++)
           {
               infoItem.Commands.Add(new CommandWraper(outbounds[i].ToString(),
                   States.SettingPageOutbound, CommandType.View, outbounds[i]));
           }

           for (int i = 0; i < outboundsProject.Count; i++)
           {
               infoItem.Commands.Add(new CommandWraper(outboundsProject[i].ToString(),
                   States.SettingPageOutbound, CommandType.View, outboundsProject[i]));
           }
           infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

           infoItem.Commands.Add(new CommandWraper("New...", States.SettingPageOutbound, CommandType.Add, null));
       }

        /// <summary>
        /// Adds one page for a single mailbox: keyed States.MailBox, titled with the mailbox name,
        /// with the mailbox as payload and no commands added here.
        /// </summary>
        public static void InstallMailBox(WizardPageInfo info, Mailbox mailbox)
        {
            info.BackItems.Add(new WizardPageInfo(States.MailBox, mailbox.MailboxInfo.Name, 
                mailbox, CommandType.View));
        }

        /// <summary>
        /// Unlike most child pages, this one carries the TaskCollection itself as payload rather
        /// than a placeholder object.
        /// </summary>
        public static void IntsallTasks(WizardPageInfo info, TaskCollection collection)
        {
            WizardPageInfo child = new WizardPageInfo(States.Tasks, States.Tasks, collection, CommandType.Add);
            for (int i = 0; i < collection.Tasks.Count; i++)
            {
                // Each task is shown through a new TaskWizardWrapperShow built here, so every menu
                // build creates fresh wrappers.
                TaskWizardWrapperShow wraper = new TaskWizardWrapperShow(collection.Tasks[i]);
                child.Commands.Add(new CommandWraper(collection.Tasks[i].Name,
                    States.Task, CommandType.View, wraper));
            }         
            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            // The wrapper for a new task is computed from collection.MailBox when the menu is
            // built, not when "New..." is chosen, and it starts the flow at
            // States.TaskStepSelectType.
            child.Commands.Add(new CommandWraper("New...", States.TaskStepSelectType, 
                CommandType.Add, MovementWizardHelper.GetTaskWizardWraper(collection.MailBox)));
            info.BackItems.Add(child);
        }

        /// <summary>
        /// Direct form of IntsallTasks: the same task commands, separator and "New..." are appended
        /// to infoItem.Commands.
        /// </summary>
        public static void IntsallTasksFirst(WizardPageInfo infoItem, TaskCollection collection)
        {
            for (int i = 0; i < collection.Tasks.Count; i++)
            {
                TaskWizardWrapperShow wraper = new TaskWizardWrapperShow(collection.Tasks[i]);
                infoItem.Commands.Add(new CommandWraper(collection.Tasks[i].Name,
                    States.Task, CommandType.View, wraper));
            }
            infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            infoItem.Commands.Add(new CommandWraper("New...", States.TaskStepSelectType,
                CommandType.Add, MovementWizardHelper.GetTaskWizardWraper(collection.MailBox)));
        }

        /// <summary>
        /// Wraps the task in a CheckMailTaskWraper marked CheckMailTaskWraperEnum.Task;
        /// InstallActions and InstallFilters also use States.Task, so this Type value tells the
        /// task page which view it is showing.
        /// </summary>
        public static void InstallTask(WizardPageInfo info, CheckMailTask task)
        {
            CheckMailTaskWraper wraper = new CheckMailTaskWraper();
            wraper.Task = task;
            wraper.Type = CheckMailTaskWraperEnum.Task;
            info.BackItems.Add(new WizardPageInfo(States.Task, task.Name, wraper,
                CommandType.View));
        }


        /// <summary>
        /// About and License pages use their state name as title and a placeholder payload, and get
        /// no commands.
        /// </summary>
        public static void InstallAbout(WizardPageInfo info)
        {
            info.BackItems.Add(new WizardPageInfo(States.About, States.About, new object(), CommandType.Add));
        }

        public static void InstallLicence(WizardPageInfo info)
        {
            info.BackItems.Add(new WizardPageInfo(States.License, States.License, new object(), CommandType.Add));
        }

        /// <summary>
        /// Each action gets its own ActionWraper holding both the task and the action, passed with
        /// CommandType.Add to States.Action.
        /// </summary>
        public static void InstallActionsFirst(WizardPageInfo info, CheckMailTask task)
        {
            int i = 0;
            for (i = 0; i < task.Actions.Count; i++)
            {
                ActionWraper wraper = new ActionWraper();
                wraper.Task = task;
                wraper.Action = task.Actions[i];
                info.Commands.Add(
                    new CommandWraper(task.Actions[i].Name, States.Action, CommandType.Add, wraper));
            }

            info.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            // The "New..." wrapper gets the task but no Action is assigned to it, which lets the
            // action page work with the task but no existing action.
            ActionWraper newActionWraper = new ActionWraper();
            newActionWraper.Task = task;
            info.Commands.Add(
               new CommandWraper("New...", States.Action, CommandType.Add, newActionWraper));
        }
        /// <summary>
        /// Filter counterpart of InstallActionsFirst; existing filters are passed with
        /// CommandType.View and a FilterWraper holding task and filter.
        /// </summary>
        public static void InstallFiltersFirst(WizardPageInfo info, CheckMailTask task)
        {
            int i = 0;
            for (i = 0; i < task.Filters.Count; i++)
            {
                FilterWraper wraper = new FilterWraper();
                wraper.Task = task;
                wraper.Filter = task.Filters[i];
                info.Commands.Add(
                    new CommandWraper(task.Filters[i].Name, States.Filter, CommandType.View, wraper));
            }

            info.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            // As with actions, the "New..." wrapper has only Task assigned, with no Filter.
            FilterWraper newFilterWraper = new FilterWraper();
            newFilterWraper.Task = task;
            info.Commands.Add(
               new CommandWraper("New...", States.Filter, CommandType.Add, newFilterWraper));
        }

        /// <summary>
        /// Creates a child page keyed States.Task and titled "Actions", whose payload is a
        /// CheckMailTaskWraper marked CheckMailTaskWraperEnum.Action.
        /// </summary>
        public static void InstallActions(WizardPageInfo info, CheckMailTask task)
        {
            CheckMailTaskWraper wraperMail = new CheckMailTaskWraper();
            wraperMail.Task = task;
            wraperMail.Type = CheckMailTaskWraperEnum.Action;
            WizardPageInfo child = new WizardPageInfo(States.Task, "Actions", wraperMail, CommandType.View);
            int i = 0;
            for (i = 0; i < task.Actions.Count; i++)
            {
                ActionWraper wraper = new ActionWraper();
                wraper.Task = task;
                wraper.Action = task.Actions[i];
                // Each existing action in this list is given CommandType.Add together with a
                // wrapper that names that action.
                child.Commands.Add(
                    new CommandWraper(task.Actions[i].Name, States.Action, CommandType.Add, wraper));
            }

            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            ActionWraper newActionWraper = new ActionWraper();
            newActionWraper.Task = task;
            child.Commands.Add(
               new CommandWraper("New...", States.Action, CommandType.Add, newActionWraper));

            info.BackItems.Add(child);
        }

        /// <summary>
        /// Same structure as InstallActions, titled "Filters" and marked
        /// CheckMailTaskWraperEnum.Filter.
        /// </summary>
        public static void InstallFilters(WizardPageInfo info, CheckMailTask task)
        {
            CheckMailTaskWraper wraperMail = new CheckMailTaskWraper();
            wraperMail.Task = task;
            wraperMail.Type = CheckMailTaskWraperEnum.Filter;
            WizardPageInfo child = new WizardPageInfo(States.Task, "Filters", wraperMail, CommandType.View);
            int i = 0;
            for (i = 0; i < task.Filters.Count; i++)
            {
                FilterWraper wraper = new FilterWraper();
                wraper.Task = task;
                wraper.Filter = task.Filters[i];
                // Here existing filters are passed with CommandType.Add, while InstallFiltersFirst
                // passes them with CommandType.View.
                child.Commands.Add(
                    new CommandWraper(task.Filters[i].Name, States.Filter, CommandType.Add, wraper));
            }

            child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));
            FilterWraper newFilterWraper = new FilterWraper();
            newFilterWraper.Task = task;
            child.Commands.Add(
               new CommandWraper("New...", States.Filter, CommandType.Add, newFilterWraper));

            info.BackItems.Add(child);
        }


        /// <summary>
        /// Flattens the tasks of all projects into one list, project by project and task by task in
        /// array order, with each scheduler task as its own payload. Example: projects with 2 and 1
        /// tasks give 3 task commands, "-" and "New...", five in all. A null array adds nothing,
        /// not even the separator or "New...".
        /// </summary>
        public static void InstallSchedulerFirst(WizardPageInfo infoItem, SchedulerProject[] projects)
        {
            if (projects != null)
            {
                // i holds the project count and j walks the projects; each project's Tasks array
                // is read without a null check.
                for (int i = projects.Length, j = 0; j < i; j++)
                {
                    for (int k = 0; k < projects[j].Tasks.Length; k++)
                    {
                        infoItem.Commands.Add(new CommandWraper(projects[j].Tasks[k].Name,
                            States.SchedulerTask, CommandType.View, projects[j].Tasks[k]));
                    }
                }
                infoItem.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

                // A new scheduler task starts with a null payload, so the SchedulerTask page gets
                // only CommandType.Add to work from.
                infoItem.Commands.Add(new CommandWraper("New...", States.SchedulerTask,
                    CommandType.Add, null));
            }
        }

        /// <summary>
        /// The child page keyed States.Scheduler and titled States.SchedulerTasks is built and
        /// appended even when projects is null; it then has no commands at all.
        /// </summary>
        public static void InstallScheduler(WizardPageInfo info, SchedulerProject[] projects)
        {
            WizardPageInfo child = new WizardPageInfo(States.Scheduler,
                                States.SchedulerTasks, new object(), CommandType.Add);
            if (projects != null) 
            {
                for (int i = projects.Length, j = 0; j < i; j++)
                {
                    for (int k = 0; k < projects[j].Tasks.Length; k++)
                    {
                        child.Commands.Add(new CommandWraper(projects[j].Tasks[k].Name,
                            States.SchedulerTask, CommandType.View, projects[j].Tasks[k]));
                    }
                }
                child.Commands.Add(new CommandWraper("-", "", CommandType.View, null));

                child.Commands.Add(new CommandWraper("New...", States.SchedulerTask, CommandType.Add, null));
            }
            // Appending happens outside the null check, so the Scheduler entry always appears
            // among BackItems.
            info.BackItems.Add(child);
        }
    }
}
