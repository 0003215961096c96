/*
 * Lets the user bind a card template field to a data source, table and column through a row of
 * drop-down buttons. Each button is backed by a DevExpress popup menu that is rebuilt from the
 * current selection. The host sets DataSourceManager first, then calls PopulateControl to load a
 * stored selection, and reads it back with GetDataSourceProperties or by handling
 * DataSourceChanged. Every change to the selected source, table or field goes through a property
 * setter, which raises DataSourceChanged once events are enabled and calls
 * SetDataSourceButtonProperties to redraw the buttons and refill the table and field menus. Clicks
 * on menu items lead back into SelectDataSource and the table and field click handlers, so the
 * menus and the selection stay in step. At the Evaluation and SoftwareService license levels the
 * controls are locked and a tooltip says the feature is unavailable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template.DataField;
using PopupMenu = DevExpress.XtraBars.PopupMenu;
using Properties = ELBETO.AsureID.CardDesign.Control.Properties;

namespace ELBETO.AsureID.CardDesign.Control {
   [System.ComponentModel.Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
   public class DBFieldSettingsControl : XtraUserControl {
      /// <summary>
      /// Minimum gap between any popup menu closing and a button click that may open a menu; the
      /// Click handlers ignore clicks that come sooner.
      /// </summary>
      private static TimeSpan CLICK_TIME_SPAN = TimeSpan.FromMilliseconds( 250 );

      /// <summary>
      /// Raised by the selection setters with the current source, table and both field names, but
      /// only after PopulateControl has enabled events.
      /// </summary>
      public event EventHandler<DataSourceChangedEventArgs> DataSourceChanged;

      /// <summary>
      /// Supplies the source list, the field manager and the access and add flags; PopulateControl
      /// and the menu handlers read it directly, so it must be set first.
      /// </summary>
      private DataSourceManager m_dataSourceManager;
      /// <summary>
      /// Data view opened from the design control's DataViewName, if it names one. When present, it
      /// limits which tables and columns are listed and supplies column aliases.
      /// </summary>
      private ELBETO.AsureID.CardData.DataView m_linkedDataView;
      private DataSource m_selectedDataSouce;
      /// <summary>
      /// Table and field names start empty rather than null, because SetDataSourceButtonProperties
      /// calls Equals and Length on them as soon as a source is set, before a table is chosen.
      /// </summary>
      private string m_selectedTableName = "";
      private string m_selectedFieldName = "";
      private string m_selectedFieldNameExtra = "";
      /// <summary>
      /// Caption and glyph shown on the source button when nothing is selected;
      /// EnableDataEntryAndCloneDataSources blanks both when it is turned off.
      /// </summary>
      private string m_defaultDataSourceName = Properties.Resources.DataEntryText;
      private Image m_defaultDataSourceImage = Properties.Resources.DatabaseDynamicSmall;
      /// <summary>
      /// DbTypes a column of an ordinary source must have to be accepted as the field; such columns
      /// are shown bold. The list starts empty, so no ordinary column is accepted until a list is
      /// supplied.
      /// </summary>
      private List<DbType> m_supportedDbTypes = new List<DbType>( 0 );
      /// <summary>
      /// Name of a template field that is left out of the clone field menu; PopulateControl sets it
      /// to the field being edited.
      /// </summary>
      private string m_restrictedClonedFieldName = string.Empty;
      /// <summary>
      /// Only template data fields of this type are offered in the clone field menu.
      /// </summary>
      private DataFieldType m_cloneFieldType = DataFieldType.CloneField;
      /// <summary>
      /// Chooses between the detailed mismatch message, which lists compatible field types, and the
      /// short one.
      /// </summary>
      private bool m_listValidFieldTypesInTypeMismatchWarningDailog = true;
      private Boolean m_useSecondDataFieldDropdown;
      private Boolean m_showDataEntryDataSource = true;
      /// <summary>
      /// Records which field button opened the shared field menu, so that a menu click is stored in
      /// the first or the second field name.
      /// </summary>
      private Boolean m_secondDataFieldDropdownOpen;
      /// <summary>
      /// Stays false until the first PopulateControl call finishes, so the setters run while a
      /// stored selection is loaded raise no DataSourceChanged; nothing in this class sets it back
      /// to false.
      /// </summary>
      private Boolean m_allowDataSourceChangedEvents;
      /// <summary>
      /// When true, the manager's access and add restrictions are ignored while the source menu is
      /// built.
      /// </summary>
      private Boolean m_alwaysAllowDataSourceAccess;
      /// <summary>
      /// Created on the first mouse-over of the locked group and reused afterwards.
      /// </summary>
      private ToolTip _disabledToolTip = null;

      /// <summary>
      /// Container that owns the popup menus and the bar manager; Dispose releases it.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private LabelControl labelControl1;
      private LabelControl labelControl2;
      private LabelControl labelControl3;
      private DropDownButton dataSourceDropDown;
      private PopupMenu dataSourcePopupMenu;
      private BarManager barManager1;
      /// <summary>
      /// dataFieldDropDown and dataFieldDropDown2 share dataFieldPopupMenu, as set up in
      /// InitializeComponent.
      /// </summary>
      private DropDownButton dataFieldDropDown;
      private DropDownButton dataTableDropDown;
      private PopupMenu dataFieldPopupMenu;
      private PopupMenu dataTablePopupMenu;
      private GroupControl groupControl1;
      private DropDownButton dataFieldDropDown2;
      private LabelControl labelControl4;

      // These data fields are marked as supported 
      private static DataFieldType[] SupportedDataFieldTypes = { DataFieldType.AlphaNumeric,
                                                                 DataFieldType.Text,
                                                                 DataFieldType.Numeric,
                                                                 DataFieldType.Date,
                                                                 DataFieldType.Time,
                                                                 DataFieldType.CloneField
                                                               };

      /// <summary>
      /// With no source selected yet, SetDataSourceButtonProperties shows the default source
      /// caption and glyph and leaves the table and field buttons disabled and empty. The Disposed
      /// handler removes the subscription that the DataSourceManager setter adds.
      /// </summary>
      public DBFieldSettingsControl() {
         InitializeComponent();

         Dock = DockStyle.None;
         Disposed += DBFieldSettingsControl_Disposed;

         // Default field settings.
         SetDataSourceButtonProperties();
      }

      /// <summary>
      /// Setting the manager opens the linked data view when the design control names one, then
      /// subscribes to DataSourceAdded. It then builds the source menu with an empty selection
      /// name, so the current selection is kept. The setter reads DesignControl from the new value
      /// at once, so it expects a non-null manager.
      /// </summary>
      internal DataSourceManager DataSourceManager {
         get {
            return m_dataSourceManager;
         }
         set {
            m_dataSourceManager = value;

            if ( !string.IsNullOrEmpty( m_dataSourceManager.DesignControl.DataViewName ) ) {
               LinkedDataView = ELBETO.AsureID.CardData.DataView.Open( DataSourceManager.DesignControl.DataViewName );
            }
            m_dataSourceManager.DataSourceAdded += m_dataSourceManager_DataSourceAdded;

            // Build the dropdown
            PopulateDataSourceDropdownMenu( "" );
         }
      }

      private ELBETO.AsureID.CardData.DataView LinkedDataView {
         get {
            return m_linkedDataView;
         }

         set {
            m_linkedDataView = value;
         }
      }

      /// <summary>
      /// Each selection setter stores its value, raises DataSourceChanged and redraws the buttons
      /// and menus. Setting the source, the table and both field names in a row therefore raises
      /// the event up to four times.
      /// </summary>
      internal DataSource SelectedDataSouce {
         get {
            return m_selectedDataSouce;
         }
         set {
            m_selectedDataSouce = value;
            FireDataSourceChanged();
            SetDataSourceButtonProperties();
         }
      }

      internal String SelectedTableName {
         get {
            return m_selectedTableName;
         }
         set {
            m_selectedTableName = value;
            FireDataSourceChanged();
            SetDataSourceButtonProperties();
         }
      }

      internal String SelectedFieldName {
         get {
            return m_selectedFieldName;
         }
         set {
            m_selectedFieldName = value;
            FireDataSourceChanged();
            SetDataSourceButtonProperties();
         }
      }

      internal String SelectedFieldName2 {
         get {
            return m_selectedFieldNameExtra;
         }
         set {
            m_selectedFieldNameExtra = value;
            FireDataSourceChanged();
            SetDataSourceButtonProperties();
         }
      }

      /// <summary>
      /// Replacing the list redraws the menus so the bold marking follows the new types; no event
      /// is raised because the selection itself has not changed.
      /// </summary>
      internal List<DbType> SupportedDbTypes {
         get {
            return m_supportedDbTypes;
         }
         set {
            m_supportedDbTypes = value;
            SetDataSourceButtonProperties();
         }
      }

      /// <summary>
      /// Reads and writes the control's Enabled state. Writes are ignored at the Evaluation and
      /// SoftwareService license levels, where DBFieldSettingsControl_Load has already locked the
      /// inner controls.
      /// </summary>
      internal Boolean AllowModifications {
         get {
            return base.Enabled;
         }
         set {
            if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.AIDLT_Evaluation &&
                 LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.AIDLT_SoftwareService ) {
               base.Enabled = value;
            }
         }
      }

      internal String RestrictedClonedFieldName {
         get {
            return m_restrictedClonedFieldName;
         }

         set {
            m_restrictedClonedFieldName = value;
         }
      }

      internal DataFieldType CloneFieldType {
         get {
            return m_cloneFieldType;
         }
         set {
            m_cloneFieldType = value;
         }
      }

      /// <summary>
      /// Hiding the caption also removes the group border.
      /// </summary>
      [System.ComponentModel.Category( "Behavior" )]
      [System.ComponentModel.Browsable( true )]
      public bool ShowGroupBoxCaption {
         get {
            return groupControl1.ShowCaption;
         }

         set {
            groupControl1.ShowCaption = value;
            groupControl1.BorderStyle = value ? BorderStyles.Default : BorderStyles.NoBorder;
         }
      }
      
      /// <summary>
      /// Exposes the inner buttons to a host; this control still rebuilds the menus behind them on
      /// every selection change.
      /// </summary>
      [System.ComponentModel.Category("Data Source Controls")]
      public DropDownButton DataSourceDropdown{
         get {
            return this.dataSourceDropDown;
         }
      }

      [System.ComponentModel.Category("Data Source Controls")]
      public DropDownButton DataTableDropdown {
         get {
            return this.dataTableDropDown;
         }
      }

      [System.ComponentModel.Category("Data Source Controls")]
      public DropDownButton DataFieldDropdown {
         get {
            return this.dataFieldDropDown;
         }
      }

      [System.ComponentModel.Category("Data Source Controls")]
      public DropDownButton DataFieldDropdownExtra {
         get {
            return this.dataFieldDropDown2;
         }
      }
      
      internal string ControlTitle {
         get {
            return groupControl1.Text;
         }
         set {
            groupControl1.Text = value;
         }
      }

      internal string DataFieldLabelText {
         get {
            return labelControl3.Text;
         }
         set {
            labelControl3.Text = value;
         }
      }

      internal string DataFieldExtraLabelText {
         get {
            return labelControl4.Text;
         }
         set {
            labelControl4.Text = value;
         }
      }

      /// <summary>
      /// Shows or hides the second field label and button together; hiding them does not clear
      /// SelectedFieldName2, which is still stored and reported.
      /// </summary>
      [System.ComponentModel.Category( "Data Field Behavior" )]
      public bool UseSecondDataFieldDropdown {
         get {
            return m_useSecondDataFieldDropdown;
         }
         set {
            m_useSecondDataFieldDropdown = value;
            labelControl4.Visible = dataFieldDropDown2.Visible = value;
         }
      }
      
      /// <summary>
      /// Only the default caption and glyph change here. The menu items pick up the new value the
      /// next time PopulateDataSourceDropdownMenu runs, as PopulateControl does right after turning
      /// it off.
      /// </summary>
      [System.ComponentModel.Category( "Data Field Behavior" )]
      public bool EnableDataEntryAndCloneDataSources {
         get {
            return m_showDataEntryDataSource;
         }
         set {
            m_showDataEntryDataSource = value;
            m_defaultDataSourceImage = value ? Properties.Resources.DatabaseDynamicSmall : null;
            m_defaultDataSourceName = value ? Properties.Resources.DataEntryText : "";
         }
      }

      [System.ComponentModel.Category("Data Field Behavior")]
      public bool ListValidFieldTypesInTypeMismatchWarningDailog {
         get {
            return m_listValidFieldTypesInTypeMismatchWarningDailog;
         }
         set {
            m_listValidFieldTypesInTypeMismatchWarningDailog = value;
         }
      }

      /// <summary>
      /// Read only by PopulateDataSourceDropdownMenu, so a change takes effect at the next menu
      /// rebuild.
      /// </summary>
      [System.ComponentModel.Category("Data Field Behavior")]
      public bool AlwaysAllowDataSourceAccess {
         get {
            return m_alwaysAllowDataSourceAccess;
         }
         set {
            m_alwaysAllowDataSourceAccess = value;
         }
      }

      /// <summary>
      /// Wraps any control in an auto-sized PopupContainerControl, which a DevExpress drop-down
      /// button can use as its drop-down.
      /// </summary>
      public static PopupContainerControl CreatePopupContainerControl( System.Windows.Forms.Control control ) {
         return new PopupContainerControl() {
            Controls = {control},
            AutoSize = true
         };
      }

      /// <summary>
      /// Takes the restricted clone field name and the clone type from the field being edited
      /// before loading its source settings, so the clone menu built during loading already leaves
      /// that field out and uses its type.
      /// </summary>
      internal void PopulateControl(DataFieldProperties dataFieldProps) {
         RestrictedClonedFieldName = dataFieldProps.TemplateObjectFieldName;
         CloneFieldType = dataFieldProps.FieldType;
         PopulateControl( dataFieldProps.DataSourceProps );
      }

      /// <summary>
      /// Applies the modification rights and supported types first, then looks up the stored source
      /// by name; an unknown name leaves the previous selection in place. Events are enabled only
      /// at the end, so on the first call none of these setters raises DataSourceChanged, while
      /// later calls do.
      /// </summary>
      internal void PopulateControl(DataSourceProperties dataSourceProps) {
         AllowModifications = dataSourceProps.AllowModifications;

         SupportedDbTypes = dataSourceProps.SupportedDbTypes;

         if ( DataSourceManager.DataSourceList.ContainsKey( dataSourceProps.DataSourceName ) ) {
            SelectedDataSouce = DataSourceManager.DataSourceList[dataSourceProps.DataSourceName];

            // A selection other than a template-bound data-entry source turns off the data entry
            // and clone items and rebuilds the source menu with that source's name. The rebuild
            // clicks the matching item, which runs SelectDataSource and resets the table and field
            // names, so the stored table and fields must be applied after it, as the next lines
            // do.
            if ( ( !SelectedDataSouce.IsDataEntryDataSource || !SelectedDataSouce.TemplateBind ) && EnableDataEntryAndCloneDataSources == true ) {
               EnableDataEntryAndCloneDataSources = false;
               PopulateDataSourceDropdownMenu( SelectedDataSouce.DataSourceName );
            }

            SelectedTableName = dataSourceProps.TableName;
            SelectedFieldName = dataSourceProps.FieldName;
            SelectedFieldName2 = dataSourceProps.FieldName2;
         }

         m_allowDataSourceChangedEvents = true;
      }

      /// <summary>
      /// Returns the full selection when a source is chosen; otherwise only the supported types and
      /// the modification flag are returned.
      /// </summary>
      internal DataSourceProperties GetDataSourceProperties() {
         if ( SelectedDataSouce != null ) {
            return new DataSourceProperties( SelectedDataSouce.DataSourceName, SelectedTableName, SelectedFieldName, SelectedFieldName2, SupportedDbTypes, AllowModifications );
         } else {
            // No data source selected -> return a empty dataSource with SupportedDBTypes and AllowModifications
            return new DataSourceProperties( SupportedDbTypes, AllowModifications );
         }
      }

      /// <summary>
      /// Skipped during the first PopulateControl call and when no handler is attached.
      /// </summary>
      private void FireDataSourceChanged() {
         if ( m_allowDataSourceChangedEvents && DataSourceChanged != null )
         {
            DataSourceChanged( this, new DataSourceChangedEventArgs( SelectedDataSouce, SelectedTableName, SelectedFieldName, SelectedFieldName2 ) );
         }
      }

      /// <summary>
      /// Rebuilds the source menu from scratch in a fixed order: the data entry item, one item per
      /// non-internal source, then the add item. It finally clicks the item whose source name
      /// equals selectedDataSourceName.
      /// </summary>
      private void PopulateDataSourceDropdownMenu( String selectedDataSourceName ) {
         dataSourcePopupMenu.ClearLinks();

         // The data entry item is added even without a manager; its caption is passed to
         // SelectDataSource like any other item's caption.
         BarButtonItem dataEntryButtonItem = new BarButtonItem( barManager1, Properties.Resources.DataEntryText );
        dataEntryButtonItem.Glyph = Properties.Resources.DatabaseDynamicSmall;
         dataEntryButtonItem.ItemClick += SelectDataSourceItemClick;
         dataEntryButtonItem.Enabled = EnableDataEntryAndCloneDataSources;
         dataSourcePopupMenu.AddItem( dataEntryButtonItem );

         BarButtonItem selectedDataSourceItem = null;
         if (this.DataSourceManager != null) {
            foreach ( var dataSource in DataSourceManager.DataSourceList.Values ) {
               if ( dataSource.ProviderType != DataSource.ProviderTypeEnum.Internal ) {
                  // Do not include INTERNAL BUILD objects in this list, to prevent editing.
               BarButtonItem dataSourceButtonItem = new BarButtonItem( barManager1, dataSource.TemplateBind ? Properties.Resources.CloneDataSource : dataSource.DataSourceName );
                  dataSourceButtonItem.Glyph = Properties.Resources.Database__2_;
                  dataSourceButtonItem.ItemClick += SelectDataSourceItemClick;
                  // Starting state: enabled only when data entry and clone sources are allowed
                  // and, for a template-bound source, when the template has no master template
                  // (MasterTemplateID <= 0).
                  dataSourceButtonItem.Enabled = EnableDataEntryAndCloneDataSources && ( !dataSource.TemplateBind || DataSourceManager.DesignControl.CardTemplate.MasterTemplateID <= 0 );

                  dataSourcePopupMenu.AddItem( dataSourceButtonItem );

                  // For ordinary sources the access settings then override that state. Example:
                  // EnableDataEntryAndCloneDataSources false gives false above, but
                  // AlwaysAllowDataSourceAccess true turns the item back on. With
                  // AlwaysAllowDataSourceAccess false and the manager's AllowDataSourceAccess
                  // false, it ends disabled whatever the first value was.
                  if ( dataSource.TemplateBind == false ) {
                     if ( AlwaysAllowDataSourceAccess == true ) {
                        // AllowDataSourceAccess has no effect in this mode.
                        dataSourceButtonItem.Enabled = true;
                     }
                     else {
                        // Take the selected state of this object into consideration.
                        if ( DataSourceManager.AllowDataSourceAccess == false ) {
                           dataSourceButtonItem.Enabled = false;
                        }
                     }
                  }

                  // Remembers the item to click afterwards. The match is by DataSourceName, not by
                  // caption, so a template-bound source is found even though its caption differs.
                  if ( dataSource.DataSourceName != null && selectedDataSourceName != null && dataSource.DataSourceName.Equals( selectedDataSourceName ) ) {
                     selectedDataSourceItem = dataSourceButtonItem;
                  }
               }
            }

            // The add item always comes last in the menu.
            BarButtonItem addItem = new BarButtonItem();
            addItem.Caption = Properties.Resources.DataSourceAdd;
           addItem.Glyph = Properties.Resources.DatabaseAddSmall;
            addItem.ItemClick += addItem_ItemClick;
            dataSourcePopupMenu.AddItem( addItem );

            // Unless access is forced, adding needs both the manager's add flag and its access
            // flag; if either is false, the item is disabled.
            if ( AlwaysAllowDataSourceAccess == false ) {
               if ( DataSourceManager.AllowDataSourceAdd == false || DataSourceManager.AllowDataSourceAccess == false ) {
                  // Add is disabled if either of these are disabled.
                  addItem.Enabled = false;
               }
            }

            // Select the requested data source.
            if ( selectedDataSourceItem != null ) {
               // PerformClick raises ItemClick, so SelectDataSource runs, which resets the table
               // to the source's default and clears both field names.
               selectedDataSourceItem.PerformClick();
            }
         }
      }

      /// <summary>
      /// Redraws all four buttons from the selection and refills the table and field menus, leaving
      /// the source menu alone. Every selection setter calls it, so it runs several times for one
      /// change of selection.
      /// </summary>
      private void SetDataSourceButtonProperties() {
         bool hasDataSoure = SelectedDataSouce != null && SelectedDataSouce.DataSourceName != null;
         // A clone selection is recognised either by the "#NEW#TEMPLATE#" table marker or by a
         // template-bound source whose table equals the design control's active table. In that
         // case the source and table captions switch to the clone texts.
         bool isCloneDataSourceAndField = hasDataSoure && ( SelectedTableName.Equals( "#NEW#TEMPLATE#" ) || ( DataSourceManager != null && SelectedDataSouce.TemplateBind && SelectedTableName.Equals( DataSourceManager.DesignControl.ActiveTableName ) ) );

        dataSourceDropDown.Image = hasDataSoure ? Properties.Resources.Database__2_ : m_defaultDataSourceImage;
         if ( hasDataSoure ) {
            if ( SelectedDataSouce.TemplateBind ) {
               // The only possiblities are either a clone data source or a template field.
               dataSourceDropDown.Text = isCloneDataSourceAndField ? Properties.Resources.CloneDataSource : Properties.Resources.TemplateBind;
            }
            else {
               dataSourceDropDown.Text = SelectedDataSouce.DataSourceName;
            }
         }
         else {
            dataSourceDropDown.Text = m_defaultDataSourceName;
         }

         // Each button is enabled only when the level before it is filled: the table needs a
         // source, the first field needs a non-empty table, and the second field needs a non-empty
         // first field. Example: with a source set and the table "", both field buttons are
         // disabled and blank.
         dataTableDropDown.Enabled = hasDataSoure;

        dataTableDropDown.Image = hasDataSoure ? Properties.Resources.Table : null;
         if ( isCloneDataSourceAndField ) {
            dataTableDropDown.Text = Properties.Resources.CloneTemplateField;
         }
         else {
            dataTableDropDown.Text = hasDataSoure ? SelectedTableName : "";
         }

         bool hasTable = hasDataSoure && SelectedTableName.Length > 0;
         dataFieldDropDown.Enabled = hasTable;
         dataFieldDropDown.Image = hasTable ? Properties.Resources.ApplicationField : null;
         // The field caption shows the linked view's alias when there is one, while
         // SelectedFieldName keeps the column name.
         dataFieldDropDown.Text = hasTable ? GetDataFieldAlias( SelectedTableName, SelectedFieldName ) : String.Empty;
         
         bool hasField = hasTable && SelectedFieldName != null && SelectedFieldName.Length > 0;
         dataFieldDropDown2.Enabled = hasField;
         dataFieldDropDown2.Image = hasField ? Properties.Resources.ApplicationField : null;
         dataFieldDropDown2.Text = hasField ? SelectedFieldName2 : "";

         // Remove existing items before proceeding.
         dataTablePopupMenu.ClearLinks();
         // Both menus are cleared and rebuilt on every call, so they never keep items from an
         // earlier source or table.
         dataFieldPopupMenu.ClearLinks();

         if ( hasDataSoure ) {
            if ( SelectedDataSouce.TemplateBind ) {
               // The clone template field entry is offered only at the Design, Manage and Operate
               // license levels.
               if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Design || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Manage ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Operate ) {

                  BarButtonItem cloneItem = new BarButtonItem( barManager1, Properties.Resources.CloneTemplateField );
                  cloneItem.ItemClick += SelectTableItemClick;
                  dataTablePopupMenu.AddItem( cloneItem );
               }
               
               // Clone candidates are template fields of CloneFieldType from a data-entry source,
               // excluding key fields and the restricted field. itemAdded drops repeated DBNames
               // so each one is listed once, and the list is built only when a table name or the
               // clone marker is set.
               if ( !string.IsNullOrEmpty( SelectedTableName ) ) {
                  List<String> itemAdded = new List<string>();
                  foreach ( var dataField in DataSourceManager.DataFieldManager ) {
                     if ( itemAdded.Contains( dataField.DBName ) == false &&
                          dataField.FieldType == CloneFieldType && dataField.DataSource.IsDataEntryDataSource &&
                          dataField.IsKeyField == false && !dataField.Name.Equals( RestrictedClonedFieldName ) ) {

                        BarButtonItem fieldItem = new BarButtonItem( barManager1, dataField.DBName );
                        // Tag carries the DBName that SelectFieldItemClick stores. Template-bound
                        // picks skip the DbType check, so every listed clone field is shown bold.
                        fieldItem.Tag = dataField.DBName;
                        fieldItem.Appearance.Font = new Font( fieldItem.Font, FontStyle.Bold );
                        fieldItem.Appearance.Options.UseFont = true;
                        fieldItem.ItemClick += SelectFieldItemClick;
                        dataFieldPopupMenu.AddItem( fieldItem );
                        
                           itemAdded.Add( dataField.DBName );
                     }
                  }
               }
            } else {
               // Assigned below only when the selected table passes the license filter and is
               // present in the linked view; it then limits the columns and supplies their
               // aliases.
               ELBETO.AsureID.CardData.DataView.DataViewTableInfo linkedViewTable = null;

               foreach ( var tableName in SelectedDataSouce.Tables.Keys ) {
                  // In order to enable 5x behavior (One dynamic table at a time), selecting "<select...>" doesn't even issue a query thus
                  // there are no tables available.  Skip selecting the unselected table option to preserve Standard edition behavior.
                  // If either the Default table is selected (from FlexKey), or the application has a high enough license, then list all tables.
                  if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Design || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Manage ||
                       LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Operate || ( !string.IsNullOrEmpty( SelectedDataSouce.DefaultTableName ) &&
                         SelectedDataSouce.DefaultTableName.Equals(tableName) ) ) {
                     
                     // Check in the data view, and confirm the table is meant for the UI.
                     if ( LinkedDataView != null ) {
                        // Tables that are absent from the linked view are not listed at all.
                        String linkedViewTableName = ELBETO.AsureID.CardData.DataView.DataViewTableInfo.CreateDataViewTableName( SelectedDataSouce, tableName );
                        if ( !LinkedDataView.DataViewTables.ContainsKey( linkedViewTableName ) ) {
                           continue;
                        } else if ( SelectedTableName == tableName ) {
                           // Cache the currently selected tables columns for future reference.
                           linkedViewTable = LinkedDataView.DataViewTables[linkedViewTableName];
                        }
                     }

                     BarButtonItem tableItem = new BarButtonItem( barManager1, tableName );
                     tableItem.ItemClick += SelectTableItemClick;
                     dataTablePopupMenu.AddItem( tableItem );
                  }
               }

               // Add fields which have the acceptable DataTypes
               if ( SelectedDataSouce.Tables.ContainsKey( SelectedTableName ) ) {
                  DataSource.TableInfo selectedTableInfo = SelectedDataSouce.Tables[SelectedTableName];

                  // Copying the columns into a SortedList lists them sorted by column name.
                  SortedList<String, DataSource.ColumnInfo> _Columns = new SortedList<String, DataSource.ColumnInfo>(selectedTableInfo.Columns);
                  foreach ( String colName in _Columns.Keys ) {

                     DataSource.ColumnInfo columnInfo =  _Columns[colName];
                     // The caption may become an alias, but Tag keeps the real column name, so a
                     // click maps back to the table's column.
                     String dataFieldName = colName;

                     // If a data view exists, check if this column is setup for display.  If so, swap to its alias.
                     if ( linkedViewTable != null ) {
                        // With a cached view table, only the columns the view lists are shown.
                        // With no view, or when the selected table was not cached, every column is
                        // shown under its own name.
                        Boolean foundColumn = false;
                        foreach ( var columnView in linkedViewTable.Columns ) {
                           if ( columnView.ColumnName == colName ) {
                              if ( columnView.AliasName != null ) {
                                 dataFieldName = columnView.AliasName;
                              }
                              foundColumn = true;
                              break;
                           }
                        }

                        if ( foundColumn == false ) {
                              // Do not list this columns if its not in the linked view.
                           continue;
                        }
                     }

                     // To appear bold the font has to change to bold.
                     BarButtonItem fieldItem = new BarButtonItem( barManager1, dataFieldName );
                     fieldItem.Tag = colName;
                     // Bold marks the columns that SelectFieldItemClick will accept; other columns
                     // are still listed, but choosing one shows the mismatch message.
                     if ( SupportedDbTypes.Contains (columnInfo.DbType )) {
                        fieldItem.Appearance.Font = new Font( fieldItem.Font, FontStyle.Bold );
                        fieldItem.Appearance.Options.UseFont = true;
                     }

                     // Add graphics to identify column state.
                     if ( selectedTableInfo.KeyColumnName != null && selectedTableInfo.KeyColumnName.Equals( colName ) ) {
                        // Select the table key 
                        if ( !selectedTableInfo.DataSource.FlexKeyTableDictionary.ContainsKey( selectedTableInfo.Name ) ) {
                        // In FlexKey tables the declared key column gets no key glyph; the FlexKey
                        // column set below gets it instead.
                        fieldItem.Glyph = Properties.Resources.Key;
                        }
                     }
                     else if ( columnInfo.IsList ) {
                        // Lablel fields referring to linked tables.
                        fieldItem.Glyph = Properties.Resources.Directory;
                     }

                     // In FlexTable mode, also support the lock image
                     if ( selectedTableInfo.DataSource.FlexKeyTableDictionary.ContainsKey( selectedTableInfo.Name ) && selectedTableInfo.DataSource.FlexKeyTableDictionary[selectedTableInfo.Name] == colName ) {
                        // Runs after the key and list glyphs are set, so a FlexKey column that is
                        // also a list column shows the key glyph.
                        fieldItem.Glyph = Properties.Resources.Key;
                     }

                     fieldItem.ItemClick += SelectFieldItemClick;
                     dataFieldPopupMenu.AddItem( fieldItem );
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns the alias of fieldName in the linked view's table for the selected source. Returns
      /// fieldName itself when there is no view, no such table, or no aliased column of that name.
      /// </summary>
      private string GetDataFieldAlias( string tableName, string fieldName ) {
         if ( LinkedDataView != null) {
            String linkedViewTableName = ELBETO.AsureID.CardData.DataView.DataViewTableInfo.CreateDataViewTableName( SelectedDataSouce, tableName );
            if ( LinkedDataView.DataViewTables.ContainsKey( linkedViewTableName ) ) {
               ELBETO.AsureID.CardData.DataView.DataViewTableInfo viewTable = LinkedDataView.DataViewTables[linkedViewTableName];
               if ( viewTable != null ) {
                  foreach ( var viewColumn in viewTable.Columns ) {
                     if ( viewColumn.AliasName != null && viewColumn.ColumnName == fieldName ) {
                        return viewColumn.AliasName;
                     }
                  }
               }
            }
         }

         return fieldName;
      }

      /// <summary>
      /// The detailed text lists every supported data field type whose DbType set includes the
      /// column's type. Example: with two matches it ends in the two type names joined by the Comma
      /// resource and a space. With no match, only the two header texts appear.
      /// </summary>
      private void ShowTypeMismatchMessageBox( DbType selectedFieldDbType ) {
         if ( m_listValidFieldTypesInTypeMismatchWarningDailog == true ) {
            StringBuilder builder = new StringBuilder( string.Format( "{0}\n\n{1}\n\n", new object[] {Properties.Resources.LiveLinkFieldTypeMismatchText,
                                                                                                       Properties.Resources.LiveLinkSupportedFieldTypesText} ) );
            // Keeps a separator from appearing before the first type name.
            Boolean skipFirstDelimiter = true;

            foreach ( DataFieldType dataFieldType in SupportedDataFieldTypes ) {
               if ( DataSourceProperties.GetSupportedDbTypesForFieldType( dataFieldType ).Contains( selectedFieldDbType ) ) {
                  if ( skipFirstDelimiter == true ) {
                     skipFirstDelimiter = false;
                  } else {
                     builder.Append( Properties.Resources.Comma );
                     builder.Append( " " );
                  }

                  builder.Append( DataFieldProperties.GetDataFieldTypeString( dataFieldType ) );
               }
            }

            XtraMessageBox.Show( builder.ToString(),
                                 Properties.Resources.LiveLinkFieldTypeMismatchCaption, 
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
         } else {
            XtraMessageBox.Show( Properties.Resources.LiveLinkFieldTypeNotSupported, 
                                 Properties.Resources.LiveLinkFieldTypeMismatchCaption, 
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
         }
      }

      /// <summary>
      /// The clone caption selects the first template-bound source in the list, and if there is
      /// none the current source is kept. Any other caption is looked up by name, and an unknown
      /// name clears the source.
      /// </summary>
      private void SelectDataSource( string dataSourceName ) {
        if ( dataSourceName.Equals( Properties.Resources.CloneDataSource ) ) {
            foreach ( var dataSource in DataSourceManager.DataSourceList.Values ) {
               if ( dataSource.TemplateBind ) {
                  SelectedDataSouce = dataSource;
                  break;
               }
            }
         }
         else {
            SelectedDataSouce = DataSourceManager.DataSourceList.ContainsKey( dataSourceName ) ? DataSourceManager.DataSourceList[dataSourceName] : null;
         }

         // Reset the field and table names that referred to the previously selected data source.
         if ( SelectedDataSouce != null ) {
            // If there is a default table for the selected data source, then set the selected table to the default table.
            if ( !string.IsNullOrEmpty( SelectedDataSouce.DefaultTableName ) ) {
               // The table falls back in order to the source's default table, then the clone
               // marker for template-bound sources, then empty. The field names are always cleared
               // because they belonged to the old table.
               SelectedTableName = SelectedDataSouce.DefaultTableName;
            } else if ( SelectedDataSouce.TemplateBind ) {
               SelectedTableName = "#NEW#TEMPLATE#";
            } else {
               SelectedTableName = string.Empty;
            }
         }
         else {
            SelectedTableName = string.Empty;
         }
         SelectedFieldName = "";
         SelectedFieldName2 = "";

         SetDataSourceButtonProperties();
      }

      /// <summary>
      /// Removes the DataSourceAdded subscription so the manager stops calling into a disposed
      /// control.
      /// </summary>
      private void DBFieldSettingsControl_Disposed( object sender, EventArgs e ) {
         if (this.DataSourceManager != null) {
            this.DataSourceManager.DataSourceAdded -= m_dataSourceManager_DataSourceAdded;
         }
      }

      /// <summary>
      /// The caption is the only key passed on, so the source lookup depends on captions matching
      /// source names or the clone text.
      /// </summary>
      private void SelectDataSourceItemClick( object sender, ItemClickEventArgs e ) {
         SelectDataSource( e.Item.Caption );
      }

      /// <summary>
      /// Field names are cleared before the table changes because they name columns of the old
      /// table.
      /// </summary>
      private void SelectTableItemClick( object sender, ItemClickEventArgs e ) {
         // Remove the FieldName on every table change event.
         SelectedFieldName = "";
         SelectedFieldName2 = "";

         if ( SelectedDataSouce != null ) {
            // A caption that is neither the clone entry on a template-bound source nor a table of
            // the source leaves the table unchanged, though the fields are still cleared.
            if ( SelectedDataSouce.TemplateBind && e.Item.Caption.Equals( Properties.Resources.CloneTemplateField ) ) {
               // Row limited to "#NEW#TEMPLATE#"
               SelectedTableName = "#NEW#TEMPLATE#";
            } else if ( SelectedDataSouce.Tables.ContainsKey( e.Item.Caption ) ) {
               SelectedTableName = e.Item.Caption;
            }
         }

         SetDataSourceButtonProperties();
      }

      /// <summary>
      /// Stores the clicked item's Tag as the first or the second field name, depending on which
      /// button last opened the shared field menu.
      /// </summary>
      private void SelectFieldItemClick( object sender, ItemClickEventArgs e ) {
         // Lock all tables read only if the data source is.
         foreach ( var table in SelectedDataSouce.Tables.Values ) {
            // Applies the source's read-only flag to all of its tables before the selection is
            // stored.
            if ( SelectedDataSouce.IsReadOnly ) {
               table.IsReadOnly = true;
            }
         }

         var tag = e.Item.Tag;
         String fieldName = tag as String;
         if ( SelectedDataSouce != null && SelectedTableName != null ) {
            // Picks from template-bound sources are stored without a type check.
            if ( SelectedDataSouce.TemplateBind ) {
               if ( m_secondDataFieldDropdownOpen ) {
                  SelectedFieldName2 = fieldName;
               }
               else {
                  SelectedFieldName = fieldName;
               }
            } else if ( SelectedDataSouce.Tables.ContainsKey( SelectedTableName ) ) {
               DataSource.TableInfo table = SelectedDataSouce.Tables[SelectedTableName];
               if (table.Columns.ContainsKey( fieldName ) ) {
                  DbType selectedFieldDbType = table.Columns[fieldName].DbType;
                  // Ordinary columns must have a supported DbType; otherwise the mismatch message
                  // is shown and the selection stays unchanged.
                  if ( SupportedDbTypes.Contains( selectedFieldDbType ) ) {
                     if ( m_secondDataFieldDropdownOpen ) {
                        SelectedFieldName2 = fieldName;
                     }
                     else {
                        SelectedFieldName = fieldName;
                     }
                  }
                  else {
                     ShowTypeMismatchMessageBox( selectedFieldDbType );
                  }
               }
            }
         }
      }

      /// <summary>
      /// Runs the manager's add wizard and selects the new source when the wizard reports success.
      /// </summary>
      private void addItem_ItemClick( object sender, ItemClickEventArgs e ) {
         if ( DataSourceManager != null ) {
            DataSource newDataSource;
            if ( DataSourceManager.AddDataSourceFromWizard( out newDataSource ) ) {
               SelectDataSource( newDataSource.DataSourceName );
            }
         }
      }

      /// <summary>
      /// Rebuilds the source menu when the manager adds a source, passing e.DataSource.Name as the
      /// name to select, or an empty string when the event carries no source.
      /// </summary>
      void m_dataSourceManager_DataSourceAdded( object sender, DataSourceEventArgs e ) {
         // If the data source has been added successfully, refresh the list and display the results.
          PopulateDataSourceDropdownMenu( e.DataSource != null ? e.DataSource.Name : "" );
      }

      /// <summary>
      /// Both field buttons share dataFieldPopupMenu; these two handlers record which one opened
      /// it, for SelectFieldItemClick.
      /// </summary>
      private void dataFieldDropDown2_ShowDropDownControl( object sender, ShowDropDownControlEventArgs e ) {
         m_secondDataFieldDropdownOpen = true;
      }

      private void dataFieldDropDown_ShowDropDownControl( object sender, ShowDropDownControlEventArgs e ) {
         m_secondDataFieldDropdownOpen = false;
      }

      /// <summary>
      /// Attached only by DBFieldSettingsControl_Load at the restricted license levels; shows the
      /// unavailable text just below the control for the global popup duration.
      /// </summary>
      private void groupControl1_MouseEnter( object sender, EventArgs e ) {
         if ( _disabledToolTip == null ) {
            _disabledToolTip = new ToolTip();
         }
         _disabledToolTip.Show( TemplateResources.FeatureUnavailable, this, new Point( 0, Height ), Globals.TOOLTIP_POPUP_DURATION );
      }

      /// <summary>
      /// At the Evaluation and SoftwareService levels, every control in the group is disabled and
      /// the tooltip handler is attached. AllowModifications ignores writes at these levels, so it
      /// cannot undo the lock.
      /// </summary>
      private void DBFieldSettingsControl_Load( object sender, EventArgs e ) {
         if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_Evaluation || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AIDLT_SoftwareService ) {
            foreach ( var ctrl in groupControl1.Controls ) {
               // All control option must appear grey
               ( (System.Windows.Forms.Control)ctrl ).Enabled = false;
            }
            groupControl1.MouseEnter += groupControl1_MouseEnter;
         }
      }

      /// <summary>
      /// Ignores clicks within CLICK_TIME_SPAN of any popup closing. Example: a menu closes at t =
      /// 0, a click at 100 ms is ignored, and a click at 300 ms opens the menu.
      /// </summary>
      private void dataSourceDropDown_Click( object sender, EventArgs e ) {
         if ( DateTime.Now - m_dropDownCloseTime > CLICK_TIME_SPAN ) {
            dataSourceDropDown.ShowDropDown();
         }
      }

      /// <summary>
      /// Written by the CloseUp handler of each of the three menus, so closing one menu also blocks
      /// the other buttons for that span; the second field button shares the field menu's handler.
      /// </summary>
      private DateTime m_dropDownCloseTime = DateTime.MinValue;
      private void dataSourcePopupMenu_CloseUp( object sender, EventArgs e ) {
         m_dropDownCloseTime = DateTime.Now;
      }

      private void dataTableDropDown_Click( object sender, EventArgs e ) {
         if ( DateTime.Now - m_dropDownCloseTime > CLICK_TIME_SPAN ) {
            dataTableDropDown.ShowDropDown();
         }
      }

      private void dataTablePopupMenu_CloseUp( object sender, EventArgs e ) {
         m_dropDownCloseTime = DateTime.Now;
      }

      private void dataFieldDropDown_Click( object sender, EventArgs e ) {
         if ( DateTime.Now - m_dropDownCloseTime > CLICK_TIME_SPAN ) {
            dataFieldDropDown.ShowDropDown();
         }
      }

      private void dataFieldPopupMenu_CloseUp( object sender, EventArgs e ) {
         m_dropDownCloseTime = DateTime.Now;
      }

      private void dataFieldDropDown2_Click( object sender, EventArgs e ) {
         if ( DateTime.Now - m_dropDownCloseTime > CLICK_TIME_SPAN ) {
            dataFieldDropDown2.ShowDropDown();
         }
      }

      /// <summary>
      /// Disposes the container that owns the popup menus and the bar manager.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         if ( disposing && ( components != null ) ) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Designer layout: all buttons and labels sit inside groupControl1, whose children
      /// DBFieldSettingsControl_Load disables. Both field buttons use dataFieldPopupMenu, and only
      /// these two handle ShowDropDownControl.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DBFieldSettingsControl ) );
         this.dataFieldDropDown = new DropDownButton();
         this.dataFieldPopupMenu = new PopupMenu( this.components );
         this.barManager1 = new BarManager( this.components );
         this.dataTableDropDown = new DropDownButton();
         this.dataTablePopupMenu = new PopupMenu( this.components );
         this.dataSourceDropDown = new DropDownButton();
         this.dataSourcePopupMenu = new PopupMenu( this.components );
         this.labelControl3 = new LabelControl();
         this.labelControl2 = new LabelControl();
         this.labelControl1 = new LabelControl();
         this.groupControl1 = new GroupControl();
         this.labelControl4 = new LabelControl();
         this.dataFieldDropDown2 = new DropDownButton();
         ( (System.ComponentModel.ISupportInitialize)( this.dataFieldPopupMenu ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.barManager1 ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.dataTablePopupMenu ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.dataSourcePopupMenu ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.groupControl1 ) ).BeginInit();
         this.groupControl1.SuspendLayout();
         this.SuspendLayout();
         // 
         // dataFieldDropDown
         // 
         resources.ApplyResources( this.dataFieldDropDown, "dataFieldDropDown" );
         this.dataFieldDropDown.DropDownControl = this.dataFieldPopupMenu;
         this.dataFieldDropDown.Name = "dataFieldDropDown";
         this.dataFieldDropDown.ShowDropDownControl += new ShowDropDownControlEventHandler( this.dataFieldDropDown_ShowDropDownControl );
         this.dataFieldDropDown.Click += new System.EventHandler( this.dataFieldDropDown_Click );
         // 
         // dataFieldPopupMenu
         // 
         this.dataFieldPopupMenu.Manager = this.barManager1;
         this.dataFieldPopupMenu.Name = "dataFieldPopupMenu";
         this.dataFieldPopupMenu.CloseUp += new System.EventHandler( this.dataFieldPopupMenu_CloseUp );
         // 
         // barManager1
         // 
         this.barManager1.AllowCustomization = false;
         this.barManager1.AllowMoveBarOnToolbar = false;
         this.barManager1.DockingEnabled = false;
         this.barManager1.Form = this;
         this.barManager1.MaxItemId = 0;
         // 
         // dataTableDropDown
         // 
         resources.ApplyResources( this.dataTableDropDown, "dataTableDropDown" );
         this.dataTableDropDown.DropDownControl = this.dataTablePopupMenu;
         this.dataTableDropDown.Name = "dataTableDropDown";
         this.dataTableDropDown.Click += new System.EventHandler( this.dataTableDropDown_Click );
         // 
         // dataTablePopupMenu
         // 
         this.dataTablePopupMenu.Manager = this.barManager1;
         this.dataTablePopupMenu.Name = "dataTablePopupMenu";
         this.dataTablePopupMenu.CloseUp += new System.EventHandler( this.dataTablePopupMenu_CloseUp );
         // 
         // dataSourceDropDown
         // 
         resources.ApplyResources( this.dataSourceDropDown, "dataSourceDropDown" );
         this.dataSourceDropDown.DropDownControl = this.dataSourcePopupMenu;
         this.dataSourceDropDown.MenuManager = this.barManager1;
         this.dataSourceDropDown.Name = "dataSourceDropDown";
         this.dataSourceDropDown.Click += new System.EventHandler( this.dataSourceDropDown_Click );
         // 
         // dataSourcePopupMenu
         // 
         this.dataSourcePopupMenu.Manager = this.barManager1;
         this.dataSourcePopupMenu.Name = "dataSourcePopupMenu";
         this.dataSourcePopupMenu.CloseUp += new System.EventHandler( this.dataSourcePopupMenu_CloseUp );
         // 
         // labelControl3
         // 
         this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
         resources.ApplyResources( this.labelControl3, "labelControl3" );
         this.labelControl3.Name = "labelControl3";
         // 
         // labelControl2
         // 
         this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
         resources.ApplyResources( this.labelControl2, "labelControl2" );
         this.labelControl2.Name = "labelControl2";
         // 
         // labelControl1
         // 
         this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
         resources.ApplyResources( this.labelControl1, "labelControl1" );
         this.labelControl1.Name = "labelControl1";
         // 
         // groupControl1
         // 
         this.groupControl1.Controls.Add( this.labelControl4 );
         this.groupControl1.Controls.Add( this.dataFieldDropDown2 );
         this.groupControl1.Controls.Add( this.dataSourceDropDown );
         this.groupControl1.Controls.Add( this.dataFieldDropDown );
         this.groupControl1.Controls.Add( this.labelControl1 );
         this.groupControl1.Controls.Add( this.labelControl3 );
         this.groupControl1.Controls.Add( this.dataTableDropDown );
         this.groupControl1.Controls.Add( this.labelControl2 );
         resources.ApplyResources( this.groupControl1, "groupControl1" );
         this.groupControl1.Name = "groupControl1";
         // 
         // labelControl4
         // 
         this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
         resources.ApplyResources( this.labelControl4, "labelControl4" );
         this.labelControl4.Name = "labelControl4";
         // 
         // dataFieldDropDown2
         // 
         resources.ApplyResources( this.dataFieldDropDown2, "dataFieldDropDown2" );
         this.dataFieldDropDown2.DropDownControl = this.dataFieldPopupMenu;
         this.dataFieldDropDown2.Name = "dataFieldDropDown2";
         this.dataFieldDropDown2.ShowDropDownControl += new ShowDropDownControlEventHandler( this.dataFieldDropDown2_ShowDropDownControl );
         this.dataFieldDropDown2.Click += new System.EventHandler( this.dataFieldDropDown2_Click );
         // 
         // DBFieldSettingsControl
         // 
         this.Appearance.BackColor = ( (Color)( resources.GetObject( "DBFieldSettingsControl.Appearance.BackColor" ) ) );
         this.Appearance.Options.UseBackColor = true;
         resources.ApplyResources( this, "$this" );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add( this.groupControl1 );
         this.Name = "DBFieldSettingsControl";
         this.Load += new System.EventHandler( this.DBFieldSettingsControl_Load );
         ( (System.ComponentModel.ISupportInitialize)( this.dataFieldPopupMenu ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.barManager1 ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.dataTablePopupMenu ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.dataSourcePopupMenu ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.groupControl1 ) ).EndInit();
         this.groupControl1.ResumeLayout( false );
         this.ResumeLayout( false );
      }
   }
}
