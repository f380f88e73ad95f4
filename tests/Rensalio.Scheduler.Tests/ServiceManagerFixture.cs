using System;
using System.Collections.Generic;
using System.IO;
using ServiceManager;
using Xunit;

// The tests share the service manager's database, the service's port and the program data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rensalio.Scheduler.Tests
{
    /// <summary>
    /// Points the service manager stand-in (and the processes started from here) at a folder of this test run.
    /// </summary>
    public static class ServiceManagerFixture
    {
        public const string Name = "service manager";
        public const string ServiceName = "Rensalio Mailer Scheduler";
        private static readonly string _directory;

        static ServiceManagerFixture()
        {
            _directory = Path.Combine(Path.GetTempPath(), "pm-services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_directory);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", _directory);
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
    }
}
