/*
 * Collects shared byte-string constants for mail protocol text: the line terminator, status
 * markers, capability keywords and authentication mechanism names. The values are static readonly
 * and built once. EhloCommand uses CrLf to end commands and the capability and mechanism names to
 * scan EHLO reply lines.
 */
using Rensalio.Mail;
using Rensalio.Mail.Auth;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// Static, with no state beyond these constants, so its members can be referenced from any
    /// connection without setup.
    /// </summary>
    public static class POP3Helper
    {
        #region Message Indicators.
        /// <summary>
        /// The line terminator '\r\n'.
        /// </summary>
        public static readonly ByteString CrLf = (ByteString)"\r\n";

        /// <summary>
        /// A byte containing just 0x2E.
        /// </summary>
        public static readonly ByteString Point = (ByteString)".";

        /// <summary>
        /// The "+" character.
        /// </summary>
        public static readonly ByteString Plus = (ByteString)"+";

        /// <summary>
        /// The "-" character.
        /// </summary>
        public static readonly ByteString Minus = (ByteString)"-";

        /// <summary>
        /// The " " character.
        /// </summary>
        public static readonly ByteString Space = (ByteString)" ";

        /// <summary>
        /// A byte array containing "ERR".
        /// </summary>
        public static readonly ByteString ERR = (ByteString)"ERR";

        /// <summary>
        /// A byte array containing "OK".
        /// </summary>
        public static readonly ByteString OK = (ByteString)"OK";
        #endregion

        #region Response Codes
        /// <summary>
        /// Capability and response-code keywords; EhloCommand finds PIPELINING, STARTTLS and AUTH
        /// in EHLO lines by substring search, so a keyword anywhere in a line counts.
        /// </summary>
        public static readonly ByteString respPipeling = (ByteString)"PIPELINING";
        public static readonly ByteString respExpire = (ByteString)"EXPIRE";
        public static readonly ByteString respTOP = (ByteString)"TOP";
        public static readonly ByteString respUser = (ByteString)"USER";
        public static readonly ByteString respPass = (ByteString)"PASS";
        /// <summary>
        /// AUTH only identifies the capability line; the mechanism names below are then matched on
        /// that same line.
        /// </summary>
        public static readonly ByteString respAuth = (ByteString)"AUTH";
        public static readonly ByteString respUidl = (ByteString)"UIDL";
        public static readonly ByteString respLoginDellay = (ByteString)"LOGIN-DELAY";
        public static readonly ByteString respRespCode = (ByteString)"RESP-CODE";
        public static readonly ByteString respAuthRespCode = (ByteString)"AUTH-RESP-CODE";
        public static readonly ByteString respXMangle = (ByteString)"X-MANGLE";
        public static readonly ByteString respXMacro = (ByteString)"X-MACRO";
        public static readonly ByteString respInUse = (ByteString)"IN-USE";
        public static readonly ByteString respSysTemp = (ByteString)"SYS/TEMP";
        public static readonly ByteString respSysPerm = (ByteString)"SYS/PERM";
        public static readonly ByteString respSasl = (ByteString)"SASL";
        /// <summary>
        /// STLS is the POP3 form of the TLS upgrade command, STARTTLS the SMTP one.
        /// </summary>
        public static readonly ByteString respStls = (ByteString)"STLS";
        public static readonly ByteString respStartTLS = (ByteString)"STARTTLS";

        /// <summary>
        /// SASL mechanism names; EhloCommand looks for each of these except NTLM with IndexOf on an
        /// AUTH line and ORs in the matching AuthType flag.
        /// </summary>
        public static readonly ByteString authCramMd5 = (ByteString)"CRAM-MD5";
        public static readonly ByteString authPlain = (ByteString)"PLAIN";
        public static readonly ByteString authLogin = (ByteString)"LOGIN";
        public static readonly ByteString authNtlm = (ByteString)"NTLM";
        public static readonly ByteString authKrb5 = (ByteString)"KERBEROS_V5";
        public static readonly ByteString authKrb4 = (ByteString)"KERBEROS_V4";

        #endregion
    }
}
