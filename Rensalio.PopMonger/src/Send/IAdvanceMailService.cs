using System.Collections.Generic;
using Rensalio.Mail;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Commands;

namespace Rensalio.PopMonger.Send
{
    /// <summary>
    /// Send mail messages with send options and redirection
    /// </summary>
    public interface IAdvanceMailService
    {
        void SendMessage(MailMessage mes, SendOption sendOption, List<MailAddress> redirectionList);
        CommandBrokerService CommandBrokerService { get; }
    }
}
