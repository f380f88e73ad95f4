/*
 * Wraps a single split button on a custom tool strip that lets its host add or delete a criterion.
 * Clicking the button face or the add menu item raises AddCriteria, and the delete menu item
 * raises DeleteCriteria. EnableDelete lets the host disable deletion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio.Scheduler;
using Rensalio.Common;
using Rensalio.PopMonger;
using System.Timers;
using Rensalio.Mail;




namespace SyvaRex.PopMonger
{
    /// <summary>
    /// Sized 84 by 23 pixels, the same as its tool strip, which is docked to fill it with zero
    /// margin; the strip's single split button holds both menu items in its drop-down.
    /// </summary>
    public class AddControl : UserControl 
    {
        
        private System.ComponentModel.IContainer components;
        private SyvaRex.PopMonger.FilterControl.CoolToolStrip toolStripAddCriteria;
        private ToolStripSplitButton tlAddDelete;
        private ToolStripMenuItem addCriteriaToolStripMenuItem;
        private ToolStripMenuItem deleteCriteriaToolStripMenuItem;
        public event EventHandler AddCriteria;
        public event EventHandler DeleteCriteria;

        public AddControl()
        {

            // The menu items that EnableDelete and the click handlers use are created here.
            InitializeComponent();
        }

        private void addCriteriaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnAddCriteria();
        }
        private void deleteCriteriaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnDeleteCriteria();
        }
        private void OnAddCriteria()
        {
            
            // The handler is copied to a local first, so a subscriber removing itself between the
            // null check and the call cannot cause a NullReferenceException. With no subscribers,
            // nothing is raised.
            EventHandler handler = AddCriteria;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        private void OnDeleteCriteria()
        {

            EventHandler handler = DeleteCriteria;
            // Reached only from the delete menu item, so setting EnableDelete to false stops this
            // event from being raised through the UI.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void tlAddDelete_ButtonClick(object sender, EventArgs e)
        {
            // The button face does the same as the add menu item; deleting is reachable only from
            // the drop-down.
            addCriteriaToolStripMenuItem_Click(sender, e);
        }
        /// <summary>
        /// Reads and writes the menu item's own Enabled flag and keeps no copy of it; the button
        /// face and the add item stay enabled either way.
        /// </summary>
        public bool EnableDelete
        {
            get
            {
                return deleteCriteriaToolStripMenuItem.Enabled;
            }
            set
            {
                deleteCriteriaToolStripMenuItem.Enabled = value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true; only disposing the components container is
            // limited to the disposing path.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Layout is suspended on the strip and on the control while the items are set up, then
        /// resumed and performed once at the end. With the Text display style, the button image
        /// loaded from resources is not drawn.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddControl));
            this.toolStripAddCriteria = new SyvaRex.PopMonger.FilterControl.CoolToolStrip();
            this.tlAddDelete = new System.Windows.Forms.ToolStripSplitButton();
            this.addCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddCriteria.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripAddCriteria
            // 
            this.toolStripAddCriteria.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripAddCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripAddCriteria.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlAddDelete});
            this.toolStripAddCriteria.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripAddCriteria.Location = new System.Drawing.Point(0, 0);
            this.toolStripAddCriteria.Name = "toolStripAddCriteria";
            this.toolStripAddCriteria.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripAddCriteria.Size = new System.Drawing.Size(84, 23);
            this.toolStripAddCriteria.TabIndex = 3;
            this.toolStripAddCriteria.TabStop = true;
            this.toolStripAddCriteria.Text = "toolStrip3";
            // 
            // tlAddDelete
            // 
            this.tlAddDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlAddDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCriteriaToolStripMenuItem,
            this.deleteCriteriaToolStripMenuItem});
            this.tlAddDelete.Image = ((System.Drawing.Image)(resources.GetObject("tlAddDelete.Image")));
            this.tlAddDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlAddDelete.Name = "tlAddDelete";
            this.tlAddDelete.Size = new System.Drawing.Size(78, 17);
            this.tlAddDelete.Text = "Add criteria";
            this.tlAddDelete.ButtonClick += new System.EventHandler(this.tlAddDelete_ButtonClick);
            // 
            // addCriteriaToolStripMenuItem
            // 
            this.addCriteriaToolStripMenuItem.Name = "addCriteriaToolStripMenuItem";
            this.addCriteriaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addCriteriaToolStripMenuItem.Text = "Add criteria";
            this.addCriteriaToolStripMenuItem.Click += new System.EventHandler(this.addCriteriaToolStripMenuItem_Click);
            // 
            // deleteCriteriaToolStripMenuItem
            // 
            this.deleteCriteriaToolStripMenuItem.Name = "deleteCriteriaToolStripMenuItem";
            this.deleteCriteriaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteCriteriaToolStripMenuItem.Text = "Delete criteria";
            this.deleteCriteriaToolStripMenuItem.Click += new System.EventHandler(this.deleteCriteriaToolStripMenuItem_Click);
            // 
            // AddControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripAddCriteria);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AddControl";
            this.Size = new System.Drawing.Size(84, 23);
            this.toolStripAddCriteria.ResumeLayout(false);
            this.toolStripAddCriteria.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
