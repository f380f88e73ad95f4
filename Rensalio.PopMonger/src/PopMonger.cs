using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Permissions;

using Rensalio.Common;

using Rensalio.Common.Log;
using Rensalio.ProjectSettings;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;

using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.MailBodys;
using Rensalio.PopMonger.Send;
using Rensalio.Common.LicenceManager;
using Rensalio.Mail;
using Rensalio.Mail.Common;

namespace Rensalio.PopMonger
{
    public partial class PopMonger : MarshalByRefObject, IServiceProvider, ISite, IServiceDetectSupport
    {
        #region MembersPopMonger

        //вся інфа про конект до майла
        private MailboxService _mailboxService;

        //сервіс, який зберігає шаблони текстів подвсідомляючий після перевірки почти
        private MailBodiesService _mailBodiesService;

        private AdvanceMailSenderService _advanceSendService;
                
        private ILoggerService _loggerService = new LoggerService();

        //інстанці дій
        private Factory<IAction> _actionFactory = new Factory<IAction>();

        //інстанці фільтрів
        private Factory<IFilter> _filterFactory = new Factory<IFilter>();

        //клас який керує проектом
        private Rensalio.ProjectSettings.ProjectSettings _projectSettings;

        private SectionsFactory _sectionFactory = new SectionsFactory();

        private bool _isService;

        private IServiceProvider _provider;

        #endregion

        #region CosntructorsPopMonger

        public PopMonger(IServiceProvider provider)
        {
            try
            {
                _provider = provider;
                _mailboxService = new MailboxService(this);
                _mailBodiesService = new MailBodiesService(this);

                //создание сервиса отправки писем advance
                _advanceSendService = new AdvanceMailSenderService(provider);                

                //settings
                _projectSettings = new Rensalio.ProjectSettings.ProjectSettings(_sectionFactory, provider);
                _projectSettings.RegisterFormatter("popmongerformater", new OldPopMongerFormatter(provider));

                RegisterMailboxType();

                //цикл, только первый раз инициализируются инстанции
                if (Factory<IAction>.FactoryCount == 0)
                {
                    InitPopMonger();

                    LoadFactories();
                }

                InitDefaultProject();

                _projectSettings.CalculateInnerHash();
            }
            catch (Exception e)
            {
                this.WriteToLog(e);
            }
        }

        private void InitPopMonger()
        {
            //init filters
            _filterFactory.Register(
                SettingsHelper.popMongerFilterComposite, new PopMongerFilterComposite());

            //init actions
            _actionFactory.Register(SettingsHelper.action_delete_when_done,
                new DeleteWhenDoneAction());
            _actionFactory.Register(SettingsHelper.action_add_to_list,
                new AddSenderToListAction());
            _actionFactory.Register(SettingsHelper.action_redirect,
                new RedirectAction());
            _actionFactory.Register(SettingsHelper.action_reply_with_text,
                new ReplyWithTextAction());
            _actionFactory.Register(SettingsHelper.action_execute_script,
                new ExecuteScriptAction());
            _actionFactory.Register(SettingsHelper.action_manage_m5_subscriber,
                new ManageM5SubscriberAction());
            _actionFactory.Register(SettingsHelper.action_run_mailer,
                new RunMailerAction());
            _actionFactory.Register(SettingsHelper.action_update_database,
                new UpdateDataBaseAction());
        }

        private void RegisterMailboxType()
        {
            MailboxService.RegisterMailboxType("Pop3", new Pop3Mailbox.Pop3MailboxCreator());
            MailboxService.RegisterMailboxType("IMAP", new IMAPMailbox.IMAPMailboxCreator());

            //windows only :)
#if !PLATFORM_LINUX
            MailboxService.RegisterMailboxType("MAPI", new MAPIMailbox.MAPIMailboxCreator());
#endif
        }

        private void LoadFactories()
        {
            _sectionFactory.Register("popmonger", new PopMongerSettings(_actionFactory,
                                                               _filterFactory, _provider));

            _sectionFactory.Register("mailbodies", new MailBodySettings(_provider));
        }

        #endregion

        #region Properties

        //advance send service
        public AdvanceMailSenderService AdvanceMailSenderService
        {
            get
            {
                return _advanceSendService;
            }
            set
            {
                this._advanceSendService = value;
            }
        }

        public IMailboxService MailboxService
        {
            get
            {
                return _mailboxService; 
            }
        }

        public IMailBodiesService MailBodiesService
        {
            get
            {
                return _mailBodiesService;
            }
        }

        //сервіс для запису в логи
        public ILoggerService LoggerService
        {
            get
            { 
                return _loggerService;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _loggerService = new PopMongerLoggerService(value);
                (_loggerService as PopMongerLoggerService).ProjecId = _projectSettings.ProjectID;
            }
        }

