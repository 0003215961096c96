namespace ELBETO.AsureID.DataEntry
{
	partial class DataEntryApplet
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataEntryApplet));
            this.ribbonGroupView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonViewRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonViewTable = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupRecords = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAddBatch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonVoid = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonArchiveAll = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuArchive = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonArchiveSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCapturePhoto = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCaptureSignature = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCaptureBiometrics = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCaptureDocumentScan = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonFilter = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupFind = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonFind = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGlobalFind = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonReplace = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonQuickFilter = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonShowFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnQuickFilterCustomization = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barButtonSelectRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupClipboard = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.standaloneEncodingButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonQuickPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCut = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonLoadPhotoFile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonLoadSignatureFile = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageDatabase = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonGroupImport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonImportWizard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportWizard = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonExportAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportCurrent = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupDatabaseRecords = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.dropDownbarButtonArchive = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRestore = new DevExpress.XtraBars.BarButtonItem();
            this.exportSelectedRecordsButton = new DevExpress.XtraBars.BarButtonItem();
            this.databaseStatusRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonDbStatus = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonImportSasi = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportSasi = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribbonGroupSelect = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonDeselectAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeselectRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectRecordRange = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonGroupDataMode = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonTemplateView = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDataView = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupRecordViews = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonCarousel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSingleColumn = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonMultipleColumns = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSingleRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSingleRow = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonMultipleRows = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupLayout = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonPanMode = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCustomize = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonFitGridToView = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonResetLayout = new DevExpress.XtraBars.BarButtonItem();
            this.Font = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.fontType = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.fontSize = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.staticFont = new DevExpress.XtraBars.BarStaticItem();
            this.barFont = new DevExpress.XtraBars.BarButtonItem();
            this.popupFontSize = new DevExpress.XtraBars.PopupMenu(this.components);
            this.fontFamiyPopUp = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.repositoryItemFontEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.statusBarViewGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.dataEntryControl = new ELBETO.AsureID.DataEntry.Control.AsEntryControl();
            this.barButtonPrintCard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPrintSheet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPreviewCard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPreviewSheet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPreviewDossier = new DevExpress.XtraBars.BarButtonItem();
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barButtonOpenTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonOpenDataView = new DevExpress.XtraBars.BarButtonItem();
            this.dropDownButtonPrint = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuPrint = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonPrintTemplateData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPrintDossier = new DevExpress.XtraBars.BarButtonItem();
            this.dropDownButtonPreview = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuPreview = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonPreviewTemplateData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSheetPrintSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonEncodeCard = new DevExpress.XtraBars.BarButtonItem();
            this.standAloneLaserWriterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printSubButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.previewSubButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupAcquire = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.dropDownButtonCapture = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuCapture = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dropDownButtonLoadFromFile = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuLoadFromFile = new DevExpress.XtraBars.PopupMenu(this.components);
            this.lblOpenTemplateMessage = new DevExpress.XtraEditors.LabelControl();
            this.barButtonArchive = new DevExpress.XtraBars.BarButtonItem();
            this.statusBarDataGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonPrintingNonBlocking = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticTotalRecords = new DevExpress.XtraBars.BarStaticItem();
            this.advancedRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.encodingPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.readBackButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cardInfoButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.Button = new DevExpress.XtraBars.BarStaticItem();
            this.repositoryItemFontEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
            this.repositoryItemTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.repositoryItemRangeTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemRangeTrackBar();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.statusBarPrintingGroup = new DevExpress.XtraBars.BarButtonGroup();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuArchive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontFamiyPopUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuLoadFromFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRangeTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticTotalRecords);
            this.ribbonStatusBar.ItemLinks.Add(this.statusBarPrintingGroup);
            this.ribbonStatusBar.ItemLinks.Add(this.statusBarDataGroup);
            this.ribbonStatusBar.ItemLinks.Add(this.statusBarViewGroup);
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.lblOpenTemplateMessage);
            this.clientPanel.Controls.Add(this.dataEntryControl);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // homePage
            // 
            this.homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupClipboard,
            this.ribbonGroupRecords,
            this.ribbonGroupAcquire,
            this.ribbonGroupFind,
            this.ribbonGroupSelect});

            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.statusBarViewGroup,
            this.barButtonSave,
            this.barButtonDelete,
            this.barButtonArchiveAll,
            this.barButtonViewTable,
            this.barButtonViewRecord,
            this.barButtonFind,
            this.barButtonReplace,
            this.barButtonSelectRecord,
            this.barButtonSelectAll,
            this.barButtonCut,
            this.barButtonCopy,
            this.barButtonPaste,
            this.barButtonFilter,
            this.barButtonCapturePhoto,
            this.barButtonLoadPhotoFile,
            this.barButtonCaptureSignature,
            this.barButtonLoadSignatureFile,
            this.barButtonCaptureBiometrics,
            this.barButtonImportSasi,
            this.barButtonImportWizard,
            this.barButtonExportSasi,
            this.barButtonExportWizard,
            this.barButtonRefresh,
            this.barButtonAdd,
            this.barEditItem1,
            this.barButtonCarousel,
            this.barButtonSingleColumn,
            this.barButtonMultipleColumns,
            this.barButtonSingleRecord,
            this.barButtonSingleRow,
            this.barButtonMultipleRows,
            this.barButtonPrintCard,
            this.barButtonPrintSheet,
            this.barButtonPreviewCard,
            this.barButtonPreviewSheet,
            this.barButtonPreviewDossier,
            this.barButtonOpenTemplate,
            this.dropDownButtonPrint,
            this.dropDownButtonPreview,
            this.previewSubButtonItem,
            this.printSubButtonItem,
            this.barButtonCaptureDocumentScan,
            this.barButtonCustomize,
            this.dropDownButtonCapture,
            this.dropDownButtonLoadFromFile,
            this.barButtonDeselectRecord,
            this.barButtonDeselectAll,
            this.barButtonPreviewTemplateData,
            this.barButtonPrintTemplateData,
            this.barButtonPrintDossier,
            this.barButtonSheetPrintSettings,
            this.barButtonArchiveSelected,
            this.dropDownbarButtonArchive,
            this.barButtonEncodeCard,
            this.barButtonAddBatch,
            this.barButtonRestore,
            this.barButtonQuickPrint,
            this.barButtonVoid,
            this.barButtonQuickFilter,
            this.barButtonGlobalFind,
            this.barButtonOpenDataView,
            this.barButtonShowFilter,
            this.barButtonDataView,
            this.barButtonTemplateView,
            this.statusBarDataGroup,
            this.barStaticTotalRecords,
            this.barButtonExportAll,
            this.barButtonExportCurrent,
            this.barButtonExportSelected,
            this.barButtonFitGridToView,
            this.barButtonResetLayout,
            this.barButtonPanMode,
            this.barButtonItem2,
            this.barButtonItem3,
            this.btnQuickFilterCustomization,
            this.standaloneEncodingButtonItem,
            this.readBackButtonItem,
            this.cardInfoButtonItem,
            this.standAloneLaserWriterBarButtonItem,
            this.staticFont,
            this.barFont,
            this.barButtonItem4,
            this.fontSize,
            this.fontType,
            this.barButtonSelectRecordRange,
            this.exportSelectedRecordsButton,
            this.barButtonDbStatus,
            this.barButtonPrintingNonBlocking,
            this.statusBarPrintingGroup});

            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.MaxItemId = 293;
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageDatabase,
            this.ribbonPageView,
            this.advancedRibbonPage});

            this.ribbon.QuickToolbarItemLinks.Add(this.barButtonSave);
            this.ribbon.QuickToolbarItemLinks.Add(this.barButtonRefresh);
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1,
            this.repositoryItemButtonEdit2,
            this.repositoryItemTextEdit1,
            this.repositoryItemFontEdit1,
            this.repositoryItemFontEdit2,
            this.repositoryItemTrackBar1,
            this.repositoryItemRangeTrackBar1,
            this.repositoryItemTextEdit2,
            this.repositoryItemDateEdit1,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2});

            this.ribbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            ((DevExpress.XtraBars.BarEditItem)(this.ribbon.SearchEditItem)).EditWidth = ((int)(resources.GetObject("ribbon.SearchEditItem.EditWidth")));
            this.ribbon.SearchEditItem.Id = -5000;
            this.ribbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ribbonGroupView
            // 
            this.ribbonGroupView.AllowTextClipping = false;
            this.ribbonGroupView.ItemLinks.Add(this.barButtonViewRecord);
            this.ribbonGroupView.ItemLinks.Add(this.barButtonViewTable);
            this.ribbonGroupView.Name = "ribbonGroupView";
            this.ribbonGroupView.ShowCaptionButton = false;
            this.ribbonGroupView.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strView;
            // 
            // barButtonViewRecord
            // 
            this.barButtonViewRecord.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonViewRecord.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonViewRecord.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRecord;
            this.barButtonViewRecord.Down = true;
            this.barButtonViewRecord.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRecordHint;
            this.barButtonViewRecord.Id = 26;
            this.barButtonViewRecord.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Record_48;
            this.barButtonViewRecord.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Record_48;
            this.barButtonViewRecord.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control));
            this.barButtonViewRecord.Name = "barButtonViewRecord";
            this.barButtonViewRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewCardButtonItem_ItemClick);
            // 
            // barButtonViewTable
            // 
            this.barButtonViewTable.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonViewTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonViewTable.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strTable;
            this.barButtonViewTable.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strTableHint;
            this.barButtonViewTable.Id = 25;
            this.barButtonViewTable.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Table;
            this.barButtonViewTable.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Table;
            this.barButtonViewTable.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control));
            this.barButtonViewTable.Name = "barButtonViewTable";
            this.barButtonViewTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewTableButtonItem_ItemClick);
            // 
            // ribbonGroupRecords
            // 
            this.ribbonGroupRecords.AllowTextClipping = false;
            this.ribbonGroupRecords.ItemLinks.Add(this.barButtonSave);
            this.ribbonGroupRecords.ItemLinks.Add(this.barButtonAdd);
            this.ribbonGroupRecords.ItemLinks.Add(this.barButtonAddBatch);
            this.ribbonGroupRecords.ItemLinks.Add(this.barButtonDelete);
            this.ribbonGroupRecords.ItemLinks.Add(this.barButtonVoid);
            this.ribbonGroupRecords.Name = "ribbonGroupRecords";
            this.ribbonGroupRecords.ShowCaptionButton = false;
            this.ribbonGroupRecords.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRecords;
            // 
            // barButtonSave
            // 
            this.barButtonSave.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSave;
            this.barButtonSave.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSaveHint;
            this.barButtonSave.Id = 19;
            this.barButtonSave.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Save_24;
            this.barButtonSave.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordSave_48;
            this.barButtonSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveRecordButtonItem_ItemClick);
            // 
            // barButtonAdd
            // 
            this.barButtonAdd.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strAdd;
            this.barButtonAdd.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strAddHint;
            this.barButtonAdd.Id = 105;
            this.barButtonAdd.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordAdd_48;
            this.barButtonAdd.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordAdd_48;
            this.barButtonAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Insert | System.Windows.Forms.Keys.Control));
            this.barButtonAdd.Name = "barButtonAdd";
            this.barButtonAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addRecordButtonItem_ItemClick);
            // 
            // barButtonAddBatch
            // 
            resources.ApplyResources(this.barButtonAddBatch, "barButtonAddBatch");
            this.barButtonAddBatch.Id = 177;
            this.barButtonAddBatch.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.AddBatch;
            this.barButtonAddBatch.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.AddBatch;
            this.barButtonAddBatch.Name = "barButtonAddBatch";
            this.barButtonAddBatch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAddBatch_ItemClick);
            // 
            // barButtonDelete
            // 
            this.barButtonDelete.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDelete;
            this.barButtonDelete.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDeleteHint;
            this.barButtonDelete.Id = 20;
            this.barButtonDelete.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordRemove_48;
            this.barButtonDelete.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordRemove_48;
            this.barButtonDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Delete | System.Windows.Forms.Keys.Control));
            this.barButtonDelete.Name = "barButtonDelete";
            this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteRecordButtonItem_ItemClick);
            // 
            // barButtonVoid
            // 
            resources.ApplyResources(this.barButtonVoid, "barButtonVoid");
            this.barButtonVoid.Id = 180;
            this.barButtonVoid.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.VoidRecord;
            this.barButtonVoid.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.VoidRecord;
            this.barButtonVoid.Name = "barButtonVoid";
            this.barButtonVoid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.voidRecordButtonItem_ItemClick);
            // 
            // barButtonArchiveAll
            // 
            resources.ApplyResources(this.barButtonArchiveAll, "barButtonArchiveAll");
            this.barButtonArchiveAll.Id = 22;
            this.barButtonArchiveAll.Name = "barButtonArchiveAll";
            this.barButtonArchiveAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonArchiveAll_ItemClick);
            // 
            // popupMenuArchive
            // 
            this.popupMenuArchive.ItemLinks.Add(this.barButtonArchiveAll);
            this.popupMenuArchive.ItemLinks.Add(this.barButtonArchiveSelected);
            this.popupMenuArchive.Name = "popupMenuArchive";
            this.popupMenuArchive.Ribbon = this.ribbon;
            // 
            // barButtonArchiveSelected
            // 
            resources.ApplyResources(this.barButtonArchiveSelected, "barButtonArchiveSelected");
            this.barButtonArchiveSelected.Id = 172;
            this.barButtonArchiveSelected.Name = "barButtonArchiveSelected";
            this.barButtonArchiveSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonArchiveSelected_ItemClick);
            // 
            // barButtonCapturePhoto
            // 
            this.barButtonCapturePhoto.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPhoto;
            this.barButtonCapturePhoto.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPhotoHint;
            this.barButtonCapturePhoto.Id = 29;
            this.barButtonCapturePhoto.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Portrait__2__Small;
            this.barButtonCapturePhoto.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Portrait__2_;
            this.barButtonCapturePhoto.Name = "barButtonCapturePhoto";
            this.barButtonCapturePhoto.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonCapturePhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.photoCaptureButtonItem_ItemClick);
            // 
            // barButtonCaptureSignature
            // 
            this.barButtonCaptureSignature.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSignature;
            this.barButtonCaptureSignature.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSignatureHint;
            this.barButtonCaptureSignature.Id = 56;
            this.barButtonCaptureSignature.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Pen_small;
            this.barButtonCaptureSignature.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Pen;
            this.barButtonCaptureSignature.Name = "barButtonCaptureSignature";
            this.barButtonCaptureSignature.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.sigCaptureButtonItem_ItemClick);
            // 
            // barButtonCaptureBiometrics
            // 
            this.barButtonCaptureBiometrics.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strBiometrics;
            this.barButtonCaptureBiometrics.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strBiometricsHint;
            this.barButtonCaptureBiometrics.Id = 60;
            this.barButtonCaptureBiometrics.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.fingerprint2_Small;
            this.barButtonCaptureBiometrics.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.fingerprint2;
            this.barButtonCaptureBiometrics.Name = "barButtonCaptureBiometrics";
            this.barButtonCaptureBiometrics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCaptureBiometrics_ItemClick);
            // 
            // barButtonCaptureDocumentScan
            // 
            this.barButtonCaptureDocumentScan.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDocumentScan;
            this.barButtonCaptureDocumentScan.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDocumentScanHint;
            this.barButtonCaptureDocumentScan.Id = 154;
            this.barButtonCaptureDocumentScan.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.DocScan_16;
            this.barButtonCaptureDocumentScan.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.DocScan;
            this.barButtonCaptureDocumentScan.Name = "barButtonCaptureDocumentScan";
            this.barButtonCaptureDocumentScan.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonFilter
            // 
            resources.ApplyResources(this.barButtonFilter, "barButtonFilter");
            this.barButtonFilter.Id = 52;
            this.barButtonFilter.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.ClearFilter;
            this.barButtonFilter.Name = "barButtonFilter";
            this.barButtonFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findClearFilterButtonItem_ItemClick);
            // 
            // ribbonGroupFind
            // 
            this.ribbonGroupFind.AllowTextClipping = false;
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonFind);
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonGlobalFind);
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonReplace);
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonQuickFilter);
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonFilter);
            this.ribbonGroupFind.ItemLinks.Add(this.barButtonShowFilter);
            this.ribbonGroupFind.ItemLinks.Add(this.btnQuickFilterCustomization);
            this.ribbonGroupFind.Name = "ribbonGroupFind";
            this.ribbonGroupFind.ShowCaptionButton = false;
            this.ribbonGroupFind.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strFind;
            // 
            // barButtonFind
            // 
            this.barButtonFind.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strFind;
            this.barButtonFind.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strFindHint;
            this.barButtonFind.Id = 34;
            this.barButtonFind.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Search;
            this.barButtonFind.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Search;
            this.barButtonFind.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control));
            this.barButtonFind.Name = "barButtonFind";
            this.barButtonFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findFindButtonItem_ItemClick);
            // 
            // barButtonGlobalFind
            // 
            resources.ApplyResources(this.barButtonGlobalFind, "barButtonGlobalFind");
            this.barButtonGlobalFind.Id = 185;
            this.barButtonGlobalFind.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.GlobalFind_16;
            this.barButtonGlobalFind.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.GlobalFind;
            this.barButtonGlobalFind.Name = "barButtonGlobalFind";
            this.barButtonGlobalFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonGlobalFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonGlobalFind_ItemClick);
            // 
            // barButtonReplace
            // 
            this.barButtonReplace.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strReplace;
            this.barButtonReplace.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strReplaceHint;
            this.barButtonReplace.Id = 35;
            this.barButtonReplace.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Replace;
            this.barButtonReplace.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control));
            this.barButtonReplace.Name = "barButtonReplace";
            this.barButtonReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findReplaceButtonItem_ItemClick);
            // 
            // barButtonQuickFilter
            // 
            resources.ApplyResources(this.barButtonQuickFilter, "barButtonQuickFilter");
            this.barButtonQuickFilter.Id = 184;
            this.barButtonQuickFilter.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.QuickFilter;
            this.barButtonQuickFilter.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.QuickFilter;
            this.barButtonQuickFilter.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control));
            this.barButtonQuickFilter.Name = "barButtonQuickFilter";
            this.barButtonQuickFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findQuickFilter_ItemClick);
            // 
            // barButtonShowFilter
            // 
            resources.ApplyResources(this.barButtonShowFilter, "barButtonShowFilter");
            this.barButtonShowFilter.Id = 187;
            this.barButtonShowFilter.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Filter;
            this.barButtonShowFilter.Name = "barButtonShowFilter";
            this.barButtonShowFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonShowFilter_ItemClick);
            // 
            // btnQuickFilterCustomization
            // 
            resources.ApplyResources(this.btnQuickFilterCustomization, "btnQuickFilterCustomization");
            this.btnQuickFilterCustomization.Id = 209;
            this.btnQuickFilterCustomization.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.CustomizeFilter;
            this.btnQuickFilterCustomization.Name = "btnQuickFilterCustomization";
            this.btnQuickFilterCustomization.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnQuickFilterCustomization_ItemClick);
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barButtonSelectRecord
            // 
            this.barButtonSelectRecord.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSelectRecord;
            this.barButtonSelectRecord.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSelectRecordHint;
            this.barButtonSelectRecord.Id = 42;
            this.barButtonSelectRecord.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Select;
            this.barButtonSelectRecord.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
            this.barButtonSelectRecord.Name = "barButtonSelectRecord";
            this.barButtonSelectRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findSelectButtonItem_ItemClick);
            // 
            // barButtonSelectAll
            // 
            this.barButtonSelectAll.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSelectAll;
            this.barButtonSelectAll.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSelectAllHint;
            this.barButtonSelectAll.Id = 43;
            this.barButtonSelectAll.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.SelectAll;
            this.barButtonSelectAll.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.SelectAll;
            this.barButtonSelectAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control));
            this.barButtonSelectAll.Name = "barButtonSelectAll";
            this.barButtonSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findSelectAllButtonItem_ItemClick);
            // 
            // ribbonGroupClipboard
            // 
            this.ribbonGroupClipboard.AllowTextClipping = false;
            this.ribbonGroupClipboard.ItemLinks.Add(this.standaloneEncodingButtonItem);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonQuickPrint);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonCut);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonCopy);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonPaste);
            this.ribbonGroupClipboard.Name = "ribbonGroupClipboard";
            this.ribbonGroupClipboard.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupClipboard, "ribbonGroupClipboard");
            // 
            // standaloneEncodingButtonItem
            // 
            resources.ApplyResources(this.standaloneEncodingButtonItem, "standaloneEncodingButtonItem");
            this.standaloneEncodingButtonItem.Id = 210;
            this.standaloneEncodingButtonItem.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.EncodeCard;
            this.standaloneEncodingButtonItem.Name = "standaloneEncodingButtonItem";
            this.standaloneEncodingButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.standaloneEncodeButtonItem_ItemClick);
            // 
            // barButtonQuickPrint
            // 
            resources.ApplyResources(this.barButtonQuickPrint, "barButtonQuickPrint");
            this.barButtonQuickPrint.Enabled = false;
            this.barButtonQuickPrint.Id = 179;
            this.barButtonQuickPrint.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonQuickPrint.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonQuickPrint.Name = "barButtonQuickPrint";
            this.barButtonQuickPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonQuickPrint_ItemClick);
            // 
            // barButtonCut
            // 
            this.barButtonCut.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCut;
            this.barButtonCut.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCutHint;
            this.barButtonCut.Id = 45;
            this.barButtonCut.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Cut;
            this.barButtonCut.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Cut;
            this.barButtonCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control));
            this.barButtonCut.Name = "barButtonCut";
            this.barButtonCut.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCut_ItemClick);
            // 
            // barButtonCopy
            // 
            this.barButtonCopy.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCopy;
            this.barButtonCopy.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCopyHint;
            this.barButtonCopy.Id = 46;
            this.barButtonCopy.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Copy;
            this.barButtonCopy.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Copy;
            this.barButtonCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control));
            this.barButtonCopy.Name = "barButtonCopy";
            this.barButtonCopy.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopy_ItemClick);
            // 
            // barButtonPaste
            // 
            this.barButtonPaste.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPaste;
            this.barButtonPaste.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPasteHint;
            this.barButtonPaste.Id = 47;
            this.barButtonPaste.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Paste;
            this.barButtonPaste.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Paste;
            this.barButtonPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control));
            this.barButtonPaste.Name = "barButtonPaste";
            this.barButtonPaste.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPaste_ItemClick);
            // 
            // barButtonLoadPhotoFile
            // 
            this.barButtonLoadPhotoFile.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPhotoFile;
            this.barButtonLoadPhotoFile.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPhotoFileHint;
            this.barButtonLoadPhotoFile.Id = 30;
            this.barButtonLoadPhotoFile.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Portrait__2__Small;
            this.barButtonLoadPhotoFile.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.FolderPortrait;
            this.barButtonLoadPhotoFile.Name = "barButtonLoadPhotoFile";
            this.barButtonLoadPhotoFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.photoFileButtonItem_ItemClick);
            // 
            // barButtonLoadSignatureFile
            // 
            this.barButtonLoadSignatureFile.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSignatureFile;
            this.barButtonLoadSignatureFile.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSignatureFileHint;
            this.barButtonLoadSignatureFile.Id = 57;
            this.barButtonLoadSignatureFile.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Pen_small;
            this.barButtonLoadSignatureFile.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.FolderPen;
            this.barButtonLoadSignatureFile.Name = "barButtonLoadSignatureFile";
            this.barButtonLoadSignatureFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.sigFileButtonItem_ItemClick);
            // 
            // ribbonPageDatabase
            // 
            this.ribbonPageDatabase.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupImport,
            this.ribbonGroupDatabaseRecords,
            this.databaseStatusRibbonGroup});
            this.ribbonPageDatabase.Name = "ribbonPageDatabase";
            this.ribbonPageDatabase.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDatabase;
            // 
            // ribbonGroupImport
            // 
            this.ribbonGroupImport.AllowTextClipping = false;
            this.ribbonGroupImport.ItemLinks.Add(this.barButtonImportWizard);
            this.ribbonGroupImport.ItemLinks.Add(this.barButtonExportWizard);
            this.ribbonGroupImport.Name = "ribbonGroupImport";
            this.ribbonGroupImport.ShowCaptionButton = false;
            this.ribbonGroupImport.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strImport;
            // 
            // barButtonImportWizard
            // 
            this.barButtonImportWizard.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strImportWizard;
            this.barButtonImportWizard.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strImportWizardHint;
            this.barButtonImportWizard.Id = 65;
            this.barButtonImportWizard.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Import_database;
            this.barButtonImportWizard.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Import_database;
            this.barButtonImportWizard.Name = "barButtonImportWizard";
            this.barButtonImportWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImportWizard_ItemClick);
            // 
            // barButtonExportWizard
            // 
            this.barButtonExportWizard.ActAsDropDown = true;
            this.barButtonExportWizard.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonExportWizard.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strExportWizard;
            this.barButtonExportWizard.DropDownControl = this.popupMenuExport;
            this.barButtonExportWizard.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strExportWizardHint;
            this.barButtonExportWizard.Id = 69;
            this.barButtonExportWizard.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Export_Database;
            this.barButtonExportWizard.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Export_Database;
            this.barButtonExportWizard.Name = "barButtonExportWizard";
            // 
            // popupMenuExport
            // 
            this.popupMenuExport.ItemLinks.Add(this.barButtonExportAll);
            this.popupMenuExport.ItemLinks.Add(this.barButtonExportSelected);
            this.popupMenuExport.ItemLinks.Add(this.barButtonExportCurrent);
            this.popupMenuExport.Name = "popupMenuExport";
            this.popupMenuExport.Ribbon = this.ribbon;
            // 
            // barButtonExportAll
            // 
            resources.ApplyResources(this.barButtonExportAll, "barButtonExportAll");
            this.barButtonExportAll.Id = 196;
            this.barButtonExportAll.Name = "barButtonExportAll";
            this.barButtonExportAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportAll_ItemClick);
            // 
            // barButtonExportSelected
            // 
            resources.ApplyResources(this.barButtonExportSelected, "barButtonExportSelected");
            this.barButtonExportSelected.Id = 198;
            this.barButtonExportSelected.Name = "barButtonExportSelected";
            this.barButtonExportSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportSelected_ItemClick);
            // 
            // barButtonExportCurrent
            // 
            resources.ApplyResources(this.barButtonExportCurrent, "barButtonExportCurrent");
            this.barButtonExportCurrent.Id = 197;
            this.barButtonExportCurrent.Name = "barButtonExportCurrent";
            this.barButtonExportCurrent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportCurrent_ItemClick);
            // 
            // ribbonGroupDatabaseRecords
            // 
            this.ribbonGroupDatabaseRecords.AllowTextClipping = false;
            this.ribbonGroupDatabaseRecords.ItemLinks.Add(this.barButtonRefresh);
            this.ribbonGroupDatabaseRecords.ItemLinks.Add(this.dropDownbarButtonArchive);
            this.ribbonGroupDatabaseRecords.ItemLinks.Add(this.barButtonRestore);
            this.ribbonGroupDatabaseRecords.ItemLinks.Add(this.exportSelectedRecordsButton);
            this.ribbonGroupDatabaseRecords.Name = "ribbonGroupDatabaseRecords";
            this.ribbonGroupDatabaseRecords.ShowCaptionButton = false;
            this.ribbonGroupDatabaseRecords.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRecords;
            // 
            // barButtonRefresh
            // 
            this.barButtonRefresh.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRefresh;
            this.barButtonRefresh.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRefreshHint;
            this.barButtonRefresh.Id = 71;
            this.barButtonRefresh.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Refresh_database;
            this.barButtonRefresh.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Refresh_database;
            this.barButtonRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.barButtonRefresh.Name = "barButtonRefresh";
            this.barButtonRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRefresh_ItemClick);
            // 
            // dropDownbarButtonArchive
            // 
            this.dropDownbarButtonArchive.ActAsDropDown = true;
            this.dropDownbarButtonArchive.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.dropDownbarButtonArchive, "dropDownbarButtonArchive");
            this.dropDownbarButtonArchive.DropDownControl = this.popupMenuArchive;
            this.dropDownbarButtonArchive.Id = 174;
            this.dropDownbarButtonArchive.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Archive;
            this.dropDownbarButtonArchive.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Archive;
            this.dropDownbarButtonArchive.Name = "dropDownbarButtonArchive";
            // 
            // barButtonRestore
            // 
            resources.ApplyResources(this.barButtonRestore, "barButtonRestore");
            this.barButtonRestore.Id = 178;
            this.barButtonRestore.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Restore;
            this.barButtonRestore.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Restore;
            this.barButtonRestore.Name = "barButtonRestore";
            this.barButtonRestore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRestore_ItemClick);
            // 
            // exportSelectedRecordsButton
            // 
            resources.ApplyResources(this.exportSelectedRecordsButton, "exportSelectedRecordsButton");
            this.exportSelectedRecordsButton.Id = 286;
            this.exportSelectedRecordsButton.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Export_Database;
            this.exportSelectedRecordsButton.Name = "exportSelectedRecordsButton";
            this.exportSelectedRecordsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportSelectedRecordsButton_ItemClick);
            // 
            // databaseStatusRibbonGroup
            // 
            this.databaseStatusRibbonGroup.ItemLinks.Add(this.barButtonDbStatus);
            this.databaseStatusRibbonGroup.Name = "databaseStatusRibbonGroup";
            this.databaseStatusRibbonGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.databaseStatusRibbonGroup, "databaseStatusRibbonGroup");
            // 
            // barButtonDbStatus
            // 
            resources.ApplyResources(this.barButtonDbStatus, "barButtonDbStatus");
            this.barButtonDbStatus.Id = 288;
            this.barButtonDbStatus.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Database_information;
            this.barButtonDbStatus.Name = "barButtonDbStatus";
            this.barButtonDbStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDbStatus_ItemClick);
            // 
            // barButtonImportSasi
            // 
            this.barButtonImportSasi.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSASI;
            this.barButtonImportSasi.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strImportSASIHint;
            this.barButtonImportSasi.Id = 64;
            this.barButtonImportSasi.Name = "barButtonImportSasi";
            // 
            // barButtonExportSasi
            // 
            this.barButtonExportSasi.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSASI;
            this.barButtonExportSasi.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strExportSASIHint;
            this.barButtonExportSasi.Id = 68;
            this.barButtonExportSasi.Name = "barButtonExportSasi";
            // 
            // repositoryItemButtonEdit1
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // ribbonGroupSelect
            // 
            this.ribbonGroupSelect.AllowTextClipping = false;
            this.ribbonGroupSelect.ItemLinks.Add(this.barButtonSelectAll);
            this.ribbonGroupSelect.ItemLinks.Add(this.barButtonDeselectAll);
            this.ribbonGroupSelect.ItemLinks.Add(this.barButtonSelectRecord);
            this.ribbonGroupSelect.ItemLinks.Add(this.barButtonDeselectRecord);
            this.ribbonGroupSelect.ItemLinks.Add(this.barButtonSelectRecordRange);
            this.ribbonGroupSelect.Name = "ribbonGroupSelect";
            this.ribbonGroupSelect.ShowCaptionButton = false;
            this.ribbonGroupSelect.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSelect;
            // 
            // barButtonDeselectAll
            // 
            this.barButtonDeselectAll.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDeSelectAll;
            this.barButtonDeselectAll.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDeSelectAllHint;
            this.barButtonDeselectAll.Id = 162;
            this.barButtonDeselectAll.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.DeSelectAll;
            this.barButtonDeselectAll.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.DeSelectAll;
            this.barButtonDeselectAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
            this.barButtonDeselectAll.Name = "barButtonDeselectAll";
            resources.ApplyResources(this.barButtonDeselectAll, "barButtonDeselectAll");
            this.barButtonDeselectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findDeSelectAllButtonItem_ItemClick);
            // 
            // barButtonDeselectRecord
            // 
            this.barButtonDeselectRecord.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDeSelectRecord;
            this.barButtonDeselectRecord.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strDeSelectRecordHint;
            this.barButtonDeselectRecord.Id = 161;
            this.barButtonDeselectRecord.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.DeSelect;
            this.barButtonDeselectRecord.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
            this.barButtonDeselectRecord.Name = "barButtonDeselectRecord";
            this.barButtonDeselectRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findDeSelectButtonItem_ItemClick);
            // 
            // barButtonSelectRecordRange
            // 
            resources.ApplyResources(this.barButtonSelectRecordRange, "barButtonSelectRecordRange");
            this.barButtonSelectRecordRange.Id = 284;
            this.barButtonSelectRecordRange.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.SelectAll;
            this.barButtonSelectRecordRange.Name = "barButtonSelectRecordRange";
            this.barButtonSelectRecordRange.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSelectRecordRange_ItemClick);
            // 
            // ribbonPageView
            // 
            this.ribbonPageView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupDataMode,
            this.ribbonGroupView,
            this.ribbonGroupRecordViews,
            this.ribbonGroupLayout,
            this.Font});

            this.ribbonPageView.Name = "ribbonPageView";
            this.ribbonPageView.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strView;
            // 
            // ribbonGroupDataMode
            // 
            this.ribbonGroupDataMode.ItemLinks.Add(this.barButtonTemplateView);
            this.ribbonGroupDataMode.ItemLinks.Add(this.barButtonDataView);
            this.ribbonGroupDataMode.Name = "ribbonGroupDataMode";
            this.ribbonGroupDataMode.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupDataMode, "ribbonGroupDataMode");
            // 
            // barButtonTemplateView
            // 
            this.barButtonTemplateView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonTemplateView, "barButtonTemplateView");
            this.barButtonTemplateView.Id = 190;
            this.barButtonTemplateView.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Card;
            this.barButtonTemplateView.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Card;
            this.barButtonTemplateView.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F11 | System.Windows.Forms.Keys.Control));
            this.barButtonTemplateView.Name = "barButtonTemplateView";
            this.barButtonTemplateView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTemplateView_ItemClick);
            // 
            // barButtonDataView
            // 
            this.barButtonDataView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonDataView, "barButtonDataView");
            this.barButtonDataView.Id = 189;
            this.barButtonDataView.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.DatabaseView;
            this.barButtonDataView.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.DatabaseView;
            this.barButtonDataView.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F12 | System.Windows.Forms.Keys.Control));
            this.barButtonDataView.Name = "barButtonDataView";
            this.barButtonDataView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDataView_ItemClick);
            // 
            // ribbonGroupRecordViews
            // 
            this.ribbonGroupRecordViews.AllowTextClipping = false;
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonCarousel);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonSingleColumn);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonMultipleColumns);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonSingleRecord);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonSingleRow);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonMultipleRows);
            this.ribbonGroupRecordViews.Name = "ribbonGroupRecordViews";
            this.ribbonGroupRecordViews.ShowCaptionButton = false;
            this.ribbonGroupRecordViews.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strRecordViews;
            // 
            // barButtonCarousel
            // 
            this.barButtonCarousel.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonCarousel.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCarousel;
            this.barButtonCarousel.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCarouselHint;
            this.barButtonCarousel.Id = 116;
            this.barButtonCarousel.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_Carousel;
            this.barButtonCarousel.Name = "barButtonCarousel";
            this.barButtonCarousel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewCarouselButtonItem_ItemClick);
            // 
            // barButtonSingleColumn
            // 
            this.barButtonSingleColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonSingleColumn.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleColumn;
            this.barButtonSingleColumn.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleColumnHint;
            this.barButtonSingleColumn.Id = 117;
            this.barButtonSingleColumn.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_OneColumn;
            this.barButtonSingleColumn.Name = "barButtonSingleColumn";
            this.barButtonSingleColumn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewOneColumnButtonItem_ItemClick);
            // 
            // barButtonMultipleColumns
            // 
            this.barButtonMultipleColumns.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonMultipleColumns.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strMultipleColumns;
            this.barButtonMultipleColumns.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strMultipleColumnsHint;
            this.barButtonMultipleColumns.Id = 118;
            this.barButtonMultipleColumns.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_MultiColumn;
            this.barButtonMultipleColumns.Name = "barButtonMultipleColumns";
            this.barButtonMultipleColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewMultiColumnButtonItem_ItemClick);
            // 
            // barButtonSingleRecord
            // 
            this.barButtonSingleRecord.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonSingleRecord.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleRecord;
            this.barButtonSingleRecord.Down = true;
            this.barButtonSingleRecord.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleRecordHint;
            this.barButtonSingleRecord.Id = 119;
            this.barButtonSingleRecord.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_OneCard;
            this.barButtonSingleRecord.Name = "barButtonSingleRecord";
            this.barButtonSingleRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewSingleRecordButtonItem_ItemClick);
            // 
            // barButtonSingleRow
            // 
            this.barButtonSingleRow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonSingleRow.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleRow;
            this.barButtonSingleRow.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strSingleRowHint;
            this.barButtonSingleRow.Id = 120;
            this.barButtonSingleRow.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_OneRow;
            this.barButtonSingleRow.Name = "barButtonSingleRow";
            this.barButtonSingleRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewOneRowButtonItem_ItemClick);
            // 
            // barButtonMultipleRows
            // 
            this.barButtonMultipleRows.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonMultipleRows.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strMultipleRows;
            this.barButtonMultipleRows.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strMultipleRowsHint;
            this.barButtonMultipleRows.Id = 121;
            this.barButtonMultipleRows.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_MultiRow;
            this.barButtonMultipleRows.Name = "barButtonMultipleRows";
            this.barButtonMultipleRows.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewMultiRowButtonItem_ItemClick);
            // 
            // ribbonGroupLayout
            // 
            this.ribbonGroupLayout.AllowTextClipping = false;
            this.ribbonGroupLayout.ItemLinks.Add(this.barButtonPanMode);
            this.ribbonGroupLayout.ItemLinks.Add(this.barButtonCustomize);
            this.ribbonGroupLayout.ItemLinks.Add(this.barButtonFitGridToView);
            this.ribbonGroupLayout.ItemLinks.Add(this.barButtonResetLayout);
            this.ribbonGroupLayout.Name = "ribbonGroupLayout";
            this.ribbonGroupLayout.ShowCaptionButton = false;
            this.ribbonGroupLayout.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strLayout;
            // 
            // barButtonPanMode
            // 
            this.barButtonPanMode.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonPanMode, "barButtonPanMode");
            this.barButtonPanMode.Id = 201;
            this.barButtonPanMode.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PanHand;
            this.barButtonPanMode.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.PanHand;
            this.barButtonPanMode.Name = "barButtonPanMode";
            this.barButtonPanMode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPanMode_ItemClick);
            // 
            // barButtonCustomize
            // 
            this.barButtonCustomize.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCustomize;
            this.barButtonCustomize.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCustomizeHint;
            this.barButtonCustomize.Id = 156;
            this.barButtonCustomize.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.CustomizeLayout;
            this.barButtonCustomize.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.CustomizeLayout;
            this.barButtonCustomize.Name = "barButtonCustomize";
            this.barButtonCustomize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.customizeRecordButtonItem_ItemClick);
            // 
            // barButtonFitGridToView
            // 
            this.barButtonFitGridToView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonFitGridToView, "barButtonFitGridToView");
            this.barButtonFitGridToView.Enabled = false;
            this.barButtonFitGridToView.Id = 199;
            this.barButtonFitGridToView.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Table;
            this.barButtonFitGridToView.Name = "barButtonFitGridToView";
            this.barButtonFitGridToView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFitGridToView_ItemClick);
            // 
            // barButtonResetLayout
            // 
            resources.ApplyResources(this.barButtonResetLayout, "barButtonResetLayout");
            this.barButtonResetLayout.Id = 200;
            this.barButtonResetLayout.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.RecordView_OneCard;
            this.barButtonResetLayout.Name = "barButtonResetLayout";
            this.barButtonResetLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonResetLayout_ItemClick);
            // 
            // Font
            // 
            this.Font.AllowTextClipping = false;
            this.Font.ItemLinks.Add(this.fontType);
            this.Font.ItemLinks.Add(this.fontSize);
            this.Font.Name = "Font";
            this.Font.ShowCaptionButton = false;
            this.Font.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.Font, "Font");
            // 
            // fontType
            // 
            this.fontType.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.fontType, "fontType");
            this.fontType.Edit = this.repositoryItemComboBox2;
            this.fontType.EditValue = "<Null>";
            this.fontType.Id = 281;
            this.fontType.Name = "fontType";
            this.fontType.EditValueChanged += new System.EventHandler(this.fontType_EditValueChanged);
            // 
            // repositoryItemComboBox2
            // 
            resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // fontSize
            // 
            this.fontSize.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.fontSize, "fontSize");
            this.fontSize.Edit = this.repositoryItemComboBox1;
            this.fontSize.EditValue = ((short)(8));
            this.fontSize.Id = 280;
            this.fontSize.Name = "fontSize";
            this.fontSize.EditValueChanged += new System.EventHandler(this.fontSize_EditValueChanged);
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // staticFont
            // 
            resources.ApplyResources(this.staticFont, "staticFont");
            this.staticFont.Id = 267;
            this.staticFont.Name = "staticFont";
            // 
            // barFont
            // 
            this.barFont.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barFont.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barFont.DropDownControl = this.popupFontSize;
            this.barFont.Id = 268;
            this.barFont.Name = "barFont";
            resources.ApplyResources(this.barFont, "barFont");
            // 
            // popupFontSize
            // 
            this.popupFontSize.Name = "popupFontSize";
            this.popupFontSize.Ribbon = this.ribbon;
            // 
            // fontFamiyPopUp
            // 
            this.fontFamiyPopUp.Name = "fontFamiyPopUp";
            this.fontFamiyPopUp.Ribbon = this.ribbon;
            // 
            // barButtonItem4
            // 
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 271;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 260;
            this.barStaticItem1.ItemAppearance.Normal.Options.UseTextOptions = true;
            this.barStaticItem1.ItemAppearance.Normal.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.Width = 32;
            // 
            // repositoryItemFontEdit2
            // 
            resources.ApplyResources(this.repositoryItemFontEdit2, "repositoryItemFontEdit2");
            this.repositoryItemFontEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemFontEdit2.Buttons"))))});
            this.repositoryItemFontEdit2.Name = "repositoryItemFontEdit2";
            // 
            // barEditItem1
            // 
            this.barEditItem1.Edit = this.repositoryItemButtonEdit2;
            this.barEditItem1.Id = 113;
            this.barEditItem1.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Search;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemButtonEdit2
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit2, "repositoryItemButtonEdit2");
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            // 
            // statusBarViewGroup
            // 
            this.statusBarViewGroup.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.statusBarViewGroup.Id = 115;
            this.statusBarViewGroup.ItemLinks.Add(this.barButtonViewRecord);
            this.statusBarViewGroup.ItemLinks.Add(this.barButtonViewTable);
            this.statusBarViewGroup.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.statusBarViewGroup.Name = "statusBarViewGroup";
            // 
            // dataEntryControl
            // 
            this.dataEntryControl.CurrentDatabase = null;
            this.dataEntryControl.CurrentTemplate = null;
            this.dataEntryControl.DataModified = false;
            this.dataEntryControl.DEntryLogAllActivity = false;
            resources.ApplyResources(this.dataEntryControl, "dataEntryControl");
            this.dataEntryControl.FingerprintCaptureLib = null;
            this.dataEntryControl.FitColumnsToView = false;
            this.dataEntryControl.HasLiveLink = false;
            this.dataEntryControl.HasMultiLiveLink = false;
            this.dataEntryControl.HasReadOnlyDataSource = false;
            this.dataEntryControl.HasSIFLiveLink = false;
            this.dataEntryControl.HasUnique = false;
            this.dataEntryControl.IClassSeDataManager = null;
            this.dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.SingleRecord;
            this.dataEntryControl.LoggedInUser = null;
            this.dataEntryControl.MirrorFrontToBack = false;
            this.dataEntryControl.Name = "dataEntryControl";
            this.dataEntryControl.PanModeActive = false;
            this.dataEntryControl.PhotoCaptureLib = null;
            this.dataEntryControl.SignatureCaptureLib = null;
            this.dataEntryControl.StartupKeyValue = "";
            this.dataEntryControl.ViaGlobalFind = false;
            this.dataEntryControl.LayoutViewChangedNotification += new System.EventHandler<ELBETO.AsureID.DataEntry.Control.LayoutViewChangedEventArgs>(this.dataEntryControl_LayoutViewChangedNotification);
            this.dataEntryControl.FitColumnsToViewChanged += new System.EventHandler<ELBETO.AsureID.DataEntry.Control.BooleanModeChangeEventArgs>(this.dataEntryControl_FitColumnsToViewChanged);
            this.dataEntryControl.PanModeChanged += new System.EventHandler<ELBETO.AsureID.DataEntry.Control.BooleanModeChangeEventArgs>(this.dataEntryControl_PanModeChanged);
            // 
            // barButtonPrintCard
            // 
            this.barButtonPrintCard.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintCard;
            this.barButtonPrintCard.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintCardHint;
            this.barButtonPrintCard.Enabled = false;
            this.barButtonPrintCard.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintCardHint;
            this.barButtonPrintCard.Id = 125;
            this.barButtonPrintCard.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonPrintCard.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
            this.barButtonPrintCard.Name = "barButtonPrintCard";
            this.barButtonPrintCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printCardBarButtonItem_ItemClick);
            // 
            // barButtonPrintSheet
            // 
            this.barButtonPrintSheet.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintSheet;
            resources.ApplyResources(this.barButtonPrintSheet, "barButtonPrintSheet");
            this.barButtonPrintSheet.Id = 126;
            this.barButtonPrintSheet.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonPrintSheet.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonPrintSheet.Name = "barButtonPrintSheet";
            this.barButtonPrintSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintSheet_ItemClick);
            // 
            // barButtonPreviewCard
            // 
            this.barButtonPreviewCard.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewCard;
            this.barButtonPreviewCard.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewCardHint;
            this.barButtonPreviewCard.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewCardHint;
            this.barButtonPreviewCard.Id = 129;
            this.barButtonPreviewCard.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreview;
            this.barButtonPreviewCard.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control));
            resources.ApplyResources(this.barButtonPreviewCard, "barButtonPreviewCard");
            this.barButtonPreviewCard.Name = "barButtonPreviewCard";
            this.barButtonPreviewCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.previewCardBarButtonItem_ItemClick);
            // 
            // barButtonPreviewSheet
            // 
            this.barButtonPreviewSheet.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewSheet;
            resources.ApplyResources(this.barButtonPreviewSheet, "barButtonPreviewSheet");
            this.barButtonPreviewSheet.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewSheetHint;
            this.barButtonPreviewSheet.Id = 130;
            this.barButtonPreviewSheet.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreview;
            this.barButtonPreviewSheet.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreview;
            this.barButtonPreviewSheet.Name = "barButtonPreviewSheet";
            this.barButtonPreviewSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPreviewSheet_ItemClick);
            // 
            // barButtonPreviewDossier
            // 
            this.barButtonPreviewDossier.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewDossier;
            this.barButtonPreviewDossier.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewDossierHint;
            this.barButtonPreviewDossier.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewDossierHint;
            this.barButtonPreviewDossier.Id = 131;
            this.barButtonPreviewDossier.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreviewDossier;
            this.barButtonPreviewDossier.Name = "barButtonPreviewDossier";
            this.barButtonPreviewDossier.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.previewDossier_ItemClick);
            // 
            // popupControlContainer1
            // 
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.popupControlContainer1.Ribbon = this.ribbon;
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.ItemLinks.Add(this.barButtonOpenTemplate);
            this.applicationMenu1.ItemLinks.Add(this.barButtonOpenDataView);
            this.applicationMenu1.ItemLinks.Add(this.dropDownButtonPrint);
            this.applicationMenu1.ItemLinks.Add(this.dropDownButtonPreview);
            this.applicationMenu1.ItemLinks.Add(this.barButtonSheetPrintSettings);
            this.applicationMenu1.ItemLinks.Add(this.barButtonEncodeCard);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            this.applicationMenu1.RightPaneWidth = 350;
            this.applicationMenu1.ShowRightPane = true;
            // 
            // barButtonOpenTemplate
            // 
            this.barButtonOpenTemplate.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strOpenTemplate;
            this.barButtonOpenTemplate.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strOpenTemplateHint;
            this.barButtonOpenTemplate.Id = 146;
            this.barButtonOpenTemplate.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Open_Folder;
            this.barButtonOpenTemplate.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Open_Folder;
            this.barButtonOpenTemplate.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
            this.barButtonOpenTemplate.Name = "barButtonOpenTemplate";
            this.barButtonOpenTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openTemplateButtonItem_ItemClick);
            // 
            // barButtonOpenDataView
            // 
            resources.ApplyResources(this.barButtonOpenDataView, "barButtonOpenDataView");
            this.barButtonOpenDataView.Id = 186;
            this.barButtonOpenDataView.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.DatabaseView;
            this.barButtonOpenDataView.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.DatabaseView;
            this.barButtonOpenDataView.Name = "barButtonOpenDataView";
            this.barButtonOpenDataView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonOpenDataView_ItemClick);
            // 
            // dropDownButtonPrint
            // 
            this.dropDownButtonPrint.ActAsDropDown = true;
            this.dropDownButtonPrint.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.dropDownButtonPrint.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrint;
            this.dropDownButtonPrint.DropDownControl = this.popupMenuPrint;
            this.dropDownButtonPrint.Enabled = false;
            this.dropDownButtonPrint.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintHint;
            this.dropDownButtonPrint.Id = 150;
            this.dropDownButtonPrint.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.dropDownButtonPrint.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.dropDownButtonPrint.Name = "dropDownButtonPrint";
            // 
            // popupMenuPrint
            // 
            this.popupMenuPrint.ItemLinks.Add(this.barButtonPrintCard);
            this.popupMenuPrint.ItemLinks.Add(this.barButtonPrintTemplateData);
            this.popupMenuPrint.ItemLinks.Add(this.barButtonPrintDossier);
            this.popupMenuPrint.ItemLinks.Add(this.barButtonPrintSheet);
            this.popupMenuPrint.Name = "popupMenuPrint";
            this.popupMenuPrint.Ribbon = this.ribbon;
            // 
            // barButtonPrintTemplateData
            // 
            this.barButtonPrintTemplateData.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintTemplateData;
            this.barButtonPrintTemplateData.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintTemplateDataHint;
            this.barButtonPrintTemplateData.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintTemplateDataHint;
            this.barButtonPrintTemplateData.Id = 164;
            this.barButtonPrintTemplateData.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintGrid;
            this.barButtonPrintTemplateData.Name = "barButtonPrintTemplateData";
            this.barButtonPrintTemplateData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printTemplateData_ItemClick);
            // 
            // barButtonPrintDossier
            // 
            this.barButtonPrintDossier.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintDossier;
            this.barButtonPrintDossier.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintDossierHint;
            this.barButtonPrintDossier.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintDossierHint;
            this.barButtonPrintDossier.Id = 165;
            this.barButtonPrintDossier.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintDossier;
            this.barButtonPrintDossier.Name = "barButtonPrintDossier";
            this.barButtonPrintDossier.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printDossier_ItemClick);
            // 
            // dropDownButtonPreview
            // 
            this.dropDownButtonPreview.ActAsDropDown = true;
            this.dropDownButtonPreview.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.dropDownButtonPreview.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintPreview;
            this.dropDownButtonPreview.DropDownControl = this.popupMenuPreview;
            this.dropDownButtonPreview.Enabled = false;
            this.dropDownButtonPreview.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewHint;
            this.dropDownButtonPreview.Id = 151;
            this.dropDownButtonPreview.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreview;
            this.dropDownButtonPreview.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreview;
            this.dropDownButtonPreview.Name = "dropDownButtonPreview";
            // 
            // popupMenuPreview
            // 
            this.popupMenuPreview.ItemLinks.Add(this.barButtonPreviewCard);
            this.popupMenuPreview.ItemLinks.Add(this.barButtonPreviewTemplateData);
            this.popupMenuPreview.ItemLinks.Add(this.barButtonPreviewDossier);
            this.popupMenuPreview.ItemLinks.Add(this.barButtonPreviewSheet);
            this.popupMenuPreview.Name = "popupMenuPreview";
            this.popupMenuPreview.Ribbon = this.ribbon;
            // 
            // barButtonPreviewTemplateData
            // 
            this.barButtonPreviewTemplateData.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewTemplateData;
            this.barButtonPreviewTemplateData.Description = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewTemplateDataHint;
            this.barButtonPreviewTemplateData.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewTemplateDataHint;
            this.barButtonPreviewTemplateData.Id = 163;
            this.barButtonPreviewTemplateData.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.PrintPreviewGrid2;
            this.barButtonPreviewTemplateData.Name = "barButtonPreviewTemplateData";
            this.barButtonPreviewTemplateData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.previewTemplateData_ItemClick);
            // 
            // barButtonSheetPrintSettings
            // 
            resources.ApplyResources(this.barButtonSheetPrintSettings, "barButtonSheetPrintSettings");
            this.barButtonSheetPrintSettings.Enabled = false;
            this.barButtonSheetPrintSettings.Id = 166;
            this.barButtonSheetPrintSettings.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print_setting;
            this.barButtonSheetPrintSettings.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print_setting;
            this.barButtonSheetPrintSettings.Name = "barButtonSheetPrintSettings";
            this.barButtonSheetPrintSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSheetPrintSettings_ItemClick);
            // 
            // barButtonEncodeCard
            // 
            resources.ApplyResources(this.barButtonEncodeCard, "barButtonEncodeCard");
            this.barButtonEncodeCard.Enabled = false;
            this.barButtonEncodeCard.Id = 175;
            this.barButtonEncodeCard.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.EncodeCard;
            this.barButtonEncodeCard.Name = "barButtonEncodeCard";
            this.barButtonEncodeCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonEncodeCard_ItemClick);
            // 
            // standAloneLaserWriterBarButtonItem
            // 
            resources.ApplyResources(this.standAloneLaserWriterBarButtonItem, "standAloneLaserWriterBarButtonItem");
            this.standAloneLaserWriterBarButtonItem.Enabled = false;
            this.standAloneLaserWriterBarButtonItem.Id = 213;
            this.standAloneLaserWriterBarButtonItem.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.vanGO_32x32;
            this.standAloneLaserWriterBarButtonItem.Name = "standAloneLaserWriterBarButtonItem";
            // 
            // printSubButtonItem
            // 
            this.printSubButtonItem.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrint;
            this.printSubButtonItem.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintHint;
            this.printSubButtonItem.Id = 153;
            this.printSubButtonItem.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Card;
            this.printSubButtonItem.Name = "printSubButtonItem";
            this.printSubButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printCardBarButtonItem_ItemClick);
            // 
            // previewSubButtonItem
            // 
            this.previewSubButtonItem.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPrintPreview;
            this.previewSubButtonItem.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strPreviewHint;
            this.previewSubButtonItem.Id = 152;
            this.previewSubButtonItem.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Card;
            this.previewSubButtonItem.Name = "previewSubButtonItem";
            this.previewSubButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.previewCardBarButtonItem_ItemClick);
            // 
            // ribbonGroupAcquire
            // 
            this.ribbonGroupAcquire.AllowTextClipping = false;
            this.ribbonGroupAcquire.ItemLinks.Add(this.dropDownButtonCapture);
            this.ribbonGroupAcquire.ItemLinks.Add(this.dropDownButtonLoadFromFile);
            this.ribbonGroupAcquire.Name = "ribbonGroupAcquire";
            this.ribbonGroupAcquire.ShowCaptionButton = false;
            this.ribbonGroupAcquire.Text = global::ELBETO.AsureID.DataEntry.Properties.Resources.strAcquire;
            // 
            // dropDownButtonCapture
            // 
            this.dropDownButtonCapture.ActAsDropDown = true;
            this.dropDownButtonCapture.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.dropDownButtonCapture.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCapture;
            this.dropDownButtonCapture.DropDownControl = this.popupMenuCapture;
            this.dropDownButtonCapture.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strCaptureHint;
            this.dropDownButtonCapture.Id = 158;
            this.dropDownButtonCapture.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Director;
            this.dropDownButtonCapture.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Director;
            this.dropDownButtonCapture.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control));
            this.dropDownButtonCapture.Name = "dropDownButtonCapture";
            // 
            // popupMenuCapture
            // 
            this.popupMenuCapture.ItemLinks.Add(this.barButtonCapturePhoto);
            this.popupMenuCapture.ItemLinks.Add(this.barButtonCaptureSignature);
            this.popupMenuCapture.ItemLinks.Add(this.barButtonCaptureBiometrics);
            this.popupMenuCapture.ItemLinks.Add(this.barButtonCaptureDocumentScan);
            this.popupMenuCapture.Name = "popupMenuCapture";
            this.popupMenuCapture.Ribbon = this.ribbon;
            // 
            // dropDownButtonLoadFromFile
            // 
            this.dropDownButtonLoadFromFile.ActAsDropDown = true;
            this.dropDownButtonLoadFromFile.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.dropDownButtonLoadFromFile.Caption = global::ELBETO.AsureID.DataEntry.Properties.Resources.strLoadFromFile;
            this.dropDownButtonLoadFromFile.DropDownControl = this.popupMenuLoadFromFile;
            this.dropDownButtonLoadFromFile.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strLoadFromFileHint;
            this.dropDownButtonLoadFromFile.Id = 159;
            this.dropDownButtonLoadFromFile.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Blank_folder;
            this.dropDownButtonLoadFromFile.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Blank_folder;
            this.dropDownButtonLoadFromFile.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control));
            this.dropDownButtonLoadFromFile.Name = "dropDownButtonLoadFromFile";
            // 
            // popupMenuLoadFromFile
            // 
            this.popupMenuLoadFromFile.ItemLinks.Add(this.barButtonLoadPhotoFile);
            this.popupMenuLoadFromFile.ItemLinks.Add(this.barButtonLoadSignatureFile);
            this.popupMenuLoadFromFile.Name = "popupMenuLoadFromFile";
            this.popupMenuLoadFromFile.Ribbon = this.ribbon;
            // 
            // lblOpenTemplateMessage
            // 
            this.lblOpenTemplateMessage.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblOpenTemplateMessage.Appearance.Font")));
            this.lblOpenTemplateMessage.Appearance.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.OpenTemplateMessage;
            this.lblOpenTemplateMessage.Appearance.Options.UseFont = true;
            this.lblOpenTemplateMessage.Appearance.Options.UseImage = true;
            this.lblOpenTemplateMessage.Appearance.Options.UseTextOptions = true;
            this.lblOpenTemplateMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblOpenTemplateMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.lblOpenTemplateMessage, "lblOpenTemplateMessage");
            this.lblOpenTemplateMessage.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.BottomCenter;
            this.lblOpenTemplateMessage.Name = "lblOpenTemplateMessage";
            this.lblOpenTemplateMessage.Click += new System.EventHandler(this.lblOpenTemplateMessage_Click);
            // 
            // barButtonArchive
            // 
            resources.ApplyResources(this.barButtonArchive, "barButtonArchive");
            this.barButtonArchive.Hint = global::ELBETO.AsureID.DataEntry.Properties.Resources.strArchiveHint;
            this.barButtonArchive.Id = 22;
            this.barButtonArchive.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Archive;
            this.barButtonArchive.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Archive;
            this.barButtonArchive.Name = "barButtonArchive";
            // 
            // statusBarDataGroup
            // 
            this.statusBarDataGroup.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.statusBarDataGroup.Id = 194;
            this.statusBarDataGroup.ItemLinks.Add(this.barButtonTemplateView);
            this.statusBarDataGroup.ItemLinks.Add(this.barButtonDataView);
            this.statusBarDataGroup.Name = "statusBarDataGroup";
            // 
            // barButtonPrintingNonBlocking
            // 
            this.barButtonPrintingNonBlocking.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonPrintingNonBlocking, "barButtonPrintingNonBlocking");
            this.barButtonPrintingNonBlocking.Id = 289;
            this.barButtonPrintingNonBlocking.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonPrintingNonBlocking.ImageOptions.LargeImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.Print;
            this.barButtonPrintingNonBlocking.Name = "barButtonPrintingNonBlocking";
            this.barButtonPrintingNonBlocking.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonPrintingNonBlocking.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintingNonBlocking_ItemClick);
            // 
            // barStaticTotalRecords
            // 
            this.barStaticTotalRecords.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barStaticTotalRecords.Id = 195;
            this.barStaticTotalRecords.Name = "barStaticTotalRecords";
            // 
            // advancedRibbonPage
            // 
            this.advancedRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.encodingPageGroup});
            this.advancedRibbonPage.Name = "advancedRibbonPage";
            resources.ApplyResources(this.advancedRibbonPage, "advancedRibbonPage");
            // 
            // encodingPageGroup
            // 
            this.encodingPageGroup.ItemLinks.Add(this.readBackButtonItem);
            this.encodingPageGroup.ItemLinks.Add(this.cardInfoButtonItem);
            this.encodingPageGroup.Name = "encodingPageGroup";
            resources.ApplyResources(this.encodingPageGroup, "encodingPageGroup");
            // 
            // readBackButtonItem
            // 
            resources.ApplyResources(this.readBackButtonItem, "readBackButtonItem");
            this.readBackButtonItem.Id = 211;
            this.readBackButtonItem.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Download___Down;
            this.readBackButtonItem.Name = "readBackButtonItem";
            this.readBackButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.readBackButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.readBackButtonItem_ItemClick);
            // 
            // cardInfoButtonItem
            // 
            resources.ApplyResources(this.cardInfoButtonItem, "cardInfoButtonItem");
            this.cardInfoButtonItem.Id = 212;
            this.cardInfoButtonItem.ImageOptions.Image = global::ELBETO.AsureID.DataEntry.Properties.Resources.Info_Large;
            this.cardInfoButtonItem.Name = "cardInfoButtonItem";
            this.cardInfoButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.cardInfoButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardInfoButtonItem_ItemClick);
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 204;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 205;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 221;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 222;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // Button
            // 
            resources.ApplyResources(this.Button, "Button");
            this.Button.Id = 230;
            this.Button.Name = "Button";
            // 
            // repositoryItemFontEdit1
            // 
            resources.ApplyResources(this.repositoryItemFontEdit1, "repositoryItemFontEdit1");
            this.repositoryItemFontEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemFontEdit1.Buttons"))))});
            this.repositoryItemFontEdit1.Name = "repositoryItemFontEdit1";
            // 
            // repositoryItemTrackBar1
            // 
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            // 
            // repositoryItemRangeTrackBar1
            // 
            this.repositoryItemRangeTrackBar1.Name = "repositoryItemRangeTrackBar1";
            // 
            // repositoryItemTextEdit2
            // 
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // repositoryItemDateEdit1
            // 
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // statusBarPrintingGroup
            // 
            this.statusBarPrintingGroup.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.statusBarPrintingGroup.Id = 292;
            this.statusBarPrintingGroup.ItemLinks.Add(this.barButtonPrintingNonBlocking);
            this.statusBarPrintingGroup.Name = "statusBarPrintingGroup";
            // 
            // DataEntryApplet
            // 
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D;
            this.AppletIconImage = global::ELBETO.AsureID.DataEntry.Properties.Resources.DataEntryAppletIcon;
            this.AppletName = ELBETO.AsureID.DataEntry.Properties.Resources.AppletName;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.popupControlContainer1);
            this.Name = "DataEntryApplet";
            this.Controls.SetChildIndex(this.ribbon, 0);
            this.Controls.SetChildIndex(this.popupControlContainer1, 0);
            this.Controls.SetChildIndex(this.ribbonStatusBar, 0);
            this.Controls.SetChildIndex(this.clientPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuArchive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontFamiyPopUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuLoadFromFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRangeTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
