/*
 * Starts, stops or restarts the service named by ServiceHelper.ServiceName(), as chosen by one
 * command-line argument, and reports the outcome as an exit code. Main checks the arguments and
 * administrator rights, then dispatches. Each service method opens its own controller and returns
 * early if the target status already holds. Timeout and invalid-operation errors become
 * UacStarterException, which Main maps to -1.
 */
using System;
using System.ServiceProcess;
using ServiceController = ServiceManager.ServiceController;
using Rensalio.Common.Helpers;

// ReSharper disable once CheckNamespace
// ReSharper disable once IdentifierTypo
namespace Rensalio.SchedullerServiceUacStarter
{
    class UacStarter
    {
       #region Methods

        public static void StartService()
        {
            using (var service = new ServiceController(ServiceHelper.ServiceName()))
            {
                // A service that is already running counts as success, so Start is not called.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    return;
                }

                try
                {
                    service.Start();
                    // Waits up to ten seconds for Running (the TimeSpan is 0 hours, 0 minutes, 10
                    // seconds).
                    service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    throw new UacStarterException(ex.Message, ex);
                }
                catch (InvalidOperationException ex)
                {
                    throw new UacStarterException(ex.Message, ex);
                }

                // Reads the status again after the wait; anything but Running still fails, with a
                // parameterless exception that has no inner cause.
                if (service.Status != ServiceControllerStatus.Running)
                {
                    throw new UacStarterException();
                }
            }
        }

        public static void StopService()
        {
            using (ServiceController service = new ServiceController(ServiceHelper.ServiceName()))
            {
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    return;
                }

                try
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    throw new UacStarterException(ex.Message, ex);
                }
                catch (InvalidOperationException ex)
                {
                    throw new UacStarterException(ex.Message, ex);
                }
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    throw new UacStarterException();
                }
            }
        }

        /// <summary>
        /// If StopService throws, StartService is not reached and the service stays in whatever
        /// state the stop left it in.
        /// </summary>
        public static void RestartService()
        {
            StopService();
            StartService();
        }

        #endregion

        #region Main
        // ReSharper disable once UnusedMember.Local
        public static int Main(string[] args)
        {
            // Every rejected input returns -1, the same code as a failed service action, so the
            // exit code alone cannot tell the causes apart.
            if (args == null)
                return -1;

            if (args.Length != 1)
            {
                return -1;
            }   

            if (!VistaHelper.IsAdministrator())
            {
                return -1;
            }

            try
            {
                var action = args[0];
                // Matching is exact and case-sensitive against the UacStarterHelper constants, so
                // "start" falls through to default.
                switch (action)
                {
                    case UacStarterHelper.Start:
                        StartService();
                        break;
                    case UacStarterHelper.Stop:
                        StopService();
                        break;
                    case UacStarterHelper.Restart:
                        RestartService();
                        break;
                    default:
                        return -1;
                }
            }
            catch (UacStarterException)
            {
                // Only UacStarterException is caught here; any other exception escapes Main.
                return -1;
            }

            return 0;
        }

        #endregion
    }
}
