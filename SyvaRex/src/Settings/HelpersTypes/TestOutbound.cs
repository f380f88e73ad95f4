/*
 * Runs an SMTP connection test on a background worker and reports success as a boolean in the work
 * result. The connection settings are passed to the constructor and stored in fields. The worker
 * routes client logging through the logger service taken from the service provider.
 */
using System;
using System.ComponentModel;

using Rensalio.Common.Log;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Smtp;


namespace SyvaRex.Settings.HelpersTypes
{
    /// <summary>
    /// Test connection for out bound server
    /// </summary>
    sealed class TestOutbound : BaseBackgroundWorker
    {
        /// <summary>
        /// The parameterless constructor sets no connection data, leaving login and password empty.
        /// </summary>
        public TestOutbound()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// Chains to this() so progress reporting and cancellation are enabled before the fields
        /// are set.
        /// </summary>
        public TestOutbound(string host, int port, string login, string password,
                            System.Security.Authentication.SslProtocols ssl, AuthType authType, IServiceProvider serviceProvider)
            : this()
        {
            _host = host;
            _port = port;
            _login = login;
            _password = password;
            _ssl = ssl;
            _authType = authType;
            _serviceProvider = serviceProvider;
        }

        private AuthType _authType;
        private string _login = string.Empty;
        private string _password = string.Empty;

        #region Logger to file
        /// <summary>
        /// Logs only the exception message, at error level with fundamental detail; the stack trace
        /// is not written.
        /// </summary>
        void WriteToLog(ILoggerService loggerService, Exception ex)
        {
            loggerService.GetLogger().Write(new LogMes(
                LogMessageType.Error,
                Rensalio.Common.LogDetail.Fundamental,
                ex.Message
                ));
        }
        #endregion

        private SmtpClient _smtpClient;

        /// <summary>
        /// Background doers. Dont call it
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            bool result = false;
            _smtpClient = new SmtpClient();
            _smtpClient.Host = _host;
            _smtpClient.Port = _port;
            _smtpClient.AuthType = _authType;
            _smtpClient.Credential.UserName = _login;
            _smtpClient.Credential.Password = _password;
            _smtpClient.SecuritySettings = new SecuritySettings();
            _smtpClient.SecuritySettings.SslProtocols = _ssl;

            // The logger lookup happens before the try block, so an exception here leaves OnDoWork
            // without setting a result.
            ILoggerService loggerService = _serviceProvider.GetService(typeof(ILoggerService)) as ILoggerService;
            _smtpClient.SMTPLogger = loggerService.GetLogger();

            try
            {
                // Logs the connection attempt before connecting, so the log shows the host even if
                // Connect throws.
                ConnectionTo(loggerService.GetLogger(), _host);

                _smtpClient.Connect();

                result = true;
            }
            catch (Exception ex)
            {
                WriteToLog(loggerService, ex);
                ConnectionFailed(loggerService.GetLogger());
                result = false;
            }
            finally
            {
                // Runs on success and failure alike, so the client is closed and the close is
                // logged every time.
                _smtpClient.Close();
                ConnectionClosed(loggerService.GetLogger());
            }
            // True only if Connect returned without throwing.
            e.Result = result;
        }
    }
}
