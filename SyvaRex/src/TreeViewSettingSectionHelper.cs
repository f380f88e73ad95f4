/*
 * Holds string names for the settings tree. Const "Tree..." keys identify nodes, and static
 * readonly display captions hold text such as "Proxy Server", which ProxyControlPage shows as its
 * default page name. Const values are copied into calling code when it is compiled, while the
 * readonly fields are read at run time.
 */
namespace SyvaRex
{
    internal static class TreeViewSettingSectionHelper
    {
        public const string TreeSettings = "TreeSettings";

        public const string TreeInboundServer = "TreeInboundServer";
        public const string TreeInboundServers = "TreeInboundServers";

        public const string TreeOutboundServer = "TreeOutboundServer";
        public const string TreeOutboundServers = "TreeOutboundServers";

        public const string TreeProxy = "TreeProxy";
        public const string TreeProxies = "TreeProxies";

        public const string TreeBoxShot = "TreeBoxShot";

        public const string localhost = "localhost";
        public const string Express = "Express";

        public static readonly string Monger_settings = "PopMonger settings";
        public static readonly string Inbound_Mail_Servers = "Inbound Mail Servers";
        public static readonly string Inbound_Mail_Server = "Inbound Mail Server";

        public static readonly string Outbound_Mail_Servers = "Outbound Mail Servers";
        public static readonly string Outbound_Mail_Server = "Outbound Mail Server";

        public static readonly string Proxy_Servers = "Proxy Servers";
        public static readonly string Proxy_Server = "Proxy Server";

        public static readonly string Bounce = "Bounce failures list";
    }
}
