/*
 * Stands in for the Internet Explorer based HTML editor control (it hosts IE's editing document,
 * which Linux lacks). This one is a plain WinForms control that edits the HTML source in a text
 * box and shows the text of that HTML on a second tab. Key-ups of the source box reach the control
 * through HandleWebBrowserDHTMLEvents, as the document events did.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.ConsultingServices.HtmlEditor
{
    public class HtmlEditorControl : UserControl, IWebBrowserHandlers
    {
        #region Variables

        private TabControl _tabs;
        private TabPage _htmlTab;
        private TabPage _textTab;
        private TextBox _source;
        private TextBox _text;

        private HandleWebBrowserDHTMLEvents _events;
        private string _plainText = "";

        #endregion

        #region Events

        /// <summary>
        /// raised when the user changes the document
        /// </summary>
        public event EventHandler ControlChanged;

        /// <summary>
        /// raised when the text of the document changes
        /// </summary>
        public event EventHandler PlainTextChanged;

        #endregion

        #region ctor

        public HtmlEditorControl()
        {
            InitializeComponent();
            _events = new HandleWebBrowserDHTMLEvents(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// gets or sets the HTML of the document
        /// </summary>
        [DefaultValue("")]
        public string InnerHtml
        {
            get { return _source.Text; }
            set { _source.Text = value == null ? "" : value; }
        }

        /// <summary>
        /// gets or sets the text of the document; setting it replaces the document by that text
        /// </summary>
        [DefaultValue("")]
        public string InnerText
        {
            get { return HtmlToText(_source.Text); }
            set { _source.Text = value == null ? "" : System.Net.WebUtility.HtmlEncode(value).Replace("\r\n", "<br>").Replace("\n", "<br>"); }
        }

        /// <summary>
        /// gets the text of the document as the text tab shows it
        /// </summary>
        [Browsable(false)]
        public string PlainText
        {
            get { return _plainText; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// brings the text of the document up to date with its HTML
        /// </summary>
        public void UpdateHTML()
        {
            UpdatePlainText();
        }

        /// <summary>
        /// empties the document
        /// </summary>
        public void ClearHTML()
        {
            _source.Clear();
            UpdatePlainText();
        }

        /// <summary>
        /// shows the HTML tab
        /// </summary>
        public void SelectHtmlTab()
        {
            _tabs.SelectedTab = _htmlTab;
        }

        public void onkeyup(mshtml.IHTMLEventObj e)
        {
            OnControlChanged();
        }

        private void OnControlChanged()
        {
            EventHandler handler = ControlChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void UpdatePlainText()
        {
            string text = HtmlToText(_source.Text);
            if (text == _plainText)
                return;
            _plainText = text;
            _text.Text = text;
            EventHandler handler = PlainTextChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// the text of an HTML fragment: no scripts, styles or tags, block ends as line breaks, entities decoded
        /// </summary>
        private static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return "";
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<!--.*?-->", "", RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|tr|li|h[1-6])\s*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = System.Net.WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t]*\r\n[ \t]*", "\r\n");
            return text.Trim();
        }

        private void source_TextChanged(object sender, EventArgs e)
        {
            UpdatePlainText();
        }

        private void source_KeyUp(object sender, KeyEventArgs e)
        {
            _events.onkeyup(new KeyEventObj("keyup", e.KeyValue));
        }

        #endregion

        #region Event object

        private class KeyEventObj : mshtml.IHTMLEventObj
        {
            private string _type;
            private int _keyCode;

            public KeyEventObj(string type, int keyCode)
            {
                _type = type;
                _keyCode = keyCode;
            }

            public string type
            {
                get { return _type; }
            }

            public int keyCode
            {
                get { return _keyCode; }
            }
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._tabs = new TabControl();
            this._htmlTab = new TabPage();
            this._textTab = new TabPage();
            this._source = new TextBox();
            this._text = new TextBox();
            this._tabs.SuspendLayout();
            this._htmlTab.SuspendLayout();
            this._textTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabs
            // 
            this._tabs.Alignment = TabAlignment.Bottom;
            this._tabs.Controls.Add(this._htmlTab);
            this._tabs.Controls.Add(this._textTab);
            this._tabs.Dock = DockStyle.Fill;
            this._tabs.Name = "_tabs";
            // 
            // _htmlTab
            // 
            this._htmlTab.Controls.Add(this._source);
            this._htmlTab.Name = "_htmlTab";
            this._htmlTab.Text = "HTML";
            this._htmlTab.UseVisualStyleBackColor = true;
            // 
            // _textTab
            // 
            this._textTab.Controls.Add(this._text);
            this._textTab.Name = "_textTab";
            this._textTab.Text = "Text";
            this._textTab.UseVisualStyleBackColor = true;
            // 
            // _source
            // 
            this._source.AcceptsReturn = true;
            this._source.AcceptsTab = true;
            this._source.Dock = DockStyle.Fill;
            this._source.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this._source.Multiline = true;
            this._source.Name = "_source";
            this._source.ScrollBars = ScrollBars.Both;
            this._source.WordWrap = false;
            this._source.TextChanged += new EventHandler(this.source_TextChanged);
            this._source.KeyUp += new KeyEventHandler(this.source_KeyUp);
            // 
            // _text
            // 
            this._text.Dock = DockStyle.Fill;
            this._text.Multiline = true;
            this._text.Name = "_text";
            this._text.ReadOnly = true;
            this._text.ScrollBars = ScrollBars.Both;
            // 
            // HtmlEditorControl
            // 
            this.Controls.Add(this._tabs);
            this.Name = "HtmlEditorControl";
            this._tabs.ResumeLayout(false);
            this._htmlTab.ResumeLayout(false);
            this._htmlTab.PerformLayout();
            this._textTab.ResumeLayout(false);
            this._textTab.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
