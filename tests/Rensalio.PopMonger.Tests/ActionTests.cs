using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Actions.HelperTypes;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.Tests.Shared;
using SubscriberServer;
using Xunit;

namespace Rensalio.PopMonger.Tests
{
    /// <summary>
    /// The remaining actions, each run by a real check of a POP3 mailbox holding one matching message.
    /// </summary>
    public class ActionTests
    {
        private static readonly TestApplication App = TestApplication.Instance;

        private static string CheckWith(string from, params IAction[] actions)
        {
            string user = TestMailServer.NewMailbox("action");
            TestMailServer.Deliver(user, Build.Eml(from, "order 77", "Please subscribe me."));
            PopMonger engine = App.NewEngine();
            Mailbox mailbox = engine.MailboxService.AddMailbox(Build.Mailbox("Pop3", Build.Inbound(TestMailServer.Pop3Port), user));
            Build.Task(engine, mailbox, "orders", Build.OrdersFilter(), actions);
            App.ClearLog();
            engine.CheckAllMailboxes();
            TestApplication.WaitChecked(engine);
            engine.Close();
            return user;
        }

        [Theory]
        [InlineData(typeof(RedirectAction), "Outgoing email is available in PopMonger Gold")]
        [InlineData(typeof(ReplyWithTextAction), "Outgoing email is available in PopMonger Gold")]
        [InlineData(typeof(ExecuteScriptAction), "Scripting is available in PopMonger Gold")]
        public void UnregisteredProgramStopsAtTheLicenceLimit(Type actionType, string message)
        {
            string list = Build.TempFile("after.txt");
            CheckWith("mia@example.com", (IAction)Activator.CreateInstance(actionType), Build.AddToList(list));

            Assert.True(App.Logged(message));
            // the task goes on with its next action
            Assert.Equal(new string[] { "mia@example.com" }, File.ReadAllLines(list));
        }

        private static UpdateDataBaseAction DatabaseAction(ProviderType provider, string file, string table, ActionTypeDatabase type)
        {
            UpdateDataBaseAction action = new UpdateDataBaseAction();
            action.ProviderType = provider;
            action.ConnectionString = file;
            action.TableName = table;
            action.ActionType = type;
            action.AddPart.SenderField = "email";
            action.UpdatePart.SenderField = "email";
            action.UpdatePart.SettingField = "status";
            action.UpdatePart.FieldType = FieldType.Literal;
            action.UpdatePart.SettingValue = "subscribed";
            return action;
        }

        [Fact]
        public void UpdateDatabaseAddsTheSenderToACsvFileAndSetsItsField()
        {
            string csv = Build.TempFile("list.csv");
            // the second row has no email yet
            File.WriteAllText(csv, "status,email\r\nnew,old@example.com\r\nnew\r\n");

            CheckWith("kim@example.com",
                DatabaseAction(ProviderType.CSV, csv, "", ActionTypeDatabase.Add),
                DatabaseAction(ProviderType.CSV, csv, "", ActionTypeDatabase.Update));

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(4, lines.Length);
            Assert.Equal("new,old@example.com", lines[1].Replace("\"", ""));
            Assert.Equal("subscribed,kim@example.com", lines[3].Replace("\"", ""));
        }

        [Fact]
        public void UpdateDatabaseAddsTheSenderToAnExcelSheetAndSetsItsField()
        {
            string xlsx = Build.TempFile("list.xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet created = book.CreateSheet("Subscribers");
            created.CreateRow(0).CreateCell(0).SetCellValue("email");
            created.GetRow(0).CreateCell(1).SetCellValue("status");
            created.CreateRow(1).CreateCell(0).SetCellValue("old@example.com");
            created.GetRow(1).CreateCell(1).SetCellValue("new");
            using (FileStream stream = File.Create(xlsx))
                book.Write(stream);

            CheckWith("lou@example.com",
                DatabaseAction(ProviderType.Excel, xlsx, "Subscribers!$A$1:$B$1", ActionTypeDatabase.Add),
                DatabaseAction(ProviderType.Excel, xlsx, "Subscribers!$A$1:$B$1", ActionTypeDatabase.Update));

            using (FileStream stream = File.OpenRead(xlsx))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheet("Subscribers");
                Assert.Equal("new", sheet.GetRow(1).GetCell(1).StringCellValue);
                Assert.Equal("lou@example.com", sheet.GetRow(2).GetCell(0).StringCellValue);
                Assert.Equal("subscribed", sheet.GetRow(2).GetCell(1).StringCellValue);
            }
        }

        [Fact]
        public void RunMailerStartsTheMailerWithTheProject()
        {
            string folder = Build.TempFile("mailer");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "M5Mailer.exe"), Path.Combine(folder, "M5Mailer.exe"));
            string project = Path.Combine(folder, "news letter.m5");
            File.WriteAllText(project, "project");
            string mailerLocation = App.Settings.MailerLocation;
            App.Settings.MailerLocation = folder;
            RunMailerAction action = new RunMailerAction();
            action.CommandPromt = project;
            action.SID = "S-1-5-21-1";
            Assert.Equal(action.SID, ((RunMailerAction)action.Clone()).SID);
            try
            {
                CheckWith("max@example.com", action);
            }
            finally
            {
                App.Settings.MailerLocation = mailerLocation;
            }

            Assert.Equal(new string[] { folder + "\t-s\t" + project }, File.ReadAllLines(Path.Combine(folder, "M5Mailer.args.txt")));
            Assert.True(App.Logged("Mailer executed project."));
        }

        [Fact]
        public void ManageSubscriberPostsTheSenderToTheSubscriberServer()
        {
            using (M5SubscriberServer server = new M5SubscriberServer("account", "pass"))
            {
                server.Start();
                ManageM5SubscriberAction action = new ManageM5SubscriberAction();
                action.SubscribeServer = server.Url;
                action.Login = "account";
                action.Password = "pass";
                action.Prefs = "HTML";

                CheckWith("ned@example.com", action);

                Assert.Equal("HTML", server.Subscribers["ned@example.com"]);
                Assert.True(App.Logged("Subscriber action successfully done."));
            }
        }
    }
}
