/*
 * Wraps one card template's record store. It binds the template's data fields to their data
 * sources, creates or extends the native record table, and opens a browser over a filtered query
 * sorted by key. Reads and writes go through the _dbBrowser and _cardDB built by Open. Each move
 * copies the browser's current record into the template's DataFieldManager, so template field
 * values follow the cursor. Image columns are loaded for the viewed record and swapped for a
 * placeholder image when the view moves on or a save finishes. Many helpers walk the result set
 * and then restore the previous position, and navigation and updates serialize on a replaceable
 * lock object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// Holds one open query at a time: Open replaces _cardDB, _queryContext, _dbBrowser and
    /// _virtualRecordList together. Members that read them, such as RecordCount or
    /// CurrentRecordSet, need Open to have run first.
    /// </summary>
    public class CardDatabase
    {
        /// <summary>
        /// Pairs a table name with its columns, keyed by name in sorted order. Only the constructor
        /// creates the list, so default(TableInfo) has a null Columns. Because this is a struct,
        /// copies share the same SortedList instance rather than a copy of it.
        /// </summary>
        public struct TableInfo
        {
            private string _name;
            private SortedList<string, ColumnInfo> _columns;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public SortedList<string, ColumnInfo> Columns
            {
                get { return _columns; }
                set { _columns = value; }
            }

            public TableInfo(string name)
            {
                _name = name;
                _columns = new SortedList<string, ColumnInfo>();
            }
        }

        /// <summary>
        /// Keeps a column name with a numeric data type code and translates the code into a DbType
        /// each time DbType is read.
        /// </summary>
        public struct ColumnInfo
        {
            private string _name;
            private int _adoDataType;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public DbType DbType
            {
                get
                {
                    // Groups of codes map to Int32, Int64, Boolean or DateTime. The listed string
                    // codes and every unlisted code give String, so an unknown code is read as
                    // text rather than rejected; for example 16 yields Int32 and 999 yields
                    // String.
                    switch (_adoDataType)
                    {
                        case 2:
                        case 3:
                        case 16:
                            return DbType.Int32;
                        case 4:
                        case 5:
                        case 6:
                        case 14:
                        case 20:
                        case 131:
                            return DbType.Int64;
                        case 11:
                            return DbType.Boolean;
                        case 7:
                        case 133:
                        case 134:
                        case 135:
                            return DbType.DateTime;
                        case 129:
                        case 130:
                        case 200:
                        case 201:
                            return DbType.String;
                        default:
                            return DbType.String;
                    }
                }
            }

            public ColumnInfo(string name, int adoDataType)
            {
                _name = name;
                _adoDataType = adoDataType;
            }
        }

        /// <summary>
        /// Identifies a table by data source name, table name and schema. SetProviderLinkInfo
        /// receives these as dictionary keys; as a struct without its own Equals, the default
        /// value-type equality compares all three fields.
        /// </summary>
        public struct DataSourceInfo
        {
            public string DataSourceName;
            public string TableName;
            public string SchemaName;

            public DataSourceInfo(string dataSourceName, string tableName, string schemaName)
            {
                DataSourceName = dataSourceName;
                TableName = tableName;
                SchemaName = schemaName;
            }

            public override string ToString()
            {
                // Joins the three parts with backslashes, e.g. data source Main, table Cards and
                // schema dbo give Main\Cards\dbo; a null part contributes an empty string.
                return DataSourceName + "\\" + TableName + "\\" + SchemaName;
            }
        }

        #region Private Member Variables

        /// <summary>
        /// The initializer is replaced in every constructor by AppData.DA.CreateNativeDataSource().
        /// This is the source whose record table is checked, created and altered below.
        /// </summary>
        DataSource _nativeDataSource = new DataSource();

        Template.CardTemplate _cardTemplate;

        /// <summary>
        /// Record layout taken from the template's DataFieldManager; the table-existence, column
        /// and create calls below all pass it to the provider.
        /// </summary>
        Data.CardRecordDefinition _cardRecordDefinition;

        /// <summary>
        /// Both are built fresh by Open. _cardDBLink collects one provider link per referenced data
        /// source during SetProviderLinkInfo, and _cardDB runs queries and updates through it.
        /// </summary>
        Data.CardDB _cardDB;
        Data.CardDBLink _cardDBLink;

        /// <summary>
        /// The query the browser runs. SetFilterCriteria writes filters into this object, so it
        /// must already exist (Open creates it) before any Refresh that takes a query context.
        /// </summary>
        private Data.QueryContext _queryContext;

        /// <summary>
        /// Cursor over the current query result; most properties and methods dereference it without
        /// a null check.
        /// </summary>
        public Data.ICardDBBrowser _dbBrowser;

        private bool _isOpen = false;
        
        /// <summary>
        /// Its RecordModified, RecordAdded, RecordDeleted and SelectModified flags describe pending
        /// edits. They decide whether records are reloaded, images cleared or saves attempted.
        /// </summary>
        private VirtualRecordList _virtualRecordList;

        private string _searchValue = String.Empty;

        private string _name = String.Empty;

        /// <summary>
        /// Stays -1 until assigned through LastRecordAddedIndex; nothing else in this class changes
        /// it.
        /// </summary>
        private int _lastRecordAddedIndex = -1;

        /// <summary>
        /// Index of the record whose full data, including images, GetRecordAt last loaded. After a
        /// save, UpdateRecords clears that record's images and resets this to -1, or to the index
        /// of a record just added.
        /// </summary>
        private int _previousRecordWithImageIndex = -1;

        /// <summary>
        /// Index of a record added through data entry, noted in UpdateRecords before saving so that
        /// its images are the next ones cleared after the following save; -1 when none.
        /// </summary>
        private int _lastRecordAddedWithImageIndex = -1;

        /// <summary>
        /// Position of the field captioned "Voided" in the record definition, set by Open. It is -1
        /// when the template has no such field, which makes CurrentRecordIsVoided report false.
        /// </summary>
        private int m_voidColumnIndex = -1;

        /// <summary>
        /// Maps each key field value in the current record set to its zero-based position.
        /// GetRecordByKeyValue rebuilds it lazily when the dirty flag is set, and Open, refreshes
        /// and saves that add or delete records set that flag.
        /// </summary>
        private Dictionary<Object, Int32> m_keyFieldIndex;
        private Boolean m_keyFieldIndexDirty = true;

        /// <summary>
        /// Optional delegate that turns a sorted view position into a record index; when it is
        /// null, GetSortedRecordIndex returns the index unchanged.
        /// </summary>
        public SortedIndexResolver _sortedIndexResolver;

        #endregion

        #region Public Static Variables

        /// <summary>
        /// Appended to an image field's name to form its companion date field, e.g. "Photo" gives
        /// "Photo_Date". UpdateRecords stamps that field when an image column is saved.
        /// </summary>
        public static readonly string IMAGE_DATE_FIELD_SUFFIX = "_Date";

        #endregion

        #region Private Static Variables

        /// <summary>
        /// Appended to an image or photo field's name for its internal flag field, e.g. "Photo
        /// (Exists)". SetProviderLinkInfo skips fields whose names contain it when it builds data
        /// bindings.
        /// </summary>
        private const string IMAGE_EXITS_SUFFIX = " (Exists)";

        /// This is used in the database to denote the existence of a image for one of the three type of image fields

        private const string IMAGE_EXITS_DBNAME_SUFFIX = "(?)";

        /// <summary>
        /// Cached bytes of the placeholder image, shared by all instances; null until NullImage is
        /// first read.
        /// </summary>
        static private Byte[] m_nullImage = null;

        #endregion

        #region Internal Static Properties

        /// <summary>
        /// when user clears image data of Photo, Thumbnail, or Signature on Edit the card view form or while importing, following image is loaded into database in its place.
        /// </summary>
        static internal Byte[] NullImage
        {
            get
            {
                // Serializes the resource image once, in its own raw format, and keeps the bytes,
                // so later reads return the same array without encoding again.
                if (m_nullImage == null)
                {
                    using (MemoryStream m = new MemoryStream())
                    {
                        Core.Properties.Resources.NullImage.Save(m, Core.Properties.Resources.NullImage.RawFormat);
                        m_nullImage = m.ToArray();
                    }
                }
                return m_nullImage;
            }
        }

        #endregion

        #region Public Properties

        public VirtualRecordList VirtualRecordList
        {
            get { return _virtualRecordList; }
            set { _virtualRecordList = value; }
        }
        
        public VirtualDataTable VirtualDataTable
        {
            // Reads through _virtualRecordList, which is null until Open runs.
            get { return _virtualRecordList.VirtualDataTable; }
        }

        public SortedIndexResolver SortedIndexResolver
        {
            get { return _sortedIndexResolver; }
            set { _sortedIndexResolver = value; }
        }

        /// <summary>
        /// Gets or sets the name of the CardDatabase object
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        /// <summary>
        /// Gets or sets the _cardTemplate variable
        /// </summary>
        public Template.CardTemplate CardTemplate
        {
            get { return _cardTemplate; }
            set { _cardTemplate = value; }
        }

        public DataSource NativeDataSource
        {
            get { return _nativeDataSource; }
            set { _nativeDataSource = value; }
        }

        /// <summary>
        /// gets CardRecord object for the current record
        /// </summary>
        public CardRecord CurrentCardRecord
        {
            get
            {
                // Each read builds a new CardRecord wrapper around the browser's current record,
                // so two reads give different objects for the same row. Returns null when there is
                // no browser or no current record.
                return _dbBrowser != null && _dbBrowser.CurrentCardRecord != null ? new CardRecord(this, (Data.CardRecord)_dbBrowser.CurrentCardRecord) : null;
            }
        }

        /// <summary>
        /// gets true if the browser for the database is currently at the End of file
        /// </summary>
        public bool CurrentRecordIsAtEnd
        {
            // Throws if used before Open, because _dbBrowser is still null; the same holds for
            // CurrentRecordIsAtBegin and RecordCount.
            get { return _dbBrowser.IsAtEnd(); }
        }

        /// <summary>
        /// gets true if the browser for the database is currently at the Start of file
        /// </summary>
        public bool CurrentRecordIsAtBegin
        {
            get { return _dbBrowser.IsAtBegin(); }
        }

        /// <summary>
        /// Gets the number of records in the database
        /// </summary>
        public long TotalRecordCount
        {
            // Count kept by _cardDB for the whole table, as refreshed by UpdateTotalRecordCount.
            // RecordCount and CurrentRecordCount describe the current query instead.
            get { return _cardDB.TotalRecordCount; }
        }

        /// <summary>
        /// Gets number of Records for the current view
        /// </summary>
        public long RecordCount
        {
            get { return _dbBrowser.GetRecordCount(); }
        }

        /// <summary>
        /// Gets or Sets the number of records for the current view
        /// </summary>
        public long CurrentRecordCount
        {
            get
            {
                // Returns 0 before Open; the setter has no such guard and needs _cardDB to exist.
                return _cardDB != null ? _cardDB.CurrentRecordCount : 0;
            }
            set
            {
                _cardDB.CurrentRecordCount = value;
            }
        }

        /// <summary>
        /// gets the current position of the dbbrowser object
        /// </summary>
        public long CurrentIndex
        {
            // Returns -1 when no browser exists yet. MoveToRecordPosition ignores negative values,
            // so restoring a saved -1 leaves the cursor where it is.
            get { return _dbBrowser != null ? _dbBrowser.CurrentIndex : -1; }
        }

        /// <summary>
        /// Determines if the current card record is available and has been void
        /// </summary>
        public bool CurrentRecordIsVoided
        {
            get
            {
                try
                {
                    // Any failure is caught and read as not voided, such as m_voidColumnIndex
                    // being -1, no current record, or a value that is not Boolean. A DBNull value
                    // also counts as not voided.
                    object temp = CurrentCardRecord.Fields[m_voidColumnIndex].Value;
                    return !(temp is DBNull) && (Boolean)temp;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the last record added
        /// </summary>
        public int LastRecordAddedIndex
        {
            get { return _lastRecordAddedIndex; }
            set { _lastRecordAddedIndex = value; }
        }

        public Data.CardRecordSet CurrentRecordSet
        {
            get { return _dbBrowser.CurrentRecordSet; }
        }

        public DataSet CardDataSet
        {
            // The DataSet behind the browser's current record set; RollBackRecordValue reads its
            // first table to locate the key column.
            get { return CurrentRecordSet.CardDataSet; }
        }

        public Object CardDatabaseLock
        {
            // Navigation, record access and update methods lock on whatever object this holds when
            // they run. Assigning one shared object makes several instances serialize with each
            // other.
            get { return m_cardDatabaseLock; }
            set { m_cardDatabaseLock = value; }
        }

        private Object m_cardDatabaseLock = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new CardDatabase
        /// </summary>
        public CardDatabase()
        {
            // Only the native data source is set here; the template and the record definition stay
            // null.
            _nativeDataSource = AppData.DA.CreateNativeDataSource();
        }

        /// <summary>
        /// Creates a CardDatabase, required for template creation wizards
        /// </summary>
        /// <param name="templateName">The name of the template to create the database with</param>
        /// <param name="dataFieldManager">Datafield manager of the template</param>
        public CardDatabase(string templateName, Template.DataFieldManager dataFieldManager)
        {
            // Gives the DataFieldManager a back-reference to this instance and takes its record
            // definition. No template is stored, so Open, which reads _cardTemplate, needs
            // CardTemplate assigned first.
            _name = templateName;

            _nativeDataSource = AppData.DA.CreateNativeDataSource();

            dataFieldManager.CardDatabase = this;

            _cardRecordDefinition = dataFieldManager.CardRecordDefinition as Data.CardRecordDefinition;
        }

        /// <summary>
        /// Creates a CardDatabase object using the specified template
        /// </summary>
        /// <param name="cardTemplate">CardTemplates object, represents a CardTemplate</param>
        /// <remarks>
        /// The datafield object's are iterated through and datasource and table name
        /// are reset to values in this CardDatabase object
        /// </remarks>
        public CardDatabase(Template.CardTemplate cardTemplate, bool doNotCreateTemplateTableInDatabase = false, string tableSchema = null)
        {
            // Set when any template field had no data source and was moved onto the native source.
            // That, or a data view template, triggers the table work below; otherwise none of it
            // runs.
            bool doCreateCardRecordTable = false;

            _nativeDataSource = AppData.DA.CreateNativeDataSource();
            
            _cardTemplate = cardTemplate;

            _cardTemplate.DataFieldManager.CardDatabase = this;

            _cardRecordDefinition = cardTemplate.DataFieldManager.CardRecordDefinition as Data.CardRecordDefinition;

            foreach (Template.DataField.ITemplateField dataField in cardTemplate.DataFieldManager)
            {
                // Fields with an empty data source name belong to the template's own table. They
                // are bound to the native source and given a validated form of the template table
                // name.
                if (dataField.DataSource.DataSourceName.Equals(String.Empty))
                {
                    dataField.DataSource = _nativeDataSource;
                    dataField.TableName = Common.Global.CreateValidDBName(_cardTemplate.TableName);
                    doCreateCardRecordTable = true;
                }
                    
            }

            if (doCreateCardRecordTable || cardTemplate.IsDataViewTemplate)
            {
                // For an existing table, missing print and void tracking columns are added when
                // the template has the matching field. Each check pairs a column name with a field
                // caption, e.g. column PrintCount with field "Print Count". A failed add is
                // ignored, so the constructor still completes.
                if (CardRecordTableExits())
                {
                    if (!CardRecordColumnExists("PrintCount") && cardTemplate.DataFieldManager.FieldExists("Print Count"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Print Count"]); }
                        catch { /* not a big deal */ }
                    }
                    if (!CardRecordColumnExists("PrintDateTime") && cardTemplate.DataFieldManager.FieldExists("Print Date"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Print Date"]); }
                        catch { /* not a big deal */ }
                    }
                    if (!CardRecordColumnExists("PrintBy") && cardTemplate.DataFieldManager.FieldExists("Print By"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Print By"]); }
                        catch { /* not a big deal */ }
                    }
                    if (!CardRecordColumnExists("VoidFlag") && cardTemplate.DataFieldManager.FieldExists("Voided"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Voided"]); }
                        catch { /* not a big deal */ }
                    }
                    if (!CardRecordColumnExists("VoidDateTime") && cardTemplate.DataFieldManager.FieldExists("Void Date"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Void Date"]); }
                        catch { /* not a big deal */ }
                    }
                    if (!CardRecordColumnExists("VoidBy") && cardTemplate.DataFieldManager.FieldExists("Void By"))
                    {
                        try { AddCardRecordColumn(cardTemplate.DataFieldManager["Void By"]); }
                        catch { /* not a big deal */ }
                    }
                    // Each writable image field gets a read-only date field on the native source,
                    // and its column is added when absent. Fields appended during the loop raise
                    // Count, but they are Date fields and are not processed again. For example,
                    // "Back Image" gets "Back Image_Date" with DB name "Back_Image_Date".
                    for (int i = 0; i < cardTemplate.DataFieldManager.Count; i++)
                    {
                        Template.DataField.ITemplateField dataField = cardTemplate.DataFieldManager[i];
                        if (dataField.FieldType == Template.DataField.DataFieldType.Image
                            && !dataField.DataSource.IsReadOnly)
                        {
                            Template.DataField.ITemplateField imageDate 
                                = cardTemplate.DataFieldManager.CreateAndAddDataField(Template.DataField.DataFieldType.Date,
                                dataField.Name + IMAGE_DATE_FIELD_SUFFIX, null, _nativeDataSource,
                                cardTemplate.TableName, dataField.Name.Replace(' ', '_') + IMAGE_DATE_FIELD_SUFFIX, false);
                            imageDate.IsReadOnlyField = true;
                            if (!CardRecordColumnExists(imageDate.Name))
                                AddCardRecordColumn(imageDate);
                        }
                    }
                }
                else if (cardTemplate.DataFieldManager.KeyField.DataSource.ProviderType != DataSource.ProviderTypeEnum.PelveRo)
                {
                    if (!doNotCreateTemplateTableInDatabase)
                    {
                        // The image date fields are added before CreateCardRecordTable so that
                        // their columns are part of the new table, instead of being added one by
                        // one as in the branch above.
                        for (int i = 0; i < cardTemplate.DataFieldManager.Count; i++)
                        {
                            Template.DataField.ITemplateField dataField = cardTemplate.DataFieldManager[i];
                            if (dataField.FieldType == Template.DataField.DataFieldType.Image
                                && !dataField.DataSource.IsReadOnly)
                            {
                                Template.DataField.ITemplateField imageDate 
                                    = cardTemplate.DataFieldManager.CreateAndAddDataField(Template.DataField.DataFieldType.Date, 
                                    dataField.Name + IMAGE_DATE_FIELD_SUFFIX, null, _nativeDataSource, 
                                    cardTemplate.TableName, dataField.Name.Replace(' ', '_') + IMAGE_DATE_FIELD_SUFFIX, false);
                                imageDate.IsReadOnlyField = true;
                            }
                        }
                        // create the cardrecord table
                        CreateCardRecordTable(tableSchema);
                    }
                }
                // In both branches, every Image or Photo field gets an internal read-only Bool
                // flag field on the same data source and table. Its DB name is the image field's
                // DB name with underscores for spaces, plus IMAGE_EXITS_DBNAME_SUFFIX.
                // SetProviderLinkInfo leaves these flag fields unbound.
                for (int i = 0; i < cardTemplate.DataFieldManager.Count; i++)
                {
                    Template.DataField.ITemplateField dataField = cardTemplate.DataFieldManager[i];
                    if (dataField.FieldType == Template.DataField.DataFieldType.Image
                        || dataField.FieldType == Template.DataField.DataFieldType.Photo)
                    {
                        Template.DataField.ITemplateField imageDoesExist
                            = cardTemplate.DataFieldManager.CreateAndAddDataField(Template.DataField.DataFieldType.Bool,
                            dataField.Name + IMAGE_EXITS_SUFFIX, null, dataField.DataSource,
                            dataField.TableName, dataField.DBName.Replace(' ', '_') + IMAGE_EXITS_DBNAME_SUFFIX, false);
                        imageDoesExist.IsInternal = true;
                        imageDoesExist.IsReadOnlyField = true;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a CardDatabase using a Data View
        /// </summary>
        /// <param name="dataView"></param>
        public CardDatabase(DataView dataView) : this(new Template.CardTemplate(dataView), true)
        {

        }

        /// <summary>
        /// Creates a Card Database
        /// </summary>
        /// <remarks>
        /// This constructor was built for the Data View feature which required the new 
        /// binary file was needed along with the template information.
        /// </remarks>
        /// <param name="template"></param>
        /// <param name="dvCardDatabase"></param>
        public CardDatabase(Template.CardTemplate template, CardDatabase dvCardDatabase) : this(template)
        {
            // Reads the current key value from the data view database's template fields and opens
            // this database filtered to rows whose key column equals it, then moves to the first
            // match. For example, with the data view on key 42, only rows keyed 42 are loaded.
            string dvKeyFieldName = dvCardDatabase.CardTemplate.DataFieldManager.KeyField.Name;
            string dvkeyFieldDbName = dvCardDatabase.CardTemplate.DataFieldManager.KeyField.DBName;

            object keyValue = dvCardDatabase.CardTemplate.DataFieldManager[dvKeyFieldName].GetRawValue(dvCardDatabase.CardTemplate.DataFieldManager);
            Data.QueryContext context = new Data.QueryContext();
            context.FilterItems.Add(new Data.Filter(dvkeyFieldDbName, Data.Filter.Operator.Equal, keyValue));
            Open(context);
            MoveToFirstRecord();
        }

        #endregion
        
        #region Open/Close

        /// <summary>
        /// Opens with an empty query context and the photo-exists query enabled.
        /// </summary>
        public void Open()
        {
            Open(true);
        }

        /// <summary>
        /// opens the current CardDatabase object
        /// </summary>
        public void Open(Data.QueryContext queryContext, bool performPhotoExistsQuery)
        {
            // Builds the data path in order: the link, the provider bindings that fill the link,
            // the CardDB configured from global settings, and a query context taken from that
            // CardDB. SetProviderLinkInfo writes into _cardDBLink, and SetFilterCriteria writes
            // into _queryContext, so each needs the object before it.
            try
            {
                _cardDBLink = new Data.CardDBLink(_cardRecordDefinition);

                SetProviderLinkInfo(_cardTemplate.DataFieldManager);

                _cardDB = new Data.CardDB(_cardRecordDefinition, _cardDBLink);
                _cardDB.NativeDataSourceName = _nativeDataSource.DataSourceName;
                _cardDB.NativeDataSourceTableName = _cardTemplate.TableName;
                _cardDB.MaxQueryRecords = Common.Global.MaxQueryRecords;
                // Optimistic concurrency stays on unless the ConcurrencyUpdateOverride setting is
                // true.
                _cardDB.UseOptimisticConcurrency = !AppData.DA.Config.GetBoolValue("ConcurrencyUpdateOverride");
                _cardDB.Open();
                
                _queryContext = _cardDB.NewQueryContext();

                SetFilterCriteria(queryContext);

                // Results are sorted ascending by the key field; this is added after the caller's
                // filters have been copied in.
                _queryContext.SortingItems.Add(new Data.SortCriteria(_cardRecordDefinition.KeyField.Name, Data.SortDirection.Ascending));

                _dbBrowser = new Data.SimpleDbBrowser(_cardDB, _queryContext, Common.Global.MaxQueryRecords, performPhotoExistsQuery);

                _isOpen = true;

                _virtualRecordList = new VirtualRecordList(this);
                
                // Locates the "Voided" field so CurrentRecordIsVoided can read it by position.
                Data.IDataFieldDefinition field = _cardRecordDefinition.FieldDefinitions.FindByCaption("Voided");
                m_voidColumnIndex = field != null ? _cardRecordDefinition.FieldDefinitions.IndexOf(field) : -1;

                // A new query invalidates the key index; it is rebuilt on the next key lookup.
                m_keyFieldIndexDirty = true;
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory leaves the database usable. The query is replaced by
                // SetDefaultQueryContext, a fresh browser and record list are built, and the error
                // is rethrown with a resource message.
                _queryContext = SetDefaultQueryContext();
                _dbBrowser = new Data.SimpleDbBrowser(_cardDB, _queryContext, Common.Global.MaxQueryRecords);
                _isOpen = true;
                _virtualRecordList = new VirtualRecordList(this);
                throw new OutOfMemoryException(Core.Properties.Resources.OutOfMemoryError);
            }
            catch (Exception ex)
            {
                // Other failures mark the database closed, log the whole exception chain and
                // rethrow it wrapped by DBException.FromProvider.
                _isOpen = false;
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }

        public void Open(Data.QueryContext queryContext)
        {
            Open(queryContext, true);
        }

        public void Open(bool performPhotoExistsQuery)
        {
            Open(new Data.QueryContext(), performPhotoExistsQuery);
        }

        /// <summary>
        /// This flags primarily supports the unit testing.
        /// </summary>
        public bool CDatabaseLogAllActivity
        {
            // When true, FindNewRecords logs a CardEntered activity for each new record instead of
            // writing one summary line.
            get;
            set;
        }

        #endregion

        #region Browsing

        public void MoveToFirstRecord()
        {
            // After moving, the template's DataFieldManager is pointed at the new current record.
            // The key and selection loops below read field values through the DataFieldManager and
            // rely on this. With an empty result set, the DataFieldManager keeps its previous
            // record.
            lock (m_cardDatabaseLock)
            {
                _dbBrowser.MoveToFirst();

                if (CurrentCardRecord != null)
                    _cardTemplate.DataFieldManager.CardRecord = CurrentCardRecord.AsCardRecord;
            }
        }

        public void MoveToNextRecord()
        {
            lock (m_cardDatabaseLock)
            {
                _dbBrowser.MoveToNext();

                bool b = _dbBrowser.IsAtEnd();

                if (CurrentCardRecord != null)
                    _cardTemplate.DataFieldManager.CardRecord = CurrentCardRecord.AsCardRecord;
            }
        }

        public void MoveToLastRecord()
        {
            lock (m_cardDatabaseLock)
            {
                _dbBrowser.MoveToLast();

                if (CurrentCardRecord != null)
                    _cardTemplate.DataFieldManager.CardRecord = CurrentCardRecord.AsCardRecord;

            }
        }

        public void MoveToPreviousRecord()
        {
            lock (m_cardDatabaseLock)
            {
                _dbBrowser.MoveToPrevious();

                if (CurrentCardRecord != null)
                    _cardTemplate.DataFieldManager.CardRecord = CurrentCardRecord.AsCardRecord;
            }
        }

        public void MoveToRecordPosition(int index)
        {
            lock (m_cardDatabaseLock)
            {
                // Negative indexes are ignored, so a saved CurrentIndex of -1 can be passed back
                // without moving. MoveToRecordPos receives index + 1, e.g. zero-based index 0 is
                // passed as 1.
                if (index >= 0)
                {
                    _dbBrowser.MoveToRecordPos(index + 1);
                    System.Diagnostics.Debug.WriteLine("{0}   Move to Record Index: {1}", _name, index);

                    if (CurrentCardRecord != null)
                        _cardTemplate.DataFieldManager.CardRecord = CurrentCardRecord.AsCardRecord;
                }
            }
        }

        #endregion

        #region Record Access

        /// <summary>
        /// Gets the first record
        /// </summary>
        /// <returns></returns>
        public CardRecord GetFirstRecord()
        {
            lock (m_cardDatabaseLock)
            {
                // Clear out image fields for previously selected record
                // There's no reason to pull in an image that will just get discarded.
                if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                {
                    ClearImageFieldsForCurrentRecord();
                }
                MoveToFirstRecord();
                return GetRecordAt((int)CurrentIndex);
            }
        }

        /// <summary>
        /// Gets the next record
        /// </summary>
        /// <returns></returns>
        public CardRecord GetNextRecord()
        {
            // Same clear, move and load sequence as GetFirstRecord, one step forward.
            lock (m_cardDatabaseLock)
            {
                // Clear out image fields for previously selected record
                // There's no reason to pull in an image that will just get discarded.
                if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                {
                    ClearImageFieldsForCurrentRecord();
                }
                MoveToNextRecord();
                return GetRecordAt((int)CurrentIndex);
            }
        }

        /// <summary>
        /// Gets the last record
        /// </summary>
        /// <returns></returns>
        public CardRecord GetLastRecord()
        {
            // Same clear, move and load sequence as GetFirstRecord, at the last record.
            lock (m_cardDatabaseLock)
            {
                // Clear out image fields for previously selected record
                // There's no reason to pull in an image that will just get discarded.
                if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                {
                    ClearImageFieldsForCurrentRecord();
                }
                MoveToLastRecord();
                return GetRecordAt((int)CurrentIndex);
            }
        }

        /// <summary>
        /// Gets the previous record
        /// </summary>
        /// <returns></returns>
        public CardRecord GetPreviousRecord()
        {
            // Same clear, move and load sequence as GetFirstRecord, one step back.
            lock (m_cardDatabaseLock)
            {
                // Clear out image fields for previously selected record
                // There's no reason to pull in an image that will just get discarded.
                if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                {
                    ClearImageFieldsForCurrentRecord();
                }
                MoveToPreviousRecord();
                return GetRecordAt((int)CurrentIndex);
            }
        }

        /// <summary>
        /// Gets the record at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CardRecord GetRecordAt(int index)
        {
            lock (m_cardDatabaseLock)
            {
                // A negative index skips all loading and returns the current record, which may be
                // null.
                if (index >= 0)
                {
                    // Clear out image fields for previously selected record
                    // There's no reason to pull in an image that will just get discarded.
                    if (index != CurrentIndex)
                    {
                        if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                            ClearImageFieldsForCurrentRecord();
                        MoveToRecordPosition(index);
                    }

                    System.Diagnostics.Debug.WriteLine("{0}   GetRecordAt: {1}  Recordcount: {2}", _name, index, _cardDB.CurrentRecordCount);

                    // Don't trash the updated data by reading it from the database.
                    if (!(_virtualRecordList.RecordModified || _virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted))
                    {
                        try
                        {
                            _cardDB.SelectRecordAt(CurrentRecordSet, index);
                            _previousRecordWithImageIndex = (int) CurrentIndex;
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            throw Exceptions.DBException.FromProvider(ex);
                        }
                    }
                }
                return CurrentCardRecord;
            }
        }

        /// <summary>
        /// Gets the sorted record at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CardRecord GetSortedRecordAt(int index)
        {
            lock (m_cardDatabaseLock)
            {
                if (index >= 0)
                {
                    // The sorted position is turned into a record index before loading, e.g. with
                    // a resolver mapping 0 to 7, GetSortedRecordAt(0) returns record 7.
                    return GetRecordAt(GetSortedRecordIndex(index));
                }
                else
                    return CurrentCardRecord;
            }
        }

        /// <summary>
        /// Gets the record matching the given key value
        /// </summary>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public CardRecord GetRecordByKeyValue(Object KeyValue)
		{
            // Finds the record's position in the key index and loads that record through
            // GetRecordAt, which takes the lock. The index is rebuilt first when flagged dirty or
            // when its size differs from the record set's.
            try
            {
                Int32 index = -3;
                string fieldCaption = _cardRecordDefinition.KeyField.Caption;

                // Since the builds of the index is the primary performance consideration, only build the key index table only when RecordSet changes
                if (m_keyFieldIndexDirty)
                    BuildKeyFieldIndex();

                // Defensive: ensure that the KeyField index is the same size as the RecordSet, if not, rebuild it because RecordSet
                // has changed and KeyFieldIndex is stale.
                if (CurrentRecordSet.CardRecords.Count != m_keyFieldIndex.Count)
                {
                    System.Diagnostics.Debug.WriteLine("Mis-matched count between RecordSet and KeyFieldIndex... Rebuild");
                    BuildKeyFieldIndex();
                }

                System.Diagnostics.Stopwatch elapsed = new System.Diagnostics.Stopwatch();
                elapsed.Start();
                // The lookup uses object equality, so the value must match a stored key in both
                // value and type. For example, a boxed Int32 5 does not find a stored Int64 5, and
                // a missing key throws KeyNotFoundException.
                index = m_keyFieldIndex[KeyValue];
                elapsed.Stop();
                System.Diagnostics.Debug.WriteLine("Lookup Record Key: {0} Time: {1} ms", KeyValue, elapsed.ElapsedMilliseconds); 
                return GetRecordAt(index);
            }
            catch (Exception kex)
            {
                // On any failure, including a missing key, every indexed key is logged as a
                // comma-separated list before the exception is rethrown.
                Common.Logging.Instance.LogEvent(this, TraceEventType.Error, "Can't Find Record for Key Value: {0}", KeyValue);
                StringBuilder sb = new StringBuilder();
                sb.Append("Keys: ");
                foreach (Object key in m_keyFieldIndex.Keys)
                {
                    sb.Append(key);
                    sb.Append(", ");
                }
                Common.Logging.Instance.LogEvent(this, TraceEventType.Error, sb.ToString());

                throw kex;
            }
        }
        
        /// <summary>
        /// gets the sorted index of a record within a card database
        /// broke out into a separate function to support re use of the on/off 
        /// feature of the sorted index of a card database
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetSortedRecordIndex(int index)
        {
            if (this.SortedIndexResolver != null)
            {
                return this.SortedIndexResolver(index);
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// Gets whether the record is flagged as voided
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool RecordIsVoidedAt(int index)
        {
            // Moves the cursor to index, reads the void flag and moves back. A negative index does
            // not move, so the current record is tested; the move back also does nothing when the
            // saved index was -1.
            bool isVoided = false;
            int oldIndex = (int)CurrentIndex;
            MoveToRecordPosition(index);
            try
            {
                isVoided = CurrentRecordIsVoided;
            }
            catch { }
            MoveToRecordPosition(oldIndex);
            return isVoided;
        }

        /// <summary>
        /// Builds a Dictionary, used to get KeyValues for useful information on searching, 
        /// the performance is 50 times faster than iterating with MovetoRecordPosition
        /// </summary>
        internal void BuildKeyFieldIndex()
        {
            // Walks the record set once, adding each record's key field value with its position,
            // e.g. keys 1001, 1002, 1005 map to 0, 1, 2. Dictionary.Add throws on a repeated key
            // value, and the dirty flag is cleared only after every record has been added.
            m_keyFieldIndex = new Dictionary<Object, Int32>();
            string fieldCaption = _cardRecordDefinition.KeyField.Caption;

            Stopwatch sw = new Stopwatch();
            sw.Start();
            for (Int32 index = 0; index < CurrentRecordSet.CardRecords.Count; index++)
            {
                m_keyFieldIndex.Add(CurrentRecordSet.CardRecords[index].Fields[fieldCaption].Value, index);
            }
            sw.Stop();
            System.Diagnostics.Debug.WriteLine("Building KeyField Index Time: {0} ms", sw.ElapsedMilliseconds);
            m_keyFieldIndexDirty = false;
        }

        /// <summary>
        /// Clears all image fields for the current record
        /// </summary>
        internal void ClearImageFieldsForCurrentRecord()
        {
            // Replaces each non-null binary field of the current record with the shared NullImage
            // bytes. The row is then accepted, so the placeholder counts as its stored state
            // rather than a pending edit. Nothing happens when there is no current record.
            lock (m_cardDatabaseLock)
            {
                if (CurrentCardRecord != null)
                {
                    // Don't clear record that is in the process of being added
                    // because the image columns have defaults that matter.
                    if (CurrentCardRecord.AsCardRecord.CardRow.RowState == DataRowState.Added)
                        return;

                    bool fieldsChanged = false;

                    foreach (Data.IDataField field in CurrentCardRecord.Fields)
                    {
                        if (field.DataFieldDefinition.PreferredDBType == DbType.Binary)
                        {
                            if (!(field.Value is System.DBNull))
                            {
                                field.Value = NullImage;
                                fieldsChanged = true;
                            }
                        }
                    }
                    // AcceptChanges runs only if some field was replaced, so rows without image
                    // data are left untouched.
                    if (fieldsChanged)
                        CurrentCardRecord.AsCardRecord.CardRow.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Clears all image fields for the record at the index passed
        /// </summary>
        /// <param name="index"></param>
        internal void ClearImageFieldsForRecordAt(int index)
        {
            lock (m_cardDatabaseLock)
            {
                // Clears the target record's images, then returns to the starting position; a
                // negative index does nothing.
                int oldIndex = (int)CurrentIndex;
                if (index >= 0)
                {
                    MoveToRecordPosition(index);
                    ClearImageFieldsForCurrentRecord();
                    MoveToRecordPosition(oldIndex);
                }
            }
        }

        #endregion

        #region Writing records

        /// <summary>
        /// adds a record to the database
        /// </summary>
        /// <param name="cardRecord"></param>
        public void AddRecord(CardRecord cardRecord)
        {
        }

        /// <summary>
        /// updates the value of a record in the datatable
        /// </summary>
        /// <param name="cardRecord"></param>
        public void UpdateRecord(CardRecord cardRecord)
        {
        }

        /// <summary>
        /// deletes a record form the current record set
        /// </summary>
        /// <param name="cardRecord"></param>
        public void DeleteRecord(CardRecord cardRecord)
        {
        }

        /// <summary>
        /// Flags the record at the specified index as voided
        /// </summary>
        /// <param name="index"></param>
        public void VoidRecordAt(int index)
        {
            // Moves to the record when needed, clearing the images of the record being left. It
            // then sets Voided, Void By and Void Date through the template fields and saves with
            // image clearing disabled. The date passes through a "G" format round trip, which
            // drops fractional seconds, e.g. 10:15:30.742 becomes 10:15:30.
            if (index >= 0)
            {
                if (index != CurrentIndex)
                {
                    ClearImageFieldsForCurrentRecord();
                    MoveToRecordPosition(index);
                }

                try
                {
                    Template.DataFieldManager fields = _cardTemplate.DataFieldManager;
                    fields["Voided"].SetRawValue(fields, true);
                    fields["Void By"].SetRawValue(fields, Common.Global.CurrentUserID);
                    fields["Void Date"].SetRawValue(fields, DateTime.Parse(DateTime.Now.ToString("G")));
                    UpdateRecords(false, true);
                    LogActivity(CurrentCardRecord, AppData.ActivityLog.ActivityType.CardVoided);
                }
                catch (Exception ex)
                {
                    // Failures are logged and rethrown unchanged rather than wrapped.
                    LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Increments the Print Count field for the record at the specified index
        /// </summary>
        /// <param name="index"></param>
        public void IncrementPrintCountForRecordAt(int index)
        {
            lock (m_cardDatabaseLock)
            {
                // When index differs from the current position, moves there first, dropping the
                // images of the record being left, then increments the count; negative indexes do
                // nothing.
                if (index >= 0)
                {
                    if (index != CurrentIndex)
                    {
                        ClearImageFieldsForCurrentRecord();
                        MoveToRecordPosition(index);
                    }
                    IncrementPrintCountForCurrentRecord();
                }
            }
        }
         
        public bool ContainsLiveLinkPrintDateField()
        {
            // Returns true as soon as any Date field takes its default from the live-link print
            // date. Any exception, including a Date field that is not a FieldDate, yields false.
            try
            {
                Template.DataFieldManager dataFieldManager = _cardTemplate.DataFieldManager;
                for (int dFieldCount = 0; dFieldCount < dataFieldManager.Count; dFieldCount++)
                {
                    Template.DataField.ITemplateField field = dataFieldManager[dFieldCount];
                    if (field.FieldType == Template.DataField.DataFieldType.Date)
                    {
                        Template.DataField.FieldDate fDate = field as Template.DataField.FieldDate;
                        if (fDate.DefaultDateType == Template.DataField.DefaultDateFieldSource.LiveLinkPrintDate)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Increments the Print Count field for the current record
        /// </summary>
        public void IncrementPrintCountForCurrentRecord()
        {
            lock (m_cardDatabaseLock)
            {
                try
                {
                    // Reads Print Count as Int64, adds one and writes it back together with Print
                    // By and Print Date, e.g. a count of 4 becomes 5. Print Date keeps whole
                    // seconds only, because of the "G" format round trip.
                    long printCount = Convert.ToInt64(_cardTemplate.DataFieldManager["Print Count"].GetRawValue(_cardTemplate.DataFieldManager));
                    Template.DataFieldManager fields = _cardTemplate.DataFieldManager;
                    fields["Print Count"].SetRawValue(fields, ++printCount);
                    fields["Print By"].SetRawValue(fields, Common.Global.CurrentUserID);
                    fields["Print Date"].SetRawValue(fields, DateTime.Parse(DateTime.Now.ToString("G")));
                    
                    // Every Date field whose default source is the live-link print date is reset
                    // to its default, with the configured offset applied when
                    // AddOffSetValueToRecord is set.
                    for(int i=0; i<fields.Count; i++)
                    {
                        Template.DataField.ITemplateField field = fields[i];
                        if (field.FieldType == Template.DataField.DataFieldType.Date)
                        {
                            Template.DataField.FieldDate fDate = field as Template.DataField.FieldDate;
                            if (fDate.DefaultDateType == Template.DataField.DefaultDateFieldSource.LiveLinkPrintDate)
                                if (fDate.AddOffSetValueToRecord)
                                {
                                    fields[i].SetRawValue(fields, fDate.GetDefaultValueWithOffset());
                                }
                                else
                                {
                                    fields[i].SetRawValue(fields, fDate.RawDefaultValue);
                                }
                        }
                    }
                    // Saves unconditionally and skips the post-save image clearing. Any exception
                    // above, such as a missing Print Count field, is swallowed, so callers see no
                    // error.
                    UpdateRecords(false, true);
                }
                catch (Exception ) { }
            }
        }

        /// <summary>
        /// reverts the record matching the primary key in the card record info to the saved values in the 
        /// export dataset passed in.
        /// </summary>
        /// <param name="cardRec"></param>
        /// <param name="_fallBackDataSet"></param>
        public void RollBackRecordValue(CardRecord cardRec, DataSet _fallBackDataSet)
        {
            // The key value is read by DB name from the record, while the key column is located by
            // field name in the first table of the current DataSet. That column position is the
            // one left out of the rollback.
            string identityColumnName = cardRec.CardDatabase.CardTemplate.DataFieldManager.KeyField.Name;
            string identityColumnDbName = cardRec.CardDatabase.CardTemplate.DataFieldManager.KeyField.DBName;
            object identityKeyValue = cardRec.Fields[identityColumnDbName].Value;

            System.Diagnostics.Debug.WriteLine("Rolling back value for Database ID: {0}", identityKeyValue);
            int keyFieldIndex = cardRec.CardDatabase.CardDataSet.Tables[0].Columns.IndexOf(identityColumnName);
            
            // A text key value is quoted in the filter text. Other key values are placed into
            // the filter text without quotes.
            string filterValue = identityKeyValue is string ? "'" + ((string)identityKeyValue).Replace("'", "''") + "'" : Convert.ToString(identityKeyValue);
            // For example, a text key O'Neil becomes 'O''Neil' and a key of 42 stays 42, giving a
            // filter such as ID=42.
            DataRow[] foundRows = _fallBackDataSet.Tables[0].Select(identityColumnName + '=' + filterValue);
            
            // Walks fields by position and reads the saved value from the same column position of
            // the first matching fallback row. The fallback table, the record's fields and the
            // DataFieldManager must therefore share column order. If no row matches, foundRows[0]
            // throws.
            for (int i = 0; i < cardRec.Fields.Count; i++)
            {
                if (i != keyFieldIndex)
                {
                    lock (m_cardDatabaseLock)
                    {
                        //do not rollback changes based on the keyfield
                        object valueBeforeUpdate = foundRows[0][i];
                        string fieldName = cardRec.CardDatabase.CardTemplate.DataFieldManager[i].Name;

                        Template.DataFieldManager dataFieldManager = cardRec.CardDatabase.CardTemplate.DataFieldManager;
                        // Looks the record up by key on every pass, which moves the cursor onto
                        // that record.
                        CardRecord currentCardRecord = cardRec.CardDatabase.GetRecordByKeyValue(identityKeyValue);

                        Template.DataField.ITemplateField field = dataFieldManager[fieldName];
                        // Only numeric, date and text fields are restored; other field types keep
                        // their current values.
                        switch (field.FieldType)
                        { 
                                case Template.DataField.DataFieldType.Number64:
                                    if (field.Name == "Print Count")
                                    {
                                        // An empty saved Print Count becomes 0: DBNull gives 0 and
                                        // 7 gives 7.
                                        cardRec.Fields[fieldName].Value = string.IsNullOrEmpty(valueBeforeUpdate.ToString()) ? 0 : Convert.ToInt64(valueBeforeUpdate);
                                    }
                                    else if (!DBNull.Value.Equals(valueBeforeUpdate) || !string.IsNullOrEmpty(valueBeforeUpdate.ToString()))
                                        cardRec.Fields[fieldName].Value = Convert.ToInt64(valueBeforeUpdate);
                                    else cardRec.Fields[fieldName].Value = null;
                                    break;
                                case Template.DataField.DataFieldType.Date:
                                    {
                                        // Empty or DBNull saved dates become null; any other value
                                        // is converted with Convert.ToDateTime.
                                        cardRec.Fields[fieldName].Value = string.IsNullOrEmpty(valueBeforeUpdate.ToString()) ? (DateTime?)null : Convert.ToDateTime(valueBeforeUpdate);
                                    }
                                    break;
                                case Template.DataField.DataFieldType.Number32:
                                    // Number32 values are also converted with Convert.ToInt64;
                                    // only DBNull becomes null.
                                    if (!DBNull.Value.Equals(valueBeforeUpdate) || !string.IsNullOrEmpty(valueBeforeUpdate.ToString()))
                                        cardRec.Fields[fieldName].Value = Convert.ToInt64(valueBeforeUpdate);
                                    else cardRec.Fields[fieldName].Value = null;
                                    break;
                                case Template.DataField.DataFieldType.Unknown:
                                case Template.DataField.DataFieldType.Text:
                                    System.Diagnostics.Debug.WriteLine("Rolling back value for Text Print By ID: {0}", valueBeforeUpdate);
                                    //for text field such as Print By
                                    if (!DBNull.Value.Equals(valueBeforeUpdate) || !string.IsNullOrEmpty(valueBeforeUpdate.ToString()))
                                    {
                                    }
                                    else
                                    {
                                        cardRec.Fields[fieldName].Value = null;
                                    }
                                    break;
                        }
                    }
                }
            }
            // Saves the restored values with image clearing disabled.
            UpdateRecords(false, true);
        }
                #endregion

        #region Relational Commands

        /// <summary>
        /// Updates the current record via the provider
        /// </summary>
        public void UpdateCurrentRecord()
        {
            // Pushes the browser's current record set to the store without the flag checks,
            // activity logging or image clearing that UpdateRecords performs; errors are logged
            // and wrapped.
            lock (m_cardDatabaseLock)
            {
                try
                {
                    _cardDB.Update(_dbBrowser.CurrentRecordSet);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw Exceptions.DBException.FromProvider(ex);
                }
            }
        }

        /// <summary>
        /// Updates all records
        /// </summary>
        public void UpdateRecords()
        {
            // Defaults to a data-entry update, so nothing is saved unless the record list has a
            // pending change.
            UpdateRecords(true);
        }

        /// <summary>
        /// Updates all records
        /// </summary>
        /// <param name="viaDataEntry"></param>
        public void UpdateRecords(Boolean viaDataEntry)
        {
            UpdateRecords(viaDataEntry, false);
        }

        /// <summary>
        /// Updates all records
        /// </summary>
        /// <param name="viaDataEntry"></param>
        /// <param name="DisableClearImage"></param>
        public void UpdateRecords(Boolean viaDataEntry, Boolean DisableClearImage, string updatedImageColumn = null)
        {
            // Decides whether a save is needed, then saves, logs the activity and clears the
            // pending flags. Finally it drops the images of the last fully loaded record.
            lock (m_cardDatabaseLock)
            {
                Boolean hasSomethingToUpdate = false;

                // In some cases, this is called to update bindings but doesn't involve
                // updating the database.
                if (viaDataEntry)
                {

                    // Only records modified, added or deleted in DataEntry can have something to update.
                    if (!(!_virtualRecordList.RecordModified && !_virtualRecordList.RecordAdded) || _virtualRecordList.RecordDeleted)
                    {
                        if (_virtualRecordList.RecordAdded)
                        {
                            // We can only treat an add as a legitimate add operation (versus something internal) if a KeyField
                            // is read-only or has a value.
                            if (_cardTemplate.DataFieldManager.KeyField.IsReadOnlyField)
                            {
                                hasSomethingToUpdate = true;
                            }
                            else
                            {
                                Object keyFieldValue = _cardTemplate.DataFieldManager.KeyField.GetRawValue(_cardTemplate.DataFieldManager);
                                if (keyFieldValue is string)
                                {
                                    if (keyFieldValue != null && (string)keyFieldValue != string.Empty) hasSomethingToUpdate = true;
                                }
                                else
                                {
                                    if (keyFieldValue != null) hasSomethingToUpdate = true;
                                }
                            }
                            // The added record's position is kept so its images become the next
                            // ones cleared.
                            if (hasSomethingToUpdate) _lastRecordAddedWithImageIndex = (int)CurrentIndex;
                        }
                        else if (_virtualRecordList.RecordModified || _virtualRecordList.RecordDeleted)
                        {
                            hasSomethingToUpdate = true;
                        }
                    }
                }
                else
                {
                    // Calls that are not data entry always save.
                    hasSomethingToUpdate = true;
                }

                if (hasSomethingToUpdate)
                {
                    try
                    {
                        // Adding or deleting changes the set of keys, so the key index is rebuilt
                        // on the next lookup.
                        if (_virtualRecordList.RecordAdded || _virtualRecordList.RecordDeleted)
                            m_keyFieldIndexDirty = true;

                        // When an image column was updated, its companion date field is made
                        // writable and stamped with the current time as text, e.g. column "Photo"
                        // stamps "Photo_Date".
                        if (!string.IsNullOrEmpty(updatedImageColumn))
                        {
                            if (_dbBrowser.CurrentCardRecord.Fields[updatedImageColumn + IMAGE_DATE_FIELD_SUFFIX] != null)
                            {
                                _dbBrowser.CurrentCardRecord.Fields[updatedImageColumn + IMAGE_DATE_FIELD_SUFFIX].DataFieldDefinition.IsReadOnly = false;
                                _dbBrowser.CurrentCardRecord.Fields[updatedImageColumn + IMAGE_DATE_FIELD_SUFFIX].Value = DateTime.Now.ToString();
                            }
                        }

                        _cardDB.Update(_dbBrowser.CurrentRecordSet);
                        
                        // An add logs CardEntered. A modification logs CardModified unless a
                        // delete is also pending, and a delete alone logs nothing.
                        if (_virtualRecordList.RecordAdded)
                        {
                            LogActivity(CurrentCardRecord, AppData.ActivityLog.ActivityType.CardEntered);
                        }
                        else if (_virtualRecordList.RecordModified)
                        {
                            if (!_virtualRecordList.RecordDeleted)
                            {
                                LogActivity(CurrentCardRecord, AppData.ActivityLog.ActivityType.CardModified);
                            }  
                                
                        }

                        // The flags are cleared only after a successful save; on failure they stay
                        // set and the exception propagates.
                        _virtualRecordList.RecordModified = false;
                        _virtualRecordList.RecordAdded = false;
                        _virtualRecordList.RecordDeleted = false;
                    }
                    catch (Data.Providers.Exceptions.ProviderNullKeyException pnke)
                    {
                        // A null-key provider error is wrapped without being logged, unlike every
                        // other failure here.
                        throw Exceptions.DBException.FromProvider(pnke);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                        throw Exceptions.DBException.FromProvider(ex);
                    }

                    // After a save, the last fully loaded record's images are replaced by the
                    // placeholder, unless DisableClearImage is set. The tracked index then moves
                    // to a record just added, if one was noted, or back to -1. For example, with
                    // record 3 loaded and record 9 added, record 3 is cleared and 9 becomes the
                    // next to clear.
                    if (_previousRecordWithImageIndex != -1 
                        && !DisableClearImage)
                    {
                        ClearImageFieldsForRecordAt(_previousRecordWithImageIndex);
                        if (_lastRecordAddedWithImageIndex != -1)
                        {
                            _previousRecordWithImageIndex = _lastRecordAddedWithImageIndex;
                            _lastRecordAddedWithImageIndex = -1;
                        }
                        else
                        {
                            _previousRecordWithImageIndex = -1;
                        }
                    }
                }
            }
        }
        #endregion

        #region Population of records into the in memory datatable
        /// <summary>
        /// Updates the count of records in the underlying cardrecord table.
        /// </summary>
        public void UpdateTotalRecordCount()
        {
            // Does nothing before Open.
            lock (m_cardDatabaseLock)
            {
                if (_cardDB != null)
                {
                    _cardDB.UpdateTotalRecordCount();
                }
            }
        }
        
        /// <summary>
        /// Refresh overloads do nothing on a closed database; the forms that take a query context
        /// copy its filters into the open query first.
        /// </summary>
        public void Refresh(Boolean findNewRecords)
        {
            if (IsOpen)
                RefreshRecords(findNewRecords);
        }

        public void Refresh(Boolean findNewRecords, Boolean performPhotoExistsQuery)
        {
            if (IsOpen)
                RefreshRecords(findNewRecords, performPhotoExistsQuery);
        }

        public void Refresh()
        {
            Refresh(true);
        }

        public void Refresh(Data.QueryContext queryContext)
        {
            Refresh(queryContext, true);
        }

        public void Refresh(Data.QueryContext queryContext, Boolean findNewRecords)
        {
            if (IsOpen)
            {
                SetFilterCriteria(queryContext);
                Refresh(findNewRecords);
            }
        }

        public void Refresh(Data.QueryContext queryContext, Boolean findNewRecords, Boolean performPhotoExistsQuery)
        {
            if (IsOpen)
            {
                SetFilterCriteria(queryContext);
                Refresh(findNewRecords, performPhotoExistsQuery);
            }
        }
        /// <summary>
        /// Re-runs the query while keeping the user's view. Keys of the current records are
        /// captured only for sequence keys, and keys of checked records always. After the refresh,
        /// new records are reported and the checks reapplied by matching key display values.
        /// </summary>
        private void RefreshRecords(Boolean findNewRecords, Boolean performPhotoExistsQuery)
        {
            ArrayList keysOfCurrentRecords = new ArrayList();
            ArrayList keysOfSelectedRecords = new ArrayList();

            int oldIndex = (int)CurrentIndex;

            try
            {
                //get a list of current record id's
                if (KeyFieldIsAutoGenerated())
                {
                    keysOfCurrentRecords = GetKeyValueList();
                }
                //get all the record id's that were checked
                keysOfSelectedRecords = GetSelectedKeyValueList();

                // Browser refresh failures are handled as in Open: out of memory falls back to the
                // default query, and anything else is logged and wrapped.
                try
                {
                    _dbBrowser.Refresh(_queryContext, performPhotoExistsQuery);
                }
                catch (OutOfMemoryException)
                {
                    _queryContext = SetDefaultQueryContext();
                    _dbBrowser = new Data.SimpleDbBrowser(_cardDB, _queryContext, Common.Global.MaxQueryRecords);
                    _isOpen = true;
                    _virtualRecordList = new VirtualRecordList(this);
                    throw new OutOfMemoryException(Core.Properties.Resources.OutOfMemoryError);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw Exceptions.DBException.FromProvider(ex);
                }

                //we need to find out which records are new
                if (findNewRecords && KeyFieldIsAutoGenerated())
                {
                    FindNewRecords(keysOfCurrentRecords);
                }

                SetSelectedRecords(keysOfSelectedRecords);

                //after refresh, update recordcount based upon currentrecordcount value
                _virtualRecordList.RecordCount = (int)CurrentRecordCount;
            }
            finally
            {
                // Runs even on failure. It moves back to the old position, which after a refresh
                // may hold a different record, clears all pending flags and marks the key index
                // for rebuilding.
                MoveToRecordPosition(oldIndex);
                _virtualRecordList.SelectModified = false;
                _virtualRecordList.RecordModified = false;
                _virtualRecordList.RecordAdded = false;
                _virtualRecordList.RecordDeleted = false;
                m_keyFieldIndexDirty = true;
            }
        }

        /// <summary>
        /// Same as the overload above, except that the browser's Refresh is called without the
        /// photo-exists argument.
        /// </summary>
        private void RefreshRecords(Boolean findNewRecords)
        {
            ArrayList keysOfCurrentRecords = new ArrayList();
            ArrayList keysOfSelectedRecords = new ArrayList();

            int oldIndex = (int)CurrentIndex;

            try
            {
                //get a list of current record id's
                if (KeyFieldIsAutoGenerated())
                {
                    keysOfCurrentRecords = GetKeyValueList();
                }
                //get all the record id's that were checked
                keysOfSelectedRecords = GetSelectedKeyValueList();

                try
                {
                    _dbBrowser.Refresh(_queryContext);
                }
                catch (OutOfMemoryException)
                {
                    _queryContext = SetDefaultQueryContext();
                    _dbBrowser = new Data.SimpleDbBrowser(_cardDB, _queryContext, Common.Global.MaxQueryRecords);
                    _isOpen = true;
                    _virtualRecordList = new VirtualRecordList(this);
                    throw new OutOfMemoryException(Core.Properties.Resources.OutOfMemoryError);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw Exceptions.DBException.FromProvider(ex);
                }

                //we need to find out which records are new
                if (findNewRecords && KeyFieldIsAutoGenerated())
                {
                    FindNewRecords(keysOfCurrentRecords);
                }

                SetSelectedRecords(keysOfSelectedRecords);

                //after refresh, update recordcount based upon currentrecordcount value
                _virtualRecordList.RecordCount = (int)CurrentRecordCount;
            }
            finally
            {
                MoveToRecordPosition(oldIndex);
                _virtualRecordList.SelectModified = false;
                _virtualRecordList.RecordModified = false;
                _virtualRecordList.RecordAdded = false;
                _virtualRecordList.RecordDeleted = false;
                m_keyFieldIndexDirty = true;
            }
        }

        /// <summary>
        /// Gets a list of all the keys for the records in the database
        /// </summary>
        /// <returns></returns>
        public ArrayList GetKeyValueList()
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            ArrayList keyValues = new ArrayList();

            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();
                keyValues.Add(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager));

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    keyValues.Add(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager));
                }
            }

            MoveToRecordPosition(oldIndex);

            return keyValues;
        }

        /// <summary>
        /// Gets a list of all the selected records identified using the key field
        /// </summary>
        /// <returns></returns>
        public ArrayList GetSelectedKeyValueList()
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            ArrayList selectedValues = new ArrayList();

            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (CurrentCardRecord.IsSelected)
                {
                    selectedValues.Add(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager));
                }

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    if (CurrentCardRecord.IsSelected)
                    {
                        selectedValues.Add(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager));
                    }
                }
            }

            MoveToRecordPosition(oldIndex);

            return selectedValues;
        }

        public ArrayList GetCurrentKeyValueAsList()
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            ArrayList selectedValues = new ArrayList();

            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                selectedValues.Add(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager));
            }

            return selectedValues;
        }

        /// <summary>
        /// Determines if the template key field is auto generated automatically by
        /// incrementing based upon the previous value in the database
        /// </summary>
        /// <returns></returns>
        public bool KeyFieldIsAutoGenerated()
        {
            if (_cardTemplate.DataFieldManager.KeyField is Template.DataField.FieldNum64)
                if ((_cardTemplate.DataFieldManager.KeyField as Template.DataField.FieldNum64).IsSequence)
                    return true;
            
            return false;
        }

        /// <summary>
        /// Determines if there are any records in the current record set that
        /// are not in the current data set.  The assumption here that if a new
        /// record is not in the current data set then it is a new record and not
        /// one of the filtered records
        /// </summary>
        /// <param name="currentRecordKeys"></param>
        private void FindNewRecords(ArrayList currentRecordKeys)
        {
            //check for new records
            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (!currentRecordKeys.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                {
                    LogActivity(CurrentCardRecord, AppData.ActivityLog.ActivityType.CardEntered);
                }

                // With CDatabaseLogAllActivity, each further new record is logged individually;
                // otherwise new records are only counted and one information line is written. The
                // count covers the records after the first, which was handled above.
                if (CDatabaseLogAllActivity)
                {
                    while (!CurrentRecordIsAtEnd)
                    {
                        MoveToNextRecord();
                        if (!currentRecordKeys.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                        {
                            LogActivity(CurrentCardRecord, AppData.ActivityLog.ActivityType.CardEntered);
                        }
                    }
                }
                else
                {
                    int cardCount = 0;
                    while (!CurrentRecordIsAtEnd)
                    {
                        MoveToNextRecord();
                        if (!currentRecordKeys.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                            cardCount++;
                    }
                    string logMessage = "Imported " + cardCount + " records into template <" + _cardTemplate.CardDatabase.CardTemplate + " >";
                    Common.Logging.Instance.LogEvent(this, TraceEventType.Information, logMessage);
                }
            }
        }

        /// <summary>
        /// identifies the records that are currently checked
        /// </summary>
        /// <param name="selectedRecordKeys"></param>
        private void SetSelectedRecords(ArrayList selectedRecordKeys)
        {
            // Sets IsSelected on every record whose key display value is in the list; records not
            // listed are left as the refresh produced them. The cursor ends on the last record,
            // and RefreshRecords restores the position afterwards.
            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (selectedRecordKeys.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                {
                    CurrentCardRecord.IsSelected = true;
                }

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    if (selectedRecordKeys.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                    {
                        CurrentCardRecord.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// gets a list of the indexes of the selected records.
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectedRecordIndexList()
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            // Collects the CurrentIndex of each checked record, in browsing order, then returns to
            // the saved position.
            List<int> selectedRecords = new List<int>();

            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (CurrentCardRecord.IsSelected)
                {
                    selectedRecords.Add((int)CurrentIndex);
                }

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    if (CurrentCardRecord.IsSelected)
                    {
                        selectedRecords.Add((int)CurrentIndex);
                    }
                }
            }

            MoveToRecordPosition(oldIndex);

            return selectedRecords;
        }

        public List<int> GetAllRecordsIndexList()
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            // Collects the index of every record that is not voided; a template without a Voided
            // field counts every record as not voided.
            List<int> selectedRecords = new List<int>();

            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (!CurrentRecordIsVoided)
                    selectedRecords.Add((int)CurrentIndex);

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    if (!CurrentRecordIsVoided)
                        selectedRecords.Add((int)CurrentIndex);
                }
            }

            MoveToRecordPosition(oldIndex);

            return selectedRecords;
        }

        public void SetAllRecordsSelected(Boolean value)
        {
            //get current position of browser
            int oldIndex = (int)CurrentIndex;

            // Sets or clears the check on every record that is not voided; voided records keep
            // their state.
            if (_dbBrowser != null && _dbBrowser.GetCurrentRecordCount() > 0)
            {
                MoveToFirstRecord();

                if (!CurrentRecordIsVoided)
                    CurrentCardRecord.IsSelected = value;

                while (!CurrentRecordIsAtEnd)
                {
                    MoveToNextRecord();
                    if (!CurrentRecordIsVoided)
                        CurrentCardRecord.IsSelected = value;
                }
            }

            MoveToRecordPosition(oldIndex);
        }

        #endregion

        #region Private Methods

        private Data.QueryContext SetDefaultQueryContext()
        {
            
            // Builds a query that filters the key field to a default for its type: 0 for numbers,
            // 1/1/1900 for dates and an empty string otherwise. The out-of-memory handlers rebuild
            // the browser over this single-value filter in place of the query that failed.
            Data.QueryContext context = _cardDB.NewQueryContext();

            object defaultValue;

            switch (_cardTemplate.DataFieldManager.KeyField.FieldType)
            {
                case Template.DataField.DataFieldType.Number32:
                case Template.DataField.DataFieldType.Number64:
                    defaultValue = 0;
                    break;
                case Template.DataField.DataFieldType.Date:
                    defaultValue = DateTime.Parse("1/1/1900");
                    break;
                case Template.DataField.DataFieldType.Unknown:
                case Template.DataField.DataFieldType.Image:
                case Template.DataField.DataFieldType.Photo:
                case Template.DataField.DataFieldType.Signature:
                case Template.DataField.DataFieldType.Text:
                default:
                    defaultValue = String.Empty;
                    break;
            }

            context.FilterItems.Add(new Data.Filter(_cardTemplate.DataFieldManager.KeyField.DBName, Data.Filter.Operator.Equal, defaultValue));
            return context;
        }

        public void ImportRecords()
        {
        }

        public void ExportRecords()
        {
        }
        
        private void SetNativeDataSource()
        {
            // Builds a Jet data source over a fixed .mdb file under Common.Global.DatabasePath and
            // initializes it.
            _nativeDataSource = new DataSource();
            _nativeDataSource.ProviderType = DataSource.ProviderTypeEnum.Jet;
            _nativeDataSource.DataSourceName = Common.Global.DatabasePath + "\\AsureID.mdb";
            string ErrorMessage = String.Empty;
            
            _nativeDataSource.Initialize(out ErrorMessage);
        }

        private void SetFilterCriteria(Data.QueryContext queryContext)
        {
            // A FilterBy text replaces any filter items; otherwise the given items are copied in.
            // In both cases the previous filters are cleared and the filter type is taken over,
            // while the sorting added by Open stays.
            if (queryContext.FilterBy == String.Empty)
            {
                _queryContext.FilterItems.Clear();
                _queryContext.FilterBy = String.Empty;
                _queryContext.FilterItems.AddRange(queryContext.FilterItems);
                _queryContext.FilterItems.FilterType = queryContext.FilterItems.FilterType;
            }
            else
            {
                _queryContext.FilterItems.Clear();
                _queryContext.FilterBy = queryContext.FilterBy;
                _queryContext.FilterItems.FilterType = queryContext.FilterItems.FilterType;
            }
        }

        /// <summary>
        /// Initiates the providers for the database
        /// </summary>
        /// <param name="dataFieldManager"></param>
        private void SetProviderLinkInfo(Template.DataFieldManager dataFieldManager)
        {
            // Configures one provider link per distinct data source and table the template
            // references, appending them to _cardDBLink in dictionary order. providerLinkIndex
            // tracks the link just added and relies on the list starting empty, as Open makes it.
            Data.IProviderConfig providerConfig;
            Dictionary<CardDatabase.DataSourceInfo, DataSource> dataSources = dataFieldManager.GetAllReferencedDataSourceInfos();
            DataView dataView = null;
            try
            {
                // A named data view supplies the foreign-key relations between its tables.
                if (CardTemplate.DataViewName != String.Empty)
                {
                    dataView = DataView.Open(CardTemplate.DataViewName);
                }

                // For a PelveRo key field, the provider's static settings are filled in before any
                // link is built. A tenant id that does not parse leaves TenantID at 0.
                if (dataFieldManager.KeyField.DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
                {
                    AppData.DA.Database.Open();
                    Data.Providers.PelveRoProvider.AppID = AppData.DA.Config.GetStringValue("PelveRoAppID");
                    int.TryParse(Common.Global.PelveRoTenantID, out Data.Providers.PelveRoProvider.TenantID);
                    Data.Providers.PelveRoProvider.FormatName = dataFieldManager.KeyField.TableName;
                }

                string keyFieldCaption;
                string keyFieldDBName;
                int providerLinkIndex = 0;
                string errorMessage = String.Empty;
                foreach (DataSourceInfo dataSourceInfo in dataSources.Keys)
                {
                    //initialize the data source if created else initiate
                    //dataSource related to the configuration file.
                    dataSources[dataSourceInfo].Initialize(false, out errorMessage);

                    // For each view table that matches this table and has a parent, finds the
                    // template field bound to the parent's foreign key column. That field's table
                    // and validated name are recorded as this table's foreign key.
                    if (dataView != null)
                    {
                        foreach (var viewEntry in dataView.DataViewTables.Values)
                        {
                            if (viewEntry.TableName == dataSourceInfo.TableName)
                            {
                                if (!string.IsNullOrEmpty(viewEntry.ForeignKeyDataViewTableName))
                                {
                                    var foreignKeyDatafield = dataFieldManager.GetDataFieldByDBName(
                                        dataView.DataViewTables[viewEntry.ForeignKeyDataViewTableName].TableName, 
                                        viewEntry.ForeignKeyColumnName);
                                    if (foreignKeyDatafield != null)
                                    {
                                        dataSources[dataSourceInfo].Tables[viewEntry.TableName].ForeignKeyTableName = foreignKeyDatafield.TableName;
                                        dataSources[dataSourceInfo].Tables[viewEntry.TableName].ForeignKeyColumnName = Common.Global.CreateValidDBName(foreignKeyDatafield.Name);
                                    }
                                }
                                
                            }
                        }
                    }
                    dataSources[dataSourceInfo].InitializeTable(dataSourceInfo.TableName);

                    providerConfig = dataSources[dataSourceInfo].ProviderConfig;

                    providerConfig.TableSchema = dataSources[dataSourceInfo].Schema;
                    _cardDBLink.ProviderLinks.Add(dataSources[dataSourceInfo].ProviderLinkInfo);

                    // The template table and the key field's own table use the template key field.
                    // Other tables use the template field bound to their key column, or the raw
                    // column name when no field is bound.
                    if ((dataSourceInfo.DataSourceName == _nativeDataSource.DataSourceName &&
                        dataSourceInfo.TableName == _cardTemplate.TableName) ||
                        (dataSourceInfo.DataSourceName == dataFieldManager.KeyField.DataSource.DataSourceName &&
                         dataSourceInfo.TableName == dataFieldManager.KeyField.TableName))
                    {
                        keyFieldCaption = dataFieldManager.KeyField.Name;
                        keyFieldDBName = dataFieldManager.KeyField.DBName;
                    }
                    else
                    {
                        Template.DataField.ITemplateField dataField =
                            dataFieldManager.GetDataFieldByDBName(dataSourceInfo.TableName,
                            dataSources[dataSourceInfo].Tables[dataSourceInfo.TableName].KeyColumnName,
                            dataSources[dataSourceInfo].FolderImageFieldName);
                        if (dataField != null)
                        {
                            keyFieldCaption = dataField.Name;
                            keyFieldDBName = dataField.DBName;
                        }
                        else
                        {
                            keyFieldCaption = dataSources[dataSourceInfo].Tables[dataSourceInfo.TableName].KeyColumnName;
                            keyFieldDBName = keyFieldCaption;
                        }
                    }

                    // The caption is normalized with CreateValidDBName, so the binding key and the
                    // node link use the same form as the field bindings.
                    keyFieldCaption = Common.Global.CreateValidDBName(keyFieldCaption);

                    Data.DataLinkInfo bindingInfo = new Data.DataLinkInfo();
                    bindingInfo.FieldName = keyFieldCaption;
                    bindingInfo.LinkPath = new string[] { dataSourceInfo.TableName, keyFieldDBName };

                    // The node link ties the table's key column to the template key under a fixed
                    // template marker, both in the link and in the provider config.
                    Data.NodeLinkInfo tablesKeyNodeInfo = new Data.NodeLinkInfo();
                    tablesKeyNodeInfo.DataItemPath = new string[] { dataSourceInfo.TableName, keyFieldDBName };
                    tablesKeyNodeInfo.LinkingInfo = new string[] { "$$ASUREID_TEMPLATE$$", keyFieldCaption };

                    _cardDBLink.ProviderLinks[providerLinkIndex].NodeLinks.Add(tablesKeyNodeInfo);

                    providerConfig.SetNodeBinding(tablesKeyNodeInfo.DataItemPath, tablesKeyNodeInfo.LinkingInfo);

                    //build the databinding for each card record field from each of the data source
                    foreach (Template.DataField.ITemplateField field in dataFieldManager)
                    {
                        if (dataSourceInfo.DataSourceName == field.DataSource.DataSourceName &&
                            dataSourceInfo.TableName == field.TableName)
                        {
                            if(!field.Name.Contains(IMAGE_EXITS_SUFFIX))
                            {
                                Data.DataLinkInfo fieldBindingInfo = new Data.DataLinkInfo();
                                fieldBindingInfo.FieldName = Common.Global.CreateValidDBName(field.Name);
                                fieldBindingInfo.LinkPath = new string[] { field.TableName, field.DBName };
                                _cardDBLink.ProviderLinks[providerLinkIndex].DataLinks.Add(fieldBindingInfo);
                                providerConfig.SetDataBinding(fieldBindingInfo.FieldName, fieldBindingInfo.LinkPath);
                                // Writable fields become read-only when the schema marks their
                                // column auto-increment, and always for LDAP sources; read-only
                                // fields are never made writable here.
                                if (!field.IsReadOnlyField)
                                {
                                    Data.DatabaseTableSchema tableSchema;
                                    providerConfig.Schema.TryGetValue(field.TableName, out tableSchema);
                                    if (tableSchema != null)
                                    {
                                        Data.DataFieldSchema fieldSchema;
                                        tableSchema.DataFields.TryGetValue(field.DBName, out fieldSchema);
                                        if (fieldSchema != null)
                                            field.IsReadOnlyField = fieldSchema.AutoIncrement;
                                    }
                                    if(field.DataSource.ProviderType == DataSource.ProviderTypeEnum.LDAP)
                                        field.IsReadOnlyField = true;
                                }
                            }

                        }
                    }

                    // With all bindings set, the key binding and schema are applied and the saved
                    // configuration is stored on the link.
                    providerConfig.SetBindingKey(bindingInfo.FieldName, bindingInfo.LinkPath);
                    providerConfig.TableSchema = dataSources[dataSourceInfo].Schema;
                    _cardDBLink.ProviderLinks[providerLinkIndex].Schema = providerConfig.Schema;
                    _cardDBLink.ProviderLinks[providerLinkIndex].TableSchema = providerConfig.TableSchema;
                    _cardDBLink.ProviderLinks[providerLinkIndex].ProviderConfig = providerConfig.SaveConfig();

                    providerLinkIndex++;
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a DBInitializationException that carries the resource
                // message and the original message.
                throw new Exceptions.DBInitializationException(
                    String.Format("{0}\n\n{1}", Core.Properties.Resources.ProviderLinkInfoError,
                    ex.Message), ex);
            }
        }

        internal void LogActivity(Int64 recordID, AppData.ActivityLog.ActivityType activityCode)
        {
            // For CardEntered on a key field named "Record ID", the id is logged as 0; the key's
            // formatted display value is logged in every case.
            AppData.DA.Database.Open();
            if (activityCode == AppData.ActivityLog.ActivityType.CardEntered
                        && _cardTemplate.DataFieldManager.KeyField.Name == "Record ID")
                recordID = 0;
            AppData.DA.ActivityLog.Add(_cardTemplate.TableName, recordID, _cardTemplate.DataFieldManager.KeyField.Name,
                _cardTemplate.DataFieldManager.KeyField.GetFormattedDisplayValue(_cardTemplate.DataFieldManager),
                activityCode);
        }
        internal void LogActivity(CardRecord cardRecord, AppData.ActivityLog.ActivityType activityCode)
        {
            AppData.DA.Database.Open();
            AppData.DA.ActivityLog.Add(cardRecord, activityCode);
        }

        internal void LogException(Exception ex)
        {
            // Logs the exception and then each inner exception in turn, outermost first.
            Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            if (ex.InnerException != null)
            {
                LogException(ex.InnerException);
            }
        }

        #endregion
        #region Record Creation and Data Repair Methods
        internal void ClearTemplateLayout()
        {
            // This clears the Template Layout within the database (the binaries)
            try
            {
                // Looks up the stored template by _name and blanks its layout bytes; a missing
                // template or any error leaves the stored template as it is.
                AppData.DA.Database.Open();
                AppData.Template template = AppData.DA.Template.GetByName(_name);
                if (template != null)
                {
                    template.Layout = new Byte[0];
                    AppData.DA.Template.Update(template);
                }
            }
            catch {   /* no big deal if we can't do this */   }
        }
        internal void ClearTemplateGridLayout()
        {
            // This clears the Template Grid Layout within the database (the binaries)
            try
            {
                // Same as ClearTemplateLayout, but blanks the grid layout bytes.
                AppData.DA.Database.Open();
                AppData.Template template = AppData.DA.Template.GetByName(_name);
                if (template != null)
                {
                    template.GridLayout = new Byte[0];
                    AppData.DA.Template.Update(template);
                }
            }
            catch {   /* no big deal if we can't do this */   }
        }
        public Boolean CardRecordTableExits()
        {
            try
            {
                // Asks the native provider whether the record table described by
                // _cardRecordDefinition exists; provider errors are logged and wrapped.
                Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                return provider.CardRecordDBExists(_nativeDataSource.ConnectionString, _cardRecordDefinition);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }
        public Boolean CardRecordColumnExists(String columnName)
        {
            try
            {
                Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                // Asks the native provider whether the record table has the named column; errors
                // are logged and wrapped.
                return provider.CardRecordColumnExists(_nativeDataSource.ConnectionString, _cardRecordDefinition, columnName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }

        public void RemoveCardRecordTable()
        {
            try
            {
                Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                provider.RemoveCardRecordDB(_nativeDataSource.ConnectionString, _cardRecordDefinition);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }
        public void UpdateLiveLinkFieldAfterLaserEngraverSuccess(CardRecord car)
        {
            // Stamps each Date field whose default source is LiveLinkField with the current time
            // at whole-second precision, saving once per such field. The fields come from car's
            // database, but the save runs on this instance. A failed field is logged and the loop
            // moves on.
            Template.DataFieldManager dataFieldManager = car.CardDatabase._cardTemplate.DataFieldManager;
            for (int dFieldCount = 0; dFieldCount < dataFieldManager.Count; dFieldCount++)
            {
                Template.DataField.ITemplateField field = dataFieldManager[dFieldCount];

                if (field.FieldType == Template.DataField.DataFieldType.Date)
                {
                    Template.DataField.FieldDate fDate = field as Template.DataField.FieldDate;
                    if (fDate.DefaultDateType == Template.DataField.DefaultDateFieldSource.LiveLinkField)
                    {                           
                        try 
                        {
                            car.CardDatabase._cardTemplate.DataFieldManager[field.Name].SetRawValue(car.CardDatabase._cardTemplate.DataFieldManager, DateTime.Parse(DateTime.Now.ToString("G")));
                            UpdateRecords(false, true);
                        }
                        catch (Exception ex) 
                        { 
                            LogException(ex);
                        }
                    }
                }
            }
        }

        internal void CreateCardRecordTable(String tableSchema)
        {
            // Create the static table and set the key field
            Data.ICardRecordDefinition cardRecordDefinition = new Data.CardRecordDefinition(_cardRecordDefinition.Name, Guid.NewGuid());
            List<Boolean> systemFieldStatus = new List<Boolean>();
            foreach (String systemField in Common.Global.SystemFields)
            {
                systemFieldStatus.Add(false);
            }

            // Add all fields in the data field manager to a new list
            foreach (Template.DataField.ITemplateField dataField in _cardTemplate.DataFieldManager)
            {
                // Add field if it matches the the data source in the template and doesn't belong to a different table
                if (dataField.DataSource.DataSourceName == _nativeDataSource.DataSourceName
                    &&
                   (dataField.DataSource.DatabaseName == _nativeDataSource.DatabaseName ||
                    dataField.IsKeyField))
                {
                    // Don't include images for cloned tables
                    if (!dataField.IsClonedField(_cardTemplate.TableName) && !dataField.ChildBind)
                    {
                        // avoid duplicate system fields
                        if (Common.Global.SystemFields.Contains(dataField.Name))
                        {
                            // A system field name is added only the first time; a second field
                            // with the same system name is skipped.
                            if (systemFieldStatus[Common.Global.SystemFields.IndexOf(dataField.Name)])
                            {
                                continue;
                            }
                            systemFieldStatus[Common.Global.SystemFields.IndexOf(dataField.Name)] = true;
                        }
                        Data.IDataFieldDefinition dataFieldDefinition = dataField.CreateDataFieldDefinition();
                        cardRecordDefinition.FieldDefinitions.Add(dataFieldDefinition);
                        if (dataField.Name == _cardTemplate.DataFieldManager.KeyField.Name)
                        {
                            cardRecordDefinition.KeyField = dataFieldDefinition; 
                        }
                    }
                }
            }

            // When no included field was the key and the template key lives on another data
            // source, the template's own key definition is appended and used as the key.
            if (cardRecordDefinition.KeyField == null && _cardTemplate.DataFieldManager.KeyField != null)
            {
                // Add the key field as a last resort
                // It might brings redundancies,
                // But the key field will be picked up by the printed field data function
                if (_cardTemplate.DataFieldManager.KeyField.DataSource.DataSourceName != _nativeDataSource.DataSourceName)
                {
                    Data.IDataFieldDefinition keyFieldDefinition = _cardTemplate.DataFieldManager.CardRecordDefinition.KeyField;
                    cardRecordDefinition.FieldDefinitions.Add(keyFieldDefinition);
                    cardRecordDefinition.KeyField = keyFieldDefinition;
                }
            }
            
            // call the provider to generate a new table with the given schema
            try
            {

                // The provider creates the table in the native database with the given schema,
                // which is null unless one was passed to the constructor.
                Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                
                Data.CardDBLink cardDBLink = provider.CreateCardRecordDB(_nativeDataSource.ConnectionString, cardRecordDefinition, tableSchema);

            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }

        internal void AddCardRecordColumn(Template.DataField.ITemplateField templateField)
        {
            try
            {
                // Columns are added only for fields whose data source is not TemplateBind; other
                // fields are skipped without error.
                if (!templateField.DataSource.TemplateBind)
                {
                    Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                    provider.AddCardRecordColumn(_nativeDataSource.ConnectionString, _cardRecordDefinition, templateField.CreateDataFieldDefinition());
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }

        internal void RemoveCardRecordColumn(String columnName)
        {
            try
            {
                Data.IBaseProvider provider = _nativeDataSource.DataProvider;
                provider.RemoveCardRecordColumn(_nativeDataSource.ConnectionString, _cardRecordDefinition, columnName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }
        internal void ModifyCardRecordColumn(String oldFieldName, String newFieldName)
        {
            try
            {
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw Exceptions.DBException.FromProvider(ex);
            }
        }
        #endregion
    }
}
