/*
 * Drives an SMTP session over a connection taken from ConnectionPool.Instanse. Connect copies this
 * client's settings into a SendOption, obtains and opens the connection, and authenticates. Only
 * after that does it create the SimplePipeline that SendNoop, Send and Close use. Every command is
 * first sent on the connection, then added to the pipeline, and the pipeline is flushed once at
 * the end of each operation. Connect must succeed first, and Send throws MailException while no
 * pipeline exists. Close sends QUIT when it can and then closes the connection; FreeConnection
 * instead hands the connection back to the pool.
 */
namespace Rensalio.Mail.Smtp
{
    using Rensalio.Common.Log;
    using Rensalio.Mail.Auth;
    using Rensalio.Mail.Common;
    using Rensalio.Mail.Mime;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;

    public class SmtpClient
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SmtpConnection _connection;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IPipeline _pipeline;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Rensalio.Common.Log.ILogger _logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _host = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _port = 25;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NetworkCredential _credential = new NetworkCredential();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AuthType _authType = AuthType.Auto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SecuritySettings _securitySettings = new SecuritySettings();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _timeOut = 10000;

        /// <summary>
        /// The setter refuses null, but the getter returns null until the logger has been assigned.
        /// </summary>
        public Rensalio.Common.Log.ILogger SMTPLogger
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._logger = value;
            }
            get
            {
                return this._logger;
            }
        }
        public int Port
        {
            get
            {
                return this._port;
            }
            set
            {
                this._port = value;
            }
        }
        public string Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }
        public NetworkCredential Credential
        {
            get
            {
                return this._credential;
            }
            set
            {
                this._credential = value;
            }
        }
        public AuthType AuthType
        {
            get
            {
                return this._authType;
            }
            set
            {
                this._authType = value;
            }
        }
        public SecuritySettings SecuritySettings
        {
            set
            {
                this._securitySettings = value;
            }
            get
            {
                return this._securitySettings;
            }
        }
        public int TimeOut
        {
            get
            {
                return this._timeOut;
            }
            set
            {
                this._timeOut = value;
            }
        }

        /// <summary>
        /// Needs a prior successful Connect. The NOOP is written to the connection first and then
        /// queued, the same order every command here uses.
        /// </summary>
        public void SendNoop()
        {
            NoopCommand command = new NoopCommand();
            command.Send(this._connection);
            this._pipeline.AddCommand(command);
            this._pipeline.Flush();
        }

        /// <summary>
        /// Hands the connection back to the pool without sending QUIT or closing it.
        /// </summary>
        public void FreeConnection()
        {
            ConnectionPool.Instanse.FreeConnection(this._connection);
        }

        public void Connect()
        {
            SendOption sendOptions = new SendOption();
            sendOptions.AuthType = this._authType;
            sendOptions.Credential = this._credential;
            sendOptions.Port = this._port;
            sendOptions.Server = this._host;
            sendOptions.Credential = this._credential;
            sendOptions.SecuritySettings = this._securitySettings;
            sendOptions.TimeOut = this._timeOut;
            // The pool receives the full option set, and the logger is attached before the
            // connection is opened.
            this._connection = ConnectionPool.Instanse.GetConnection(sendOptions);
            this._connection.MailConnectionLog = this._logger;
            try
            {
                this._connection.Connect(this._host, this._port);
                // Authentication runs before any pipeline exists, so it works on the connection
                // directly.
                this.Authenticate();
                // If the connection is no longer up, Connect still returns normally and logs
                // success, but the pipeline stays null and Send then throws "Pipeline not init".
                if (this._connection.IsConnected)
                {
                    this._pipeline = new SimplePipeline(this._connection);
                }
            }
            catch (Exception ex)
            {
                // The pipeline is cleared before Close, so Close skips QUIT and only closes the
                // connection. The original error is then rethrown as the inner exception of a
                // MailException.
                this._pipeline = null;
                this.Close();
                throw new Rensalio.Mail.Common.MailException(ex.Message, ex);
            }
            this._logger.Write(new LogMes(Rensalio.Common.LogDetail.Detailed, "Connected to SMTP server successfully"));
        }

        /// <summary>
        /// False before Connect, because _connection is null until then.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return ((this._connection != null) && this._connection.IsConnected);
            }
        }

        /// <summary>
        /// Sends one message as one transaction, flushed once at the end. The sender is the first
        /// From address, and the recipients come from the list argument rather than from the
        /// message headers. Returns true on success. A MailException from any step is logged and
        /// returns false, while any other exception propagates.
        /// </summary>
        public bool Send(MailMessage msg, List<string> recipients)
        {
            bool sent = false;
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }
            if (this._pipeline == null)
            {
                throw new Rensalio.Mail.Common.MailException("Pipeline not init");
            }
            try
            {
                MailFromCommand mailFromCommand = new MailFromCommand();
                // msg.From must hold at least one address, because only index 0 is read.
                mailFromCommand.Send(this._connection, (ByteString) msg.From[0].Address, false);
                this._pipeline.AddCommand(mailFromCommand);
                // One recipient command per list entry. An empty list sends none, and a null list
                // throws before anything after the sender command is sent.
                for (int i = 0; i < recipients.Count; i++)
                {
                    RcptToCommand rcptToCommand = new RcptToCommand();
                    rcptToCommand.Send(this._connection, (ByteString) recipients[i]);
                    this._pipeline.AddCommand(rcptToCommand);
                }
                Data1Command data1Command = new Data1Command();
                data1Command.Send(this._connection);
                this._pipeline.AddCommand(data1Command);
                Data2Command data2Command = new Data2Command();
                // The message is generated here, after all recipient commands have been sent.
                data2Command.Send(this._connection, msg.Generate(true));
                this._pipeline.AddCommand(data2Command);
                // A single flush covers the whole transaction, so a failure from any queued
                // command surfaces here.
                this._pipeline.Flush();
                sent = true;
            }
            catch (Rensalio.Mail.Common.MailException exception)
            {
                // Only MailException is caught and turned into false; anything else leaves Send as
                // an exception.
                sent = false;
                this._logger.Write(new LogMes(Rensalio.Common.Log.LogMessageType.Error, Rensalio.Common.LogDetail.Fundamental, exception.Message));
            }
            return sent;
        }

        /// <summary>
        /// Close cannot throw: the outer catch swallows everything, including a null _connection
        /// when Connect never ran. Because of this, Connect's error path can call Close safely.
        /// </summary>
        public void Close()
        {
            try
            {
                if ((this._pipeline != null) && this._connection.IsConnected)
                {
                    try
                    {
                        QuitCommand command = new QuitCommand();
                        command.Send(this._connection);
                        this._pipeline.AddCommand(command);
                        this._pipeline.Flush();
                    }
                    catch (Exception ex)
                    {
                        // A failed QUIT is only logged as a warning, and the connection is still
                        // closed below.
                        this._logger.Write(new LogMes(Rensalio.Common.Log.LogMessageType.Warning, Rensalio.Common.LogDetail.Detailed, ex.Message));
                    }
                }
                this._connection.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does nothing when the auth type is None. Otherwise it checks the credential, then uses
        /// either the chosen type or, for Auto, the best mechanism the server advertises. Connect
        /// wraps every exception thrown here in MailException.
        /// </summary>
        private void Authenticate()
        {
            if (this._authType != AuthType.None)
            {
                this._logger.Write(new LogMes(Rensalio.Common.Log.LogMessageType.Info, Rensalio.Common.LogDetail.Detailed, "Starting authenticate."));
                if (this._credential == null)
                {
                    // A null Credential fails here, before any exchange with the server.
                    throw new NullReferenceException();
                }
                // An empty user name or password throws before the server is contacted.
                if ((this._credential.UserName.Length == 0) || (this._credential.Password.Length == 0))
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (this._authType == AuthType.Auto)
                {
                    // AuthType is tested as bit flags, in order of preference: CramMd5, then
                    // Login, then Plain. A server offering Login and Plain gets Login. If none of
                    // them is offered, this stays None, and the overload below returns without
                    // authenticating.
                    AuthType bestAuthType = AuthType.None;
                    if ((this._connection.SmtpServerInfo.AuthType & AuthType.CramMd5) == AuthType.CramMd5)
                    {
                        bestAuthType = AuthType.CramMd5;
                    }
                    else if ((this._connection.SmtpServerInfo.AuthType & AuthType.Login) == AuthType.Login)
                    {
                        bestAuthType = AuthType.Login;
                    }
                    else if ((this._connection.SmtpServerInfo.AuthType & AuthType.Plain) == AuthType.Plain)
                    {
                        bestAuthType = AuthType.Plain;
                    }
                    this.Authenticate(bestAuthType);
                }
                else
                {
                    // An explicit type passes if it shares at least one flag with the server's
                    // advertised set. Otherwise this throws before any exchange.
                    if ((this._authType & this._connection.SmtpServerInfo.AuthType) == AuthType.None)
                    {
                        throw new Rensalio.Mail.Common.MailException("Such type of authentication not support on server.");
                    }
                    this.Authenticate(this._authType);
                }
                this._logger.Write(new LogMes(Rensalio.Common.Log.LogMessageType.Info, Rensalio.Common.LogDetail.Detailed, "Authenticate successfully ended"));
            }
        }

        /// <summary>
        /// All three providers receive POP3Helper.respAuth and the 334 and 235 codes. Any other
        /// value, including None, returns without doing anything.
        /// </summary>
        private void Authenticate(AuthType authType)
        {
            CramMd5AuthProvider cramMd5Provider;
            LoginAuthProvider loginProvider;
            PlainAuthProvider plainProvider;
            switch (authType)
            {
                case AuthType.CramMd5:
                    cramMd5Provider = new CramMd5AuthProvider(Mail.Pop3.POP3Helper.respAuth, SmtpResponseCode._334, SmtpResponseCode._235);
                    cramMd5Provider.Authenticate(this._connection, this._credential);
                    return;

                case AuthType.Login:
                    loginProvider = new LoginAuthProvider(Mail.Pop3.POP3Helper.respAuth, SmtpResponseCode._334, SmtpResponseCode._235);
                    loginProvider.Authenticate(this._connection, this._credential);
                    return;

                case AuthType.Plain:
                    plainProvider = new PlainAuthProvider(Mail.Pop3.POP3Helper.respAuth, SmtpResponseCode._334, SmtpResponseCode._235);
                    plainProvider.Authenticate(this._connection, this._credential);
                    return;
            }
        }
    }
}
