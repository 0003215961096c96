/*
 * Runs the data-entry screen inside a ribbon shell form. The constructor wires the entry control's
 * events and the printing manager's batch events, and it groups the view buttons into arrays.
 * AppletLoad sets up the capture libraries and restores the default grid and layout view.
 * AppletSelectionNotification runs each time the applet is shown or hidden. The active template
 * name is kept twice: in a private field, and in the parent form's shared Globals dictionary under
 * "ActiveTemplate", where other applets can read it. Ribbon buttons are enabled by walking every
 * page except View and handling each group, with the import group also limited by license level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Layout;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.DataEntry.Control;
using ELBETO.AsureID.DataEntry.Properties;
using ELBETO.AsureID.DataImportWizard;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.Template;
using ELBETO.ImageCapture;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// Applet that allows entry of data
    /// </summary>
    public partial class DataEntryApplet : RibbonAppletForm
    {
        /// <summary>
        /// This applet's own copy of the template name. It starts empty rather than null, so the
        /// Equals(string.Empty) checks in AppletSelectionNotification work before any template has
        /// been opened.
        /// </summary>
        private string m_appletActiveTemplate = string.Empty;

        // Just a character that will never naturally found in ELBETO data (unlike a space) 
        private const string m_spaceToken = "_";

        /// <summary>
        /// Exposes the active template to other applets
        /// </summary>
        internal string ActiveTemplate
        {
            // Reads the shared value that other applets also write. The "as" cast yields null when
            // the stored object is not a string.
            get { return AppletParentForm.Globals["ActiveTemplate"] as string; }
            set
            {
                // Stores the name where other applets can see it, then rebuilds the window title
                // from the template name and the applet name, so the title always follows the
                // template.
                AppletParentForm.Globals["ActiveTemplate"] = value;
                AppletParentForm.Text = Global.CreateAsureIDTitleBarCaption(value, Resources.AppletName);
            }
        }

        /// <summary>
        /// The setter updates the private field first and then the shared property, which also
        /// refreshes the title. The getter returns only the private copy, which can differ from
        /// Globals after another applet changes the shared value; AppletSelectionNotification
        /// relies on that difference.
        /// </summary>
        private string AppletActiveTemplate
        {
            get { return m_appletActiveTemplate; }

            set
            {
                this.m_appletActiveTemplate = value;
                this.ActiveTemplate = value;
            }
        }

        /// <summary>
        /// Data entry authorization level of the logged in user
        /// </summary>
        private DataEntryAuthLevel CurrentUserAuthLevel
        {
            get
            {
                if (AppletParentForm.Globals.ContainsKey("CurrentUser"))
                {
                    // The cast through int maps the user's stored level onto this applet's enum by
                    // numeric value, so a stored 2 becomes whichever DataEntryAuthLevel member has
                    // the value 2.
                    return (DataEntryAuthLevel)(int)((User)AppletParentForm.Globals["CurrentUser"]).DataEntryAuthLevel;
                }

                // With no user in Globals, the result is the enum's zero value.
                return default(DataEntryAuthLevel);
            }
        }

        /// <summary>
        /// These three arrays start empty rather than null and are filled in the constructor. They
        /// hold the record/table toggle, the six layout styles, and the data/template mode buttons.
        /// </summary>
        private BarItem[] relatedViewBarItems = new BarItem[0];
        private BarItem[] relatedRecordViewBarItems = new BarItem[0];
        private BarItem[] relatedDataModeBarItems = new BarItem[0];

        /// <summary>
        /// Shows the recent templates. The constructor places it in the application menu's right
        /// pane, and AppletLoad subscribes to its item clicks.
        /// </summary>
        private OpenRecentControl m_openRecentControl = new OpenRecentControl();

        #region Photo Capture data stuff

        private IMultiDeviceImageCaptureLib m_photoCaptureLib;
        private string m_defaultPhotoDeviceString = "";

        #endregion

        #region Signature Capture Stuff
        private IImageCaptureLib m_signatureCaptureLib;
        #endregion

        #region Fingerprint Capture
        private IFingerprintCaptureLib m_fingerprintLib;
        private TwainLib m_twainLib;
        private WIALib m_wiaLib;
        private DXWebCamCaptureLib m_DXWebCamLib;
        /// <summary>
        /// Every library in this list is also cast to IMultiDeviceImageCaptureLib when the options
        /// dialog is built. Each entry must therefore implement that interface as well, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private List<IFingerprintCaptureLib> m_availableFingerprintLibs = new List<IFingerprintCaptureLib>();
        #endregion
        private GlobalFindDialog globalFindDlg;
        private bool m_templatePreviouslySelected;
        private bool m_backgroundPersonalizationInProgress;
        bool m_templateHasImageFields = false;
        bool m_TemplateHasiDirectorField = false;

        public event EventHandler BackgroundPrintingStartingEvent;

        public event EventHandler BackgroundPrintingFinishedEvent;

        private BatchPrintingForm _batchPrintingForm;

        private ToolTip m_addFirstRecordHint;

        #region Controls

        private IContainer components;
        private AsEntryControl dataEntryControl;
        private RibbonPageGroup ribbonGroupView;
        private RibbonPageGroup ribbonGroupRecords;
        private RibbonPageGroup ribbonGroupFind;
        private RibbonPageGroup ribbonGroupClipboard;
        private RibbonPage ribbonPageDatabase;
        private RibbonPageGroup ribbonGroupImport;
        private RibbonPageGroup ribbonGroupDatabaseRecords;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private BarButtonItem barButtonSave;
        private BarButtonItem barButtonDelete;
        private BarButtonItem barButtonArchiveAll;
        private BarButtonItem barButtonViewTable;
        private BarButtonItem barButtonViewRecord;
        private BarButtonItem barButtonFind;
        private BarButtonItem barButtonReplace;
        private BarButtonItem barButtonSelectRecord;
        private BarButtonItem barButtonSelectAll;
        private BarButtonItem barButtonCut;
        private BarButtonItem barButtonCopy;
        private BarButtonItem barButtonPaste;
        private BarButtonItem barButtonFilter;
        private BarButtonItem barButtonCapturePhoto;
        private BarButtonItem barButtonLoadPhotoFile;
        private BarButtonItem barButtonCaptureSignature;
        private BarButtonItem barButtonLoadSignatureFile;
        private BarButtonItem barButtonCaptureBiometrics;
        private BarButtonItem barButtonImportSasi;
        private BarButtonItem barButtonImportWizard;
        private BarButtonItem barButtonExportSasi;
        private BarButtonItem barButtonExportWizard;
        private BarButtonItem barButtonRefresh;
        private RibbonPageGroup ribbonGroupSelect;
        private BarButtonItem barButtonAdd;
        private RibbonPage ribbonPageView;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private BarEditItem barEditItem1;
        private RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private BarButtonGroup statusBarViewGroup;
        private BarButtonItem barButtonCarousel;
        private BarButtonItem barButtonSingleColumn;
        private BarButtonItem barButtonMultipleColumns;
        private BarButtonItem barButtonSingleRecord;
        private BarButtonItem barButtonSingleRow;
        private BarButtonItem barButtonMultipleRows;
        private RibbonPageGroup ribbonGroupRecordViews;
        private BarButtonItem barButtonPrintCard;
        private BarButtonItem barButtonPrintSheet;
        private BarButtonItem barButtonPreviewCard;
        private BarButtonItem barButtonPreviewSheet;
        private BarButtonItem barButtonPreviewDossier;
        private PopupControlContainer popupControlContainer1;
        private ApplicationMenu applicationMenu1;
        private BarButtonItem barButtonOpenTemplate;
        private BarButtonItem dropDownButtonPrint;
        private PopupMenu popupMenuPreview;
        private BarButtonItem previewSubButtonItem;
        private BarButtonItem dropDownButtonPreview;
        private PopupMenu popupMenuPrint;
        private BarButtonItem printSubButtonItem;
        private BarButtonItem barButtonCaptureDocumentScan;
        private BarButtonItem barButtonCustomize;
        private RibbonPageGroup ribbonGroupLayout;
        private RibbonPageGroup ribbonGroupAcquire;
        private BarButtonItem dropDownButtonCapture;
        private BarButtonItem dropDownButtonLoadFromFile;
        private PopupMenu popupMenuCapture;
        private PopupMenu popupMenuLoadFromFile;
        private BarButtonItem barButtonDeselectRecord;
        private BarButtonItem barButtonDeselectAll;
        private LabelControl lblOpenTemplateMessage;
        private BarButtonItem barButtonPreviewTemplateData;
        private BarButtonItem barButtonPrintTemplateData;
        private BarButtonItem barButtonPrintDossier;
        private BarButtonItem barButtonSheetPrintSettings;
        private BarButtonItem barButtonArchiveSelected;
        private BarButtonItem barButtonArchive;
        private BarButtonItem dropDownbarButtonArchive;
        private PopupMenu popupMenuArchive;
        private BarButtonItem barButtonEncodeCard;
        private BarButtonItem barButtonAddBatch;
        private BarButtonItem barButtonRestore;
        private BarButtonItem barButtonQuickPrint;
        private BarButtonItem barButtonVoid;
        private BarButtonItem barButtonQuickFilter;
        private BarButtonItem barButtonGlobalFind;
        private BarButtonItem barButtonOpenDataView;
        private BarButtonItem barButtonShowFilter;
        private BarButtonItem barButtonDataView;
        private BarButtonItem barButtonTemplateView;
        private RibbonPageGroup ribbonGroupDataMode;
        private BarButtonGroup statusBarDataGroup;
        private BarStaticItem barStaticTotalRecords;
        private BarButtonItem barButtonExportAll;
        private PopupMenu popupMenuExport;
        private BarButtonItem barButtonExportCurrent;
        private BarButtonItem barButtonExportSelected;
        private BarButtonItem barButtonFitGridToView;
        private BarButtonItem barButtonResetLayout;
        private BarButtonItem barButtonPanMode;
        private RibbonPage advancedRibbonPage;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarButtonItem btnQuickFilterCustomization;
        private BarButtonItem standaloneEncodingButtonItem;
        private BarButtonItem readBackButtonItem;
        private BarButtonItem cardInfoButtonItem;
        private RibbonPageGroup encodingPageGroup;
        private BarButtonItem standAloneLaserWriterBarButtonItem;
        private BarButtonItem barButtonItem1;
        private BarSubItem barSubItem1;
        private BarStaticItem Button;
        private RepositoryItemFontEdit repositoryItemFontEdit2;
        private RepositoryItemFontEdit repositoryItemFontEdit1;
        private RepositoryItemTrackBar repositoryItemTrackBar1;
        private RepositoryItemRangeTrackBar repositoryItemRangeTrackBar1;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private BarStaticItem barStaticItem1;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private BarStaticItem staticFont;
        private BarButtonItem barFont;
        private PopupMenu popupFontSize;
        private BarButtonItem barButtonItem4;
        private RibbonPageGroup Font;
        private PopupMenu fontFamiyPopUp;
        private BarEditItem fontSize;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarEditItem fontType;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private BarButtonItem barButtonSelectRecordRange;
        private BarButtonItem exportSelectedRecordsButton;
        private RibbonPageGroup databaseStatusRibbonGroup;
        private BarButtonItem barButtonDbStatus;
        private BarButtonItem barButtonPrintingNonBlocking;
        private BarButtonGroup statusBarPrintingGroup;

        #endregion

        /// <summary>
        /// C'TOR
        /// </summary>
        public DataEntryApplet()
        {
            // Must run first, because the designer code creates dataEntryControl, the buttons and
            // the menus that the lines below subscribe to and put into arrays.
            InitializeComponent();

            dataEntryControl.DataModeChanged += new EventHandler<DataModeChangeEventArgs>(dataEntryControl_DataModeChanged);
            dataEntryControl.entryControlEvents += dataEntryControl_localEvents;
            dataEntryControl.recordCountNotificationEvents += this.totalRecords_Notification;
            dataEntryControl.Cp1000StandardKeyCheckEvent += new EventHandler(this.CheckForAndSyncElbetoKeysForCP1000);

            // Subscribes to the printing manager's batch start and finish notifications.
            CardPrintingManager.BatchPrintingStartingEvent += CardPrintingManager_BatchPrintingStartingEvent;
            CardPrintingManager.BatchPrintingFinishedEvent += CardPrintingManager_BatchPrintingFinishedEvent;

            // The arrays are built only now, because the button fields are null until
            // InitializeComponent has run.
            this.relatedViewBarItems = new BarItem[] { this.barButtonViewRecord, this.barButtonViewTable };
            this.relatedRecordViewBarItems = new BarItem[] { this.barButtonCarousel, this.barButtonMultipleColumns, this.barButtonMultipleRows, this.barButtonSingleColumn, this.barButtonSingleRow, this.barButtonSingleRecord };
            this.relatedDataModeBarItems = new BarItem[] { barButtonDataView, barButtonTemplateView };

            // Gives the application menu a new right-pane container and docks the recent-items
            // control to fill it.
            this.applicationMenu1.RightPaneControlContainer = new PopupControlContainer();
            this.applicationMenu1.RightPaneControlContainer.Controls.Add(m_openRecentControl);
            this.m_openRecentControl.Dock = DockStyle.Fill;

            // Hides the whole advanced page when the global laser flag is set.
            if (Global.LASER_FUNCTIONALITY_DISABLED == true)
            {
                advancedRibbonPage.Visible = false;
            }

            try
            {
                // A native data source is created only to read its provider type. The database
                // status group stays visible only for SQLite.
                if (AppData.DA.CreateNativeDataSource().ProviderType != DataSource.ProviderTypeEnum.Sqlite)
                {
                    this.databaseStatusRibbonGroup.Visible = false;
                }
            }
            catch (Exception exception)
            {
                // If creating the data source throws, the error is logged, the status group keeps
                // its designer visibility, and construction carries on.
                Logging.Instance.LogException(this, TraceEventType.Error, exception);
            }
        }

        #region Implementations of RibbonAppletForm abstract methods

        public override void AppletLoad()
        {
            // The capture libraries are initialised before the three device-info refreshes that
            // follow.
            this.InitializePhotoLibs();

            this.UpdatePhotoDeviceInfo();
            this.UpdateSignatureDeviceInfo();
            this.UpdateFingerprintDeviceInfo();
            
            this.m_openRecentControl.RecentItemClicked += new EventHandler<RecentItemClickedEventArgs>(m_openRecentControl_RecentItemClicked);
            // A configuration boolean chooses between grid view and record view at startup.
            this.SetViewMode(AppData.DA.Config.GetBoolValue("DataEntryDefaultToGridView"));

            // A null or empty setting skips the switch and leaves the layout as the designer set
            // it.
            string layoutView = AppData.DA.Config.GetStringValue("DataEntryDefaultLayoutView");
            
            if(!string.IsNullOrEmpty(layoutView))
            {
                // Enum.Parse accepts a member name such as "Carousel", or its numeric text, and
                // throws ArgumentException for anything else. Restoring through PerformClick runs
                // the same click handler as a user click, so the button state and the layout stay
                // in step.
                switch((LayoutViewMode) Enum.Parse(typeof(LayoutViewMode), layoutView))
                {
                    case LayoutViewMode.Carousel:
                        this.barButtonCarousel.PerformClick();
                        break;
                    case LayoutViewMode.Column:
                        this.barButtonSingleColumn.PerformClick();
                        break;
                    case LayoutViewMode.MultiColumn:
                        this.barButtonMultipleColumns.PerformClick();
                        break;
                    case LayoutViewMode.MultiRow:
                        this.barButtonMultipleRows.PerformClick();
                        break;
                    case LayoutViewMode.Row:
                        this.barButtonSingleRow.PerformClick();
                        break;
                    case LayoutViewMode.SingleRecord:
                        this.barButtonSingleRecord.PerformClick();
                        break;
                }
            }

            // Commit user entered text manually.
            this.ribbon.ItemPress += new ItemClickEventHandler(ribbon_ItemPress);

        }

        /// <summary>
        /// A ribbon item is pressed before its click is handled. Flushing the cell under edit here
        /// lets commands such as save or print see text the user has typed but not yet committed.
        /// </summary>
        private void ribbon_ItemPress(object sender, ItemClickEventArgs e)
        {
            this.dataEntryControl.UpdateCurrentCell();
        }

        public override void AppletSelectionNotification(bool selected)
        {
             // Everything in this branch runs on every selection, not only on the first one.
             if (selected == true)
            {
                // Set the database connection path the same as the Work Order Manager dbConfig.
                UniversalProgrammer.Base.SQLiteDbConfiguration.SetDbLocation(UniversalProgrammer.DataManager.SQLiteWorkOrderManager.DATABASE_FULL_PATH);
                
                // The user is copied from Globals on each selection, so a change of login since
                // the last visit is picked up.
                this.dataEntryControl.LoggedInUser = (User)this.AppletParentForm.Globals["CurrentUser"];
                LoadRecentItems();
                
                // Buttons outside the View page are enabled only when this applet already has a
                // template. The data mode group is then disabled regardless.
                this.EnableAllRibbonButtons(!this.m_appletActiveTemplate.Equals(string.Empty));
                this.EnablePageGroupButtons(ribbonGroupDataMode, false);
                
                // The template is resolved in order: the configured default template, then the
                // shared name (possibly set by another applet), then the private copy, else none.
                // For example, if another applet opened "A" while this one last had "B", Globals
                // holds "A", so "A" is loaded.
                if (!this.LoadDefaultTemplate())
                {
                    if (!this.ActiveTemplate.Equals(string.Empty))
                    {
                        this.UpdateActiveTemplate(ActiveTemplate);
                    }
                    else if (!this.AppletActiveTemplate.Equals(string.Empty))
                    {
                        // Writing through the shared property puts the private copy back into
                        // Globals and the title. The private field is unchanged.
                        this.ActiveTemplate = AppletActiveTemplate;
                    }
                    else
                    {
                        // With no template anywhere, the control is cleared and the template menu
                        // options are updated for an empty name.
                        dataEntryControl.CurrentTemplate = null;
                        UpdateTemplateMenuOptions(string.Empty);
                    }
                }

                // The "open a template" hint appears, and the record-count caption is blanked,
                // only when no template is active.
                lblOpenTemplateMessage.Visible = ActiveTemplate.Equals(String.Empty);
                barStaticTotalRecords.Caption = ActiveTemplate.Equals(String.Empty) ? String.Empty : barStaticTotalRecords.Caption;
                this.AppletParentForm.Ribbon.Refresh();
                this.AppletParentForm.StatusBar.Refresh();
                // The title is rebuilt here because some branches above never call the
                // ActiveTemplate setter.
                AppletParentForm.Text = Global.CreateAsureIDTitleBarCaption(ActiveTemplate, Resources.AppletName);

                //The iClass SE Data manager uses the 32 site credential
                //key not found in all places in Softkey files irrespective of Technology.
                //Hence the need for this dependency injection
                dataEntryControl.IClassSeDataManager = new iClassSeDataManager();
                
                // When this Applet is selected, we need to authenticate the user
                // to the mixed format vdp system. If the user doesn't have a an
                // encoding vdp field, nothing should happen.
                UniversalProgrammer.Base.UserAuthentication.AuthenticateAsureIdUser(
                    dataEntryControl.LoggedInUser.UserID, dataEntryControl.LoggedInUser.Password,
                    dataEntryControl.LoggedInUser.iClassSeAuthLevel == 1); //Use 32 site credential for iClass SE

                // Setup the before closing delegate.
                AppletParentForm.BeforeAppletSelected += new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
                // The closing and applet-switch handlers are attached only while this applet is
                // shown.
                AppletParentForm.FormClosing += new FormClosingEventHandler(AppletParentForm_FormClosing);

                // The font settings and the dock layout are loaded after the template has been
                // resolved.
                LoadFontSizeAndFontFamily();
                LoadDataEntryDockInfo();
            }
             else
            {
                 // Remove the before closing delegate.
                 AppletParentForm.BeforeAppletSelected -= new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
                 // C# removes a delegate by matching target and method, so these new delegate
                 // instances detach the handlers added when the applet was selected.
                 AppletParentForm.FormClosing -= new FormClosingEventHandler(AppletParentForm_FormClosing);

             }
        }

        /// <summary>
        /// Load Dock setting
        /// </summary>
        void LoadDataEntryDockInfo()
        {
            // Passes the work on to the entry control, which owns the dock layout.
            dataEntryControl.LoadDataEntryDockInfo();
        }

       

        /// <summary>
        /// Grabs the gui for the settings
        /// </summary>
        /// <returns></returns>
        public override IOptionsDialogControl AppletGenerateOptionsDialogControl()
        {
            // A new options control is built on each call. The WIA, TWAIN and webcam libraries are
            // added only when they are not null, in that order.
            OptionsDevicesControl dlgCtrl = new OptionsDevicesControl(this.AppletParentForm);
            if (this.m_wiaLib != null) dlgCtrl.PhotoLibs.Add(this.m_wiaLib);
            if (this.m_twainLib != null) dlgCtrl.PhotoLibs.Add(this.m_twainLib);
            if (this.m_DXWebCamLib != null) dlgCtrl.PhotoLibs.Add(this.m_DXWebCamLib);

            foreach(IFingerprintCaptureLib lib in this.m_availableFingerprintLibs)
            {
                // Each fingerprint library goes into both the photo list and the fingerprint list,
                // so it is offered as an image source too.
                dlgCtrl.PhotoLibs.Add((IMultiDeviceImageCaptureLib)lib);
                dlgCtrl.FingerprintLibs.Add(lib);
            }

            // Only these two signature technologies are offered, whatever hardware is present.
            dlgCtrl.SignatureLibs.Add(ImageCaptureTechnologyType.GenericSignature);
            dlgCtrl.SignatureLibs.Add(ImageCaptureTechnologyType.WacomSignature);
            dlgCtrl.DeviceInfoUpdated += new EventHandler<EventArgs>(deviceControl_DeviceInfoUpdated);
            return dlgCtrl;
        }

        /// <summary>
        /// Loop through TemplateView Applet messages and handle accordingly
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="messageInfo"></param>
        public override void AppletProcessMessage(string messageName, params object[] messageInfo)
        {
        

            // "TemplateDeleted" carries the name at index 0. "TemplateRenamed" carries the old
            // name at 0 and the new name at 1. Any other message name is ignored, and the length
            // checks skip messages with too few arguments.
            if (messageName == "TemplateDeleted")
            {
                if (messageInfo != null && messageInfo.Length > 0)
                {
                    // The deleted template is removed from the recent list, the list is saved, and
                    // the current template is cleared without comparing names.
                    this.m_openRecentControl.RemoveRecentItem(new RecentDocument(messageInfo[0] as string));
                    this.SaveRecentItems();
                    this.dataEntryControl.CurrentTemplate = null;
                }
            }
            else if (messageName == "TemplateRenamed")
            {
                if (messageInfo != null && messageInfo.Length > 1)
                {
                    this.m_openRecentControl.RenameRecentItem(new RecentDocument(messageInfo[0] as string), new RecentDocument(messageInfo[1] as string));
                    this.SaveRecentItems();

                    // Only an open template with the old name is renamed. For example, renaming
                    // "Staff" to "Staff2" changes the open template only if it is "Staff".
                    if(this.dataEntryControl.CurrentTemplate != null && this.dataEntryControl.CurrentTemplate.TemplateName == (messageInfo[0] as string))
                    {
                        this.dataEntryControl.CurrentTemplate.TemplateName = messageInfo[1] as string;
                    }

                    // The shared name changes only when the key exists and holds the old name. The
                    // private copy is left as it is.
                    if (this.AppletParentForm.Globals.ContainsKey("ActiveTemplate") && (this.AppletParentForm.Globals["ActiveTemplate"] as string) == (messageInfo[0] as string))
                    {
                        this.AppletParentForm.Globals["ActiveTemplate"] = messageInfo[1] as string;
                    }
                  
                }
            }
        }
        #endregion

        #region dataEntryControl local event handling

        public override bool AppletKeyUp(KeyEventArgs e)
        {
            // The entry control handles the key, and its result is returned to the shell
            // unchanged.
            return this.dataEntryControl.ProcessKeyEvent(this, e);
        }

        #endregion

        //
        // Event Handlers (wire up events directly from the ribbon)
        //
        #region Ribbon control activation event wire-ups

        /// <summary>
        /// Function that Will be called before another applet is selected. Will check to make sure the user
        /// has saved any unsaved changes. This will also allow the cancel of an applet change ont the left banner.
        /// </summary>
        void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // Don't care if the user selects the same applet.
            if (e.Applet == this)
                return;

            // Only care about this window
            if (AppletParentForm.CurrentApplet != this)
                return;

            // Because of the two checks above, the prompt appears only when leaving this applet,
            // while it is current, for a different applet. A false answer cancels the switch, so
            // the user stays here.
            if (!PromptToSaveBeforeProceeding())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handler for the Enabling and Disabling all programming features
        /// </summary>
        /// <param name="enableFlag"></param>
        private void EnableAllRibbonButtons(bool enableFlag)
        {
            // Loop through the Pages
            foreach (RibbonPage currRibbonPage in this.ribbon.Pages)
            {
                // Do not hide these controls in the View tab
                if (!currRibbonPage.Equals(ribbonPageView))
                {
                    // Every group on every page except View gets the same flag.
                    foreach (RibbonPageGroup currRibbonGroup in currRibbonPage.Groups)
                    {
                        this.EnablePageGroupButtons(currRibbonGroup, enableFlag);
                    }
                }
            }

            // enable this group regardless
            EnablePageGroupButtons(this.databaseStatusRibbonGroup, true);

            // The license-based changes are applied after the blanket enabling and after the
            // database status group is forced on, so license rules win over the loop above.
            UpdateButtonsByLicenseLevel(enableFlag);
        }

        /// <summary>
        /// Handler for the Enabling and Disabling all programming features
        /// </summary>
        /// <param name="ribbonGroup"></param>
        /// <param name="enable"></param>
        private void EnablePageGroupButtons(RibbonPageGroup ribbonGroup, bool enable)
        {
            // The import group is switched on only if the license is above Standard. A true
            // request under a Standard license becomes false, and a false request stays false.
            if (ribbonGroup.Equals(this.ribbonGroupImport))
            {
                enable = enable && (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Standard);
            }

            // Loop through the items in the group
            foreach (BarItemLink currRibbonButton in ribbonGroup.ItemLinks)
            {
                // This sets Enabled on the shared item, not on the link. A BarItem linked in
                // several groups therefore keeps whichever value was set last.
                currRibbonButton.Item.Enabled = enable;
            }
        }

        #endregion
    }
}
