/*
 * Stand-in for System.ServiceProcess.ServiceController (Mono's throws NotImplementedException on
 * Linux). Only the members the program calls. A service registered in ServiceDatabase is run with
 * mono-service from its executable's folder; its state is read from mono-service's lock file, which
 * holds the service process id from before OnStart until after OnStop. Stop sends SIGTERM.
 * The mono-service script splits its arguments on spaces: the service's folder must have none.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace ServiceManager
{
    public class ServiceController : Component
    {
        #region Constants
        private const int SIGTERM = 15;
        private const string MONO_SERVICE = "mono-service";
        #endregion

        #region Fields
        private string _serviceName;
        #endregion

        #region Constructors

        public ServiceController(string name)
        {
            _serviceName = name;
        }

        #endregion

        #region Properties

        public string ServiceName
        {
            get { return _serviceName; }
        }

        public string DisplayName
        {
            get { return GetRegistration()[1]; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                GetRegistration();
                string lockFile = ServiceDatabase.GetLockFile(_serviceName);
                if (!File.Exists(lockFile))
                    return ServiceControllerStatus.Stopped;

                int pid = ReadPid(lockFile);
                if (pid == 0)
                    return ServiceControllerStatus.StartPending; // mono-service has made the file but not yet written its id
                return IsAlive(pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        #endregion

        #region Methods

        public static ServiceController[] GetServices()
        {
            string[] names = ServiceDatabase.GetServiceNames();
            ServiceController[] services = new ServiceController[names.Length];
            for (int i = 0; i < names.Length; i++)
                services[i] = new ServiceController(names[i]);
            return services;
        }

        public void Start()
        {
            string[] registration = GetRegistration();
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("An instance of the service " + _serviceName + " is already running.");

            string lockFile = ServiceDatabase.GetLockFile(_serviceName);
            if (File.Exists(lockFile))
                File.Delete(lockFile); // left behind by a service process that is gone

            string exePath = registration[2];
            ProcessStartInfo info = new ProcessStartInfo(MONO_SERVICE,
                String.Format("-d:{0} -l:{1} {2}", Path.GetDirectoryName(exePath), lockFile, Path.GetFileName(exePath)));
            info.UseShellExecute = false;
            try
            {
                using (Process process = Process.Start(info))
                {
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException("Cannot start service " + _serviceName + ": mono-service returned " + process.ExitCode + ".");
                }
            }
            catch (Win32Exception ex)
            {
                throw new InvalidOperationException("Cannot start service " + _serviceName + ".", ex);
            }
        }

        public void Stop()
        {
            GetRegistration();
            string lockFile = ServiceDatabase.GetLockFile(_serviceName);
            int pid = File.Exists(lockFile) ? ReadPid(lockFile) : 0;
            if (pid == 0 || !IsAlive(pid))
                throw new InvalidOperationException("Cannot stop service " + _serviceName + ": it is not running.");

            if (kill(pid, SIGTERM) != 0)
                throw new InvalidOperationException("Cannot stop service " + _serviceName + ".", new Win32Exception(Marshal.GetLastWin32Error()));
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now >= end)
                    throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        #endregion

        #region Private agents

        private string[] GetRegistration()
        {
            string[] registration = ServiceDatabase.Read(_serviceName);
            if (registration == null)
                throw new InvalidOperationException("Service " + _serviceName + " was not found on computer '.'.");
            return registration;
        }

        private static int ReadPid(string lockFile)
        {
            try
            {
                int pid;
                using (FileStream stream = new FileStream(lockFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (StreamReader reader = new StreamReader(stream))
                {
                    Int32.TryParse(reader.ReadToEnd().Trim(), out pid);
                }
                return pid;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        /// <summary>
        /// A process that has ended but is not yet reaped (state Z) counts as gone.
        /// </summary>
        private static bool IsAlive(int pid)
        {
            string statFile = "/proc/" + pid + "/stat";
            try
            {
                string stat = File.ReadAllText(statFile);
                int end = stat.LastIndexOf(')');
                return end > 0 && end + 2 < stat.Length && stat[end + 2] != 'Z';
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int sig);

        #endregion
    }
}
