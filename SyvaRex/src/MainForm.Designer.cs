using SyvaRex.Components;

namespace SyvaRex
{
    partial class MainForm
    { 
        private System.Windows.Forms.OpenFileDialog openProjectFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Samples.LeftSpine leftSpine1;
        private NoFocusedSplitter splitContainer1;
        private EmptyPanel m;
        private Divelements.SandRibbon.RibbonManager ribbonManager;
        private Divelements.SandRibbon.Ribbon ribbonMain;
        public Divelements.SandRibbon.RibbonTab ribbonInboundTab;
        private Divelements.SandRibbon.QuickAccessToolBar quickAccessToolBar1;
        private Divelements.SandRibbon.ApplicationMenu applicationMenu1;
        private Divelements.SandRibbon.MainMenuItem mainMenuItem1;
        private Divelements.SandRibbon.MainMenuItem mnuFileNew;
        private Divelements.SandRibbon.MainMenuItem mnuFileOpen;
        private Divelements.SandRibbon.MainMenuItem mnuFileSave;
        private Divelements.SandRibbon.MainMenuItem mnuFileSaveAs;
        private Divelements.SandRibbon.MainMenuItem mnuAbout;
        private Divelements.SandRibbon.MainMenuItem mnuExit;
        private Divelements.SandRibbon.ApplicationMenu applicationMenu2;
        private Divelements.SandRibbon.RibbonTab ribbonOutboundTab;
        private Divelements.SandRibbon.RibbonTab ribbonSettingsTab;
        private Divelements.SandRibbon.RibbonTab ribbonSchedulerTab;
        private Divelements.SandRibbon.RibbonTab ribbonReportsTab;
          
        #region Windows Form Designer generated code

