using System;

namespace Rensalio.ProjectSettings
{
    public enum ProxyType
    {
        Socks4,
        Socks4A,
        Socks5,
        HTTP
    }
}
