/*
 * Stand-in for the commercial Divelements.SandRibbon library (not available here): the ribbon
 * itself, drawn with plain WinForms. A header strip holds the application menu button, one button
 * per tab and the help button; below it the selected RibbonTab shows its chunks, each chunk a
 * ToolStrip of large buttons with the chunk's caption underneath.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    public enum RibbonCustomizationType
    {
        ControlPanel
    }

    [ToolboxItem(false)]
    public class QuickAccessToolBar : Component
    {
    }

    [ToolboxItem(false)]
    public class RibbonManager : Component
    {
        private RibbonCustomizationType _customization = RibbonCustomizationType.ControlPanel;
        private Form _ownerForm;
        private Rendering.RibbonRenderer _renderer;

        public RibbonManager(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public RibbonCustomizationType Customization
        {
            get { return _customization; }
            set { _customization = value; }
        }

        public Form OwnerForm
        {
            get { return _ownerForm; }
            set { _ownerForm = value; }
        }

        public Rendering.RibbonRenderer Renderer
        {
            get { return _renderer; }
            set { _renderer = value; }
        }
    }

    /// <summary>
    /// A form that hosts a ribbon; its caption is WindowText, followed by ApplicationText when set.
    /// </summary>
    public class RibbonForm : Form
    {
        private string _applicationText = "";
        private string _windowText = "";

        public string ApplicationText
        {
            get { return _applicationText; }
            set
            {
                _applicationText = value ?? "";
                UpdateCaption();
            }
        }

        public string WindowText
        {
            get { return _windowText; }
            set
            {
                _windowText = value ?? "";
                UpdateCaption();
            }
        }

        private void UpdateCaption()
        {
            Text = _applicationText.Length == 0 ? _windowText : _windowText + " - " + _applicationText;
        }
    }

    [ToolboxItem(false)]
    public class RibbonChunk : Component
    {
        private string _text = "";
        private bool _furtherOptions;
        private bool _visible = true;
        private bool _enabled = true;
        private WidgetCollection _items = new WidgetCollection();

        internal event EventHandler Changed;

        public RibbonChunk()
        {
            _items.Changed += new EventHandler(OnItemsChanged);
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                OnItemsChanged(this, EventArgs.Empty);
            }
        }

        public bool FurtherOptions
        {
            get { return _furtherOptions; }
            set { _furtherOptions = value; }
        }

        /// <summary>
        /// A hidden chunk is not drawn on its tab.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnItemsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The buttons of a disabled chunk cannot be clicked.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnItemsChanged(this, EventArgs.Empty);
            }
        }

        public WidgetCollection Items
        {
            get { return _items; }
        }

        private void OnItemsChanged(object sender, EventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class RibbonChunkCollection : Collection<RibbonChunk>
    {
        internal event EventHandler Changed;

        public void AddRange(RibbonChunk[] chunks)
        {
            foreach (RibbonChunk chunk in chunks)
            {
                Items.Add(chunk);
            }
            OnChanged();
        }

        protected override void InsertItem(int index, RibbonChunk item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, RibbonChunk item)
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

    /// <summary>
    /// One tab of the ribbon: shows its chunks side by side.
    /// </summary>
    public class RibbonTab : Control
    {
        private RibbonManager _manager;
        private RibbonChunkCollection _chunks = new RibbonChunkCollection();
        private FlowLayoutPanel _panel = new FlowLayoutPanel();
        private List<RibbonChunk> _shownChunks = new List<RibbonChunk>();
        private Dictionary<WidgetBase, ToolStripItem> _shownWidgets = new Dictionary<WidgetBase, ToolStripItem>();
        private Dictionary<WidgetBase, RibbonChunk> _widgetChunks = new Dictionary<WidgetBase, RibbonChunk>();

        public RibbonTab()
        {
            _panel.Dock = DockStyle.Fill;
            _panel.WrapContents = false;
            _panel.AutoScroll = true;
            _panel.Padding = new Padding(2);
            Controls.Add(_panel);
            _chunks.Changed += new EventHandler(OnChunksChanged);
        }

        public RibbonManager Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        public RibbonChunkCollection Chunks
        {
            get { return _chunks; }
        }

        private void OnChunksChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        private void OnChunkChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        private void OnWidgetChanged(object sender, EventArgs e)
        {
            WidgetBase widget = sender as WidgetBase;
            ToolStripItem item;
            if (widget != null && _shownWidgets.TryGetValue(widget, out item))
            {
                ShowWidget(widget, _widgetChunks[widget], item);
            }
        }

        /// <summary>
        /// Draws the chunks anew: one group (a ToolStrip and a caption) per chunk.
        /// </summary>
        private void Rebuild()
        {
            foreach (RibbonChunk chunk in _shownChunks)
            {
                chunk.Changed -= new EventHandler(OnChunkChanged);
            }
            foreach (WidgetBase widget in _shownWidgets.Keys)
            {
                widget.Changed -= new EventHandler(OnWidgetChanged);
            }
            _shownChunks.Clear();
            _shownWidgets.Clear();
            _widgetChunks.Clear();

            _panel.SuspendLayout();
            while (_panel.Controls.Count > 0)
            {
                Control old = _panel.Controls[0];
                _panel.Controls.RemoveAt(0);
                old.Dispose();
            }

            foreach (RibbonChunk chunk in _chunks)
            {
                chunk.Changed += new EventHandler(OnChunkChanged);
                _shownChunks.Add(chunk);
                if (chunk.Visible)
                {
                    _panel.Controls.Add(CreateChunkView(chunk));
                }
            }
            _panel.ResumeLayout(true);
            // Mono lays out a strip built while its tab is hidden with stale item bounds: lay each out again once placed.
            foreach (Control group in _panel.Controls)
            {
                group.Controls[0].PerformLayout();
                group.Controls[0].Invalidate(true);
            }
        }

        private Control CreateChunkView(RibbonChunk chunk)
        {
            ToolStrip strip = new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = DockStyle.Fill;
            strip.ImageScalingSize = new Size(32, 32);
            strip.CanOverflow = false;
            strip.BackColor = SystemColors.Control;
            strip.RenderMode = ToolStripRenderMode.System;
            strip.ShowItemToolTips = true;

            foreach (WidgetBase widget in chunk.Items)
            {
                ToolStripButton button = new ToolStripButton();
                button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                Button ribbonButton = widget as Button;
                button.TextImageRelation = ribbonButton == null || ribbonButton.TextUnderneath ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                button.ImageScaling = ToolStripItemImageScaling.None;
                button.AutoToolTip = false;
                button.Tag = widget;
                button.Click += new EventHandler(OnButtonClick);
                ShowWidget(widget, chunk, button);
                widget.Changed += new EventHandler(OnWidgetChanged);
                _shownWidgets[widget] = button;
                _widgetChunks[widget] = chunk;
                strip.Items.Add(button);
            }

            Label caption = new Label();
            caption.Text = chunk.Text;
            caption.Dock = DockStyle.Bottom;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.Height = 16;
            caption.ForeColor = SystemColors.GrayText;

            Panel group = new Panel();
            group.BorderStyle = BorderStyle.FixedSingle;
            group.Margin = new Padding(2);
            group.Controls.Add(strip);
            group.Controls.Add(caption);
            // Measured from the buttons themselves: a strip not yet shown reports no width of its own.
            int itemsWidth = strip.Padding.Horizontal;
            foreach (ToolStripItem item in strip.Items)
            {
                itemsWidth += item.GetPreferredSize(Size.Empty).Width + item.Margin.Horizontal;
            }
            int width = Math.Max(itemsWidth, TextRenderer.MeasureText(chunk.Text, caption.Font).Width) + 6;
            group.Size = new Size(width, Math.Max(60, Height - 10));
            return group;
        }

        private static void ShowWidget(WidgetBase widget, RibbonChunk chunk, ToolStripItem item)
        {
            item.Text = widget.PlainText;
            item.Image = widget.Image;
            item.Enabled = widget.Enabled && chunk.Enabled;
            item.ToolTipText = widget.ToolTip == null ? widget.PlainText : widget.ToolTip.ToolTipText;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            WidgetBase widget = (sender as ToolStripItem).Tag as WidgetBase;
            if (widget != null)
            {
                widget.PerformClick();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (Control group in _panel.Controls)
            {
                group.Height = Math.Max(60, Height - 10);
            }
        }
    }

    public class Ribbon : Control
    {
        private ToolStrip _header = new ToolStrip();
        private ToolStripDropDownButton _applicationButton = new ToolStripDropDownButton();
        private ToolStripButton _helpItem = new ToolStripButton();
        private List<RibbonTab> _tabs = new List<RibbonTab>();
        private Dictionary<RibbonTab, ToolStripButton> _tabButtons = new Dictionary<RibbonTab, ToolStripButton>();
        private RibbonTab _selectedTab;
        private ApplicationMenu _applicationMenu;
        private Image _applicationImage;
        private SuperToolTip _applicationToolTip;
        private bool _allowMinimize = true;
        private bool _autoContextMenu = true;
        private RibbonManager _manager;
        private QuickAccessToolBar _toolBar;
        private Button _helpButton = new Button();

        public event EventHandler SelectedTabChanged;

        public Ribbon()
        {
            Dock = DockStyle.Top;
            Height = 120;

            _helpButton.Text = "?";
            _helpButton.ToolTip = new SuperToolTip("Help");

            _applicationButton.Text = "File";
            _applicationButton.ShowDropDownArrow = true;
            _applicationButton.DropDownOpening += new EventHandler(OnApplicationMenuOpening);
            _applicationButton.DropDown.Items.Add(new ToolStripMenuItem("(empty)"));

            _helpItem.Text = "?";
            _helpItem.Alignment = ToolStripItemAlignment.Right;
            _helpItem.AutoToolTip = false;
            _helpItem.Click += new EventHandler(OnHelpItemClick);
            _helpItem.MouseEnter += new EventHandler(OnHelpItemMouseEnter);

            _header.GripStyle = ToolStripGripStyle.Hidden;
            _header.Dock = DockStyle.Top;
            _header.RenderMode = ToolStripRenderMode.System;
            _header.ShowItemToolTips = true;
            _header.Items.Add(_applicationButton);
            _header.Items.Add(new ToolStripSeparator());
            _header.Items.Add(_helpItem);
            Controls.Add(_header);
        }

        #region Properties

        public RibbonTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab)
                {
                    return;
                }
                _selectedTab = value;
                foreach (RibbonTab tab in _tabs)
                {
                    tab.Visible = tab == value;
                    _tabButtons[tab].Checked = tab == value;
                }
                if (value != null)
                {
                    value.BringToFront();
                }
                OnSelectedTabChanged(EventArgs.Empty);
            }
        }

        public ApplicationMenu ApplicationMenu
        {
            get { return _applicationMenu; }
            set { _applicationMenu = value; }
        }

        public Image ApplicationImage
        {
            get { return _applicationImage; }
            set
            {
                _applicationImage = value;
                _applicationButton.Image = value;
            }
        }

        public SuperToolTip ApplicationToolTip
        {
            get { return _applicationToolTip; }
            set
            {
                _applicationToolTip = value;
                if (value != null && value.Title.Length > 0)
                {
                    _applicationButton.Text = value.Title;
                    _applicationButton.ToolTipText = value.Description;
                }
            }
        }

        public bool AllowMinimize
        {
            get { return _allowMinimize; }
            set { _allowMinimize = value; }
        }

        public bool AutoContextMenu
        {
            get { return _autoContextMenu; }
            set { _autoContextMenu = value; }
        }

        public RibbonManager Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        public QuickAccessToolBar ToolBar
        {
            get { return _toolBar; }
            set { _toolBar = value; }
        }

        /// <summary>
        /// The help button at the right end of the tab row.
        /// </summary>
        public Button HelpButton
        {
            get { return _helpButton; }
        }

        #endregion

        protected virtual void OnSelectedTabChanged(EventArgs e)
        {
            EventHandler handler = SelectedTabChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            RibbonTab tab = e.Control as RibbonTab;
            if (tab == null || _tabs.Contains(tab))
            {
                return;
            }
            _tabs.Add(tab);
            tab.Dock = DockStyle.Fill;

            ToolStripButton button = new ToolStripButton(tab.Text);
            button.Tag = tab;
            button.Click += new EventHandler(OnTabButtonClick);
            _tabButtons[tab] = button;
            tab.TextChanged += new EventHandler(OnTabTextChanged);
            _header.Items.Insert(_header.Items.IndexOf(_helpItem), button);

            if (_selectedTab == null)
            {
                _selectedTab = tab;
                button.Checked = true;
                tab.BringToFront();
            }
            else
            {
                tab.Visible = false;
            }
        }

        private void OnTabTextChanged(object sender, EventArgs e)
        {
            RibbonTab tab = sender as RibbonTab;
            _tabButtons[tab].Text = tab.Text;
        }

        private void OnTabButtonClick(object sender, EventArgs e)
        {
            SelectedTab = (sender as ToolStripItem).Tag as RibbonTab;
        }

        private void OnHelpItemClick(object sender, EventArgs e)
        {
            _helpButton.PerformClick();
        }

        private void OnHelpItemMouseEnter(object sender, EventArgs e)
        {
            _helpItem.ToolTipText = _helpButton.ToolTip == null ? "" : _helpButton.ToolTip.ToolTipText;
        }

        /// <summary>
        /// Fills the application menu as it opens: its items, then the recent documents.
        /// </summary>
        private void OnApplicationMenuOpening(object sender, EventArgs e)
        {
            ToolStripItemCollection items = _applicationButton.DropDown.Items;
            items.Clear();
            if (_applicationMenu == null)
            {
                return;
            }
            foreach (WidgetBase widget in _applicationMenu.Items)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(widget.Text, widget.Image);
                item.Enabled = widget.Enabled;
                item.Tag = widget;
                item.ToolTipText = widget.ToolTip == null ? "" : widget.ToolTip.ToolTipText;
                item.Click += new EventHandler(OnMenuItemClick);
                items.Add(item);
            }
            DocumentInformation[] documents = _applicationMenu.RecentDocuments.Documents;
            if (documents.Length > 0)
            {
                items.Add(new ToolStripSeparator());
                ToolStripMenuItem title = new ToolStripMenuItem("Recent Documents");
                title.Enabled = false;
                items.Add(title);
                for (int i = 0; i < documents.Length; i++)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem((i + 1) + " " + documents[i].Name);
                    item.ToolTipText = documents[i].Path;
                    item.Tag = documents[i];
                    item.Click += new EventHandler(OnRecentDocumentClick);
                    items.Add(item);
                }
            }
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            WidgetBase widget = (sender as ToolStripItem).Tag as WidgetBase;
            widget.PerformClick();
        }

        private void OnRecentDocumentClick(object sender, EventArgs e)
        {
            DocumentInformation document = (sender as ToolStripItem).Tag as DocumentInformation;
            _applicationMenu.OpenRecentDocument(document);
        }
    }
}
