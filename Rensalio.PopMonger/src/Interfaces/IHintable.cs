namespace Rensalio.PopMonger.Interfaces
{
    /// <summary>
    /// Need for action to show detail info about action settings
    /// </summary>
    internal interface IHintable
    {
        string GetHint();
    }

    internal interface ITaskEditableInformation
    {
        string GetText();
    }
}
