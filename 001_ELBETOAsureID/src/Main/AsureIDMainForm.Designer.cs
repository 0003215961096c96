namespace ELBETO.AsureID.Main
{
	partial class AsureIDMainForm
	{
		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
		private DevExpress.Utils.ToolTipController toolTipController1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
		private DevExpress.XtraBars.BarButtonItem helpButtonItem;
		private DevExpress.XtraBars.BarButtonItem bar_downloadUpdate;
		private DevExpress.XtraBars.BarEditItem bar_downloading;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
		private DevExpress.XtraBars.BarCheckItem barChk_checkForUpdatesStartup;
		private DevExpress.XtraBars.BarCheckItem barChk_autoDownloadUpdates;
		private DevExpress.XtraBars.BarButtonItem bar_applyUpdate;
		private DevExpress.XtraBars.BarButtonGroup barGroup_updates;
		private DevExpress.XtraBars.PopupMenu popupMenu1;
		private DevExpress.XtraBars.BarSubItem bar_updateAvailable;
		private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
		private DevExpress.XtraBars.BarStaticItem bar_updateUnavailable;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AsureIDMainForm ) );
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.helpButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
			this.bar_downloadUpdate = new DevExpress.XtraBars.BarButtonItem();
			this.bar_applyUpdate = new DevExpress.XtraBars.BarButtonItem();
			this.barChk_checkForUpdatesStartup = new DevExpress.XtraBars.BarCheckItem();
			this.barChk_autoDownloadUpdates = new DevExpress.XtraBars.BarCheckItem();
			this.bar_downloading = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			this.barGroup_updates = new DevExpress.XtraBars.BarButtonGroup();
			this.bar_updateAvailable = new DevExpress.XtraBars.BarSubItem();
			this.bar_updateUnavailable = new DevExpress.XtraBars.BarStaticItem();
			this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
			( (System.ComponentModel.ISupportInitialize)( this.navigationBarAndDockingController ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureEdit1.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.clientPanel ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.ribbon ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.applicationMenu1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.popupMenu1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.repositoryItemProgressBar1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.repositoryItemPopupContainerEdit1 ) ).BeginInit();
			this.SuspendLayout();
			// 
			// navigationBarAndDockingController
			// 
			this.navigationBarAndDockingController.PropertiesBar.AllowLinkLighting = false;
			// 
			// navDockPanel
			// 
			this.navDockPanel.Options.AllowDockBottom = false;
			this.navDockPanel.Options.AllowDockFill = false;
			this.navDockPanel.Options.AllowDockRight = false;
			this.navDockPanel.Options.AllowDockTop = false;
			this.navDockPanel.Options.AllowFloating = false;
			this.navDockPanel.Options.FloatOnDblClick = false;
			this.navDockPanel.Options.ShowCloseButton = false;
			this.navDockPanel.Options.ShowMaximizeButton = false;
			resources.ApplyResources( this.navDockPanel, "navDockPanel" );
			// 
			// pictureEdit1
			// 
			resources.ApplyResources( this.pictureEdit1, "pictureEdit1" );
			this.pictureEdit1.Properties.Appearance.BackColor = ( (System.Drawing.Color)( resources.GetObject( "pictureEdit1.Properties.Appearance.BackColor" ) ) );
			this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			// 
			// clientPanel
			// 
			resources.ApplyResources( this.clientPanel, "clientPanel" );
			// 
			// ribbon
			// 
			this.ribbon.ApplicationButtonAccessibleDescription = "Badging creation and printing suite";
			this.ribbon.ApplicationButtonAccessibleName = "AsureID";
			this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
			resources.ApplyResources( this.ribbon, "ribbon" );
			this.ribbon.ExpandCollapseItem.Id = 0;
			this.ribbon.ExpandCollapseItem.Name = "";
			this.ribbon.Items.AddRange( new DevExpress.XtraBars.BarItem[] {
				this.helpButtonItem,
				this.bar_downloadUpdate,
				this.bar_downloading,
				this.barChk_checkForUpdatesStartup,
				this.barChk_autoDownloadUpdates,
				this.bar_applyUpdate,
				this.barGroup_updates,
				this.bar_updateAvailable,
				this.bar_updateUnavailable} );
			this.ribbon.MaxItemId = 24;
			this.ribbon.PageHeaderItemLinks.Add( this.bar_downloading );
			this.ribbon.PageHeaderItemLinks.Add( this.barGroup_updates );
			this.ribbon.PageHeaderItemLinks.Add( this.ribbon.ExpandCollapseItem );
			this.ribbon.PageHeaderItemLinks.Add( this.helpButtonItem );
			this.ribbon.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemProgressBar1,
				this.repositoryItemPopupContainerEdit1} );
			this.ribbon.ShowCategoryInCaption = false;
			this.ribbon.ShowToolbarCustomizeItem = false;
			this.ribbon.Toolbar.ShowCustomizeItem = false;
			this.ribbon.ToolTipController = this.toolTipController1;
			this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler( this.ribbon_ShowCustomizationMenu );
			// 
			// ribbonStatusBar
			// 
			resources.ApplyResources( this.ribbonStatusBar, "ribbonStatusBar" );
			// 
			// applicationMenu1
			// 
			this.applicationMenu1.Name = "applicationMenu1";
			this.applicationMenu1.Ribbon = this.ribbon;
			// 
			// toolTipController1
			// 
			this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler( this.toolTipController1_GetActiveObjectInfo );
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			resources.ApplyResources( this.ribbonPageGroup1, "ribbonPageGroup1" );
			// 
			// ribbonPageGroup2
			// 
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			resources.ApplyResources( this.ribbonPageGroup2, "ribbonPageGroup2" );
			// 
			// helpButtonItem
			// 
			resources.ApplyResources( this.helpButtonItem, "helpButtonItem" );
			this.helpButtonItem.Glyph = Properties.Resources.Help__faq;
			this.helpButtonItem.Id = 8;
			this.helpButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut( System.Windows.Forms.Keys.F1 );
			this.helpButtonItem.Name = "helpButtonItem";
			this.helpButtonItem.ShortcutKeyDisplayString = "F1";
			this.helpButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.helpButtonItem_ItemClick );
			// 
			// popupMenu1
			// 
			this.popupMenu1.ItemLinks.Add( this.bar_downloadUpdate );
			this.popupMenu1.ItemLinks.Add( this.bar_applyUpdate );
			this.popupMenu1.ItemLinks.Add( this.barChk_checkForUpdatesStartup );
			this.popupMenu1.ItemLinks.Add( this.barChk_autoDownloadUpdates );
			this.popupMenu1.Name = "popupMenu1";
			this.popupMenu1.Ribbon = this.ribbon;
			// 
			// bar_downloadUpdate
			// 
			resources.ApplyResources( this.bar_downloadUpdate, "bar_downloadUpdate" );
			this.bar_downloadUpdate.Glyph = Properties.Resources.UpdateDownload;
			this.bar_downloadUpdate.Id = 9;
			this.bar_downloadUpdate.Name = "bar_downloadUpdate";
			this.bar_downloadUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.bar_downloadUpdate_ItemClick );
			// 
			// bar_applyUpdate
			// 
			resources.ApplyResources( this.bar_applyUpdate, "bar_applyUpdate" );
			this.bar_applyUpdate.Glyph = Properties.Resources.UpdateApply;
			this.bar_applyUpdate.Id = 14;
			this.bar_applyUpdate.Name = "bar_applyUpdate";
			this.bar_applyUpdate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			resources.ApplyResources( toolTipTitleItem3, "toolTipTitleItem3" );
			toolTipItem2.LeftIndent = 6;
			resources.ApplyResources( toolTipItem2, "toolTipItem2" );
			superToolTip1.Items.Add( toolTipTitleItem3 );
			superToolTip1.Items.Add( toolTipItem2 );
			this.bar_applyUpdate.SuperTip = superToolTip1;
			this.bar_applyUpdate.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bar_applyUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.bar_applyUpdate_ItemClick );
			// 
			// barChk_checkForUpdatesStartup
			// 
			resources.ApplyResources( this.barChk_checkForUpdatesStartup, "barChk_checkForUpdatesStartup" );
			this.barChk_checkForUpdatesStartup.Checked = true;
			this.barChk_checkForUpdatesStartup.Id = 12;
			this.barChk_checkForUpdatesStartup.Name = "barChk_checkForUpdatesStartup";
			this.barChk_checkForUpdatesStartup.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// barChk_autoDownloadUpdates
			// 
			resources.ApplyResources( this.barChk_autoDownloadUpdates, "barChk_autoDownloadUpdates" );
			this.barChk_autoDownloadUpdates.Checked = true;
			this.barChk_autoDownloadUpdates.Id = 13;
			this.barChk_autoDownloadUpdates.Name = "barChk_autoDownloadUpdates";
			this.barChk_autoDownloadUpdates.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// bar_downloading
			// 
			this.bar_downloading.Edit = this.repositoryItemProgressBar1;
			this.bar_downloading.Id = 11;
			this.bar_downloading.Name = "bar_downloading";
			toolTipTitleItem1.Appearance.Image = Properties.Resources.UpdateDownload;
			toolTipTitleItem1.Appearance.Options.UseImage = true;
			toolTipTitleItem1.Image = Properties.Resources.UpdateDownload;
			toolTipItem1.LeftIndent = 6;
			toolTipTitleItem2.LeftIndent = 6;
			superToolTip2.Items.Add( toolTipTitleItem1 );
			superToolTip2.Items.Add( toolTipItem1 );
			superToolTip2.Items.Add( toolTipSeparatorItem1 );
			superToolTip2.Items.Add( toolTipTitleItem2 );
			this.bar_downloading.SuperTip = superToolTip2;
			this.bar_downloading.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			resources.ApplyResources( this.bar_downloading, "bar_downloading" );
			// 
			// repositoryItemProgressBar1
			// 
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			this.repositoryItemProgressBar1.ShowTitle = true;
			// 
			// barGroup_updates
			// 
			resources.ApplyResources( this.barGroup_updates, "barGroup_updates" );
			this.barGroup_updates.Id = 15;
			this.barGroup_updates.ItemLinks.Add( this.bar_updateAvailable );
			this.barGroup_updates.ItemLinks.Add( this.bar_updateUnavailable );
			this.barGroup_updates.ItemLinks.Add( this.bar_applyUpdate );
			this.barGroup_updates.Name = "barGroup_updates";
			toolTipTitleItem4.Appearance.Image = Properties.Resources.UpdateNew;
			toolTipTitleItem4.Appearance.Options.UseImage = true;
			toolTipTitleItem4.Image = Properties.Resources.UpdateNew;
			toolTipItem3.LeftIndent = 6;
			superToolTip3.Items.Add( toolTipTitleItem4 );
			superToolTip3.Items.Add( toolTipItem3 );
			this.barGroup_updates.SuperTip = superToolTip3;
			this.barGroup_updates.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// bar_updateAvailable
			// 
			resources.ApplyResources( this.bar_updateAvailable, "bar_updateAvailable" );
			this.bar_updateAvailable.Glyph = Properties.Resources.Warning;
			this.bar_updateAvailable.Id = 18;
			this.bar_updateAvailable.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bar_downloadUpdate ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bar_applyUpdate ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bar_downloading ),
				new DevExpress.XtraBars.LinkPersistInfo( this.barChk_checkForUpdatesStartup ),
				new DevExpress.XtraBars.LinkPersistInfo( this.barChk_autoDownloadUpdates )} );
			this.bar_updateAvailable.Name = "bar_updateAvailable";
			this.bar_updateAvailable.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			this.bar_updateAvailable.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// bar_updateUnavailable
			// 
			resources.ApplyResources( this.bar_updateUnavailable, "bar_updateUnavailable" );
			this.bar_updateUnavailable.Glyph = Properties.Resources.UpdateUnavailable;
			this.bar_updateUnavailable.Id = 21;
			this.bar_updateUnavailable.Name = "bar_updateUnavailable";
			this.bar_updateUnavailable.TextAlignment = System.Drawing.StringAlignment.Near;
			this.bar_updateUnavailable.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// repositoryItemPopupContainerEdit1
			// 
			resources.ApplyResources( this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1" );
			this.repositoryItemPopupContainerEdit1.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "repositoryItemPopupContainerEdit1.Buttons" ) ) ) )} );
			this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
			// 
			// AsureIDMainForm
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoHideRibbon = false;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AsureIDMainForm";
			this.Load += new System.EventHandler( this.AsureIDMain_Load );
			this.Shown += new System.EventHandler( this.AsureIDMainForm_Shown );
			( (System.ComponentModel.ISupportInitialize)( this.navigationBarAndDockingController ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureEdit1.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.clientPanel ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.ribbon ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.applicationMenu1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.popupMenu1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.repositoryItemProgressBar1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.repositoryItemPopupContainerEdit1 ) ).EndInit();
			this.ResumeLayout( false );
		}
	}
}
