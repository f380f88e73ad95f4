/*
 * Stand-in for the Windows service control manager's database (advapi32 CreateService /
 * DeleteService), which Linux lacks. A registered service is one file <name>.service in the
 * folder named by the environment variable SERVICE_MANAGER_DIR (by default
 * <CommonApplicationData>/ServiceManager) holding its name, display name and executable;
 * beside it lives the lock file mono-service keeps while the service runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace ServiceManager
{
    public static class ServiceDatabase
    {
        #region Constants
        private const string DIRECTORY_VARIABLE = "SERVICE_MANAGER_DIR";
        private const int ERROR_SERVICE_EXISTS = 1073;
        private const int ERROR_SERVICE_DOES_NOT_EXIST = 1060;
        #endregion

        #region Registration

        /// <summary>
        /// Registers a service (as CreateService does).
        /// </summary>
        public static void CreateService(string serviceName, string displayName, string binaryPath)
        {
            string file = GetServiceFile(serviceName);
            if (File.Exists(file))
                throw new Win32Exception(ERROR_SERVICE_EXISTS, "The specified service already exists: " + serviceName);

            Directory.CreateDirectory(GetDirectory());
            File.WriteAllLines(file, new string[] { serviceName, displayName, Path.GetFullPath(binaryPath) }, Encoding.UTF8);
        }

        /// <summary>
        /// Removes a service's registration (as DeleteService does).
        /// </summary>
        public static void DeleteService(string serviceName)
        {
            string file = GetServiceFile(serviceName);
            if (!File.Exists(file))
                throw new Win32Exception(ERROR_SERVICE_DOES_NOT_EXIST, "The specified service does not exist as an installed service: " + serviceName);

            File.Delete(file);
        }

        #endregion

        #region Lookup

        internal static string[] GetServiceNames()
        {
            List<string> names = new List<string>();
            string directory = GetDirectory();
            if (!Directory.Exists(directory))
                return names.ToArray();

            foreach (string file in Directory.GetFiles(directory, "*.service"))
            {
                string[] lines = File.ReadAllLines(file, Encoding.UTF8);
                if (lines.Length >= 3)
                    names.Add(lines[0]);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Reads the registration: [0] name, [1] display name, [2] executable; null when the service is not registered.
        /// </summary>
        internal static string[] Read(string serviceName)
        {
            string file = GetServiceFile(serviceName);
            if (!File.Exists(file))
                return null;

            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            return lines.Length >= 3 ? lines : null;
        }

        internal static string GetLockFile(string serviceName)
        {
            return Path.Combine(GetDirectory(), GetFileKey(serviceName) + ".lock");
        }

        private static string GetServiceFile(string serviceName)
        {
            return Path.Combine(GetDirectory(), GetFileKey(serviceName) + ".service");
        }

        private static string GetDirectory()
        {
            string directory = Environment.GetEnvironmentVariable(DIRECTORY_VARIABLE);
            if (String.IsNullOrEmpty(directory))
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ServiceManager");
            return directory;
        }

        /// <summary>
        /// Service names are compared without case, as Windows does; mono-service takes no spaces in its arguments.
        /// </summary>
        private static string GetFileKey(string serviceName)
        {
            StringBuilder key = new StringBuilder();
            foreach (char c in serviceName.ToLowerInvariant())
                key.Append(Char.IsLetterOrDigit(c) || c == '.' || c == '-' ? c : '_');
            return key.ToString();
        }

        #endregion
    }
}
