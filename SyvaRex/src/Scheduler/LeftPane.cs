/*
 * Shows the scheduler tree in the left pane. It has one root node, and each added task becomes a
 * child node tagged with the task, with untagged grandchildren for its sub-tasks. A left click on
 * a node checks the right-pane wizard for unsaved changes, then either opens the scheduler page
 * (root) or edits the tagged task through the current UI state. The Delete menu item raises
 * ShedulerTaskDeleted, and the node itself is removed only when DeleteSchedulerTask is called with
 * that task. The wizard is reached by casting the service provider to SyvaRexApplication, so only
 * the provider constructor yields a working pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.Scheduler;
using SyvaRex.Components;
using SyvaRex.Scheduler.HelperTypes;
using SyvaRex.SchedulerHelper;
using SyvaRex.State;
using SyvaRex.Resources;

namespace SyvaRex.Scheduler
{
    /// <summary>
    ///<para> Provides ability to work with left pane controls and nodes</para> 
    ///<para> Provides ability to work with node context menu </para>
    /// </summary>
    [StateItem(Place = StateItemPlace.LeftPane, State = "Scheduler")]
    public partial class LeftPane : BaseLeftPane, IStateObject
    {
        #region Variables
        /// <summary>
        /// One-shot flag. The click handler sets it to refuse a selection, and
        /// mainTreeView_CancelBeforeSelect cancels the next BeforeSelect and resets it.
        /// </summary>
        private bool _cancelSelect;
        /// <summary>
        /// Node from the last right-click on a label or image that has a context menu.
        /// tsmiDelete_Click reads its Tag.
        /// </summary>
        private TreeNode _selectedNodeForMenu;
        #endregion
        #region Events
        /// <summary>
        /// Occurs after delete shedulerTask was previously called
        /// </summary>
        public event EventHandler<SchedulerTaskEventArgs> ShedulerTaskDeleted;
        #endregion

        #region ctor
        /// <summary>
        /// Creates new instanse of LeftPane class.
        /// </summary>
        public LeftPane()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it uses mainTreeView and cmsSheduler
            // created there.
            InitMainTreeView();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Creates new instanse of LeftPane class.
        /// </summary>
        /// <param name="provider">Provide an interface for services that provide other services</param>
        public LeftPane(IServiceProvider provider)
            : this()
        {
            _serviceProvider = provider;
            // The as cast leaves _stateService null when the provider returns no IUIStateService.
            // The click and delete handlers call through it.
            _stateService = provider.GetService(typeof(IUIStateService)) as IUIStateService;
        }
        #endregion

        #region IStateObject
        public void Activate(bool restore)
        {
            Visible = true;
        }

        public void Deactivate()
        {
            Visible = false;
        }

        /// <summary>
        /// Reports no unsaved changes, whatever the tree shows.
        /// </summary>
        public bool IsChanged()
        {
            return false;
        }
        #endregion


        /// <summary>
        /// Rebuilds the tree, dropping any task nodes added earlier. The root's Name,
        /// States.Inbound, is the key that AddSchedulerTask and SelectItem use to find it through
        /// Nodes[...]. The image keys registered here must match those set on task and sub-task
        /// nodes.
        /// </summary>
        public void InitMainTreeView()
        {
            ImageList imageList = new ImageList();
            imageList.TransparentColor = Color.Black;
            imageList.Images.Add("TreeMailboxesSchedule", Images.TreeMailboxesSchedule);
            imageList.Images.Add("TreeMailBoxSchedule", Images.TreeMailBoxSchedule);
            imageList.Images.Add("TreeTask", Images.TreeTask);
            mainTreeView.ImageList = imageList;

            mainTreeView.Nodes.Clear();
            mainTreeView.BeginUpdate();

            TreeNode tnSchedulerTasks = new TreeNode();

            tnSchedulerTasks.Text = States.SchedulerTasks;
            tnSchedulerTasks.Name = States.Inbound;
            tnSchedulerTasks.ImageKey = "TreeMailboxesSchedule";
            tnSchedulerTasks.SelectedImageKey = "TreeMailboxesSchedule";
            tnSchedulerTasks.ContextMenuStrip = cmsSheduler;

            mainTreeView.Nodes.Add(tnSchedulerTasks);
            mainTreeView.EndUpdate();
        }

        /// <summary>
        /// Matches by Tag.Equals, unlike FindNodeWithScheduleTask, which compares TaskID. Removing
        /// a node also removes its sub-task children.
        /// </summary>
        private void GUIDeleter(object obj)
        {
            TreeNode tn = FindNode(obj);
            if (tn != null)
            {
                tn.Remove();
            }
        }

        /// <summary>
        /// Searches each root depth-first and returns the first match, or null.
        /// </summary>
        private TreeNode FindNodeWithScheduleTask(object obj)
        {
            foreach (TreeNode treeNode in mainTreeView.Nodes)
            {
                TreeNode tn = FindInNodeScheduleTask(treeNode, obj);
                if (tn != null)
                {
                    return tn;
                }
            }
            return null;
        }

        private TreeNode FindInNodeScheduleTask(TreeNode node, object obj)
        {
            if (node == null || obj == null)
            {
                return null;
            }
            // Both the tag and obj must be SchedulerTask with equal TaskID, so a different
            // instance of the same task still matches. The untagged root and sub-task nodes never
            // match.
            if ((node.Tag != null && node.Tag is SchedulerTask && obj is SchedulerTask &&
            (node.Tag as SchedulerTask).TaskID == (obj as SchedulerTask).TaskID))
            {
                return node;
            }

            foreach (TreeNode treeNode in node.Nodes)
            {
                TreeNode tn = FindInNodeScheduleTask(treeNode, obj);
                if (tn != null)
                {
                    return tn;
                }
            }

            return null;
        }
        private TreeNode FindNode(object obj)
        {
            foreach (TreeNode treeNode in mainTreeView.Nodes)
            {
                TreeNode tn = FindInNode(treeNode, obj);
                if (tn != null)
                {
                    return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// Pre-order recursion. A null obj returns null at once, even if a node's Tag is null.
        /// </summary>
        private TreeNode FindInNode(TreeNode node, object obj)
        {
            if (node == null || obj == null)
            {
                return null;
            }
            if (node.Tag != null && node.Tag.Equals(obj))
            {
                return node;
            }

            foreach (TreeNode treeNode in node.Nodes)
            {
                TreeNode tn = FindInNode(treeNode, obj);
                if (tn != null)
                {
                    return tn;
                }
            }

            return null;
        }


        #region Actions with left pane nodes

        private void mainTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks on the expand glyph or empty row space are ignored, so expanding or
            // collapsing never starts navigation.
            var hitTestInfo = mainTreeView.HitTest(e.Location);
            if (hitTestInfo.Location != TreeViewHitTestLocations.Label && hitTestInfo.Location != TreeViewHitTestLocations.Image)
            {
                return;
            }
            // A right-click only records the node for the context menu. It leaves the selection
            // unchanged.
            if (e.Button == MouseButtons.Right)
            {
                if (e.Node.ContextMenuStrip == null)
                {
                    return;
                }
                _selectedNodeForMenu = e.Node;
                return;
            }
            if (e.Node == null)
            {
                return;
            }
            // Clicking the item the wizard already shows does nothing, so it is neither reloaded
            // nor prompted about.
            if (IsCurrentItemSelected(e.Node))
            {
                return;
            }
            // Sub-task nodes (no task tag, with a parent) are not selectable, and neither is any
            // node when the user declines to leave unsaved wizard changes. The handler is removed
            // before it is added, so it stays subscribed exactly once. It cancels the tree's own
            // selection from this click, keeping the previous node highlighted.
            if ((!(e.Node.Tag is SchedulerTask) && e.Node.Parent != null) || !IsUserApproveNextAction())
            {
                _cancelSelect = true;
                mainTreeView.BeforeSelect -= mainTreeView_CancelBeforeSelect;
                mainTreeView.BeforeSelect += mainTreeView_CancelBeforeSelect;
                return;
            }

            mainTreeView.SelectedNode = e.Node;

            // The root has no parent and opens the scheduler overview page. Task nodes are edited
            // through the current state instead.
            if (mainTreeView.SelectedNode.Parent == null)
            {

                WizardControl wizard = GetWizardControl();
                wizard.SetPage(States.Scheduler);
                return;
            }
            if (mainTreeView.SelectedNode.Tag is SchedulerTask)
            {
                _stateService.CurrentState.DoEdit(mainTreeView.SelectedNode.Tag as SchedulerTask);
            }
        }

        private void mainTreeView_CancelBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (_cancelSelect)
            {
                e.Cancel = true;
                _cancelSelect = false;
            }
        }

        private bool IsCurrentItemSelected(TreeNode node)
        {
            // Compares against the wizard's entity name. For a task node the key is Name + TaskID
            // + ProjectID; for example, "Daily", 5 and 2 give "Daily52". Other nodes use their
            // text.
            string currentItem = ((_serviceProvider as SyvaRexApplication).SchedulerUIManager).RightPane.WizardItem.WizardEntityName;
            string nodeName = node.Text;
            if (node.Tag is SchedulerTask)
            {
                SchedulerTask task = (node.Tag as SchedulerTask);
                nodeName = task.Name + task.TaskID + task.ProjectID;
            }
            return currentItem == nodeName;
        }

        /// <summary>
        /// user hovers mouse
        /// </summary>
        private void mainTreeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            mainTreeView.Cursor = (e.Node == null)
                                      ? Cursors.Default
                                      : Cursors.Hand;
        }

        /// <summary>
        /// user left mouse
        /// </summary>
        private void mainTreeView_MouseLeave(object sender, EventArgs e)
        {
            mainTreeView.Cursor = Cursors.Default;
        }

        /// <summary>
        /// user moves mouse
        /// </summary>
        private void mainTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows a hand only over a node's image or label, the same area the click handler
            // accepts.
            if (mainTreeView.GetNodeAt(e.X, e.Y) == null)
            {
                mainTreeView.Cursor = Cursors.Default;
                return;
            }
            TreeViewHitTestInfo hitTestInfo = mainTreeView.HitTest(e.Location);

            if (hitTestInfo.Location == TreeViewHitTestLocations.Image ||
                hitTestInfo.Location == TreeViewHitTestLocations.Label)
            {
                mainTreeView.Cursor = Cursors.Hand;
                return;
            }
            mainTreeView.Cursor = Cursors.Default;
        }


        public void ItemSelected(object sender, SyvaRex.Components.HelperTypes.ItemEventArgs e)
        {
            // SelectItem falls back to the root when no node holds a task with that TaskID,
            // including when the item is null or not a SchedulerTask.
            SelectItem(e.Item);
        }

        /// <summary>
        /// Deletes the node in shedulerTask when it was deleted.
        /// </summary>
        public void DeleteSchedulerTask(object sender, SchedulerTaskEventArgs e)
        {
            GUIDeleter(e.SchedulerTask);
        }


        /// <summary>
        /// The task is cast to PopMongerTask to list its sub-tasks. Each sub-task becomes an
        /// untagged child node with its hint as tooltip. There is no duplicate check, so adding the
        /// same task twice yields two nodes.
        /// </summary>
        public void AddSchedulerTask(object sender, SchedulerTaskEventArgs e)
        {
            SchedulerTask schedulerTask = e.SchedulerTask;
            if (schedulerTask == null)
            {
                return;
            }
            var tasks = (schedulerTask as PopMongerTask).GetPopMongerTasks();
            TreeNode treeNode = new TreeNode(); 
            treeNode.Text = schedulerTask.Name; 
            treeNode.Tag = schedulerTask; 
            treeNode.ImageKey = "TreeMailBoxSchedule"; 
            treeNode.SelectedImageKey = "TreeMailBoxSchedule"; 
            treeNode.ContextMenuStrip = cmsShedulerTask;

            for (int i = 0; i < tasks.Length; i++)
            {
                TreeNode childTreeNode = new TreeNode();
                childTreeNode.Text = tasks[i].TaskName;
                childTreeNode.ToolTipText = tasks[i].Hint;
                childTreeNode.ImageKey = "TreeTask";
                childTreeNode.SelectedImageKey = "TreeTask";
                treeNode.Nodes.Add(childTreeNode);
            }

            mainTreeView.BeginUpdate();
            // Finds the root by the key set in InitMainTreeView. The root is expanded after
            // EndUpdate so the new node is visible.
            mainTreeView.Nodes[States.Inbound].Nodes.Add(treeNode);
            mainTreeView.EndUpdate();
            mainTreeView.Nodes[States.Inbound].Expand();
        }
        private void SelectItem(object obj)
        {
            TreeNode treeNode = FindNodeWithScheduleTask(obj);
            mainTreeView.SelectedNode = treeNode ?? mainTreeView.Nodes[States.Inbound];
        }
        #endregion

        #region Helpers

        private bool IsUserApproveNextAction()
        {
            WizardControl wizard = GetWizardControl();
            // Proceeds when the wizard has no pending change, or when the user agrees to leave the
            // current item.
            return !wizard.IsCurrentItemChange() || UserApprove.UserAproveWizardExit(wizard.CurrentItem);
        }


        #endregion

        #region ContextMenu handlers

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            WizardControl wizard = GetWizardControl();
            if (wizard == null)
            {
                return;
            }
            // A new task needs at least one mailbox. Without one the user is told and the page is
            // not opened.
            if (!CanCreateSchedulerTask())
            {
                return;
            }
            wizard.SetPage(States.SchedulerTask);
        }

        private bool CanCreateSchedulerTask()
        {
            var uiManager = ((_serviceProvider as SyvaRexApplication).GetManager(typeof(SyvaRex.PopMongerUI.PopmongerUIManager))
            as SyvaRex.PopMongerUI.PopmongerUIManager);
            // Looks up the mailbox count through the PopMonger UI manager, which is taken from the
            // same application object as the wizard.
            if (uiManager.PopMonger.MailboxService.Mailboxes.Count == 0)
            {
                MessageBox.Show("Mailboxes not found. Add mailbox first in inbound panel.", "Information",
               MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            // The root's Tag is null, so Delete on it stops here.
            SchedulerTask schedulerTask = _selectedNodeForMenu.Tag as SchedulerTask;
            if (schedulerTask == null)
            {
                return;
            }
            if (!UserApprove.UserApproveDelete("Are you sure you want to remove schedule task?"))
            {
                return;
            }
            // Whether the deleted node is the selected one is captured before the event is raised,
            // because handlers may remove the node or change the selection. If it was selected,
            // the wizard is reset to a SchedulerStub so the deleted task is no longer open for
            // editing.
            var dellCurrentItem = (_selectedNodeForMenu == mainTreeView.SelectedNode);
            OnTaskDeleted(schedulerTask);
            if (dellCurrentItem)
            {
                _stateService.CurrentState.DoEdit(new SchedulerStub());
            }
        }

        private void cmsSheduler_Opening(object sender, CancelEventArgs e)
        {
            // Both context menus are suppressed while SchedulerChecker reports the scheduler
            // inactive.
            e.Cancel = !SchedulerChecker.IsSchedulerActive();
        }

        private void cmsShedulerTask_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = !SchedulerChecker.IsSchedulerActive();
        }

        #endregion

        #region Raise events methods
        /// <summary>
        /// Raises the shedulerTask change event
        /// </summary>
        /// <param name="task">Shedulertask instance</param>
        private void OnTaskDeleted(SchedulerTask task)
        {
            // Copying the delegate to a local means a handler unsubscribing between the null check
            // and the call cannot cause a null invocation.
            EventHandler<SchedulerTaskEventArgs> handler = ShedulerTaskDeleted;
            if (handler != null)
            {
                handler(this, new SchedulerTaskEventArgs(task));
            }
        }
        #endregion

        #region Getters
        private WizardControl GetWizardControl()
        {
            // Needs _serviceProvider to be a SyvaRexApplication. The parameterless constructor
            // leaves it null.
            return (_serviceProvider as SyvaRexApplication).SchedulerUIManager.RightPane.Wizard;
        }
        #endregion
    }
}
