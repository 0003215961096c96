namespace ELBETO.AsureID.Reports
{
    partial class ReportsApplet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupUserReports;
        DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupData;
        DevExpress.XtraBars.BarButtonItem barButtonReportExport;
        DevExpress.XtraBars.BarButtonItem barButtonRefresh;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem printButton;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.PopupMenu popupMenuExportTypes;
        private DevExpress.XtraBars.BarButtonItem barButtonExportPDF;
        private DevExpress.XtraBars.BarButtonItem barButtonExportExcel;
        private DevExpress.XtraBars.BarButtonItem barButtonExportRTF;
        private DevExpress.XtraBars.BarButtonItem barButtonFilterToggle;
        private DevExpress.XtraBars.BarButtonItem barButtonClearFilter;
        private AsureID.ReportsControl.ReportGridControl reportGridControl1;
        private DevExpress.XtraBars.BarButtonItem printPreviewButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupDataEntry;
        private DevExpress.XtraBars.Ribbon.RibbonPage customPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupTemplate;
        private DevExpress.XtraBars.BarButtonItem saveCustomReportButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup customPublicReportsGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup customPrivateReportsGroup;
        private DevExpress.XtraBars.BarButtonItem removeCutomReportButton;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup customNoReportsDefinedGroup;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsApplet));
            this.ribbonGroupUserReports = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonGroupData = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonReportExport = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuExportTypes = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonExportPDF = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportRTF = new DevExpress.XtraBars.BarButtonItem();
            this.saveCustomReportButton = new DevExpress.XtraBars.BarButtonItem();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.printButton = new DevExpress.XtraBars.BarButtonItem();
            this.printPreviewButton = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonFilterToggle = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClearFilter = new DevExpress.XtraBars.BarButtonItem();
            this.reportGridControl1 = new ELBETO.AsureID.ReportsControl.ReportGridControl();
            this.customPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.customPublicReportsGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.customPrivateReportsGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.customNoReportsDefinedGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.removeCutomReportButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupDataEntry = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonGroupTemplate = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.AccessibleName = null;
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.reportGridControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // homePage
            // 
            this.homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupUserReports,
            this.ribbonGroupDataEntry,
            this.ribbonGroupTemplate,
            this.ribbonGroupData});
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonReportExport,
            this.barButtonRefresh,
            this.printButton,
            this.barStaticItem1,
            this.barButtonExportPDF,
            this.barButtonExportExcel,
            this.barButtonExportRTF,
            this.barButtonFilterToggle,
            this.barButtonClearFilter,
            this.printPreviewButton,
            this.saveCustomReportButton,
            this.removeCutomReportButton,
            this.barStaticItem2});
            this.ribbon.MaxItemId = 37;
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.customPage});
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // ribbonGroupUserReports
            // 
            this.ribbonGroupUserReports.Name = "ribbonGroupUserReports";
            this.ribbonGroupUserReports.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupUserReports, "ribbonGroupUserReports");
            // 
            // ribbonGroupData
            // 
            this.ribbonGroupData.ItemLinks.Add(this.barButtonRefresh);
            this.ribbonGroupData.ItemLinks.Add(this.barButtonReportExport);
            this.ribbonGroupData.ItemLinks.Add(this.saveCustomReportButton);
            this.ribbonGroupData.Name = "ribbonGroupData";
            this.ribbonGroupData.ShowCaptionButton = false;
            this.ribbonGroupData.Text = global::ELBETO.AsureID.Reports.Properties.Resources.Data;
            // 
            // barButtonRefresh
            // 
            this.barButtonRefresh.Caption = global::ELBETO.AsureID.Reports.Properties.Resources.RefreshCaption;
            this.barButtonRefresh.Glyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_refresh;
            this.barButtonRefresh.Hint = global::ELBETO.AsureID.Reports.Properties.Resources.RegenerateReport;
            this.barButtonRefresh.Id = 3;
            this.barButtonRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.barButtonRefresh.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_refresh;
            this.barButtonRefresh.Name = "barButtonRefresh";
            this.barButtonRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRefresh_ItemClick);
            // 
            // barButtonReportExport
            // 
            this.barButtonReportExport.ActAsDropDown = true;
            this.barButtonReportExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonReportExport.Caption = global::ELBETO.AsureID.Reports.Properties.Resources.ExportCaption;
            this.barButtonReportExport.DropDownControl = this.popupMenuExportTypes;
            this.barButtonReportExport.Glyph = ((System.Drawing.Image)(global::ELBETO.AsureID.Reports.Properties.Resources.Export_report));
            this.barButtonReportExport.Hint = global::ELBETO.AsureID.Reports.Properties.Resources.ExportHint;
            this.barButtonReportExport.Id = 2;
            this.barButtonReportExport.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Export_report;
            this.barButtonReportExport.Name = "barButtonReportExport";
            // 
            // popupMenuExportTypes
            // 
            this.popupMenuExportTypes.ItemLinks.Add(this.barButtonExportPDF);
            this.popupMenuExportTypes.ItemLinks.Add(this.barButtonExportExcel);
            this.popupMenuExportTypes.ItemLinks.Add(this.barButtonExportRTF);
            this.popupMenuExportTypes.Name = "popupMenuExportTypes";
            this.popupMenuExportTypes.Ribbon = this.ribbon;
            // 
            // barButtonExportPDF
            // 
            resources.ApplyResources(this.barButtonExportPDF, "barButtonExportPDF");
            this.barButtonExportPDF.Id = 9;
            this.barButtonExportPDF.Name = "barButtonExportPDF";
            this.barButtonExportPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportPDF_ItemClick);
            // 
            // barButtonExportExcel
            // 
            resources.ApplyResources(this.barButtonExportExcel, "barButtonExportExcel");
            this.barButtonExportExcel.Id = 10;
            this.barButtonExportExcel.Name = "barButtonExportExcel";
            this.barButtonExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportExcel_ItemClick);
            // 
            // barButtonExportRTF
            // 
            resources.ApplyResources(this.barButtonExportRTF, "barButtonExportRTF");
            this.barButtonExportRTF.Id = 11;
            this.barButtonExportRTF.Name = "barButtonExportRTF";
            this.barButtonExportRTF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportRTF_ItemClick);
            // 
            // saveCustomReportButton
            // 
            resources.ApplyResources(this.saveCustomReportButton, "saveCustomReportButton");
            this.saveCustomReportButton.Glyph = global::ELBETO.AsureID.Reports.Properties.Resources.Save_Report_Small;
            this.saveCustomReportButton.Id = 33;
            this.saveCustomReportButton.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Save_report;
            this.saveCustomReportButton.Name = "saveCustomReportButton";
            this.saveCustomReportButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveCustomReportButton_ItemClick);
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.BottomPaneControlContainer = null;
            this.applicationMenu1.RightPaneControlContainer = null;
            this.applicationMenu1.Ribbon = this.ribbon;
            this.applicationMenu1.ItemLinks.Add(this.printButton);
            this.applicationMenu1.ItemLinks.Add(this.printPreviewButton);
            this.applicationMenu1.Name = "applicationMenu1";
            // 
            // printButton
            // 
            this.printButton.Caption = global::ELBETO.AsureID.Reports.Properties.Resources.PrintCaption;
            this.printButton.Description = global::ELBETO.AsureID.Reports.Properties.Resources.PrintDescription;
            this.printButton.Glyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_print;
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Id = 7;
            this.printButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printButton.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_print;
            this.printButton.Name = "printButton";
            this.printButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrint_ItemClick);
            // 
            // printPreviewButton
            // 
            resources.ApplyResources(this.printPreviewButton, "printPreviewButton");
            this.printPreviewButton.Glyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_print_preview;
            this.printPreviewButton.Id = 23;
            this.printPreviewButton.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Report_print_preview;
            this.printPreviewButton.Name = "printPreviewButton";
            this.printPreviewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printPreviewButton_ItemClick);
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 8;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonFilterToggle
            // 
            this.barButtonFilterToggle.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonFilterToggle, "barButtonFilterToggle");
            this.barButtonFilterToggle.Id = 12;
            this.barButtonFilterToggle.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.Filter;
            this.barButtonFilterToggle.Name = "barButtonFilterToggle";
            // 
            // barButtonClearFilter
            // 
            resources.ApplyResources(this.barButtonClearFilter, "barButtonClearFilter");
            this.barButtonClearFilter.Id = 13;
            this.barButtonClearFilter.LargeGlyph = global::ELBETO.AsureID.Reports.Properties.Resources.FilterClear;
            this.barButtonClearFilter.Name = "barButtonClearFilter";
            // 
            // reportGridControl1
            // 
            resources.ApplyResources(this.reportGridControl1, "reportGridControl1");
            this.reportGridControl1.Name = "reportGridControl1";
            this.reportGridControl1.UserSelectedTemplateName = "";
            // 
            // customPage
            // 
            this.customPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.customPublicReportsGroup,
            this.customPrivateReportsGroup,
            this.customNoReportsDefinedGroup});
            this.customPage.Name = "customPage";
            resources.ApplyResources(this.customPage, "customPage");
            // 
            // customPublicReportsGroup
            // 
            this.customPublicReportsGroup.Name = "customPublicReportsGroup";
            this.customPublicReportsGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.customPublicReportsGroup, "customPublicReportsGroup");
            this.customPublicReportsGroup.Visible = false;
            // 
            // customPrivateReportsGroup
            // 
            this.customPrivateReportsGroup.Name = "customPrivateReportsGroup";
            this.customPrivateReportsGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.customPrivateReportsGroup, "customPrivateReportsGroup");
            this.customPrivateReportsGroup.Visible = false;
            // 
            // customNoReportsDefinedGroup
            // 
            this.customNoReportsDefinedGroup.ItemLinks.Add(this.barStaticItem2);
            this.customNoReportsDefinedGroup.Name = "customNoReportsDefinedGroup";
            this.customNoReportsDefinedGroup.ShowCaptionButton = false;
            // 
            // barStaticItem2
            // 
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 36;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // removeCutomReportButton
            // 
            resources.ApplyResources(this.removeCutomReportButton, "removeCutomReportButton");
            this.removeCutomReportButton.Id = 34;
            this.removeCutomReportButton.Name = "removeCutomReportButton";
            // 
            // ribbonGroupDataEntry
            // 
            this.ribbonGroupDataEntry.Name = "ribbonGroupDataEntry";
            this.ribbonGroupDataEntry.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupDataEntry, "ribbonGroupDataEntry");
            // 
            // ribbonGroupTemplate
            // 
            this.ribbonGroupTemplate.Name = "ribbonGroupTemplate";
            this.ribbonGroupTemplate.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupTemplate, "ribbonGroupTemplate");
            // 
            // ReportsApplet
            // 
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
            this.AppletIconImage = global::ELBETO.AsureID.Reports.Properties.Resources.ReportAppletIcon;
            this.AppletName = global::ELBETO.AsureID.Reports.Properties.Resources.AppletName;
            resources.ApplyResources(this, "$this");
            this.Name = "ReportsApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
