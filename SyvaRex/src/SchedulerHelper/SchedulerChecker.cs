/*
 * Static helpers for the scheduler service. SchedulerController reports install and run state, and
 * a new SchedulerControlPoint is created for every task and project call. IsSchedulerActive needs
 * the service installed and running and a test call that throws no socket or remoting error.
 * Removing a task also removes its project once GetTasks returns no tasks. DeleteMailbox chains
 * these checks before removing a mailbox's task.
 */
using System;
using Rensalio.Common.Helpers;
using Rensalio.Scheduler;
using Rensalio.Scheduler.HelperTypes;
using SyvaRex.PopMongerUI;
using System.ServiceProcess;
using ServiceController = ServiceManager.ServiceController;
using System.Net.Sockets;

namespace SyvaRex.SchedulerHelper
    {
    static class SchedulerChecker
    {
        public static bool IsTaskAlreadySchedule(Guid mailboxID)
            {
                SchedulerControlPoint schedulerCP = new SchedulerControlPoint();
            return schedulerCP.IsTaskExist(mailboxID);
            }

        public static bool IsServiceInstalled()
            {

            using (SchedulerController schedulerC = new SchedulerController())
                return schedulerC.ServiceInstalled;
            }

        /// <summary>
        /// The cheap controller checks run first and the remote test call runs last. Only
        /// SocketException and RemotingException are mapped to false; any other exception
        /// propagates.
        /// </summary>
        public static bool IsSchedulerActive()
            {
            using (SchedulerController schedulerC = new SchedulerController())
                {
                if (!schedulerC.ServiceInstalled)
                    return false;
                if (schedulerC.ServiceControllerStatus != ServiceControllerStatus.Running)
                    return false;
                }

            SchedulerControlPoint schedulerCP = new SchedulerControlPoint();
            try
                {
                schedulerCP.test();
                }
            catch (SocketException)
                {
                return false;
                }
            catch (System.Runtime.Remoting.RemotingException)
                {
                return false;
                }
            return true;
            }

        /// <summary>
        /// Builds a PopMongerTask keyed by mailboxID and projectID for removal. If the project had
        /// two tasks, removing one leaves it; removing the second leaves 0 tasks, so the project is
        /// removed as well.
        /// </summary>
        public static void RemoveTask(Guid projectID, Guid mailboxID)
            {
                SchedulerControlPoint schedulerCP = new SchedulerControlPoint();

                // Remove task from service

                PopMongerTask task = new PopMongerTask();
                task.TaskID = mailboxID;
                task.ProjectID = projectID;

                schedulerCP.RemoveTask(task);

                // Remove project

                SchedulerTask[] tasks = schedulerCP.GetTasks(task.ProjectID);
                if (tasks.Length == 0)
                    schedulerCP.RemoveProject(task.ProjectID);
            }

        /// <summary>
        /// Same as the other overload, but takes an existing task object.
        /// </summary>
        public static void RemoveTask(SchedulerTask task)
            {
            SchedulerControlPoint schedulerCP = new SchedulerControlPoint();

            // Remove task from service
            schedulerCP.RemoveTask(task);

            // Remove project
            SchedulerTask[] tasks = schedulerCP.GetTasks(task.ProjectID);
            if (tasks.Length == 0)
                schedulerCP.RemoveProject(task.ProjectID);
            }


        /// <summary>
        /// Registers the project with this mailbox as its only task. The result and the response
        /// text come straight from AddProject.
        /// </summary>
        public static bool AddTask(Guid projectID, Guid mailboxID, string projectPath, out string response)
            {
            SchedulerControlPoint schedulerCP = new SchedulerControlPoint();
            SchedProjectData projectData = new SchedProjectData();
            projectData.ProjectID = projectID;
            projectData.ProjectPath = projectPath;
            projectData.Tasks.Add(mailboxID);
            return schedulerCP.AddProject(projectData, out response);
            }

        /// <summary>
        /// Returns silently when the provider is null, the scheduler is not active or the mailbox
        /// has no task. Otherwise it removes the task under the current project's ProjectID, which
        /// requires the provider to be the SyvaRexApplication.
        /// </summary>
        public static void DeleteMailbox(Guid mailboxID, IServiceProvider provider)
            {
            if (provider == null)
                return;
            if (!IsSchedulerActive())
                return;
            if (!IsTaskAlreadySchedule(mailboxID))
                return;
            PopmongerUIManager manager = (provider as SyvaRexApplication).GetManager(typeof(PopmongerUIManager)) as PopmongerUIManager;

            SchedulerChecker.RemoveTask(manager.PopMonger.Setttings.ProjectID, mailboxID);
            }

        /// <summary>
        /// Any InvalidOperationException from creating or reading the controller is reported as
        /// Stopped.
        /// </summary>
        public static ServiceControllerStatus DetectServiceStatus()
            {
            try
                {
                using (ServiceController sc = new ServiceController(ServiceHelper.ServiceName()))
                    return sc.Status;
                }
            catch (InvalidOperationException)
                {
                return ServiceControllerStatus.Stopped;
                }
            }
        }
    }
