/*
 * Names the action types and the XML element and attribute names that PhpScriptingEngine.Run reads
 * from the PHP output.
 */
namespace Rensalio.Scripting
{
    public static class ScriptingHelper
    {
        /// <summary>
        /// These four are constants because Run uses them as switch case labels, which must be
        /// compile-time constants.
        /// </summary>
        public const string redirect = "redirect";
        public const string replywithtext = "replywithtext";
        public const string send = "send";
        public const string save = "save";

        //xml scripting tags
        public static readonly string actions = "actions";
        /// <summary>
        /// Element name of each action, looked up as a direct child of the actions root.
        /// </summary>
        public static readonly string action = "action";
        public static readonly string type = "type";
        public static readonly string to_address = "to_address";
        public static readonly string file_name = "file_name";
        public static readonly string text_to_save = "text_to_save";
        public static readonly string is_append = "is_append";
        public static readonly string from_address = "from_address";
        public static readonly string subject = "subject";
        public static readonly string reply_text = "reply_text";
        public static readonly string body_text = "body_text";
        public static readonly string ex_headers = "ex_headers";
    }
}