        //сервіс для роботи із проектом
        //результатом можно только потоковая передача не инкапсуляция
        public Rensalio.ProjectSettings.ProjectSettings Setttings
        {
            get
            { 
                return _projectSettings;
            }
        }

        //если проект был изменён - метод возвращает true
        public bool IsProjectChange()
        {
            bool isChange = false;
            InitDefaultProject();
            ByteString hash = _projectSettings.CalculateHash();
            if (!_projectSettings.MD5Hash.Equals(hash))
                isChange = true;
                return isChange;
        }
        #endregion

        //инициализация проекта по умолчанию        
        private void InitDefaultProject()
        {
            _projectSettings.Init();
            PopMongerSettings popSettings = (PopMongerSettings)_projectSettings.GetSection("popmonger");
            popSettings.Save(_mailboxService.Mailboxes);
            MailBodySettings mailBodySettings = (MailBodySettings)_projectSettings.GetSection("mailbodies");
            mailBodySettings.Save(_mailBodiesService.MailBodies);
            //чтобы при потоковой передаче не портился хеш (что почти невозможно)
            _projectSettings.SetSection("mailbodies", mailBodySettings);
            _projectSettings.SetSection("popmonger", popSettings);
        }

        #region Methods
        //закрывает приложение
        public void Close()
        {
            ReadOnlyCollection<Mailbox> mbs = this._mailboxService.Mailboxes;
            if (mbs == null)
                return;
            for (int i = 0; i < mbs.Count; i++)
            {
                mbs[i].Dispose();
            }
        }

        //метод возвращает сервис по типу
        public object GetService(Type serviceType)
        {

            if (serviceType == typeof(ILoggerService))
                return this._loggerService;

            if (serviceType == typeof(MailboxService))
                return this._mailboxService;

            if (serviceType == typeof(MailBodiesService))
                return this._mailBodiesService;

            if (serviceType == typeof(IAdvanceMailService))
                return _advanceSendService;

            if (serviceType == typeof(IProjectService))
                return this._projectSettings;

            if (_provider != null)
                return _provider.GetService(serviceType);          

            return null;
        }

        public bool IsService
        {
            get
            {
                return _isService;
            }
            set
            {
                _isService = value;
            }
        }

        public IServiceProvider Provider
        {
            get
            {
                return this;
            }
        }

        //removing inbound servers
        private void RemoveInboundProjectServers()
        {
            ApplicationSettingService appSettings =
                _provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            if (appSettings == null)
                return;
            if (appSettings.ApplicationSettings == null)
                return ;
           while(appSettings.ApplicationSettings.ProjectInboundPool.Count >0)
           {
               appSettings.ApplicationSettings.DeleteInBound(
                   appSettings.ApplicationSettings.ProjectInboundPool[0]);
           }
            

        }

        //открывает проект        
        public void Open(string pathToProject)
        {
            _mailboxService.Clear();
            _mailBodiesService.Clear();
            RemoveInboundProjectServers();
            
            try
            {
                _projectSettings.Open(pathToProject, false);
                this.OnOpenProject();
                PopMongerSettings popSettings = (PopMongerSettings)_projectSettings.GetSection("popmonger");
                MailBodySettings mailBodySettings = (MailBodySettings)_projectSettings.GetSection("mailbodies");
                _projectSettings.CalculateInnerHash();
                if (Path.GetExtension(_projectSettings.ProjectPath.ToUpper()) != ".PM4")
                    _projectSettings.ProjectPath = "";

                for (int i = 0; i < popSettings.MailBoxes.Count; i++)
                    _mailboxService.AddMailbox(popSettings.MailBoxes[i]);

                for (int i = 0; i < mailBodySettings.MailBodies.Count; i++)
                    _mailBodiesService.AddMailBody(mailBodySettings.MailBodies[i]);

                PopMongerLoggerService log = this._loggerService as PopMongerLoggerService;
                if (log != null)
                    log.ProjecId = _projectSettings.ProjectID;
            }
            catch (SettingsException)
            {
                this.CreateNewProject();
                throw;
            }
        }

        //созает новый проект        
        public void CreateNewProject()
        {
            ClearProject();
            this.OnNewProject();
        }

        //очищает настройки проекта        
        private void ClearProject()
        {
            this._projectSettings.ProjectPath = string.Empty;
            this._projectSettings.ProjectID = Guid.NewGuid();
            PopMongerLoggerService log = this._loggerService as
                PopMongerLoggerService;
            if (log != null)
                log.ProjecId = this._projectSettings.ProjectID;
            _mailboxService.Clear();
            _mailBodiesService.Clear();
            RemoveInboundProjectServers();
            InitDefaultProject();
            this._projectSettings.CalculateInnerHash();
        }

