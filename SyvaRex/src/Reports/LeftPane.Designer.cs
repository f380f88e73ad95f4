using System;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.Helpers;
using SyvaRex.Reports.HelperTypes;
using SyvaRex.Resources;
using SyvaRex.State;
namespace SyvaRex.Reports
{
    partial class LeftPane
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private SyvaRex.Components.OptimizedTreeView mainTreeView;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.mainTreeView.Location = new System.Drawing.Point(0, 0);
            this.mainTreeView.Name = "mainTreeView";
            this.mainTreeView.Size = new System.Drawing.Size(271, 301);
            this.mainTreeView.TabIndex = 0;
            this.mainTreeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.mainTreeView_NodeMouseHover);
            this.mainTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainTreeView_MouseMove);
            this.mainTreeView.MouseLeave += new System.EventHandler(this.mainTreeView_MouseLeave);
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
