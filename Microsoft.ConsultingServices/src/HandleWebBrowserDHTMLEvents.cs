/////////////////////////8///
// HTML EVENT DELEGATION //8///
/////////////////////////8///


namespace Microsoft.ConsultingServices
{
    // Handle DHTML events
    internal class HandleWebBrowserDHTMLEvents
        : mshtml.HTMLDocumentEvents2
    {

        /// <summary>
        /// any class that implements this interface can be an event sink for this class.
        /// e.g. the HTMLEditControl
        /// </summary>
        private IWebBrowserHandlers _handlers;


        /// <summary>
        /// Every event method here is called by the browser's document event source. The
        /// constructor only stores the sink, and handlers may be null: onkeyup checks for that
        /// before it forwards anything.
        /// </summary>
        public HandleWebBrowserDHTMLEvents(IWebBrowserHandlers handlers)
        {
            // The field is kept for the object's lifetime, but only onkeyup reads it; every other
            // event is handled here without involving the sink.
            _handlers = handlers;
        }

        // 3. activate
        public void onactivate(mshtml.IHTMLEventObj e)
        {
        }

        // 4. afterupdate
        public void onafterupdate(mshtml.IHTMLEventObj e)
        {
        }

        // 5. beforeactivate
        public bool onbeforeactivate(mshtml.IHTMLEventObj e)
        {
            // Each bool-returning handler in this class returns true, which leaves the browser's
            // default processing in place; returning false from one of them would cancel that
            // event's default action, here activation.
            return true;
        }

        // 6. beforedeactivate
        public bool onbeforedeactivate(mshtml.IHTMLEventObj e)
        {
            // Returning true lets focus leave the current element as usual.
            return true;
        }

        // 7. beforeeditfocus
        public void onbeforeeditfocus(mshtml.IHTMLEventObj e)
        {
        }

        // 8. beforeupdate
        public bool onbeforeupdate(mshtml.IHTMLEventObj e)
        {
            // Returning true lets the pending data update go ahead.
            return true;
        }

        // 9. cellchange
        public void oncellchange(mshtml.IHTMLEventObj e)
        {
        }

        // 10. click
        public bool onclick(mshtml.IHTMLEventObj e)
        {
            // Returning true passes clicks, including link navigation, through unchanged.
            return true;
        }

        // 11. contextmenu
        public bool oncontextmenu(mshtml.IHTMLEventObj e)
        {
            // Returning true keeps the browser's own context menu; returning false instead would
            // suppress it.
            return true;
        }

        // 12. controlselect
        public bool oncontrolselect(mshtml.IHTMLEventObj e)
        {
            // Returning true allows a control such as an image or table to be selected.
            return true;
        }

        // 13. dataavailable
        public void ondataavailable(mshtml.IHTMLEventObj e)
        {
        }

        // 14. datasetchanged
        public void ondatasetchanged(mshtml.IHTMLEventObj e)
        {
        }

        // 15. datasetcomplete
        public void ondatasetcomplete(mshtml.IHTMLEventObj e)
        {
        }

        // 16. dblclick
        public bool ondblclick(mshtml.IHTMLEventObj e)
        {
            // Returning true keeps double-click behaviour, such as selecting a word, unchanged.
            return true;
        }

        // 17. deactivate
        public void ondeactivate(mshtml.IHTMLEventObj e)
        {
        }

        // 18. dragstart
        public bool ondragstart(mshtml.IHTMLEventObj e)
        {
            // Returning true allows dragging to begin.
            return true;
        }

        // 19. errorupdate
        public bool onerrorupdate(mshtml.IHTMLEventObj e)
        {
            // Returning true leaves the update-error event to its default handling.
            return true;
        }

        // 20. focusin
        public void onfocusin(mshtml.IHTMLEventObj e)
        {
        }

        // 21. focusout
        public void onfocusout(mshtml.IHTMLEventObj e)
        {
        }

        // 22. help
        public bool onhelp(mshtml.IHTMLEventObj e)
        {
            // Returning true keeps the browser's default help behaviour.
            return true;
        }
        // 23. keydown
        public void onkeydown(mshtml.IHTMLEventObj e)
        {
        }

        // 24. keypress
        public bool onkeypress(mshtml.IHTMLEventObj e)
        {
            // Returning true means typed characters reach the document.
            return true;
        }

        // 25. keyup
        public void onkeyup(mshtml.IHTMLEventObj e)
        {
            // Keyup is the only event this class passes on to the sink; with a null sink it is
            // dropped and nothing is thrown here.
            if (_handlers != null)
                _handlers.onkeyup(e);
        }

        // 26. mousedown
        public void onmousedown(mshtml.IHTMLEventObj e)
        {
        }

        // 27. mousemove
        public void onmousemove(mshtml.IHTMLEventObj e)
        {
        }

        // 28. mouseout
        public void onmouseout(mshtml.IHTMLEventObj e)
        {
        }

        // 29. mouseover
        public void onmouseover(mshtml.IHTMLEventObj e)
        {
        }

        // 30. mouseup
        public void onmouseup(mshtml.IHTMLEventObj e)
        {
        }

        // 31. mousewheel
        public bool onmousewheel(mshtml.IHTMLEventObj e)
        {
            // Returning true keeps normal wheel scrolling.
            return true;
        }

        // 32. propertychange
        public void onpropertychange(mshtml.IHTMLEventObj e)
        {
        }

        // 33. readystatechange
        public void onreadystatechange(mshtml.IHTMLEventObj e)
        {
        }

        // 34. rowenter
        public void onrowenter(mshtml.IHTMLEventObj e)
        {
        }

        // 35. rowexit
        public bool onrowexit(mshtml.IHTMLEventObj e)
        {
            // Returning true lets the row exit proceed.
            return true;
        }

        // 36. rowsdelete
        public void onrowsdelete(mshtml.IHTMLEventObj e)
        {
        }

        // 37. rowsinserted
        public void onrowsinserted(mshtml.IHTMLEventObj e)
        {
        }

        // 38. selectionchange
        public void onselectionchange(mshtml.IHTMLEventObj e)
        {
        }

        // 39. selectstart
        public bool onselectstart(mshtml.IHTMLEventObj e)
        {
            // Returning true allows a text selection to start.
            return true;
        }
        // 40. stop
        public bool onstop(mshtml.IHTMLEventObj e)
        {
            // Returning true leaves the stop event to its default handling.
            return true;
        }
    }
}
