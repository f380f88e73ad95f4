/*
 * Declares SendOptionType, a plain enum of three options with implicit values 0, 1 and 2.
 */
using System.Security;

using Rensalio.Mail.Mime;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Common;

namespace Rensalio.Mail
{
    public enum SendOptionType
    {
        SmtpServer,
        MailerExpress,
        LocalMachine
    }
}
