using System.Collections.Generic;
using Divelements.SandRibbon;

namespace SyvaRex.Components
{
    /// <summary>
    /// What a wizard page tells the WizardControl when it is activated: its name and caption in the
    /// navigation path, the state of the Back, Next and Apply buttons, the ribbon tab and chunks it
    /// shows, its help page, the items before it in the path (BackItems) and the commands of its
    /// own path item. A WizardPageInfo in BackItems is one item of the path: Name is the page to go
    /// to, Tag the object it is shown with.
    /// </summary>
    public class WizardPageInfo
    {
        private string _name = "";
        private string _displayName = "";
        private object _tag;
        private CommandType _commandType = CommandType.Add;
        private PathItemType _pathType = PathItemType.NotWizard;

        private bool _canBack;
        private bool _canNext;
        private bool _canApply;
        private bool _visibleBack = true;
        private bool _visibleNext = true;
        private bool _visibleApply = true;
        private bool _focusAfterActivate = true;

        private string _tabName = "";
        private string _onlineHelp = "";

        private List<RibbonChunk> _chunks = new List<RibbonChunk>();
        private List<WizardPageInfo> _backItems = new List<WizardPageInfo>();
        private List<CommandWraper> _commands = new List<CommandWraper>();

        public WizardPageInfo(string name, string displayName)
        {
            _name = name;
            _displayName = displayName;
        }

        public WizardPageInfo(string name, string displayName, object tag, CommandType commandType)
            : this(name, displayName)
        {
            _tag = tag;
            _commandType = commandType;
        }

        public WizardPageInfo(string name, string displayName, PathItemType pathType, object tag, CommandType commandType)
            : this(name, displayName, tag, commandType)
        {
            _pathType = pathType;
        }

        #region Path item

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// The object the page is shown with when the path item is clicked.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Add: the page is set with Tag as the wizard's CurrentObject; View: Tag is edited.
        /// </summary>
        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public PathItemType PathType
        {
            get { return _pathType; }
            set { _pathType = value; }
        }

        public List<WizardPageInfo> BackItems
        {
            get { return _backItems; }
        }

        public List<CommandWraper> Commands
        {
            get { return _commands; }
        }

        #endregion

        #region Buttons

        public bool CanBack
        {
            get { return _canBack; }
            set { _canBack = value; }
        }

        public bool CanNext
        {
            get { return _canNext; }
            set { _canNext = value; }
        }

        public bool CanApply
        {
            get { return _canApply; }
            set { _canApply = value; }
        }

        public bool VisibleBack
        {
            get { return _visibleBack; }
            set { _visibleBack = value; }
        }

        public bool VisibleNext
        {
            get { return _visibleNext; }
            set { _visibleNext = value; }
        }

        public bool VisibleApply
        {
            get { return _visibleApply; }
            set { _visibleApply = value; }
        }

        /// <summary>
        /// Whether the page takes the focus once it is shown.
        /// </summary>
        public bool FocusAfterActivate
        {
            get { return _focusAfterActivate; }
            set { _focusAfterActivate = value; }
        }

        #endregion

        #region Ribbon and help

        /// <summary>
        /// Name of the ribbon tab the page shows its chunks on.
        /// </summary>
        public string TabName
        {
            get { return _tabName; }
            set { _tabName = value; }
        }

        public List<RibbonChunk> Chunks
        {
            get { return _chunks; }
        }

        public string OnlineHelp
        {
            get { return _onlineHelp; }
            set { _onlineHelp = value; }
        }

        #endregion
    }
}
