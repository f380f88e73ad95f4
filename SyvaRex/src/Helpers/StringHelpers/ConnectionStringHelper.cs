/*
 * Status messages for a connection test, plus the default POP3 port 110 kept as a string.
 */
namespace SyvaRex.Helpers.StringHelpers
{
    public static class ConnectionStringHelper
    {
        public const string CONNECTIONOK = "Connection OK.";
        public const string CONNECTIONFAILED = "Connection test failed.";
        public const string CONNECTING = "Connecting...";
        public const string DEFAULTPORTPOP3 = "110";
    }
}
