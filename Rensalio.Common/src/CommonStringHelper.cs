namespace Rensalio.Common
{
    /// <summary>
    /// Некоторые часто используемые константы
    /// </summary>
    public static class CommonStringHelper
    {

        /// <summary>
        /// Indicate IMAP protocol
        /// </summary>
        public const string IMAP = "IMAP";

        #region Constants
        /// <summary>
        /// MAPI
        /// </summary>
        public const string MAPI = "MAPI";

        // protocol attributes name constants
        /// <summary>
        /// Indicate Pop3 protocol
        /// </summary>
        public const string Pop3 = "Pop3";
        public const string Directory = "Settings";

        /// <summary>
        /// Connection succsessfull message
        /// </summary>
        public static readonly string CONNECTIONOK = "Connection OK.";
        /// <summary>
        /// Connection error message
        /// </summary>
        public static readonly string CONNECTIONFAILED = "Connection test failed.";
        /// <summary>
        /// Checking connection message
        /// </summary>
        public static readonly string CONNECTING = "Connecting...";
        /// <summary>
        /// Script language names
        /// </summary>
        public static readonly string csharp = "csharp";
        public static readonly string vbnet = "vbnet";
        public static readonly string jscript = "jscript";
        public static readonly string vbscript = "vbscript";
        public static readonly string phpscript = "phpscript";
        public static readonly string path = "path";
        #endregion
    }
}
