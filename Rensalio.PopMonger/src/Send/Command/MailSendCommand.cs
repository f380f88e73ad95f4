/*
 * Sends one message through an SMTP client set up from a send option, as an ICommand whose Run
 * does the work. The constructor checks and stores its inputs; Run copies server, port,
 * credentials, security, authentication type and time-out into the client, builds the recipient
 * list, connects, sends and always frees the connection, then logs whether the send succeeded. A
 * redirection list, when given, replaces the message's own recipients.
 */
#region using
using System;
using System.Security.Authentication;
using System.Collections.Generic;

using Rensalio.Common;
using Rensalio.Common.Log;

using Rensalio.Mail;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Smtp;
#endregion

namespace Rensalio.PopMonger.Send.Command
{
    /// <summary>
    /// Command that sends a message through an SMTP server.
    /// </summary>
    class MailSendCommand : Rensalio.PopMonger.Commands.ICommand
    {
        #region Members

        private IServiceProvider _serviceProvider;

        private MailMessage _mailMessage;

        private SendOption _sendOption;



        private SmtpClient _smtpClient;
        private Rensalio.Common.Log.ILoggerService _loggerService;

        #region Redirection member

        /// <summary>
        /// Null means the message's own TO, CC and BCC addresses are used; otherwise only these
        /// addresses are.
        /// </summary>
        private List<MailAddress> _redirectionList;
        #endregion
        #endregion






        /// <summary>
        /// Every argument except the redirection list must be non-null, or ArgumentNullException
        /// names the missing one.
        /// </summary>
        public MailSendCommand(MailMessage mes, IServiceProvider serviceProvider, SmtpClient smtpClient, SendOption sendOption, List<MailAddress> redirectionList)
        {
            if (mes == null) throw new ArgumentNullException("mes");

            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");

            if (smtpClient == null) throw new ArgumentNullException("smtpClient");

            if (sendOption == null) throw new ArgumentNullException("sendOption");

            _mailMessage = mes;
            _serviceProvider = serviceProvider;

            _smtpClient = smtpClient;
            _sendOption = sendOption;

            
            // May be null; Run then asks the service provider for a logger service.
            _loggerService = sendOption.LoggerService;

            this._redirectionList = redirectionList;
        }



        #region Methods

        public void SendWithLocalServer()
        {

        }

        public void SendWithLocalMachine()
        {

        }





        public void SendWithSmtpServer()
        {
        }



        #region ICommand Members

        public void Run()
        {
            bool result = false;
            #region Set SMTP Client Options
            // The send option is read here at Run time, so changes made to it after construction
            // still apply.
            this._smtpClient.Host = _sendOption.Server;
            this._smtpClient.Port = _sendOption.Port;

            this._smtpClient.Credential = _sendOption.Credential;

            this._smtpClient.SecuritySettings = _sendOption.SecuritySettings;

            this._smtpClient.AuthType = _sendOption.AuthType;

            this._smtpClient.TimeOut = _sendOption.TimeOut;


            if (_loggerService == null) _loggerService = _serviceProvider.GetService(typeof(Rensalio.Common.Log.ILoggerService)) as ILoggerService;
            ILogger logger = _loggerService.GetLogger();

            _smtpClient.SMTPLogger = _loggerService.GetLogger();

            #endregion

            #region Send Message

            try
            {
                    this._smtpClient.Connect();

                    List<string> recipientList = new List<string>();

                    if (_redirectionList == null)
                    {
                        foreach (MailAddress to in _mailMessage.TO)
                        {
                            // An empty TO address aborts the send: the exception is caught below,
                            // logged, and the result stays false.
                            if (String.IsNullOrEmpty(to.Address)) throw new MailException("Field 'TO' not found.");
                            recipientList.Add(to.Address);
                        }

                        // Empty CC and BCC addresses are skipped instead of failing; for example
                        // TO "a", CC "" and "b" gives the list a, b.
                        foreach (MailAddress cc in _mailMessage.CC)
                        {
                            if (!String.IsNullOrEmpty(cc.Address)) recipientList.Add(cc.Address);
                        }

                        foreach (MailAddress bcc in _mailMessage.BCC)
                        {
                            if (!String.IsNullOrEmpty(bcc.Address)) recipientList.Add(bcc.Address);
                        }
                    }
                    else
                    {
                        // Redirection addresses with no text are skipped.
                        foreach (MailAddress to in _redirectionList)
                        {
                            if (!String.IsNullOrEmpty(to.Address)) recipientList.Add(to.Address);
                        }
                    }

                    
                    // The message is passed unchanged; the recipients come only from the list
                    // built above.
                    result = this._smtpClient.Send(_mailMessage, recipientList);



            }
            catch (Exception e)
            {
                // Connect and send failures are logged as errors instead of rethrown, so Run
                // returns normally.
                logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, e.Message));
            }
            finally
            {
                // Runs on success and failure alike, so the connection is released even when
                // Connect or Send throws.
                this._smtpClient.FreeConnection();
            }

            // result is true only when Send returned true; any exception leaves it false and
            // produces the warning.
            if (result)
            {
                logger.Write(new LogMes("The message has been successfully sent."));
            }
            else
            {
                logger.Write(new LogMes(LogMessageType.Warning, LogDetail.Fundamental, "The message hasn't been sent."));
            }
            #endregion
        }

        #endregion

        #endregion
    }



}
