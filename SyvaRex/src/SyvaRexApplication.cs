/*
 * Builds and holds the application's shared services and UI module managers, and hands them out by
 * type. The constructor shows splash messages, checks the licence and ends the process if
 * registration failed, then creates the five managers, each given this application object. Init
 * must follow construction: it sets up application settings, initializes the modules in a fixed
 * order, swaps in the user settings, loads user settings and the log keeper, and finally sets the
 * Inbound state. GetService and GetManager match the requested type exactly and return null for
 * anything else.
 */
using System;
using Rensalio.Common.Log;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Interfaces;
using SyvaRex.Settings;
using SyvaRex.Scheduler;
using SyvaRex.PopMongerUI;
using SyvaRex.Reports;
using SyvaRex.State;
using Rensalio.Common.LicenceManager;
using SyvaRex.OutBounds;
using SyvaRex.Retanslator;

namespace SyvaRex
{
    internal class SyvaRexApplication : IServiceProvider
    {
        #region fields
        /// <summary>
        /// Services are created along with this object and live as long as it does; GetService
        /// hands out these same instances.
        /// </summary>
        private IApplicationSettingService _appSettingService = new ApplicationSettingService();

        private IUserSettingService _userSettingService = new UserSettingService();

        private ILoggerService _loggerService = new LoggerService();

        private IUIStateService _uiStateService = new UIStateManager();

        private ILicenceService _licenceService = new LicenceService(false);

        private IWizardCallRetranslatorService _retranslatorService = new WizardCallRetranslator();

        /// <summary>
        /// Stays null until Init, which first builds a fresh ApplicationSettings and then replaces
        /// it with the result of GetUserSettings.
        /// </summary>
        private ApplicationSettings _appSettings;

        private StateChanger _stateChanger;

        private PopmongerUIManager _popMongerUI;

        private SettingsUIManager _settingsUI;

        private SchedulerUIManager _schedulerUI;

        private OutBoundsMailsUIManager _outBoundMailsUI;

        private ReportsUIManager _reportsUI;

        /// <summary>
        /// Created in the constructor but initialized only in Init.
        /// </summary>
        private LogKeper _logkeper;
        #endregion

        #region InternalSpport
        internal StateChanger StateChanger
        {
            get
            {
                return _stateChanger;
            }
            set
            {
                _stateChanger = value;
            }
        }

        /// <summary>
        /// The manager setters let other code replace a module; GetManager then returns the
        /// replacement, since both read the same fields.
        /// </summary>
        internal PopmongerUIManager PopMongerUIManager
        {
            get
            {
                return _popMongerUI;
            }
            set
            {
                _popMongerUI = value;
            }
        }

        internal SettingsUIManager SettingsUIManager
        {
            get
            {
                return _settingsUI;
            }
            set
            {
                _settingsUI = value;
            }
        }

        internal SchedulerUIManager SchedulerUIManager
        {
            get
            {
                return _schedulerUI;
            }
            set
            {
                _schedulerUI = value;
            }
        }

        internal OutBoundsMailsUIManager OutBoundsMailsUIManager
        {
            get
            {
                return _outBoundMailsUI;
            }
            set
            {
                _outBoundMailsUI = value;
            }
        }

        internal ReportsUIManager ReportsUIManager
        {
            get
            {
                return _reportsUI;
            }
            set
            {
                _reportsUI = value;
            }
        }

        /// <summary>
        /// Returns null until Init has run.
        /// </summary>
        internal ApplicationSettings ApplicationSettings
        {
            get
            {
                return _appSettings;
            }
        }
        
        internal LogKeper LogKeper
        {
            get
            {
                return _logkeper;
            }
        }
        #endregion
        
        /// <summary>
        /// Each splash message blocks the calling thread for its delay, 500 ms by default, so the
        /// constructor pauses at least 1000 + 5 × 500 = 3500 ms and Init another 500 ms.
        /// </summary>
        private void SplashMessage(string message)
        {
            SplashMessage(message, 500);
        }

        private void SplashMessage(string message, int milsec)
        {
            SplashScreen.SplashScreen.SetStatus(message);

            System.Threading.Thread.Sleep(milsec);
        }
        
