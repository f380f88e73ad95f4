using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.PopMonger.MailBodys.HelperClass;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Components;
using SyvaRex.Resources;
using SyvaRex.State;
using Rensalio.PopMonger.MailBodys;
using SyvaRex.OutBounds.HelperTypes;

namespace SyvaRex.OutBounds
{
    [StateItem(Place = StateItemPlace.LeftPane, State = "OutBounds")]
    public partial class LeftPane : BaseLeftPane, IStateObject
    {
        const string MAILMESSAGES = "Mail messages";

        TreeNode _selectedNodeForMenu;

        public LeftPane()
        {
            InitializeComponent();
            InitMainTreeView();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        public LeftPane(IServiceProvider provider) :this()
        {
            _serviceProvider = provider;
            _stateService = (provider.GetService(typeof(IUIStateService)) as IUIStateService);
        }

        #region IStateObject Members

        public void Activate(bool restore)
        {
            Visible = true;
        }

        public void Deactivate()
        {
            Visible = false;
        }

        public bool IsChanged()
        {
            return false;
        }
        #endregion


        private void InitMainTreeView()
        {            
            var imgList = new ImageList();
            imgList.TransparentColor = Color.Black;
            imgList.Images.Add(Resources.Images.TreeEmails);
            imgList.Images.Add(Resources.Images.TreeEmail);
            mainTreeView.ImageList = imgList;

            mainTreeView.Nodes.Clear();
            var parentNode = new TreeNode();
            parentNode.Text = MAILMESSAGES;
            parentNode.Name = MAILMESSAGES;
            parentNode.ContextMenuStrip = OutboundsStrip;
            parentNode.SelectedImageIndex = 0;
            parentNode.ImageIndex = 0;
            

            mainTreeView.BeginUpdate();
            mainTreeView.Nodes.Add(parentNode);
            mainTreeView.EndUpdate();
        }


        void mainTreeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            mainTreeView.Cursor = (e.Node == null) ? Cursors.Default : Cursors.Hand;
        }



        bool IsCurrentItemSelected(TreeNode node)
        {
            var name = ((_serviceProvider as SyvaRexApplication)).OutBoundsMailsUIManager.RightPane.WizardItem.WizardEntityName;
            var mailBody =  node.Tag as MailBody;
            if(mailBody!=null)
            {
                var id = mailBody.BodyID.ToString();
                return name == id;
            }
            return false;
        }
        

        bool _cancelSelect = false;
        void mainTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeViewHitTestInfo info = mainTreeView.HitTest(e.Location);
            if (info.Location != TreeViewHitTestLocations.Label && info.Location != TreeViewHitTestLocations.Image)
            {
                return;
            }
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
                _cancelSelect = true;
                mainTreeView.BeforeSelect -= mainTreeView_CancelBeforeSelect;
                mainTreeView.BeforeSelect += mainTreeView_CancelBeforeSelect;
                return;

             }

            var selectedNode = mainTreeView.SelectedNode;
            mainTreeView.SelectedNode = e.Node;
            if (mainTreeView.SelectedNode.Parent == null && mainTreeView.SelectedNode.Text == MAILMESSAGES)
            {   
               _stateService.CurrentState.DoEdit(new OutBoundsMailStub());
            }
            else if (mainTreeView.SelectedNode.Parent != null && mainTreeView.SelectedNode.Tag is MailBody)
            {
               _stateService.CurrentState.DoEdit(mainTreeView.SelectedNode.Tag as MailBody);
            }
            
