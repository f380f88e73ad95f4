/*
 * Runs the scheduler as a Windows service and keeps its project list between runs. On start it
 * builds the logger, settings and licence services, loads saved projects from an XML file into the
 * shared control point, publishes that control point over .NET Remoting and starts the scheduler
 * it exposes. On stop or system shutdown the control point's projects are written back to the same
 * file. The control point reaches the logger, settings and licence services through this class
 * acting as its service provider.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Runtime.Remoting;
using System.ServiceProcess;
using Rensalio.Common.Helpers;
using Rensalio.Scheduler.HelperTypes;
using Rensalio.Scheduler;
using System.Xml;
using Rensalio.Common.Log;
using Rensalio.ProjectSettings;
using Rensalio.Common.LicenceManager;

namespace Rensalio.SchedullerService
{
    public class SchedullerService : ServiceBase, IServiceProvider
    {
        private IContainer components;
        private Scheduler.Scheduler _scheduler;
        private SchedulerControlPoint _controlPoint;
        private IApplicationSettingService _appSettingService;
        private ApplicationSettings _appSettings;
        private ILoggerService _loggerService;
        private LogKeper _logkeper;
        private ILicenceService _licenceService;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting CanShutdown to true is what makes the service control manager call OnShutdown
        /// when the system shuts down.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanShutdown = true;
            this.ServiceName = "Rensalio Mailer Scheduler";
        }

        public SchedullerService()
        {
            InitializeComponent();
            _controlPoint = new SchedulerControlPoint ();
            // The control point is handed this service so it can ask GetService for the logger,
            // settings and licence services, which stay null until OnStart creates them.
            _controlPoint.ServiceProvider = this;
            // Unhandled exceptions in the process's app domain are written to the system log, and
            // the handler stays registered for the life of the process.
            AppDomain.CurrentDomain.UnhandledException += OnAppDomainException;
        }

        public void OnAppDomainException(object sender, 
            UnhandledExceptionEventArgs e)
        {
            SystemLog.WriteToLog((Exception) e.ExceptionObject);
        }

        protected override void OnStart (string[] args)
        {
            try
            {
                _loggerService = new LoggerService();
                _logkeper = new LogKeper();
                // The log keeper is initialised before the logger event is hooked up, so the first
                // forwarded message already has a receiver.
                _logkeper.Init();
                _loggerService.GetLogger().MessageLogged += LoggerWrite;
                _appSettingService = new ApplicationSettingService();
                _appSettings = new ApplicationSettings();
                _appSettingService.Init (_appSettings);
                // Init fills the fresh settings object, and then the field is replaced by the user
                // settings the service returns.
                _appSettings = _appSettingService.GetUserSettings();
                _scheduler = _controlPoint.Scheduler;
                _licenceService = new LicenceService(true);
                // Saved projects are added to the control point before it is published and before
                // the scheduler starts, so remote clients and the first run already see them.
                LoadConfigFile();
                string configPath =
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rensalio.SchedullerService.exe.config");
                // Remoting channels and settings are read from the executable's own config file in
                // the base directory.
                RemotingConfiguration.Configure(configPath, false);
                // Publishes the one control point instance at the URI SchedulerControlPoint.rem,
                // so every remote client talks to this same object and its scheduler.
                RemotingServices.Marshal(_controlPoint, "SchedulerControlPoint.rem");
                _scheduler.Start();
                // Runs after start so that relative paths used later resolve against the service's
                // base directory instead of the directory the process was started in.
                SetDefaultSavePath();
            }
            catch (Exception ex)
            {
                SystemLog.WriteToLog(ex);
                // Rethrowing after logging lets the service base report the start as failed.
                throw;
            }
           
        }

        /// <summary>
        /// Forwards each logged message to the log keeper, relying on OnStart having set _logkeper
        /// before this handler was attached.
        /// </summary>
        private void LoggerWrite(object o, LogEventArgs arg)
        {
            _logkeper.SetLogMes(arg.LogMes);
        }
       
        protected override void OnStop()
        {
            try
            {
                // A null scheduler means OnStart failed before reaching it, and so before
                // LoadConfigFile ran; returning here keeps the saved project file from being
                // rewritten.
                if (_scheduler == null)
                {
                    return;
                }
                // The scheduler is stopped before the save; only thread-abort and access-denied
                // errors are caught and logged, and any other exception propagates to the service
                // base.
                _scheduler.Stop();
                SaveConfigFile();
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                SystemLog.WriteToLog(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                SystemLog.WriteToLog(ex);
            }
        }

        protected override void OnShutdown()
        {
            // On system shutdown the scheduler is not stopped here; only the project list is
            // saved, and only a denied write to the file is caught.
            base.OnShutdown();
            try
            {
                SaveConfigFile();
            }
            catch (UnauthorizedAccessException ex)
            {
                SystemLog.WriteToLog(ex);
            }
            
        }

        private void LoadConfigFile()
        {
            string pathToProjSetFile = GetPathToProjectFile();

            // A missing file, or any missing element below it, leaves the control point with no
            // restored projects.
            if (!File.Exists(pathToProjSetFile))
            {
                return;
            }

            var doc = new XmlDocument();
            doc.Load(pathToProjSetFile);
            // Expected shape, mirrored by SaveProjects: schedulersettings, then projects, then
            // project elements, each holding guid, path and a tasks element with one task element
            // per task GUID.
            XmlNode schedNode = doc.SelectSingleNode(SchedulerSettings.schedulerSettings);
            if (schedNode == null)
            {
                return;
            }
            XmlNode projectsNode = schedNode.SelectSingleNode(SchedulerSettings.projects);
            if (projectsNode == null)
            {
                return;
            }
            XmlNodeList projectNodes = projectsNode.SelectNodes(SchedulerSettings.project);
            if (projectNodes == null)
            {
                return;
            }
            SchedProjectData projectData;
            string message;

            foreach (XmlNode projectNode in projectNodes)
            {
                // Projects that parse to null are skipped, and the message AddProject returns is
                // not read.
                projectData = ParseProject(projectNode);
                if (projectData != null)
                    _controlPoint.AddProject(projectData, out message);
            }
        }

        private SchedProjectData ParseProject(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            string strGuid = node.SelectSingleNode(SchedulerSettings.guid).InnerText;
            string path = node.SelectSingleNode(SchedulerSettings.path).InnerText;

            var schedProject = new SchedProjectData();
            // An empty guid element yields Guid.Empty; otherwise the text must be a valid GUID or
            // the constructor throws and OnStart fails.
            schedProject.ProjectID = string.IsNullOrEmpty(strGuid) ? Guid.Empty : new Guid(strGuid);
            schedProject.ProjectPath = path;

            XmlNode taskNode = node.SelectSingleNode(SchedulerSettings.tasks);
            // A project without a tasks element is dropped by returning null, which matches
            // SaveProjects never writing a project that has no tasks.
            if (taskNode == null)
            {
                return null;
            }
            XmlNodeList nodes = taskNode.SelectNodes(SchedulerSettings.task);

            if (nodes == null)
            {
                return null;
            }

            string innerText;
            Guid taskId;
            foreach (XmlNode taskXmlNode in nodes)
            {
                innerText = taskXmlNode.InnerText;
                // Each task element must hold a GUID string such as the ToString output
                // SaveProjects writes; any other text makes the constructor throw.
                taskId = new Guid(innerText);
                schedProject.Tasks.Add (taskId);
            }

            return schedProject;
        }

        private void SaveConfigFile()
        {
            SaveProjects(_controlPoint.Projects);
        }

        /// <summary>
        /// Builds the whole document from scratch and overwrites the file, so a project absent from
        /// the array is also gone from disk after the save.
        /// </summary>
        private void SaveProjects(SchedulerProject[] projects)
        {
            var doc = new XmlDocument();

            XmlElement root = doc.CreateElement (SchedulerSettings.schedulerSettings);
            doc.AppendChild(root);

            var xprojects = doc.CreateElement(SchedulerSettings.projects);
            root.AppendChild(xprojects);

            for (int i = 0; i < projects.Length; i++)
            {
                if (projects[i].Tasks.Length == 0)
                {
                    continue; // Не будем сохранять проекты без задач, так как это глюки
                }
                XmlElement xproject = doc.CreateElement(SchedulerSettings.project);

                var xguid = doc.CreateElement(SchedulerSettings.guid);
                xguid.InnerText = projects[i].ProjectId.ToString();
                xproject.AppendChild(xguid);

                var xpath = doc.CreateElement (SchedulerSettings.path);
                xpath.InnerText = projects[i].ProjectFilePath;
                xproject.AppendChild(xpath);

                // For a project with two tasks the result is one project element holding guid,
                // path and a tasks element with two task elements.
                XmlElement xtasks = doc.CreateElement(SchedulerSettings.tasks);
                for (int j = 0; j < projects[i].Tasks.Length; j++)
                {
                    XmlElement xTask = doc.CreateElement(SchedulerSettings.task);
                    xTask.InnerText = projects[i].Tasks[j].TaskID.ToString();
                    xtasks.AppendChild(xTask);
                }
                xproject.AppendChild(xtasks);
                xprojects.AppendChild(xproject);
            }

            doc.Save (GetPathToProjectFile());
        }

        private static string GetPathToProjectFile()
        {
            // filePath is resolved against the base directory; Path.Combine returns it unchanged
            // if it is absolute, and a missing key gives null, which Path.Combine rejects with an
            // ArgumentNullException.
            string fileName = ConfigurationManager.AppSettings["filePath"];
            string appPath = PathHelper.PathToBaseDirectory();
            return Path.Combine(appPath, fileName);
        }

        private static void SetDefaultSavePath()
        {
            Environment.CurrentDirectory = PathHelper.PathToBaseDirectory();
        }

        /// <summary>
        /// Answers the control point's lookups with the three services created in OnStart, which
        /// are null before it runs, and returns null for any other type.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILoggerService))
            {
                return _loggerService;
            }

            if (serviceType == typeof(IApplicationSettingService))
            {
                return _appSettingService;
            }

            if (serviceType == typeof(ILicenceService))
            {
                return _licenceService;
            }
            return null;

        }

    }
}
