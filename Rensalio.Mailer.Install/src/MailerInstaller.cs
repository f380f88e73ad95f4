/*
 * Registers a Windows service and manages a shared data folder in the machine-wide application
 * data directory, driven by the Installer lifecycle callbacks. After install it creates that
 * folder and gives the world SID inheritable modify rights on it. It then unregisters any existing
 * service with the same name and registers the executable found in the install target directory.
 * Uninstall unregisters the service before the base step runs, and afterwards deletes only the
 * files at the top of the data folder. After a rollback it unregisters the service and deletes the
 * whole folder recursively.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Cryptography;

using Rensalio.Install;
using System.ServiceProcess;
using ServiceController = ServiceManager.ServiceController;

namespace Rensalio.Mailer.Install
{
    /// <summary>
    /// Installer for the Mailer scheduler service.
    /// </summary>
    [RunInstaller(true)]
    public class MailerInstaller : System.Configuration.Install.Installer
    {
        #region Constants.
        private const string APPNAME = "Mailer";
        private const string POPMONGER_CONFIG = "path.config";
        /// <summary>
        /// Used as both the service name and the display name when registering, and compared
        /// exactly against each listed service's name to detect an existing registration.
        /// </summary>
        private const string _serviceName = "Rensalio Mailer Scheduler";
        private const string _serviceDesc = "Allow to schedule tasks.";
        /// <summary>
        /// Resolved relative to the directory passed in the "targ" context parameter, not the
        /// current directory.
        /// </summary>
        private const string _servicePath = "Rensalio.SchedullerService.exe";
        #endregion

        #region Private agents
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Describes the install mode.
        /// </summary>
        private bool _installMode = false;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public MailerInstaller()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        #region Override methods
        /// <summary>
        /// Install method.
        /// </summary>
        /// <param name="stateSaver"></param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        /// <summary>
        /// Uninstall method.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall(IDictionary savedState)
        {
            // Stops and unregisters the service before the base uninstall, so the service is
            // removed while its files are still in place.
            UninstallService();
            base.Uninstall(savedState);
        }

        /// <summary>
        /// When install was completed.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            // Once this is set, a failed folder delete later in this instance stays silent instead
            // of showing a message box.
            _installMode = true;
            base.OnAfterInstall(savedState);

            CreateFolder();

            // Does nothing when no service named _serviceName is listed, so on a clean machine
            // control goes straight to InstallService.
            UninstallService();
            InstallService();
        }

        /// <summary>
        /// When uninstall was completed!!!
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            base.OnAfterUninstall(savedState);
            // Removes only top-level files, so subfolders and the folder itself remain, unlike the
            // recursive delete used after a rollback.
            DeleteSettingsFilesOnUninstall();
        }

        /// <summary>
        /// Rollback method.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// When rollback is completed.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterRollback(IDictionary savedState)
        {
            base.OnAfterRollback(savedState);
            UninstallService();
            // Despite its name, this call deletes the folder and everything below it.
            DeleteFolder();
        }
        #endregion

        #region Private agents

        private static string GetDirectoryPath()
        {            
            // Recomputed on every call rather than cached, so each helper resolves the same folder
            // independently.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Rensalio Mailer");
        }

        private static void CreateFolder()
        {            
            // Any failure here, including failure to create the folder, is swallowed, so install
            // continues without the folder or without the new rule.
            try
            {
                if (!Directory.Exists(GetDirectoryPath()))
                {
                    Directory.CreateDirectory(GetDirectoryPath());
                }

                DirectorySecurity sec = Directory.GetAccessControl(GetDirectoryPath());

                // Using this instead of the "Everyone" string means we work on non-English systems.
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // The rule is built with the account name translated on this machine, not with a
                // fixed English string.
                IdentityReference identityReference = everyone.Translate(typeof(NTAccount));

                // ContainerInherit and ObjectInherit pass the rule down to subfolders and files
                // created later, and PropagationFlags.None applies it to the folder itself as
                // well.
                FileSystemAccessRule newRule = new FileSystemAccessRule(
                    identityReference,
                    FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow);

                sec.AddAccessRule(newRule);

                // AddAccessRule only changed the in-memory security object; the rule reaches the
                // folder only when it is written back here.
                Directory.SetAccessControl(GetDirectoryPath(), sec);
                
            }
            catch (Exception)
            {
                
            }
        }

        private void DeleteFolder()
        {
            DeleteSettingsFiles();
        }
        
        private void DeleteSettingsFiles()
        {
            if (Directory.Exists(GetDirectoryPath()))
            {
                try
                {
                    // Recursive delete, so the call fails as a whole if any contained file is
                    // locked, and the error is then reported in the catch below.
                    Directory.Delete(GetDirectoryPath(), true);
                }
                catch (Exception ex)
                {
                    // The dialog is shown only when no install callback has run on this instance.
                    if (!_installMode)
                    {
                        MessageBox.Show(String.Format(
                            "Error when trying to delete the program data folder: ({0}) {1} Uninstall process will continue, but the folder will not be deleted. The folder path is: {2}",
                            ex.GetType().Name,
                            ex.Message,
                            GetDirectoryPath()
                            ), "Mailer uninstaller", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }
        #endregion

        #region Service management.
        private void UninstallService()
        {
            if (IsServiceInstalled())
            {
                // Stops the service first so it is not running when it is unregistered.
                StopService();
                
                ServiceInstallerUtil.UnInstallService(_serviceName);

                // Fixed ten-second pause after unregistering, before the next step such as
                // InstallService runs.
                System.Threading.Thread.Sleep(10000);
            }
        }
        private void InstallService()
        {
            // get path
            string targetDirectory = Context.Parameters["targ"].ToString();
            // For example, a "targ" value of C:\App gives C:\App\Rensalio.SchedullerService.exe.
            string sExePath = Path.Combine(targetDirectory, _servicePath);
            ServiceInstallerUtil.InstallService(sExePath, _serviceName, _serviceName);
            System.Threading.Thread.Sleep(10000);
        }

        private static bool IsServiceInstalled()
        {
            // Linear scan with case-sensitive string equality; it returns on the first match, and
            // false when the list is empty.
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController sc in services)
            {
                if (sc.ServiceName == _serviceName)
                    return true;
            }
            return false;
        }

        private static void StopService()
        {
            // Timeout, InvalidOperationException and Win32Exception are ignored, so uninstall and
            // rollback go on even if the stop fails.
            try
            {
                using (ServiceController installedSc = new ServiceController(_serviceName))
                {
                    if (installedSc != null && installedSc.Status != ServiceControllerStatus.Stopped)
                    {
                        installedSc.Stop();
                        // Waits at most ten seconds; a timeout is caught below, and the caller
                        // then unregisters the service, which may still be running.
                        installedSc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException) { }
            catch (InvalidOperationException) { }
            catch (System.ComponentModel.Win32Exception) { }
        }

        /// <summary>
        /// Asks the service to start and returns at once without waiting for it to reach Running;
        /// the two caught exception types are ignored.
        /// </summary>
        private static void StartService()
        {
            try
            {
                using (ServiceController installedSc = new ServiceController(_serviceName))
                {
                    if (installedSc != null && installedSc.Status != ServiceControllerStatus.Running)
                    {
                        installedSc.Start();
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception) { }
            catch (InvalidOperationException) { }
        }
        #endregion

        private void DeleteSettingsFilesOnUninstall()
        {
            if (!Directory.Exists(GetDirectoryPath()))
                return;

            // Non-recursive listing; each file is deleted in its own try, so one locked file does
            // not stop the others from being removed.
            string[] files = Directory.GetFiles(GetDirectoryPath());
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
