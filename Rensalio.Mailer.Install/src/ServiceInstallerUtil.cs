using ServiceManager;

namespace Rensalio.Install
{
    /// <summary>
    /// Registers and removes a Windows service with the service manager.
    /// </summary>
    public static class ServiceInstallerUtil
    {
        #region Methods
        /// <summary>
        /// Registers the service that runs the given executable.
        /// </summary>
        /// <param name="exePath">Full path of the service executable.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="displayName">Name shown to the user.</param>
        public static void InstallService(string exePath, string serviceName, string displayName)
        {
            ServiceDatabase.CreateService(serviceName, displayName, exePath);
        }

        /// <summary>
        /// Removes the service's registration.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void UnInstallService(string serviceName)
        {
            ServiceDatabase.DeleteService(serviceName);
        }
        #endregion
    }
}
