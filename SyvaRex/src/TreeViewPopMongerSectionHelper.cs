/*
 * Tree view section names; Tasks and MailBoxes hold the same strings as their namesakes in States.
 */
namespace SyvaRex
{
    internal static class TreeViewPopMongerSectionHelper
    {
        public const string Tasks = "Tasks";
        public const string Filters = "Filters";
        public const string Actions = "Actions";
        public const string MailBoxes = "Mailboxes";
    }
}
