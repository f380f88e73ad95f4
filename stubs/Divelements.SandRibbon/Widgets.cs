/*
 * Stand-in for the commercial Divelements.SandRibbon library (not available here): the widgets.
 * WidgetBase carries text, image, tool tip and the Activate event; Button and MainMenuItem are the
 * two kinds 011 creates. Changes of a widget are reported to whatever draws it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// Where a button's text goes: under its image (Underneath, ImageAbove) or beside it.
    /// </summary>
    public enum TextContentRelation
    {
        Underneath,
        ImageAbove,
        ElementBeforeContent,
        SmallIconOverflowsToText
    }

    public class SuperToolTip
    {
        private string _title = "";
        private string _description = "";
        private Image _image;
        private bool _showHelp;

        public SuperToolTip(string title)
        {
            _title = title ?? "";
        }

        public SuperToolTip(string title, string description, Image image, bool showHelp)
        {
            _title = title ?? "";
            _description = description ?? "";
            _image = image;
            _showHelp = showHelp;
        }

        public string Title
        {
            get { return _title; }
            set { _title = value ?? ""; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value ?? ""; }
        }

        /// <summary>
        /// Text shown in a plain tool tip: the title, then the description on its own line.
        /// </summary>
        internal string ToolTipText
        {
            get
            {
                if (_description.Length == 0)
                {
                    return _title;
                }
                if (_title.Length == 0)
                {
                    return _description;
                }
                return _title + Environment.NewLine + _description;
            }
        }
    }

    [ToolboxItem(false)]
    public class WidgetBase : Component
    {
        private string _text = "";
        private Image _image;
        private bool _enabled = true;
        private SuperToolTip _toolTip;
        private Guid _guid = Guid.Empty;

        public event EventHandler Activate;

        /// <summary>
        /// Raised when anything shown of the widget changes.
        /// </summary>
        internal event EventHandler Changed;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                OnChanged();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                OnChanged();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnChanged();
            }
        }

        public SuperToolTip ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                OnChanged();
            }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Runs the widget's command as a click on it does; nothing happens while it is disabled.
        /// </summary>
        public void PerformClick()
        {
            if (_enabled)
            {
                OnActivate(EventArgs.Empty);
            }
        }

        protected virtual void OnActivate(EventArgs e)
        {
            EventHandler handler = Activate;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text without the '&amp;' mnemonic marks.
        /// </summary>
        internal string PlainText
        {
            get { return _text.Replace("&", ""); }
        }
    }

    public class Button : WidgetBase
    {
        private TextContentRelation _textContentRelation = TextContentRelation.ImageAbove;

        public TextContentRelation TextContentRelation
        {
            get { return _textContentRelation; }
            set { _textContentRelation = value; }
        }

        /// <summary>
        /// True when the text goes under the image.
        /// </summary>
        internal bool TextUnderneath
        {
            get { return _textContentRelation == TextContentRelation.Underneath || _textContentRelation == TextContentRelation.ImageAbove; }
        }
    }

    public class MainMenuItem : WidgetBase
    {
        private string _quickAccessKey = "";

        public string QuickAccessKey
        {
            get { return _quickAccessKey; }
            set { _quickAccessKey = value ?? ""; }
        }
    }

    /// <summary>
    /// A list of widgets that tells its owner when it changes.
    /// </summary>
    public class WidgetCollection : Collection<WidgetBase>
    {
        internal event EventHandler Changed;

        public void AddRange(WidgetBase[] widgets)
        {
            foreach (WidgetBase widget in widgets)
            {
                Items.Add(widget);
            }
            OnChanged();
        }

        protected override void InsertItem(int index, WidgetBase item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, WidgetBase item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
