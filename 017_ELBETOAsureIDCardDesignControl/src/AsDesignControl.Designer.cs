namespace ELBETO.AsureID.CardDesign.Control
{
	partial class AsDesignControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        #region Panels
        private AsCardDesignSurface frontCardDesignSurface;
        private AsCardDesignSurface backCardDesignSurface;
        #endregion

        #region Hide Containers And Controls

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage iDirectorTabPage;
        private DevExpress.XtraTab.XtraTabPage dataFieldsTabPage;
        private DevExpress.XtraTab.XtraTabPage panelsTabPage;
        private TechnologyNavBar technologyNavBar1;
        private DataFieldTree dataFieldTree1;
        private PanelsNavBar panelsNavBar1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        #endregion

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
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsDesignControl));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.frontCardDesignSurface = new ELBETO.AsureID.CardDesign.Control.AsCardDesignSurface();
            this.backCardDesignSurface = new ELBETO.AsureID.CardDesign.Control.AsCardDesignSurface();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.dataFieldsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.dataFieldTree1 = new ELBETO.AsureID.CardDesign.Control.DataFieldTree();
            this.iDirectorTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.technologyNavBar1 = new ELBETO.AsureID.CardDesign.Control.TechnologyNavBar();
            this.panelsTabPage = new DevExpress.XtraTab.XtraTabPage();

            this.panelsNavBar1 = new ELBETO.AsureID.CardDesign.Control.PanelsNavBar();

            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.dataFieldsTabPage.SuspendLayout();
            this.iDirectorTabPage.SuspendLayout();
            this.panelsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.frontCardDesignSurface);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.backCardDesignSurface);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 274;
            // 
            // frontCardDesignSurface
            // 
            this.frontCardDesignSurface.BackColor = System.Drawing.Color.Transparent;
            this.frontCardDesignSurface.CardGridlinesVisible = false;
            resources.ApplyResources(this.frontCardDesignSurface, "frontCardDesignSurface");
            this.frontCardDesignSurface.Name = "frontCardDesignSurface";
            this.frontCardDesignSurface.RulerLargeTickMarkInterval = 1F;
            this.frontCardDesignSurface.RulerSmallTickMarkInterval = 0.1F;
            this.frontCardDesignSurface.RulersVisible = true;
            this.frontCardDesignSurface.RulerUnits = System.Drawing.GraphicsUnit.Inch;
            this.frontCardDesignSurface.SmartCardVisible = false;
            // 
            // backCardDesignSurface
            // 
            this.backCardDesignSurface.BackColor = System.Drawing.Color.Transparent;
            this.backCardDesignSurface.CardGridlinesVisible = false;
            resources.ApplyResources(this.backCardDesignSurface, "backCardDesignSurface");
            this.backCardDesignSurface.Name = "backCardDesignSurface";
            this.backCardDesignSurface.RulerLargeTickMarkInterval = 1F;
            this.backCardDesignSurface.RulerSmallTickMarkInterval = 0.1F;
            this.backCardDesignSurface.RulersVisible = true;
            this.backCardDesignSurface.RulerUnits = System.Drawing.GraphicsUnit.Inch;
            this.backCardDesignSurface.SmartCardVisible = false;
            //
            // dockManager1
            //
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            //
            // hideContainerRight
            //
            this.hideContainerRight.BackColor = System.Drawing.Color.White;
            this.hideContainerRight.Controls.Add(this.dockPanel1);
            resources.ApplyResources(this.hideContainerRight, "hideContainerRight");
            this.hideContainerRight.Name = "hideContainerRight";
            //
            // dockPanel1
            //
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("410d04ed-ac46-4b66-bc2d-ecdf82df57a1");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            this.dockPanel1.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanel1_VisibilityChanged);
            this.dockPanel1.SizeChanged += new System.EventHandler(dockPanel1_SizeChanged);
            //
            // dockPanel1_Container
            //
            this.dockPanel1_Container.Controls.Add(this.xtraTabControl1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.VisibleChanged += new System.EventHandler(this.ControlContainer_VisibleChanged);
            //
            // xtraTabControl1
            //
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.dataFieldsTabPage;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.dataFieldsTabPage,
            this.iDirectorTabPage,
            this.panelsTabPage});
            //
            // dataFieldsTabPage
            //
            this.dataFieldsTabPage.Controls.Add(this.dataFieldTree1);
            this.dataFieldsTabPage.Name = "dataFieldsTabPage";
            resources.ApplyResources(this.dataFieldsTabPage, "dataFieldsTabPage");
            //
            // dataFieldTree1
            //
            resources.ApplyResources(this.dataFieldTree1, "dataFieldTree1");
            this.dataFieldTree1.Name = "dataFieldTree1";
            //
            // iDirectorTabPage
            //
            this.iDirectorTabPage.Controls.Add(this.technologyNavBar1);
            this.iDirectorTabPage.Name = "iDirectorTabPage";
            resources.ApplyResources(this.iDirectorTabPage, "iDirectorTabPage");
            //
            // technologyNavBar1
            //
            this.technologyNavBar1.DataSourceManager = null;
            resources.ApplyResources(this.technologyNavBar1, "technologyNavBar1");
            this.technologyNavBar1.Name = "technologyNavBar1";
            this.technologyNavBar1.TechList = null;
            //
            // panelsTabPage
            //
            this.panelsTabPage.Controls.Add(this.panelsNavBar1);
            this.panelsTabPage.Name = "panelsTabPage";
            this.panelsTabPage.PageVisible = false;
            resources.ApplyResources(this.panelsTabPage, "panelsTabPage");
            //
            // panelsNavBar1
            //
            resources.ApplyResources(this.panelsNavBar1, "panelsNavBar1");
            this.panelsNavBar1.Name = "panelsNavBar1";
            this.panelsNavBar1.PanelManagerBack = null;
            this.panelsNavBar1.PanelManagerFront = null;
            this.panelsNavBar1.ShowCardBackPanels = true;
            this.panelsNavBar1.ShowCardFrontPanels = true;
            //
            // AsDesignControl
            //
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.hideContainerRight);
            this.Name = "AsDesignControl";
            resources.ApplyResources(this, "$this");
            this.Enter += new System.EventHandler(this.DesignControl_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DesignControl_MouseDown);
            this.Resize += new System.EventHandler(this.AsDesignControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.dataFieldsTabPage.ResumeLayout(false);
            this.iDirectorTabPage.ResumeLayout(false);
            this.panelsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

	}
}
