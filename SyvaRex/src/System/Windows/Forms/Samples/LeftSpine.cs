/*
 * The left side of the main window: a caption naming the section shown, the section's own left
 * pane, and a stack of section buttons at the foot. A click on a button raises ItemClicked with
 * the button, whose Tag is the state name; ClickLeftPanel only marks a section as shown, the
 * panes themselves come and go with the state service.
 */
using System.Collections.Generic;
using System.Drawing;
using SyvaRex.Components;

namespace System.Windows.Forms.Samples
{
    public class LeftSpine : UserControl
    {
        private IServiceProvider _serviceProvider;
        private Label _header;
        private Panel _content;
        private Panel _stackPanel;
        private OverflowStackStrip _stackStrip;
        private AreaHeaderStyle _headerStyle = AreaHeaderStyle.Large;
        private Dictionary<string, ToolStripButton> _buttons = new Dictionary<string, ToolStripButton>();

        public event ToolStripItemClickedEventHandler ItemClicked;

        public LeftSpine(IServiceProvider provider)
        {
            _serviceProvider = provider;
            InitializeComponent();
        }

        /// <summary>
        /// Size of the caption above the left pane.
        /// </summary>
        public AreaHeaderStyle HeaderStyle
        {
            get { return _headerStyle; }
            set
            {
                _headerStyle = value;
                _header.Font = new Font(Font.FontFamily, value == AreaHeaderStyle.Large ? 12F : 9F, FontStyle.Bold);
                _header.Height = value == AreaHeaderStyle.Large ? 28 : 20;
            }
        }

        /// <summary>
        /// The caption of the section shown.
        /// </summary>
        public string HeaderText
        {
            get { return _header.Text; }
        }

        /// <summary>
        /// Adds the button of a section; name is the state it stands for.
        /// </summary>
        public void AddItem(string name, string text, Image image)
        {
            ToolStripButton button = _stackStrip.AddStackButton(string.IsNullOrEmpty(text) ? name : text, image, name);
            button.Click += new EventHandler(OnStackButtonClick);
            _buttons[name] = button;
            _stackPanel.Height = _stackStrip.StackHeight;
        }

        /// <summary>
        /// Adds a section's left pane.
        /// </summary>
        public void AddChild(Control child)
        {
            child.Dock = DockStyle.Fill;
            _content.Controls.Add(child);
        }

        /// <summary>
        /// Marks the section name as the one shown.
        /// </summary>
        public void ClickLeftPanel(string name)
        {
            ToolStripButton button;
            if (!_buttons.TryGetValue(name, out button))
            {
                return;
            }
            _stackStrip.UncheckAll();
            button.Checked = true;
            _header.Text = button.Text;
        }

        private void OnStackPanelResize(object sender, EventArgs e)
        {
            _stackStrip.Width = _stackPanel.ClientSize.Width;
        }

        /// <summary>
        /// A click on a section button (by the mouse or PerformClick) marks the section and raises
        /// ItemClicked.
        /// </summary>
        private void OnStackButtonClick(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            ClickLeftPanel(item.Tag.ToString());
            ToolStripItemClickedEventHandler handler = ItemClicked;
            if (handler != null)
            {
                handler(this, new ToolStripItemClickedEventArgs(item));
            }
        }

        private void InitializeComponent()
        {
            this._header = new System.Windows.Forms.Label();
            this._content = new System.Windows.Forms.Panel();
            this._stackPanel = new System.Windows.Forms.Panel();
            this._stackStrip = new SyvaRex.Components.OverflowStackStrip();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.BackColor = System.Drawing.SystemColors.ControlDark;
            this._header.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this._header.Height = 28;
            this._header.Name = "_header";
            this._header.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this._header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _content
            // 
            this._content.Dock = System.Windows.Forms.DockStyle.Fill;
            this._content.Name = "_content";
            // 
            // _stackStrip
            // 
            this._stackStrip.Name = "_stackStrip";
            this._stackStrip.TabStop = false;
            // 
            // _stackPanel
            // 
            this._stackPanel.Controls.Add(this._stackStrip);
            this._stackPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._stackPanel.Height = 0;
            this._stackPanel.Name = "_stackPanel";
            this._stackPanel.Resize += new System.EventHandler(this.OnStackPanelResize);
            // 
            // LeftSpine
            // 
            this.Controls.Add(this._content);
            this.Controls.Add(this._stackPanel);
            this.Controls.Add(this._header);
            this.Name = "LeftSpine";
            this.ResumeLayout(false);
        }
    }
}
