/*
 * Receives the start and stop requests of the Inbound pages (mailbox list, tree, mailbox page) and
 * hands them to the engine of the application: check all, check one, stop one, stop all. A
 * mailbox that cannot start (busy) is reported in the log.
 */
using System;
using Rensalio.Common.Log;
using Rensalio.Mail.Common;
using Rensalio.PopMonger.Mailboxes;

namespace SyvaRex.PopMonger.Controllers
{
    public class MailBoxController
    {
        private IServiceProvider _serviceProvider;

        public MailBoxController(IServiceProvider provider)
        {
            _serviceProvider = provider;
        }

        /// <summary>
        /// Engine of the application, looked up on each request (the controller is made before
        /// the application holds its UI manager)
        /// </summary>
        private Rensalio.PopMonger.PopMonger PopMonger
        {
            get { return ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger; }
        }

        public void OnStartAllMailBoxes(object sender, EventArgs e)
        {
            PopMonger.CheckAllMailboxes();
        }

        public void OnStopAllMailBoxes(object sender, EventArgs e)
        {
            Rensalio.PopMonger.PopMonger popMonger = PopMonger;
            for (int i = 0; i < popMonger.MailboxService.Mailboxes.Count; i++)
            {
                popMonger.StopCheckMailBox(popMonger.MailboxService.Mailboxes[i]);
            }
        }

        public void OnStartMailbox(object sender, MailboxEventArgs e)
        {
            try
            {
                PopMonger.CheckMailbox(e.Mailbox);
            }
            catch (MailException ex)
            {
                WriteToLog(ex);
            }
        }

        public void OnStartMailbox(object sender, MailboxInfoEventArgs e)
        {
            try
            {
                PopMonger.CheckMailbox(e.MailboxInfo.MailboxId);
            }
            catch (MailException ex)
            {
                WriteToLog(ex);
            }
        }

        public void OnStopMailbox(object sender, MailboxEventArgs e)
        {
            PopMonger.StopCheckMailBox(e.Mailbox);
        }

        private void WriteToLog(Exception ex)
        {
            ILoggerService loggerService = PopMonger.LoggerService;
            if (loggerService != null)
            {
                loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, ex.Message));
            }
        }
    }
}
