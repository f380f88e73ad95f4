/*
 * Shows the configured proxy servers in a read-only grid, one row per proxy, with the proxy object
 * kept in the row's Tag, and lets the user add, edit or delete them from ribbon buttons, plain
 * buttons, context menus or a double-click. Adding switches the wizard to the single-proxy page.
 * Editing hands the proxy to the current UI state's DoEdit. Deleting removes it from the
 * application settings, writes the user settings and reloads this page. ProxyCreated, ProxyChanged
 * and ProxyDeleted keep the grid in step with proxy events, matching rows by their Tag. A
 * right-click on a row stores it in _selectedRow, which the context-menu items then act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Rensalio.PopMonger;

using SyvaRex.Components;
using SyvaRex.State;

using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using Rensalio.ProjectSettings;
using SyvaRex.Components.HelperTypes;
using SyvaRex.Helpers;

namespace SyvaRex.Settings
{
    public partial class ProxyWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        #region Private members

        // DataGridViewRow for the datagrid context menu system
        private DataGridViewRow _selectedRow = null;

        #endregion

        /// <summary>
        /// Occurs when an item is selected.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelected;

        /// <summary>
        /// InitializeRibbon builds the ribbon widgets apart from the form controls. The provider is
        /// kept because later steps query it for IUIStateService and IApplicationSettingService,
        /// and DeleteProxy casts it to SyvaRexApplication.
        /// </summary>
        public ProxyWizardPage(IServiceProvider provider)            
        {
            InitializeComponent();
            InitializeRibbon();
            _serviceProvider = provider;            
        }

        /// <summary>
        /// Gets a value indicating whether the page has changes.
        /// </summary>
        public bool Change
        {
            // Always false, so this page never reports pending changes to the wizard.
            get { return false; }
        }

        #region IWizardItem Members

        /// <summary>
        /// Shows the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Show(Object obj)
        {
            // Only the argument's type is checked. The stub's contents are never read, and the
            // call just navigates to the proxy-servers state.
            if (!(obj is SyvaRex.Settings.HelpersTypes.ProxyStub))
            {
                throw new ArgumentException("obj hasn't ProxyStub type.");
            }

            _wizard.SetPage(SyvaRex.State.States.ProxyServers);
        }

        /// <summary>
        /// Activates the specified info.
        /// </summary>
        /// <param name="info">The info.</param>
        public void Activate(WizardPageInfo info)
        {
            _active = true;

            info.CanBack = false;
            info.CanNext = true;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;

            // This runs before the name and help fields are set, and it replaces the page's ribbon
            // chunks and tab name.
            UpdateAndFixRibbon(info);

            info.Name = SyvaRex.State.States.ProxyServers;
            info.DisplayName = SyvaRex.State.States.ProxyServers;
            info.OnlineHelp = SyvaRex.Resources.UrlHelp.SettingsProxyServersPage;

            ActivateNext(info);

            // This call comes after every info field has been filled, so it receives the finished
            // page info.
            InstallMenu.InstallProxyFirst(info, _serviceProvider);

            // Raises ItemSelected with a null object and the proxy-servers path.
            OnItemSelected(null, TreeViewSettingSectionHelper.Proxy_Servers);
        }

        #region Ribbon helper functions

        /// <summary>
        /// The chunk and info.Chunks are both cleared before the three buttons are added again.
        /// Without this, every activation would append duplicate widgets, and chunks left over from
        /// other pages would stay visible.
        /// </summary>
        private void UpdateAndFixRibbon(WizardPageInfo info)
        {
            // For activation
            proxyServerChunk.Items.Clear();
            proxyServerChunk.Items.AddRange(new WidgetBase[] { rbntNewProxyServer,
                                                              rbntEditProxyServer, 
                                                              rbntDeleteProxyServer});
            // Fix CurrentTab
            info.Chunks.Clear();
            info.Chunks.Add(proxyServerChunk);
            info.TabName = "ribbonSettingsTab";

        }

        #endregion

        /// <summary>
        /// Next is enabled only when the grid has at least one row. For example, RowCount 0 gives
        /// CanNext false, and RowCount 2 gives true.
        /// </summary>
        private void ActivateNext(WizardPageInfo info)
        {
            if (dataGridViewProxys.RowCount > 0)
            {
                info.CanNext = true;
            }
            else
            {
                info.CanNext = false;
            }
        }

        /// <summary>
        /// Follows the same rule as ActivateNext, but writes straight to the wizard because the
        /// page is already showing, for example right after a row is removed.
        /// </summary>
        private void ReactivateNext()
        {
            if (dataGridViewProxys.RowCount > 0)
            {
                _wizard.CanNext = true;
            }
            else
            {
                _wizard.CanNext = false;
            }            
        }

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public void Apply()
        {            
        }

        /// <summary>
        /// Action for the next button
        /// </summary>
        /// <returns></returns>
        public Boolean NextAction()
        {
            // Next acts as "edit the current row". Returning false keeps the wizard on this page
            // when no row holding a Proxy is current.
            if (!IsProxySelected())
            {
                MessageBox.Show("Please select a proxy server to edit before clicking the 'Edit' button.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // The result of the "as" cast is used without a null check, so the provider must
            // supply an IUIStateService.
            IUIStateService uiState = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            uiState.CurrentState.DoEdit(dataGridViewProxys.CurrentRow.Tag as Rensalio.ProjectSettings.Proxy);

            return true;
        }

        /// <summary>
        /// Actions the back button.
        /// </summary>
        /// <returns></returns>
        public Boolean BackAction()
        {
            return true;
        }

        /// <summary>
        /// Deactivates this page.
        /// </summary>
        public Boolean Deactivate()
        {
            return true;
        }

        /// <summary>
        /// Get next page name.
        /// </summary>
        public string Next
        {
            // An empty string is returned for the next page. Back, below, names this page's own
            // state.
            get { return string.Empty; }
        }

        /// <summary>
        /// Get prev page name.
        /// </summary>
        public string Back
        {
            get { return SyvaRex.State.States.ProxyServers; }
        }
        #endregion

        #region Proxy event handlers

        /// <summary>
        /// CreateCells fills the values in column order: Type, Server, Account. The proxy goes into
        /// Tag so that ProxyChanged and ProxyDeleted can find the row later with Equals.
        /// </summary>
        public void ProxyCreated(object sender, ProxyEventArgs e)
        {
            DataGridViewRow row = new DataGridViewRow();

            // Set tag
            row.Tag = e.Proxy;

            // Create row
            row.CreateCells(dataGridViewProxys, ApplicationSettingsHelper.ConvertProxyType(e.Proxy.Type),
                                                e.Proxy.Server,
                                                e.Proxy.Credential.UserName);

            // Add the row
            this.dataGridViewProxys.Rows.Add(row);

            // Sort
            DataGridViewHelper.ReSorting(dataGridViewProxys);
        }

        public void ProxyChanged(object sender, ProxyEventArgs e)
        {
            // Row matching uses Proxy.Equals against the Tag. Cells are reached by column Name, so
            // renaming a column in the designer would break these lookups. Only the first matching
            // row is updated.
            foreach (var row in dataGridViewProxys.Rows.Cast<DataGridViewRow>())
            {
                if (row.Tag.Equals(e.Proxy))
                {
                    row.Cells["colType"].Value = ApplicationSettingsHelper.ConvertProxyType(e.Proxy.Type);
                    row.Cells["colServer"].Value = e.Proxy.Server;
                    row.Cells["colAccount"].Value = e.Proxy.Credential.UserName;
                    
                    DataGridViewHelper.ReSorting(dataGridViewProxys);
                    break;
                }
            }
        }

        public void ProxyDeleted(object sender, ProxyEventArgs e)
        {
            foreach (var row in dataGridViewProxys.Rows.Cast<DataGridViewRow>())
            {
                // Removing a row while iterating Rows would disturb the enumeration; the break
                // right after Remove leaves the loop before the next step.
                if (row.Tag.Equals(e.Proxy))
                {
                    dataGridViewProxys.Rows.Remove(row);
                    ReactivateNext();
                    break;
                }
            }            
        }

        #endregion

        #region CRUD control functions
        /// <summary>
        /// Only navigates. The grid row for the new proxy arrives later through ProxyCreated.
        /// </summary>
        private void AddProxy()
        {
            _wizard.SetPage(SyvaRex.State.States.Proxy);
        }

        private void EditProxy(Rensalio.ProjectSettings.Proxy proxy)
        {
            IUIStateService uiState = _serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService;
            uiState.CurrentState.DoEdit(proxy);
        }

        /// <summary>
        /// Steps run in this order: delete from the settings model, write the user settings, then
        /// reload the page. The provider must be a SyvaRexApplication, or the cast yields null.
        /// </summary>
        private void DeleteProxy(Rensalio.ProjectSettings.Proxy proxy)
        {
            // Call to an action
            var application = this._serviceProvider as SyvaRexApplication;
            application.ApplicationSettings.DeleteProxy( proxy);
                
            // Synchronize settings model.
            var appService = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            appService.SetUserSettings();

            // Reloading the page is the visible result of the delete.
            Wizard.SetPage(SyvaRex.State.States.ProxyServers);
        }
        #endregion

        #region Ribbon events
        private void rbntNewProxyServer_Activate(object sender, EventArgs e)
        {
            AddProxy();
        }

        private void rbntEditProxyServer_Activate(object sender, EventArgs e)
        {
            // The same guard appears in NextAction and in the context-menu handlers: a current row
            // must exist and its Tag must be a Proxy.
            if (!IsProxySelected())
            {
                System.Windows.Forms.MessageBox.Show("Please select a proxy server to edit before clicking the 'Edit' button", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            EditProxy(dataGridViewProxys.CurrentRow.Tag as Rensalio.ProjectSettings.Proxy);
        }

        private void rbntDeleteProxyServer_Activate(object sender, EventArgs e)
        {
            if (!IsProxySelected())
            {
                System.Windows.Forms.MessageBox.Show("Please select a proxy server to delte before clicking the 'Delete' button", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            // The proxy is deleted only after the user confirms.
            if (UserApprove.UserApproveDelete("Are you sure you want to remove proxy server?"))
            {
                DeleteProxy(dataGridViewProxys.CurrentRow.Tag as Rensalio.ProjectSettings.Proxy);
            }
        }
        #endregion

        #region Private helper functions
        private void OnItemSelected(object obj, String path)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler<ItemEventArgs> handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(obj, path));
            }
        }

        /// <summary>
        /// Returns true only when there is a current row whose Tag is a Proxy. A row with a null or
        /// foreign Tag counts as no selection.
        /// </summary>
        private bool IsProxySelected()
        {
            if (dataGridViewProxys.CurrentRow == null)
            {
                return false;
            }
            
            if (!(dataGridViewProxys.CurrentRow.Tag is Rensalio.ProjectSettings.Proxy))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Events hanlder from buttons
        private void btnNew_Click_1(object sender, EventArgs e)
        {
            AddProxy();
        }

        private void btnEdit_Click_1(object sender, EventArgs e)
        {
            // The buttons reuse the ribbon handlers, so the selection check, message and
            // confirmation are the same on both paths.
            rbntEditProxyServer_Activate(sender, e);
        }

        private void btnDelete_Click_1(object sender, EventArgs e)
        {
            rbntDeleteProxyServer_Activate(sender, e);
        }

        #endregion

        #region contextMenuStrip click events
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddProxy();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The check reads CurrentRow, but the edit uses _selectedRow. CellMouseClick makes the
            // two the same row before this menu is shown.
            if (!IsProxySelected())
            {
                System.Windows.Forms.MessageBox.Show("Please select a proxy server to edit before clicking the 'Edit' menu item", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            EditProxy(_selectedRow.Tag as Rensalio.ProjectSettings.Proxy);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsProxySelected())
            {
                System.Windows.Forms.MessageBox.Show("Please select a proxy server to delete before clicking the 'Delete' menu item", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            if (UserApprove.UserApproveDelete("Are you sure you want to remove proxy server?"))
            {
                DeleteProxy(_selectedRow.Tag as Rensalio.ProjectSettings.Proxy);
            }
        }
        #endregion

        #region DataGrid events
        private void dataGridViewProxys_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header, and double-clicking it does not start an
            // edit.
            if (e.RowIndex == -1)
                return;
            
            rbntEditProxyServer_Activate(sender, e);             
        }

        private void dataGridViewProxys_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click on empty grid space (HitTest type None) offers only Add. Right-clicks
            // on cells are handled in CellMouseClick.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var result = dataGridViewProxys.HitTest(e.X, e.Y);                
                if (result.Type == DataGridViewHitTestType.None)
                {                                        
                    contextMenuStripAdd.Show(dataGridViewProxys, new Point(e.X, e.Y));                    
                }
            }
        }

        private void dataGridViewProxys_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {            
            // The index checks exclude header cells. CurrentCell is set first so that CurrentRow,
            // which IsProxySelected reads, matches _selectedRow. The menu is placed at the cell's
            // display rectangle plus the click offset within the cell: a cell at (100, 40) clicked
            // at (5, 3) opens the menu at (105, 43) in grid coordinates.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right)
            {
                // Make the clicked row the current one
                dataGridViewProxys.CurrentCell = dataGridViewProxys.Rows[e.RowIndex].Cells[e.ColumnIndex];

                // Let's select row
                dataGridViewProxys.Rows[e.RowIndex].Selected = true;

                // Take selected row
                _selectedRow = dataGridViewProxys.Rows[e.RowIndex] as DataGridViewRow;

                // Get cell location
                Rectangle locData = dataGridViewProxys.GetCellDisplayRectangle(e.ColumnIndex, dataGridViewProxys.SelectedRows[0].Index, true);
                
                // Show context menu
                contextMenuStripExisting.Show(sender as Control, locData.X + e.X, locData.Y + e.Y);                
            }
        }
        #endregion

        #region IObjectEditor Members

        /// <summary>
        /// Gets the name of the wizard entity.
        /// </summary>
        /// <value>The name of the wizard entity.</value>
        public string WizardEntityName
        {
            get
            {
                // No entity name is exposed for this page, so callers receive null.
                return null;
            }
        }

        #endregion
    }
}
