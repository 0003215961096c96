/*
 * Hosts the data-entry screen for card records: it opens a card template or a data view, gathers
 * the template's data containers, fills a DevExpress grid and layout view through PopulateControl,
 * and raises events so the host can enable or disable its commands. OpenTemplate and OpenDataView
 * follow the same order: show the wait cursor, load the template, reset the find/replace and
 * layout-loaded state, validate, collect data fields from the first card, populate, then report
 * flags computed from the template's data sources. Field helpers combine
 * CurrentTemplate.DataFieldManager with the logged-in user's access level to decide read-only,
 * mandatory, unique and live-link status. Lookups into the card database are serialized through
 * m_cardDatabaseLock, and the wait cursor is coordinated through ShowHourglass and
 * m_keepHourGlass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;

using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.FilterManager;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.DataEntry.Control.Properties;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.ImageCapture;
using ELBETO.ImageCaptureDialogs;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.DataEntry.Control
{
	public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
	{
		private const string _configKey = "DataEntryDockPanelProp";

		// Delete/Append Progress Windows
		private bool KEEP_HOURGLASS = true;
		/// <summary>
		/// Stays false and is passed as the keep flag when an operation ends, so that ShowHourglass
		/// call restores the default cursor and clears m_keepHourGlass.
		/// </summary>
		private bool DONE_HOURGLASS;
		/// <summary>
		/// Keep flag from the most recent ShowHourglass(true, ...) call; the one-argument overload
		/// passes it on, so a hide request made while it is true leaves the wait cursor showing.
		/// </summary>
		private bool m_keepHourGlass;
		private bool SHOWMESSAGE = true;
		private bool IN_SAVE;
		private bool IN_ADD;
		private int m_numRecordsToVoid;
		private bool m_addRecordsOverLimitError;
		private int m_numRecordsToAdd;
		private int m_curRecordAdding;
		private Stack<int> m_voidRecordStack = new Stack<int>();

		private const string m_selectColumnName = "Select";

		// Local Template
		private CardTemplate m_cardTemplate;

		// Local database
		private CardDatabase m_cardDatabase;
		private object m_currentKeyValueInViewer;
		/// <summary>
		/// Guards calls into CurrentDatabase, such as the void-bit lookup in IsRecordVoided.
		/// </summary>
		private object m_cardDatabaseLock = new object();

		// Local DataTable
		private DataTable m_dataTable;

		// Template DataFieldList
		private DataFieldList m_dataFieldList;

		private bool m_dataModified;
		private bool m_twoSided;

		// Global Find & Replace vars
		private int m_numberReplaced;
		private int m_numReadOnlySkipped;
		private bool m_replaceAllWrapped;
		/// <summary>
		/// Row indexes in this group use -1 to mean no row has been found or started yet.
		/// </summary>
		private int m_foundRow = -1;
		private int m_startRow = -1;
		private int m_startingGridPosition = -1;
		private bool m_findDlgWholeWordMatch;
		private bool m_findDlgUseWildcards;
		private string m_findDlgSearchText = string.Empty;
		private string m_findDlgSearchColumn = string.Empty;
		private string m_findDlgReplaceText = string.Empty;

		// Data Check Vars
		private bool m_hasMandatory;
		private bool m_hasUnique;
		private bool m_hasLiveLink;
		private bool m_hasMultiLiveLink;
		private bool m_hasSIFLiveLink;
		private bool m_hasReadOnlyDataSource;

		// Filter Manager DataView Template
		private bool m_refreshRecordsDisabled;
		private bool m_viaGlobalFind;
		private CardTemplate m_dataViewCardTemplate;
		private CardDatabase m_dataViewCardDatabase;
		private string m_currentKeyValue;
		private string m_startupKeyValue = string.Empty;
		private string m_DefaultHintFirst = string.Empty;
		private string m_DefaultHintLast = string.Empty;

		// Image Folder Datasource
		private string m_folderDataSourceFilename = string.Empty;

		// Layout ViewMode (need a unique member var for checking changes in LayoutView Setter
		// because the PanMode can also cause changes in the base.LayoutView.ViewMode
		private bool m_isLayoutLoaded;
		private bool m_isGridLayoutLoaded;

		private LayoutViewMode m_layoutView;
		private string m_dataViewTemplateName = string.Empty;
		/// <summary>
		/// -1 means no row is recorded.
		/// </summary>
		private int m_focusedRow = -1;
		private string m_lastDataViewFilter = string.Empty;
		private int m_viewIndexBeforeDelete = -1;

		private IMultiDeviceImageCaptureLib m_photoCaptureLib;
		private IImageCaptureLib m_signatureCaptureLib;
		private IFingerprintCaptureLib m_fingerprintCaptureLib;

		// add Wait Dlg
		private ProgressBarForm m_progressForm;

		private bool m_MidMouseDown;
		private Point m_MidMouseStartPoint;
		private int m_MidMouseRecordMoves;

		// used for not clear of the RepositoryItemImageEdit
		private bool m_newLayoutLoading;

		// used to see if someone has clicked on the void button
		// before trying to navigate
		private bool m_focusedRowVoided;
		private bool m_clearSelectedAfterVoid = true;
		private bool m_cachedRowVoided;
		private int m_cachedRowVoidCheckIndex = -1;

		// Mirror mode
		private bool m_mirrorFrontBack;

		// QuickFilter Customization
		private bool quickFilterCustomizationClicked = true;
		private int lastRowClicked = -1;

		private NavigatorButtonType navigatorButtonClicked;

		private bool IncorrectValueInsideRowCell;
		private List<string> mandatoryColumns = new List<string>();

		private System.ComponentModel.IContainer components;
		private GridControl gridControl1;
		private LayoutView layoutView1;
		private GridView gridView1;
		private DockManager dockManager1;
		private DockPanel dockPanel1;
		private ControlContainer dockPanel1_Container;
		private ImageCollection imageCollection1;
		private LabelControl lblEmptyGrid;
		private BarManager barManager1;
		private Bar bar3;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem barButtonCapturePhoto;
		private PopupMenu popupMenuPhoto;
		private BarButtonItem barButtonLoadFromFile;
		private BarButtonItem barButtonEditImage;
		private PopupMenu popupMenuSignature;
		private BarButtonItem barButtonCaptureSignature;
		private BarButtonItem barButtonLoadFromFile2;
		private BarButtonItem barButtonEditSignature;
		private LayoutViewCard layoutViewCard1;
		private System.Windows.Forms.Timer recordDeleteTimer;
		private System.Windows.Forms.Timer recordAddTimer;
		private System.Windows.Forms.Timer recordVoidTimer;
		private CardPreviewControl cardPreviewControl2;
		private PanelControl panelControl2;
		private PanelControl panelControl1;
		private CardPreviewControl cardPreviewControl1;
		private FilterManagerControl filterManagerControl1;
		private XtraTabControl xtraTabControl1;
		public XtraTabPage previewTabPage;
		private XtraTabPage filterTabPage;
		private BarButtonItem barButtonDeleteImage;
		private BarButtonItem barButtonDeleteSignature;
		private BarButtonItem barButtonSaveImageFile;
		private BarButtonItem barButtonSaveSignature;
		private BarEditItem barEditImageFolderDataSource;
		private RepositoryItemButtonEdit repositoryItemFolderDataSource;

		#region Constructor

		/// <summary>
		/// Keeps the First and Last navigator buttons' hints exactly as InitializeComponent created
		/// them, before any other code can change them.
		/// </summary>
		public AsEntryControl()
		{
			InitializeComponent();

			this.m_DefaultHintFirst = this.gridControl1.EmbeddedNavigator.Buttons.First.Hint;
			this.m_DefaultHintLast = this.gridControl1.EmbeddedNavigator.Buttons.Last.Hint;

			SetMainLayoutView();
			SetDataModified(false);
			// Starts false; OpenTemplate reports actionLiveLinkActive as the negation of this
			// flag.
			HasLiveLink = false;
		}
		#endregion

        public event EventHandler<LayoutViewChangedEventArgs> LayoutViewChangedNotification;

        public event EventHandler<DataModeChangeEventArgs> DataModeChanged;

        public event EventHandler<EntryControlEventArgs> entryControlEvents;

        public event EventHandler<RecordCountNotificationEventArgs> recordCountNotificationEvents;

        public event EventHandler<BooleanModeChangeEventArgs> FitColumnsToViewChanged;

        public event EventHandler<BooleanModeChangeEventArgs> PanModeChanged;

        public event EventHandler Cp1000StandardKeyCheckEvent;

        public event EventHandler NotifyRecordAddComplete;

        public event EventHandler NotifyRecordDeleteComplete;

        public event EventHandler NotifyRecordVoidComplete;

        public event EventHandler<ProgressNotificationEventArgs> RecordAddProgressNotification;

        public event EventHandler<ProgressNotificationEventArgs> RecordDeleteProgressNotification;

        public event EventHandler<ProgressNotificationEventArgs> RecordVoidProgressNotification;

		#region Properties

		/// <summary>
		/// The setter raises the dataModified event only when the value actually changes, so
		/// assigning the same value twice raises it once at most.
		/// </summary>
		public bool DataModified
		{
			get { return this.m_dataModified; }
			set
			{
				if (this.m_dataModified != value)
				{
					this.m_dataModified = value;
					this.entryControlEvents?.Invoke(this, new EntryControlEventArgs(value, DataEntryEventCategories.dataModified));
				}
			}
		}

		public CardTemplate CurrentTemplate
		{
			get { return this.m_cardTemplate; }
			set { this.m_cardTemplate = value; }
		}

		public CardDatabase CurrentDatabase
		{
			get { return this.m_cardDatabase; }
			set { this.m_cardDatabase = value; }
		}

		private bool CurrentTemplateTwoSided
		{
			get { return this.m_twoSided; }
			set { this.m_twoSided = value; }
		}

		private DataTable CurrentDataTable
		{
			get { return this.m_dataTable; }
			set { this.m_dataTable = value; }
		}

		private DataFieldList CurrentDataFieldList
		{
			get { return this.m_dataFieldList; }
			set { this.m_dataFieldList = value; }
		}

		// Data Check Properties
		public bool HasUnique
		{
			get { return this.m_hasUnique; }
			set { this.m_hasUnique = value; }
		}

		public bool HasLiveLink
		{
			get { return this.m_hasLiveLink; }
			set { this.m_hasLiveLink = value; }
		}

		public bool HasMultiLiveLink
		{
			get { return this.m_hasMultiLiveLink; }
			set { this.m_hasMultiLiveLink = value; }
		}

		public bool HasSIFLiveLink
		{
			get { return this.m_hasSIFLiveLink; }
			set { this.m_hasSIFLiveLink = value; }
		}

		public bool HasReadOnlyDataSource
		{
			get { return this.m_hasReadOnlyDataSource; }
			set { this.m_hasReadOnlyDataSource = value; }
		}

		public string StartupKeyValue
		{
			get { return this.m_startupKeyValue; }
			set { this.m_startupKeyValue = value; }
		}

		/// <summary>
		/// Null when StartupKeyValue is empty; otherwise builds "[KeyName] = value", for example
		/// key field ID and value 42 give [ID] = 42. The value goes in unquoted, so a text key must
		/// already be a valid criteria literal.
		/// </summary>
		private CriteriaOperator StartupFilterCriteria
		{
			get
			{
				return (string.IsNullOrEmpty(this.StartupKeyValue)) ? null
					: CriteriaOperator.Parse(string.Format("[{0}] = {1}", CurrentTemplate.DataFieldManager.KeyField.Name, this.StartupKeyValue));
			}
		}

		// Layout ViewMode
		public LayoutViewMode LayoutView
		{
			get { return this.m_layoutView; }
			set
			{
				if (value != this.m_layoutView)
				{
					// A single assignment updates both the stored mode and the layout view; the
					// event then reports the view's resulting mode, and nothing happens when the
					// value is unchanged.
					this.m_layoutView = this.layoutView1.OptionsView.ViewMode = value;
					this.LayoutViewChangedNotification?.Invoke(this, new LayoutViewChangedEventArgs(this.layoutView1.OptionsView.ViewMode));
				}
			}
		}

		public IMultiDeviceImageCaptureLib PhotoCaptureLib
		{
			get { return this.m_photoCaptureLib; }
			set { this.m_photoCaptureLib = value; }
		}

		public IImageCaptureLib SignatureCaptureLib
		{
			get { return this.m_signatureCaptureLib; }
			set { this.m_signatureCaptureLib = value; }
		}

		public IFingerprintCaptureLib FingerprintCaptureLib
		{
			get { return this.m_fingerprintCaptureLib; }
			set { this.m_fingerprintCaptureLib = value; }
		}

		public bool ViaGlobalFind
		{
			get { return this.m_viaGlobalFind; }
			set { this.m_viaGlobalFind = value; }
		}

		/// <summary>
		/// Every set raises FitColumnsToViewChanged and saves the grid layout, even when the value
		/// is unchanged.
		/// </summary>
		public bool FitColumnsToView
		{
			get { return this.gridView1.OptionsView.ColumnAutoWidth; }
			set
			{
				this.gridView1.OptionsView.ColumnAutoWidth = value;
				this.FitColumnsToViewChanged?.Invoke(this, new BooleanModeChangeEventArgs(value));

				if (!this.gridView1.OptionsView.ColumnAutoWidth)
				{
					// With auto width off, columns are best-fitted so they take their content
					// widths rather than keeping the stretched widths.
					this.gridView1.BestFitColumns();
				}

				SaveGridLayoutView();
			}
		}

		/// <summary>
		/// The assigned value is not read: the setter calls PanModeSwitch and reports layoutView1's
		/// resulting PanModeActive through PanModeChanged.
		/// </summary>
		public bool PanModeActive
		{
			get { return this.layoutView1.PanModeActive; }
			set
			{
				this.layoutView1.PanModeSwitch();
				this.PanModeChanged?.Invoke(this, new BooleanModeChangeEventArgs(this.layoutView1.PanModeActive));
			}
		}

        //pass-thru properties for User db log-on, authorization settings, and messages hook-up
        public User LoggedInUser { get; set; }

        public IDataManager IClassSeDataManager { get; set; }

        public bool DEntryLogAllActivity { get; set; }

		public bool MirrorFrontToBack
		{
			get { return this.m_mirrorFrontBack; }
			set { this.m_mirrorFrontBack = value; }
		}

		public object CurrentKeyValueInViewer
		{
			get { return this.m_currentKeyValueInViewer; }
		}

		#endregion Properties

		#region Initial Layout, Control methods

		/// <summary>
		/// Reuses the stored keep flag, so a hide request made inside a kept wait period leaves the
		/// cursor unchanged.
		/// </summary>
		private void ShowHourglass(bool Show)
		{
			this.ShowHourglass(Show, this.m_keepHourGlass);
		}

		/// <summary>
		/// Showing records the keep flag and sets the wait cursor. Hiding restores the default
		/// cursor only when keepHourglass is false. For example, OpenTemplate shows with
		/// KEEP_HOURGLASS (true), any one-argument hide in between keeps the hourglass, and its
		/// final call with DONE_HOURGLASS (false) restores the cursor and resets m_keepHourGlass.
		/// </summary>
		private void ShowHourglass(bool Show, bool keepHourglass)
		{
			if (Show)
			{
				this.m_keepHourGlass = keepHourglass;
				Cursor.Current = Cursors.WaitCursor;
			}
			else
			{
				if (!keepHourglass)
				{
					Cursor.Current = Cursors.Default;
					this.m_keepHourGlass = this.DONE_HOURGLASS;
				}
			}
		}

		// get Data Fields (i.e. all containers of type TemplateDataContainer)
		private DataFieldList GetDataFields(ICard Card)
		{
			// Walks every side of the card, then each side's template objects in order, keeping
			// only those that implement ITemplateDataContainer.
			DataFieldList list = new DataFieldList();
			foreach (ICardSide s in Card.CardSides)
				foreach (ITemplateObjectVisual o in s.TemplateObjects)
					if (o is ITemplateDataContainer)
						list.Add((ITemplateDataContainer)o);
			return list;
		}

		/// <summary>
		/// Returns 0 when the column is not a template field. A Dummy field type is replaced by the
		/// type of the data container with the same name in CurrentDataFieldList, if one exists.
		/// </summary>
		private DataFieldType GetTemplateDataFieldType(string columnName)
		{
			DataFieldType type = 0;

			if (this.CurrentTemplate.DataFieldManager[columnName] != null)
			{
				type = this.CurrentTemplate.DataFieldManager[columnName].FieldType;
				if (type == DataFieldType.Dummy)
				{
					ITemplateDataContainer dataContainer = CurrentDataFieldList.FindByName(columnName);
					if (dataContainer != null)
						type = dataContainer.FieldType;
				}
			}

			return type;
		}

		/// <summary>
		/// Requires LoggedInUser to be set and the column to exist in the DataFieldManager. Any
		/// user whose level is neither Modify nor Add sees every field as read-only.
		/// </summary>
		private bool IsReadOnlyField(string columnName)
		{
			// Strict check for DataEntry  ( Run_File(run in DataEntry), Db_File(monitor in DataEntry),
			// Db_ADD (Add in DataEntry)
			if (this.LoggedInUser.DataEntryAuthLevel != (long)User.DataEntryAccessLevels.Modify
				&& this.LoggedInUser.DataEntryAuthLevel != (long)User.DataEntryAccessLevels.Add)
			{
				return true;
			}

			ITemplateField field = this.CurrentTemplate.DataFieldManager[columnName];

			// Starts from the field's own flag; the checks below can only make the field
			// read-only, never editable again.
			bool readOnly = field.IsReadOnlyField;

			// Support for TemplateBind or Standard with TemplateBind AND NOT CurrentTemplate.IsDataViewTemplate (i.e. Setup - PrintDesign has DataView Template
			if (!readOnly
				&& ((!string.IsNullOrEmpty(this.CurrentTemplate.DataViewName) || this.CurrentTemplate.IsDataViewTemplate)
					&& ((this.CurrentTemplate.DataFieldManager[columnName].DataSource.DataSourceName != this.CurrentTemplate.DataFieldManager.KeyField.DataSource.DataSourceName
						|| this.CurrentTemplate.DataFieldManager[columnName].TableName != this.CurrentTemplate.DataFieldManager.KeyField.TableName)
					&& !this.CurrentTemplate.DataFieldManager[columnName].DataSource.Equals(CurrentDatabase.NativeDataSource))))
			{
				// For templates bound to a data view, a field is locked when it comes from a
				// different data source or table than the key field and its source is not the
				// database's native source.
				readOnly = true;
			}

			// Support for Read-Only Data Sources such as Web Services
			if (field.DataSource.IsReadOnly)
			{
				readOnly = true;
			}

			return readOnly;
		}

		private bool IsMandatoryField(string columnName)
		{
			return this.CurrentTemplate.DataFieldManager[columnName].IsMandatory;
		}

		private bool IsUniqueField(string columnName)
		{
			return this.CurrentTemplate.DataFieldManager[columnName].IsUnique;
		}

		/// <summary>
		/// A field is live-linked when its source has a connection string different from the native
		/// one and is not a Text provider, or when its source is TemplateBind. Fields cloned for
		/// the template's own table never count.
		/// </summary>
		private bool IsLiveLinkField(string columnName)
		{
			ITemplateField field = this.CurrentTemplate.DataFieldManager[columnName];
			DataSource source = field.DataSource;
			return ((source.ConnectionString != CurrentDatabase.NativeDataSource.ConnectionString
					   && source.ProviderType != DataSource.ProviderTypeEnum.Text)
					   || source.TemplateBind)
				&& !field.IsClonedField(CurrentTemplate.TableName);
		}

		// Added to catch Multi or Native with the Keyfield as Native
		private bool IsMultiOrNativeKeyfieldLiveLink()
		{
			// Any Text data source in the template rules out the second condition below.
			bool isTextDS = false;

			foreach (DataSource ds in this.CurrentTemplate.DataFieldManager.DataSourceList.Values)
			{
				if (ds.ProviderType == DataSource.ProviderTypeEnum.Text)
				{
					isTextDS = true;
				}
			}

			// Added support for Multi-DataSource for Fields but not UniqueID field
			return IsMultiLiveLink() || (this.CurrentTemplate.DataFieldManager.DataSourceList.Count > 1 && !isTextDS &&
										 this.CurrentTemplate.DataFieldManager.KeyField.DataSource.Equals(CurrentDatabase.NativeDataSource));
		}

		// Added to catch Duplicate data sources in a template
		private bool IsMultiLiveLink()
		{
			// Counts data sources that are neither TemplateBind nor Text. Sources that name a
			// primary table count directly; others count only if at least one field uses that
			// exact source object. For example, two such sources, each used by one field, give a
			// count of 2 and a true result.
			int dsCount = 0;

			foreach (DataSource ds in this.CurrentTemplate.DataFieldManager.DataSourceList.Values)
			{
				if (!ds.TemplateBind && ds.ProviderType != DataSource.ProviderTypeEnum.Text)
				{
					// don't count a secondary/related tables connectionstring occurance in the count
					if (!string.IsNullOrEmpty(ds.PrimaryTableName))
					{
						dsCount++;
					}
					else
					{
						foreach (ITemplateField item in this.CurrentTemplate.DataFieldManager)
						{
							if (item.DataSource == ds)
							{
								dsCount++;

								// nothing more needs to be checked
								break;
							}
						}

						// The early exit sits only in this branch, so sources with a primary table
						// never stop the loop.
						if (dsCount > 1)
						{
							break;
						}
					}
				}
			}

			// The result is also stored in HasMultiLiveLink, which OpenDataView reads later.
			this.HasMultiLiveLink = dsCount > 1;
			return this.HasMultiLiveLink;
		}

		public bool IsPermissionToChangeDatabase()
		{
			// if not a multilivelink, no need to check further:
			if (!IsMultiLiveLink())
			{
				// Without multiple live sources, permission is granted without checking update
				// capability.
				return true;
			}

			// we have a multilivelink, need to check if any of the datasources don't have the capability to update:
			foreach (ITemplateField item in this.CurrentTemplate.DataFieldManager)
			{
				// One field whose source cannot update the database is enough to refuse
				// permission.
				if (!item.DataSource.IsDatabaseUpdateCapability())
				{
					return false;
				}
			}

			// if we got here, we are a multilivelink and all the datasources have the capability to update
			return true;
		}

		/// <summary>
		/// Used to determine if the keyfield in a SIF data source
		/// </summary>
		/// <returns>bool that is true if linked to SIF_File or SIF2.5_File</returns>
		private bool IsSIFLiveLink()
		{
			this.HasSIFLiveLink = false;   // reset it to false just in case

			try
			{
				if (this.CurrentTemplate.DataFieldManager.KeyField != null)
				{
					// A Csv provider on the key field counts as SIF. Any exception, including a
					// null template or key field source, leaves the flag false.
					this.HasSIFLiveLink = CurrentTemplate.DataFieldManager.KeyField.DataSource.ProviderType == DataSource.ProviderTypeEnum.Csv;
				}
			}
			catch
			{
			}

			return this.HasSIFLiveLink;
		}

		private bool IsReadOnlyDataSource()
		{
			this.HasReadOnlyDataSource = false;   // reset it to false just in case

			try
			{
				// Stops at the first read-only source; an exception leaves the flag false.
				foreach (DataSource ds in this.CurrentTemplate.DataFieldManager.DataSourceList.Values)
				{
					if (ds.IsReadOnly)
					{
						this.HasReadOnlyDataSource = true;
						break;
					}
				}
			}
			catch
			{
			}

			return this.HasReadOnlyDataSource;
		}

		private bool IsRecordVoided(int rowHandle)
		{
			// Negative handles, such as group rows, are never voided and are not looked up in the
			// database.
			if (rowHandle <= -1)
			{
				return false;
			}
			return this.IsRecordVoided(rowHandle, false);
		}

		private bool IsRecordVoided(int rowHandle, bool showInvalidOperationMessage)
		{
			// Data view templates never report voided records.
			bool voided = false;

			if (CurrentTemplate != null && !CurrentTemplate.IsDataViewTemplate)
			{
				if (this.gridControl1.FocusedView != null && rowHandle > -1)
				{
					// Grid sorting and filtering change row handles, so the handle is mapped to
					// its data-source row index before the void bit is read.
					int dataSourceRowIndex = (this.gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex(rowHandle);

					// get void bit for this record
					lock (this.m_cardDatabaseLock)
					{
						voided = CurrentDatabase.RecordIsVoidedAt(dataSourceRowIndex);
					}
				}

				if (voided && showInvalidOperationMessage)
				{
					this.ShowInvalidMessage();
				}
			}
			return voided;
		}

		public void ShowInvalidMessage()
		{
			XtraMessageBox.Show(
				Resources.strVoidInvalidOperation,
				Resources.strInvalidOperation,
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
		}

		private GridColumn FindEditableImageColumnByFieldType(DataFieldType matchType)
		{
			ColumnView view = this.gridControl1.FocusedView as ColumnView;
			// First tries the focused column. Its type only needs to share a flag bit with
			// matchType, and its Tag must be a FieldImage that is neither read-only nor backed by
			// a read-only source.
			if (((this.gridControl1.FocusedView as ColumnView).FocusedColumn != null)
				&& ((this.GetTemplateDataFieldType(view.FocusedColumn.FieldName) & matchType) != 0)
				&& (view.FocusedColumn.Tag != null)
				&& !(view.FocusedColumn.Tag as FieldImage).IsReadOnlyField
				&& !(view.FocusedColumn.Tag as FieldImage).DataSource.IsReadOnly
				)
			{
				return view.FocusedColumn;
			}

			// not first column cycle through to find the ID
			foreach (DataColumn col in this.CurrentDataTable.Columns)
			{
				if (this.CurrentTemplate != null
					&& this.CurrentTemplate.DataFieldManager[col.ColumnName] != null)
				{
					DataFieldType testType = this.GetTemplateDataFieldType(col.ColumnName);
					ITemplateField templateField = this.CurrentTemplate.DataFieldManager[col.ColumnName];

					if (testType == matchType
						&& templateField != null
						&& !templateField.IsReadOnlyField
						&& !templateField.DataSource.IsReadOnly
						)
					{
						(this.gridControl1.FocusedView as ColumnView).FocusedColumn = view.Columns[col.ColumnName];
						return view.FocusedColumn;
					}
				}
			}

			// could not find specific image type fields
			return null;
		}

		#endregion Base Layout and general methods

		#region Open/Save Template

		public bool OpenTemplate(string fileName)
		{
			bool rtn = false;

			this.ShowHourglass(true, this.KEEP_HOURGLASS);

			// Cleared before loading so the previous template's filter is not applied to the new
			// data.
			this.filterManagerControl1.FilterString = string.Empty;

			string file;
			CurrentTemplate = CardTemplate.Open(fileName, false, out file);
			// CardTemplate.Open reports problems as text through the out parameter. A non-empty
			// message is shown, but loading still continues if a template came back.
			if (file.Length > 0)
			{
				XtraMessageBox.Show(file, Resources.strError);
			}

			if (CurrentTemplate != null)
			{
				// used for data view templates
				this.m_lastDataViewFilter = string.Empty;

				// Find/replace state and the layout-loaded flags are reset so the dialog and the
				// layouts start fresh for the new template's columns.
				this.m_findDlgSearchText = this.m_findDlgSearchColumn = this.m_findDlgReplaceText = string.Empty;

				this.m_isLayoutLoaded = false;
				this.m_isGridLayoutLoaded = false;

				try
				{
					CardTemplate.ValidateTemplate(CurrentTemplate);
					// Only the first card's sides are searched for data containers.
					CurrentDataFieldList = GetDataFields(CurrentTemplate.Cards[0]);
					this.PopulateControl(false);

					// actionOpenTemplate is true when the template has any data fields;
					// actionLiveLinkActive additionally requires that no live link is set.
					this.entryControlEvents?.Invoke(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0), DataEntryEventCategories.actionOpenTemplate));
					this.entryControlEvents?.Invoke(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0) && !HasLiveLink, DataEntryEventCategories.actionLiveLinkActive));
					// Calling IsReadOnlyDataSource and IsSIFLiveLink here refreshes
					// HasReadOnlyDataSource and HasSIFLiveLink, which the navigator Append/Remove
					// rule reads next. ?.Invoke evaluates its arguments only when a handler is
					// attached, and && stops early, so those flags refresh only when there is a
					// subscriber, the template has fields and permission holds. When the refresh
					// is skipped because of no fields or no permission, the navigator rule is
					// already false from those same conditions.
					this.entryControlEvents?.Invoke(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0)
																					&& (IsPermissionToChangeDatabase() && !IsReadOnlyDataSource() && !IsSIFLiveLink()), DataEntryEventCategories.actionMultiLiveLinkActive));

					// Allow append and remove of the Template's live-linked Db.  
					// Either a non-LiveLink or Multi-LiveLink will get Append/Remove
					this.gridControl1.EmbeddedNavigator.Buttons.Append.Enabled = this.gridControl1.EmbeddedNavigator.Buttons.Remove.Enabled =
							(LoggedInUser.DataEntryAuthLevel == (long)User.DataEntryAccessLevels.Modify
							|| LoggedInUser.DataEntryAuthLevel == (long)User.DataEntryAccessLevels.Add)
							&& CurrentTemplate.DataFieldManager.Count > 0
							&& IsPermissionToChangeDatabase()
							&& !HasReadOnlyDataSource
							&& !HasSIFLiveLink;

					// Reported as active only when no unique fields are flagged.
					this.entryControlEvents?.Invoke(this, new EntryControlEventArgs(!HasUnique, DataEntryEventCategories.actionUniqueActive));
					// The focus-row event is raised only when gridView1 treats the focused handle
					// as a data row.
					if (this.entryControlEvents != null && this.gridView1.IsDataRow((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle))
					{
						this.entryControlEvents(this, new EntryControlEventArgs(((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle >= 0), DataEntryEventCategories.actionFocusRow));
					}

					rtn = true;
				}
				catch (TemplateException te)
				{
					// Any failure during validation or population leaves CurrentTemplate null and
					// the method returns false, so callers never see a half-loaded template.
					CurrentTemplate = null;
					XtraMessageBox.Show(te.Message, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				catch (OutOfMemoryException tm)
				{
					CurrentTemplate = null;
					XtraMessageBox.Show(tm.Message, Resources.strError);
				}
				catch (Exception ex)
				{
					CurrentTemplate = null;
					XtraMessageBox.Show(ex.Message, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				// Passing DONE_HOURGLASS (false) restores the default cursor, ending the wait
				// started with KEEP_HOURGLASS.
				this.ShowHourglass(false, this.DONE_HOURGLASS);
				return rtn;
			}
			return false;
		}

		public bool OpenDataView(string fileName)
		{
			bool rtn = false;

			this.ShowHourglass(true, this.KEEP_HOURGLASS);

			// The data view file is wrapped in a CardTemplate so the same validation and
			// population path can be used; PopulateControl is told it is a data view.
			CardData.DataView dataView = CardData.DataView.Open(fileName);
			CurrentTemplate = new CardTemplate(dataView);

			this.m_lastDataViewFilter = string.Empty;

			this.m_findDlgSearchText = this.m_findDlgSearchColumn = this.m_findDlgReplaceText = string.Empty;

			this.m_isLayoutLoaded = false;
			this.m_isGridLayoutLoaded = false;

			try
			{
				CardTemplate.ValidateTemplate(CurrentTemplate);
				CurrentDataFieldList = GetDataFields(CurrentTemplate.Cards[0]);
				this.PopulateControl(true);

				this.entryControlEvents?.Invoke(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0), DataEntryEventCategories.actionOpenTemplate));
				this.entryControlEvents?.Invoke(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0) && !HasLiveLink, DataEntryEventCategories.actionLiveLinkActive));
				if (this.entryControlEvents != null)
				{
					// Here multi-live-link activity depends only on having fields and not being
					// SIF. Calling IsSIFLiveLink refreshes HasSIFLiveLink for the navigator rule
					// that follows. This whole block, navigator included, runs only when a handler
					// is attached.
					this.entryControlEvents(this, new EntryControlEventArgs((CurrentTemplate.DataFieldManager.Count > 0) && !IsSIFLiveLink(), DataEntryEventCategories.actionMultiLiveLinkActive));

					// Allow append and remove of the Template's live-linked Db if multilivelink count == 1 (i.e. the keyfield ds)
					this.gridControl1.EmbeddedNavigator.Buttons.Append.Enabled = this.gridControl1.EmbeddedNavigator.Buttons.Remove.Enabled = CurrentTemplate.DataFieldManager.Count > 0 && (!HasMultiLiveLink && !HasSIFLiveLink);

					// The Append/Remove rule above reads HasMultiLiveLink as stored, and only
					// IsMultiLiveLink updates that flag.
					if (this.gridView1.IsDataRow((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle))
					{
						this.entryControlEvents(this, new EntryControlEventArgs((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle >= 0, DataEntryEventCategories.actionFocusRow));
					}
				}
				rtn = true;
			}
			catch (TemplateException te)
			{
				CurrentTemplate = null;
				XtraMessageBox.Show(te.Message, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (OutOfMemoryException tm)
			{
				CurrentTemplate = null;
				XtraMessageBox.Show(tm.Message, Resources.strError);
			}
			catch (Exception ex)
			{
				CurrentTemplate = null;
				XtraMessageBox.Show(ex.Message, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			// Restores the cursor on both the success path and the error path.
			this.ShowHourglass(false, this.DONE_HOURGLASS);
			return rtn;
		}
        #endregion Open/Save Template
    }
}