        public SyvaRexApplication()
        {
            _logkeper = new LogKeper();
            
            SplashMessage("Verification licence.", 1000);
            try
            {
                _licenceService.IsOidValid(_licenceService.OrderID,
                                           _licenceService.Skey,true);
            }
            catch (LicenceException ex)
            {
                // Only a failed registration ends the program; any other LicenceException is
                // caught here and startup goes on to load the modules.
                if (ex is LicenceRegisterFailedException)
                {
                    string message = "The license for order " + _licenceService.OrderID;
                    message += " you have for (Mailer / PopMonger) is no longer valid. " +
                                "You will need to obtain another license for the software in order to use it.";

                    System.Windows.Forms.MessageBox.Show(message, "License failed", 
                                                        System.Windows.Forms.MessageBoxButtons.OK, 
                                                        System.Windows.Forms.MessageBoxIcon.Error);

                    // Exit ends the whole process with code 0 once the message box is closed.
                    System.Environment.Exit(0);
                    return;
                }
            }


            SplashMessage("Load PopMonger module.");
            // Modules are created in this order, each given this application, but Init later
            // initializes them in a different order.
            _popMongerUI = new PopmongerUIManager(this);

            SplashMessage("Load Scheduler module.");
            _schedulerUI = new SchedulerUIManager(this);

            SplashMessage("Load Settings module.");
            _settingsUI = new SettingsUIManager(this);

            SplashMessage("Load OutBounds module.");
            _outBoundMailsUI = new OutBoundsMailsUIManager(this);

            SplashMessage("Load Report module.");
            _reportsUI = new ReportsUIManager(this);
        }

        public void Init()
        {
            // A fresh settings object goes to the setting service's Init before any module
            // initializes.
            _appSettings = new ApplicationSettings();
            SplashMessage("Initializing PopMonger" + "\r\n" + AppDomain.CurrentDomain.BaseDirectory);

            _appSettingService.Init(_appSettings);
            // PopMonger, Scheduler and Settings initialize before the user settings and log keeper
            // are loaded, while OutBounds and Reports initialize after, so reordering these calls
            // changes what each module finds ready.
            _popMongerUI.Init();
            _schedulerUI.Init();
            _settingsUI.Init();
            // The field now holds whatever GetUserSettings returns, replacing the object built at
            // the start of Init.
            _appSettings = _appSettingService.GetUserSettings();
            _userSettingService.LoadUserSettings();
            _logkeper.Init();

            _outBoundMailsUI.Init();
            _reportsUI.Init();
            // Inbound is made active through the state service alone, without the left-panel click
            // that StateChanger also performs.
            _uiStateService.SetState(States.Inbound);
        }

        /// <summary>
        /// Lookup is by exact type equality, so asking for a concrete type such as UIStateManager
        /// returns null, as does any unlisted type.
        /// </summary>
        public Object GetService(Type serviceType)
        {
            if (serviceType == typeof(IUIStateService))
                return _uiStateService;
            if (serviceType == typeof(ILoggerService))
                return _loggerService;
            if (serviceType == typeof(IApplicationSettingService))
                return _appSettingService;
            if (serviceType == typeof(IUserSettingService))
                return _userSettingService;
            if (serviceType == typeof(ILicenceService))
                return _licenceService;
            if (serviceType == typeof(IWizardCallRetranslatorService))
                return _retranslatorService;

            return null;
        }

        /// <summary>
        /// Returns the current field values. A manager calling this from its own constructor gets
        /// null for itself and for every manager created after it, since each field is assigned
        /// only when that constructor returns.
        /// </summary>
        public Object GetManager(Type managerType)
        {
            if (managerType == typeof(PopmongerUIManager))
                return _popMongerUI;
            if (managerType == typeof(SchedulerUIManager))
                return _schedulerUI;
            if (managerType == typeof(SettingsUIManager))
                return _settingsUI;
            if (managerType == typeof(OutBoundsMailsUIManager))
                return _outBoundMailsUI;
            if (managerType == typeof(ReportsUIManager))
                return _reportsUI;
            return null;
        }
    }
}
