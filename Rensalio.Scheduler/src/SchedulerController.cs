/*
 * Forwards each project and task call to a SchedulerControlPoint unchanged, and separately looks
 * up the Windows service named by ServiceHelper.ServiceName() to report whether it is installed
 * and what its status is. The service controller is created once in the constructor and released
 * in Dispose; the project and task calls never touch it.
 */
using System;
using System.ServiceProcess;
using ServiceController = ServiceManager.ServiceController;
using Rensalio.Common.Helpers;
using Rensalio.Scheduler.HelperTypes;

namespace Rensalio.Scheduler
{
    public class SchedulerController : ISchedulerController, IDisposable
    {
        private ServiceController _serviceController;
        private SchedulerControlPoint _schedulerPoint;
        private bool _serviceInstalled = false;

        public bool ServiceInstalled
        {
            get { return _serviceInstalled; }
        }

        public SchedulerController()
        {
            // The control point is created before the service lookup, so it exists and works even
            // when the lookup fails.
            _schedulerPoint = new SchedulerControlPoint();
            try
            {
                _serviceController = new ServiceController(ServiceHelper.ServiceName());
                // The display name is read only to force a lookup of the service, and its value is
                // discarded; if this read or the constructor throws, the catch leaves
                // ServiceInstalled false.
                string name = _serviceController.DisplayName;
                _serviceInstalled = true;
            }
            catch (Exception)
            {
                _serviceInstalled = false;
            }
        }

        public bool AddProject(SchedProjectData projectData, out string response)
        {
            return _schedulerPoint.AddProject(projectData, out response);
        }

        public void UpdateProject(Guid projectId)
        {
            _schedulerPoint.UpdateProject(projectId);
        }

        public SchedulerProject[] Projects
        {
            get { return _schedulerPoint.Projects; }
        }

        public void RemoveProject(Guid projectId)
        {
            _schedulerPoint.RemoveProject(projectId);
        }

        public SchedulerTask[] GetTasks(Guid projectId)
        {
            return _schedulerPoint.GetTasks(projectId);
        }

        public void RunTask(Guid taskId)
        {
            _schedulerPoint.RunTask(taskId);
        }

        public void StopTask(Guid taskId)
        {
            _schedulerPoint.StopTask(taskId);
        }

        /// <summary>
        /// The status is read from the service controller on every access, not cached.
        /// </summary>
        public ServiceControllerStatus ServiceControllerStatus
        {
            get { return _serviceController.Status; }
        }

        /// <summary>
        /// Only the service controller is released here; the control point is left as is.
        /// </summary>
        public void Dispose()
        {
            if (_serviceController != null)
                _serviceController.Dispose();
        }
    }
}
