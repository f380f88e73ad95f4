namespace Rensalio.PopMonger.Actions
{
    /// <summary>
    /// All action from pop monger
    /// </summary>
    public enum PopMongerActionType
    {
        Redirect,
        AddToList,
        ExecuteScript,
        ReplyWithText,
        DeleteWhenDone,
        ManageSubscriber,
        SkipRemaining,
        RunMailer,
        UpdateDataBase,
        Map,
    }
}
