/*
 * The Settings section's tree: PopMonger settings, the inbound, outbound and proxy servers (each
 * server under its list) and the bounce failures list. A click on a node has the Settings state
 * edit the node's object; the tree is filled anew when the pane is shown and when a server is
 * added, changed or deleted, and it follows the item a settings page selects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.OutBounds.HelperTypes;
using SyvaRex.Resources;
using SyvaRex.Settings.HelpersTypes;
using SyvaRex.State;

namespace SyvaRex.Settings
{
    [StateItem(Place = StateItemPlace.LeftPane, State = "Settings")]
    public class LeftPane : BaseLeftPane, IStateObject
    {
        private OptimizedTreeView mainTreeView;
        private TreeNode _settingsNode;
        private TreeNode _inboundsNode;
        private TreeNode _outboundsNode;
        private TreeNode _proxiesNode;
        private TreeNode _bounceNode;

        public LeftPane()
        {
            InitializeComponent();
            InitImages();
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
            FillTree();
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

        #region Settings events

        public void InBoundChanged(object sender, InBoundEventArgs e)
        {
            FillTree();
            SelectItem(e.Inbound);
        }

        public void OutBoundChanged(object sender, OutBoundEventArgs e)
        {
            FillTree();
            SelectItem(e.OutBound);
        }

        public void ProxyChanged(object sender, ProxyEventArgs e)
        {
            FillTree();
            SelectItem(e.Proxy);
        }

        /// <summary>
        /// Selects the node of the item a page shows; with no item, the node of the page's list.
        /// </summary>
        public void ItemSelected(object sender, ItemEventArgs e)
        {
            if (e.Item != null)
            {
                SelectItem(e.Item);
                return;
            }
            if (sender is SettingsWizardPage)
            {
                mainTreeView.SelectedNode = _settingsNode;
            }
            else if (sender is SyvaRex.InboundsWizardPage)
            {
                mainTreeView.SelectedNode = _inboundsNode;
            }
            else if (sender is ProxyWizardPage)
            {
                mainTreeView.SelectedNode = _proxiesNode;
            }
        }

        #endregion

        #region Tree

        private void InitImages()
        {
            ImageList list = new ImageList();
            list.Images.Add(TreeViewSettingSectionHelper.TreeSettings, Images.TreeSettings);
            list.Images.Add(TreeViewSettingSectionHelper.TreeInboundServers, Images.TreeInboundServers);
            list.Images.Add(TreeViewSettingSectionHelper.TreeInboundServer, Images.TreeInboundServer);
            list.Images.Add(TreeViewSettingSectionHelper.TreeOutboundServers, Images.TreeOutboundServers);
            list.Images.Add(TreeViewSettingSectionHelper.TreeOutboundServer, Images.TreeOutboundServer);
            list.Images.Add(TreeViewSettingSectionHelper.TreeProxies, Images.TreeProxies);
            list.Images.Add(TreeViewSettingSectionHelper.TreeProxy, Images.TreeProxy);
            list.Images.Add(TreeViewSettingSectionHelper.TreeBoxShot, Images.TreeBoxShot);
            mainTreeView.ImageList = list;
            FillTree();
        }

        /// <summary>
        /// Fills the tree from the application settings, keeping the selected item selected.
        /// </summary>
        private void FillTree()
        {
            object selected = mainTreeView.SelectedNode == null ? null : mainTreeView.SelectedNode.Tag;

            mainTreeView.BeginUpdate();
            mainTreeView.Nodes.Clear();
            _settingsNode = CreateNode(TreeViewSettingSectionHelper.Monger_settings, TreeViewSettingSectionHelper.TreeSettings, new MongerSettingsStub());
            _inboundsNode = CreateNode(TreeViewSettingSectionHelper.Inbound_Mail_Servers, TreeViewSettingSectionHelper.TreeInboundServers, new InBoundsStub());
            _outboundsNode = CreateNode(TreeViewSettingSectionHelper.Outbound_Mail_Servers, TreeViewSettingSectionHelper.TreeOutboundServers, new OutBoundsStub());
            _proxiesNode = CreateNode(TreeViewSettingSectionHelper.Proxy_Servers, TreeViewSettingSectionHelper.TreeProxies, new ProxyStub());
            _bounceNode = CreateNode(TreeViewSettingSectionHelper.Bounce, TreeViewSettingSectionHelper.TreeBoxShot, new BounceFailStub());
            mainTreeView.Nodes.AddRange(new TreeNode[] { _settingsNode, _inboundsNode, _outboundsNode, _proxiesNode, _bounceNode });

            ApplicationSettings settings = GetSettings();
            if (settings != null)
            {
                foreach (Inbound inbound in Join(settings.InBoundPool, settings.ProjectInboundPool))
                {
                    _inboundsNode.Nodes.Add(CreateNode(inbound.Server, TreeViewSettingSectionHelper.TreeInboundServer, inbound));
                }
                foreach (OutBound outBound in Join(settings.OutBoundPool, settings.ProjectOutBoundPool))
                {
                    _outboundsNode.Nodes.Add(CreateNode(outBound.ToString(), TreeViewSettingSectionHelper.TreeOutboundServer, outBound));
                }
                if (settings.ProxyPool != null)
                {
                    foreach (Rensalio.ProjectSettings.Proxy proxy in settings.ProxyPool)
                    {
                        _proxiesNode.Nodes.Add(CreateNode(proxy.Server, TreeViewSettingSectionHelper.TreeProxy, proxy));
                    }
                }
            }
            mainTreeView.ExpandAll();
            mainTreeView.EndUpdate();

            if (selected != null)
            {
                SelectItem(selected);
            }
        }

        private static IEnumerable<T> Join<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first != null)
            {
                foreach (T item in first)
                {
                    yield return item;
                }
            }
            if (second != null)
            {
                foreach (T item in second)
                {
                    yield return item;
                }
            }
        }

        private static TreeNode CreateNode(string text, string imageKey, object tag)
        {
            TreeNode node = new TreeNode(text);
            node.ImageKey = imageKey;
            node.SelectedImageKey = imageKey;
            node.Tag = tag;
            return node;
        }

        private void SelectItem(object item)
        {
            foreach (TreeNode root in mainTreeView.Nodes)
            {
                // The lists hold stubs, a new stub of the same type stands for the same list.
                if (root.Tag == item || (item != null && root.Tag.GetType() == item.GetType()))
                {
                    mainTreeView.SelectedNode = root;
                    return;
                }
                foreach (TreeNode node in root.Nodes)
                {
                    if (node.Tag == item)
                    {
                        mainTreeView.SelectedNode = node;
                        return;
                    }
                }
            }
        }

        private ApplicationSettings GetSettings()
        {
            SyvaRexApplication application = _serviceProvider as SyvaRexApplication;
            return application == null ? null : application.ApplicationSettings;
        }

        private void mainTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.Node == null || e.Node.Tag == null || _stateService == null)
            {
                return;
            }
            WizardControl wizard = (_serviceProvider as SyvaRexApplication).SettingsUIManager.RightPane.Wizard;
            if (wizard.IsCurrentItemChange() && !UserApprove.UserAproveWizardExit(wizard.CurrentItem))
            {
                return;
            }
            mainTreeView.SelectedNode = e.Node;
            _stateService.CurrentState.DoEdit(e.Node.Tag);
        }

        private void InitializeComponent()
        {
            this.mainTreeView = new SyvaRex.Components.OptimizedTreeView();
            this.SuspendLayout();
            // 
            // mainTreeView
            // 
            this.mainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTreeView.HideSelection = false;
            this.mainTreeView.HotTracking = true;
            this.mainTreeView.Indent = 19;
            this.mainTreeView.Location = new System.Drawing.Point(0, 0);
            this.mainTreeView.Name = "mainTreeView";
            this.mainTreeView.Size = new System.Drawing.Size(271, 301);
            this.mainTreeView.TabIndex = 1;
            this.mainTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.mainTreeView_NodeMouseClick);
            // 
            // LeftPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTreeView);
            this.Name = "LeftPane";
            this.Size = new System.Drawing.Size(271, 301);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