            mainTreeView.SelectedNode = selectedNode;
        }

        private void mainTreeView_CancelBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (_cancelSelect)
            {
                e.Cancel = true;
                _cancelSelect = false;
            }
        }

        void mainTreeView_MouseLeave(object sender, EventArgs e)
        {
            mainTreeView.Cursor = Cursors.Default;
        }

        void mainTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (mainTreeView.GetNodeAt(e.X, e.Y) == null)
            {
                mainTreeView.Cursor = Cursors.Default;
                return;
            }
            TreeViewHitTestInfo info = mainTreeView.HitTest(e.Location);
            if (info.Location == TreeViewHitTestLocations.Image || info.Location == TreeViewHitTestLocations.Label)
                mainTreeView.Cursor = Cursors.Hand;
            else
                mainTreeView.Cursor = Cursors.Default;
        }
        #region MailBodySelextor 

        public void outBoundsMailsWizardPage_MailBodySelect(object sender, MailBodyEventArgs e)
        {
            var node = this.FindNode(e.MailBody);
            mainTreeView.SelectedNode =  node ?? mainTreeView.Nodes[MAILMESSAGES];
            mainTreeView.Focus();
        }
        #endregion

        #region OutBoundsManagerHandling

        public void OutBoundsDeleted(object sender, OutBoundEventArgs e)
        {
            GUIDeleter(e.OutBound);
        }
        #endregion

        #region MailBodyManagerHandling

        public void MailBodyCreated(object sender, MailBodyEventArgs e)
        {
            AddMailBodyTree(e.MailBody);
        }

        public void MailBodyChanged(object sender, MailBodyEventArgs e)
        {
            var node = this.FindNode(e.MailBody);
            if (node != null)
            {
                node.Text = e.MailBody.Name;
            }
        }

        public void MailBodyDeleted(object sender, MailBodyEventArgs e)
        {
             GUIDeleter(e.MailBody);
        }
        #endregion

        public void OpenProject(object sender, EventArgs e)
        {
            InitMainTreeView();
        }    
        public void NewProject(object sender, EventArgs e)
        {
            InitMainTreeView();
        }
        #region Helpers

        private void AddMailBodyTree(MailBody body)
        {
            if (String.IsNullOrEmpty(body.Name))
            {
                body.Name = "MailText " + Guid.NewGuid().ToString();
            }

            var newNode = new TreeNode();
            newNode.Text = body.Name;
            newNode.Tag = body;
            newNode.ContextMenuStrip = OutBoundStrip;

            newNode.SelectedImageIndex = 1;
            newNode.ImageIndex = 1;

            mainTreeView.BeginUpdate();
            mainTreeView.Nodes[MAILMESSAGES].Nodes.Add(newNode);
            mainTreeView.EndUpdate();
            mainTreeView.Nodes[MAILMESSAGES].Expand();
        }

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
            foreach (TreeNode node in mainTreeView.Nodes)
            {
                TreeNode currentNode = FindInNode(node, obj);
                if (currentNode != null) return currentNode;
            }
            return null;
        }

        private TreeNode FindInNode(TreeNode node, object obj)
        {
            if (node == null || obj == null) return null;
            if (node.Tag != null && node.Tag.Equals(obj)) return node;
            foreach (TreeNode subNode in node.Nodes)
            {
                TreeNode currentNode = FindInNode(subNode, obj);
                if (currentNode != null) return currentNode;
            }
            return null;
        }

        #endregion
        #region Menu handling
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsUserApproveNextAction()) return;
            WizardControl wizard = GetWizardControl();
            if (wizard == null) return;

            mainTreeView.SelectedNode = _selectedNodeForMenu;
            wizard.SetPage(States.OutboundEditMailWizardPage);
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (!UserApprove.UserApproveDelete("Are you sure you want to remove mail?"))
                return;
            var isWizardItem = mainTreeView.SelectedNode == _selectedNodeForMenu;
            mainTreeView.SelectedNode = _selectedNodeForMenu;
            if (mainTreeView.SelectedNode == null) return;
            if (!(mainTreeView.SelectedNode.Tag is MailBody)) return;
            (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailBodiesService.DeleteMailBody(mainTreeView.SelectedNode.Tag as MailBody);
            if (isWizardItem)
            {
                WizardControl wizard = GetWizardControl();
                wizard.SetPage(States.OutboundMailWizartPage);
            }   
        }

        bool IsUserApproveNextAction()
        {
            var wizard = GetWizardControl();
            if (!wizard.IsCurrentItemChange() || UserApprove.UserAproveWizardExit(wizard.CurrentItem))
                return true;
            return false;
        }

        WizardControl GetWizardControl()
        {
            return (_serviceProvider as SyvaRexApplication).OutBoundsMailsUIManager.RightPane.Wizard;
        }
        #endregion
     
    }
}