        private SyvaRexApplication _application = new SyvaRexApplication();


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Divelements.SandRibbon.Rendering.RibbonRenderer ribbonRenderer1 = new Divelements.SandRibbon.Rendering.RibbonRenderer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.openProjectFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ribbonManager = new Divelements.SandRibbon.RibbonManager(this.components);
            this.ribbonMain = new Divelements.SandRibbon.Ribbon();
            this.applicationMenu2 = new Divelements.SandRibbon.ApplicationMenu();
            this.mnuFileNew = new Divelements.SandRibbon.MainMenuItem();
            this.mnuFileOpen = new Divelements.SandRibbon.MainMenuItem();
            this.mnuFileSave = new Divelements.SandRibbon.MainMenuItem();
            this.mnuFileSaveAs = new Divelements.SandRibbon.MainMenuItem();
            this.mnuAbout = new Divelements.SandRibbon.MainMenuItem();
            this.mnuExit = new Divelements.SandRibbon.MainMenuItem();
            this.ribbonInboundTab = new Divelements.SandRibbon.RibbonTab();
            this.ribbonSchedulerTab = new Divelements.SandRibbon.RibbonTab();
            this.ribbonOutboundTab = new Divelements.SandRibbon.RibbonTab();
            this.ribbonReportsTab = new Divelements.SandRibbon.RibbonTab();
            this.ribbonSettingsTab = new Divelements.SandRibbon.RibbonTab();
            this.applicationMenu1 = new Divelements.SandRibbon.ApplicationMenu();
            this.mainMenuItem1 = new Divelements.SandRibbon.MainMenuItem();
            this.quickAccessToolBar1 = new Divelements.SandRibbon.QuickAccessToolBar();
            this.splitContainer1 = new SyvaRex.Components.NoFocusedSplitter();
            this.leftSpine1 = new System.Windows.Forms.Samples.LeftSpine(_application);
            this.m = new SyvaRex.Components.EmptyPanel();
            this.ribbonMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openProjectFileDialog
            // 
            this.openProjectFileDialog.DefaultExt = "pm4";
            this.openProjectFileDialog.Filter = "PopMonger 4 files (*.pm4)|*.pm4|PopMonger 3 files (*.pmo)|*.pmo";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "pm4";
            this.saveFileDialog.FileName = "DefaultProject";
            this.saveFileDialog.Filter = "PopMonger4 files (*.pm4)|*.pm4";
            // 
            // ribbonManager
            // 
            this.ribbonManager.Customization = Divelements.SandRibbon.RibbonCustomizationType.ControlPanel;
            this.ribbonManager.OwnerForm = this;
            ribbonRenderer1.ColorScheme = Divelements.SandRibbon.Rendering.Office2007ColorScheme.Silver;
            this.ribbonManager.Renderer = ribbonRenderer1;
            // 
            // ribbonMain
            // 
            this.ribbonMain.AllowMinimize = false;
            this.ribbonMain.ApplicationImage = (System.Drawing.Image)(resources.GetObject("ribbonMain.ApplicationImage"));
            this.ribbonMain.ApplicationMenu = this.applicationMenu2;
            this.ribbonMain.ApplicationToolTip = new Divelements.SandRibbon.SuperToolTip("Project", "Click here to see everything you can do with your project.", null, false);
            this.ribbonMain.AutoContextMenu = false;
            this.ribbonMain.Controls.Add(this.ribbonInboundTab);
            this.ribbonMain.Controls.Add(this.ribbonSchedulerTab);
            this.ribbonMain.Controls.Add(this.ribbonOutboundTab);
            this.ribbonMain.Controls.Add(this.ribbonReportsTab);
            this.ribbonMain.Controls.Add(this.ribbonSettingsTab);
            this.ribbonMain.Location = new System.Drawing.Point(3, 3);
            this.ribbonMain.Manager = this.ribbonManager;
            this.ribbonMain.Name = "ribbonMain";
            this.ribbonMain.Size = new System.Drawing.Size(944, 143);
            this.ribbonMain.TabIndex = 4;
            this.ribbonMain.ToolBar = null;
            this.ribbonMain.SelectedTabChanged += new System.EventHandler(this.ribbonMain_SelectedTabChanged);
            // 
            // applicationMenu2
            // 
            this.applicationMenu2.AutoCloseForm = false;
            this.applicationMenu2.ExitButtonImage = ((System.Drawing.Image)(resources.GetObject("applicationMenu2.ExitButtonImage")));
            this.applicationMenu2.ExitButtonVisible = false;
            this.applicationMenu2.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuAbout,
            this.mnuExit});
            this.applicationMenu2.OptionsButtonImage = ((System.Drawing.Image)(resources.GetObject("applicationMenu2.OptionsButtonImage")));
            this.applicationMenu2.OptionsButtonVisible = false;
            this.applicationMenu2.LoadDocument += new Divelements.SandRibbon.DocumentInformationEventHandler(this.LoadResendDocument);
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Guid = new System.Guid("827c4e6f-e290-4fbf-86ea-b9ecb02cb4a8");
            this.mnuFileNew.Image = global::SyvaRex.Resources.Images.NewProject;
            this.mnuFileNew.QuickAccessKey = "N";
            this.mnuFileNew.Text = "&New Project";
            this.mnuFileNew.ToolTip = new Divelements.SandRibbon.SuperToolTip("Create new project");
            this.mnuFileNew.Activate += new System.EventHandler(this.mnuFileNew_Activate);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Guid = new System.Guid("9f492ab9-4ff2-4d61-a568-0ea28b3ff1c7");
            this.mnuFileOpen.Image = global::SyvaRex.Resources.Images.Open;
            this.mnuFileOpen.QuickAccessKey = "O";
            this.mnuFileOpen.Text = "&Open Project";
            this.mnuFileOpen.ToolTip = new Divelements.SandRibbon.SuperToolTip("Open an existing project");
            this.mnuFileOpen.Activate += new System.EventHandler(this.mnuFileOpen_Activate);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Guid = new System.Guid("53c786cc-edae-4644-b68c-8c73c815eb9c");
            this.mnuFileSave.Image = global::SyvaRex.Resources.Images.Save;
            this.mnuFileSave.Text = "Save Project";
            this.mnuFileSave.ToolTip = new Divelements.SandRibbon.SuperToolTip("Save the current project");
            this.mnuFileSave.Activate += new System.EventHandler(this.mnuFileSave_Activate);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Guid = new System.Guid("5e480c63-f7e3-454b-82c9-3ebf50085557");
            this.mnuFileSaveAs.Image = global::SyvaRex.Resources.Images.SaveAs;
            this.mnuFileSaveAs.Text = "Save As";
            this.mnuFileSaveAs.ToolTip = new Divelements.SandRibbon.SuperToolTip("Save the current project");
            this.mnuFileSaveAs.Activate += new System.EventHandler(this.mnuFileSaveAs_Activate);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Guid = new System.Guid("bfb74ca1-843b-417e-92c3-99414ca3334d");
            this.mnuAbout.Image = global::SyvaRex.Resources.Images.About;
            this.mnuAbout.Text = "About PopMonger ";
            this.mnuAbout.ToolTip = new Divelements.SandRibbon.SuperToolTip("Register PopMonger and view license details");
            this.mnuAbout.Activate += new System.EventHandler(this.mnuAbout_Activate);
            // 
            // mnuExit
            // 
            this.mnuExit.Guid = new System.Guid("56a52016-c243-4275-9327-63d1b5e08e31");
            this.mnuExit.Image = global::SyvaRex.Resources.Images.Exit;
            this.mnuExit.Text = "Exit";
            this.mnuExit.ToolTip = new Divelements.SandRibbon.SuperToolTip("Close PopMonger");
            this.mnuExit.Activate += new System.EventHandler(this.mnuExit_Activate);
            // 
            // ribbonInboundTab
            // 
            this.ribbonInboundTab.Location = new System.Drawing.Point(1, 50);
            this.ribbonInboundTab.Manager = this.ribbonManager;
            this.ribbonInboundTab.Name = "ribbonInboundTab";
            this.ribbonInboundTab.Size = new System.Drawing.Size(942, 90);
            this.ribbonInboundTab.TabIndex = 0;
            this.ribbonInboundTab.Text = "Inbound";
            // 
            // ribbonSchedulerTab
            // 
            this.ribbonSchedulerTab.Location = new System.Drawing.Point(1, 50);
            this.ribbonSchedulerTab.Manager = this.ribbonManager;
            this.ribbonSchedulerTab.Name = "ribbonSchedulerTab";
            this.ribbonSchedulerTab.Size = new System.Drawing.Size(942, 90);
            this.ribbonSchedulerTab.TabIndex = 3;
            this.ribbonSchedulerTab.Text = "Scheduler";
            // 
            // ribbonOutboundTab
            // 
            this.ribbonOutboundTab.Location = new System.Drawing.Point(1, 50);
            this.ribbonOutboundTab.Manager = this.ribbonManager;
            this.ribbonOutboundTab.Name = "ribbonOutboundTab";
            this.ribbonOutboundTab.Size = new System.Drawing.Size(942, 90);
            this.ribbonOutboundTab.TabIndex = 1;
            this.ribbonOutboundTab.Text = "Outbound";
            // 
            // ribbonReportsTab
            // 
            this.ribbonReportsTab.Location = new System.Drawing.Point(1, 50);
            this.ribbonReportsTab.Manager = this.ribbonManager;
            this.ribbonReportsTab.Name = "ribbonReportsTab";
            this.ribbonReportsTab.Size = new System.Drawing.Size(942, 90);
            this.ribbonReportsTab.TabIndex = 4;
            this.ribbonReportsTab.Text = "Reports";
            // 
            // ribbonSettingsTab
            // 
            this.ribbonSettingsTab.Location = new System.Drawing.Point(1, 50);
            this.ribbonSettingsTab.Manager = this.ribbonManager;
            this.ribbonSettingsTab.Name = "ribbonSettingsTab";
            this.ribbonSettingsTab.Size = new System.Drawing.Size(942, 90);
            this.ribbonSettingsTab.TabIndex = 2;
            this.ribbonSettingsTab.Text = "Settings";
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.ExitButtonImage = ((System.Drawing.Image)(resources.GetObject("applicationMenu1.ExitButtonImage")));
            this.applicationMenu1.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.mainMenuItem1});
            this.applicationMenu1.OptionsButtonImage = ((System.Drawing.Image)(resources.GetObject("applicationMenu1.OptionsButtonImage")));
            // 
            // mainMenuItem1
            // 
            this.mainMenuItem1.Text = "mainMenuItem1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 146);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.leftSpine1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m);
            this.splitContainer1.Size = new System.Drawing.Size(944, 565);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.Panel2.AutoScrollMinSize = new System.Drawing.Size(705, 585);
            this.splitContainer1.Panel2MinSize = 600;
            // 
            // leftSpine1
            // 
            this.leftSpine1.BackColor = System.Drawing.SystemColors.Control;
            this.leftSpine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.leftSpine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftSpine1.Location = new System.Drawing.Point(3, 3);
            this.leftSpine1.Name = "leftSpine1";
            this.leftSpine1.Size = new System.Drawing.Size(217, 559);
            this.leftSpine1.TabIndex = 0;
            this.leftSpine1.TabStop = false;
            this.leftSpine1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.leftSpine1_ItemClicked);
            // 
            // m
            // 
            this.m.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m.Location = new System.Drawing.Point(0, 0);
            this.m.MinimumSize = new System.Drawing.Size(700, 500);
            this.m.Name = "m";
            this.m.Size = new System.Drawing.Size(720, 565);
            this.m.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 755);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ribbonMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 755);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.WindowText = "Rensalio PopMonger - New Project";
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.ribbonMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

      
        #endregion
    }
}
