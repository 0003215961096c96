/*
 * Builds and runs the ribbon form for designing card templates. The constructor fills ribbon lists
 * and sets editor defaults. It subscribes handlers to events from the embedded design control, its
 * data source manager, its action handler and both card sides. It then builds the technology menu
 * from device info lists and reads a registry flag that turns on legacy binding. The active
 * template name lives in the parent form's shared globals, and setting it also rewrites the window
 * caption. The recent-templates pane is filled once, from a stored configuration string and a list
 * of template names whose source depends on the license level.
 */
namespace ELBETO.AsureID.CardDesign
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Alerter;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using ELBETO.AsureID.AppData;
    using static ELBETO.AsureID.AppData.DA;
    using ELBETO.AsureID.Common;
    using ELBETO.AsureID.Common.Controls;
    using ELBETO.AsureID.Common.Controls.Options;
    using ELBETO.AsureID.CardDesign.Control;
    using ELBETO.AsureID.CardDesign.Properties;
    using ELBETO.AsureID.Core;
    using ELBETO.AsureID.Template;
    using ELBETO.AsureID.Template.Objects;
    using ELBETO.RibbonApp;
    using ELBETO.UniversalProgrammer.Base;
    using ELBETO.UniversalProgrammer.DataManager;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Text;
    using System.Windows.Forms;

    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {
        private IContainer components;
        private BarButtonGroup toolsButtonGroup2;
        private BarButtonGroup toolsButtonGroup1;
        private ApplicationMenu applicationMenu1;
        private BarButtonItem dualSideButtonItem;
        private BarButtonItem frontSideButtonItem;
        private BarButtonItem backSideButtonItem;
        private BarButtonGroup viewButtonGroup2;
        private BarButtonItem rulerButtonItem;
        private BarButtonItem gridButtonItem;
        private BarButtonItem fitToViewButtonItem;
        private BarListItem fontListItem;
        private BarListItem fontSizeListItem;
        private BarButtonGroup textFormattingButtonGroup2;
        private BarButtonItem boldFormatButtonItem;
        private BarButtonItem italicFormatButtonItem;
        private BarButtonItem underlineFormatButtonItem;
        private BarButtonItem newTemplateButtonItem;
        private BarButtonItem openTemplateButtonItem;
        private BarButtonItem saveTemplateButtonItem;
        private BarButtonItem selectToolButtonItem;
        private RibbonPageGroup viewPageGroup;
        private RibbonPageGroup editPageGroup;
        private BarButtonItem pasteButtonItem;
        private BarButtonItem copyButtonItem;
        private BarButtonItem cutButtonItem;
        private RibbonPageGroup ribbonPageGroup2;
        private BarButtonItem fillStyleDropDownButton;
        private PopupMenu fillStylePopupMenu;
        private BarButtonItem fillStyleOutline;
        private BarButtonItem fillStyleFilled;
        private BarButtonItem fillStyleFilledWithOutline;
        private BarButtonGroup cardSideViewButtonGroup;
        private BarButtonGroup barButtonGroup3;
        private BarButtonItem technologyButtonItem;
        private PopupMenu technologyPopupMenu;
        private BarButtonGroup textFormattingButtonGroup1;
        private BarStaticItem mousePositionStaticItem;
        private BarListItem zoomListItem;
        private BarButtonItem snapToGridButtonItem;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPage cardSetupPage;
        private BarCheckItem verticalOrientationCheckItem;
        private BarCheckItem horizontalOrientationCheckItem;
        private BarButtonItem zoomInButtonItem;
        private BarButtonItem magstripeButtonItem;
        private RibbonPage viewRibbonPage;
        private RibbonPageGroup workspacePageGroup;
        private RibbonPageGroup textPageGroup;
        private RibbonPageGroup imagePageGroup;
        private RibbonPageGroup shapePageGroup;
        private RibbonPageGroup barcodePageGroup;
        private RibbonPageGroup technologyPageGroup;
        private RibbonPageGroup arrangePageGroup;
        private BarButtonItem insertBarcodeButton;
        private BarButtonItem insertImageFromFileButton;
        private BarButtonItem insertSignatureButton;
        private BarButtonItem insertRichTextButton;
        private BarCheckItem textToolButtonItem;
        private BarCheckItem lineToolButtonItem;
        private BarCheckItem polyToolButtonItem;
        private BarCheckItem ellipsetoolButtonItem;
        private BarCheckItem rectToolButtonItem;
        private BarButtonItem lineStyleSolidButtonItem;
        private BarButtonItem lineStyleDashedButtonItem;
        private BarButtonItem lineStyleDottedButtonItem;
        private BarButtonItem lineStyleDropdownButton;
        private PopupMenu lineStylePopupMenu;
        private BarButtonItem barButtonItem7;
        private RibbonGalleryBarItem frontSideBgGallery;
        private RibbonGalleryBarItem backSideBgGallery;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarButtonItem zoomOutButtonItem;
        private BarButtonGroup rightStatusButtonGroup;
        private RibbonPageGroup backgroundPageGroup;
        private RibbonPageGroup showHidePageGroup;
        private BarButtonItem insertLineButton;
        private BarButtonItem insertPolyButton;
        private BarButtonItem insertEllipseButton;
        private BarButtonItem insertRectangleButton;
        private RepositoryItemColorEdit repositoryItemColorEdit1;
        private BarEditItem strokeColorEditItem;
        private RepositoryItemColorEdit repositoryItemColorEdit2;
        private BarEditItem fillColorEditItem;
        private RepositoryItemColorEdit repositoryItemColorEdit3;
        private BarEditItem textColorEditItem;
        private RepositoryItemColorEdit repositoryItemColorEdit4;
        private BarButtonItem undoButton;
        private BarButtonItem redoButton;
        private BarButtonItem barButtonItem1;
        private RepositoryItemColorEdit repositoryItemColorEdit5;
        private RepositoryItemColorEdit repositoryItemColorEdit6;
        private BarButtonItem barButtonItem3;
        private PopupMenu shapeToolsPopupMenu;
        private PopupMenu imagingToolsPopupMenu;
        private BarCheckItem imageFromFileButtonItem;
        private BarEditItem lineWidthBarEditItem;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarButtonItem backgroundDropDownButton;
        private GalleryDropDown backgroundGalleryDropDown;
        private RibbonPageGroup ribbonPageGroup4;
        private BarButtonItem liveLinkDropdownButton;
        private BarButtonItem AddDataSourceButton;
        private PopupMenu addDataSourcePopupMenu;
        private BarButtonItem PreviewTemplateButtonItem;
        private BarButtonItem dataFieldButtonItem;
        private BarButtonItem compoundDataFieldButton;
        private BarButtonItem showSettingsButtonItem;
        private BarButtonItem saveButtonItem;
        private AsDesignControl asDesignControl1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem PrintTemplateButton;
        /// <summary>
        /// Starts as an empty array so that anything looping over it before the constructor assigns
        /// the real list meets zero items rather than null.
        /// </summary>
        private BarItem[] relatedToolItems = new BarItem[0];
        /// <summary>
        /// Also starts empty, so loops over it do nothing until it is given items.
        /// </summary>
        private BarItem[] relatedLineWidthItems = new BarItem[0];
        /// <summary>
        /// Starts empty for the same reason as the two arrays above.
        /// </summary>
        private BarItem[] relatedCardSizeItems = new BarItem[0];
        private BarButtonItem alignLeftsButtonItem;
        private BarButtonItem alignRightsButtonItem;
        private BarButtonItem alignTopsButtonItem;
        private BarButtonItem alignBottomsButtonItem;
        private BarButtonItem alignMiddlesButtonItem;
        private BarButtonItem alignCenterButtonItem;
        private BarButtonItem centerHorizontallyButtonItem;
        private BarButtonItem centerVerticallyButtonItem;
        private BarButtonGroup centeringButtonGroup;
        private BarStaticItem centeringStaticText;
        private BarButtonGroup alignmentButtonGroup;
        private BarStaticItem alignmentStaticText;
        private BarButtonGroup barButtonGroup2;
        private BarButtonGroup barButtonGroup4;
        private BarListItem viewUnitListItem;
        private BarButtonGroup barButtonGroup1;
        private BarStaticItem viewUnitStaticText;
        private RibbonPageGroup zoomPageGroup;
        private BarButtonGroup barButtonGroup5;
        private BarStaticItem barStaticItem1;
        private BarButtonGroup leftStatusBarButtonGroup;
        private BarButtonItem cardDualSidedBarButton;
        private RibbonPageGroup cardSizePageGroup;
        private BarButtonItem cardSizeCR80Button;
        private BarButtonItem cardSizeCR79Button;
        private BarButtonItem cardSizeCustomButton;
        private BarButtonItem savAsButtonItem;
        private BarButtonGroup barButtonGroup6;
        private BarStaticItem barStaticItem2;
        private BarButtonItem selectAllButtonItem;
        private BarButtonItem barButtonItem5;
        private BarButtonItem importButton;
        private BarButtonItem importDropdownButton;
        private BarButtonItem importAsureID5XDataButton;
        private PopupMenu importPopupMenu;
        private BarButtonItem importTemplateFromFileButton;
        private BarButtonItem exportTemplateToFileButton;
        private BarButtonItem manageTemplatesButton;
        private BarButtonGroup barButtonGroup7;
        private BarStaticItem snapSizeStaticItem;
        private BarButtonItem snapSizeDropdown;
        private PopupMenu snapSizePopupMenu;
        private BarButtonItem templateBindButton;
        private RibbonPageGroup ribbonPageGroup3;
        private BarButtonItem barButtonItem4;
        private BarButtonItem templateUnbindButton;
        private BarButtonItem closetemplateButtonItem;
        private BarButtonItem dataViewDropdownButton;
        private PopupMenu dataViewPopupMenu;
        private BarButtonItem LinkDataViewButton;
        private BarButtonItem CreateADataViewButton;
        private BarButtonItem LinkViewToTemplateButton;
        private BarButtonItem EditDataViewButton;
        private BarButtonItem RemoveDataViewButton;
        private PopupMenu linkedDataViewPopupMenu;
        private BarButtonItem previewModeButtonItem;
        private BarButtonItem ImportSwiftIdButton;
        private PopupMenu popupMenu1;
        private PopupMenu popupMenu2;
        private BarButtonItem launchApplicationButton;
        private RibbonPageGroup LaunchApplication;
        private BarButtonItem laserFeedCardButton;
        private BarButtonItem laserRotateCardButton;
        private BarButtonItem laserEjectCardButton;
        private BarButtonItem feedCardLaserButtonItem;
        private BarButtonItem laserEngraveButton;
        private BarButtonItem resetLaserButton;
        private BarButtonItem manageLaserPensButton;
        private BarButtonItem laserCaptureImageButton;
        private PopupMenu iDirectorPopupMenu;
        private BarButtonItem LinkToTemplateDataSourceButton;
        private BarButtonItem chipButtonItem;
        private BarButtonItem cardMirrorFrontBack;
        private BarButtonItem insertFingerprintButtonItem;
        private BarButtonItem insertPhotoFieldButton;
        private RibbonPageGroup ribbonPageGroup5;
        /// <summary>
        /// Backing field for ViewRibbonButtonSettings; it stays null until that property is first
        /// read.
        /// </summary>
        private ViewModeSettings m_viewRibbonButtonSettings;
        private List<string> m_lstLayerStrings = new List<string>();
        private List<BarButtonItem> m_technologyButtons = new List<BarButtonItem>();
        /// <summary>
        /// Created with the form; the constructor docks it to fill the application menu's right
        /// pane, and LoadRecentItems fills it.
        /// </summary>
        private OpenRecentControl m_openRecentControl = new OpenRecentControl();
        private bool m_rulerAndGridInitialized;
        private bool m_templatePreviouslySelected;
        /// <summary>
        /// Becomes true only when the registry value read in the constructor equals 1; otherwise it
        /// keeps the default false.
        /// </summary>
        private bool m_legacyBindMode;
        private AsureID.Common.Controls.ProgressBarForm m_progressDialog;

        /// <summary>
        /// Setup order matters: database location first, then designer-built controls, then list
        /// contents and defaults, then event wiring, then the technology menus and the registry
        /// check.
        /// </summary>
        public CardDesignApplet()
        {
            // When DesignMode reports true the constructor returns at once, so the form gets no
            // InitializeComponent call, no event wiring and no database or registry access.
            if (base.DesignMode)
            {
                return;
            }
            // Points the SQLite configuration at the work-order database path before any controls
            // are built or any data is read.
            SQLiteDbConfiguration.SetDbLocation(SQLiteWorkOrderManager.DATABASE_FULL_PATH);
            this.InitializeComponent();
            // Collects the select tool with every drawing-tool and insert button in one array:
            // text, data and compound fields, rich text, line, polygon, ellipse, rectangle, image,
            // photo, signature, fingerprint and barcode.
            this.relatedToolItems = new BarItem[] { 
                this.selectToolButtonItem, this.textToolButtonItem, this.dataFieldButtonItem, this.compoundDataFieldButton, this.insertRichTextButton, this.lineToolButtonItem, this.insertLineButton, this.polyToolButtonItem, this.insertPolyButton, this.ellipsetoolButtonItem,
                this.insertEllipseButton, this.rectToolButtonItem, this.insertRectangleButton, this.insertImageFromFileButton, this.imageFromFileButtonItem, this.insertPhotoFieldButton, this.insertSignatureButton, this.insertFingerprintButtonItem, this.insertBarcodeButton
             };
            (this.lineWidthBarEditItem.Edit as RepositoryItemComboBox).Items.AddRange(new object[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            // The combo box has just been filled with the widths 0 through 10 as ints; 1 is chosen
            // as the starting width, as an int so it matches those items.
            this.lineWidthBarEditItem.EditValue = 1;
            // Inserted at index 0 so the fit-card-in-view entry comes before any zoom entries the
            // designer already placed in the list.
            this.zoomListItem.Strings.Insert(0, Resources.ZoomToFitCardInView);
            // Appends the five unit names in this fixed order, so each unit's position in the list
            // follows this sequence.
            this.viewUnitListItem.Strings.AddRange(new string[] { Resources.UnitInches, Resources.UnitMillimeters, Resources.UnitPixel, Resources.UnitPoint, Resources.UnitDocument });
            // The ruler starts in inches, and the grid interval is the small tick-mark interval
            // that the unit dictionary holds for inches.
            this.SetRulerAndGridSettings(GraphicsUnit.Inch, RulerInfo.RulerUnitDictionary[GraphicsUnit.Inch].SmallTickMarkInterval);
            // This is a static event, so the handler runs for template accesses raised anywhere in
            // the process, not only by this form.
            TemplateManager.TemplateAccessed += new EventHandler<TemplateAccessedEventArgs>(this.TemplateManager_FileAccessed);
            // The application menu gets a new container for its right pane, and the
            // recent-templates control is placed in it, docked to fill the whole pane.
            this.applicationMenu1.RightPaneControlContainer = new PopupControlContainer();
            this.applicationMenu1.RightPaneControlContainer.Controls.Add(this.m_openRecentControl);
            this.m_openRecentControl.Dock = DockStyle.Fill;
            // Starting colors: black stroke and text, with a transparent fill.
            this.strokeColorEditItem.EditValue = Color.Black;
            this.fillColorEditItem.EditValue = Color.Transparent;
            this.textColorEditItem.EditValue = Color.Black;
            // Keyboard shortcuts registered with the ribbon's bar manager are sent to this form's
            // handler.
            base.Ribbon.Manager.ShortcutItemClick += new ShortcutItemClickEventHandler(this.Manager_ShortcutItemClick);
            // Gives the design control a back-reference to this form through the ITemplate
            // interface.
            this.asDesignControl1.CardTemplate = this;
            this.asDesignControl1.IClassSeDataManager = new iClassSeDataManager();
            // From here on, notifications from the design control are routed to handlers on this
            // form so the ribbon can follow changes to objects, sides, size, orientation,
            // mirroring, data views and the settings window.
            this.asDesignControl1.ObjectModified += new EventHandler<ObjectModifiedEventArgs>(this.asDesignControl1_ObjectModified);
            this.asDesignControl1.ActiveCardSideChanged += new EventHandler<ActiveCardSideChangedEventArgs>(this.asDesignControl1_ActiveCardSideChanged);
            this.asDesignControl1.NumberOfSidesChanged += new EventHandler(this.asDesignControl1_NumberOfSidesChanged);
            this.asDesignControl1.CardDesignViewChanged += new EventHandler(this.asDesignControl1_CardDesignViewChanged);
            this.asDesignControl1.CardSizeChanged += new EventHandler(this.asDesignControl1_CardSizeChanged);
            this.asDesignControl1.CardOrientationChanged += new EventHandler(this.asDesignControl1_CardOrientationChanged);
            this.asDesignControl1.MirrorFrontToBackChanged += new EventHandler(this.asDesignControl1_MirrorFrontToBackChanged);
            this.asDesignControl1.ObjectInsertAbandoned += new EventHandler(this.asDesignControl1_ObjectInsertAbandoned);
            this.asDesignControl1.DataViewLinkChanged += new EventHandler<DataViewLinkChangedEventArgs>(this.asDesignControl1_DataViewLinkChanged);
            this.asDesignControl1.SettingsWindowVisibilityChanged += new EventHandler<DevExpress.XtraBars.Docking.VisibilityChangedEventArgs>(this.asDesignControl1_SettingsWindowVisibilityChanged);
            // Data source events come from the design control's DataSourceManager, not from the
            // control itself, so they have to be subscribed on that object.
            this.asDesignControl1.DataSourceManager.DataSourceAdded += new EventHandler<DataSourceEventArgs>(this.DataSourceManager_DataSourceAdded);
            this.asDesignControl1.DataSourceManager.DataSourceDefaultTableSet += new EventHandler<DataSourceEventArgs>(this.DataSourceManager_DataSourceDefaultTableSet);
            this.asDesignControl1.DataSourceManager.DataSourcesAndViewsCleared += new EventHandler(this.DataSourceManager_DataSourcesAndViewsCleared);
            this.asDesignControl1.DataSourceManager.DataSourceRemoved += new EventHandler<DataSourceEventArgs>(this.DataSourceManager_DataSourceRemoved);
            this.asDesignControl1.TechList.ListModified += new EventHandler(this.TechList_ListModified);
            // Card-modified and undo/redo status events come from the action handler that records
            // edits.
            this.asDesignControl1.ActionHandler.CardModified += new EventHandler<CardModifiedEventArgs>(this.ActionHandler_CardModified);
            this.asDesignControl1.ActionHandler.UndoRedoStatusChanged += new EventHandler<UndoRedoStatusChangeEventArgs>(this.ActionHandler_UndoRedoStatusChanged);
            // The front and back sides share the same mouse-move, view-property and background
            // handlers, so each handler has to tell the sides apart from its sender or arguments.
            this.asDesignControl1.Sides[Side.Front].CardSideMouseMove += new MouseEventHandler(this.CardDesignApplet_MouseMove);
            this.asDesignControl1.Sides[Side.Back].CardSideMouseMove += new MouseEventHandler(this.CardDesignApplet_MouseMove);
            this.asDesignControl1.Sides[Side.Front].CardViewPropertiesChanged += new EventHandler<CardViewPropertiesEventArgs>(this.CardDesignApplet_CardViewPropertiesChanged);
            this.asDesignControl1.Sides[Side.Back].CardViewPropertiesChanged += new EventHandler<CardViewPropertiesEventArgs>(this.CardDesignApplet_CardViewPropertiesChanged);
            this.asDesignControl1.Sides[Side.Front].BackgroundModified += new EventHandler<BackgroundModifiedEventArgs>(this.CardDesignApplet_BackgroundModified);
            this.asDesignControl1.Sides[Side.Back].BackgroundModified += new EventHandler<BackgroundModifiedEventArgs>(this.CardDesignApplet_BackgroundModified);
            // Called only after both sides' BackgroundModified events are wired, so the dropdown
            // reflects the starting backgrounds and later changes go through the handler.
            UpdateBackgroundDropdown();
            // These three formats are static on AsDesignControl, so every design control instance
            // shares them; each is loaded from settings under its own key.
            AsDesignControl.DefaultDataFieldFormat = SettingsUtils.LoadDefaultFieldFormattingFromSettings(this, "DefaultDataFieldFormat");
            AsDesignControl.DefaultTextLabelFormat = SettingsUtils.LoadDefaultFieldFormattingFromSettings(this, "DefaultTextLabelFormat");
            AsDesignControl.DefaultCompoundFieldFormat = SettingsUtils.LoadDefaultFieldFormattingFromSettings(this, "DefaultCompoundFieldFormat");
            // The image format, unlike the three formats above, is set on this one design control
            // instance.
            this.asDesignControl1.DefaultImageFormat = SettingsUtils.LoadDefaultImageFormatFromSettings();
            // A check-style parent button is created with the device submenu as its dropdown and
            // is added to the technology menu before any other entry.
            BarButtonItem item = new BarButtonItem(base.Ribbon.Manager, "iDirector (ELBETO TORTENIX 5x21/5x25)")
            {
                ButtonStyle = BarButtonStyle.Check,
                DropDownControl = this.iDirectorPopupMenu
            };
            this.technologyPopupMenu.AddItem(item);
            // Iterates over a copy of the static device list, so a change to that list during the
            // loop cannot invalidate the enumerator; each device gets its own button in the
            // submenu.
            foreach (var info in new List<TechnologyDeviceInfo>(TemplateIDirectorTechnology.DeviceInfoList))
            {
                this.iDirectorPopupMenu.AddItem(this.CreateTechnologyButton(info));
            }
            // Three more technologies are added as top-level entries, in this order, after the
            // submenu parent.
            this.technologyPopupMenu.AddItem(this.CreateTechnologyButton(TemplateMiniTechnology.MiniTechnologyDeviceInfo));
            // The ISE device info is requested with false as its argument.
            this.technologyPopupMenu.AddItem(this.CreateTechnologyButton(TemplateIseTechnology.GetTemplateIseDeviceInfo(false)));
            this.technologyPopupMenu.AddItem(this.CreateTechnologyButton(TemplateCommandLineTechnology.CommandLineDeviceInfo));
            // Another static event; image format changes made through SettingsUtils reach this
            // form.
            SettingsUtils.ImageFormatChanged += new EventHandler<ImageFormatChangedEventArgs>(this.ImageFormatChanged);
            // Registry.GetValue returns the default 0 when the value is absent and null when the
            // key itself is missing; both leave legacy mode off.
            var val = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\ELBETO Global\Asure ID", "LegacyTemplateBinding", 0);
            if (val != null && (int)val == 1)
            {
                this.m_legacyBindMode = true;
                this.templateUnbindButton.Visibility = BarItemVisibility.Always; // Show the Unbind button for legacy mode
            }
        }

        /// <summary>
        /// Stored in the parent form's Globals dictionary under "ActiveTemplate", so the name is
        /// shared with whatever else reads those globals.
        /// </summary>
        public string ActiveTemplate
        {
            get
            {
                // The "as string" cast yields null when the stored object is null or is not a
                // string.
                return AppletParentForm.Globals["ActiveTemplate"] as string;
            }
            set
            {
                // The name is written first and the caption is then rebuilt from it and the applet
                // name, so the title bar always matches the value just set.
                AppletParentForm.Globals["ActiveTemplate"] = value;
                AppletParentForm.Text = ELBETO.AsureID.Common.Global.CreateAsureIDTitleBarCaption(value, this.AppletName);
            }
        }

        /// <summary>
        /// Read-only shortcut to the side that the design control currently reports as active.
        /// </summary>
        private AsCardSideControl ActiveCardSide
        {
            get
            {
                return this.asDesignControl1.ActiveCardSide;
            }
        }

        /// <summary>
        /// Creates the settings object on first read and then returns the same instance, so callers
        /// never get null.
        /// </summary>
        public ViewModeSettings ViewRibbonButtonSettings
        {
            get
            {
                if (this.m_viewRibbonButtonSettings == null)
                {
                    this.m_viewRibbonButtonSettings = new ViewModeSettings();
                }
                return this.m_viewRibbonButtonSettings;
            }
        }

        /// <summary>
        /// Fills the recent-templates control from the stored "RecentItemsCardDesign" string,
        /// passing along the names of templates that currently exist.
        /// </summary>
        public void LoadRecentItems()
        {
            // Once the control holds any recent documents, later calls return at once, so the list
            // is loaded only once per form.
            if (this.m_openRecentControl.RecentDocuments.Count != 0)
            {
                return;
            }
            string recentItemsString = DA.Config.GetStringValue("RecentItemsCardDesign");
            List<string> templateNameList;
            // At the license level named CMS, template names come from a remote list, with ".xtp"
            // removed from each one, for example "Badge.xtp" becomes "Badge".
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CMS)
            {
                templateNameList = new List<string>();
                ActivIdentity.CMSAccess.GetTemplateList().ForEach((s) =>
                {
                    // Replace removes every ".xtp" in the string, not only a trailing one.
                    templateNameList.Add(s.Replace(".xtp", string.Empty));
                });
            }
            else
            {
                // Otherwise the names come from the local template table, and the list is sized up
                // front to the number of templates.
                var templates = DA.Template.GetList();
                templateNameList = new List<string>(templates.Count);
                foreach (var template in templates)
                {
                    templateNameList.Add(template.Name);
                }
            }

            // The name list is built even when the stored string is empty or missing; in that case
            // nothing is loaded and the list is discarded.
            if (!string.IsNullOrEmpty(recentItemsString))
            {
                // The stored string is turned into ASCII bytes for the control's stream-based
                // Load, so any non-ASCII characters reach it as '?'.
                using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(recentItemsString)))
                {
                    this.m_openRecentControl.Load(stream, templateNameList);
                }
            }

        }
    }
}
