using System;

using Rensalio.ProjectSettings.Bounds;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// An inbound (POP3/IMAP/Exchange) mail server.
    /// </summary>
    [Serializable]
    public class Inbound : Bound
    {
        private Guid _proxyId = Guid.Empty;

        public Inbound(bool isProject)
            : base(isProject)
        {
            Port = 110;
        }

        public Guid ProxyId
        {
            get { return _proxyId; }
            set { _proxyId = value; }
        }
    }
}
