/*
 * Opens an SMTP session and negotiates encryption. Connect opens the socket through the base class
 * and may wrap it in SSL at once, then reads the 220 greeting and sends EHLO. If any TLS version
 * is enabled, it issues STARTTLS, wraps the stream and sends EHLO again. The server's advertised
 * features land in one SmtpServerInfo, which both EHLO calls fill.
 */
#region

using System;
using System.Diagnostics;
using System.Net;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Common;
using Rensalio.Mail.Pop3;
using Rensalio.Mail.Smtp;

#endregion

namespace Rensalio.Mail.Smtp
{
    /// <summary>
    /// Represents the Smtp Connection to the server.
    /// </summary>
    public class SmtpConnection : MailConnection
    {
        #region Methods and Properties

        /// <summary>
        /// Shared with EhloCommand, which only sets flags, so after a second EHLO it holds the
        /// union of both replies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SmtpServerInfo _serverInfo = new SmtpServerInfo();

        /// <summary>
        /// Gets whether connection supports Pipelinig.
        /// </summary>
        public bool IsPipeliningSupported
        {
            // Read from the server info that EHLO fills during Connect.
            get { return _serverInfo.IsPipeliningSupported; }
        }

        public SmtpServerInfo SmtpServerInfo
        {
            get { return _serverInfo; }
        }
        /// <summary>
        /// Gets whether connection is encrypting. 
        /// </summary>
        public bool IsEncryptingConnection
        {
            get { return _isEncryptConnection; }
        }

        /// <summary>
        /// Authorization mechanism type.
        /// </summary>
        public AuthType AuthType
        {
            get { return _authType; }
            set { _authType = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _lastFreeTime = DateTime.Now;
        public DateTime LastFreeTime
        {
            get { return _lastFreeTime; }
            set { _lastFreeTime = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isEncryptConnection = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private AuthType _authType;
        

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NetworkCredential _credential = new NetworkCredential();
        public NetworkCredential Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        /// <summary>
        /// Connects to SMTP server.
        /// </summary>
        /// <param name="host">Server name.</param>
        /// <param name="port">Server port number.</param>


        public override bool Connect(string host, int port)
        {
            
            base.Connect(host, port);

            //if we use SSL, wrap socket in SslStream
            if (_securitySettings.SslProtocols == System.Security.Authentication.SslProtocols.Ssl2
                || _securitySettings.SslProtocols == System.Security.Authentication.SslProtocols.Ssl3)
            {
                StartSsl(host);
                _isEncryptConnection = true;
            }
            
            // The greeting must be read before EHLO, since the SMTP server speaks first.
            GetResponse();
            
            EhloCommand.Send(this, (ByteString)Dns.GetHostName(), _serverInfo);

            // Any of Tls, Tls11 or Tls12 in the flags triggers the upgrade; the second EHLO is
            // needed because capabilities are announced again over the encrypted channel.
            if ((_securitySettings.SslProtocols & (System.Security.Authentication.SslProtocols.Tls
                | System.Security.Authentication.SslProtocols.Tls11
                | System.Security.Authentication.SslProtocols.Tls12)) != 0) { 
               
                StartTlsCommand.Send(this);
                StartSsl(host);
                EhloCommand.Send(this, (ByteString)Dns.GetHostName(), _serverInfo);
                _isEncryptConnection = true;
                
            }
            else
            {
                // Without TLS, the connection counts as encrypted only when implicit SSL was
                // started above.
                _isEncryptConnection = _securitySettings.SslProtocols == System.Security.Authentication.SslProtocols.Ssl2
                    || _securitySettings.SslProtocols == System.Security.Authentication.SslProtocols.Ssl3;
            }
          
            // Failures surface as exceptions, so a normal return is always true.
            return true;
        }


        private void GetResponse() { 

            ByteString response = null;

            while(true)
            {
                response = ReadLine();

                // A greeting line "220-..." continues and "220 ..." ends the greeting; any other
                // code stops reading, 554 also closes the connection, and both of those cases
                // throw MailException with the line.
                if (response.StartWith(SmtpResponseCode._220)) { 
                  if(response[3] == ' '){
                    return;
                  }else{
                      continue;
                  }
                }else{
                    break;
                }
            }

            if(response.StartWith(SmtpResponseCode._554)){
                Close();
            }

            throw new MailException("Connection was closed, because server returns error.", response);

        }

    
        #endregion
    }
}