        //сохраняет проект под новым именем        
        public void SaveAs(string pathToProject)
        {
            if (this._projectSettings.ProjectPath != pathToProject)
            {
                //если имя пути сменилось прешёл ификатор на новый
                this._projectSettings.ProjectID = Guid.NewGuid();
                PopMongerLoggerService log = this._loggerService as PopMongerLoggerService;
                if (log != null)
                    log.ProjecId = _projectSettings.ProjectID;
                _mailboxService.ChangeMailBoxesID();
            }
            this.Save(pathToProject);
        }

        //сохраняет проект        
        public void Save(string pathToProject)
        {
            this._projectSettings.Init();
            pathToProject = FileHelper.ChangeExtension(pathToProject, ".PM4");
            this._projectSettings.ProjectPath = pathToProject;
            PopMongerSettings popSettings = (PopMongerSettings)_projectSettings.GetSection("popmonger");
            popSettings.Save(_mailboxService.Mailboxes);
            MailBodySettings mailBodySettings = (MailBodySettings)_projectSettings.GetSection("mailbodies");
            mailBodySettings.Save(_mailBodiesService.MailBodies);
            //это нужно в связи с потоковой персоналзацией
            _projectSettings.SetSection("mailbodies", mailBodySettings);
            _projectSettings.SetSection("popmonger", popSettings);
            this._projectSettings.Save(pathToProject);
            this.OnSaveProject();
        }

        public bool Save()
        {
            if ((string.IsNullOrEmpty(this._projectSettings.ProjectPath)))
                return false;

            if (Path.GetExtension(this._projectSettings.ProjectPath).ToUpper() != ".PM4")
                return false;

            this.Save(this._projectSettings.ProjectPath);
            return true;
        }

        //проверяет все мейлбоксы
        public void CheckAllMailboxes()
        {
            bool useShaper = UseShaper();

            for (int i = 0; i < MailboxService.Mailboxes.Count; i++)
            {
                try
                {
                    if (useShaper && i >= 1)
                    {
                        this.WriteToLogString("Multiple accounts checking is available in PopMonger Gold or " +
                            "with the registered version of Rensalio Mailer v.4");
                        break;
                    } 
                    MailboxService.Mailboxes[i].Run();
                }
                catch (MailException ex)
                {
                    this.WriteToLog(ex);
                }
            }
        }

        //проверяет мейлбокс с указаным id
        public void CheckMailbox(Guid MailboxId)
        {
            foreach (Mailbox mailbox in MailboxService.Mailboxes)
            {
                if (mailbox.MailboxInfo.MailboxId == MailboxId)
                {
                    mailbox.Run();
                    return;
                }
            }
        }

        //проверяет указанный мейлбокс
        public void CheckMailbox(Mailbox mb)
        {
            foreach (Mailbox mailbox in MailboxService.Mailboxes)
            {
                if (mailbox.Equals(mb))
                {
                    mailbox.Run();
                    return;
                }
            }
        }


        //Stop checking mailbox with specific GUID
        public void StopCheckMailBox(Guid guid)
        {
            foreach (Mailbox mailbox in MailboxService.Mailboxes)
            {
                if (mailbox.MailboxInfo.MailboxId == guid)
                {
                    mailbox.Stop();
                    return;
                }
            }
        }

        // Stop checking mailbox 
        public void StopCheckMailBox(Mailbox mb)
        {
            foreach (Mailbox mailbox in MailboxService.Mailboxes)
            {
                if (mailbox.Equals(mb))
                {
                    mailbox.Stop();
                    return;
                }
            }
        }        
        #endregion

        #region Events
        //open project event
        public event EventHandler OpenProjectEvent;
        private void OnOpenProject()
        {
            if (OpenProjectEvent != null)
                OpenProjectEvent(this, EventArgs.Empty);
        }

        //save project event
        public event EventHandler SaveProjectEvent;
        private void OnSaveProject()
        {
            if (SaveProjectEvent != null)
                SaveProjectEvent(this, EventArgs.Empty);
        }

        //new project event
        public event EventHandler NewProjectEvent;
        private void OnNewProject()
        {
            if (NewProjectEvent != null)
                NewProjectEvent(this, EventArgs.Empty);
        }

        #endregion

        #region Logging

        private void WriteToLogString(string str)
        {
            ILoggerService log = this.GetService(typeof(ILoggerService)) as ILoggerService;
            if (log == null)
                return;

            log.GetLogger().Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, str));
        }

        private void WriteToLog(Exception ex)
        {
            WriteToLogString(ex.Message);
        }

        //if user version less well and registered mailer less maser write a message
        private bool UseShaper()
        {
            ILicenceService licenceService =
                _provider.GetService(typeof(ILicenceService)) as ILicenceService;
            if (licenceService.GetRegisterType() != RegisterType.PM4Gold && 
                licenceService.GetRegisterMailerType() == RegisterMailerType.M4Free)
                return true;
            return false;
        }

        #endregion    

    }
}
