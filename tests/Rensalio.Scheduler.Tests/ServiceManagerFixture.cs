using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Threading;
using Rensalio.Scheduler.HelperTypes;
using ServiceManager;
using ServiceController = ServiceManager.ServiceController;
using Xunit;

// The tests share the service manager's database, the service's port and the program data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rensalio.Scheduler.Tests
{
    /// <summary>
    /// Points the service manager stand-in (and the processes started from here) at a folder of this
    /// test run, registers the built scheduler service and reaches it as the program does.
    /// </summary>
    public static class ServiceManagerFixture
    {
        public const string ServiceName = "Rensalio Mailer Scheduler";
        private static readonly string _directory;
        private static ProgramClient _client;

        static ServiceManagerFixture()
        {
            _directory = Path.Combine(Path.GetTempPath(), "pm-services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_directory);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", _directory);
        }

        public static string OutputDirectory
        {
            get { return Path.GetDirectoryName(new Uri(typeof(ServiceManagerFixture).Assembly.CodeBase).LocalPath); }
        }

        public static void Unregister()
        {
            foreach (string name in RegisteredNames())
                ServiceDatabase.DeleteService(name);
        }

        public static List<string> RegisteredNames()
        {
            List<string> names = new List<string>();
            foreach (ServiceController controller in ServiceController.GetServices())
                names.Add(controller.ServiceName);
            return names;
        }

        /// <summary>The executable the service is registered with (third line of its entry).</summary>
        public static string RegisteredExe()
        {
            return File.ReadAllLines(Path.Combine(_directory, "rensalio_mailer_scheduler.service"))[2];
        }

        /// <summary>Registers the service built beside the tests.</summary>
        public static void RegisterService()
        {
            Unregister();
            ServiceDatabase.CreateService(ServiceName, ServiceName, Path.Combine(OutputDirectory, "Rensalio.SchedullerService.exe"));
        }

        public static void StopServiceIfRunning()
        {
            ServiceController controller = new ServiceController(ServiceName);
            if (controller.Status == ServiceControllerStatus.Running)
            {
                controller.Stop();
                controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
            }
        }

        /// <summary>Runs the service starter as the program does; returns its exit code.</summary>
        public static int RunStarter(string action)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(OutputDirectory, "Rensalio.SchedullerServiceUACStarter.exe") + "\" " + action);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// A client of the service in an application domain of its own that is set up with the
        /// program's remoting client settings (PopMonger.exe.config); this domain keeps making
        /// local control points.
        /// </summary>
        public static ProgramClient Client()
        {
            if (_client == null)
            {
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = OutputDirectory;
                setup.ConfigurationFile = Path.Combine(OutputDirectory, "PopMonger.exe.config");
                AppDomain domain = AppDomain.CreateDomain("PopMonger", null, setup);
                _client = (ProgramClient)domain.CreateInstanceAndUnwrap(typeof(ProgramClient).Assembly.FullName, typeof(ProgramClient).FullName);
            }
            return _client;
        }
    }
}

namespace Rensalio.Scheduler.Tests
{
    /// <summary>
    /// Reaches the scheduler service as the program does: remoting configured from its config file,
    /// then `new SchedulerControlPoint()`.
    /// </summary>
    public sealed class ProgramClient : MarshalByRefObject
    {
        private SchedulerControlPoint _controlPoint;

        public ProgramClient()
        {
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
            _controlPoint = new SchedulerControlPoint();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string Test()
        {
            return _controlPoint.test();
        }

        /// <summary>
        /// The service answers test() once its OnStart has published the control point; the service
        /// manager reports Running from the moment the process holds its lock file.
        /// </summary>
        public string WaitForAnswer()
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return _controlPoint.test();
                }
                catch (Exception)
                {
                    if (i == 80)
                        throw;
                    Thread.Sleep(250);
                }
            }
        }

        public bool AddProject(SchedProjectData data, out string response)
        {
            return _controlPoint.AddProject(data, out response);
        }

        public bool IsTaskExist(Guid taskId)
        {
            return _controlPoint.IsTaskExist(taskId);
        }
    }
}
