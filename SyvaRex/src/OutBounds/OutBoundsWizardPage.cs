/*
 * A wizard page that lists outbound mail servers in a read-only grid and offers add, edit and
 * delete through buttons, ribbon buttons, context menus and double-click. Each grid row is tagged
 * with its OutBound object, and the OutBoundsCreated, OutBoundsChanged and OutBoundsDeleted
 * handlers find rows by comparing that tag. Activation sets the wizard's buttons and replaces the
 * ribbon chunks with this page's chunk, and it enables Next only when the grid has rows. Edit
 * hands the chosen outbound to the current UI state and raises ItemSelected. Delete asks for
 * confirmation, removes the outbound from application settings, saves user settings and reloads
 * this page, while add navigates to the single-outbound page.
 */
namespace SyvaRex.OutBounds
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Divelements.SandRibbon;
    using Rensalio.Mail.Auth;
    using SyvaRex.PopMonger.HelpersTypes;
    using Rensalio.ProjectSettings;
    using Rensalio.ProjectSettings.Bounds;
    using SyvaRex;
    using SyvaRex.Components;
    using SyvaRex.Components.HelperTypes;
    using SyvaRex.Helpers;
    using SyvaRex.OutBounds.HelperTypes;
    using SyvaRex.Resources;
    using SyvaRex.State;

    public partial class OutBoundsWizardPage : BaseUserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Container created in InitializeComponent that owns the tooltip and both context menus;
        /// the designer's Dispose disposes it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Row recorded on the last right-click of a data cell; the context menu's Edit and Delete
        /// act on this row rather than on CurrentRow.
        /// </summary>
        private DataGridViewRow _selectedRow;
        /// <summary>
        /// Public delegate field raised through OnItemSelected with an object and a settings-tree
        /// path; Activate sends null with the outbound section path, and EditOutbound sends the
        /// outbound with an empty path.
        /// </summary>
        public EventHandler<ItemEventArgs> ItemSelected;

        /// <summary>
        /// Designer controls are built first, then the ribbon widgets that UpdateAndFixRibbon
        /// re-adds on each activation; the provider is kept for the service lookups in
        /// EditOutbound, DeleteOutbound and Activate.
        /// </summary>
        public OutBoundsWizardPage(IServiceProvider provider)
        {
            this.InitializeComponent();
            this.InitializeRibbon();
            this._serviceProvider = provider;
        }

        /// <summary>
        /// The argument must be an OutBoundsStub or an ArgumentException is thrown; its contents
        /// are not read, and the wizard is sent to this list page.
        /// </summary>
        public void Show(object obj)
        {
            if (!(obj is OutBoundsStub))
            {
                throw new ArgumentException("obj hasn't OutBoundsStub type.");
            }
            this._wizard.SetPage(States.SettingPageOutbounds);
        }

        /// <summary>
        /// Always false; Apply does nothing, so the page holds no pending edits of its own.
        /// </summary>
        public bool Change
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Back is disabled, and Apply is shown but disabled. The CanNext value set here is only a
        /// default, because ActivateNext overwrites it from the row count.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            info.CanBack = false;
            info.CanNext = true;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.OnlineHelp = UrlHelp.SettingsOutboundMailServersPage;
            this.UpdateAndFixRibbon(info);
            info.Name = States.SettingPageOutbounds;
            info.DisplayName = "Outbound Mail Servers";
            // For example, an empty grid leaves Next disabled even though it was set true above.
            this.ActivateNext(info);
            InstallMenu.InstallOutbounServersFirst(info, this._serviceProvider);
            // Raises ItemSelected with no object and the outbound mail servers section path.
            this.OnItemSelected(null, TreeViewSettingSectionHelper.Outbound_Mail_Servers);
        }

        /// <summary>
        /// Re-adds the three ribbon buttons each time and makes this chunk the only one in info, so
        /// chunks from a previously shown page do not stay on the tab.
        /// </summary>
        private void UpdateAndFixRibbon(WizardPageInfo info)
        {
            this.otboundsServers.Items.Clear();
            this.otboundsServers.Items.AddRange(new WidgetBase[] { this.rbntNewOtboundsServer, this.rbntEditOtboundsServer, this.rbntDeleteOtboundsServer });
            info.Chunks.Clear();
            info.Chunks.Add(this.otboundsServers);
            info.TabName = "ribbonSettingsTab";
        }

        /// <summary>
        /// CanNext is true only with at least one row; with zero rows NextAction would have no row
        /// to edit.
        /// </summary>
        private void ActivateNext(WizardPageInfo info)
        {
            if (this.dataGridViewMailServers.RowCount > 0)
            {
                info.CanNext = true;
            }
            else
            {
                info.CanNext = false;
            }
        }

        /// <summary>
        /// Same rule as ActivateNext, but it writes to the live wizard for changes made while the
        /// page is already shown, such as in OutBoundsDeleted.
        /// </summary>
        private void ReactivateNext()
        {
            if (this.dataGridViewMailServers.RowCount > 0)
            {
                this._wizard.CanNext = true;
            }
            else
            {
                this._wizard.CanNext = false;
            }
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Next does not move on by itself: it opens the selected outbound for editing and returns
        /// true, or with no selection it shows a message and returns false, keeping the wizard on
        /// this page.
        /// </summary>
        public bool NextAction()
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to edit before clicking the 'Next' button", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            this.EditOutbound(this.dataGridViewMailServers.CurrentRow.Tag as OutBound);
            return true;
        }

        public bool BackAction()
        {
            return true;
        }

        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// Empty, because NextAction opens the editor itself.
        /// </summary>
        public string Next
        {
            get
            {
                return string.Empty;
            }
        }

        public string Back
        {
            get
            {
                return States.Outbound;
            }
        }

        /// <summary>
        /// Adds one row for a new outbound and tags it with the object so the change and delete
        /// handlers can find it. Cells follow the column order Type, Server, Account. Express rows
        /// show a fixed host and the credential user name, while SMTP rows show the outbound's
        /// server and a blank account when AuthType is None.
        /// </summary>
        public void OutBoundsCreated(object sender, OutBoundEventArgs e)
        {
            DataGridViewRow tempRow = new DataGridViewRow();
            tempRow.Tag = e.OutBound;
            object[] cellValues = new object[3];
            if (e.OutBound.Type == OutBoundType.Express)
            {
                cellValues[0] = "Express";
                cellValues[1] = "rensalio.com";
                cellValues[2] = e.OutBound.Credential.UserName;
            }
            else
            {
                cellValues[0] = "SMTP Server";
                cellValues[1] = e.OutBound.Server;
                cellValues[2] = (e.OutBound.AuthType == AuthType.None) ? "" : e.OutBound.Credential.UserName;
            }
            tempRow.CreateCells(this.dataGridViewMailServers, cellValues);
            this.dataGridViewMailServers.Rows.Add(tempRow);
            // Restores the grid's sort, since Rows.Add appends at the end.
            DataGridViewHelper.ReSorting(this.dataGridViewMailServers);
        }

        /// <summary>
        /// Rewrites the cells of the row whose Tag equals the changed outbound, by column name and
        /// with the same rules as OutBoundsCreated; only the first match is updated, and the grid
        /// is unchanged if no row matches.
        /// </summary>
        public void OutBoundsChanged(object sender, OutBoundEventArgs e)
        {
            foreach (DataGridViewRow row in this.dataGridViewMailServers.Rows)
            {
                if (row.Tag.Equals(e.OutBound))
                {
                    if (e.OutBound.Type == OutBoundType.Express)
                    {
                        row.Cells["colType"].Value = "Express";
                        row.Cells["colServer"].Value = "rensalio.com";
                        row.Cells["colAccount"].Value = e.OutBound.Credential.UserName;
                    }
                    else
                    {
                        row.Cells["colType"].Value = "SMTP Server";
                        row.Cells["colServer"].Value = e.OutBound.Server;
                        row.Cells["colAccount"].Value = (e.OutBound.AuthType == AuthType.None) ? "" : e.OutBound.Credential.UserName;
                    }
                    DataGridViewHelper.ReSorting(this.dataGridViewMailServers);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the first row whose Tag equals the deleted outbound, then updates Next so it is
        /// disabled once the grid is empty.
        /// </summary>
        public void OutBoundsDeleted(object sender, OutBoundEventArgs e)
        {
            foreach (DataGridViewRow row in this.dataGridViewMailServers.Rows)
            {
                if (row.Tag.Equals(e.OutBound))
                {
                    this.dataGridViewMailServers.Rows.Remove(row);
                    this.ReactivateNext();
                    // Leaves the loop right after the removal so enumeration does not continue
                    // over the changed row collection.
                    break;
                }
            }
        }

        private void rbntNewOtboundsServer_Activate(object sender, EventArgs e)
        {
            this.AddOutbound();
        }

        private void rbntEditOtboundsServer_Activate(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to edit before clicking the 'Edit Outbound' button", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.EditOutbound(this.dataGridViewMailServers.CurrentRow.Tag as OutBound);
            }
        }

        /// <summary>
        /// Deleting needs a selected outbound and a confirmed prompt; if the prompt is declined,
        /// nothing happens.
        /// </summary>
        private void rbntDeleteOtboundsServer_Activate(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to delete before clicking the 'Delete Outbound' button", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (UserApprove.UserApproveDelete("Are you sure you want to remove outbound server?"))
            {
                this.DeleteOutbound(this.dataGridViewMailServers.CurrentRow.Tag as OutBound);
            }
        }

        /// <summary>
        /// Navigates to the single-outbound page (SettingPageOutbound), not to this list page
        /// (SettingPageOutbounds).
        /// </summary>
        private void AddOutbound()
        {
            this._wizard.SetPage(States.SettingPageOutbound);
        }

        /// <summary>
        /// Passes the outbound to the current UI state's DoEdit, then raises ItemSelected with it
        /// and an empty path.
        /// </summary>
        private void EditOutbound(OutBound outbound)
        {
            (this._serviceProvider.GetService(typeof(IUIStateService)) as IUIStateService).CurrentState.DoEdit(outbound);
            this.OnItemSelected(outbound, "");
        }

        /// <summary>
        /// Removes the outbound from the application settings, saves user settings through the
        /// settings service, then re-shows this list page; the provider must be a
        /// SyvaRexApplication for the first cast to yield an object.
        /// </summary>
        private void DeleteOutbound(OutBound outbound)
        {
            (this._serviceProvider as SyvaRexApplication).ApplicationSettings.DeleteOutBound(outbound);
            (this._serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService).SetUserSettings();
            this.Wizard.SetPage(States.SettingPageOutbounds);
        }

        /// <summary>
        /// Same navigation as AddOutbound.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this._wizard.SetPage(States.SettingPageOutbound);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to edit before clicking the 'Edit' button", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.EditOutbound(this.dataGridViewMailServers.CurrentRow.Tag as OutBound);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to delete before clicking the 'Delete' button", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (UserApprove.UserApproveDelete("Are you sure you want to remove outbound server?"))
            {
                this.DeleteOutbound(this.dataGridViewMailServers.CurrentRow.Tag as OutBound);
            }
        }

        /// <summary>
        /// RowIndex -1 is the column header, so header double-clicks are ignored; a data row takes
        /// the Edit button path, including its selection check.
        /// </summary>
        private void dataGridViewMailServers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                this.btnEdit_Click(sender, e);
            }
        }

        /// <summary>
        /// A selection counts only when a current row exists and its Tag is an OutBound, as set by
        /// OutBoundsCreated.
        /// </summary>
        private bool IsOutboundSelected()
        {
            return ((this.dataGridViewMailServers.CurrentRow != null) && (this.dataGridViewMailServers.CurrentRow.Tag is OutBound));
        }

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot lead to invoking null.
        /// </summary>
        private void OnItemSelected(object obj, string path)
        {
            EventHandler<ItemEventArgs> itemSelected = this.ItemSelected;
            if (itemSelected != null)
            {
                itemSelected(this, new ItemEventArgs(obj, path));
            }
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddOutbound();
        }

        /// <summary>
        /// The check reads CurrentRow while the edit uses _selectedRow; CellMouseClick sets both to
        /// the same row before this menu opens.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to edit before clicking the 'Edit' menu item", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.EditOutbound(this._selectedRow.Tag as OutBound);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.IsOutboundSelected())
            {
                MessageBox.Show("Please select a outbound server to delete before clicking the 'Delete' menu item", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (UserApprove.UserApproveDelete("Are you sure you want to remove outbound server?"))
            {
                this.DeleteOutbound(this._selectedRow.Tag as OutBound);
            }
        }

        /// <summary>
        /// A right-click on empty grid space (hit type None) opens the Add menu at the pointer;
        /// right-clicks on cells go to CellMouseClick instead.
        /// </summary>
        private void dataGridViewMailServers_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo info = this.dataGridViewMailServers.HitTest(e.X, e.Y);
                if (info.Type == DataGridViewHitTestType.None)
                {
                    this.contextMenuStripNew.Show(this.dataGridViewMailServers, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Only right-clicks on data cells qualify, not on headers. The clicked cell becomes
        /// current and its row is selected and recorded in _selectedRow before the Edit/Delete menu
        /// opens.
        /// </summary>
        private void dataGridViewMailServers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (((e.RowIndex >= 0) && (e.ColumnIndex >= 0)) && (e.Button == MouseButtons.Right))
            {
                this.dataGridViewMailServers.CurrentCell = this.dataGridViewMailServers.Rows[e.RowIndex].Cells[e.ColumnIndex];
                this.dataGridViewMailServers.Rows[e.RowIndex].Selected = true;
                this._selectedRow = this.dataGridViewMailServers.Rows[e.RowIndex];
                // e.X and e.Y are relative to the cell, so they are added to the cell's display
                // rectangle; for example, a cell at (100, 44) clicked at (10, 5) opens the menu at
                // (110, 49). With MultiSelect off, SelectedRows[0] is the row just selected.
                Rectangle cellDisplayRectangle = this.dataGridViewMailServers.GetCellDisplayRectangle(e.ColumnIndex, this.dataGridViewMailServers.SelectedRows[0].Index, true);
                this.contextMenuStripExists.Show(sender as Control, cellDisplayRectangle.X + e.X, cellDisplayRectangle.Y + e.Y);
            }
        }

        /// <summary>
        /// Always null.
        /// </summary>
        public string WizardEntityName
        {
            get
            {
                return null;
            }
        }
    }
}
