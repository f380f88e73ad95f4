/*
 * Captions for task actions. Each value is full text shown to users, so code that matches on these
 * captions must use the exact text, including the double space in ExecuteScript.
 */
namespace SyvaRex.PopMonger.Actions
{
    public static class ActionHelper
    {
        public const string AddSender = "Add sender to list";
        public const string RedirectTo = "Redirect to";
        public const string ManageSubscriber = "Manage with m5 subscriber";
        public const string ExecuteScript = "Execute Script  (.js for javascript, .vbs for visual basic, or .php for PHP)";
        public const string ReplyWithText = "Reply with text";
        public const string DeleteMail = "Delete mail";
        public const string RunMailer = "Run Mailer";
        public const string UpdateDataBase = "Update database";
    }
}
