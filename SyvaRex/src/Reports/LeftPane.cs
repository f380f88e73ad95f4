/*
 * A left-hand tree pane for the Reports state, holding a single "Inbound - Summary" node. A left
 * click passes a ReportsStub with that text to the current UI state's DoEdit. The text matches the
 * case that ReportsWizardPage.Update handles. The mouse handlers show a hand cursor only over
 * nodes. Clicks select a node only for a moment and then restore the previous selection, so the
 * highlight does not stay on the clicked node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Components;
using SyvaRex.Helpers;
using SyvaRex.Reports.HelperTypes;
using SyvaRex.Resources;
using SyvaRex.State;


namespace SyvaRex.Reports
{
    [StateItem(Place = StateItemPlace.LeftPane, State = "Reports")]
    public partial class LeftPane : BaseLeftPane, IStateObject
    {
        /// <summary>
        /// This constructor builds the tree but sets no services. Clicking a node needs
        /// _stateService, which only the provider constructor assigns.
        /// </summary>
        public LeftPane()
        {
            InitializeComponent();

            InitMainTreeView();

            // Double buffering with all painting done in WM_PAINT reduces flicker while the cursor
            // and highlight change.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
        public LeftPane(IServiceProvider provider)
            : this()
        {
            _serviceProvider = provider;
            _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
        }
        #region IStateObject Members

        public void Activate(bool restore)
        {
            Visible = true;
        }

        public void Deactivate()
        {
            Hide();
        }

        public bool IsChanged()
        {
            return false;
        }

        #endregion
        #region Source methods
        private void InitMainTreeView()
        {
            // The list holds a single image, so every node shows it through the default image
            // index 0.
            ImageList images = new ImageList();
            images.TransparentColor = Color.Black;
            images.Images.Add(Images.TreeReport);

            mainTreeView.ImageList = images;
            mainTreeView.Nodes.Clear();
            mainTreeView.BeginUpdate();
            // The node text is also the key that the click handler and ReportsWizardPage.Update
            // compare against. Renaming it means changing all three.
            TreeNode mailboxesReportNode = mainTreeView.Nodes.Add("Inbound - Summary");
            
            mainTreeView.EndUpdate();
         }

        #endregion
        #region Events Handlers
        private void mainTreeView_MouseLeave(object sender, EventArgs e)
        {
            mainTreeView.Cursor = Cursors.Default;
        }
        private void mainTreeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            mainTreeView.Cursor = e.Node == null ? Cursors.Default : Cursors.Hand;
        }

        /// <summary>
        /// NodeMouseHover fires only once per node, so MouseMove also checks the point to switch
        /// back to the default cursor between and below nodes.
        /// </summary>
        private void mainTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            mainTreeView.Cursor = mainTreeView.GetNodeAt(e.X, e.Y) == null ? Cursors.Default : Cursors.Hand;
        }

        private void mainTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node while its context menu is open and restores the
            // earlier selection when the menu hides.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode selectedNode = mainTreeView.SelectedNode;
                mainTreeView.SelectedNode = e.Node;
                if (e.Node.ContextMenuStrip != null)
                {
                    e.Node.ContextMenuStrip.Show();
                    e.Node.ContextMenuStrip.VisibleChanged += delegate(object sender1, System.EventArgs e1)
                    {
                        if (!e.Node.ContextMenuStrip.Visible)
                        {
                            mainTreeView.SelectedNode = selectedNode;
                        }
                    };
                }
            }
            else
            {
                if (e.Node != null)
                {
                    TreeNode selectedNode = mainTreeView.SelectedNode;
                    // The node is selected only while DoEdit runs. The earlier selection, which
                    // may be null, is restored right after.
                    mainTreeView.SelectedNode = e.Node;

                    if (mainTreeView.SelectedNode.Text == "Inbound - Summary")
                    {
                        _stateService.CurrentState.DoEdit(new ReportsStub("Inbound - Summary"));
                    }
                    
                    mainTreeView.SelectedNode = selectedNode;
                }
            }
        }
        #endregion
        #region Service methods
        /// <summary>
        /// Removes the first node whose Tag equals obj; nothing happens when no node matches.
        /// </summary>
        private void GUIDeleter(object obj)
        {
            TreeNode node = FindNode(obj);
            if (node != null)
            {
                node.Remove();
            }
        }

        private TreeNode FindNode(object obj)
        {
            TreeNode result = null;

            foreach (TreeNode node in mainTreeView.Nodes)
            {
                TreeNode tnode = FindInNode(node, obj);
                if (tnode != null)
                {
                    result = tnode;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Searches depth first, testing a node before its children and returning the first match.
        /// Nodes without a Tag, such as the report node, never match, and a null obj always returns
        /// null.
        /// </summary>
        private TreeNode FindInNode(TreeNode node, object obj)
        {
            if (node == null || obj == null) return null;

            if (node.Tag != null && node.Tag.Equals(obj)) return node;

            TreeNode result = null;

            foreach (TreeNode childNode in node.Nodes)
            {
                TreeNode tnode = FindInNode(childNode, obj);
                if (tnode != null)
                {
                    result = tnode;
                    break;
                }
            }

            return result;
        }
        #endregion
    }
}
