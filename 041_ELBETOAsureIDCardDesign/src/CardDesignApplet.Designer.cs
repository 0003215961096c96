using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.Utils;
using ELBETO.RibbonApp;
using ELBETO.AsureID.CardDesign.Control;

namespace ELBETO.AsureID.CardDesign
{
    /// <summary>
    /// AsureID CardDesign Applet
    /// </summary>
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ELBETO.AsureID.Template.ITemplate
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardDesignApplet));
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            this.toolsButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.toolsButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
            this.newTemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openTemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closetemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveTemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.savAsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageTemplatesButton = new DevExpress.XtraBars.BarButtonItem();
            this.templateBindButton = new DevExpress.XtraBars.BarButtonItem();
            this.templateUnbindButton = new DevExpress.XtraBars.BarButtonItem();
            this.importDropdownButton = new DevExpress.XtraBars.BarButtonItem();
            this.importPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.importAsureID5XDataButton = new DevExpress.XtraBars.BarButtonItem();
            this.ImportSwiftIdButton = new DevExpress.XtraBars.BarButtonItem();
            this.importTemplateFromFileButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportTemplateToFileButton = new DevExpress.XtraBars.BarButtonItem();
            this.PreviewTemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PrintTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.viewButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.rulerButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gridButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.fitToViewButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.dualSideButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.frontSideButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.backSideButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.textFormattingButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.fontListItem = new DevExpress.XtraBars.BarListItem();
            this.fontSizeListItem = new DevExpress.XtraBars.BarListItem();
            this.textFormattingButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.boldFormatButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.italicFormatButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.underlineFormatButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.textColorEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemColorEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.repositoryItemColorEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.repositoryItemColorEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.textToolButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.selectToolButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lineToolButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.polyToolButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.ellipsetoolButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.rectToolButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.viewPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.snapToGridButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.editPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.cutButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.copyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.pasteButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.imagingToolsPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.imageFromFileButtonItem = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.shapeToolsPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.insertBarcodeButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertRichTextButton = new DevExpress.XtraBars.BarButtonItem();
            this.backgroundDropDownButton = new DevExpress.XtraBars.BarButtonItem();
            this.backgroundGalleryDropDown = new DevExpress.XtraBars.Ribbon.GalleryDropDown();
            this.insertSignatureButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertImageFromFileButton = new DevExpress.XtraBars.BarButtonItem();
            this.strokeColorEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemColorEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.fillColorEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemColorEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.fillStyleDropDownButton = new DevExpress.XtraBars.BarButtonItem();
            this.fillStylePopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.fillStyleOutline = new DevExpress.XtraBars.BarButtonItem();
            this.fillStyleFilled = new DevExpress.XtraBars.BarButtonItem();
            this.fillStyleFilledWithOutline = new DevExpress.XtraBars.BarButtonItem();
            this.cardSideViewButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
            this.technologyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.technologyPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.mousePositionStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.zoomListItem = new DevExpress.XtraBars.BarListItem();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.cardSetupPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.cardSizePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.cardSizeCR80Button = new DevExpress.XtraBars.BarButtonItem();
            this.cardSizeCR79Button = new DevExpress.XtraBars.BarButtonItem();
            this.cardSizeCustomButton = new DevExpress.XtraBars.BarButtonItem();
            this.cardDualSidedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cardMirrorFrontBack = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.horizontalOrientationCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.verticalOrientationCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.technologyPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.magstripeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.liveLinkDropdownButton = new DevExpress.XtraBars.BarButtonItem();
            this.addDataSourcePopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.AddDataSourceButton = new DevExpress.XtraBars.BarButtonItem();
            this.dataViewDropdownButton = new DevExpress.XtraBars.BarButtonItem();
            this.dataViewPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.LinkViewToTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.linkedDataViewPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.EditDataViewButton = new DevExpress.XtraBars.BarButtonItem();
            this.RemoveDataViewButton = new DevExpress.XtraBars.BarButtonItem();
            this.LinkDataViewButton = new DevExpress.XtraBars.BarButtonItem();
            this.CreateADataViewButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.manageLaserPensButton = new DevExpress.XtraBars.BarButtonItem();
            this.LinkToTemplateDataSourceButton = new DevExpress.XtraBars.BarButtonItem();
            this.frontSideBgGallery = new DevExpress.XtraBars.RibbonGalleryBarItem();
            this.backSideBgGallery = new DevExpress.XtraBars.RibbonGalleryBarItem();
            this.backgroundPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.zoomInButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.workspacePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonGroup4 = new DevExpress.XtraBars.BarButtonGroup();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.viewUnitListItem = new DevExpress.XtraBars.BarListItem();
            this.barButtonGroup7 = new DevExpress.XtraBars.BarButtonGroup();
            this.snapSizeStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.snapSizeDropdown = new DevExpress.XtraBars.BarButtonItem();
            this.snapSizePopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.previewModeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.zoomPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.zoomOutButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.showHidePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.showSettingsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.chipButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lineStyleDropdownButton = new DevExpress.XtraBars.BarButtonItem();
            this.lineStylePopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.lineStyleSolidButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lineStyleDashedButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lineStyleDottedButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lineWidthBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.textPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.dataFieldButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.compoundDataFieldButton = new DevExpress.XtraBars.BarButtonItem();
            this.imagePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.insertPhotoFieldButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertFingerprintButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.shapePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.insertLineButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertPolyButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertEllipseButton = new DevExpress.XtraBars.BarButtonItem();
            this.insertRectangleButton = new DevExpress.XtraBars.BarButtonItem();
            this.barcodePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.arrangePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.alignmentButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.alignmentStaticText = new DevExpress.XtraBars.BarStaticItem();
            this.alignLeftsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.alignRightsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.alignTopsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.alignBottomsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.alignCenterButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.alignMiddlesButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.centeringButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.centeringStaticText = new DevExpress.XtraBars.BarStaticItem();
            this.centerHorizontallyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.centerVerticallyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup6 = new DevExpress.XtraBars.BarButtonGroup();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.selectAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.rightStatusButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.undoButton = new DevExpress.XtraBars.BarButtonItem();
            this.redoButton = new DevExpress.XtraBars.BarButtonItem();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.asDesignControl1 = new ELBETO.AsureID.CardDesign.Control.AsDesignControl();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.viewUnitStaticText = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonGroup5 = new DevExpress.XtraBars.BarButtonGroup();
            this.leftStatusBarButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.importButton = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.popupMenu2 = new DevExpress.XtraBars.PopupMenu();
            this.LaunchApplication = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.launchApplicationButton = new DevExpress.XtraBars.BarButtonItem();
            this.laserEngraveButton = new DevExpress.XtraBars.BarButtonItem();
            this.laserCaptureImageButton = new DevExpress.XtraBars.BarButtonItem();
            this.laserFeedCardButton = new DevExpress.XtraBars.BarButtonItem();
            this.laserRotateCardButton = new DevExpress.XtraBars.BarButtonItem();
            this.laserEjectCardButton = new DevExpress.XtraBars.BarButtonItem();
            this.resetLaserButton = new DevExpress.XtraBars.BarButtonItem();
            this.feedCardLaserButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.iDirectorPopupMenu = new DevExpress.XtraBars.PopupMenu();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagingToolsPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeToolsPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundGalleryDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillStylePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.technologyPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addDataSourcePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedDataViewPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.snapSizePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineStylePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iDirectorPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.ItemLinks.Add(this.rightStatusButtonGroup);
            this.ribbonStatusBar.ItemLinks.Add(this.leftStatusBarButtonGroup);
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.asDesignControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // homePage
            // 
            this.homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.editPageGroup,
            this.textPageGroup,
            this.imagePageGroup,
            this.shapePageGroup,
            this.barcodePageGroup,
            this.arrangePageGroup,
            this.LaunchApplication});
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonAccessibleDescription = "Card Design Application";
            this.ribbon.ApplicationButtonAccessibleName = "CardDesign";
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rightStatusButtonGroup,
            this.leftStatusBarButtonGroup,
            this.mousePositionStaticItem,
            this.zoomOutButtonItem,
            this.zoomListItem,
            this.zoomInButtonItem,
            this.selectToolButtonItem,
            this.toolsButtonGroup2,
            this.toolsButtonGroup1,
            this.technologyButtonItem,
            this.dualSideButtonItem,
            this.frontSideButtonItem,
            this.backSideButtonItem,
            this.viewButtonGroup2,
            this.rulerButtonItem,
            this.gridButtonItem,
            this.fitToViewButtonItem,
            this.fontListItem,
            this.fontSizeListItem,
            this.textFormattingButtonGroup2,
            this.boldFormatButtonItem,
            this.italicFormatButtonItem,
            this.underlineFormatButtonItem,
            this.newTemplateButtonItem,
            this.openTemplateButtonItem,
            this.saveTemplateButtonItem,
            this.pasteButtonItem,
            this.copyButtonItem,
            this.cutButtonItem,
            this.fillStyleDropDownButton,
            this.fillStyleOutline,
            this.fillStyleFilled,
            this.fillStyleFilledWithOutline,
            this.textFormattingButtonGroup1,
            this.snapToGridButtonItem,
            this.verticalOrientationCheckItem,
            this.horizontalOrientationCheckItem,
            this.magstripeButtonItem,
            this.insertBarcodeButton,
            this.insertImageFromFileButton,
            this.insertSignatureButton,
            this.insertRichTextButton,
            this.textToolButtonItem,
            this.lineToolButtonItem,
            this.polyToolButtonItem,
            this.ellipsetoolButtonItem,
            this.rectToolButtonItem,
            this.lineStyleSolidButtonItem,
            this.lineStyleDashedButtonItem,
            this.lineStyleDottedButtonItem,
            this.lineStyleDropdownButton,
            this.frontSideBgGallery,
            this.backSideBgGallery,
            this.insertLineButton,
            this.insertPolyButton,
            this.insertEllipseButton,
            this.insertRectangleButton,
            this.strokeColorEditItem,
            this.fillColorEditItem,
            this.textColorEditItem,
            this.undoButton,
            this.redoButton,
            this.barButtonItem1,
            this.barButtonItem3,
            this.imageFromFileButtonItem,
            this.lineWidthBarEditItem,
            this.backgroundDropDownButton,
            this.liveLinkDropdownButton,
            this.AddDataSourceButton,
            this.PreviewTemplateButtonItem,
            this.dataFieldButtonItem,
            this.compoundDataFieldButton,
            this.showSettingsButtonItem,
            this.saveButtonItem,
            this.barButtonItem2,
            this.PrintTemplateButton,
            this.alignLeftsButtonItem,
            this.alignRightsButtonItem,
            this.alignTopsButtonItem,
            this.alignBottomsButtonItem,
            this.alignMiddlesButtonItem,
            this.alignCenterButtonItem,
            this.centerHorizontallyButtonItem,
            this.centerVerticallyButtonItem,
            this.centeringButtonGroup,
            this.alignmentButtonGroup,
            this.alignmentStaticText,
            this.centeringStaticText,
            this.barButtonGroup2,
            this.barButtonGroup4,
            this.viewUnitListItem,
            this.barButtonGroup5,
            this.barStaticItem1,
            this.cardDualSidedBarButton,
            this.cardSizeCR80Button,
            this.cardSizeCR79Button,
            this.cardSizeCustomButton,
            this.savAsButtonItem,
            this.barButtonGroup6,
            this.barStaticItem2,
            this.selectAllButtonItem,
            this.importButton,
            this.barButtonItem5,
            this.importDropdownButton,
            this.importAsureID5XDataButton,
            this.importTemplateFromFileButton,
            this.exportTemplateToFileButton,
            this.manageTemplatesButton,
            this.barButtonGroup7,
            this.snapSizeStaticItem,
            this.snapSizeDropdown,
            this.templateBindButton,
            this.templateUnbindButton,
            this.closetemplateButtonItem,
            this.dataViewDropdownButton,
            this.LinkDataViewButton,
            this.CreateADataViewButton,
            this.LinkViewToTemplateButton,
            this.EditDataViewButton,
            this.RemoveDataViewButton,
            this.previewModeButtonItem,
            this.ImportSwiftIdButton,
            this.launchApplicationButton,
            this.laserFeedCardButton,
            this.laserRotateCardButton,
            this.laserEjectCardButton,
            this.laserEngraveButton,
            this.resetLaserButton,
            this.manageLaserPensButton,
            this.laserCaptureImageButton,
            this.LinkToTemplateDataSourceButton,
            this.chipButtonItem,
            this.cardMirrorFrontBack,
            this.insertFingerprintButtonItem,
            this.insertPhotoFieldButton});
            this.ribbon.MaxItemId = 394;
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.cardSetupPage,
            this.viewRibbonPage});
            this.ribbon.QuickToolbarItemLinks.Add(this.saveButtonItem);
            this.ribbon.QuickToolbarItemLinks.Add(this.undoButton);
            this.ribbon.QuickToolbarItemLinks.Add(this.redoButton);
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemColorEdit1,
            this.repositoryItemColorEdit2,
            this.repositoryItemColorEdit3,
            this.repositoryItemColorEdit4,
            this.repositoryItemColorEdit5,
            this.repositoryItemColorEdit6,
            this.repositoryItemComboBox1});
            this.ribbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.ribbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("ribbon.SearchEditItem.EditWidth")));
            this.ribbon.SearchEditItem.Id = -5000;
            this.ribbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // toolsButtonGroup2
            // 
            this.toolsButtonGroup2.Id = 6;
            this.toolsButtonGroup2.Name = "toolsButtonGroup2";
            this.toolsButtonGroup2.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // toolsButtonGroup1
            // 
            this.toolsButtonGroup1.Id = 11;
            this.toolsButtonGroup1.Name = "toolsButtonGroup1";
            this.toolsButtonGroup1.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.ItemLinks.Add(this.newTemplateButtonItem);
            this.applicationMenu1.ItemLinks.Add(this.openTemplateButtonItem, true);
            this.applicationMenu1.ItemLinks.Add(this.closetemplateButtonItem);
            this.applicationMenu1.ItemLinks.Add(this.saveTemplateButtonItem);
            this.applicationMenu1.ItemLinks.Add(this.savAsButtonItem);
            this.applicationMenu1.ItemLinks.Add(this.manageTemplatesButton);
            this.applicationMenu1.ItemLinks.Add(this.templateBindButton);
            this.applicationMenu1.ItemLinks.Add(this.templateUnbindButton);
            this.applicationMenu1.ItemLinks.Add(this.importDropdownButton, true);
            this.applicationMenu1.ItemLinks.Add(this.PreviewTemplateButtonItem, true);
            this.applicationMenu1.ItemLinks.Add(this.PrintTemplateButton);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            this.applicationMenu1.RightPaneWidth = 350;
            this.applicationMenu1.ShowRightPane = true;
            // 
            // newTemplateButtonItem
            // 
            resources.ApplyResources(this.newTemplateButtonItem, "newTemplateButtonItem");
            this.newTemplateButtonItem.Id = 18;
            this.newTemplateButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("newTemplateButtonItem.ImageOptions.Image")));
            this.newTemplateButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control));
            this.newTemplateButtonItem.Name = "newTemplateButtonItem";
            this.newTemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newTemplateButtonItem_ItemClick);
            // 
            // openTemplateButtonItem
            // 
            resources.ApplyResources(this.openTemplateButtonItem, "openTemplateButtonItem");
            this.openTemplateButtonItem.Id = 19;
            this.openTemplateButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("openTemplateButtonItem.ImageOptions.Image")));
            this.openTemplateButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
            this.openTemplateButtonItem.Name = "openTemplateButtonItem";
            this.openTemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openTemplateButtonItem_ItemClick);
            // 
            // closetemplateButtonItem
            // 
            resources.ApplyResources(this.closetemplateButtonItem, "closetemplateButtonItem");
            this.closetemplateButtonItem.Id = 365;
            this.closetemplateButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("closetemplateButtonItem.ImageOptions.Image")));
            this.closetemplateButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control));
            this.closetemplateButtonItem.Name = "closetemplateButtonItem";
            this.closetemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closetemplateButtonItem_ItemClick);
            // 
            // saveTemplateButtonItem
            // 
            resources.ApplyResources(this.saveTemplateButtonItem, "saveTemplateButtonItem");
            this.saveTemplateButtonItem.Id = 20;
            this.saveTemplateButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveTemplateButtonItem.ImageOptions.Image")));
            this.saveTemplateButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.saveTemplateButtonItem.Name = "saveTemplateButtonItem";
            this.saveTemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveTemplateButtonItem_ItemClick);
            // 
            // savAsButtonItem
            // 
            resources.ApplyResources(this.savAsButtonItem, "savAsButtonItem");
            this.savAsButtonItem.Id = 345;
            this.savAsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("savAsButtonItem.ImageOptions.Image")));
            this.savAsButtonItem.Name = "savAsButtonItem";
            this.savAsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.savAsButtonItem_ItemClick);
            // 
            // manageTemplatesButton
            // 
            resources.ApplyResources(this.manageTemplatesButton, "manageTemplatesButton");
            this.manageTemplatesButton.Id = 356;
            this.manageTemplatesButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("manageTemplatesButton.ImageOptions.Image")));
            this.manageTemplatesButton.Name = "manageTemplatesButton";
            this.manageTemplatesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.manageTemplatesButton_ItemClick);
            // 
            // templateBindButton
            // 
            resources.ApplyResources(this.templateBindButton, "templateBindButton");
            this.templateBindButton.Id = 362;
            this.templateBindButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("templateBindButton.ImageOptions.Image")));
            this.templateBindButton.Name = "templateBindButton";
            this.templateBindButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.templateBindButton_ItemClick);
            // 
            // templateUnbindButton
            // 
            resources.ApplyResources(this.templateUnbindButton, "templateUnbindButton");
            this.templateUnbindButton.Id = 364;
            this.templateUnbindButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("templateUnbindButton.ImageOptions.Image")));
            this.templateUnbindButton.Name = "templateUnbindButton";
            this.templateUnbindButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.templateUnbindButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.templateUnbindButton_ItemClick);
            // 
            // importDropdownButton
            // 
            this.importDropdownButton.ActAsDropDown = true;
            this.importDropdownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.importDropdownButton, "importDropdownButton");
            this.importDropdownButton.DropDownControl = this.importPopupMenu;
            this.importDropdownButton.Id = 352;
            this.importDropdownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("importDropdownButton.ImageOptions.LargeImage")));
            this.importDropdownButton.Name = "importDropdownButton";
            // 
            // importPopupMenu
            // 
            this.importPopupMenu.ItemLinks.Add(this.importAsureID5XDataButton);
            this.importPopupMenu.ItemLinks.Add(this.ImportSwiftIdButton);
            this.importPopupMenu.ItemLinks.Add(this.importTemplateFromFileButton);
            this.importPopupMenu.ItemLinks.Add(this.exportTemplateToFileButton, true);
            this.importPopupMenu.Name = "importPopupMenu";
            this.importPopupMenu.Ribbon = this.ribbon;
            // 
            // importAsureID5XDataButton
            // 
            resources.ApplyResources(this.importAsureID5XDataButton, "importAsureID5XDataButton");
            this.importAsureID5XDataButton.Id = 353;
            this.importAsureID5XDataButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("importAsureID5XDataButton.ImageOptions.Image")));
            this.importAsureID5XDataButton.Name = "importAsureID5XDataButton";
            this.importAsureID5XDataButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.importAsureID5XDataButton_ItemClick);
            // 
            // ImportSwiftIdButton
            // 
            resources.ApplyResources(this.ImportSwiftIdButton, "ImportSwiftIdButton");
            this.ImportSwiftIdButton.Id = 375;
            this.ImportSwiftIdButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ImportSwiftIdButton.ImageOptions.Image")));
            this.ImportSwiftIdButton.Name = "ImportSwiftIdButton";
            this.ImportSwiftIdButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImportSwiftIdButton_ItemClick);
            // 
            // importTemplateFromFileButton
            // 
            resources.ApplyResources(this.importTemplateFromFileButton, "importTemplateFromFileButton");
            this.importTemplateFromFileButton.Id = 354;
            this.importTemplateFromFileButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("importTemplateFromFileButton.ImageOptions.Image")));
            this.importTemplateFromFileButton.Name = "importTemplateFromFileButton";
            this.importTemplateFromFileButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.importTemplateFromFileButton_ItemClick);
            // 
            // exportTemplateToFileButton
            // 
            resources.ApplyResources(this.exportTemplateToFileButton, "exportTemplateToFileButton");
            this.exportTemplateToFileButton.Id = 355;
            this.exportTemplateToFileButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("exportTemplateToFileButton.ImageOptions.Image")));
            this.exportTemplateToFileButton.Name = "exportTemplateToFileButton";
            this.exportTemplateToFileButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportTemplateToFileButton_ItemClick);
            // 
            // PreviewTemplateButtonItem
            // 
            resources.ApplyResources(this.PreviewTemplateButtonItem, "PreviewTemplateButtonItem");
            this.PreviewTemplateButtonItem.Id = 301;
            this.PreviewTemplateButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("PreviewTemplateButtonItem.ImageOptions.Image")));
            this.PreviewTemplateButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control));
            this.PreviewTemplateButtonItem.Name = "PreviewTemplateButtonItem";
            this.PreviewTemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PreviewTemplateButtonItem_ItemClick);
            // 
            // PrintTemplateButton
            // 
            resources.ApplyResources(this.PrintTemplateButton, "PrintTemplateButton");
            this.PrintTemplateButton.Id = 309;
            this.PrintTemplateButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("PrintTemplateButton.ImageOptions.Image")));
            this.PrintTemplateButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
            this.PrintTemplateButton.Name = "PrintTemplateButton";
            this.PrintTemplateButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PrintTemplateButton_ItemClick);
            // 
            // barButtonItem5
            // 
            resources.ApplyResources(this.barButtonItem5, "barButtonItem5");
            this.barButtonItem5.Id = 351;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // viewButtonGroup2
            // 
            this.viewButtonGroup2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.viewButtonGroup2.Id = 4;
            this.viewButtonGroup2.Name = "viewButtonGroup2";
            // 
            // rulerButtonItem
            // 
            this.rulerButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.rulerButtonItem, "rulerButtonItem");
            this.rulerButtonItem.Down = true;
            this.rulerButtonItem.Id = 5;
            this.rulerButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("rulerButtonItem.ImageOptions.Image")));
            this.rulerButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("rulerButtonItem.ImageOptions.LargeImage")));
            this.rulerButtonItem.Name = "rulerButtonItem";
            this.rulerButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rulerButtonItem_ItemClick);
            // 
            // gridButtonItem
            // 
            this.gridButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.gridButtonItem, "gridButtonItem");
            this.gridButtonItem.Id = 6;
            this.gridButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("gridButtonItem.ImageOptions.Image")));
            this.gridButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("gridButtonItem.ImageOptions.LargeImage")));
            this.gridButtonItem.Name = "gridButtonItem";
            this.gridButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gridButtonItem_ItemClick);
            // 
            // fitToViewButtonItem
            // 
            resources.ApplyResources(this.fitToViewButtonItem, "fitToViewButtonItem");
            this.fitToViewButtonItem.Id = 7;
            this.fitToViewButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fitToViewButtonItem.ImageOptions.Image")));
            this.fitToViewButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("fitToViewButtonItem.ImageOptions.LargeImage")));
            this.fitToViewButtonItem.Name = "fitToViewButtonItem";
            this.fitToViewButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.fitToViewButtonItem_ItemClick);
            // 
            // dualSideButtonItem
            // 
            this.dualSideButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.dualSideButtonItem, "dualSideButtonItem");
            this.dualSideButtonItem.Enabled = false;
            this.dualSideButtonItem.GroupIndex = 22;
            this.dualSideButtonItem.Id = 1;
            this.dualSideButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("dualSideButtonItem.ImageOptions.Image")));
            this.dualSideButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("dualSideButtonItem.ImageOptions.LargeImage")));
            this.dualSideButtonItem.Name = "dualSideButtonItem";
            this.dualSideButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.dualSideButtonItem_ItemClick);
            // 
            // frontSideButtonItem
            // 
            this.frontSideButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.frontSideButtonItem, "frontSideButtonItem");
            this.frontSideButtonItem.Down = true;
            this.frontSideButtonItem.Enabled = false;
            this.frontSideButtonItem.GroupIndex = 22;
            this.frontSideButtonItem.Id = 2;
            this.frontSideButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("frontSideButtonItem.ImageOptions.Image")));
            this.frontSideButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("frontSideButtonItem.ImageOptions.LargeImage")));
            this.frontSideButtonItem.Name = "frontSideButtonItem";
            this.frontSideButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.frontSideButtonItem_ItemClick);
            // 
            // backSideButtonItem
            // 
            this.backSideButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.backSideButtonItem, "backSideButtonItem");
            this.backSideButtonItem.Enabled = false;
            this.backSideButtonItem.GroupIndex = 22;
            this.backSideButtonItem.Id = 3;
            this.backSideButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("backSideButtonItem.ImageOptions.Image")));
            this.backSideButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("backSideButtonItem.ImageOptions.LargeImage")));
            this.backSideButtonItem.Name = "backSideButtonItem";
            this.backSideButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.backSideButtonItem_ItemClick);
            // 
            // textFormattingButtonGroup1
            // 
            this.textFormattingButtonGroup1.Id = 74;
            this.textFormattingButtonGroup1.Name = "textFormattingButtonGroup1";
            // 
            // fontListItem
            // 
            resources.ApplyResources(this.fontListItem, "fontListItem");
            this.fontListItem.Id = 8;
            this.fontListItem.Name = "fontListItem";
            this.fontListItem.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.fontListItem_ListItemClick);
            // 
            // fontSizeListItem
            // 
            resources.ApplyResources(this.fontSizeListItem, "fontSizeListItem");
            this.fontSizeListItem.Id = 10;
            this.fontSizeListItem.Name = "fontSizeListItem";
            this.fontSizeListItem.Strings.AddRange(new object[] {
            "4",
            "6",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "30",
            "36",
            "48",
            "64",
            "100",
            "200",
            "400",
            "800"});
            this.fontSizeListItem.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.fontSizeListItem_ListItemClick);
            // 
            // textFormattingButtonGroup2
            // 
            this.textFormattingButtonGroup2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.textFormattingButtonGroup2.Id = 11;
            this.textFormattingButtonGroup2.Name = "textFormattingButtonGroup2";
            // 
            // boldFormatButtonItem
            // 
            this.boldFormatButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.boldFormatButtonItem.Id = 12;
            this.boldFormatButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("boldFormatButtonItem.ImageOptions.Image")));
            this.boldFormatButtonItem.Name = "boldFormatButtonItem";
            this.boldFormatButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.boldFormatButtonItem_ItemClick);
            // 
            // italicFormatButtonItem
            // 
            this.italicFormatButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.italicFormatButtonItem.Id = 13;
            this.italicFormatButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("italicFormatButtonItem.ImageOptions.Image")));
            this.italicFormatButtonItem.Name = "italicFormatButtonItem";
            this.italicFormatButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.italicFormatButtonItem_ItemClick);
            // 
            // underlineFormatButtonItem
            // 
            this.underlineFormatButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.underlineFormatButtonItem.Id = 14;
            this.underlineFormatButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("underlineFormatButtonItem.ImageOptions.Image")));
            this.underlineFormatButtonItem.Name = "underlineFormatButtonItem";
            this.underlineFormatButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.underlineFormatButtonItem_ItemClick);
            // 
            // textColorEditItem
            // 
            this.textColorEditItem.Edit = this.repositoryItemColorEdit4;
            resources.ApplyResources(this.textColorEditItem, "textColorEditItem");
            this.textColorEditItem.Id = 281;
            this.textColorEditItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("textColorEditItem.ImageOptions.Image")));
            this.textColorEditItem.Name = "textColorEditItem";
            this.textColorEditItem.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.textColorEditItem_HiddenEditor);
            // 
            // repositoryItemColorEdit4
            // 
            resources.ApplyResources(this.repositoryItemColorEdit4, "repositoryItemColorEdit4");
            this.repositoryItemColorEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit4.Buttons"))))});
            this.repositoryItemColorEdit4.Name = "repositoryItemColorEdit4";
            this.repositoryItemColorEdit4.ShowSystemColors = false;
            // 
            // repositoryItemColorEdit5
            // 
            resources.ApplyResources(this.repositoryItemColorEdit5, "repositoryItemColorEdit5");
            this.repositoryItemColorEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit5.Buttons"))))});
            this.repositoryItemColorEdit5.Name = "repositoryItemColorEdit5";
            // 
            // repositoryItemColorEdit6
            // 
            resources.ApplyResources(this.repositoryItemColorEdit6, "repositoryItemColorEdit6");
            this.repositoryItemColorEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit6.Buttons"))))});
            this.repositoryItemColorEdit6.Name = "repositoryItemColorEdit6";
            // 
            // textToolButtonItem
            // 
            resources.ApplyResources(this.textToolButtonItem, "textToolButtonItem");
            this.textToolButtonItem.Id = 180;
            this.textToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("textToolButtonItem.ImageOptions.Image")));
            this.textToolButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("textToolButtonItem.ImageOptions.LargeImage")));
            this.textToolButtonItem.Name = "textToolButtonItem";
            this.textToolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.textToolButtonItem_ItemClick);
            // 
            // selectToolButtonItem
            // 
            this.selectToolButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.selectToolButtonItem, "selectToolButtonItem");
            this.selectToolButtonItem.Down = true;
            this.selectToolButtonItem.Id = 21;
            this.selectToolButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("selectToolButtonItem.ImageOptions.LargeImage")));
            this.selectToolButtonItem.Name = "selectToolButtonItem";
            this.selectToolButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.selectToolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.selectToolButton_ItemClick);
            // 
            // lineToolButtonItem
            // 
            resources.ApplyResources(this.lineToolButtonItem, "lineToolButtonItem");
            this.lineToolButtonItem.Id = 181;
            this.lineToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lineToolButtonItem.ImageOptions.Image")));
            this.lineToolButtonItem.Name = "lineToolButtonItem";
            this.lineToolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertLineButton_ItemClick);
            // 
            // polyToolButtonItem
            // 
            resources.ApplyResources(this.polyToolButtonItem, "polyToolButtonItem");
            this.polyToolButtonItem.Id = 182;
            this.polyToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("polyToolButtonItem.ImageOptions.Image")));
            this.polyToolButtonItem.Name = "polyToolButtonItem";
            this.polyToolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertPolyButton_ItemClick);
            // 
            // ellipsetoolButtonItem
            // 
            resources.ApplyResources(this.ellipsetoolButtonItem, "ellipsetoolButtonItem");
            this.ellipsetoolButtonItem.Id = 183;
            this.ellipsetoolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ellipsetoolButtonItem.ImageOptions.Image")));
            this.ellipsetoolButtonItem.Name = "ellipsetoolButtonItem";
            this.ellipsetoolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertEllipseButton_ItemClick);
            // 
            // rectToolButtonItem
            // 
            resources.ApplyResources(this.rectToolButtonItem, "rectToolButtonItem");
            this.rectToolButtonItem.Id = 184;
            this.rectToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("rectToolButtonItem.ImageOptions.Image")));
            this.rectToolButtonItem.Name = "rectToolButtonItem";
            this.rectToolButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertRectangleButton_ItemClick);
            // 
            // viewPageGroup
            // 
            this.viewPageGroup.ItemLinks.Add(this.viewButtonGroup2);
            this.viewPageGroup.Name = "viewPageGroup";
            resources.ApplyResources(this.viewPageGroup, "viewPageGroup");
            // 
            // snapToGridButtonItem
            // 
            this.snapToGridButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.snapToGridButtonItem, "snapToGridButtonItem");
            this.snapToGridButtonItem.Down = true;
            this.snapToGridButtonItem.Id = 80;
            this.snapToGridButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("snapToGridButtonItem.ImageOptions.Image")));
            this.snapToGridButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("snapToGridButtonItem.ImageOptions.LargeImage")));
            this.snapToGridButtonItem.Name = "snapToGridButtonItem";
            this.snapToGridButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.snapToGridButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.snapToGridButtonItem_ItemClick);
            // 
            // editPageGroup
            // 
            this.editPageGroup.ItemLinks.Add(this.cutButtonItem);
            this.editPageGroup.ItemLinks.Add(this.copyButtonItem);
            this.editPageGroup.ItemLinks.Add(this.pasteButtonItem);
            this.editPageGroup.Name = "editPageGroup";
            this.editPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.editPageGroup, "editPageGroup");
            // 
            // cutButtonItem
            // 
            resources.ApplyResources(this.cutButtonItem, "cutButtonItem");
            this.cutButtonItem.Id = 36;
            this.cutButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cutButtonItem.ImageOptions.Image")));
            this.cutButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("cutButtonItem.ImageOptions.LargeImage")));
            this.cutButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control));
            this.cutButtonItem.Name = "cutButtonItem";
            this.cutButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cutButtonItem_ItemClick);
            // 
            // copyButtonItem
            // 
            resources.ApplyResources(this.copyButtonItem, "copyButtonItem");
            this.copyButtonItem.Id = 35;
            this.copyButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("copyButtonItem.ImageOptions.Image")));
            this.copyButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("copyButtonItem.ImageOptions.LargeImage")));
            this.copyButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control));
            this.copyButtonItem.Name = "copyButtonItem";
            this.copyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.copyButtonItem_ItemClick);
            // 
            // pasteButtonItem
            // 
            resources.ApplyResources(this.pasteButtonItem, "pasteButtonItem");
            this.pasteButtonItem.Id = 34;
            this.pasteButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pasteButtonItem.ImageOptions.Image")));
            this.pasteButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("pasteButtonItem.ImageOptions.LargeImage")));
            this.pasteButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control));
            this.pasteButtonItem.Name = "pasteButtonItem";
            this.pasteButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pasteButtonItem_ItemClick);
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.pasteButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.cutButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.copyButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.pasteButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.cutButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.copyButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            resources.ApplyResources(this.ribbonPageGroup2, "ribbonPageGroup2");
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.ActAsDropDown = true;
            this.barButtonItem3.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.DropDownControl = this.imagingToolsPopupMenu;
            this.barButtonItem3.Id = 288;
            this.barButtonItem3.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem3.ImageOptions.LargeImage")));
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // imagingToolsPopupMenu
            // 
            this.imagingToolsPopupMenu.ItemLinks.Add(this.imageFromFileButtonItem);
            this.imagingToolsPopupMenu.Name = "imagingToolsPopupMenu";
            this.imagingToolsPopupMenu.Ribbon = this.ribbon;
            // 
            // imageFromFileButtonItem
            // 
            resources.ApplyResources(this.imageFromFileButtonItem, "imageFromFileButtonItem");
            this.imageFromFileButtonItem.Id = 294;
            this.imageFromFileButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("imageFromFileButtonItem.ImageOptions.Image")));
            this.imageFromFileButtonItem.Name = "imageFromFileButtonItem";
            this.imageFromFileButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertImageFromFileButton_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.ActAsDropDown = true;
            this.barButtonItem1.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.DropDownControl = this.shapeToolsPopupMenu;
            this.barButtonItem1.Id = 284;
            this.barButtonItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.LargeImage")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // shapeToolsPopupMenu
            // 
            this.shapeToolsPopupMenu.ItemLinks.Add(this.lineToolButtonItem);
            this.shapeToolsPopupMenu.ItemLinks.Add(this.polyToolButtonItem);
            this.shapeToolsPopupMenu.ItemLinks.Add(this.ellipsetoolButtonItem);
            this.shapeToolsPopupMenu.ItemLinks.Add(this.rectToolButtonItem);
            this.shapeToolsPopupMenu.Name = "shapeToolsPopupMenu";
            this.shapeToolsPopupMenu.Ribbon = this.ribbon;
            // 
            // insertBarcodeButton
            // 
            this.insertBarcodeButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertBarcodeButton, "insertBarcodeButton");
            this.insertBarcodeButton.Id = 166;
            this.insertBarcodeButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertBarcodeButton.ImageOptions.Image")));
            this.insertBarcodeButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertBarcodeButton.ImageOptions.LargeImage")));
            this.insertBarcodeButton.Name = "insertBarcodeButton";
            this.insertBarcodeButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.insertBarcodeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertBarcodeButton_ItemClick);
            // 
            // insertRichTextButton
            // 
            this.insertRichTextButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertRichTextButton, "insertRichTextButton");
            this.insertRichTextButton.Id = 171;
            this.insertRichTextButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertRichTextButton.ImageOptions.Image")));
            this.insertRichTextButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertRichTextButton.ImageOptions.LargeImage")));
            this.insertRichTextButton.Name = "insertRichTextButton";
            this.insertRichTextButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.insertRichTextButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertRichTextButton_ItemClick);
            // 
            // backgroundDropDownButton
            // 
            this.backgroundDropDownButton.ActAsDropDown = true;
            this.backgroundDropDownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.backgroundDropDownButton, "backgroundDropDownButton");
            this.backgroundDropDownButton.DropDownControl = this.backgroundGalleryDropDown;
            this.backgroundDropDownButton.Id = 297;
            this.backgroundDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("backgroundDropDownButton.ImageOptions.Image")));
            this.backgroundDropDownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("backgroundDropDownButton.ImageOptions.LargeImage")));
            this.backgroundDropDownButton.Name = "backgroundDropDownButton";
            this.backgroundDropDownButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // backgroundGalleryDropDown
            // 
            this.backgroundGalleryDropDown.Gallery.AllowFilter = false;
            this.backgroundGalleryDropDown.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Vertical;
            this.backgroundGalleryDropDown.Gallery.ColumnCount = 1;
            this.backgroundGalleryDropDown.Gallery.DrawImageBackground = false;
            this.backgroundGalleryDropDown.Gallery.ImageSize = new System.Drawing.Size(40, 30);
            this.backgroundGalleryDropDown.Gallery.ShowItemText = true;
            this.backgroundGalleryDropDown.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Hide;
            this.backgroundGalleryDropDown.Name = "backgroundGalleryDropDown";
            this.backgroundGalleryDropDown.Ribbon = this.ribbon;
            this.backgroundGalleryDropDown.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.backgroundGalleryDropDown_GalleryItemClick);
            // 
            // insertSignatureButton
            // 
            this.insertSignatureButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertSignatureButton, "insertSignatureButton");
            this.insertSignatureButton.Id = 170;
            this.insertSignatureButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertSignatureButton.ImageOptions.Image")));
            this.insertSignatureButton.Name = "insertSignatureButton";
            this.insertSignatureButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.insertSignatureButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertSignatureButton_ItemClick);
            // 
            // insertImageFromFileButton
            // 
            this.insertImageFromFileButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertImageFromFileButton, "insertImageFromFileButton");
            this.insertImageFromFileButton.Id = 169;
            this.insertImageFromFileButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertImageFromFileButton.ImageOptions.Image")));
            this.insertImageFromFileButton.Name = "insertImageFromFileButton";
            this.insertImageFromFileButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.insertImageFromFileButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertImageFromFileButton_ItemClick);
            // 
            // strokeColorEditItem
            // 
            this.strokeColorEditItem.Edit = this.repositoryItemColorEdit2;
            resources.ApplyResources(this.strokeColorEditItem, "strokeColorEditItem");
            this.strokeColorEditItem.Id = 279;
            this.strokeColorEditItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("strokeColorEditItem.ImageOptions.Image")));
            this.strokeColorEditItem.Name = "strokeColorEditItem";
            this.strokeColorEditItem.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.strokeColorEditItem_HiddenEditor);
            // 
            // repositoryItemColorEdit2
            // 
            resources.ApplyResources(this.repositoryItemColorEdit2, "repositoryItemColorEdit2");
            this.repositoryItemColorEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit2.Buttons"))))});
            this.repositoryItemColorEdit2.Name = "repositoryItemColorEdit2";
            this.repositoryItemColorEdit2.ShowSystemColors = false;
            // 
            // fillColorEditItem
            // 
            this.fillColorEditItem.Edit = this.repositoryItemColorEdit3;
            resources.ApplyResources(this.fillColorEditItem, "fillColorEditItem");
            this.fillColorEditItem.Id = 280;
            this.fillColorEditItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fillColorEditItem.ImageOptions.Image")));
            this.fillColorEditItem.Name = "fillColorEditItem";
            this.fillColorEditItem.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.fillColorEditItem_HiddenEditor);
            // 
            // repositoryItemColorEdit3
            // 
            resources.ApplyResources(this.repositoryItemColorEdit3, "repositoryItemColorEdit3");
            this.repositoryItemColorEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit3.Buttons"))))});
            this.repositoryItemColorEdit3.Name = "repositoryItemColorEdit3";
            this.repositoryItemColorEdit3.ShowSystemColors = false;
            // 
            // repositoryItemColorEdit1
            // 
            resources.ApplyResources(this.repositoryItemColorEdit1, "repositoryItemColorEdit1");
            this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit1.Buttons"))))});
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            // 
            // fillStyleDropDownButton
            // 
            this.fillStyleDropDownButton.ActAsDropDown = true;
            this.fillStyleDropDownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.fillStyleDropDownButton, "fillStyleDropDownButton");
            this.fillStyleDropDownButton.DropDownControl = this.fillStylePopupMenu;
            this.fillStyleDropDownButton.Id = 63;
            this.fillStyleDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fillStyleDropDownButton.ImageOptions.Image")));
            this.fillStyleDropDownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("fillStyleDropDownButton.ImageOptions.LargeImage")));
            this.fillStyleDropDownButton.Name = "fillStyleDropDownButton";
            // 
            // fillStylePopupMenu
            // 
            this.fillStylePopupMenu.ItemLinks.Add(this.fillStyleOutline);
            this.fillStylePopupMenu.ItemLinks.Add(this.fillStyleFilled);
            this.fillStylePopupMenu.ItemLinks.Add(this.fillStyleFilledWithOutline);
            this.fillStylePopupMenu.Name = "fillStylePopupMenu";
            this.fillStylePopupMenu.Ribbon = this.ribbon;
            // 
            // fillStyleOutline
            // 
            resources.ApplyResources(this.fillStyleOutline, "fillStyleOutline");
            this.fillStyleOutline.Id = 64;
            this.fillStyleOutline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fillStyleOutline.ImageOptions.Image")));
            this.fillStyleOutline.Name = "fillStyleOutline";
            this.fillStyleOutline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.fillStyle_ItemClick);
            // 
            // fillStyleFilled
            // 
            resources.ApplyResources(this.fillStyleFilled, "fillStyleFilled");
            this.fillStyleFilled.Id = 65;
            this.fillStyleFilled.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fillStyleFilled.ImageOptions.Image")));
            this.fillStyleFilled.Name = "fillStyleFilled";
            this.fillStyleFilled.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.fillStyle_ItemClick);
            // 
            // fillStyleFilledWithOutline
            // 
            resources.ApplyResources(this.fillStyleFilledWithOutline, "fillStyleFilledWithOutline");
            this.fillStyleFilledWithOutline.Id = 66;
            this.fillStyleFilledWithOutline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fillStyleFilledWithOutline.ImageOptions.Image")));
            this.fillStyleFilledWithOutline.Name = "fillStyleFilledWithOutline";
            this.fillStyleFilledWithOutline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.fillStyle_ItemClick);
            // 
            // cardSideViewButtonGroup
            // 
            this.cardSideViewButtonGroup.Id = 67;
            this.cardSideViewButtonGroup.ItemLinks.Add(this.dualSideButtonItem);
            this.cardSideViewButtonGroup.ItemLinks.Add(this.frontSideButtonItem);
            this.cardSideViewButtonGroup.ItemLinks.Add(this.backSideButtonItem);
            this.cardSideViewButtonGroup.Name = "cardSideViewButtonGroup";
            // 
            // barButtonGroup3
            // 
            this.barButtonGroup3.Id = 67;
            this.barButtonGroup3.ItemLinks.Add(this.dualSideButtonItem);
            this.barButtonGroup3.ItemLinks.Add(this.frontSideButtonItem);
            this.barButtonGroup3.ItemLinks.Add(this.backSideButtonItem);
            this.barButtonGroup3.Name = "barButtonGroup3";
            // 
            // technologyButtonItem
            // 
            this.technologyButtonItem.ActAsDropDown = true;
            this.technologyButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.technologyButtonItem, "technologyButtonItem");
            this.technologyButtonItem.DropDownControl = this.technologyPopupMenu;
            this.technologyButtonItem.Id = 69;
            this.technologyButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("technologyButtonItem.ImageOptions.Image")));
            this.technologyButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("technologyButtonItem.ImageOptions.LargeImage")));
            this.technologyButtonItem.Name = "technologyButtonItem";
            // 
            // technologyPopupMenu
            // 
            this.technologyPopupMenu.Name = "technologyPopupMenu";
            this.technologyPopupMenu.Ribbon = this.ribbon;
            // 
            // mousePositionStaticItem
            // 
            resources.ApplyResources(this.mousePositionStaticItem, "mousePositionStaticItem");
            this.mousePositionStaticItem.Id = 78;
            this.mousePositionStaticItem.Name = "mousePositionStaticItem";
            // 
            // zoomListItem
            // 
            this.zoomListItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.zoomListItem, "zoomListItem");
            this.zoomListItem.Id = 79;
            this.zoomListItem.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.zoomListItem.Name = "zoomListItem";
            this.zoomListItem.Strings.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "200%",
            "400%",
            "800%"});
            this.zoomListItem.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.zoomListItem_ListItemClick);
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // cardSetupPage
            // 
            this.cardSetupPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.cardSizePageGroup,
            this.ribbonPageGroup3,
            this.technologyPageGroup,
            this.ribbonPageGroup4,
            this.ribbonPageGroup5});
            this.cardSetupPage.Name = "cardSetupPage";
            resources.ApplyResources(this.cardSetupPage, "cardSetupPage");
            // 
            // cardSizePageGroup
            // 
            this.cardSizePageGroup.ItemLinks.Add(this.cardSizeCR80Button);
            this.cardSizePageGroup.ItemLinks.Add(this.cardSizeCR79Button);
            this.cardSizePageGroup.ItemLinks.Add(this.cardSizeCustomButton);
            this.cardSizePageGroup.ItemLinks.Add(this.cardDualSidedBarButton);
            this.cardSizePageGroup.ItemLinks.Add(this.cardMirrorFrontBack);
            this.cardSizePageGroup.Name = "cardSizePageGroup";
            this.cardSizePageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.cardSizePageGroup, "cardSizePageGroup");
            // 
            // cardSizeCR80Button
            // 
            this.cardSizeCR80Button.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.cardSizeCR80Button, "cardSizeCR80Button");
            this.cardSizeCR80Button.Down = true;
            this.cardSizeCR80Button.GroupIndex = 99;
            this.cardSizeCR80Button.Id = 341;
            this.cardSizeCR80Button.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("cardSizeCR80Button.ImageOptions.LargeImage")));
            this.cardSizeCR80Button.Name = "cardSizeCR80Button";
            this.cardSizeCR80Button.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardSizeCR80Button_ItemClick);
            // 
            // cardSizeCR79Button
            // 
            this.cardSizeCR79Button.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.cardSizeCR79Button, "cardSizeCR79Button");
            this.cardSizeCR79Button.GroupIndex = 99;
            this.cardSizeCR79Button.Id = 342;
            this.cardSizeCR79Button.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cardSizeCR79Button.ImageOptions.Image")));
            this.cardSizeCR79Button.Name = "cardSizeCR79Button";
            this.cardSizeCR79Button.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardSizeCR79Button_ItemClick);
            // 
            // cardSizeCustomButton
            // 
            this.cardSizeCustomButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.cardSizeCustomButton, "cardSizeCustomButton");
            this.cardSizeCustomButton.GroupIndex = 99;
            this.cardSizeCustomButton.Id = 343;
            this.cardSizeCustomButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cardSizeCustomButton.ImageOptions.Image")));
            this.cardSizeCustomButton.Name = "cardSizeCustomButton";
            this.cardSizeCustomButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardSizeCustomButton_ItemClick);
            // 
            // cardDualSidedBarButton
            // 
            this.cardDualSidedBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.cardDualSidedBarButton, "cardDualSidedBarButton");
            this.cardDualSidedBarButton.Id = 340;
            this.cardDualSidedBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cardDualSidedBarButton.ImageOptions.Image")));
            this.cardDualSidedBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("cardDualSidedBarButton.ImageOptions.LargeImage")));
            this.cardDualSidedBarButton.Name = "cardDualSidedBarButton";
            this.cardDualSidedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardDualSidedBarButton_ItemClick);
            // 
            // cardMirrorFrontBack
            // 
            this.cardMirrorFrontBack.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.cardMirrorFrontBack, "cardMirrorFrontBack");
            this.cardMirrorFrontBack.Id = 390;
            this.cardMirrorFrontBack.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cardMirrorFrontBack.ImageOptions.Image")));
            this.cardMirrorFrontBack.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("cardMirrorFrontBack.ImageOptions.LargeImage")));
            this.cardMirrorFrontBack.Name = "cardMirrorFrontBack";
            this.cardMirrorFrontBack.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cardMirrorFrontBack_ItemClick);
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.horizontalOrientationCheckItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.verticalOrientationCheckItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup3, "ribbonPageGroup3");
            // 
            // horizontalOrientationCheckItem
            // 
            this.horizontalOrientationCheckItem.BindableChecked = true;
            resources.ApplyResources(this.horizontalOrientationCheckItem, "horizontalOrientationCheckItem");
            this.horizontalOrientationCheckItem.Checked = true;
            this.horizontalOrientationCheckItem.GroupIndex = 89;
            this.horizontalOrientationCheckItem.Id = 151;
            this.horizontalOrientationCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("horizontalOrientationCheckItem.ImageOptions.Image")));
            this.horizontalOrientationCheckItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("horizontalOrientationCheckItem.ImageOptions.LargeImage")));
            this.horizontalOrientationCheckItem.Name = "horizontalOrientationCheckItem";
            this.horizontalOrientationCheckItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.horizontalOrientationCheckItem_ItemClick);
            // 
            // verticalOrientationCheckItem
            // 
            resources.ApplyResources(this.verticalOrientationCheckItem, "verticalOrientationCheckItem");
            this.verticalOrientationCheckItem.GroupIndex = 89;
            this.verticalOrientationCheckItem.Id = 150;
            this.verticalOrientationCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("verticalOrientationCheckItem.ImageOptions.Image")));
            this.verticalOrientationCheckItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("verticalOrientationCheckItem.ImageOptions.LargeImage")));
            this.verticalOrientationCheckItem.Name = "verticalOrientationCheckItem";
            this.verticalOrientationCheckItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.verticalOrientationCheckItem_ItemClick);
            // 
            // technologyPageGroup
            // 
            this.technologyPageGroup.ItemLinks.Add(this.magstripeButtonItem);
            this.technologyPageGroup.ItemLinks.Add(this.technologyButtonItem);
            this.technologyPageGroup.Name = "technologyPageGroup";
            this.technologyPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.technologyPageGroup, "technologyPageGroup");
            // 
            // magstripeButtonItem
            // 
            this.magstripeButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.magstripeButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.magstripeButtonItem, "magstripeButtonItem");
            this.magstripeButtonItem.Id = 158;
            this.magstripeButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("magstripeButtonItem.ImageOptions.Image")));
            this.magstripeButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("magstripeButtonItem.ImageOptions.LargeImage")));
            this.magstripeButtonItem.Name = "magstripeButtonItem";
            this.magstripeButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.magstripeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.magstripeButtonItem_ItemClick);
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.liveLinkDropdownButton);
            this.ribbonPageGroup4.ItemLinks.Add(this.dataViewDropdownButton);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup4, "ribbonPageGroup4");
            // 
            // liveLinkDropdownButton
            // 
            this.liveLinkDropdownButton.ActAsDropDown = true;
            this.liveLinkDropdownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.liveLinkDropdownButton, "liveLinkDropdownButton");
            this.liveLinkDropdownButton.DropDownControl = this.addDataSourcePopupMenu;
            this.liveLinkDropdownButton.Id = 299;
            this.liveLinkDropdownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("liveLinkDropdownButton.ImageOptions.Image")));
            this.liveLinkDropdownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("liveLinkDropdownButton.ImageOptions.LargeImage")));
            this.liveLinkDropdownButton.Name = "liveLinkDropdownButton";
            // 
            // addDataSourcePopupMenu
            // 
            this.addDataSourcePopupMenu.ItemLinks.Add(this.AddDataSourceButton);
            this.addDataSourcePopupMenu.Name = "addDataSourcePopupMenu";
            this.addDataSourcePopupMenu.Ribbon = this.ribbon;
            // 
            // AddDataSourceButton
            // 
            resources.ApplyResources(this.AddDataSourceButton, "AddDataSourceButton");
            this.AddDataSourceButton.Id = 300;
            this.AddDataSourceButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("AddDataSourceButton.ImageOptions.Image")));
            this.AddDataSourceButton.Name = "AddDataSourceButton";
            this.AddDataSourceButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddDataSourceButton_ItemClick);
            // 
            // dataViewDropdownButton
            // 
            this.dataViewDropdownButton.ActAsDropDown = true;
            this.dataViewDropdownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.dataViewDropdownButton, "dataViewDropdownButton");
            this.dataViewDropdownButton.DropDownControl = this.dataViewPopupMenu;
            this.dataViewDropdownButton.Id = 367;
            this.dataViewDropdownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("dataViewDropdownButton.ImageOptions.Image")));
            this.dataViewDropdownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("dataViewDropdownButton.ImageOptions.LargeImage")));
            this.dataViewDropdownButton.Name = "dataViewDropdownButton";
            // 
            // dataViewPopupMenu
            // 
            this.dataViewPopupMenu.ItemLinks.Add(this.LinkViewToTemplateButton);
            this.dataViewPopupMenu.ItemLinks.Add(this.LinkDataViewButton);
            this.dataViewPopupMenu.ItemLinks.Add(this.CreateADataViewButton);
            this.dataViewPopupMenu.Name = "dataViewPopupMenu";
            this.dataViewPopupMenu.Ribbon = this.ribbon;
            // 
            // LinkViewToTemplateButton
            // 
            this.LinkViewToTemplateButton.ActAsDropDown = true;
            this.LinkViewToTemplateButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.LinkViewToTemplateButton, "LinkViewToTemplateButton");
            this.LinkViewToTemplateButton.DropDownControl = this.linkedDataViewPopupMenu;
            this.LinkViewToTemplateButton.Id = 371;
            this.LinkViewToTemplateButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("LinkViewToTemplateButton.ImageOptions.Image")));
            this.LinkViewToTemplateButton.Name = "LinkViewToTemplateButton";
            this.LinkViewToTemplateButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // linkedDataViewPopupMenu
            // 
            this.linkedDataViewPopupMenu.ItemLinks.Add(this.EditDataViewButton);
            this.linkedDataViewPopupMenu.ItemLinks.Add(this.RemoveDataViewButton);
            this.linkedDataViewPopupMenu.Name = "linkedDataViewPopupMenu";
            this.linkedDataViewPopupMenu.Ribbon = this.ribbon;
            // 
            // EditDataViewButton
            // 
            resources.ApplyResources(this.EditDataViewButton, "EditDataViewButton");
            this.EditDataViewButton.Id = 372;
            this.EditDataViewButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("EditDataViewButton.ImageOptions.Image")));
            this.EditDataViewButton.Name = "EditDataViewButton";
            this.EditDataViewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EditDataViewButton_ItemClick);
            // 
            // RemoveDataViewButton
            // 
            resources.ApplyResources(this.RemoveDataViewButton, "RemoveDataViewButton");
            this.RemoveDataViewButton.Id = 373;
            this.RemoveDataViewButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("RemoveDataViewButton.ImageOptions.Image")));
            this.RemoveDataViewButton.Name = "RemoveDataViewButton";
            this.RemoveDataViewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveDataViewButton_ItemClick);
            // 
            // LinkDataViewButton
            // 
            resources.ApplyResources(this.LinkDataViewButton, "LinkDataViewButton");
            this.LinkDataViewButton.Id = 368;
            this.LinkDataViewButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("LinkDataViewButton.ImageOptions.Image")));
            this.LinkDataViewButton.Name = "LinkDataViewButton";
            this.LinkDataViewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.LinkDataViewButton_ItemClick);
            // 
            // CreateADataViewButton
            // 
            resources.ApplyResources(this.CreateADataViewButton, "CreateADataViewButton");
            this.CreateADataViewButton.Id = 369;
            this.CreateADataViewButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("CreateADataViewButton.ImageOptions.Image")));
            this.CreateADataViewButton.Name = "CreateADataViewButton";
            this.CreateADataViewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateADataViewButton_ItemClick);
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.manageLaserPensButton);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup5, "ribbonPageGroup5");
            // 
            // manageLaserPensButton
            // 
            resources.ApplyResources(this.manageLaserPensButton, "manageLaserPensButton");
            this.manageLaserPensButton.Id = 384;
            this.manageLaserPensButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("manageLaserPensButton.ImageOptions.LargeImage")));
            this.manageLaserPensButton.Name = "manageLaserPensButton";
            this.manageLaserPensButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.manageLaserPensButton_ItemClick);
            // 
            // LinkToTemplateDataSourceButton
            // 
            resources.ApplyResources(this.LinkToTemplateDataSourceButton, "LinkToTemplateDataSourceButton");
            this.LinkToTemplateDataSourceButton.Id = 388;
            this.LinkToTemplateDataSourceButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("LinkToTemplateDataSourceButton.ImageOptions.Image")));
            this.LinkToTemplateDataSourceButton.Name = "LinkToTemplateDataSourceButton";
            this.LinkToTemplateDataSourceButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.LinkToTemplateDataSourceButton_ItemClick);
            // 
            // frontSideBgGallery
            // 
            resources.ApplyResources(this.frontSideBgGallery, "frontSideBgGallery");
            this.frontSideBgGallery.Gallery.ColumnCount = 3;
            this.frontSideBgGallery.Gallery.DrawImageBackground = false;
            resources.ApplyResources(galleryItemGroup1, "galleryItemGroup1");
            galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1});
            this.frontSideBgGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.frontSideBgGallery.Gallery.ImageSize = new System.Drawing.Size(40, 30);
            this.frontSideBgGallery.Gallery.RowCount = 1;
            this.frontSideBgGallery.Id = 204;
            this.frontSideBgGallery.Name = "frontSideBgGallery";
            // 
            // backSideBgGallery
            // 
            resources.ApplyResources(this.backSideBgGallery, "backSideBgGallery");
            this.backSideBgGallery.Gallery.ColumnCount = 3;
            this.backSideBgGallery.Gallery.DrawImageBackground = false;
            resources.ApplyResources(galleryItemGroup2, "galleryItemGroup2");
            galleryItemGroup2.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem2});
            this.backSideBgGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup2});
            this.backSideBgGallery.Gallery.ImageSize = new System.Drawing.Size(40, 30);
            this.backSideBgGallery.Gallery.RowCount = 1;
            this.backSideBgGallery.Id = 205;
            this.backSideBgGallery.Name = "backSideBgGallery";
            // 
            // backgroundPageGroup
            // 
            this.backgroundPageGroup.Name = "backgroundPageGroup";
            resources.ApplyResources(this.backgroundPageGroup, "backgroundPageGroup");
            this.backgroundPageGroup.Visible = false;
            // 
            // zoomInButtonItem
            // 
            this.zoomInButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.zoomInButtonItem, "zoomInButtonItem");
            this.zoomInButtonItem.Id = 155;
            this.zoomInButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("zoomInButtonItem.ImageOptions.Image")));
            this.zoomInButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("zoomInButtonItem.ImageOptions.LargeImage")));
            this.zoomInButtonItem.Name = "zoomInButtonItem";
            this.zoomInButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.zoomInButtonItem_ItemClick);
            // 
            // viewRibbonPage
            // 
            this.viewRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.workspacePageGroup,
            this.zoomPageGroup,
            this.showHidePageGroup});
            this.viewRibbonPage.Name = "viewRibbonPage";
            resources.ApplyResources(this.viewRibbonPage, "viewRibbonPage");
            // 
            // workspacePageGroup
            // 
            this.workspacePageGroup.ItemLinks.Add(this.dualSideButtonItem);
            this.workspacePageGroup.ItemLinks.Add(this.frontSideButtonItem);
            this.workspacePageGroup.ItemLinks.Add(this.backSideButtonItem);
            this.workspacePageGroup.ItemLinks.Add(this.snapToGridButtonItem);
            this.workspacePageGroup.ItemLinks.Add(this.barButtonGroup4);
            this.workspacePageGroup.ItemLinks.Add(this.barButtonGroup7);
            this.workspacePageGroup.ItemLinks.Add(this.previewModeButtonItem);
            this.workspacePageGroup.Name = "workspacePageGroup";
            this.workspacePageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.workspacePageGroup, "workspacePageGroup");
            // 
            // barButtonGroup4
            // 
            this.barButtonGroup4.Id = 333;
            this.barButtonGroup4.ItemLinks.Add(this.barStaticItem1);
            this.barButtonGroup4.ItemLinks.Add(this.viewUnitListItem);
            this.barButtonGroup4.Name = "barButtonGroup4";
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 338;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // viewUnitListItem
            // 
            resources.ApplyResources(this.viewUnitListItem, "viewUnitListItem");
            this.viewUnitListItem.Id = 334;
            this.viewUnitListItem.Name = "viewUnitListItem";
            this.viewUnitListItem.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.viewUnitListItem_ListItemClick);
            // 
            // barButtonGroup7
            // 
            this.barButtonGroup7.Id = 357;
            this.barButtonGroup7.ItemLinks.Add(this.snapSizeStaticItem);
            this.barButtonGroup7.ItemLinks.Add(this.snapSizeDropdown);
            this.barButtonGroup7.Name = "barButtonGroup7";
            // 
            // snapSizeStaticItem
            // 
            resources.ApplyResources(this.snapSizeStaticItem, "snapSizeStaticItem");
            this.snapSizeStaticItem.Id = 360;
            this.snapSizeStaticItem.Name = "snapSizeStaticItem";
            // 
            // snapSizeDropdown
            // 
            this.snapSizeDropdown.ActAsDropDown = true;
            this.snapSizeDropdown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.snapSizeDropdown, "snapSizeDropdown");
            this.snapSizeDropdown.DropDownControl = this.snapSizePopupMenu;
            this.snapSizeDropdown.Id = 361;
            this.snapSizeDropdown.Name = "snapSizeDropdown";
            // 
            // snapSizePopupMenu
            // 
            this.snapSizePopupMenu.Name = "snapSizePopupMenu";
            this.snapSizePopupMenu.Ribbon = this.ribbon;
            // 
            // previewModeButtonItem
            // 
            this.previewModeButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.previewModeButtonItem, "previewModeButtonItem");
            this.previewModeButtonItem.Id = 374;
            this.previewModeButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("previewModeButtonItem.ImageOptions.LargeImage")));
            this.previewModeButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control));
            this.previewModeButtonItem.Name = "previewModeButtonItem";
            this.previewModeButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.previewModeButtonItem_DownChanged);
            // 
            // zoomPageGroup
            // 
            this.zoomPageGroup.ItemLinks.Add(this.fitToViewButtonItem);
            this.zoomPageGroup.ItemLinks.Add(this.zoomInButtonItem);
            this.zoomPageGroup.ItemLinks.Add(this.barButtonGroup2);
            this.zoomPageGroup.ItemLinks.Add(this.zoomOutButtonItem);
            this.zoomPageGroup.Name = "zoomPageGroup";
            this.zoomPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.zoomPageGroup, "zoomPageGroup");
            // 
            // barButtonGroup2
            // 
            this.barButtonGroup2.Id = 332;
            this.barButtonGroup2.ItemLinks.Add(this.zoomListItem);
            this.barButtonGroup2.Name = "barButtonGroup2";
            // 
            // zoomOutButtonItem
            // 
            this.zoomOutButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.zoomOutButtonItem, "zoomOutButtonItem");
            this.zoomOutButtonItem.Id = 214;
            this.zoomOutButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutButtonItem.ImageOptions.Image")));
            this.zoomOutButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("zoomOutButtonItem.ImageOptions.LargeImage")));
            this.zoomOutButtonItem.Name = "zoomOutButtonItem";
            this.zoomOutButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.zoomOutButtonItem_ItemClick);
            // 
            // showHidePageGroup
            // 
            this.showHidePageGroup.ItemLinks.Add(this.gridButtonItem);
            this.showHidePageGroup.ItemLinks.Add(this.rulerButtonItem);
            this.showHidePageGroup.ItemLinks.Add(this.showSettingsButtonItem);
            this.showHidePageGroup.ItemLinks.Add(this.chipButtonItem);
            this.showHidePageGroup.Name = "showHidePageGroup";
            this.showHidePageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.showHidePageGroup, "showHidePageGroup");
            // 
            // showSettingsButtonItem
            // 
            this.showSettingsButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.showSettingsButtonItem, "showSettingsButtonItem");
            this.showSettingsButtonItem.Id = 306;
            this.showSettingsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("showSettingsButtonItem.ImageOptions.Image")));
            this.showSettingsButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("showSettingsButtonItem.ImageOptions.LargeImage")));
            this.showSettingsButtonItem.Name = "showSettingsButtonItem";
            this.showSettingsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.showSettingsButtonItem_ItemClick);
            // 
            // chipButtonItem
            // 
            this.chipButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.chipButtonItem, "chipButtonItem");
            this.chipButtonItem.Id = 389;
            this.chipButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("chipButtonItem.ImageOptions.Image")));
            this.chipButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("chipButtonItem.ImageOptions.LargeImage")));
            this.chipButtonItem.Name = "chipButtonItem";
            this.chipButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.chipButtonItem_ItemClick);
            // 
            // lineStyleDropdownButton
            // 
            this.lineStyleDropdownButton.ActAsDropDown = true;
            this.lineStyleDropdownButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.lineStyleDropdownButton, "lineStyleDropdownButton");
            this.lineStyleDropdownButton.DropDownControl = this.lineStylePopupMenu;
            this.lineStyleDropdownButton.Id = 203;
            this.lineStyleDropdownButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("lineStyleDropdownButton.ImageOptions.LargeImage")));
            this.lineStyleDropdownButton.Name = "lineStyleDropdownButton";
            // 
            // lineStylePopupMenu
            // 
            this.lineStylePopupMenu.ItemLinks.Add(this.lineStyleSolidButtonItem);
            this.lineStylePopupMenu.ItemLinks.Add(this.lineStyleDashedButtonItem);
            this.lineStylePopupMenu.ItemLinks.Add(this.lineStyleDottedButtonItem);
            this.lineStylePopupMenu.Name = "lineStylePopupMenu";
            this.lineStylePopupMenu.Ribbon = this.ribbon;
            // 
            // lineStyleSolidButtonItem
            // 
            resources.ApplyResources(this.lineStyleSolidButtonItem, "lineStyleSolidButtonItem");
            this.lineStyleSolidButtonItem.Id = 199;
            this.lineStyleSolidButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lineStyleSolidButtonItem.ImageOptions.Image")));
            this.lineStyleSolidButtonItem.Name = "lineStyleSolidButtonItem";
            this.lineStyleSolidButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lineStyleSolidButtonItem_ItemClick);
            // 
            // lineStyleDashedButtonItem
            // 
            resources.ApplyResources(this.lineStyleDashedButtonItem, "lineStyleDashedButtonItem");
            this.lineStyleDashedButtonItem.Id = 200;
            this.lineStyleDashedButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lineStyleDashedButtonItem.ImageOptions.Image")));
            this.lineStyleDashedButtonItem.Name = "lineStyleDashedButtonItem";
            this.lineStyleDashedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lineStyleDashedButtonItem_ItemClick);
            // 
            // lineStyleDottedButtonItem
            // 
            resources.ApplyResources(this.lineStyleDottedButtonItem, "lineStyleDottedButtonItem");
            this.lineStyleDottedButtonItem.Id = 201;
            this.lineStyleDottedButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lineStyleDottedButtonItem.ImageOptions.Image")));
            this.lineStyleDottedButtonItem.Name = "lineStyleDottedButtonItem";
            this.lineStyleDottedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lineStyleDottedButtonItem_ItemClick);
            // 
            // lineWidthBarEditItem
            // 
            this.lineWidthBarEditItem.Edit = this.repositoryItemComboBox1;
            this.lineWidthBarEditItem.EditValue = 1;
            resources.ApplyResources(this.lineWidthBarEditItem, "lineWidthBarEditItem");
            this.lineWidthBarEditItem.Id = 296;
            this.lineWidthBarEditItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lineWidthBarEditItem.ImageOptions.Image")));
            this.lineWidthBarEditItem.Name = "lineWidthBarEditItem";
            this.lineWidthBarEditItem.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.lineWidthBarEditItem_HiddenEditor);
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // textPageGroup
            // 
            this.textPageGroup.ItemLinks.Add(this.textToolButtonItem);
            this.textPageGroup.ItemLinks.Add(this.dataFieldButtonItem);
            this.textPageGroup.ItemLinks.Add(this.compoundDataFieldButton);
            this.textPageGroup.ItemLinks.Add(this.insertRichTextButton);
            this.textPageGroup.Name = "textPageGroup";
            this.textPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.textPageGroup, "textPageGroup");
            // 
            // dataFieldButtonItem
            // 
            this.dataFieldButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.dataFieldButtonItem, "dataFieldButtonItem");
            this.dataFieldButtonItem.Id = 303;
            this.dataFieldButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("dataFieldButtonItem.ImageOptions.Image")));
            this.dataFieldButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("dataFieldButtonItem.ImageOptions.LargeImage")));
            this.dataFieldButtonItem.Name = "dataFieldButtonItem";
            this.dataFieldButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertDataFieldButtonItem_ItemClick);
            // 
            // compoundDataFieldButton
            // 
            this.compoundDataFieldButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.compoundDataFieldButton, "compoundDataFieldButton");
            this.compoundDataFieldButton.Id = 304;
            this.compoundDataFieldButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("compoundDataFieldButton.ImageOptions.Image")));
            this.compoundDataFieldButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("compoundDataFieldButton.ImageOptions.LargeImage")));
            this.compoundDataFieldButton.Name = "compoundDataFieldButton";
            this.compoundDataFieldButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.compoundDataFieldButton_ItemClick);
            // 
            // imagePageGroup
            // 
            this.imagePageGroup.ItemLinks.Add(this.insertPhotoFieldButton);
            this.imagePageGroup.ItemLinks.Add(this.insertSignatureButton);
            this.imagePageGroup.ItemLinks.Add(this.insertFingerprintButtonItem);
            this.imagePageGroup.ItemLinks.Add(this.insertImageFromFileButton);
            this.imagePageGroup.ItemLinks.Add(this.backgroundDropDownButton);
            this.imagePageGroup.Name = "imagePageGroup";
            this.imagePageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.imagePageGroup, "imagePageGroup");
            // 
            // insertPhotoFieldButton
            // 
            this.insertPhotoFieldButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertPhotoFieldButton, "insertPhotoFieldButton");
            this.insertPhotoFieldButton.Id = 392;
            this.insertPhotoFieldButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertPhotoFieldButton.ImageOptions.Image")));
            this.insertPhotoFieldButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertPhotoFieldButton.ImageOptions.LargeImage")));
            this.insertPhotoFieldButton.Name = "insertPhotoFieldButton";
            this.insertPhotoFieldButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertPhotoFieldButton_ItemClick);
            // 
            // insertFingerprintButtonItem
            // 
            this.insertFingerprintButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertFingerprintButtonItem, "insertFingerprintButtonItem");
            this.insertFingerprintButtonItem.Id = 391;
            this.insertFingerprintButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertFingerprintButtonItem.ImageOptions.Image")));
            this.insertFingerprintButtonItem.Name = "insertFingerprintButtonItem";
            this.insertFingerprintButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.insertFingerprintButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertFingerprintButtonItem_ItemClick);
            // 
            // shapePageGroup
            // 
            this.shapePageGroup.AllowTextClipping = false;
            this.shapePageGroup.ItemLinks.Add(this.insertLineButton);
            this.shapePageGroup.ItemLinks.Add(this.insertPolyButton);
            this.shapePageGroup.ItemLinks.Add(this.insertEllipseButton);
            this.shapePageGroup.ItemLinks.Add(this.insertRectangleButton);
            this.shapePageGroup.Name = "shapePageGroup";
            this.shapePageGroup.ShowCaptionButton = false;
            this.shapePageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.shapePageGroup, "shapePageGroup");
            // 
            // insertLineButton
            // 
            this.insertLineButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertLineButton, "insertLineButton");
            this.insertLineButton.Id = 273;
            this.insertLineButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertLineButton.ImageOptions.Image")));
            this.insertLineButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertLineButton.ImageOptions.LargeImage")));
            this.insertLineButton.Name = "insertLineButton";
            this.insertLineButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.insertLineButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertLineButton_ItemClick);
            // 
            // insertPolyButton
            // 
            this.insertPolyButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertPolyButton, "insertPolyButton");
            this.insertPolyButton.Id = 274;
            this.insertPolyButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertPolyButton.ImageOptions.Image")));
            this.insertPolyButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertPolyButton.ImageOptions.LargeImage")));
            this.insertPolyButton.Name = "insertPolyButton";
            this.insertPolyButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.insertPolyButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertPolyButton_ItemClick);
            // 
            // insertEllipseButton
            // 
            this.insertEllipseButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertEllipseButton, "insertEllipseButton");
            this.insertEllipseButton.Id = 275;
            this.insertEllipseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertEllipseButton.ImageOptions.Image")));
            this.insertEllipseButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertEllipseButton.ImageOptions.LargeImage")));
            this.insertEllipseButton.Name = "insertEllipseButton";
            this.insertEllipseButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.insertEllipseButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertEllipseButton_ItemClick);
            // 
            // insertRectangleButton
            // 
            this.insertRectangleButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.insertRectangleButton, "insertRectangleButton");
            this.insertRectangleButton.Id = 276;
            this.insertRectangleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("insertRectangleButton.ImageOptions.Image")));
            this.insertRectangleButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("insertRectangleButton.ImageOptions.LargeImage")));
            this.insertRectangleButton.Name = "insertRectangleButton";
            this.insertRectangleButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.insertRectangleButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.insertRectangleButton_ItemClick);
            // 
            // barcodePageGroup
            // 
            this.barcodePageGroup.AllowTextClipping = false;
            this.barcodePageGroup.ItemLinks.Add(this.insertBarcodeButton);
            this.barcodePageGroup.Name = "barcodePageGroup";
            this.barcodePageGroup.ShowCaptionButton = false;
            this.barcodePageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.barcodePageGroup, "barcodePageGroup");
            // 
            // arrangePageGroup
            // 
            this.arrangePageGroup.ItemLinks.Add(this.alignmentButtonGroup);
            this.arrangePageGroup.ItemLinks.Add(this.centeringButtonGroup);
            this.arrangePageGroup.ItemLinks.Add(this.barButtonGroup6);
            this.arrangePageGroup.Name = "arrangePageGroup";
            this.arrangePageGroup.ShowCaptionButton = false;
            this.arrangePageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.arrangePageGroup, "arrangePageGroup");
            // 
            // alignmentButtonGroup
            // 
            resources.ApplyResources(this.alignmentButtonGroup, "alignmentButtonGroup");
            this.alignmentButtonGroup.Id = 328;
            this.alignmentButtonGroup.ItemLinks.Add(this.alignmentStaticText);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignLeftsButtonItem);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignRightsButtonItem);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignTopsButtonItem);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignBottomsButtonItem);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignCenterButtonItem);
            this.alignmentButtonGroup.ItemLinks.Add(this.alignMiddlesButtonItem);
            this.alignmentButtonGroup.Name = "alignmentButtonGroup";
            // 
            // alignmentStaticText
            // 
            resources.ApplyResources(this.alignmentStaticText, "alignmentStaticText");
            this.alignmentStaticText.Id = 329;
            this.alignmentStaticText.Name = "alignmentStaticText";
            // 
            // alignLeftsButtonItem
            // 
            resources.ApplyResources(this.alignLeftsButtonItem, "alignLeftsButtonItem");
            this.alignLeftsButtonItem.Id = 316;
            this.alignLeftsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignLeftsButtonItem.ImageOptions.Image")));
            this.alignLeftsButtonItem.Name = "alignLeftsButtonItem";
            this.alignLeftsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignLeftButtonItem_ItemClick);
            // 
            // alignRightsButtonItem
            // 
            resources.ApplyResources(this.alignRightsButtonItem, "alignRightsButtonItem");
            this.alignRightsButtonItem.Id = 317;
            this.alignRightsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignRightsButtonItem.ImageOptions.Image")));
            this.alignRightsButtonItem.Name = "alignRightsButtonItem";
            this.alignRightsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignRightButtonItem_ItemClick);
            // 
            // alignTopsButtonItem
            // 
            resources.ApplyResources(this.alignTopsButtonItem, "alignTopsButtonItem");
            this.alignTopsButtonItem.Id = 318;
            this.alignTopsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignTopsButtonItem.ImageOptions.Image")));
            this.alignTopsButtonItem.Name = "alignTopsButtonItem";
            this.alignTopsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignTopButtonItem_ItemClick);
            // 
            // alignBottomsButtonItem
            // 
            resources.ApplyResources(this.alignBottomsButtonItem, "alignBottomsButtonItem");
            this.alignBottomsButtonItem.Id = 319;
            this.alignBottomsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignBottomsButtonItem.ImageOptions.Image")));
            this.alignBottomsButtonItem.Name = "alignBottomsButtonItem";
            this.alignBottomsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignBottomButtonItem_ItemClick);
            // 
            // alignCenterButtonItem
            // 
            resources.ApplyResources(this.alignCenterButtonItem, "alignCenterButtonItem");
            this.alignCenterButtonItem.Id = 321;
            this.alignCenterButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignCenterButtonItem.ImageOptions.Image")));
            this.alignCenterButtonItem.Name = "alignCenterButtonItem";
            this.alignCenterButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignCentersButtonItem_ItemClick);
            // 
            // alignMiddlesButtonItem
            // 
            resources.ApplyResources(this.alignMiddlesButtonItem, "alignMiddlesButtonItem");
            this.alignMiddlesButtonItem.Id = 320;
            this.alignMiddlesButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("alignMiddlesButtonItem.ImageOptions.Image")));
            this.alignMiddlesButtonItem.Name = "alignMiddlesButtonItem";
            this.alignMiddlesButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.alignMiddlesButtonItem_ItemClick);
            // 
            // centeringButtonGroup
            // 
            resources.ApplyResources(this.centeringButtonGroup, "centeringButtonGroup");
            this.centeringButtonGroup.Id = 327;
            this.centeringButtonGroup.ItemLinks.Add(this.centeringStaticText);
            this.centeringButtonGroup.ItemLinks.Add(this.centerHorizontallyButtonItem);
            this.centeringButtonGroup.ItemLinks.Add(this.centerVerticallyButtonItem);
            this.centeringButtonGroup.Name = "centeringButtonGroup";
            this.centeringButtonGroup.ShowMenuCaption = true;
            // 
            // centeringStaticText
            // 
            resources.ApplyResources(this.centeringStaticText, "centeringStaticText");
            this.centeringStaticText.Id = 330;
            this.centeringStaticText.Name = "centeringStaticText";
            this.centeringStaticText.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // centerHorizontallyButtonItem
            // 
            resources.ApplyResources(this.centerHorizontallyButtonItem, "centerHorizontallyButtonItem");
            this.centerHorizontallyButtonItem.Id = 323;
            this.centerHorizontallyButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("centerHorizontallyButtonItem.ImageOptions.Image")));
            this.centerHorizontallyButtonItem.Name = "centerHorizontallyButtonItem";
            this.centerHorizontallyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.centerHorizontallyButtonItem_ItemClick);
            // 
            // centerVerticallyButtonItem
            // 
            resources.ApplyResources(this.centerVerticallyButtonItem, "centerVerticallyButtonItem");
            this.centerVerticallyButtonItem.Id = 324;
            this.centerVerticallyButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("centerVerticallyButtonItem.ImageOptions.Image")));
            this.centerVerticallyButtonItem.Name = "centerVerticallyButtonItem";
            this.centerVerticallyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.centerVerticallyButtonItem_ItemClick);
            // 
            // barButtonGroup6
            // 
            resources.ApplyResources(this.barButtonGroup6, "barButtonGroup6");
            this.barButtonGroup6.Id = 346;
            this.barButtonGroup6.ItemLinks.Add(this.barStaticItem2);
            this.barButtonGroup6.ItemLinks.Add(this.selectAllButtonItem);
            this.barButtonGroup6.Name = "barButtonGroup6";
            // 
            // barStaticItem2
            // 
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 347;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // selectAllButtonItem
            // 
            resources.ApplyResources(this.selectAllButtonItem, "selectAllButtonItem");
            this.selectAllButtonItem.Id = 348;
            this.selectAllButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectAllButtonItem.ImageOptions.Image")));
            this.selectAllButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control));
            this.selectAllButtonItem.Name = "selectAllButtonItem";
            this.selectAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.selectAllButtonItem_ItemClick);
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.ActAsDropDown = true;
            this.barButtonItem7.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItem7, "barButtonItem7");
            this.barButtonItem7.Id = 190;
            this.barButtonItem7.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem7.ImageOptions.Image")));
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // rightStatusButtonGroup
            // 
            this.rightStatusButtonGroup.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.rightStatusButtonGroup.Id = 224;
            this.rightStatusButtonGroup.ItemLinks.Add(this.dualSideButtonItem);
            this.rightStatusButtonGroup.ItemLinks.Add(this.frontSideButtonItem);
            this.rightStatusButtonGroup.ItemLinks.Add(this.backSideButtonItem);
            this.rightStatusButtonGroup.ItemLinks.Add(this.zoomOutButtonItem);
            this.rightStatusButtonGroup.ItemLinks.Add(this.zoomListItem);
            this.rightStatusButtonGroup.ItemLinks.Add(this.zoomInButtonItem);
            this.rightStatusButtonGroup.Name = "rightStatusButtonGroup";
            // 
            // undoButton
            // 
            resources.ApplyResources(this.undoButton, "undoButton");
            this.undoButton.Enabled = false;
            this.undoButton.Id = 282;
            this.undoButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("undoButton.ImageOptions.Image")));
            this.undoButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control));
            this.undoButton.Name = "undoButton";
            this.undoButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.undoButton_ItemClick);
            // 
            // redoButton
            // 
            resources.ApplyResources(this.redoButton, "redoButton");
            this.redoButton.Enabled = false;
            this.redoButton.Id = 283;
            this.redoButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("redoButton.ImageOptions.Image")));
            this.redoButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control));
            this.redoButton.Name = "redoButton";
            this.redoButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.redoButton_ItemClick);
            // 
            // saveButtonItem
            // 
            resources.ApplyResources(this.saveButtonItem, "saveButtonItem");
            this.saveButtonItem.Id = 307;
            this.saveButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.ImageOptions.Image")));
            this.saveButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveTemplateButtonItem_ItemClick);
            // 
            // asDesignControl1
            // 
            this.asDesignControl1.ActiveSettingsTab = ELBETO.AsureID.CardDesign.Control.CardPropertiesTabType.None;
            this.asDesignControl1.ActiveTool = ELBETO.AsureID.CardDesign.Control.ToolState.Pointer;
            this.asDesignControl1.AllowDrop = true;
            this.asDesignControl1.BackColor = System.Drawing.Color.White;
            this.asDesignControl1.CardDesignView = ELBETO.AsureID.CardDesign.Control.CardView.DualSideView;
            this.asDesignControl1.CardGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            this.asDesignControl1.CardNumberOfSides = ELBETO.AsureID.Template.CardNumberOfSides.DoubleSided;
            this.asDesignControl1.CardSize = ELBETO.AsureID.Template.CardSize.CR80;
            this.asDesignControl1.CardTemplate = null;
            this.asDesignControl1.ChildTemplateIDList = ((System.Collections.Generic.List<long>)(resources.GetObject("asDesignControl1.ChildTemplateIDList")));
            this.asDesignControl1.CustomCardSize = new System.Drawing.Size(0, 0);
            this.asDesignControl1.DefaultImageFormat = ELBETO.AsureID.CardData.DataSource.ImageFormat.BMP;
            resources.ApplyResources(this.asDesignControl1, "asDesignControl1");
            this.asDesignControl1.GridlinesVisible = false;
            this.asDesignControl1.LaserFunctionalitiesVisible = false;
            this.asDesignControl1.MasterBoundTemplateID = 0;
            this.asDesignControl1.MirrorFrontToBack = false;
            this.asDesignControl1.Name = "asDesignControl1";
            this.asDesignControl1.Orientation = ELBETO.AsureID.Template.CardOrientation.Horizontal;
            this.asDesignControl1.RulersVisible = true;
            this.asDesignControl1.SettingsWindowVisibility = false;
            this.asDesignControl1.ShowIDirectorProperties = true;
            this.asDesignControl1.ShowPropertiesDialogs = true;
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 308;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonGroup1
            // 
            this.barButtonGroup1.Name = "barButtonGroup1";
            // 
            // viewUnitStaticText
            // 
            resources.ApplyResources(this.viewUnitStaticText, "viewUnitStaticText");
            this.viewUnitStaticText.Id = 336;
            this.viewUnitStaticText.Name = "viewUnitStaticText";
            // 
            // barButtonGroup5
            // 
            resources.ApplyResources(this.barButtonGroup5, "barButtonGroup5");
            this.barButtonGroup5.Id = 337;
            this.barButtonGroup5.Name = "barButtonGroup5";
            // 
            // leftStatusBarButtonGroup
            // 
            this.leftStatusBarButtonGroup.Id = 339;
            this.leftStatusBarButtonGroup.ItemLinks.Add(this.mousePositionStaticItem);
            this.leftStatusBarButtonGroup.ItemLinks.Add(this.viewUnitListItem);
            this.leftStatusBarButtonGroup.Name = "leftStatusBarButtonGroup";
            // 
            // importButton
            // 
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Id = 349;
            this.importButton.Name = "importButton";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.ActAsDropDown = true;
            this.barButtonItem4.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.DropDownControl = this.addDataSourcePopupMenu;
            this.barButtonItem4.Id = 299;
            this.barButtonItem4.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.Image")));
            this.barButtonItem4.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.LargeImage")));
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // popupMenu1
            // 
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbon;
            // 
            // popupMenu2
            // 
            this.popupMenu2.Name = "popupMenu2";
            this.popupMenu2.Ribbon = this.ribbon;
            // 
            // LaunchApplication
            // 
            this.LaunchApplication.AllowTextClipping = false;
            this.LaunchApplication.ItemLinks.Add(this.launchApplicationButton);
            this.LaunchApplication.Name = "LaunchApplication";
            this.LaunchApplication.ShowCaptionButton = false;
            this.LaunchApplication.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.LaunchApplication, "LaunchApplication");
            // 
            // launchApplicationButton
            // 
            this.launchApplicationButton.Id = 377;
            this.launchApplicationButton.Name = "launchApplicationButton";
            this.launchApplicationButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.launchApplicationButton_ItemClick);
            // 
            // laserEngraveButton
            // 
            this.laserEngraveButton.Id = 396;
            this.laserEngraveButton.Name = "laserEngraveButton";
            // 
            // laserCaptureImageButton
            // 
            this.laserCaptureImageButton.Id = 398;
            this.laserCaptureImageButton.Name = "laserCaptureImageButton";
            // 
            // laserFeedCardButton
            // 
            this.laserFeedCardButton.Id = 393;
            this.laserFeedCardButton.Name = "laserFeedCardButton";
            // 
            // laserRotateCardButton
            // 
            this.laserRotateCardButton.Id = 394;
            this.laserRotateCardButton.Name = "laserRotateCardButton";
            // 
            // laserEjectCardButton
            // 
            this.laserEjectCardButton.Id = 395;
            this.laserEjectCardButton.Name = "laserEjectCardButton";
            // 
            // resetLaserButton
            // 
            this.resetLaserButton.Id = 397;
            this.resetLaserButton.Name = "resetLaserButton";
            // 
            // feedCardLaserButtonItem
            // 
            resources.ApplyResources(this.feedCardLaserButtonItem, "feedCardLaserButtonItem");
            this.feedCardLaserButtonItem.Id = 207;
            this.feedCardLaserButtonItem.Name = "feedCardLaserButtonItem";
            // 
            // iDirectorPopupMenu
            // 
            this.iDirectorPopupMenu.Name = "iDirectorPopupMenu";
            this.iDirectorPopupMenu.Ribbon = this.ribbon;
            // 
            // CardDesignApplet
            // 
            this.AppletApplicationShortcut = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)
                        | System.Windows.Forms.Keys.Alt)));
            this.AppletIconImage = ((System.Drawing.Image)(resources.GetObject("$this.AppletIconImage")));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CardDesignApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagingToolsPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeToolsPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundGalleryDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillStylePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.technologyPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addDataSourcePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedDataViewPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.snapSizePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineStylePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iDirectorPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
