using System;
using System.Security.Authentication;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Conversions used when settings are written to and read from xml.
    /// </summary>
    public static class ApplicationSettingsHelper
    {
        #region Ssl

        public static SslProtocols ConvertSslType(string str)
        {
            switch (str)
            {
                case "SSL2":
                    return SslProtocols.Ssl2;
                case "SSL3":
                    return SslProtocols.Ssl3;
                case "TLS":
                    return SslProtocols.Tls;
                case "None":
                    return SslProtocols.None;
                default:
                    return SslProtocols.None;
            }
        }

        public static string ConvertSslType(SslProtocols protocol)
        {
            switch (protocol)
            {
                case SslProtocols.Ssl2:
                    return "SSL2";
                case SslProtocols.Ssl3:
                    return "SSL3";
                case SslProtocols.Tls:
                    return "TLS";
                case SslProtocols.None:
                    return "None";
                default:
                    return "None";
            }
        }

        #endregion

        #region Proxy

        public static string ConvertProxyType(ProxyType type)
        {
            switch (type)
            {
                case ProxyType.Socks4A:
                    return "SOCKS4A";
                case ProxyType.Socks5:
                    return "SOCKS5";
                case ProxyType.HTTP:
                    return "HTTP";
                default:
                    return "SOCKS4";
            }
        }

        public static ProxyType ConvertProxyType(string str)
        {
            switch (str)
            {
                case "SOCKS4A":
                    return ProxyType.Socks4A;
                case "SOCKS5":
                    return ProxyType.Socks5;
                case "HTTP":
                    return ProxyType.HTTP;
                default:
                    return ProxyType.Socks4;
            }
        }

        #endregion

        #region Guid

        /// <summary>
        /// The Guid written in str; a new one when str holds none.
        /// </summary>
        public static Guid CreateGuid(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Guid.NewGuid();
            try
            {
                return new Guid(str.Trim());
            }
            catch (FormatException)
            {
                return Guid.NewGuid();
            }
        }

        #endregion
    }
}
