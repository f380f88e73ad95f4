/*
 * Stand-in for mshtml.IHTMLEventObj of Internet Explorer's mshtml interop (not on Linux):
 * the event object handed to an HTMLDocumentEvents2 sink; only the members the stand-in
 * HTML editor of 001 fills in.
 */
namespace mshtml
{
    public interface IHTMLEventObj
    {
        /// <summary>the event name without "on", e.g. "keyup"</summary>
        string type { get; }

        /// <summary>the key of a keyboard event</summary>
        int keyCode { get; }
    }
}
