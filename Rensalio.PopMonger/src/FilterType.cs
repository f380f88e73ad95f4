/*
 * Enumerations naming where a filter searches a message and how it compares text.
 */
namespace Rensalio.PopMonger
{
    public enum SearchArea
    {
        Subject,
        From,
        ReplyTo,
        To,
        CustomHeader,
        Body
    }

    public enum SearchType
    {
        Matches,
        StartWith,
        Contains,
        NotContains,
        WildcardsMatchesOneOf,
        WildcardsMatchesNoneOneOf
    }
}
