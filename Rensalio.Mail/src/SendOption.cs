/*
 * Bundles the settings needed to send mail: server, port, credentials, authentication type,
 * security settings, timeout and logger. It only stores values, and its setters do no checks, so
 * null or out-of-range values are accepted.
 */
using System;
using Rensalio.Mail.Auth;
using System.Diagnostics;
using Rensalio.Common.Log;
using Rensalio.Mail.Common;
using System.Net;
namespace Rensalio.Mail {
    /// <summary>
    /// The attribute marks the class for runtime serialization, which then covers every field,
    /// including the credential and logger.
    /// </summary>
    [Serializable]
    public class SendOption {

        #region Constructor

        public SendOption() {

        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Each backing field is hidden from debugger windows, so only the matching properties
        /// appear there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SendOptionType _sendOptionType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _server = "";

        /// <summary>
        /// Defaults to 25, the standard SMTP port.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _port = 25;

        /// <summary>
        /// Starts as an empty credential rather than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NetworkCredential _credential = new NetworkCredential();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SecuritySettings _securitySettings = new SecuritySettings();

        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AuthType _authType;

        /// <summary>
        /// Zero until set; the unit is not fixed here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _timeOut;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ILoggerService _loggerServ;


      
        public SendOptionType SendOptionType
        {
            get { return _sendOptionType; }
            set { _sendOptionType = value; }
        }
        /// <summary>
        /// The setter accepts null, replacing the empty default.
        /// </summary>
        public NetworkCredential Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }
        /// <summary>
        /// hostname of  message transport.
        /// </summary>
        public string Server
        {

            get { return _server; }
            set { _server = value; }

        }

        /// <summary>
        /// Holds whichever AuthType value is set; it starts at the enum's default.
        /// </summary>
        public AuthType AuthType
        {
            get
            {
                return _authType;
            }
            set
            {
                _authType = value;
            }
        }

        public SecuritySettings SecuritySettings
        {
            get
            {
                
                return _securitySettings;
            }
            set
            {
                _securitySettings = value;
            }
        }
        
        public ILoggerService LoggerService
        {
            get
            {
                return _loggerServ;
            }
            set
            {
                _loggerServ = value;
            }
        }


        /// <summary>
        /// Connection wait time
        /// </summary>
        public Int32 TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        #endregion
    }
}
