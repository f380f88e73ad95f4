using System;
using System.Net;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// A proxy server the inbound servers may connect through.
    /// </summary>
    [Serializable]
    public class Proxy
    {
        #region Members

        private Guid _id = Guid.NewGuid();

        private ProxyType _type = ProxyType.Socks4;

        private string _server = string.Empty;

        private int _port = 1080;

        private bool _useAuthentification;

        private NetworkCredential _credential = new NetworkCredential();

        #endregion

        #region Properties

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public ProxyType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Server
        {
            get { return _server; }
            set { _server = value == null ? string.Empty : value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool UseAuthentification
        {
            get { return _useAuthentification; }
            set { _useAuthentification = value; }
        }

        public NetworkCredential Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        #endregion

        public override string ToString()
        {
            return _server;
        }
    }
}
