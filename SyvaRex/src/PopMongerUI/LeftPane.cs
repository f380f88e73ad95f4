/*
 * Shows the mailbox configuration as a tree and turns clicks, context-menu commands and drags on
 * it into calls on the mailbox service, the wizard in the right pane and the UI state service. The
 * tree has two roots, Mailboxes and Logs. Each mailbox node holds a Tasks node, and each task node
 * holds a Filters node and an Actions node; every real node keeps its model object in Tag. Public
 * handlers such as MailboxCreated or FilterDeleted patch the tree when called, finding nodes by
 * Tag through FindNode. Context-menu handlers act on the node last right-clicked: they select it
 * for a moment and then restore the earlier selection.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.Common;
using Rensalio.Common.LicenceManager;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Events;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.ProjectSettings;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;

#endregion

namespace SyvaRex.PopMongerUI
{
    /// <summary>
    /// Marks the pane as the left-pane item of the "Inbounds" state; Activate and Deactivate below
    /// only change its visibility.
    /// </summary>
    [StateItem(Place = StateItemPlace.LeftPane, State = "Inbounds")]
    public class LeftPane : BaseLeftPane, IStateObject
    {
        /// <summary>
        /// The node whose context menu was last opened by a right-click on its label or icon. Every
        /// menu handler and Opening handler reads this field rather than SelectedNode, because the
        /// right-click handler never changes SelectedNode.
        /// </summary>
        private TreeNode _selectedNodeForMenu;

        /// <summary>
        /// These are raised by the context-menu commands through the On* helpers near the end of
        /// the class, and the pane never starts or stops a mailbox itself. The per-mailbox events
        /// carry the mailbox in MailboxEventArgs.
        /// </summary>
        public event EventHandler StopAllMailBoxes;
        public event EventHandler StartAllMailBoxes;
        public event EventHandler<MailboxEventArgs> StopMailBox;
        public event EventHandler<MailboxEventArgs> StartMailBox;

        #region Constructors

        /// <summary>
        /// Builds the designer controls first and then the image list and roots. InitMainTreeView
        /// must run after InitializeComponent because it uses mainTreeView and cmNewMailBox, which
        /// that call creates.
        /// </summary>
        public LeftPane()
        {
            InitializeComponent();
            InitMainTreeView();

            // Double buffering, with all painting done in WM_PAINT, reduces flicker when the tree
            // repaints.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Chains to the parameterless constructor, keeps the provider and resolves the UI state
        /// service. The helpers below cast the provider to the application type to reach the wizard
        /// and the mailbox service.
        /// </summary>
        public LeftPane(IServiceProvider provider) : this()
        {
            _serviceProvider = provider;
            _stateService = provider.GetService(typeof (IUIStateService)) as IUIStateService;
        }

        #endregion

        #region IStateObject

        /// <summary>
        /// The restore flag is ignored; activation only shows the pane.
        /// </summary>
        public void Activate(bool restore)
        {
            Visible = true;
        }

        public void Deactivate()
        {
            Visible = false;
        }

        /// <summary>
        /// Always false: the tree holds no edits of its own to report.
        /// </summary>
        public bool IsChanged()
        {
            return false;
        }

        #endregion

        #region GUI

        /// <summary>
        /// Fills the image list with named bitmaps and creates the two fixed roots. Image keys
        /// follow a Name_Enable and Name_Disable pattern that ChangeKey depends on; TreeLog and
        /// reload carry no suffix.
        /// </summary>
        private void InitMainTreeView()
        {
            var list = new ImageList();
            // Black pixels in the bitmaps are drawn as transparent.
            list.TransparentColor = Color.Black;
            list.Images.Add("TreeMailBoxes_Enable", Images.TreeMailBoxes);
            list.Images.Add("TreeMailBox_Enable", Images.TreeMailBox);
            list.Images.Add("TreeTasks_Enable", Images.TreeTasks);
            list.Images.Add("TreeFilters_Enable", Images.TreeFilters);
            list.Images.Add("TreeActions_Enable", Images.TreeActions);
            list.Images.Add("TreeTask_Enable", Images.TreeTask);
            list.Images.Add("TreeFilter_Enable", Images.TreeFilter);
            list.Images.Add("TreeAction_Enable", Images.TreeSettings);

            list.Images.Add("TreeMailBox_Disable", Images.TreeMailBoxDisable);
            list.Images.Add("TreeTasks_Disable", Images.TreeTasksDisabled);
            list.Images.Add("TreeFilters_Disable", Images.TreeFiltersDisable);
            list.Images.Add("TreeActions_Disable", Images.TreeActionsDisabled);
            list.Images.Add("TreeTask_Disable", Images.TreeTaskDisable);
            list.Images.Add("TreeFilter_Disable", Images.TreeFilterDisable);
            list.Images.Add("TreeAction_Disable", Images.TreeActionDisabled);
            list.Images.Add("TreeLog", Images.TreeLog);
            list.Images.Add("reload", Images.reload);
            
            mainTreeView.ImageList = list;

            // Leaves only the two roots. BeginUpdate and EndUpdate stop the tree from repainting
            // between the additions.
            mainTreeView.Nodes.Clear();
            mainTreeView.BeginUpdate();
            var mailboxesNode = new TreeNode();
            mailboxesNode.Text = "Mailboxes";
            mailboxesNode.Name = "Mailboxes";
            mailboxesNode.SelectedImageKey = "TreeMailBoxes_Enable";
            mailboxesNode.ImageKey = "TreeMailBoxes_Enable";
            // Only the Mailboxes root gets a menu, with add, check-all and stop-all commands. The
            // Logs root added next has none, so the click handler ignores right-clicks on it.
            mailboxesNode.ContextMenuStrip = cmNewMailBox;
            mainTreeView.Nodes.Add(mailboxesNode);
            mainTreeView.Nodes.Add("Logs", "Logs", "TreeLog", "TreeLog");
            mainTreeView.EndUpdate();
        }

        /// <summary>
        /// Exposes the tree control to other UI code.
        /// </summary>
        public TreeView MainTree
        {
            get { return mainTreeView; }
        }

        /// <summary>
        /// Removes every mailbox node but keeps both roots. Mailbox nodes come back only through
        /// MailboxCreated, the one caller of AddMailBoxTree.
        /// </summary>
        public void OpenProject(object sender, EventArgs e)
        {
            mainTreeView.Nodes["Mailboxes"].Nodes.Clear();
        }

        /// <summary>
        /// Builds the whole subtree for the mailbox, including its existing tasks, filters and
        /// actions.
        /// </summary>
        public void MailboxCreated(object sender, MailboxEventArgs e)
        {
            AddMailBoxTree(e.Mailbox);
        }

        /// <summary>
        /// Only the label is refreshed here; icons are changed by MailboxStateChanged and
        /// MailboxStatusChanged.
        /// </summary>
        public void MailboxChanged(object sender, MailboxEventArgs e)
        {
            TreeNode node = FindNode(e.Mailbox);
            if (node != null)
            {
                mainTreeView.BeginUpdate();
                node.Text = e.Mailbox.MailboxInfo.Name;
                mainTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Matches the MailboxEventArgs handler signature, so both the status handler and the state
        /// handler can re-invoke themselves on the UI thread.
        /// </summary>
        private delegate void MailboxStatusChangedDelegate(object sender, MailboxEventArgs e);

        /// <summary>
        /// May be called off the UI thread. When InvokeRequired is true, the call is marshalled to
        /// the tree's thread with Invoke, which blocks until it is done, and this call returns. Any
        /// state other than Stopped shows the reload icon; Stopped puts back TreeMailBox_Enable.
        /// </summary>
        public void MailboxStatusChanged(object sender, MailboxEventArgs e)
        {
            if (mainTreeView.InvokeRequired)
            {
                var dlg = new MailboxStatusChangedDelegate(MailboxStatusChanged);
                mainTreeView.Invoke(dlg, sender, e);
                return;
            }
            TreeNode node = FindNode(e.Mailbox);
            if (node != null)
                if (e.Mailbox.State != TaskState.Stopped)
                {
                    node.ImageKey = "reload";
                    node.SelectedImageKey = "reload";
                }
                else
                {
                    node.ImageKey = "TreeMailBox_Enable";
                    node.SelectedImageKey = "TreeMailBox_Enable";
                }
        }

        /// <summary>
        /// Replaces the suffix that starts at the last underscore. For example, "TreeTask_Enable"
        /// with enable false is cut at index 8 to "TreeTask" and returned as "TreeTask_Disable".
        /// Null or empty keys come back unchanged, and so do keys with no underscore such as
        /// "TreeLog" or "reload".
        /// </summary>
        private string ChangeKey(string key, bool enable)
        {
            if (string.IsNullOrEmpty(key))
                return key;
            int i = key.LastIndexOf("_");
            if (i == -1)
                return key;
            String result = key.Remove(i, key.Length - i);
            result += enable ? "_Enable" : "_Disable";
            return result;
        }


        /// <summary>
        /// Recolours the node and every descendant, children first, by rewriting both image keys
        /// through ChangeKey.
        /// </summary>
        private void SetMailboxState(TreeNode node, bool enable)
        {
            foreach (TreeNode treeNode in node.Nodes)
            {
                SetMailboxState(treeNode, enable);
            }
            node.ImageKey = ChangeKey(node.ImageKey, enable);
            node.SelectedImageKey = ChangeKey(node.SelectedImageKey, enable);
        }

        /// <summary>
        /// Uses the same thread marshalling as MailboxStatusChanged, then applies the mailbox's
        /// Enabled flag to its whole subtree.
        /// </summary>
        public void MailboxStateChanged(object sender, MailboxEventArgs e)
        {
            if (mainTreeView.InvokeRequired)
            {
                var dlg = new MailboxStatusChangedDelegate(MailboxStateChanged);
                mainTreeView.Invoke(dlg, sender, e);
                return;
            }
            TreeNode node = FindNode(e.Mailbox);
            if (node != null)
                SetMailboxState(node, e.Mailbox.Enabled);
        }

        public void MailboxDeleted(object sender, MailboxEventArgs e)
        {
            GUIDeleter(e.Mailbox);
        }

        /// <summary>
        /// Adds the task under its mailbox's Tasks node; this throws if the mailbox node is not in
        /// the tree yet.
        /// </summary>
        public void TaskCreated(object sender, TaskEventArgs e)
        {
            AddTasksTree(e.Task);
        }

        public void TaskDeleted(object sender, TaskEventArgs e)
        {
            GUIDeleter(e.Task);
        }

        /// <summary>
        /// Only the label changes; the node's position and children stay as they are.
        /// </summary>
        public void TaskChanged(object sender, TaskEventArgs e)
        {
            TreeNode node = FindNode(e.Task);
            if (node != null)
                node.Text = e.Task.Name;
        }

        public void FilterCreated(object sender, FilterEventArgs e)
        {
            AddFilterTree(e.Filter, e.Task);
        }

        public void FilterDeleted(object sender, FilterEventArgs e)
        {
            GUIDeleter(e.Filter);
        }

        public void FilterChanged(object sender, FilterEventArgs e)
        {
            TreeNode node = FindNode(e.Filter);
            if (node != null)
                node.Text = e.Filter.Name;
        }

        public void ActionCreated(object sender, ActionEventArgs e)
        {
            AddActionTree(e.Action, e.Task);
        }

        public void ActionDeleted(object sender, ActionEventArgs e)
        {
            GUIDeleter(e.Action);
        }

        public void ActionChanged(object sender, ActionEventArgs e)
        {
            TreeNode node = FindNode(e.Action);
            if (node != null)
                node.Text = e.Action.Name;
        }

        /// <summary>
        /// Moves a task among its siblings by putting the moved node at the index the target had
        /// before the removal. With [A,B,C], moving C onto A gives pos 0 and [C,A,B]. Moving A onto
        /// C gives pos 2, then [B,C] after the removal and [B,C,A]. Nothing happens if either node
        /// is missing or the two have different parents.
        /// </summary>
        public void TaskMoved(object sender, ObjectMovedEventArgs e)
        {
            TreeNode movedNode = FindNode(e.ObjectMoved);
            TreeNode targetNode = FindNode(e.ObjectToMove);


            if (movedNode == null || targetNode == null) return;

            if (!ReferenceEquals(movedNode.Parent, targetNode.Parent)) return;

            TreeNode parent = movedNode.Parent;
            int pos = parent.Nodes.IndexOf(targetNode);
            parent.Nodes.Remove(movedNode);
            parent.Nodes.Insert(pos, movedNode);
        }

        public void FilterMoved(object sender, FilterMovedEventArgs e)
        {
            // Only moves inside one task reorder nodes; a filter moved to a different task leaves
            // the tree as it is here.
            if (e.TaskMoved.Equals(e.TaskMoveTo))
            {
                TreeNode movedNode = FindNode(e.FilterMoved);
                TreeNode targetNode = FindNode(e.FilterMoveTo);

                if (movedNode == null || targetNode == null) return;

                if (!ReferenceEquals(movedNode.Parent, targetNode.Parent)) return;

                TreeNode parent = movedNode.Parent;
                int pos = parent.Nodes.IndexOf(targetNode);
                parent.Nodes.Remove(movedNode);
                parent.Nodes.Insert(pos, movedNode);
            }
        }

        public void ActionMoved(object sender, ActionMovedEventArgs e)
        {
            // As with filters, only moves inside one task are reordered.
            if (e.TaskMoved.Equals(e.TaskMoveTo))
            {
                TreeNode movedNode = FindNode(e.ActionMoved);
                TreeNode targetNode = FindNode(e.ActionMoveTo);

                if (movedNode == null || targetNode == null) return;

                if (!ReferenceEquals(movedNode.Parent, targetNode.Parent)) return;

                TreeNode parent = movedNode.Parent;
                int pos = parent.Nodes.IndexOf(targetNode);
                parent.Nodes.Remove(movedNode);
                parent.Nodes.Insert(pos, movedNode);
            }
        }

        /// <summary>
        /// The Refresh methods re-read only the display name of an object already in the tree; an
        /// object that cannot be found is ignored.
        /// </summary>
        public void RefreshTask(CheckMailTask task)
        {
            TreeNode node = FindNode(task);
            if (node != null)
                node.Text = task.Name;
        }

        public void RefreshAction(IAction action)
        {
            TreeNode node = FindNode(action);
            if (node != null)
                node.Text = action.Name;
        }

        public void RefReshFilter(IFilter filter)
        {
            TreeNode node = FindNode(filter);
            if (node != null)
                node.Text = filter.Name;
        }

        /// <summary>
        /// An empty name is replaced in the model itself with "Mailbox " plus a new GUID, so the
        /// node label is never empty.
        /// </summary>
        private void AddMailBoxTree(Mailbox mailBox)
        {
            if (string.IsNullOrEmpty (mailBox.MailboxInfo.Name))
                mailBox.MailboxInfo.Name = "Mailbox " + Guid.NewGuid();
            // The icons follow mailBox.Enabled at the moment of creation; later changes arrive
            // through MailboxStateChanged.
            var node = new TreeNode();
            node.Text = mailBox.MailboxInfo.Name;
            node.Tag = mailBox;
            node.ImageKey = mailBox.Enabled ? "TreeMailBox_Enable" : "TreeMailBox_Disable";
            node.SelectedImageKey = mailBox.Enabled ? "TreeMailBox_Enable" : "TreeMailBox_Disable";
            node.ContextMenuStrip = cmMailBox;

            // The Tasks node must stay the first child, because AddTasksTree reaches it through
            // Nodes[0].
            var tasks = new TreeNode();
            tasks.Text = "Tasks";
            tasks.Name = "Tasks";
            tasks.ImageKey = mailBox.Enabled ? "TreeTasks_Enable" : "TreeTasks_Disable";
            tasks.SelectedImageKey = mailBox.Enabled ? "TreeTasks_Enable" : "TreeTasks_Disable";
            tasks.ContextMenuStrip = cmAddTask;
            node.Nodes.Add(tasks);

            // The mailbox node goes into the tree before its tasks are added, because AddTasksTree
            // finds the mailbox node by searching the tree.
            mainTreeView.BeginUpdate();
            mainTreeView.Nodes["Mailboxes"].Nodes.Add(node);
            mainTreeView.EndUpdate();

            for (int i = 0; i < mailBox.Tasks.Count; i++)
            {
                AddTasksTree(mailBox.Tasks[i]);
            }

            mainTreeView.Nodes["Mailboxes"].Expand();
            node.Expand();
        }

        /// <summary>
        /// Builds a task node with its Filters and Actions group nodes and inserts it under the
        /// mailbox's Tasks node. Only then are the task's filters and actions added, since those
        /// calls find the task node by searching the tree.
        /// </summary>
        private void AddTasksTree(CheckMailTask task)
        {
            TreeNode nodeMailbox = FindNode(task.Mailbox);
            // The mailbox node must already be in the tree; otherwise a NullReferenceException is
            // thrown and nothing is added.
            if (nodeMailbox == null)
                throw new NullReferenceException("Mailbox not found");

            var node = new TreeNode();
            node.Text = task.Name;
            node.Tag = task;
            node.ContextMenuStrip = cmTask;
            node.ImageKey = task.Mailbox.Enabled ? "TreeTask_Enable" : "TreeTask_Disable";
            node.SelectedImageKey = task.Mailbox.Enabled ? "TreeTask_Enable" : "TreeTask_Disable";

            // The group nodes are named so that AddFilterTree and AddActionTree can index them as
            // Nodes["Filters"] and Nodes["Actions"]. Their Text is what OnSelectReaction and the
            // drag-and-drop code compare against.
            var filters = new TreeNode();
            filters.Name = "Filters";
            filters.Text = "Filters";
            filters.ImageKey = task.Mailbox.Enabled ? "TreeFilters_Enable" : "TreeFilters_Disable";
            filters.SelectedImageKey = task.Mailbox.Enabled ? "TreeFilters_Enable" : "TreeFilters_Disable";
            filters.ContextMenuStrip = cmAddFilter;
            node.Nodes.Add(filters);

            var actions = new TreeNode();
            actions.Name = "Actions";
            actions.Text = "Actions";
            actions.ImageKey = task.Mailbox.Enabled ? "TreeActions_Enable" : "TreeActions_Disable";
            actions.SelectedImageKey = task.Mailbox.Enabled ? "TreeActions_Enable" : "TreeActions_Disable";
            actions.ContextMenuStrip = cmAddAction;
            node.Nodes.Add(actions);

            mainTreeView.BeginUpdate();
            nodeMailbox.Nodes[0].Nodes.Add(node);
            mainTreeView.EndUpdate();

            for (int i = 0; i < task.Filters.Count; i++)
            {
                AddFilterTree(task.Filters[i], task);
            }

            for (int i = 0; i < task.Actions.Count; i++)
            {
                AddActionTree(task.Actions[i], task);
            }
        }

        /// <summary>
        /// Appends a filter node under the task's Filters node. Both arguments must be non-null and
        /// the task node must already be in the tree, or an exception is thrown. The icon colour
        /// follows the owning mailbox's Enabled flag.
        /// </summary>
        private void AddFilterTree(IFilter filter, CheckMailTask task)
        {
            if (filter == null || task == null)
                throw new ArgumentNullException("filter");

            TreeNode nodeTask = FindNode(task);
            if (nodeTask == null)
                throw new NullReferenceException("Task Not Found");

            var node = new TreeNode();
            node.Tag = filter;
            node.Text = filter.Name;
            node.ContextMenuStrip = cmFilter;
            node.ImageKey = task.Mailbox.Enabled ? "TreeFilter_Enable" : "TreeFilter_Disable";
            node.SelectedImageKey = task.Mailbox.Enabled ? "TreeFilter_Enable" : "TreeFilter_Disable";
            nodeTask.Nodes["Filters"].Nodes.Add(node);
        }

        /// <summary>
        /// Works like AddFilterTree, but for the task's Actions node.
        /// </summary>
        private void AddActionTree(IAction action, CheckMailTask task)
        {
            if (action == null || task == null)
                throw new ArgumentNullException("action");
            TreeNode nodeTask = FindNode(task);
            if (nodeTask == null)
                throw new NullReferenceException("Task Not Found");

            var node = new TreeNode();
            node.Tag = action;
            node.Text = action.Name;
            node.ContextMenuStrip = cmAction;
            node.ImageKey = task.Mailbox.Enabled ? "TreeAction_Enable" : "TreeAction_Disable";
            node.SelectedImageKey = task.Mailbox.Enabled ? "TreeAction_Enable" : "TreeAction_Disable";
            nodeTask.Nodes["Actions"].Nodes.Add(node);
        }

        /// <summary>
        /// Removes the first node tagged with the object, together with its whole subtree; an
        /// object that is not in the tree is ignored.
        /// </summary>
        private void GUIDeleter(object obj)
        {
            TreeNode node = FindNode(obj);
            if (node != null)
                node.Remove();
        }

        /// <summary>
        /// Selects the node for an item chosen elsewhere, or a named child of it; SelectItem has
        /// the details.
        /// </summary>
        public void ItemSelected(object sender, ItemEventArgs e)
        {
            SelectItem(e.Item, e.Path);
        }

        /// <summary>
        /// Paints a small filled black arrow pointing left, 6 pixels to the right of the node's
        /// label, straight onto the control as a drop marker. Example: bounds with Right 100, Y 20
        /// and Height 16 give x 106 and middle 28, so the points are (106,32), (102,28), (102,27)
        /// and (106,23). The drawing is not kept, so any repaint, such as Refresh on Escape or
        /// after a refused drop, erases it.
        /// </summary>
        private void DrawImage(TreeNode nodeOver)
        {
            if (nodeOver == null) return;
            Graphics graphics = mainTreeView.CreateGraphics();
            int x = nodeOver.Bounds.Right + 6;
            var myPoints = new Point[] 
            {new Point(x, nodeOver.Bounds.Y + nodeOver.Bounds.Height / 2 + 4), 
                new Point(x, nodeOver.Bounds.Y + nodeOver.Bounds.Height / 2 + 4),
                new Point(x - 4, nodeOver.Bounds.Y + nodeOver.Bounds.Height / 2), 
                new Point(x - 4, nodeOver.Bounds.Y + nodeOver.Bounds.Height / 2 - 1),
                new Point(x, nodeOver.Bounds.Y + nodeOver.Bounds.Height / 2 - 5)};
            graphics.FillPolygon(Brushes.Black, myPoints);
            graphics.Dispose();
        }

        /// <summary>
        /// Walks up from node through its parents. Returns true if ancestor is the node itself or
        /// above it, and false for a null node. Example: a filter node descends from its task and
        /// its mailbox, but not from a sibling task.
        /// </summary>
        private static bool IsSameOrDescendant(TreeNode node, TreeNode ancestor)
        {
            for (TreeNode n = node; n != null; n = n.Parent)
                if (n == ancestor) return true;
            return false;
        }

        /// <summary>
        /// If a node is found for the object, an empty path selects that node and a non-empty path
        /// selects its child with that Name, such as "Tasks" or "Filters", when one exists. If no
        /// node is found, an empty path selects the Mailboxes root and a non-empty path selects the
        /// top-level node of that name, for example "Logs". An unknown name yields null, which
        /// clears the selection.
        /// </summary>
        private void SelectItem(object obj, string path)
        {
            TreeNode node = FindNode(obj);
            if (node != null)
            {
                if (string.IsNullOrEmpty(path))
                {
                    mainTreeView.SelectedNode = node;
                    mainTreeView.Focus();
                }
                else
                    if (node.Nodes[path] != null)
                    {
                        mainTreeView.SelectedNode = node.Nodes[path];
                        mainTreeView.Focus();
                    }
            }
            else
            {
                if (string.IsNullOrEmpty(path))
                {
                    node = mainTreeView.Nodes["Mailboxes"];
                    mainTreeView.SelectedNode = node;
                }
                else
                {
                    node = mainTreeView.Nodes[path];
                    mainTreeView.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Depth-first search over both roots for the first node whose Tag Equals obj. In the worst
        /// case it visits every node, so each call costs time in proportion to the tree's size. A
        /// null obj gives null.
        /// </summary>
        private TreeNode FindNode(object obj)
        {
            foreach (TreeNode node in mainTreeView.Nodes)
            {
                TreeNode childNode = FindInNode(node, obj);
                if (childNode != null)
                    return childNode;
            }
            return null;
        }

        /// <summary>
        /// Checks this node first, then its children in order, recursing into each.
        /// </summary>
        private TreeNode FindInNode(TreeNode node, object obj)
        {
            if (node == null || obj == null) return null;
            if (node.Tag != null && node.Tag.Equals(obj))
                return node;
            foreach (TreeNode treeNode in node.Nodes)
            {
                TreeNode childNode = FindInNode(treeNode, obj);
                if (childNode != null)
                    return childNode;
            }
            return null;
        }

        /// <summary>
        /// Escape repaints the tree, which erases a drop marker that DrawImage left on screen.
        /// </summary>
        private void mainTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                mainTreeView.Refresh();
            }
        }

        /// <summary>
        /// Builds the same key the wizard reports for its current entity and compares the two, so
        /// the click handler can ignore a click on what is already open. A mailbox uses its
        /// MailboxId text, and a task joins its name with the mailbox id. A filter or action joins
        /// its own name, the task name and the mailbox id, and any other node uses its label.
        /// Example: task "Spam" in a mailbox whose id prints as 7 gives "Spam7".
        /// </summary>
        private bool IsCurrentItemSelected(TreeNode node)
        {
            string currentEntityName = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.WizardItem.WizardEntityName;

            string nodeEntityName = node.Text;
            if (node.Tag is Mailbox)
                nodeEntityName = (node.Tag as Mailbox).MailboxInfo.MailboxId.ToString();

            else if (node.Tag is CheckMailTask)
            {
                object tag = node.Tag;
                if (node.Text == "Filters" || node.Text == "Actions")
                    tag = node.Parent.Tag;
                var task = tag as CheckMailTask;
                if (task != null)
                    nodeEntityName = task.Name + task.Mailbox.MailboxInfo.MailboxId;
            }

            else if ((node.Tag is IAction))
            {
                // Filter and action nodes sit under a Filters or Actions node, so the task is two
                // levels up.
                var task = node.Parent.Parent.Tag as CheckMailTask;
                if (task != null)
                    nodeEntityName = (node.Tag as IAction).Name + task.Name + task.Mailbox.MailboxInfo.MailboxId;
            }

            else if ((node.Tag is IFilter))
            {
                var task = node.Parent.Parent.Tag as CheckMailTask;
                if (task != null)
                    nodeEntityName = (node.Tag as IFilter).Name + task.Name + task.Mailbox.MailboxInfo.MailboxId;
            }
            return currentEntityName == nodeEntityName;
        }

        /// <summary>
        /// Only clicks on a label or icon count, and a right-click just records the node for its
        /// menu. For a left-click on a node not already open in the wizard, unsaved wizard changes
        /// must be given up first. If the user refuses, the next selection attempt is cancelled;
        /// otherwise the node is selected and OnSelectReaction opens its editor.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeViewHitTestInfo hitTestInfo = mainTreeView.HitTest(e.Location);
            if ((hitTestInfo.Location != TreeViewHitTestLocations.Label)
                && (hitTestInfo.Location != TreeViewHitTestLocations.Image))
                return;
            if (e.Button == MouseButtons.Right)
            {
                if (e.Node.ContextMenuStrip == null) return;
                _selectedNodeForMenu = e.Node;
                return;
            }
            if (e.Node == null) return;

            if (IsCurrentItemSelected(e.Node)) return;

            if (!IsUserApproveNextAction())
            {
                CancelTreeNodeSelection();
                return;
            }

            // The selection is set here, before OnSelectReaction runs, because that method works
            // only from SelectedNode.
            mainTreeView.SelectedNode = e.Node;
            OnSelectReaction();
        }


        /// <summary>
        /// Switches to the Inbound state before editing, then hands the new current state a
        /// LoggerHelperStub.
        /// </summary>
        private void GoToLoggerPage()
        {
            _stateService.SetState(States.Inbound);
            _stateService.CurrentState.DoEdit(new LoggerHelperStub());
        }


        private void GoToTasks(Mailbox mbox)
        {
            TaskCollection tcoll = MovementWizardHelper.GetTaskCollection(mbox);
            _stateService.CurrentState.DoEdit(tcoll);
        }


        /// <summary>
        /// This method, GoToFilters and GoToActions all wrap the task with a Type of Task, Filter
        /// or Action and pass the wrapper to the current state's DoEdit.
        /// </summary>
        private void GoToTask(CheckMailTask task)
        {
            var checkMailTaskWraper = new CheckMailTaskWraper();
            checkMailTaskWraper.Task = task;
            checkMailTaskWraper.Type = CheckMailTaskWraperEnum.Task;
            _stateService.CurrentState.DoEdit(checkMailTaskWraper);
        }

        private void GoToFilters(CheckMailTask task)
        {
            var checkMailTaskWraper = new CheckMailTaskWraper();
            checkMailTaskWraper.Type = CheckMailTaskWraperEnum.Filter;
            checkMailTaskWraper.Task = task;
            _stateService.CurrentState.DoEdit(checkMailTaskWraper);
        }

        private void GoToActions(CheckMailTask task)
        {
            var checkMailTaskWraper = new CheckMailTaskWraper();
            checkMailTaskWraper.Type = CheckMailTaskWraperEnum.Action;
            checkMailTaskWraper.Task = task;
            _stateService.CurrentState.DoEdit(checkMailTaskWraper);
        }

        /// <summary>
        /// The wrapper is placed in the wizard's CurrentObject before DoEdit, which is passed the
        /// selected node's Tag. The filter node must therefore be selected when this runs, as
        /// OnSelectReaction ensures; GoToAction follows the same order.
        /// </summary>
        private void GoToFilter(CheckMailTask task, IFilter filter)
        {
            var item = new FilterWraper();
            item.Task = task;
            item.Filter = filter;
            ((_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.Wizard).CurrentObject = item;
            _stateService.CurrentState.DoEdit(mainTreeView.SelectedNode.Tag as IFilter);
        }

        private void GoToAction(CheckMailTask task, IAction action)
        {
            var item = new ActionWraper();
            item.Task = task;
            item.Action = action;
            ((_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.Wizard).CurrentObject = item;
            _stateService.CurrentState.DoEdit(mainTreeView.SelectedNode.Tag as IAction);
        }

        /// <summary>
        /// Chooses an edit from where the selected node sits in the tree. Roots are matched by Text
        /// with no parent, mailbox nodes by Tag, and the Tasks node by its parent's Mailbox Tag.
        /// Task nodes are matched by Tag, and the Filters and Actions nodes by Text under a task.
        /// Filter and action nodes are matched by Tag, with their task two levels up. The order
        /// matters because group nodes have no Tag and are told apart only by their parent and
        /// Text.
        /// </summary>
        private void OnSelectReaction()
        {
            if (mainTreeView.SelectedNode.Parent == null && mainTreeView.SelectedNode.Text == "Mailboxes")
                _stateService.CurrentState.DoEdit(new MailboxesStub());
            else if (mainTreeView.SelectedNode.Parent == null && mainTreeView.SelectedNode.Text == "Logs")
                GoToLoggerPage();
            else if (mainTreeView.SelectedNode.Tag is Mailbox)
                _stateService.CurrentState.DoEdit(mainTreeView.SelectedNode.Tag as Mailbox);
            else if (mainTreeView.SelectedNode.Parent != null && mainTreeView.SelectedNode.Parent.Tag is Mailbox)
                GoToTasks(mainTreeView.SelectedNode.Parent.Tag as Mailbox);
            else if (mainTreeView.SelectedNode.Tag is CheckMailTask)
                GoToTask(mainTreeView.SelectedNode.Tag as CheckMailTask);
            else if (mainTreeView.SelectedNode.Parent != null && mainTreeView.SelectedNode.Parent.Tag is CheckMailTask &&
                     mainTreeView.SelectedNode.Text == "Filters")
                GoToFilters(mainTreeView.SelectedNode.Parent.Tag as CheckMailTask);
            else if (mainTreeView.SelectedNode.Parent != null && mainTreeView.SelectedNode.Parent.Tag is CheckMailTask &&
                     mainTreeView.SelectedNode.Text == "Actions")
                GoToActions(mainTreeView.SelectedNode.Parent.Tag as CheckMailTask);
            else if (mainTreeView.SelectedNode.Tag is IFilter)
            {
                if (mainTreeView.SelectedNode.Parent.Parent.Tag is CheckMailTask)
                    GoToFilter(mainTreeView.SelectedNode.Parent.Parent.Tag as CheckMailTask,
                               mainTreeView.SelectedNode.Tag as IFilter);
            }
            else if (mainTreeView.SelectedNode.Tag is IAction)
            {
                if (mainTreeView.SelectedNode.Parent.Parent.Tag is CheckMailTask)
                    GoToAction(mainTreeView.SelectedNode.Parent.Parent.Tag as CheckMailTask,
                               mainTreeView.SelectedNode.Tag as IAction);
            }
        }

        /// <summary>
        /// Cancels exactly one selection after CancelTreeNodeSelection has run, and clears the flag
        /// so later selections go through.
        /// </summary>
        private void MainTreeViewBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (_cancelSelect)
            {
                e.Cancel = true;
                _cancelSelect = false;
            }
        }

        #region user approve 

        /// <summary>
        /// Set when the user refuses to give up unsaved wizard changes; MainTreeViewBeforeSelect
        /// reads it and clears it.
        /// </summary>
        private bool _cancelSelect;

        private void CancelTreeNodeSelection()
        {
            _cancelSelect = true;
        }

        #endregion

        private void mainTreeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            mainTreeView.Cursor = e.Node == null ? Cursors.Default : Cursors.Hand;
        }

        private void mainTreeView_MouseLeave(object sender, EventArgs e)
        {
            mainTreeView.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the hand cursor only over a node's icon or label. The same pass sets the tooltip
        /// of the node under the mouse from its GetHint, so hints are computed again on every mouse
        /// move.
        /// </summary>
        private void mainTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (mainTreeView.GetNodeAt(e.X, e.Y) == null)
            {
                mainTreeView.Cursor = Cursors.Default;
            }
            else
            {
                TreeViewHitTestInfo hitTestInfo = mainTreeView.HitTest(e.Location);
                if (hitTestInfo.Location == TreeViewHitTestLocations.Image ||
                    hitTestInfo.Location == TreeViewHitTestLocations.Label)
                    mainTreeView.Cursor = Cursors.Hand;
                else
                    mainTreeView.Cursor = Cursors.Default;
            }
            TreeNode node = mainTreeView.GetNodeAt(mainTreeView.PointToClient(Cursor.Position));
            if (node == null) return;
            if (node.Tag == null) return;
            if (node.Tag is CheckMailTask)
                node.ToolTipText = (node.Tag as CheckMailTask).GetHint();
            else if (node.Tag is IFilter)
                node.ToolTipText = (node.Tag as IFilter).GetHint();
            else if (node.Tag is IAction)
                node.ToolTipText = (node.Tag as IAction).GetHint();
        }

        private void addMailoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPageForNew();
        }

        /// <summary>
        /// Selects the right-clicked Tasks node after unsaved wizard changes have been approved.
        /// Unless its mailbox is running, which shows a message instead, the wizard gets a task
        /// wrapper for that mailbox and opens the task-type page.
        /// </summary>
        private void addTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsUserApproveNextAction()) return;
            // Menu handlers select the right-clicked node first, because the code that follows
            // reads SelectedNode.
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            WizardControl wcontrol = GetWizardControl();
            if (wcontrol == null) return;

            TreeNode treeNode = mainTreeView.SelectedNode;
            if (treeNode == null) return;

            if (treeNode.Parent != null && treeNode.Parent.Tag is Mailbox)
            {
                var mailbox = treeNode.Parent.Tag as Mailbox;
                if (IsRunning("Mailbox is running now. Please stop mailbox before add task.", mailbox)) return;

                wcontrol.CurrentObject = MovementWizardHelper.GetTaskWizardWraper(mailbox);
                wcontrol.SetPage(States.TaskStepSelectType);
            }
        }

        /// <summary>
        /// Starts from a Filters node: if the task's mailbox is not running, the wizard gets a
        /// FilterWraper holding only the task and opens the Filter page.
        /// </summary>
        private void addFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsUserApproveNextAction()) return;

            mainTreeView.SelectedNode = _selectedNodeForMenu;
            WizardControl wcontrol = GetWizardControl();
            if (wcontrol == null) return;

            TreeNode treeNode = mainTreeView.SelectedNode;
            if (treeNode == null) return;

            if (treeNode.Parent != null && treeNode.Parent.Tag is CheckMailTask)
            {
                var task = treeNode.Parent.Tag as CheckMailTask;
                if (IsRunning("Mailbox is running now. Please stop mailbox before add filter.", task)) return;

                var item = new FilterWraper();
                item.Task = task;
                wcontrol.CurrentObject = item;
                wcontrol.SetPage(States.Filter);
            }
        }

        /// <summary>
        /// Works the same way for an Actions node, giving the wizard an ActionWraper and opening
        /// the Action page.
        /// </summary>
        private void addAcitonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsUserApproveNextAction()) return;

            mainTreeView.SelectedNode = _selectedNodeForMenu;
            WizardControl wcontrol = GetWizardControl();
            if (wcontrol == null) return;

            TreeNode treeNode = mainTreeView.SelectedNode;
            if (treeNode == null) return;

            if (treeNode.Parent != null && treeNode.Parent.Tag is CheckMailTask)
            {
                var task = treeNode.Parent.Tag as CheckMailTask;
                if (IsRunning("Mailbox is running now. Please stop mailbox before add action.", task)) return;

                var item = new ActionWraper();
                item.Task = task;
                wcontrol.CurrentObject = item;
                wcontrol.SetPage(States.Action);
            }
        }

        /// <summary>
        /// Deletes the right-clicked mailbox. A running mailbox is stopped first, but only if the
        /// user agrees; a stopped one needs the usual delete confirmation. Any refusal restores the
        /// earlier selection. If the earlier selection was the mailbox or inside it, the wizard
        /// goes to the Inbound page because that node is gone; otherwise the earlier node is
        /// selected again.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WizardControl wcontrol = GetWizardControl();
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (wcontrol == null || mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is Mailbox)) return;
            var mbox = mainTreeView.SelectedNode.Tag as Mailbox;

            if (IsRunningWithoutMessage(mbox))
            {
                if (MessageBox.Show("MailBox is running now. Do you want to stop mailbox and then delete mailbox?",
                                    "MailBox is running",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.StopCheckMailBox(mbox);
                else
                {
                    mainTreeView.SelectedNode = oldTreeNode;
                    return;
                }
            }
                
            else
            {
                if (!UserApprove.UserApproveDelete("Are you sure you want to remove mailbox?"))
                {
                    mainTreeView.SelectedNode = oldTreeNode;
                    return;
                }
            }
            // Decided before the delete, while _selectedNodeForMenu still names the mailbox node.
            bool currentNodeIsDeleted = IsSameOrDescendant(oldTreeNode, _selectedNodeForMenu);
            GetMailboxService().DeleteMailbox(mbox);
            if (currentNodeIsDeleted)
                wcontrol.SetPage(States.Inbound);
            else
                mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Duplicates the right-clicked mailbox after the same licence check as SetPageForNew; a
        /// running mailbox is refused with a message. A clone of its MailboxInfo is added as a new
        /// mailbox, and a clone of each task is pointed at that mailbox and added. The wizard's
        /// current item is then activated with an empty page info, and the view goes to the Inbound
        /// page if the duplicated mailbox was the selected node.
        /// </summary>
        private void dublicateToolStripMenuItem_Click(object sender, EventArgs e) 
        {

            var licenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
            // A further mailbox is refused when the register type is not the one tested, the
            // mailer type is the free one, and at least one mailbox already exists.
            if (licenceService.GetRegisterType() != RegisterType.PM4Gold && licenceService.GetRegisterMailerType() == RegisterMailerType.M4Free &&
                GetMailboxService().Mailboxes.Count >= 1)
            {
                MessageBox.Show("Multiple accounts is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            WizardControl wcontrol = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.Wizard;
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            // Taken before SelectedNode is moved to the menu node; after that move the comparison
            // would always be true.
            bool currentNodeIsDuplicated = mainTreeView.SelectedNode == _selectedNodeForMenu;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (wcontrol == null || mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is Mailbox)) return;

            if (IsRunning("Mailbox is running now. Please stop mailbox before duplicate it.",
                          mainTreeView.SelectedNode.Tag as Mailbox))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            var info = (MailboxInfo)(mainTreeView.SelectedNode.Tag as Mailbox).MailboxInfo.Clone();
            // The tasks are added after the mailbox so that each clone can point at the new
            // Mailbox object.
            Mailbox mbox = GetMailboxService().AddMailbox(info);
            
            foreach (CheckMailTask task in (mainTreeView.SelectedNode.Tag as Mailbox).Tasks)
            {
                var newTask = (CheckMailTask)task.Clone();
                newTask.Mailbox = mbox;
                GetMailboxService().AddTask(newTask);
            }

            var wpi = new WizardPageInfo("", "");
            wcontrol.CurrentItem.Activate(wpi);
            wcontrol.SetNavigationPath(wpi);
            if (currentNodeIsDuplicated)
                wcontrol.SetPage(States.Inbound);
            else
                mainTreeView.SelectedNode = oldTreeNode;
        }

        private void runAllMailboxesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnStartAllMailBoxes();
        }

        /// <summary>
        /// Raises StartMailBox for the menu node's mailbox, then restores the earlier selection.
        /// </summary>
        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is Mailbox)) return;

            var mbox = mainTreeView.SelectedNode.Tag as Mailbox;

            OnStartMailBox(mbox);
            mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Deletes the right-clicked task after a running check and a confirmation; either refusal
        /// restores the earlier selection.
        /// </summary>
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is CheckMailTask)) return;

            var task = mainTreeView.SelectedNode.Tag as CheckMailTask;

            if (IsRunning("Mailbox is running now. Please stop mailbox before delete task.", task))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            if (!UserApprove.UserApproveDelete("Are you sure you want to remove task?"))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            // && binds tighter than ||, so this is true if the old selection was the task or
            // inside it, or if it was any Tasks node (a node whose parent is tagged Mailbox). In
            // both cases GoToTasks reloads the task list of the task's mailbox.
            bool currentNodeIsDeleted = IsSameOrDescendant(oldTreeNode, _selectedNodeForMenu)
                                        || oldTreeNode != null
                                        && oldTreeNode.Parent != null
                                        && oldTreeNode.Parent.Tag is Mailbox;

            GetMailboxService().DeleteTask(task);
            if (currentNodeIsDeleted)
                GoToTasks(task.Mailbox);
            else
                mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Adds task.CopyForDuplicate() through the service, unless the mailbox is running, and
        /// activates the wizard's item again. If the task node itself was selected it stays
        /// selected; otherwise the earlier selection is restored.
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            bool currentNodeIsDuplicated = mainTreeView.SelectedNode == _selectedNodeForMenu;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is CheckMailTask)) return;

            var task = mainTreeView.SelectedNode.Tag as CheckMailTask;

            if (IsRunning("Mailbox is running now. Please stop mailbox before duplicate task.", task))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            GetMailboxService().AddTask(task.CopyForDuplicate());

            WizardControl wcontrol = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.Wizard;
            var wpi = new WizardPageInfo("", "");
            wcontrol.CurrentItem.Activate(wpi);
            wcontrol.SetNavigationPath(wpi);
            if (!currentNodeIsDuplicated)
                mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Deletes only when the menu node is an action two levels under a task node. The view
        /// moves to the task's action list only when that exact action was the selected node.
        /// </summary>
        private void deleteToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is IAction)) return;
            if (mainTreeView.SelectedNode.Parent == null) return;
            if (mainTreeView.SelectedNode.Parent.Parent == null) return;
            if (!(mainTreeView.SelectedNode.Parent.Parent.Tag is CheckMailTask))
                return;

            var task = mainTreeView.SelectedNode.Parent.Parent.Tag as CheckMailTask;
            var action = mainTreeView.SelectedNode.Tag as IAction;


            if (IsRunning("Mailbox is running now. Please stop mailbox before delete action.", task))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            if (!UserApprove.UserApproveDelete("Are you sure you want to remove action?"))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            bool currentNodeIsDeleted = oldTreeNode == _selectedNodeForMenu;


            GetMailboxService().DeleteAction(action, task);
            if (currentNodeIsDeleted)
                GoToActions(task);
            else
                mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Follows the same rules as the action delete, but a deleted selected filter leads to the
        /// task's own page through GoToTask.
        /// </summary>
        private void deleteToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is IFilter)) return;
            if (mainTreeView.SelectedNode.Parent == null) return;
            if (mainTreeView.SelectedNode.Parent.Parent == null) return;
            if (!(mainTreeView.SelectedNode.Parent.Parent.Tag is CheckMailTask))
                return;

            var task = mainTreeView.SelectedNode.Parent.Parent.Tag as CheckMailTask;
            var filter = mainTreeView.SelectedNode.Tag as IFilter;
            if (IsRunning("Mailbox is running now. Please stop mailbox before delete filter.", task))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            if (!UserApprove.UserApproveDelete("Are you sure you want to remove filter?"))
            {
                mainTreeView.SelectedNode = oldTreeNode;
                return;
            }

            bool currentNodeIsDeleted = oldTreeNode == _selectedNodeForMenu;

            GetMailboxService().DeleteFilter(filter, task);
            if (currentNodeIsDeleted)
                GoToTask(task);
            else
                mainTreeView.SelectedNode = oldTreeNode;
        }

        /// <summary>
        /// Raises StopMailBox for the menu node's mailbox, then restores the earlier selection.
        /// </summary>
        private void stopToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is Mailbox)) return;

            var mbox = mainTreeView.SelectedNode.Tag as Mailbox;

            OnStopMailBox(mbox);
            mainTreeView.SelectedNode = oldTreeNode;
        }

        #region Handlers events

        /// <summary>
        /// Starts a drag only for task, filter and action nodes; mailboxes and group nodes never
        /// move. A task whose mailbox is running is not dragged, and neither is a filter or action
        /// whose task's mailbox is running. For filters and actions the owning task is stored in
        /// _linkedObject so that DragDrop can remove the item from it.
        /// </summary>
        private void mainTreeView_ItemDrag_1(object sender, ItemDragEventArgs e)
        {
            if (e.Item == null)
                return;
            if (!(e.Item is TreeNode)) return;

            var tnode = e.Item as TreeNode;
            if (tnode.Tag == null) return;
            if (tnode.Tag is Mailbox) return;
            if (tnode.Tag is CheckMailTask && IsRunningWithoutMessage(tnode.Tag as CheckMailTask))
                return;

            if (tnode.Tag is IAction || tnode.Tag is IFilter)
            {
                if (tnode.Parent == null) return;
                if (tnode.Parent.Parent == null) return;
                if (tnode.Parent.Parent.Tag == null) return;

                if (IsRunningWithoutMessage(tnode.Parent.Parent.Tag as CheckMailTask))
                    return;
                _linkedObject = tnode.Parent.Parent.Tag;
            }

            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// The source task of the filter or action being dragged; ItemDrag sets it and DragDrop
        /// reads it.
        /// </summary>
        private object _linkedObject;

        /// <summary>
        /// A task dropped on a mailbox's Tasks node is moved to that mailbox, and that mailbox's
        /// task list is opened. A filter or action dropped on a task's Filters or Actions node is
        /// moved to that task, and its list is opened. A duplicate name in the target or a running
        /// target mailbox shows a message and stops the move. Drops anywhere else do nothing.
        /// </summary>
        private void mainTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // The drop point comes from the screen cursor position, converted to tree coordinates.
            TreeNode nodeOver = mainTreeView.GetNodeAt(mainTreeView.PointToClient(Cursor.Position));
            var nodeMoved = (TreeNode) e.Data.GetData(typeof (TreeNode));
            if (nodeOver == null || nodeMoved == null || nodeMoved.Tag == null) return;

            if (nodeMoved.Tag is CheckMailTask)
            {
                if (nodeOver.Parent != null && nodeOver.Parent.Tag is Mailbox)
                {
                    var task = nodeMoved.Tag as CheckMailTask;
                    var mailbox = nodeOver.Parent.Tag as Mailbox;

                    // This is also true when a task is dropped back on its own mailbox, since the
                    // task itself carries that name.
                    if (CheckTaskName(mailbox, task.Name))
                    {
                        MessageBox.Show("Such mailbox already contains task witn name " + task.Name, "Information",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Refresh erases the drop marker that DragOver drew.
                        mainTreeView.Refresh();
                        return;
                    }


                    if (IsRunning("Mailbox is running now. Please stop mailbox before add task", mailbox))
                    {
                        mainTreeView.Refresh();
                        return;
                    }

                    // The delete runs while task.Mailbox is still the old mailbox; only then is
                    // the task pointed at the new mailbox and added.
                    GetMailboxService().DeleteTask(task);
                    task.Mailbox = mailbox;
                    GetMailboxService().AddTask(task);

                    var tcoll = MovementWizardHelper.GetTaskCollection(task.Mailbox);
                    _stateService.CurrentState.DoEdit(tcoll);
                }
            }
            else if (nodeMoved.Tag is IFilter)
            {
                if (nodeOver.Parent != null && nodeOver.Parent.Tag is CheckMailTask && nodeOver.Text == "Filters")
                {
                    // Without the task recorded at drag start, the source is unknown and the drop
                    // is ignored.
                    if (_linkedObject == null) return;

                    var taskOld = _linkedObject as CheckMailTask;
                    var taskNew = nodeOver.Parent.Tag as CheckMailTask;
                    IFilter filterMoved = nodeMoved.Tag as IFilter;
                    // Find returns the first filter in the target task with exactly the same name,
                    // or null if there is none.
                    IFilter filterInBase =
                        taskNew.Filters.Find((IFilter filter) => { return filter.Name == filterMoved.Name; });
                    if (filterInBase != null)
                    {
                        MessageBox.Show("Such task already contains action witn name " + filterMoved.Name, "Information",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mainTreeView.Refresh();
                        return;
                    }

                    if (IsRunning("Mailbox is running now. Please stop mailbox before add filter", taskNew))
                    {
                        mainTreeView.Refresh();
                        return;
                    }
                    // The move is a delete from the source task followed by an add to the target,
                    // reusing the same filter object.
                    GetMailboxService().DeleteFilter(filterMoved, taskOld);
                    GetMailboxService().AddFilter(filterMoved, taskNew);
                    var item = new CheckMailTaskWraper();
                    item.Type = CheckMailTaskWraperEnum.Filter;
                    item.Task = taskNew;
                    _stateService.CurrentState.DoEdit(item);
                }
            }
            else if (nodeMoved.Tag is IAction)
            {
                if (nodeOver.Parent != null && nodeOver.Parent.Tag is CheckMailTask && nodeOver.Text == "Actions")
                {
                    if (_linkedObject == null) return;

                    var taskOld = _linkedObject as CheckMailTask;
                    var taskNew = nodeOver.Parent.Tag as CheckMailTask;
                    IAction actionMoved = nodeMoved.Tag as IAction;
                    IAction actionInBase =
                        taskNew.Actions.Find((IAction action) => { return action.Name == actionMoved.Name; });
                    if (actionInBase != null)
                    {
                        MessageBox.Show("Such task already contains action witn name " + actionMoved.Name,
                                        "Information", MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        mainTreeView.Refresh();
                        return;
                    }

                    if (IsRunning("Mailbox is running now. Please stop mailbox before add action", taskNew))
                    {
                        mainTreeView.Refresh();
                        return;
                    }
                    GetMailboxService().DeleteAction(actionMoved, taskOld);
                    GetMailboxService().AddAction(actionMoved, taskNew);
                    var item = new CheckMailTaskWraper();
                    item.Type = CheckMailTaskWraperEnum.Action;
                    item.Task = taskNew;
                    _stateService.CurrentState.DoEdit(item);
                }
            }
        }

        /// <summary>
        /// Selects the node under the cursor as the drag enters and allows a move only for task,
        /// filter or action nodes.
        /// </summary>
        private void mainTreeView_DragEnter_1(object sender, DragEventArgs e)
        {
            TreeNode nodeOver = mainTreeView.GetNodeAt(mainTreeView.PointToClient(Cursor.Position));
            mainTreeView.SelectedNode = nodeOver;
            var nodeMoved = (TreeNode) e.Data.GetData(typeof (TreeNode));
            if (nodeMoved == null || nodeMoved.Tag == null) return;
            if (nodeMoved.Tag is CheckMailTask || nodeMoved.Tag is IFilter || nodeMoved.Tag is IAction)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Draws the marker only over a valid target: a Tasks node for a task, or a task's Filters
        /// or Actions node for a filter or action. SelectedNode follows the node under the cursor,
        /// null included, so the target stays highlighted.
        /// </summary>
        private void mainTreeView_DragOver(object sender, DragEventArgs e)
        {
            TreeNode nodeOver = mainTreeView.GetNodeAt(mainTreeView.PointToClient(Cursor.Position));
            var nodeMoved = (TreeNode) e.Data.GetData(typeof (TreeNode));
            if (nodeOver != null && nodeMoved != null)
            {
                if (nodeMoved.Tag is CheckMailTask)
                {
                    if (nodeOver.Parent != null && nodeOver.Parent.Tag is Mailbox)
                        DrawImage(nodeOver);
                }
                else if (nodeMoved.Tag is IFilter)
                {
                    if (nodeOver.Parent != null && nodeOver.Parent.Tag is CheckMailTask && nodeOver.Text == "Filters")
                        DrawImage(nodeOver);
                }
                else if (nodeMoved.Tag is IAction)
                {
                    if (nodeOver.Parent != null && nodeOver.Parent.Tag is CheckMailTask && nodeOver.Text == "Actions")
                        DrawImage(nodeOver);
                }
            }
            mainTreeView.SelectedNode = nodeOver;
        }

        #endregion


        #region util

        /// <summary>
        /// Returns true without asking when the wizard item has no changes; otherwise asks the user
        /// whether to leave it and returns the answer.
        /// </summary>
        private bool IsUserApproveNextAction()
        {
            var wcontrol = GetWizardControl();
            return (!wcontrol.IsCurrentItemChange()) ||
                   UserApprove.UserAproveWizardExit(wcontrol.CurrentItem);
        }

        private bool IsRunning(string message, CheckMailTask task)
        {
            return IsRunning(message, task.Mailbox);
        }

        /// <summary>
        /// A null mailbox or an empty message returns false without asking the service. When the
        /// mailbox is running, the message is shown and true is returned, so callers only need to
        /// return.
        /// </summary>
        private bool IsRunning(string message, Mailbox mailbox)
        {
            if (string.IsNullOrEmpty(message) || mailbox == null) return false;
            if (GetMailboxService().IsRunningMailBox(mailbox.MailboxInfo))
            {
                MessageBox.Show(message, "Mailbox is running", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both overloads check the running state without showing any message; the menu Opening
        /// handlers and the drag code use them.
        /// </summary>
        private bool IsRunningWithoutMessage(CheckMailTask task)
        {
            return UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, task);
        }

        private bool IsRunningWithoutMessage(Mailbox mbox)
        {
            return UserApprove.IsRunningWithoutMessage(_serviceProvider as SyvaRexApplication, mbox);
        }

        /// <summary>
        /// Starts the new-mailbox wizard after approval of unsaved changes and the licence check.
        /// If WizadShowMessage is set, a CheckMessageBox asks the user: Yes stores WizadEnable as
        /// true, No stores false, and Cancel stops. Ticking its check box clears WizadShowMessage
        /// so the question is not asked again, and the settings are saved. Otherwise the stored
        /// WizadEnable chooses the answer. Yes opens the UserSettings page and No opens the MailBox
        /// page.
        /// </summary>
        private void SetPageForNew()
        {
            if (!IsUserApproveNextAction()) return;

            var licenceService = _serviceProvider.GetService(typeof(ILicenceService)) as ILicenceService;
            if (licenceService.GetRegisterType() != RegisterType.PM4Gold && licenceService.GetRegisterMailerType() == RegisterMailerType.M4Free &&
                GetMailboxService().Mailboxes.Count >= 1)
            {
                MessageBox.Show("Multiple accounts is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4", "Limited version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            var wcontrol = GetWizardControl();
            if (wcontrol == null) return;

            // Cast to the concrete ApplicationSettingService to reach ApplicationSettings and
            // SetUserSettings.
            var appSettingService =
                _serviceProvider.GetService(typeof (IApplicationSettingService)) as ApplicationSettingService;
            ApplicationSettings appSettings = appSettingService.ApplicationSettings;

            var result = DialogResult.Cancel;
            if (appSettings.WizadShowMessage)
            {
                var winBox = new CheckMessageBox();
                result = winBox.ShowDialog();
                switch (result)
                {
                    case DialogResult.Yes:
                        appSettings.WizadEnable = true;
                        break;
                    case DialogResult.No:
                        appSettings.WizadEnable = false;
                        break;
                    case DialogResult.Cancel:
                        return;
                }
                appSettings.WizadShowMessage = !winBox.checkBox.Checked;

                appSettingService.SetUserSettings();
            }
            else
            {
                // Maps the stored choice onto the same DialogResult values, so one switch serves
                // both paths.
                result = appSettings.WizadEnable ? DialogResult.Yes : DialogResult.No;
            }

            switch (result)
            {
                case DialogResult.Yes:
                    wcontrol.SetPage(States.UserSettings);
                    break;
                case DialogResult.No:
                {
                    wcontrol.SetPage(States.MailBox);
                    break;
                }
                case DialogResult.Cancel:
                    break;
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match over the mailbox's tasks.
        /// </summary>
        private bool CheckTaskName(Mailbox mailbox, string name)
        {
            for (int i = 0; i < mailbox.Tasks.Count; i++)
            {
                if (mailbox.Tasks[i].Name == name)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// A disabled mailbox can only be deleted, duplicated or enabled. For an enabled mailbox,
        /// Run, Delete, Duplicate and Disable are available only while it is not running, and Stop
        /// only while it is.
        /// </summary>
        private void cmMailBox_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (!(_selectedNodeForMenu.Tag is Mailbox)) return;
            var mbox = _selectedNodeForMenu.Tag as Mailbox;
            // One item serves for both commands, with its text switching between Enable and
            // Disable.
            enableToolStripMenuItem.Text = mbox.Enabled ? "Disable" : "Enable";
            if (!mbox.Enabled)
            {
                runToolStripMenuItem.Enabled = false;
                stopToolStripMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = true;
                dublicateToolStripMenuItem.Enabled = true;
                enableToolStripMenuItem.Enabled = true;
                return;
            }
            bool isRunning = IsRunningWithoutMessage(mbox);
            runToolStripMenuItem.Enabled = !isRunning;
            deleteToolStripMenuItem.Enabled = !isRunning;
            dublicateToolStripMenuItem.Enabled = !isRunning;
            stopToolStripMenuItem.Enabled = isRunning;
            enableToolStripMenuItem.Enabled = !isRunning;
        }

        /// <summary>
        /// Add task is greyed out while the Tasks node's mailbox is running.
        /// </summary>
        private void cmAddTask_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Parent != null && _selectedNodeForMenu.Parent.Tag is Mailbox)
            {
                addTaskToolStripMenuItem.Enabled = !IsRunningWithoutMessage(_selectedNodeForMenu.Parent.Tag as Mailbox);
            }
        }

        /// <summary>
        /// Delete is greyed out while the task's mailbox is running.
        /// </summary>
        private void cmTask_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Tag is CheckMailTask)
                deleteToolStripMenuItem1.Enabled = !IsRunningWithoutMessage(_selectedNodeForMenu.Tag as CheckMailTask);
        }


        private void cmAddFilter_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Parent != null && _selectedNodeForMenu.Parent.Tag is CheckMailTask)
                addFilterToolStripMenuItem.Enabled =
                    !IsRunningWithoutMessage(_selectedNodeForMenu.Parent.Tag as CheckMailTask);
        }


        /// <summary>
        /// Enables or disables the whole filter menu strip according to whether the task's mailbox
        /// is running.
        /// </summary>
        private void cmFilter_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Parent != null && _selectedNodeForMenu.Parent.Parent != null &&
                _selectedNodeForMenu.Parent.Parent.Tag is CheckMailTask)
                cmFilter.Enabled =
                    !IsRunningWithoutMessage(_selectedNodeForMenu.Parent.Parent.Tag as CheckMailTask);
        }

        /// <summary>
        /// The whole add-action strip is toggled here too, following the running state of the
        /// task's mailbox.
        /// </summary>
        private void cmAddAction_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Parent != null && _selectedNodeForMenu.Parent.Tag is CheckMailTask)
                cmAddAction.Enabled = !IsRunningWithoutMessage(_selectedNodeForMenu.Parent.Tag as CheckMailTask);
        }


        private void cmAction_Opening(object sender, CancelEventArgs e)
        {
            if (_selectedNodeForMenu == null) return;
            if (_selectedNodeForMenu.Parent != null && _selectedNodeForMenu.Parent.Parent != null &&
                _selectedNodeForMenu.Parent.Parent.Tag is CheckMailTask)
                deleteToolStripMenuItem3.Enabled =
                    !IsRunningWithoutMessage(_selectedNodeForMenu.Parent.Parent.Tag as CheckMailTask);
        }

        /// <summary>
        /// Flips the mailbox's Enabled flag and restores the earlier selection; the tree icons are
        /// updated when MailboxStateChanged is called.
        /// </summary>
        private void enableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode oldTreeNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is Mailbox)) return;

            var mbox = mainTreeView.SelectedNode.Tag as Mailbox;

            mbox.Enabled = !mbox.Enabled;
            mainTreeView.SelectedNode = oldTreeNode;
        }


        /// <summary>
        /// Check all and Stop all are available only when at least one mailbox exists.
        /// </summary>
        private void cmNewMailBox_Opening(object sender, CancelEventArgs e)
        {
            var mboxCollection = GetMailboxService().Mailboxes;
            runAllMailboxesToolStripMenuItem.Enabled = mboxCollection.Count != 0;
            stopAllMailboxesToolStripMenuItem.Enabled = mboxCollection.Count != 0;
        }

        /// <summary>
        /// Each On* method raises its event only when a handler is attached.
        /// </summary>
        private void OnStopAllMailBoxes()
        {
            if (StopAllMailBoxes != null)
                StopAllMailBoxes(this, EventArgs.Empty);
        }

        private void OnStartAllMailBoxes()
        {
            if (StartAllMailBoxes != null)
                StartAllMailBoxes(this, EventArgs.Empty);
        }

        private void OnStopMailBox(Mailbox mbox)
        {
            if (StopMailBox != null)
                StopMailBox(this, new MailboxEventArgs(mbox));
        }

        private void OnStartMailBox(Mailbox mbox)
        {
            if (StartMailBox != null)
                StartMailBox(this, new MailboxEventArgs(mbox));
        }

        #endregion

        private void stopAllMailboxesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnStopAllMailBoxes();
        }

        #region util
        /// <summary>
        /// Both helpers need the provider given to the constructor to be the application object,
        /// since they reach the wizard and the mailbox service through it.
        /// </summary>
        private WizardControl GetWizardControl()
        {
            return (_serviceProvider as SyvaRexApplication).PopMongerUIManager.RightPane.Wizard;
        }

        private IMailboxService GetMailboxService()
        {
            return (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService;
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the context menus and the tooltip, so disposing it disposes them as well.
        /// </summary>
        private IContainer components;
        private OptimizedTreeView mainTreeView;
        private ContextMenuStrip cmNewMailBox;
        private ToolStripMenuItem addMailoxToolStripMenuItem;
        private ContextMenuStrip cmAddTask;
        private ToolStripMenuItem addTaskToolStripMenuItem;
        private ContextMenuStrip cmAddFilter;
        private ToolStripMenuItem addFilterToolStripMenuItem;
        private ContextMenuStrip cmAddAction;
        private ToolStripMenuItem addAcitonToolStripMenuItem;
        private ContextMenuStrip cmMailBox;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem dublicateToolStripMenuItem;
        private ToolStripMenuItem runToolStripMenuItem;
        private ContextMenuStrip cmFilter;
        private ToolStripMenuItem deleteToolStripMenuItem2;
        private ContextMenuStrip cmTask;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ContextMenuStrip cmAction;
        private ToolStripMenuItem deleteToolStripMenuItem3;
        private ToolTip toolTip;
        private ToolStripMenuItem runAllMailboxesToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripMenuItem stopAllMailboxesToolStripMenuItem;

        /// <summary>
        /// Disposes the designer components together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the context menus, tree and tooltip, sets their text and sizes, and wires every
        /// handler in this class to its control event. A handler renamed here must also be renamed
        /// in its wiring.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            cmNewMailBox = new ContextMenuStrip(components);
            addMailoxToolStripMenuItem = new ToolStripMenuItem();
            runAllMailboxesToolStripMenuItem = new ToolStripMenuItem();
            stopAllMailboxesToolStripMenuItem = new ToolStripMenuItem();
            cmAddTask = new ContextMenuStrip(components);
            addTaskToolStripMenuItem = new ToolStripMenuItem();
            cmAddFilter = new ContextMenuStrip(components);
            addFilterToolStripMenuItem = new ToolStripMenuItem();
            cmAddAction = new ContextMenuStrip(components);
            addAcitonToolStripMenuItem = new ToolStripMenuItem();
            cmMailBox = new ContextMenuStrip(components);
            runToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            dublicateToolStripMenuItem = new ToolStripMenuItem();
            stopToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            enableToolStripMenuItem = new ToolStripMenuItem();
            cmFilter = new ContextMenuStrip(components);
            deleteToolStripMenuItem2 = new ToolStripMenuItem();
            cmTask = new ContextMenuStrip(components);
            deleteToolStripMenuItem1 = new ToolStripMenuItem();
            duplicateToolStripMenuItem = new ToolStripMenuItem();
            cmAction = new ContextMenuStrip(components);
            deleteToolStripMenuItem3 = new ToolStripMenuItem();
            toolTip = new ToolTip(components);
            mainTreeView = new OptimizedTreeView();
            cmNewMailBox.SuspendLayout();
            cmAddTask.SuspendLayout();
            cmAddFilter.SuspendLayout();
            cmAddAction.SuspendLayout();
            cmMailBox.SuspendLayout();
            cmFilter.SuspendLayout();
            cmTask.SuspendLayout();
            cmAction.SuspendLayout();
            SuspendLayout();
            // 
            // cmNewMailBox
            // 
            cmNewMailBox.Items.AddRange(new ToolStripItem[]
                                            {
                                                addMailoxToolStripMenuItem,
                                                runAllMailboxesToolStripMenuItem,
                                                stopAllMailboxesToolStripMenuItem
                                            });
            cmNewMailBox.Name = "cmNewMailBox";
            cmNewMailBox.Size = new Size(191, 92);
            cmNewMailBox.Opening += cmNewMailBox_Opening;
            // 
            // addMailoxToolStripMenuItem
            // 
            addMailoxToolStripMenuItem.Name = "addMailoxToolStripMenuItem";
            addMailoxToolStripMenuItem.Size = new Size(190, 22);
            addMailoxToolStripMenuItem.Text = "Add Mailbox";
            addMailoxToolStripMenuItem.Click += addMailoxToolStripMenuItem_Click;
            // 
            // runAllMailboxesToolStripMenuItem
            // 
            runAllMailboxesToolStripMenuItem.Name = "runAllMailboxesToolStripMenuItem";
            runAllMailboxesToolStripMenuItem.Size = new Size(190, 22);
            runAllMailboxesToolStripMenuItem.Text = "Check All Mailboxes";
            runAllMailboxesToolStripMenuItem.Click += runAllMailboxesToolStripMenuItem_Click;
            // 
            // stopAllMailboxesToolStripMenuItem
            // 
            stopAllMailboxesToolStripMenuItem.Name = "stopAllMailboxesToolStripMenuItem";
            stopAllMailboxesToolStripMenuItem.Size = new Size(190, 22);
            stopAllMailboxesToolStripMenuItem.Text = "Stop All Mailboxes";
            stopAllMailboxesToolStripMenuItem.Click += stopAllMailboxesToolStripMenuItem_Click;
            // 
            // cmAddTask
            // 
            cmAddTask.Items.AddRange(new ToolStripItem[] {addTaskToolStripMenuItem});
            cmAddTask.Name = "cmAddTask";
            cmAddTask.Size = new Size(128, 26);
            cmAddTask.Opening += cmAddTask_Opening;
            // 
            // addTaskToolStripMenuItem
            // 
            addTaskToolStripMenuItem.Name = "addTaskToolStripMenuItem";
            addTaskToolStripMenuItem.Size = new Size(127, 22);
            addTaskToolStripMenuItem.Text = "Add task";
            addTaskToolStripMenuItem.Click += addTaskToolStripMenuItem_Click;
            // 
            // cmAddFilter
            // 
            cmAddFilter.Items.AddRange(new ToolStripItem[] {addFilterToolStripMenuItem});
            cmAddFilter.Name = "cmAddFilter";
            cmAddFilter.Size = new Size(130, 26);
            cmAddFilter.Opening += cmAddFilter_Opening;
            // 
            // addFilterToolStripMenuItem
            // 
            addFilterToolStripMenuItem.Name = "addFilterToolStripMenuItem";
            addFilterToolStripMenuItem.Size = new Size(129, 22);
            addFilterToolStripMenuItem.Text = "Add filter";
            addFilterToolStripMenuItem.Click += addFilterToolStripMenuItem_Click;
            // 
            // cmAddAction
            // 
            cmAddAction.Items.AddRange(new ToolStripItem[] {addAcitonToolStripMenuItem});
            cmAddAction.Name = "contextMenuStrip4";
            cmAddAction.Size = new Size(137, 26);
            cmAddAction.Opening += cmAddAction_Opening;
            // 
            // addAcitonToolStripMenuItem
            // 
            addAcitonToolStripMenuItem.Name = "addAcitonToolStripMenuItem";
            addAcitonToolStripMenuItem.Size = new Size(136, 22);
            addAcitonToolStripMenuItem.Text = "Add aciton";
            addAcitonToolStripMenuItem.Click += addAcitonToolStripMenuItem_Click;
            // 
            // cmMailBox
            // 
            cmMailBox.Items.AddRange(new ToolStripItem[]
                                         {
                                             runToolStripMenuItem,
                                             deleteToolStripMenuItem,
                                             dublicateToolStripMenuItem,
                                             stopToolStripMenuItem,
                                             toolStripMenuItem2,
                                             enableToolStripMenuItem
                                         });
            cmMailBox.Name = "cmMailBox";
            cmMailBox.Size = new Size(130, 120);
            cmMailBox.Opening += cmMailBox_Opening;
            // 
            // runToolStripMenuItem
            // 
            runToolStripMenuItem.Name = "runToolStripMenuItem";
            runToolStripMenuItem.Size = new Size(129, 22);
            runToolStripMenuItem.Text = "Run";
            runToolStripMenuItem.Click += runToolStripMenuItem_Click;
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Size = new Size(129, 22);
            deleteToolStripMenuItem.Text = "Delete";
            deleteToolStripMenuItem.Click += deleteToolStripMenuItem_Click;
            // 
            // dublicateToolStripMenuItem
            // 
            dublicateToolStripMenuItem.Name = "dublicateToolStripMenuItem";
            dublicateToolStripMenuItem.Size = new Size(129, 22);
            dublicateToolStripMenuItem.Text = "Duplicate";
            dublicateToolStripMenuItem.Click += dublicateToolStripMenuItem_Click;
            // 
            // stopToolStripMenuItem
            // 
            stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            stopToolStripMenuItem.Size = new Size(129, 22);
            stopToolStripMenuItem.Text = "Stop";
            stopToolStripMenuItem.Click += stopToolStripMenuItem_Click_1;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(126, 6);
            // 
            // enableToolStripMenuItem
            // 
            enableToolStripMenuItem.Name = "enableToolStripMenuItem";
            enableToolStripMenuItem.Size = new Size(129, 22);
            enableToolStripMenuItem.Text = "Enable";
            enableToolStripMenuItem.Click += enableToolStripMenuItem_Click;
            // 
            // cmFilter
            // 
            cmFilter.Items.AddRange(new ToolStripItem[] {deleteToolStripMenuItem2});
            cmFilter.Name = "cmFilter";
            cmFilter.Size = new Size(117, 26);
            cmFilter.Opening += cmFilter_Opening;
            // 
            // deleteToolStripMenuItem2
            // 
            deleteToolStripMenuItem2.Name = "deleteToolStripMenuItem2";
            deleteToolStripMenuItem2.Size = new Size(116, 22);
            deleteToolStripMenuItem2.Text = "Delete";
            deleteToolStripMenuItem2.Click += deleteToolStripMenuItem2_Click;
            // 
            // cmTask
            // 
            cmTask.Items.AddRange(new ToolStripItem[] {deleteToolStripMenuItem1, duplicateToolStripMenuItem});
            cmTask.Name = "cmTask";
            cmTask.Size = new Size(130, 48);
            cmTask.Opening += cmTask_Opening;
            // 
            // deleteToolStripMenuItem1
            // 
            deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            deleteToolStripMenuItem1.Size = new Size(129, 22);
            deleteToolStripMenuItem1.Text = "Delete";
            deleteToolStripMenuItem1.Click += deleteToolStripMenuItem1_Click;
            // 
            // duplicateToolStripMenuItem
            // 
            duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            duplicateToolStripMenuItem.Size = new Size(129, 22);
            duplicateToolStripMenuItem.Text = "Duplicate";
            duplicateToolStripMenuItem.Click += duplicateToolStripMenuItem_Click;
            // 
            // cmAction
            // 
            cmAction.Items.AddRange(new ToolStripItem[] {deleteToolStripMenuItem3});
            cmAction.Name = "cmAction";
            cmAction.Size = new Size(117, 26);
            cmAction.Opening += cmAction_Opening;
            // 
            // deleteToolStripMenuItem3
            // 
            deleteToolStripMenuItem3.Name = "deleteToolStripMenuItem3";
            deleteToolStripMenuItem3.Size = new Size(116, 22);
            deleteToolStripMenuItem3.Text = "Delete";
            deleteToolStripMenuItem3.Click += deleteToolStripMenuItem3_Click;
            // 
            // toolTip
            // 
            toolTip.AutoPopDelay = 9000;
            toolTip.InitialDelay = 300;
            toolTip.ReshowDelay = 100;
            // 
            // mainTreeView
            // 
            mainTreeView.AllowDrop = true;
            mainTreeView.Cursor = Cursors.Default;
            mainTreeView.Dock = DockStyle.Fill;
            mainTreeView.HideSelection = false;
            mainTreeView.HotTracking = true;
            mainTreeView.Location = new Point(0, 0);
            mainTreeView.Name = "mainTreeView";
            mainTreeView.ShowNodeToolTips = true;
            mainTreeView.Size = new Size(271, 301);
            mainTreeView.TabIndex = 0;
            mainTreeView.DragDrop += mainTreeView_DragDrop;
            mainTreeView.DragOver += mainTreeView_DragOver;
            mainTreeView.NodeMouseHover += mainTreeView_NodeMouseHover;
            mainTreeView.MouseMove += mainTreeView_MouseMove;
            mainTreeView.MouseLeave += mainTreeView_MouseLeave;
            mainTreeView.NodeMouseClick += treeView1_NodeMouseClick;
            mainTreeView.DragEnter += mainTreeView_DragEnter_1;
            mainTreeView.KeyUp += mainTreeView_KeyUp;
            mainTreeView.BeforeSelect += MainTreeViewBeforeSelect;
            mainTreeView.ItemDrag += mainTreeView_ItemDrag_1;
            // 
            // LeftPane
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainTreeView);
            Name = "LeftPane";
            Size = new Size(271, 301);
            cmNewMailBox.ResumeLayout(false);
            cmAddTask.ResumeLayout(false);
            cmAddFilter.ResumeLayout(false);
            cmAddAction.ResumeLayout(false);
            cmMailBox.ResumeLayout(false);
            cmFilter.ResumeLayout(false);
            cmTask.ResumeLayout(false);
            cmAction.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
