namespace Rensalio.PopMonger.Filters
{
    /// <summary>
    /// Helpers for the hint texts of filters and actions.
    /// </summary>
    public static class SearchOperationHint
    {
        public static string InQuotes(string str)
        {
            return "“" + str + "”";
        }
    }
}
