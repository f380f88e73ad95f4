/*
 * One row of a filter builder. A drop-down sets how the row joins the rows before it, or for the
 * first row whether it holds one filter or a group. A middle panel holds either a single
 * FilterControl or a nested FilterLayoutPanel group, and a delete button sits on the right.
 * _contentIsGroup records which of the two content objects is live, and
 * GetSearchBlock/SetSearchBlock convert between that state and a BlockCompositeElem. Edits,
 * operator text changes and nested changes are all forwarded as ControlChangeState, and swapping
 * between single and group content also raises ContentResized.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Rensalio.PopMonger;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Filters.Enum;

namespace SyvaRex.PopMonger.FilterControl.HelperTypes {
    public partial class CombineFilterControl : UserControl {
        public event EventHandler<NextFilterControlEventArgs> DeleteControl;
        public event EventHandler ControlChangeState;
        public event EventHandler ContentResized;

        /// <summary>
        /// _content is the live editor only while _contentIsGroup is false, and _contentPanel only
        /// while it is true; CreateGroup and RemoveGroup keep the flag and the panel's children in
        /// step.
        /// </summary>
        private FilterControl _content;
        private FilterLayoutPanel _contentPanel;
        private bool _contentIsGroup;
        /// <summary>
        /// The first row has no join operator, so GetSearchBlock reports SearchOperation.None for
        /// it.
        /// </summary>
        private bool _isFirstElement;

        public CombineFilterControl()
            : this( false ) {
        }

        /// <summary>
        /// The single-filter content is built first, so every row starts in simple mode;
        /// IsFirstElement then chooses which menu items are offered.
        /// </summary>
        public CombineFilterControl( bool firstElement ) {
            InitializeComponent();

            _content = new FilterControl();
            _content.ControlChangeState += FilterChanged;
            _content.SetDefault();

            filterPanel.Controls.Add( _content );

            IsFirstElement = firstElement;
        }

        /// <summary>
        /// The first row gets a disabled delete button, a blank label rotated 90 degrees with a
        /// 12-pixel left margin, and only GROUP and SINGLE. Other rows start at AND and offer AND,
        /// OR, GROUP AND and GROUP OR.
        /// </summary>
        private bool IsFirstElement {
            set {
                _isFirstElement = value;

                tlDelete.Enabled = !value;
                // Changing Text fires tlOperation_TextChanged, which raises ControlChangeState;
                // during construction no outside handler is attached yet.
                tlOperation.Text = value ? " " : "AND";
                if( value ) {
                    tlOperation.Margin = new Padding( 12, tlOperation.Margin.Top, tlOperation.Margin.Right, tlOperation.Margin.Bottom );
                    tlOperation.TextDirection = ToolStripTextDirection.Vertical90;
                }

                tbAND.Visible = !value;
                tbOR.Visible = !value;
                tbGroupAnd.Visible = !value;
                tbGroupOR.Visible = !value;
                tbGroup.Visible = value;
                tbSingle.Visible = value;
            }
        }

        public BlockCompositeElem GetSearchBlock() {
            BlockCompositeElem result;

            if( !_contentIsGroup ) {
                var search = _content.GetSearchBlock();
                result = new BlockCompositeElem( search );
            } else {
                var contant = _contentPanel.GetCompositeContant();
                result = new BlockCompositeElem( contant );
            }
            // Trim strips padding such as the leading space in " AND" before the text is parsed
            // into an operation.
            result.SearchOperation = _isFirstElement ?
                SearchOperation.None : Pop3MongerHelper.DetectSearchOperation( tlOperation.Text.Trim() );
            return result;
        }

        public void SetSearchBlock( BlockCompositeElem elem ) {
            if( !_isFirstElement ) {
                // Only rows after the first take the stored operator, so the first row keeps its
                // blank label.
                tlOperation.Text = Pop3MongerHelper.DetectSearchOperation( elem.SearchOperation );
            }
            switch( elem.BlockType ) {
                case BlockType.Simple:
                    _content.SetSearchBlock( elem.Block );
                    break;
                // A composite block replaces the content with a new group and fills it; the row's
                // height changes, so ContentResized follows.
                case BlockType.Composite:
                    var panel = CreateGroup();
                    panel.UpdateContent( elem.Composite );
                    OnContentResized();
                    break;
            }
        }

        /// <summary>
        /// The delete strip holds only tlDelete, so any item click asks the owner to remove this
        /// row and then reports a state change.
        /// </summary>
        private void TsDeleteItemOnClick( object sender, ToolStripItemClickedEventArgs e ) {
            OnDeleteControl( this );
            OnControlStateChange();
        }

        private void OnDeleteControl( CombineFilterControl control ) {
            var handler = DeleteControl;
            if( handler != null ) {
                handler( this, new NextFilterControlEventArgs( this ) );
            }
        }

        private void OnControlStateChange() {
            var handler = ControlChangeState;
            if( handler != null ) {
                handler( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Choosing plain AND or OR while a group is shown discards the group and its filters and
        /// puts a fresh default filter in their place.
        /// </summary>
        private void ANDOnClick( object sender, EventArgs e ) {
            tlOperation.Text = "AND";

            if( _contentIsGroup ) {
                RemoveGroup();
                OnContentResized();
                OnControlStateChange();
            }
        }

        /// <summary>
        /// The old group panel is removed from view, and the new FilterControl is subscribed so its
        /// edits keep propagating.
        /// </summary>
        private void RemoveGroup() {
            filterPanel.BorderStyle = BorderStyle.None;
            _contentIsGroup = false;
            filterPanel.Controls.Clear();

            _content = new FilterControl();
            _content.SetDefault();
            _content.ControlChangeState += FilterChanged;

            filterPanel.Controls.Add( _content );
        }

        private void OROnClick( object sender, EventArgs e ) {
            tlOperation.Text = "OR";
            if( _contentIsGroup ) {
                RemoveGroup();
                OnContentResized();
                OnControlStateChange();
            }
        }

        /// <summary>
        /// Write-only; it enables or disables the three group items together.
        /// </summary>
        public bool GroupOperationEnabled {
            set {
                tbGroupAnd.Enabled = value;
                tbGroupOR.Enabled = value;
                tbGroup.Enabled = value;
            }
        }

        public bool SimpleOperationEnabled {
            set {
                tbOR.Enabled = value;
                tbAND.Enabled = value;
            }
        }

        private void FilterChanged( object sender, EventArgs e ) {
            OnControlStateChange();
        }

        private void tlOperation_TextChanged( object sender, EventArgs e ) {
            OnControlStateChange();
        }

        /// <summary>
        /// The flag is set first, and AutoSize with a sunken border lets the panel grow with its
        /// nested rows.
        /// </summary>
        private FilterLayoutPanel CreateGroup() {
            _contentIsGroup = true;

            filterPanel.BorderStyle = BorderStyle.Fixed3D;
            filterPanel.Controls.Clear();

            var panel = CreateFilterLayoutPanel();

            filterPanel.Controls.Add( panel );
            filterPanel.AutoSize = true;

            _contentPanel = panel;
            return panel;
        }

        private FilterLayoutPanel CreateFilterLayoutPanel() {
            // The resize and nesting handlers come from the enclosing embedded FilterLayoutPanel;
            // both are null when the row isn't hosted in one.
            var panel = new FilterLayoutPanel( true, CreateResizeHandler(), CreateNestingLevelHandler() );
            panel.FlowDirection = FlowDirection.TopDown;
            panel.WrapContents = false;
            panel.Size = new System.Drawing.Size( 0, 0 );
            panel.Margin = new Padding( 0 );
            panel.AutoScroll = false;
            panel.ControlChangeState += FlowPanelControlChangeState;
            return panel;
        }

        private void FlowPanelControlChangeState( object sender, EventArgs e ) {
            OnControlStateChange();
        }

        private ResizeHandler CreateResizeHandler() {
            var parent = ParentEmbeddedPanel;
            return parent != null ? new ResizeHandler( parent ) : null;
        }

        /// <summary>
        /// Parent is read when a group is created, so the handlers bind to whichever panel hosts
        /// the row at that moment.
        /// </summary>
        private FilterLayoutPanel ParentEmbeddedPanel {
            get {
                var parentPanel = ParentPanel;
                return parentPanel != null && parentPanel.Embedded ? parentPanel : null;
            }
        }

        private FilterLayoutPanel ParentPanel {
            get {
                return Parent as FilterLayoutPanel;
            }
        }

        private NestingLevelHandler CreateNestingLevelHandler() {
            var parent = ParentEmbeddedPanel;
            return parent != null ? new NestingLevelHandler( parent ) : null;
        }

        /// <summary>
        /// If a group already exists, only the operator changes. When the text differs, this raises
        /// one ControlChangeState here and another through TextChanged.
        /// </summary>
        private void TbGroupAndOnClick( object sender, EventArgs e ) {
            if( !_contentIsGroup ) {
                var panel = CreateGroup();
                panel.SetDefaultValues();
                OnControlStateChange();
                OnContentResized();
            }
            if( tlOperation.Text != "AND" ) {
                OnControlStateChange();
            }
            tlOperation.Text = "AND";
        }

        private void GroupOROnClick( object sender, EventArgs e ) {
            if( !_contentIsGroup ) {
                var panel = CreateGroup();
                panel.SetDefaultValues();
                OnControlStateChange();
                OnContentResized();
            }
            if( tlOperation.Text != "OR" ) {
                OnControlStateChange();
            }
            tlOperation.Text = "OR";
        }

        /// <summary>
        /// GROUP and SINGLE switch only the content and leave the operator text alone, which stays
        /// blank on the first row.
        /// </summary>
        private void TbGroupOnClick( object sender, EventArgs e ) {
            if( !_contentIsGroup ) {
                var panel = CreateGroup();
                panel.SetDefaultValues();
                OnControlStateChange();
                OnContentResized();
            }
        }

        private void TbSingleOnClick( object sender, EventArgs e ) {
            if( _contentIsGroup ) {
                RemoveGroup();
                OnControlStateChange();
                OnContentResized();
            }
        }

        private void OnContentResized() {
            var handler = ContentResized;
            if( handler != null ) {
                // The event args are null rather than EventArgs.Empty, so handlers must not
                // dereference them.
                handler( this, null );
            }
        }

        /// <summary>
        /// Shows the operator label followed by whichever content is currently live.
        /// </summary>
        public override string ToString() {
            var sb = new StringBuilder( "CombineControl: " + tlOperation.Text + " " );
            if( _contentIsGroup ) {
                sb.Append( _contentPanel.ToString() );
            } else {
                sb.Append( _content.ToString() );
            }
            return sb.ToString();
        }
    }
}
