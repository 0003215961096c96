using ELBETO.AsureID.DataEntry.Control.Properties;

namespace ELBETO.AsureID.DataEntry.Control
{
	partial class AsEntryControl
	{
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support: the record grid (grid and card views), the docked
		/// preview / filter panel, the image context menus and the record timers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.layoutView1 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
			this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lblEmptyGrid = new DevExpress.XtraEditors.LabelControl();
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.previewTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.cardPreviewControl1 = new ELBETO.AsureID.Printing.Dialogs.CardPreviewControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.cardPreviewControl2 = new ELBETO.AsureID.Printing.Dialogs.CardPreviewControl();
			this.filterTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.filterManagerControl1 = new ELBETO.AsureID.Common.Controls.FilterManager.FilterManagerControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar3 = new DevExpress.XtraBars.Bar();
			this.barEditImageFolderDataSource = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemFolderDataSource = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barButtonCapturePhoto = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonLoadFromFile = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonEditImage = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonDeleteImage = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonSaveImageFile = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonCaptureSignature = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonLoadFromFile2 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonEditSignature = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonDeleteSignature = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonSaveSignature = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuPhoto = new DevExpress.XtraBars.PopupMenu(this.components);
			this.popupMenuSignature = new DevExpress.XtraBars.PopupMenu(this.components);
			this.recordDeleteTimer = new System.Windows.Forms.Timer(this.components);
			this.recordAddTimer = new System.Windows.Forms.Timer(this.components);
			this.recordVoidTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.dockPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gridControl1_EmbeddedNavigator_ButtonClick);
			this.gridControl1.MainView = this.layoutView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.UseEmbeddedNavigator = true;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.layoutView1, this.gridView1 });
			// 
			// layoutView1
			// 
			this.layoutView1.GridControl = this.gridControl1;
			this.layoutView1.Name = "layoutView1";
			this.layoutView1.TemplateCard = this.layoutViewCard1;
			this.layoutView1.CustomFieldCaptionStyle += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewFieldCaptionStyleEventHandler(this.layoutView1_CustomFieldCaptionStyle);
			this.layoutView1.CustomFieldValueStyle += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewFieldValueStyleEventHandler(this.layoutView1_CustomFieldValueStyle);
			this.layoutView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
			this.layoutView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.layoutView1_MouseMove);
			this.layoutView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.layoutView1_MouseUp);
			this.layoutView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.View_ShowingEditor);
			this.layoutView1.ShownEditor += new System.EventHandler(this.View_ShownEditor);
			this.layoutView1.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.BeforeLeaveRow);
			this.layoutView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.FocusedRowChanged);
			this.layoutView1.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.view_FocusedColumnChanged);
			this.layoutView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.InitNewRow);
			this.layoutView1.EndSorting += new System.EventHandler(this.layoutView1_EndSorting);
			this.layoutView1.ColumnFilterChanged += new System.EventHandler(this.ColumnFilterChanged);
			this.layoutView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.layoutView1_ValidatingEditor);
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.View_RowStyle);
			this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
			this.gridView1.StartSorting += new System.EventHandler(this.gridView1_StartSorting);
			this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.View_ShowingEditor);
			this.gridView1.ShownEditor += new System.EventHandler(this.View_ShownEditor);
			this.gridView1.ShowCustomizationForm += new System.EventHandler(this.gridView1_ShowCustomizationForm);
			this.gridView1.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.BeforeLeaveRow);
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.FocusedRowChanged);
			this.gridView1.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.view_FocusedColumnChanged);
			this.gridView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.InitNewRow);
			this.gridView1.ShowFilterPopupDate += new DevExpress.XtraGrid.Views.Grid.FilterPopupDateEventHandler(this.gridView1_ShowFilterPopupDate);
			this.gridView1.EndGrouping += new System.EventHandler(this.gridView1_EndGrouping);
			this.gridView1.EndSorting += new System.EventHandler(this.gridView1_EndSorting);
			this.gridView1.ColumnFilterChanged += new System.EventHandler(this.ColumnFilterChanged);
			this.gridView1.ColumnPositionChanged += new System.EventHandler(this.gridView1_ColumnPositionChanged);
			this.gridView1.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridView1_ColumnWidthChanged);
			this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
			// 
			// lblEmptyGrid
			// 
			this.lblEmptyGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblEmptyGrid.Name = "lblEmptyGrid";
			this.lblEmptyGrid.Text = Resources.strEmptyGrid;
			this.lblEmptyGrid.Visible = false;
			// 
			// dockManager1
			// 
			this.dockManager1.Form = this;
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { this.dockPanel1 });
			// 
			// dockPanel1
			// 
			this.dockPanel1.Controls.Add(this.dockPanel1_Container);
			this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this.dockPanel1.Name = "dockPanel1";
			this.dockPanel1.Size = new System.Drawing.Size(320, 400);
			this.dockPanel1.Text = Resources.strPreview;
			this.dockPanel1.SizeChanged += new System.EventHandler(this.dockPanel1_SizeChanged);
			this.dockPanel1.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanel1_VisibilityChanged);
			// 
			// dockPanel1_Container
			// 
			this.dockPanel1_Container.Controls.Add(this.xtraTabControl1);
			this.dockPanel1_Container.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.previewTabPage;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.previewTabPage, this.filterTabPage });
			this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
			// 
			// previewTabPage
			// 
			this.previewTabPage.Controls.Add(this.panelControl2);
			this.previewTabPage.Controls.Add(this.panelControl1);
			this.previewTabPage.Name = "previewTabPage";
			this.previewTabPage.Text = Resources.strPreview;
			// 
			// panelControl1 / cardPreviewControl1: the front side
			// 
			this.panelControl1.Controls.Add(this.cardPreviewControl1);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(316, 200);
			this.cardPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cardPreviewControl1.Name = "cardPreviewControl1";
			this.cardPreviewControl1.DoubleClick += new System.EventHandler(this.cardPreviewControl1_DoubleClick);
			// 
			// panelControl2 / cardPreviewControl2: the back side
			// 
			this.panelControl2.Controls.Add(this.cardPreviewControl2);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.MinimumSize = new System.Drawing.Size(0, 200);
			this.cardPreviewControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cardPreviewControl2.Name = "cardPreviewControl2";
			this.cardPreviewControl2.DoubleClick += new System.EventHandler(this.cardPreviewControl2_DoubleClick);
			// 
			// filterTabPage
			// 
			this.filterTabPage.Controls.Add(this.filterManagerControl1);
			this.filterTabPage.Name = "filterTabPage";
			this.filterTabPage.PageVisible = false;
			this.filterTabPage.Text = "Filter";
			this.filterManagerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterManagerControl1.Name = "filterManagerControl1";
			this.filterManagerControl1.FilterChanged += new System.EventHandler(this.filterManagerControl1_FilterChanged);
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.bar3 });
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockManager = this.dockManager1;
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.barButtonCapturePhoto, this.barButtonLoadFromFile, this.barButtonEditImage, this.barButtonDeleteImage, this.barButtonSaveImageFile,
				this.barButtonCaptureSignature, this.barButtonLoadFromFile2, this.barButtonEditSignature, this.barButtonDeleteSignature, this.barButtonSaveSignature,
				this.barEditImageFolderDataSource });
			this.barManager1.StatusBar = this.bar3;
			// 
			// bar3: the status bar, showing the image folder of a folder data source
			// 
			this.bar3.BarName = "Status bar";
			this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.barEditImageFolderDataSource) });
			this.bar3.Text = "Status bar";
			this.barEditImageFolderDataSource.Edit = this.repositoryItemFolderDataSource;
			this.barEditImageFolderDataSource.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.barEditImageFolderDataSource.Width = 200;
			this.repositoryItemFolderDataSource.Name = "repositoryItemFolderDataSource";
			this.repositoryItemFolderDataSource.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemFolderDataSource_ButtonClick);
			// 
			// photo menu
			// 
			this.barButtonCapturePhoto.Caption = Resources.strCapturePhoto;
			this.barButtonCapturePhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCapturePhoto_ItemClick);
			this.barButtonLoadFromFile.Caption = Resources.strLoadFromFile;
			this.barButtonLoadFromFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoadFromFile_ItemClick);
			this.barButtonEditImage.Caption = Resources.strEditImage;
			this.barButtonEditImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonEditImage_ItemClick);
			this.barButtonDeleteImage.Caption = Resources.strDeleteImage;
			this.barButtonDeleteImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteFocusedImage);
			this.barButtonSaveImageFile.Caption = Resources.strSaveImage;
			this.barButtonSaveImageFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSaveImageFile_ItemClick);
			this.popupMenuPhoto.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCapturePhoto), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonLoadFromFile),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonEditImage), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteImage),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSaveImageFile) });
			this.popupMenuPhoto.Manager = this.barManager1;
			// 
			// signature menu
			// 
			this.barButtonCaptureSignature.Caption = Resources.strCaptureSignature;
			this.barButtonCaptureSignature.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCaptureSignature_ItemClick);
			this.barButtonLoadFromFile2.Caption = Resources.strLoadFromFile;
			this.barButtonLoadFromFile2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoadFromFile_ItemClick);
			this.barButtonEditSignature.Caption = Resources.strEditImage;
			this.barButtonEditSignature.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonEditSignature_ItemClick);
			this.barButtonDeleteSignature.Caption = Resources.strDeleteImage;
			this.barButtonDeleteSignature.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteFocusedImage);
			this.barButtonSaveSignature.Caption = Resources.strSaveImage;
			this.barButtonSaveSignature.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSaveImageFile_ItemClick);
			this.popupMenuSignature.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCaptureSignature), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonLoadFromFile2),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonEditSignature), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteSignature),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSaveSignature) });
			this.popupMenuSignature.Manager = this.barManager1;
			// 
			// timers: records are added, deleted and voided one per tick
			// 
			this.recordDeleteTimer.Interval = 1;
			this.recordDeleteTimer.Tick += new System.EventHandler(this.recordDeleteTimer_Tick);
			this.recordAddTimer.Interval = 1;
			this.recordAddTimer.Tick += new System.EventHandler(this.recordAddTimer_Tick);
			this.recordVoidTimer.Interval = 1;
			this.recordVoidTimer.Tick += new System.EventHandler(this.recordVoidTimer_Tick);
			// 
			// AsEntryControl
			// 
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.lblEmptyGrid);
			this.Controls.Add(this.dockPanel1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "AsEntryControl";
			this.Size = new System.Drawing.Size(900, 500);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.dockPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
