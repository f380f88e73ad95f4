using System;
using System.Net;

using Rensalio.Mail.Auth;
using Rensalio.ProjectSettings.Bounds;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// An outbound mail server (SMTP, or the Mailer Express service).
    /// </summary>
    [Serializable]
    public class OutBound : Bound
    {
        #region Members

        private OutBoundType _type = OutBoundType.SMTP;

        private NetworkCredential _credential = new NetworkCredential();

        private AuthType _authType = AuthType.None;

        #endregion

        #region Constructors

        public OutBound()
            : this(false)
        {
        }

        public OutBound(bool isProject)
            : base(isProject)
        {
            Port = 25;
        }

        #endregion

        #region Properties

        public OutBoundType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public NetworkCredential Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        public AuthType AuthType
        {
            get { return _authType; }
            set { _authType = value; }
        }

        #endregion

        public override string ToString()
        {
            if (_type == OutBoundType.Express)
                return "Express: " + _credential.UserName;
            return Server;
        }
    }
}
