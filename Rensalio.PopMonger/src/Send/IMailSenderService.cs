/*
 * Contract for sending one MailMessage through a configured server, port, credential,
 * authentication type and security settings, with Send returning a flag and events for preparing
 * and sending messages.
 */
using System;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Events;

namespace Rensalio.PopMonger.Send
{
    /// <summary>
    /// Service that provider send message
    /// </summary>
    public interface IMailSenderService
    {
        string Server { get; set; }
        int Port { get; set; }
        System.Net.NetworkCredential Credential { get; set; }
        AuthType AuthType { get; set; }
        SecuritySettings SecuritySettings { get; set; }
        bool Send(MailMessage msg);

        event EventHandler<MailMessageEventArgs> MessageSend;
        event EventHandler<MailMessageEventArgs> MessagePrepare;
    }
}
