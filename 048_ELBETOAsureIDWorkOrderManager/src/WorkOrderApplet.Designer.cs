namespace ELBETO.AsureID.WorkOrderManager
{
    partial class WorkOrderApplet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderApplet));
            this.workOrderManagerControl1 = new ELBETO.UniversalProgrammer.WorkOrderControl.WorkOrderManagerControl();
            this.manageWorkOrderPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.openWorkOrderButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeWorkOrderButton = new DevExpress.XtraBars.BarButtonItem();
            this.newWorkOrderButton = new DevExpress.XtraBars.BarButtonItem();
            this.renameWorkOrderButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteWorkOrderButton = new DevExpress.XtraBars.BarButtonItem();
            this.printButton = new DevExpress.XtraBars.BarButtonItem();
            this.saveAsButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportToCsvButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportToPdfButton = new DevExpress.XtraBars.BarButtonItem();
            this.workInstructionsPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.addWorkInstructionButton = new DevExpress.XtraBars.BarButtonItem();
            this.editWorkInstructionButton = new DevExpress.XtraBars.BarButtonItem();
            this.removeWorkInstructionButton = new DevExpress.XtraBars.BarButtonItem();
            this.wokOrderExecutePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.addRecordButton = new DevExpress.XtraBars.BarButtonItem();
            this.addBatchRecordsButton = new DevExpress.XtraBars.BarButtonItem();
            this.removeRecordsButton = new DevExpress.XtraBars.BarButtonItem();
            this.executeSelectedButton = new DevExpress.XtraBars.BarButtonItem();
            this.executeAllButton = new DevExpress.XtraBars.BarButtonItem();
            this.readBackButton = new DevExpress.XtraBars.BarButtonItem();
            this.cardInfoButton = new DevExpress.XtraBars.BarButtonItem();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
            this.installPluginPackageButton = new DevExpress.XtraBars.BarButtonItem();
            this.installFormatsButton = new DevExpress.XtraBars.BarButtonItem();
            this.uploadEncoderConfigPackageButton = new DevExpress.XtraBars.BarButtonItem();
            this.uploadCredentialsButton = new DevExpress.XtraBars.BarButtonItem();
            this.importWorkOrderFromFileButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportWorkOrderToFileBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.openLogFileButton = new DevExpress.XtraBars.BarButtonItem();
            this.recentItemsMenu = new DevExpress.XtraBars.BarSubItem();
            this.recentItemsLinkContainer = new DevExpress.XtraBars.BarLinkContainerItem();
            this.statusBarText = new DevExpress.XtraBars.BarStaticItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.statusBarText);

            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.workOrderManagerControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // homePage (super class)
            // 
            this.homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.manageWorkOrderPageGroup,
            this.workInstructionsPageGroup,
            this.wokOrderExecutePageGroup});
            // 
            // ribbon (super class)
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;

            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.ExpandCollapseItem.Name = "";
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.openWorkOrderButton,
            this.closeWorkOrderButton,
            this.addWorkInstructionButton,
            this.editWorkInstructionButton,
            this.removeWorkInstructionButton,
            this.newWorkOrderButton,
            this.renameWorkOrderButton,
            this.deleteWorkOrderButton,
            this.printButton,
            this.saveAsButton,
            this.exportToCsvButton,
            this.exportToPdfButton,
            this.addRecordButton,
            this.addBatchRecordsButton,
            this.removeRecordsButton,
            this.executeSelectedButton,
            this.executeAllButton,
            this.readBackButton,
            this.cardInfoButton,
            this.openLogFileButton,
            this.installPluginPackageButton,
            this.uploadCredentialsButton,
            this.installFormatsButton,
            this.statusBarText,
            this.recentItemsLinkContainer,
            this.barSubItem1,
            this.recentItemsMenu,
            this.uploadEncoderConfigPackageButton,
            this.exportWorkOrderToFileBarButton,
            this.importWorkOrderFromFileButton});
            this.ribbon.MaxItemId = 31;
            resources.ApplyResources(this.ribbon, "ribbon");

            // 
            // workOrderManagerControl1
            // 
            this.workOrderManagerControl1.CurrentStatus = ELBETO.UniversalProgrammer.WorkOrderControl.WorkOrderStatus.Open;
            ELBETO.UniversalProgrammer.Base.WorkOrder workOrder1 = new ELBETO.UniversalProgrammer.Base.WorkOrder();
            workOrder1.Name = null;
            this.workOrderManagerControl1.CurrentWorkOrder = workOrder1;
            this.workOrderManagerControl1.DataManager = null;
            resources.ApplyResources(this.workOrderManagerControl1, "workOrderManagerControl1");
            this.workOrderManagerControl1.LastSelectedEncoder = null;
            this.workOrderManagerControl1.LastSelectedPluginName = null;
            this.workOrderManagerControl1.LoadLastWorkOrderAtStartup = false;
            this.workOrderManagerControl1.MostRecentlyOpenedWorkOrderID = 0;
            this.workOrderManagerControl1.Name = "workOrderManagerControl1";
            this.workOrderManagerControl1.SelectedEncoderName = "";
            this.workOrderManagerControl1.WorkOrderManager = null;
            this.workOrderManagerControl1.SelectedEncoderChanged += new System.EventHandler<ELBETO.UniversalProgrammer.WorkOrderControl.SelectedEncoderChangedArgs>(this.workOrderManagerControl1_SelectedEncoderChanged);
            this.workOrderManagerControl1.WorkOrderStatusChanged += new System.EventHandler<ELBETO.UniversalProgrammer.WorkOrderControl.WorkOrderStatusChangedEventArgs>(this.workOrderManagerControl1_WorkOrderStatusChanged);
            this.workOrderManagerControl1.UpdateRecentItems += new System.EventHandler(this.workOrderManagerControl1_UpdateRecentItems);
            this.workOrderManagerControl1.PluginStatusChanged += new System.EventHandler(this.workOrderManagerControl1_PluginStatusChanged);
            this.workOrderManagerControl1.StatusUpdate += new System.EventHandler<ELBETO.UniversalProgrammer.Core.UpdateEvent>(this.workOrderManagerControl1_StatusUpdate);
            //
            // manageWorkOrderPageGroup
            //
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.openWorkOrderButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.closeWorkOrderButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.newWorkOrderButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.renameWorkOrderButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.deleteWorkOrderButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.printButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.saveAsButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.exportToCsvButton);
            this.manageWorkOrderPageGroup.ItemLinks.Add(this.exportToPdfButton);
            this.manageWorkOrderPageGroup.Name = "manageWorkOrderPageGroup";

            this.manageWorkOrderPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.manageWorkOrderPageGroup, "manageWorkOrderPageGroup");
            // 
            // openWorkOrderButton
            // 
            resources.ApplyResources(this.openWorkOrderButton, "openWorkOrderButton");
            this.openWorkOrderButton.Id = 1;
            this.openWorkOrderButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Open_Folder;
            this.openWorkOrderButton.Name = "openWorkOrderButton";
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.openWorkOrderButton.SuperTip = superToolTip1;
            this.openWorkOrderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openWorkOrderButton_ItemClick);
            // 
            // closeWorkOrderButton
            // 
            resources.ApplyResources(this.closeWorkOrderButton, "closeWorkOrderButton");
            this.closeWorkOrderButton.Id = 2;
            this.closeWorkOrderButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.FolderClose;
            this.closeWorkOrderButton.Name = "closeWorkOrderButton";
            resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            toolTipItem2.LeftIndent = 6;
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.closeWorkOrderButton.SuperTip = superToolTip2;
            this.closeWorkOrderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeWorkOrderButton_ItemClick);
            // 
            // newWorkOrderButton
            // 
            resources.ApplyResources(this.newWorkOrderButton, "newWorkOrderButton");
            this.newWorkOrderButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.CreateNewFile;
            this.newWorkOrderButton.Id = 6;
            this.newWorkOrderButton.Name = "newWorkOrderButton";
            resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
            resources.ApplyResources(toolTipItem3, "toolTipItem3");
            toolTipItem3.LeftIndent = 6;
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.newWorkOrderButton.SuperTip = superToolTip3;
            this.newWorkOrderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newWorkOrderButton_ItemClick);
            // 
            // renameWorkOrderButton
            // 
            resources.ApplyResources(this.renameWorkOrderButton, "renameWorkOrderButton");
            this.renameWorkOrderButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Refresh;
            this.renameWorkOrderButton.Id = 7;
            this.renameWorkOrderButton.Name = "renameWorkOrderButton";
            resources.ApplyResources(toolTipTitleItem4, "toolTipTitleItem4");
            resources.ApplyResources(toolTipItem4, "toolTipItem4");
            toolTipItem4.LeftIndent = 6;
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.renameWorkOrderButton.SuperTip = superToolTip4;
            this.renameWorkOrderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.renameWorkOrderButton_ItemClick);
            // 
            // deleteWorkOrderButton
            // 
            resources.ApplyResources(this.deleteWorkOrderButton, "deleteWorkOrderButton");
            this.deleteWorkOrderButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Delete__remove;
            this.deleteWorkOrderButton.Id = 8;
            this.deleteWorkOrderButton.Name = "deleteWorkOrderButton";
            resources.ApplyResources(toolTipTitleItem5, "toolTipTitleItem5");
            resources.ApplyResources(toolTipItem5, "toolTipItem5");
            toolTipItem5.LeftIndent = 6;
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.deleteWorkOrderButton.SuperTip = superToolTip5;
            this.deleteWorkOrderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteWorkOrderButton_ItemClick);
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Id = 9;
            this.printButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Print;
            this.printButton.Name = "printButton";
            resources.ApplyResources(toolTipTitleItem6, "toolTipTitleItem6");
            resources.ApplyResources(toolTipItem6, "toolTipItem6");
            toolTipItem6.LeftIndent = 6;
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.printButton.SuperTip = superToolTip6;
            this.printButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printButton_ItemClick);
            // 
            // saveAsButton
            // 
            resources.ApplyResources(this.saveAsButton, "saveAsButton");
            this.saveAsButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Save;
            this.saveAsButton.Id = 10;
            this.saveAsButton.Name = "saveAsButton";
            resources.ApplyResources(toolTipTitleItem7, "toolTipTitleItem7");
            resources.ApplyResources(toolTipItem7, "toolTipItem7");
            toolTipItem7.LeftIndent = 6;
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.saveAsButton.SuperTip = superToolTip7;
            this.saveAsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAsButton_ItemClick);
            // 
            // exportToCsvButton
            // 
            resources.ApplyResources(this.exportToCsvButton, "exportToCsvButton");
            this.exportToCsvButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Export_report;
            this.exportToCsvButton.Id = 11;
            this.exportToCsvButton.Name = "exportToCsvButton";
            resources.ApplyResources(toolTipTitleItem8, "toolTipTitleItem8");
            resources.ApplyResources(toolTipItem8, "toolTipItem8");
            toolTipItem8.LeftIndent = 6;
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.exportToCsvButton.SuperTip = superToolTip8;
            this.exportToCsvButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportToCsvButton_ItemClick);
            // 
            // exportToPdfButton
            // 
            resources.ApplyResources(this.exportToPdfButton, "exportToPdfButton");
            this.exportToPdfButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Export_report;
            this.exportToPdfButton.Id = 12;
            this.exportToPdfButton.Name = "exportToPdfButton";
            resources.ApplyResources(toolTipTitleItem9, "toolTipTitleItem9");
            resources.ApplyResources(toolTipItem9, "toolTipItem9");
            toolTipItem9.LeftIndent = 6;
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.exportToPdfButton.SuperTip = superToolTip9;
            this.exportToPdfButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportToPdfButton_ItemClick);
            // 
            // workInstructionsPageGroup
            // 
            this.workInstructionsPageGroup.ItemLinks.Add(this.addWorkInstructionButton);
            this.workInstructionsPageGroup.ItemLinks.Add(this.editWorkInstructionButton);
            this.workInstructionsPageGroup.ItemLinks.Add(this.removeWorkInstructionButton);
            this.workInstructionsPageGroup.Name = "workInstructionsPageGroup";

            this.workInstructionsPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.workInstructionsPageGroup, "workInstructionsPageGroup");
            // 
            // addWorkInstructionButton
            // 
            resources.ApplyResources(this.addWorkInstructionButton, "addWorkInstructionButton");
            this.addWorkInstructionButton.Id = 3;
            this.addWorkInstructionButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.AddNewFile;
            this.addWorkInstructionButton.Name = "addWorkInstructionButton";
            resources.ApplyResources(toolTipTitleItem10, "toolTipTitleItem10");
            resources.ApplyResources(toolTipItem10, "toolTipItem10");
            toolTipItem10.LeftIndent = 6;
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem10);
            this.addWorkInstructionButton.SuperTip = superToolTip10;
            this.addWorkInstructionButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addWorkInstructionButton_ItemClick);
            // 
            // editWorkInstructionButton
            // 
            resources.ApplyResources(this.editWorkInstructionButton, "editWorkInstructionButton");
            this.editWorkInstructionButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.FileEdit_Small;
            this.editWorkInstructionButton.Id = 4;
            this.editWorkInstructionButton.Name = "editWorkInstructionButton";
            resources.ApplyResources(toolTipTitleItem11, "toolTipTitleItem11");
            resources.ApplyResources(toolTipItem11, "toolTipItem11");
            toolTipItem11.LeftIndent = 6;
            superToolTip11.Items.Add(toolTipTitleItem11);
            superToolTip11.Items.Add(toolTipItem11);
            this.editWorkInstructionButton.SuperTip = superToolTip11;
            this.editWorkInstructionButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editWorkInstructionButton_ItemClick);
            // 
            // removeWorkInstructionButton
            // 
            resources.ApplyResources(this.removeWorkInstructionButton, "removeWorkInstructionButton");
            this.removeWorkInstructionButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.FileRemove;
            this.removeWorkInstructionButton.Id = 5;
            this.removeWorkInstructionButton.Name = "removeWorkInstructionButton";
            resources.ApplyResources(toolTipTitleItem12, "toolTipTitleItem12");
            resources.ApplyResources(toolTipItem12, "toolTipItem12");
            toolTipItem12.LeftIndent = 6;
            superToolTip12.Items.Add(toolTipTitleItem12);
            superToolTip12.Items.Add(toolTipItem12);
            this.removeWorkInstructionButton.SuperTip = superToolTip12;
            this.removeWorkInstructionButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeWorkInstructionButton_ItemClick);
            // 
            // wokOrderExecutePageGroup
            // 
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.addRecordButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.addBatchRecordsButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.removeRecordsButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.executeSelectedButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.executeAllButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.readBackButton);
            this.wokOrderExecutePageGroup.ItemLinks.Add(this.cardInfoButton);
            this.wokOrderExecutePageGroup.Name = "wokOrderExecutePageGroup";

            this.wokOrderExecutePageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.wokOrderExecutePageGroup, "wokOrderExecutePageGroup");

            // 
            // addRecordButton
            // 
            resources.ApplyResources(this.addRecordButton, "addRecordButton");
            this.addRecordButton.Id = 13;
            this.addRecordButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Add_record;
            this.addRecordButton.Name = "addRecordButton";
            resources.ApplyResources(toolTipTitleItem13, "toolTipTitleItem13");
            resources.ApplyResources(toolTipItem13, "toolTipItem13");
            toolTipItem13.LeftIndent = 6;
            superToolTip13.Items.Add(toolTipTitleItem13);
            superToolTip13.Items.Add(toolTipItem13);
            this.addRecordButton.SuperTip = superToolTip13;
            this.addRecordButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addRecordButton_ItemClick);
            // 
            // addBatchRecordsButton
            // 
            resources.ApplyResources(this.addBatchRecordsButton, "addBatchRecordsButton");
            this.addBatchRecordsButton.Id = 14;
            this.addBatchRecordsButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Add_record;
            this.addBatchRecordsButton.Name = "addBatchRecordsButton";
            resources.ApplyResources(toolTipTitleItem14, "toolTipTitleItem14");
            resources.ApplyResources(toolTipItem14, "toolTipItem14");
            toolTipItem14.LeftIndent = 6;
            superToolTip14.Items.Add(toolTipTitleItem14);
            superToolTip14.Items.Add(toolTipItem14);
            this.addBatchRecordsButton.SuperTip = superToolTip14;
            this.addBatchRecordsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addBatchRecordsButton_ItemClick);
            // 
            // removeRecordsButton
            // 
            resources.ApplyResources(this.removeRecordsButton, "removeRecordsButton");
            this.removeRecordsButton.Id = 15;
            this.removeRecordsButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Delete_record;
            this.removeRecordsButton.Name = "removeRecordsButton";
            resources.ApplyResources(toolTipTitleItem15, "toolTipTitleItem15");
            resources.ApplyResources(toolTipItem15, "toolTipItem15");
            toolTipItem15.LeftIndent = 6;
            superToolTip15.Items.Add(toolTipTitleItem15);
            superToolTip15.Items.Add(toolTipItem15);
            this.removeRecordsButton.SuperTip = superToolTip15;
            this.removeRecordsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeRecordsButton_ItemClick);
            // 
            // executeSelectedButton
            // 
            resources.ApplyResources(this.executeSelectedButton, "executeSelectedButton");
            this.executeSelectedButton.Id = 16;
            this.executeSelectedButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Move_file;
            this.executeSelectedButton.Name = "executeSelectedButton";
            resources.ApplyResources(toolTipTitleItem16, "toolTipTitleItem16");
            resources.ApplyResources(toolTipItem16, "toolTipItem16");
            toolTipItem16.LeftIndent = 6;
            superToolTip16.Items.Add(toolTipTitleItem16);
            superToolTip16.Items.Add(toolTipItem16);
            this.executeSelectedButton.SuperTip = superToolTip16;
            this.executeSelectedButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.executeSelectedButton_ItemClick);
            // 
            // executeAllButton
            // 
            resources.ApplyResources(this.executeAllButton, "executeAllButton");
            this.executeAllButton.Id = 17;
            this.executeAllButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Move_file;
            this.executeAllButton.Name = "executeAllButton";
            resources.ApplyResources(toolTipTitleItem17, "toolTipTitleItem17");
            resources.ApplyResources(toolTipItem17, "toolTipItem17");
            toolTipItem17.LeftIndent = 6;
            superToolTip17.Items.Add(toolTipTitleItem17);
            superToolTip17.Items.Add(toolTipItem17);
            this.executeAllButton.SuperTip = superToolTip17;
            this.executeAllButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.executeAllButton_ItemClick);
            // 
            // readBackButton
            // 
            resources.ApplyResources(this.readBackButton, "readBackButton");
            this.readBackButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Restore;
            this.readBackButton.Id = 18;
            this.readBackButton.Name = "readBackButton";
            resources.ApplyResources(toolTipTitleItem18, "toolTipTitleItem18");
            resources.ApplyResources(toolTipItem18, "toolTipItem18");
            toolTipItem18.LeftIndent = 6;
            superToolTip18.Items.Add(toolTipTitleItem18);
            superToolTip18.Items.Add(toolTipItem18);
            this.readBackButton.SuperTip = superToolTip18;
            this.readBackButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.readBackButton_ItemClick);
            // 
            // cardInfoButton
            // 
            resources.ApplyResources(this.cardInfoButton, "cardInfoButton");
            this.cardInfoButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Info_Small;
            this.cardInfoButton.Id = 19;
            this.cardInfoButton.Name = "cardInfoButton";
            resources.ApplyResources(toolTipTitleItem19, "toolTipTitleItem19");
            resources.ApplyResources(toolTipItem19, "toolTipItem19");
            toolTipItem19.LeftIndent = 6;
            superToolTip19.Items.Add(toolTipTitleItem19);
            superToolTip19.Items.Add(toolTipItem19);
            this.cardInfoButton.SuperTip = superToolTip19;
            this.cardInfoButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardInfoButton_ItemClick);
            // 
            // applicationMenu1
            // 

            this.applicationMenu1.ItemLinks.Add(this.installPluginPackageButton);
            this.applicationMenu1.ItemLinks.Add(this.installFormatsButton);
            this.applicationMenu1.ItemLinks.Add(this.uploadEncoderConfigPackageButton);
            this.applicationMenu1.ItemLinks.Add(this.uploadCredentialsButton);
            this.applicationMenu1.ItemLinks.Add(this.importWorkOrderFromFileButton);
            this.applicationMenu1.ItemLinks.Add(this.exportWorkOrderToFileBarButton);
            this.applicationMenu1.ItemLinks.Add(this.openLogFileButton);
            this.applicationMenu1.ItemLinks.Add(this.recentItemsMenu, true);
            this.applicationMenu1.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.Large;
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            // 
            // installPluginPackageButton
            // 
            resources.ApplyResources(this.installPluginPackageButton, "installPluginPackageButton");
            this.installPluginPackageButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.ImportGenuineElbetoApplet;
            this.installPluginPackageButton.Id = 21;
            this.installPluginPackageButton.Name = "installPluginPackageButton";
            this.installPluginPackageButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.installPluginPackageButton_ItemClick);
            // 
            // installFormatsButton
            // 
            resources.ApplyResources(this.installFormatsButton, "installFormatsButton");
            this.installFormatsButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Database;
            this.installFormatsButton.Id = 23;
            this.installFormatsButton.Name = "installFormatsButton";
            this.installFormatsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.installFormatsButton_ItemClick);
            // 
            // uploadEncoderConfigPackageButton
            // 
            resources.ApplyResources(this.uploadEncoderConfigPackageButton, "uploadEncoderConfigPackageButton");
            this.uploadEncoderConfigPackageButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Certificate;
            this.uploadEncoderConfigPackageButton.Id = 28;
            this.uploadEncoderConfigPackageButton.Name = "uploadEncoderConfigPackageButton";
            this.uploadEncoderConfigPackageButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadEncoderConfigPackageButton_ItemClick);
            // 
            // uploadCredentialsButton
            // 
            resources.ApplyResources(this.uploadCredentialsButton, "uploadCredentialsButton");
            this.uploadCredentialsButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Certificate;
            this.uploadCredentialsButton.Id = 22;
            this.uploadCredentialsButton.Name = "uploadCredentialsButton";
            this.uploadCredentialsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadCredentialsButton_ItemClick);
            // 
            // importWorkOrderFromFileButton
            // 
            resources.ApplyResources(this.importWorkOrderFromFileButton, "importWorkOrderFromFileButton");
            this.importWorkOrderFromFileButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Import_report;
            this.importWorkOrderFromFileButton.Id = 30;
            this.importWorkOrderFromFileButton.Name = "importWorkOrderFromFileButton";
            this.importWorkOrderFromFileButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.importWorkOrderFromFileButton_ItemClick);
            // 
            // exportWorkOrderToFileBarButton
            // 
            resources.ApplyResources(this.exportWorkOrderToFileBarButton, "exportWorkOrderToFileBarButton");
            this.exportWorkOrderToFileBarButton.Glyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Export_report;
            this.exportWorkOrderToFileBarButton.Id = 29;
            this.exportWorkOrderToFileBarButton.Name = "exportWorkOrderToFileBarButton";
            this.exportWorkOrderToFileBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportWorkOrderToFileBarButton_ItemClick);
            // 
            // openLogFileButton
            // 
            resources.ApplyResources(this.openLogFileButton, "openLogFileButton");
            this.openLogFileButton.Id = 20;
            this.openLogFileButton.LargeGlyph = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.Open_Folder;
            this.openLogFileButton.Name = "openLogFileButton";
            this.openLogFileButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openLogFileButton_ItemClick);
            // 
            // recentItemsMenu
            // 
            resources.ApplyResources(this.recentItemsMenu, "recentItemsMenu");
            this.recentItemsMenu.Id = 27;
            this.recentItemsMenu.Name = "recentItemsMenu";
            // 
            // recentItemsLinkContainer
            // 
            resources.ApplyResources(this.recentItemsLinkContainer, "recentItemsLinkContainer");
            this.recentItemsLinkContainer.Id = 25;
            this.recentItemsLinkContainer.Name = "recentItemsLinkContainer";
            // 
            // statusBarText
            // 
            resources.ApplyResources(this.statusBarText, "statusBarText");
            this.statusBarText.Id = 24;
            this.statusBarText.Name = "statusBarText";
            this.statusBarText.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 26;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // WorkOrderApplet (super class)
            // 
            this.AppletIconImage = global::ELBETO.AsureID.WorkOrderManager.Properties.Resources.WorkOrderManager;
            resources.ApplyResources(this, "$this");
            this.Name = "WorkOrderApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private ELBETO.UniversalProgrammer.WorkOrderControl.WorkOrderManagerControl workOrderManagerControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup manageWorkOrderPageGroup;
        private DevExpress.XtraBars.BarButtonItem openWorkOrderButton;
        private DevExpress.XtraBars.BarButtonItem closeWorkOrderButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup workInstructionsPageGroup;
        private DevExpress.XtraBars.BarButtonItem addWorkInstructionButton;
        private DevExpress.XtraBars.BarButtonItem editWorkInstructionButton;
        private DevExpress.XtraBars.BarButtonItem removeWorkInstructionButton;
        private DevExpress.XtraBars.BarButtonItem newWorkOrderButton;
        private DevExpress.XtraBars.BarButtonItem renameWorkOrderButton;
        private DevExpress.XtraBars.BarButtonItem deleteWorkOrderButton;
        private DevExpress.XtraBars.BarButtonItem printButton;
        private DevExpress.XtraBars.BarButtonItem saveAsButton;
        private DevExpress.XtraBars.BarButtonItem exportToCsvButton;
        private DevExpress.XtraBars.BarButtonItem exportToPdfButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup wokOrderExecutePageGroup;
        private DevExpress.XtraBars.BarButtonItem addRecordButton;
        private DevExpress.XtraBars.BarButtonItem addBatchRecordsButton;
        private DevExpress.XtraBars.BarButtonItem removeRecordsButton;
        private DevExpress.XtraBars.BarButtonItem executeSelectedButton;
        private DevExpress.XtraBars.BarButtonItem executeAllButton;
        private DevExpress.XtraBars.BarButtonItem readBackButton;
        private DevExpress.XtraBars.BarButtonItem cardInfoButton;
        private DevExpress.XtraBars.BarButtonItem openLogFileButton;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem installPluginPackageButton;
        private DevExpress.XtraBars.BarButtonItem uploadCredentialsButton;
        private DevExpress.XtraBars.BarButtonItem installFormatsButton;
        private DevExpress.XtraBars.BarStaticItem statusBarText;
        private DevExpress.XtraBars.BarLinkContainerItem recentItemsLinkContainer;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem recentItemsMenu;
        private DevExpress.XtraBars.BarButtonItem uploadEncoderConfigPackageButton;
        private DevExpress.XtraBars.BarButtonItem exportWorkOrderToFileBarButton;
        private DevExpress.XtraBars.BarButtonItem importWorkOrderFromFileButton;

    }
}
