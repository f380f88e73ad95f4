/*
 * Stand-in for mshtml.HTMLDocumentEvents2 of Internet Explorer's mshtml interop (not on Linux):
 * the document event sink that 001's HandleWebBrowserDHTMLEvents implements.
 */
namespace mshtml
{
    public interface HTMLDocumentEvents2
    {
        void onactivate(IHTMLEventObj e);
        void onafterupdate(IHTMLEventObj e);
        bool onbeforeactivate(IHTMLEventObj e);
        bool onbeforedeactivate(IHTMLEventObj e);
        void onbeforeeditfocus(IHTMLEventObj e);
        bool onbeforeupdate(IHTMLEventObj e);
        void oncellchange(IHTMLEventObj e);
        bool onclick(IHTMLEventObj e);
        bool oncontextmenu(IHTMLEventObj e);
        bool oncontrolselect(IHTMLEventObj e);
        void ondataavailable(IHTMLEventObj e);
        void ondatasetchanged(IHTMLEventObj e);
        void ondatasetcomplete(IHTMLEventObj e);
        bool ondblclick(IHTMLEventObj e);
        void ondeactivate(IHTMLEventObj e);
        bool ondragstart(IHTMLEventObj e);
        bool onerrorupdate(IHTMLEventObj e);
        void onfocusin(IHTMLEventObj e);
        void onfocusout(IHTMLEventObj e);
        bool onhelp(IHTMLEventObj e);
        void onkeydown(IHTMLEventObj e);
        bool onkeypress(IHTMLEventObj e);
        void onkeyup(IHTMLEventObj e);
        void onmousedown(IHTMLEventObj e);
        void onmousemove(IHTMLEventObj e);
        void onmouseout(IHTMLEventObj e);
        void onmouseover(IHTMLEventObj e);
        void onmouseup(IHTMLEventObj e);
        bool onmousewheel(IHTMLEventObj e);
        void onpropertychange(IHTMLEventObj e);
        void onreadystatechange(IHTMLEventObj e);
        void onrowenter(IHTMLEventObj e);
        bool onrowexit(IHTMLEventObj e);
        void onrowsdelete(IHTMLEventObj e);
        void onrowsinserted(IHTMLEventObj e);
        void onselectionchange(IHTMLEventObj e);
        bool onselectstart(IHTMLEventObj e);
        bool onstop(IHTMLEventObj e);
    }
}
