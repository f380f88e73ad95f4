using System;
using System.Threading;
using Rensalio.Mail;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Send;
using Rensalio.Tests.Shared;
using Xunit;

namespace Rensalio.PopMonger.Tests
{
    /// <summary>
    /// The engine's send service against the test SMTP server, which delivers into the test Maildirs.
    /// </summary>
    public class SendTests
    {
        private static readonly TestApplication App = TestApplication.Instance;

        private static void Send(PopMonger engine, string subject, params string[] users)
        {
            MailMessage message = new MailMessage();
            message.Subject = subject;
            message.From.Clear();
            message.From.Add(new MailAddress("robot@example.com"));
            message.TO.Clear();
            foreach (string user in users)
                message.TO.Add(new MailAddress(user + "@localhost"));
            message.BodyText = "Thank you.";
            SendOption option = new SendOption();
            option.Server = TestMailServer.Host;
            option.Port = TestMailServer.SmtpPort;
            option.SendOptionType = SendOptionType.SmtpServer;

            IAdvanceMailService service = engine.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;
            service.SendMessage(message, option, null);
            lock (service.CommandBrokerService.SyncStop)
            {
                if (service.CommandBrokerService.State != Rensalio.Common.TaskState.Stopped)
                    Monitor.Wait(service.CommandBrokerService.SyncStop, 30000);
            }
        }

        private static void WaitCount(string user, int count)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (TestMailServer.Count(user) < count && DateTime.Now < until)
                Thread.Sleep(100);
        }

        [Fact]
        public void SentMessageReachesEveryRecipient()
        {
            string first = TestMailServer.NewMailbox("to");
            string second = TestMailServer.NewMailbox("to");

            Send(App.NewEngine(), "Welcome aboard", first, second);

            WaitCount(first, 1);
            WaitCount(second, 1);
            Assert.Contains("Welcome aboard", TestMailServer.Messages(first)[0]);
            Assert.Contains("Welcome aboard", TestMailServer.Messages(second)[0]);
        }

        [Fact]
        public void LoopPreventionHoldsBackMailPastTheLimit()
        {
            int loopEmails = App.Settings.LoopEmails;
            App.Settings.LoopEmails = 2;
            try
            {
                string user = TestMailServer.NewMailbox("loop");
                PopMonger engine = App.NewEngine();
                App.ClearLog();
                for (int i = 1; i <= 3; i++)
                    Send(engine, "Auto reply " + i, user);

                WaitCount(user, 3);
                Assert.Equal(2, TestMailServer.Count(user));
                Assert.True(App.Logged("Forbidden to send by Loop Prevention."));
            }
            finally
            {
                App.Settings.LoopEmails = loopEmails;
            }
        }
    }
}
