using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Threading;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using Rensalio.Tests.Shared;
using Xunit;

// The engine keeps its factories and project sections per process and the tests share the
// machine-wide settings and log files: run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rensalio.PopMonger.Tests
{
    /// <summary>
    /// The services the program hands the engine (as SyvaRexApplication does): application settings,
    /// licence (unregistered here), logger joined to the log store.
    /// </summary>
    internal sealed class TestApplication : IServiceProvider
    {
        public static readonly TestApplication Instance = new TestApplication();

        private readonly IApplicationSettingService _appSettingService = new ApplicationSettingService();
        private readonly ILoggerService _loggerService = new LoggerService();
        private readonly ILicenceService _licenceService = new LicenceService(false);
        private readonly LogKeper _logKeper = new LogKeper();
        private readonly List<string> _log = new List<string>();

        private TestApplication()
        {
            _appSettingService.Init(new ApplicationSettings());
            _logKeper.Init();
            _loggerService.GetLogger().MessageLogged += _logKeper.LoggerWrite;
            _loggerService.GetLogger().MessageLogged += delegate(object sender, Rensalio.Common.Log.LogEventArgs e)
            {
                lock (_log)
                    _log.Add(e.LogMes.Message);
            };
        }

        public ApplicationSettings Settings
        {
            get { return _appSettingService.ApplicationSettings; }
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILoggerService))
                return _loggerService;
            if (serviceType == typeof(IApplicationSettingService))
                return _appSettingService;
            if (serviceType == typeof(ILicenceService))
                return _licenceService;
            return null;
        }

        /// <summary>The engine as the program makes it: constructed on the provider, then given its logger.</summary>
        public PopMonger NewEngine()
        {
            PopMonger engine = new PopMonger(this);
            engine.LoggerService = _loggerService;
            return engine;
        }

        public void ClearLog()
        {
            lock (_log)
                _log.Clear();
        }

        public bool Logged(string text)
        {
            lock (_log)
                return _log.Exists(delegate(string s) { return s.Contains(text); });
        }

        /// <summary>Waits until every mailbox of the engine is idle again after a check.</summary>
        public static void WaitChecked(PopMonger engine)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            foreach (Mailbox mailbox in engine.MailboxService.Mailboxes)
            {
                while (mailbox.State != TaskState.Stopped)
                {
                    Assert.True(DateTime.Now < until, "check did not end");
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Runs a count on log.db; the ids are the parameters @p0, @p1, ...</summary>
        public static long CountRows(string sql, params Guid[] ids)
        {
            string db = Path.Combine(Rensalio.Common.Helpers.PathHelper.PathToBaseDirectory(), "log.db");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db + ";Version=3;"))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    for (int i = 0; i < ids.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, ids[i].ToString());
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            }
        }
    }

    /// <summary>Builds the mailboxes, tasks, filters and actions of the tests.</summary>
    internal static class Build
    {
        public static string Eml(string from, string subject, string body)
        {
            return "From: " + from + "\r\nTo: box@localhost\r\nSubject: " + subject +
                   "\r\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@test>\r\nDate: " +
                   DateTime.UtcNow.ToString("r") + "\r\nMIME-Version: 1.0\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\n" +
                   body + "\r\n";
        }

        public static Inbound Inbound(int port)
        {
            Inbound inbound = new Inbound(true);
            inbound.Server = TestMailServer.Host;
            inbound.Port = port;
            TestApplication.Instance.Settings.AddInBound(inbound);
            return inbound;
        }

        public static MailboxInfo Mailbox(string protocol, Inbound inbound, string user)
        {
            MailboxInfo info = new MailboxInfo();
            info.Name = protocol + " " + user;
            info.Protocol = protocol;
            info.InboundID = inbound == null ? Guid.Empty : inbound.Id;
            info.Credential = new NetworkCredential(user, TestMailServer.Password);
            info.Folder = protocol == "IMAP" ? "INBOX" : "";
            return info;
        }

        public static SearchBlock Block(SearchArea area, SearchType type, string text)
        {
            SearchBlock block = new SearchBlock();
            block.SearchArea = area;
            block.SearchType = type;
            block.SearchStrings.Add(text);
            return block;
        }

        /// <summary>Subject contains "order" OR matches the wildcard "invoice *".</summary>
        public static PopMongerFilterComposite OrdersFilter()
        {
            PopMongerFilterComposite filter = new PopMongerFilterComposite();
            filter.Name = "Orders";
            filter.CaseInsensitive = true;
            filter.SearchBlocks.Add(new BlockCompositeElem(Block(SearchArea.Subject, SearchType.Contains, "order")));
            BlockCompositeElem wildcard = new BlockCompositeElem(Block(SearchArea.Subject, SearchType.WildcardsMatchesOneOf, "invoice *"));
            wildcard.SearchOperation = SearchOperation.OR;
            filter.SearchBlocks.Add(wildcard);
            return filter;
        }

        public static AddSenderToListAction AddToList(string path)
        {
            AddSenderToListAction action = new AddSenderToListAction();
            action.Path = path;
            action.AllowDuplicates = true;
            return action;
        }

        /// <summary>Adds a task with the filter and actions to the engine's mailbox as the program does.</summary>
        public static CheckMailTask Task(PopMonger engine, Mailbox mailbox, string name, IFilter filter, params IAction[] actions)
        {
            CheckMailTask task = new CheckMailTask();
            task.Name = name;
            task.Mailbox = mailbox;
            if (filter != null)
                task.Filters.Add(filter);
            task.Actions.AddRange(actions);
            engine.MailboxService.AddTask(task);
            return task;
        }

        public static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pm-engine-tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N").Substring(0, 8) + "-" + name);
            return path;
        }
    }
}
