/*
 * Fixed text constants for filter search types, search areas, logical operators and field sources;
 * their constant names largely echo members of SearchType, SearchArea, SearchOperation and
 * FieldType.
 */
namespace Rensalio.PopMonger
{
    /// <summary>
    /// Helper class for filters: date, subject, from, body, to, custom header
    /// Search type: contain, matches, start wit but not contain
    /// </summary>
    public static class FilterHelperNames
    {
        /// <summary>
        /// Being const, these values are copied into each calling assembly at compile time, so
        /// changing one needs those callers rebuilt.
        /// </summary>
        public const string Matches = "Is Exactly";
        public const string StartWith = "Starts with";
        public const string Contains = "Contains";
        public const string NotContains = "Doesn't contain";
        public const string WildcardsMatchesOneOf = "Matches one of";
        public const string WildcardsMatchesNoneOneOf = "Matches None Of";

        public const string Subject = "Subject";
        public const string From = "From";
        public const string To = "To";
        public const string ReplyTo = "Reply-To";
        /// <summary>
        /// Date has no matching SearchArea member.
        /// </summary>
        public const string Date = "Date";
        public const string Body = "Body";
        public const string Customheader = "Custom header";
        /// <summary>
        /// These three names match SearchOperation members, which also include XOR.
        /// </summary>
        public const string AND = "AND";
        public const string OR = "OR";
        public const string NOT = "NOT";
        public const string GROUP = "Group";
        public const string SINGLE = "Signle";
        public const string NONE = "None";
        public const string Literal = "Literal";
        public const string Sender = "Sender";
    }
}
