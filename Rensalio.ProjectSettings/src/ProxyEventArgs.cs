using System;

namespace Rensalio.ProjectSettings
{
    public class ProxyEventArgs : EventArgs
    {
        private Proxy _proxy;

        public ProxyEventArgs(Proxy proxy)
        {
            _proxy = proxy;
        }

        public Proxy Proxy
        {
            get { return _proxy; }
        }
    }
}
