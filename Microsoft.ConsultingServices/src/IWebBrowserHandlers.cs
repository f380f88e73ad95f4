namespace Microsoft.ConsultingServices
{
    /// <summary>
    /// any class that implements this interface can be an event sink of HandleWebBrowserDHTMLEvents
    /// e.g. the HTMLEditControl
    /// </summary>
    public interface IWebBrowserHandlers
    {
        void onkeyup(mshtml.IHTMLEventObj e);
    }
}
