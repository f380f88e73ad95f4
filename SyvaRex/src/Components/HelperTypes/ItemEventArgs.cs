using System;

namespace SyvaRex.Components.HelperTypes
{
    /// <summary>
    /// Tells which item a page or pane selected, and optionally the path of the item in the tree.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        private object _item;
        private string _path;

        public ItemEventArgs(object item)
            : this(item, null)
        {
        }

        public ItemEventArgs(object item, string path)
        {
            _item = item;
            _path = path;
        }

        /// <summary>
        /// Gets the selected item; null means nothing is selected.
        /// </summary>
        public object Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the path of the selected item, or null when the caller gave none.
        /// </summary>
        public string Path
        {
            get { return _path; }
        }
    }
}
