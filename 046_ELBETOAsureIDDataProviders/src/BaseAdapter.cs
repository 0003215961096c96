/*
 * Abstract base that turns a provider configuration into ADO.NET data adapters for reading and
 * writing card records spread over one or more linked database tables. Bind must run first: it
 * walks the configured tables and bindings, fills the identity, autonumber, computed, DbType and
 * relationship lookups, maps source columns onto the shared select adapter and onto one update
 * adapter per table, then builds the SELECT, UPDATE, INSERT and DELETE text and reorders the
 * tables. Browsing goes through GetRecordCount, GetKeys and FillData, which rewrite the sort,
 * filter and grouping clauses on the QueryContext, let the derived class produce dialect paging
 * SQL, and fill a "fields" table, merging detail rows and image-exists flags where needed.
 * UpdateData sends row changes through the per-table adapters and decides per row state whether
 * each write happens. Derived classes supply the dialect-specific pieces through the abstract
 * members and may override quoting and parameter naming.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Drawing;
using ELBETO.AsureID.Data.Providers.Exceptions;
using ELBETO.AsureID.Data.Providers.Properties;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Abstract Base Class encapsulating the Data Access code for an 
    /// ADO.NET Provider
    /// </summary>
    public abstract class BaseAdapter: IDisposable
    {
        /// <summary>
        /// Suffix marking a boolean dataset column that records whether the matching image column
        /// holds a value; RemoveImageExitsSuffix strips it to find the image column, so
        /// "Photo_(Exists)" pairs with "Photo".
        /// </summary>
        public const string IMAGE_EXITS_SUFFIX = "_(Exists)";
        public const string IMAGE_EXITS_DBNAME_SUFFIX = "(?)";
        /// <summary>
        /// Name of the DataSet table that every card record lands in; Bind maps the select
        /// adapter's source table "Table" to it, and FillData, PrepareCommand and FillAutoNumbers
        /// look columns up in it by this name.
        /// </summary>
        public const string CardRecordTableName = "fields";
        public const string CardRecordDataSetName = "cardrecord";
        /// <summary>
        /// Per-table metadata keyed by table name; Bind reads foreign-key table and column names
        /// from it, and Update stops writing as soon as it meets a table flagged read-only here.
        /// </summary>
        private Dictionary<string, TableInfo> m_tables = new Dictionary<string, TableInfo>();
        /// <summary>
        /// Foreign-key names copied from the Tables entries during Bind; the dataset column name
        /// starts equal to the column name and is replaced by a binding's LinkName when that
        /// binding's FieldName matches the foreign-key column.
        /// </summary>
        protected string m_foreignKeyTableName = string.Empty;
        protected string m_foreignKeyColumnName = string.Empty;
        protected string m_foreignKeyDataSetColumnName = string.Empty;
        /// <summary>
        /// Binding key and column-name fragment for a computed template value; Bind stops reading a
        /// table's bindings when it reaches this key, and FillData blanks every column whose name
        /// contains it.
        /// </summary>
        public const string DataViewTemplateName = "#TEMPLATE#NAME#";
        /// <summary>
        /// Source column names that BuildSelectCommand and BuildUpdateCommand skip, so these two
        /// columns never appear in any generated statement.
        /// </summary>
        public const string PhotoFieldName = "#PHOTO#";
        public const string SignatureFieldName = "#SIGNATURE#";

        /// <summary>
        /// The three spellings of each value are aliases with the same underlying number, so
        /// AdapterType.Select, SELECT and atSelect compare equal and any of them can be passed to
        /// BuildDataAdapter.
        /// </summary>
        public enum AdapterType
        {
            Select,
            Insert,
            Delete,
            Update,
            SELECT = Select,
            INSERT = Insert,
            DELETE = Delete,
            UPDATE = Update,
            atSelect = Select,
            atInsert = Insert,
            atDelete = Delete,
            atUpdate = Update
        }

        #region Public Properties
        /// <summary>
        /// Placeholder image from the resources; FillData saves its bytes and writes them into
        /// image cells that are DBNull while their exists flag says an image is stored.
        /// </summary>
        public static System.Drawing.Image NullImage
        {
            get
            {
                return Resources.NullImage;
            }
        }
        /// <summary>
        /// The field is public and also exposed through the property, so both reach the same
        /// object; Update uses it to check whether any mapped field is writable, and the
        /// foreign-key merge in FillData looks up the key field definition through it.
        /// </summary>
        public CardRecordSet m_cardRecordSet;
        public CardRecordSet CardRecordSet
        {
            get
            {
                return m_cardRecordSet;
            }
            set
            {
                this.m_cardRecordSet = value;
            }
        }
        /// <summary>
        /// m_select holds the quoted source columns except binary ones, m_selectWithImages also
        /// includes binary columns, m_from is the comma list of quoted tables and m_where the
        /// relationship join conditions; all four are written by BuildSelectCommand.
        /// </summary>
        protected string m_select;
        private string m_previousSelect;
        private string m_schema;
        protected string m_selectWithImages;
        protected string m_from;
        protected string m_where;

        /// <summary>
        /// Shared adapter whose SelectCommand text and parameters are rewritten by every browse,
        /// count and autonumber query; its first table mapping ("Table" to "fields") is the column
        /// map that sorting, filtering and updating rely on. It is created in Bind, so calls made
        /// before Bind find it null.
        /// </summary>
        protected System.Data.Common.DbDataAdapter m_selectAdapter = null;
        protected string m_connectionString;
        /// <summary>
        /// Paging window and context from the last GetKeys call.
        /// </summary>
        protected long m_startIndex;
        protected long m_pageSize;
        protected QueryContext m_context;
        /// <summary>
        /// Filled by Bind from the binding marked BindingToKey: the link field is that binding's
        /// dataset column (LinkName), the link table its table, the full key path the quoted
        /// "table.column" used in WHERE clauses, and the key field its source column name.
        /// </summary>
        protected string m_linkFieldName;
        protected string m_linkTableName;
        protected string m_fullKeyPath;
        protected string m_keyFieldName;
        /// <summary>
        /// GetKeys resets this to the link field name; FillData uses it as the default column to
        /// join fetched rows on, and PrepareCommand binds a parameter named like the key field to
        /// this column.
        /// </summary>
        public string KeyProviderKeyName
        {
            get
            {
                return m_keyProviderKeyName;
            }
            set
            {
                m_keyProviderKeyName = value;
            }
        }
        protected string m_keyProviderKeyName;
        /// <summary>
        /// Written by BuildUpdateCommand for each table it processes, so it holds the value for the
        /// last table: true when that UPDATE has a SET list. Update reads it to decide whether
        /// modified rows are written in key-provider mode.
        /// </summary>
        protected bool m_updateCommandHasValues;

        /// <summary>
        /// GetKeys stores the command text of the query it last filled from.
        /// </summary>
        public virtual string PreviousSelect
        {
            get
            {
                return this.m_previousSelect;
            }
            set
            {
                this.m_previousSelect = value;
            }
        }

        public virtual string Schema
        {
            get
            {
                return this.m_schema;
            }
            set
            {
                this.m_schema = value;
            }
        }

        private bool m_isKeyProvider;
        /// <summary>
        /// Set to true by BuildUpdateCommand when an identity column is among a table's mapped
        /// columns; Update then skips attribute-provider writes of modified rows and lets
        /// key-provider rows with a missing key through.
        /// </summary>
        private bool m_keyIsAutoIncrement = false;
        /// <summary>
        /// The three Allow flags decide, for an attribute provider, whether added, deleted and
        /// modified rows are written and which retry Update attempts after a failed write.
        /// </summary>
        private bool m_allowInserts;
        private bool m_allowDeletes;
        private bool m_allowModifies;
        /// <summary>
        /// When true, BuildUpdateCommand adds "_Original" and "_IsNull" parameters per writable
        /// non-binary column and guards the UPDATE WHERE with them, except when the FROM list is
        /// just the User table in any of its three quotings.
        /// </summary>
        private bool m_useOptimisticConcurrency;
        public bool IsKeyProvider
        {
            get
            {
                return m_isKeyProvider;
            }
            set
            {
                m_isKeyProvider = value;
            }
        }
        public bool KeyIsAutoIncrement
        {
            get
            {
                return m_keyIsAutoIncrement;
            }
            set
            {
                m_keyIsAutoIncrement = value;
            }
        }
        public bool AllowInserts
        {
            get
            {
                return m_allowInserts;
            }
            set
            {
                m_allowInserts = value;
            }
        }
        public bool AllowDeletes
        {
            get
            {
                return m_allowDeletes;
            }
            set
            {
                m_allowDeletes = value;
            }
        }
        public bool AllowModifies
        {
            get
            {
                return m_allowModifies;
            }
            set
            {
                m_allowModifies = value;
            }
        }
        public bool UseOptimisticConcurrency
        {
            get
            {
                return m_useOptimisticConcurrency;
            }
            set
            {
                m_useOptimisticConcurrency = value;
            }
        }
        /// <summary>
        /// Table metadata keyed by table name; replacing the dictionary only affects Bind and
        /// Update calls made afterwards.
        /// </summary>
        public Dictionary<string, TableInfo> Tables
        {
            get
            {
                return m_tables;
            }
            set
            {
                m_tables = value;
            }
        }
        #endregion //Public Properties

        #region Abstract Methods
        //These methods need to be implemented for each flavor of the adapter
        protected abstract DbDataAdapter BuildDataAdapter(DbConnection connection);
        /// <summary>
        /// Creates a provider-specific adapter; in this class the two-argument form is only called
        /// with AdapterType.Select, to get a fresh adapter with a SelectCommand ready for text, so
        /// the shared select command is not disturbed.
        /// </summary>
        protected abstract DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType);
        /// <summary>
        /// Creates a typed parameter with an already prefixed name; BuildUpdateCommand adds these
        /// without values, and PrepareCommand later ties each one to a dataset column.
        /// </summary>
        protected abstract DbParameter BuildParameter(string name, DbType dbType);
        protected abstract void AddRowUpdateEventHandler(DbDataAdapter adapter);
        protected abstract void AddRowInsertEventHandler(DbDataAdapter adapter);
        // Card Tables
        protected abstract void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, string tableName, string keyColumnName, string tableSchema);
        /// <summary>
        /// Card table schema hooks; the internal wrappers near the end pass the card record name
        /// through CreateValidDBName before calling them.
        /// </summary>
        protected abstract void RemoveCardTable(DbConnection connection, string tableName);
        protected abstract void AddCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinition);
        protected abstract void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName);
        protected abstract void ModifyCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinitionOld, IDataFieldDefinition fieldDefinitionNew);
        protected abstract bool CardTableExists(DbConnection connection, string tableName);
        protected abstract bool CardTableColumnExists(DbConnection connection, string tableName, string columnName);

        /// <summary>
        /// After an added row is written, Update asks for the newest generated key through this and
        /// copies it into the link field when it is not null.
        /// </summary>
        protected abstract Object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqFieldName);
        /// <summary>
        /// Insert runs this text for every table listed in the identity lookup to read back the key
        /// the database generated.
        /// </summary>
        protected abstract string BuildSelectIdentityCmd(string tableName);
        /// <summary>
        /// Both builders read the SortBy, FilterBy and GroupBy strings that the three
        /// Build*ForBrowsing methods leave on the context; keysOnly and includeImages choose the
        /// column list for browsing.
        /// </summary>
        protected abstract string BuildSelectCommandForCounting(QueryContext context);
        protected abstract string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages);
        /// <summary>
        /// Adds a parameter together with its value; used for filter values, the key range bounds
        /// in FillData and the key lookup that rebuilds exists flags.
        /// </summary>
        protected abstract void AddWithValue(DbCommand command, string paramName, object paramValue);
        #endregion //Abstract Methods
        #region Public Methods
        /// <summary>
        /// GetKeys: procedure used to collect the keys used by DataView and PhotoView
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="connection"></param>
        /// <param name="startIdx"></param>
        /// <param name="pageSize"></param>
        /// <param name="keysOnly"></param>
        public virtual void GetKeys(DataSet ds, DbConnection connection, long startIdx, long pageSize, QueryContext context, bool keysOnly)
        {
            // These calls must come before the SQL is generated because they write SortBy,
            // FilterBy and GroupBy onto the context, which BuildSelectCommandForBrowsing reads;
            // clauses whose inputs did not change keep their earlier text.
            BuildSortingForBrowsing(context);
            BuildFilterForBrowsing(context);
            BuildGroupingForBrowsing(context);

            var sql = BuildSelectCommandForBrowsing(startIdx, pageSize, context, keysOnly, false);
            m_startIndex = startIdx;
            m_pageSize = pageSize;
            m_context = context;

            // Resetting the key-provider name makes a later FillData on this adapter join on the
            // link column unless a foreign-key column is configured.
            m_keyProviderKeyName = m_linkFieldName;

            // Clearing first drops parameters left by the previous query; SetFilterParameters then
            // adds parm0, parm1 and so on in the same order BuildFilterForBrowsing numbered them,
            // which matters when a dialect uses positional "?" markers.
            m_selectAdapter.SelectCommand.Parameters.Clear();
            m_selectAdapter.SelectCommand.CommandText = sql;
            m_selectAdapter.SelectCommand.Connection = connection;

            SetFilterParameters(context, m_selectAdapter.SelectCommand);

            //if there are rows there
            if (ds.Tables[CardRecordTableName].Rows.Count > 0)
            {
                //remove them
                ds.Tables[CardRecordTableName].Rows.Clear();
                //accept the changes
                ds.AcceptChanges();
            }
            // The fields table was emptied and accepted just above, so the fill starts with no
            // rows and no pending deletions to confuse the Upsert load.
            try
            {
                // With both actions set to Error, Fill throws when the key query returns a column
                // that has no mapping or is missing from the fields table, so the browse SQL must
                // return only mapped columns.
                m_selectAdapter.MissingMappingAction = MissingMappingAction.Error;
                m_selectAdapter.MissingSchemaAction = MissingSchemaAction.Error;
                
                // Upsert writes incoming values as current values, so loaded rows can later be
                // told apart from rows edited by the user.
                m_selectAdapter.FillLoadOption = LoadOption.Upsert;

                // The first mapping's source table is "Table", which routes the result into the
                // fields table.
                m_selectAdapter.Fill(ds, m_selectAdapter.TableMappings[0].SourceTable);
                PreviousSelect = m_selectAdapter.SelectCommand.CommandText;
            }
            catch(Exception ex)
            {
                throw ex;
            }
            
        }
        public virtual long GetRecordCount(DbConnection connection, QueryContext context)
        {
            long recordCount = 0;
            int skipRecordCount = 0;
            try
            {
                // Reads an integer named SkipRecordCount under a machine-wide registry key,
                // defaulting to 0 when the value is absent; any exception while reading or
                // casting, such as a missing key giving null, is swallowed and leaves 0.
                skipRecordCount = (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID", "SkipRecordCount", 0);
            }
            catch (Exception)
            {
            }

            // Only a zero setting runs the real count; any other value returns 1 without touching
            // the database, so a caller sees at least one record whatever the table holds.
            if (skipRecordCount == 0)
            {
                BuildSortingForBrowsing(context);
                BuildFilterForBrowsing(context);
                BuildGroupingForBrowsing(context);

                var recordCountQry = BuildSelectCommandForCounting(context);

                m_selectAdapter.SelectCommand.Parameters.Clear();
                m_selectAdapter.SelectCommand.CommandText = recordCountQry;
                m_selectAdapter.SelectCommand.Connection = connection;
                SetFilterParameters(context, m_selectAdapter.SelectCommand);
                try
                {
                    // A null scalar converts to 0, while a DBNull scalar makes Convert throw,
                    // which is then wrapped below as a ProviderException.
                    recordCount = System.Convert.ToInt64(m_selectAdapter.SelectCommand.ExecuteScalar());
                }
                catch (ProviderException pex)
                {
                    throw pex;
                }
                catch (Exception ex)
                {
                    // Any other failure is wrapped in a ProviderException with the original
                    // exception kept as its inner exception.
                    throw new ProviderException("An error occurred excecuting the command", ex);
                }
            }
            else
            {
                return 1;
            }

            return recordCount;
        }
        public virtual DataSet GetList(DbConnection connection, string tableName, string valueItem, string displayItem)
        {
            // A separate select adapter is used so the shared browse command keeps its text; the
            // quoting helpers leave names already wrapped in the quote characters unchanged.
            // Fill(ds) gives the result table the default name "Table" with two columns.
            DataSet ds = new DataSet();
            try
            {
                //Create a New Select Adapter for the List
                DbDataAdapter selectAdapter = BuildDataAdapter(connection, AdapterType.Select);
                selectAdapter.SelectCommand.CommandText = string.Format("SELECT {0}, {1} FROM {2}", QuoteColumnName(valueItem), QuoteColumnName(displayItem), QuoteTableName(tableName));

                selectAdapter.Fill(ds);
            }
            catch (Exception ex)
            {
                // Every failure, including one from building the adapter, is reported as a
                // ProviderException naming the table.
                throw new ProviderException(string.Format("An error occurred attempting to retrieve the list from the table {0}", tableName), ex);
            }

            return ds;
        }
        public virtual void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)
        {
            // The placeholder image is saved in its own raw format once per call; the resulting
            // bytes fill image cells that are empty while their exists flag is set.
            MemoryStream ms = new MemoryStream();
            Resources.NullImage.Save(ms, Resources.NullImage.RawFormat);
            byte[] imageAsBytes = ms.ToArray();
            bool isPhotoExitsQuery = false;
            // A key provider refreshes its own rows by primary key; otherwise the rows already
            // present are used to find a key range, matching rows are fetched into a scratch
            // dataset and copied in column by column.
            if (isKeyProvider)
            {
                // Nothing is fetched when the key field has no mapping; the flag and template pass
                // is skipped too on this branch.
                if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(this.m_keyFieldName))
                {
                    string keyColumnName = m_selectAdapter.TableMappings[0].ColumnMappings[this.m_keyFieldName].DataSetColumn;
                    // A temporary primary key on the dataset column mapped from the key field lets
                    // the Upsert fill update existing rows instead of appending duplicates; it is
                    // removed again right after the fill.
                    data.Tables[0].PrimaryKey = new DataColumn[] { data.Tables[0].Columns[keyColumnName] };
                    bool keyIsSpecialHandlingTable = false;
                    // Only brackets and double quotes at the ends are trimmed, so "[dbo].[User]"
                    // becomes "dbo].[User", which still ends with "User" and matches the test
                    // below.
                    string strippedSelectFrom = m_from.Trim(new char[]{'[',']','"'});
                    // Tables whose name ends with one of these five words are always fetched with
                    // their image columns, so no exists query is run for them.
                    if (strippedSelectFrom.EndsWith("ActivityLog") || strippedSelectFrom.EndsWith("Config") || strippedSelectFrom.EndsWith("Printer") || strippedSelectFrom.EndsWith("PrinterKeyWord") || strippedSelectFrom.EndsWith("User"))
                    {
                        keyIsSpecialHandlingTable = true;
                    }

                    String method;
                    // A negative start index is a request for images: its absolute value is the
                    // real start, so -20 fetches from row 20 with binary columns, and the
                    // exists-flag pass is skipped.
                    if (startIdx < 0)
                    {
                        method = BuildSelectCommandForBrowsing(-startIdx, pageSize, context, false, true);
                        isPhotoExitsQuery = true;
                    }
                    else if (keyIsSpecialHandlingTable)
                    {                            
                        method = BuildSelectCommandForBrowsing(startIdx, pageSize, context, false, true);
                        isPhotoExitsQuery = true;
                    }
                    else
                    {
                        method = BuildSelectCommandForBrowsing(startIdx, pageSize, context, false, false);
                        isPhotoExitsQuery = false;
                    }

                    m_selectAdapter.SelectCommand.CommandText = method;
                    try
                    {
                        // Ignore on both actions means returned columns without a mapping or not
                        // already in the fields table are dropped, so this refresh only updates
                        // columns that are present.
                        m_selectAdapter.MissingMappingAction = MissingMappingAction.Ignore;
                        m_selectAdapter.MissingSchemaAction = MissingSchemaAction.Ignore;

                        m_selectAdapter.FillLoadOption = LoadOption.Upsert;
                        m_selectAdapter.Fill(data, m_selectAdapter.TableMappings[0].SourceTable);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    // The temporary key is cleared so later merges and edits on the fields table
                    // are not bound by a key constraint.
                    data.Tables[0].PrimaryKey = new DataColumn[0];

                    // After the fill, each exists-flag column is computed when images were not
                    // fetched, and each template column is blanked.
                    foreach (DataColumn col in data.Tables[0].Columns)
                    {
                        if (!isPhotoExitsQuery && col.ColumnName.Contains(BaseAdapter.IMAGE_EXITS_SUFFIX))
                        {
                            try
                            {
                                // A separate adapter on the same connection is used so the shared
                                // select command keeps its browse text.
                                DbDataAdapter adapter = BuildDataAdapter(this.m_selectAdapter.SelectCommand.Connection, AdapterType.Select);
                                DataTable imageTable = new DataTable();
                                // The image column is found by stripping the suffix; any failure
                                // in this block, such as no mapping for that column, is swallowed
                                // and leaves the flags as they were.
                                string originalColName = this.RemoveImageExitsSuffix(col.ColumnName);
                                string imageField = m_selectAdapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(originalColName).SourceColumn;
                                // Brackets are removed here and BuildSelectCommandForPhotoExits
                                // quotes the name again.
                                string fullTableName = m_from.Replace("[", "").Replace("]", "");
                                if (performPhotoExistsQuery == true)
                                {
                                    // The key-provider path asks for keys whose image IS NULL, so
                                    // a row not in that list has an image: its flag becomes true
                                    // and, if its image cell is DBNull because the browse query
                                    // left binary columns out, the placeholder bytes go in.
                                    adapter.SelectCommand.CommandText = BuildSelectCommandForPhotoExits(m_keyFieldName, fullTableName, imageField, context, startIdx, pageSize, true);
                                    adapter.Fill(imageTable);
                                    // Keying the image table on the key field lets Rows.Contains
                                    // look a key up directly; the row's link value is turned into
                                    // a string before the lookup.
                                    imageTable.PrimaryKey = new DataColumn[] { imageTable.Columns[m_keyFieldName] };
                                    foreach (DataRow row in data.Tables[0].Rows)
                                    {
                                        string rowIdString = Convert.ToString(row[m_linkFieldName]);
                                        if (!imageTable.Rows.Contains(rowIdString))
                                        {
                                            row[col] = true;
                                            if (row[originalColName] == System.DBNull.Value)
                                            {
                                                row[originalColName] = imageAsBytes;
                                            }
                                        }
                                        else
                                        {
                                            row[col] = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // With the exists query turned off, every flag is set to false
                                    // without touching the database.
                                    foreach (DataRow row in data.Tables[0].Rows)
                                    {
                                        row[col] = false;
                                    }
                                }
                            }
                            catch { }
                        }
                        if (col.ColumnName.Contains(DataViewTemplateName))
                        {                            
                            //this deletes the value in data view after it was calculated in the provider
                            foreach (DataRow row in data.Tables[0].Rows)
                            {
                                row[col] = string.Empty;
                            }
                        }
                    }
                }
            }
            else
            {
                // The merge only runs when the key field is mapped; otherwise only the flag and
                // template pass below is done.
                if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(m_keyFieldName))
                {
                    // Scratch dataset with its own fields table; the range query fills it with
                    // added schema, and matching values are then copied into the caller's table.
                    DataSet linkds = new DataSet();
                    linkds.Tables.Add(BaseAdapter.CardRecordTableName);

                    #region Optimization for Masterdetail while browsing
                    int minRow;
                    int maxRow;
                    // The join column defaults to the key-provider key name; when a foreign-key
                    // column is configured its dataset column name is used instead.
                    string foreignCol = m_keyProviderKeyName;

                    if (m_foreignKeyColumnName != string.Empty)
                    {
                        foreignCol = m_foreignKeyDataSetColumnName;
                    }

                    // The index is taken once, before any fallback below; if the column is missing
                    // it is -1, every read by index in the range loop fails and those rows are
                    // treated as having no key.
                    int foreignColIdx = data.Tables[BaseAdapter.CardRecordTableName].Columns.IndexOf(foreignCol);

                    // Parameter names come from the link field, so a link field "CardID" gives
                    // "@CardIDMin" and "@CardIDMax" with the default prefix.
                    string keyMin = QuoteParameter(m_linkFieldName + "Min");
                    string keyMax = QuoteParameter(m_linkFieldName + "Max");

                    // The range test on the full key path is appended to the join conditions, with
                    // AND only when a join exists; Trim removes the leading space when there is
                    // none, and positional dialects get "?" for both bounds.
                    string whereLink = string.Format("{0} {1} ({2} >= {3} AND {2} <= {4})", m_where, m_where.Length > 0 ? " AND" : "", m_fullKeyPath, ModifyForPositionalParameter(keyMin), ModifyForPositionalParameter(keyMax)).Trim();

                    // A start index of zero or below selects a window: -10 with pageSize 5 covers
                    // rows 10 to 14 and fetches images; a positive start covers every row already
                    // in the table and leaves image columns out.
                    if (startIdx <= 0)
                    {
                        minRow = (int)-startIdx;
                        maxRow = (int)(-startIdx + pageSize - 1);
                        isPhotoExitsQuery = true;
                    }
                    else
                    {
                        minRow = 0;
                        maxRow = data.Tables[0].Rows.Count - 1;
                        isPhotoExitsQuery = false;
                    }

                    DataTable dt = data.Tables[BaseAdapter.CardRecordTableName];
                    object keyMaxObj = null;
                    try
                    {
                        // The first row's key seeds both bounds; if reading it through the join
                        // column throws, the link field is tried instead, and a second failure,
                        // such as an empty table, propagates to the caller.
                        keyMaxObj = dt.Rows[minRow][foreignCol];
                    }
                    catch (Exception)
                    {
                        foreignCol = m_linkFieldName;
                        keyMaxObj = dt.Rows[minRow][foreignCol];
                    }

                    object keyMinObj = keyMaxObj;

                    // The loop widens the bounds over the rest of the window: int and long values
                    // are compared as Int64, strings with string.Compare, and a bound of another
                    // type is simply replaced. Keys 7, 3, 9 give min 3 and max 9. Rows past the
                    // end throw and count as null, and DBNull or other types are ignored.
                    if (pageSize > 1)
                    {
                        object keyTmpObj = null;
                        for (int i = minRow + 1; i <= maxRow; i++)
                        {
                            try
                            {
                                keyTmpObj = dt.Rows[i][foreignColIdx];
                            }
                            catch (Exception)
                            {
                                keyTmpObj = null;
                            }

                            if (keyTmpObj != null)
                            {
                                if (keyTmpObj is long || keyTmpObj is int)
                                {
                                    if (keyMaxObj is long || keyMaxObj is int)
                                    {
                                        if (Convert.ToInt64(keyTmpObj) > Convert.ToInt64(keyMaxObj))
                                        {
                                            keyMaxObj = keyTmpObj;
                                        }
                                    }
                                    else
                                    {
                                        keyMaxObj = keyTmpObj;
                                    }

                                    if (keyMinObj is long || keyMinObj is int)
                                    {
                                        if (Convert.ToInt64(keyTmpObj) < Convert.ToInt64(keyMinObj))
                                        {
                                            keyMinObj = keyTmpObj;
                                        }
                                    }
                                    else
                                    {
                                        keyMinObj = keyTmpObj;
                                    }
                                }
                                else if (keyTmpObj is string)
                                {
                                    if (keyMaxObj is string)
                                    {
                                        if (string.Compare((string)keyTmpObj, (string)keyMaxObj) > 0)
                                        {
                                            keyMaxObj = keyTmpObj;
                                        }
                                    }
                                    else
                                    {
                                        keyMaxObj = keyTmpObj;
                                    }

                                    if (keyMinObj is string)
                                    {
                                        if (string.Compare((string)keyTmpObj, (string)keyMinObj) < 0)
                                        {
                                            keyMinObj = keyTmpObj;
                                        }
                                    }
                                    else
                                    {
                                        keyMinObj = keyTmpObj;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // Windowed requests select the column list that includes binary columns;
                    // positive starts use the list without them.
                    string selectCommand = string.Format
                    (
                        "SELECT {0} FROM {1} WHERE {2}", 
                        startIdx <= 0?m_selectWithImages:m_select, 
                        QuoteTableName(m_from), 
                        whereLink
                    );
                    // Old parameters are cleared and the two bounds are added under the same names
                    // the WHERE text uses.
                    m_selectAdapter.SelectCommand.Parameters.Clear();
                    m_selectAdapter.SelectCommand.CommandText = selectCommand;
                    AddWithValue(m_selectAdapter.SelectCommand, keyMin, keyMinObj);
                    AddWithValue(m_selectAdapter.SelectCommand, keyMax, keyMaxObj);

                    if (linkds.Tables[0].Rows.Count > 0)
                    {
                        linkds.Tables[0].Rows.Clear();
                        linkds.AcceptChanges();
                    }

                    // Passthrough keeps unmapped columns under their source names and Add creates
                    // any missing columns in the scratch table, so every returned column can be
                    // matched by name during the merge.
                    m_selectAdapter.MissingMappingAction = MissingMappingAction.Passthrough;
                    m_selectAdapter.MissingSchemaAction = MissingSchemaAction.Add;
                    m_selectAdapter.FillLoadOption = LoadOption.OverwriteChanges;
                    m_selectAdapter.Fill(linkds, m_selectAdapter.TableMappings[0].SourceTable);
                    #region merge data
                    if (linkds.Tables[0].Rows.Count > 0)
                    {
                        // Without a foreign key, the join column becomes a temporary primary key
                        // and each fetched row is found with Find by its value in the same-named
                        // column; any exception, such as duplicate key values when the key is set,
                        // ends the merge silently, and finally always clears the key.
                        if (String.IsNullOrEmpty(m_foreignKeyColumnName))
                        {
                            try
                            {
                                dt.PrimaryKey = new DataColumn[] { dt.Columns[foreignCol] };
                                for (int i = 0; i < linkds.Tables[0].Rows.Count; i++)
                                {
                                    DataRow row = dt.Rows.Find(linkds.Tables[0].Rows[i][foreignCol]);
                                    if (row != null)
                                    {
                                        DataTable srcTable = linkds.Tables[0];
                                        DataRow srcRow = srcTable.Rows[i];
                                        int srcColCnt = srcTable.Columns.Count;
                                        string currentColumnName;
                                        int currentColumnIdx;
                                        // Columns are matched by name, so a fetched column absent
                                        // from the caller's table is skipped and one present
                                        // overwrites that cell.
                                        for (int j = 0; j < srcColCnt; j++)
                                        {
                                            currentColumnName = srcTable.Columns[j].ColumnName;
                                            currentColumnIdx = dt.Columns.IndexOf(currentColumnName);
                                            if (currentColumnIdx >= 0)//if the field is present in the dataset
                                            {
                                                row[currentColumnIdx] = srcRow[j];//copy the value from the source row
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception) { }
                            finally
                            {
                                dt.PrimaryKey = new DataColumn[0];
                            }
                        }
                        else
                        {
                            try
                            {
                                // With a foreign key, fetched rows are indexed by the string form
                                // of their key, taken from the first column found among the field
                                // definition's name, its caption, the foreign-key column and the
                                // key field; rows with a null or DBNull key are skipped.
                                DataTable srcTable = linkds.Tables[0];
                                SortedList<string, int> hashTable = new SortedList<string, int>(srcTable.Rows.Count);
                                IDataFieldDefinition field = this.CardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(m_keyFieldName);
                                if (field == null)
                                {
                                    field = CardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(m_foreignKeyColumnName);
                                }

                                for (int i = 0; i < srcTable.Rows.Count; i++)
                                {
                                    object key = (field != null && srcTable.Columns.Contains(field.Name)) ? srcTable.Rows[i][field.Name] : (field != null && srcTable.Columns.Contains(field.Caption)) ? srcTable.Rows[i][field.Caption] : srcTable.Columns.Contains(m_foreignKeyColumnName) ? srcTable.Rows[i][m_foreignKeyColumnName] : (srcTable.Columns.Contains(m_keyFieldName) ? srcTable.Rows[i][m_keyFieldName] : null);
                                    if (key != null && key != DBNull.Value)
                                    {
                                        // SortedList.Add throws on a repeated key string, which
                                        // ends the whole merge through the empty catch below.
                                        hashTable.Add(key.ToString(), i);
                                    }
                                }

                                // Each existing row is looked up by the string form of its value
                                // in the join column; on a match every same-named column is copied
                                // from the fetched row.
                                foreach (DataRow currentRow in dt.Rows)
                                {
                                    if (currentRow != null)
                                    {
                                        var currentKeyObj = currentRow[foreignColIdx];
                                        if (currentKeyObj != null && currentKeyObj != DBNull.Value)
                                        {
                                            string currentKey = currentKeyObj.ToString();
                                            if (hashTable.ContainsKey(currentKey))
                                            {
                                                DataRow srcRow = srcTable.Rows[hashTable[currentKey]];
                                                int srcColCnt = srcTable.Columns.Count;
                                                string currentColumnName;
                                                int currentColumnIdx;
                                                for (int j = 0; j < srcColCnt; j++)
                                                {
                                                    currentColumnName = srcTable.Columns[j].ColumnName;
                                                    currentColumnIdx = dt.Columns.IndexOf(currentColumnName);
                                                    if (currentColumnIdx >= 0)//if the field is present in the dataset
                                                    {
                                                        currentRow[currentColumnIdx] = srcRow[j];//copy the value from the source row
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    #endregion
                }

                // Same flag and template pass as the key-provider branch, except the exists query
                // asks for keys that do have an image, so a row found in the result gets true.
                foreach(DataColumn col in data.Tables[0].Columns)
                {
                    if (!isPhotoExitsQuery && col.ColumnName.Contains(BaseAdapter.IMAGE_EXITS_SUFFIX))
                    {
                        try
                        {
                            DbDataAdapter adapter = BuildDataAdapter(this.m_selectAdapter.SelectCommand.Connection, AdapterType.Select);
                            DataTable imageTable = new DataTable();
                            string originalColName = this.RemoveImageExitsSuffix(col.ColumnName);
                            string imageField = m_selectAdapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(originalColName).SourceColumn;
                            string fullTableName = m_from.Replace("[", "").Replace("]", "");
                            if (performPhotoExistsQuery)
                            {
                                // Rows are matched on the link field when the fields table has it,
                                // otherwise on the foreign-key column.
                                string rowColumnName = data.Tables[0].Columns.Contains(m_linkFieldName) ? m_linkFieldName : m_foreignKeyColumnName;
                                adapter.SelectCommand.CommandText =
                                    BuildSelectCommandForPhotoExits(
                                        m_keyFieldName,
                                        fullTableName,
                                        imageField,
                                        context,
                                        startIdx,
                                        pageSize,
                                        false);
                                adapter.Fill(imageTable);
                                imageTable.PrimaryKey = new DataColumn[] { imageTable.Columns[m_keyFieldName] };
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    string rowIdString = Convert.ToString(row[rowColumnName]);
                                    if (imageTable.Rows.Contains(rowIdString))
                                    {
                                        row[col] = true;
                                        if (row[originalColName] == System.DBNull.Value)
                                        {
                                            row[originalColName] = imageAsBytes;
                                        }
                                    }
                                    else
                                    {
                                        row[col] = false;
                                    }
                                }
                            }
                            else
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    row[col] = false;
                                }
                            }
                        }
                        catch { }
                    }

                    if (col.ColumnName.Contains(DataViewTemplateName))
                    {
                        //this deletes the value in data view after it was calculated in the provider
                        foreach (DataRow row in data.Tables[0].Rows)
                        {
                            row[col] = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that always runs the photo-exists queries.
        /// </summary>
        public virtual void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider)
        {
            FillData(data, startIdx, pageSize, context, isKeyProvider, true);
        }
        
        /// <summary>
        /// BuildSelectCommandForPhotoExits: builds the SQL command that executes the photo exist query
        /// </summary>
        /// <param name="keyFieldName"></param>
        /// <param name="tableName"></param>
        /// <param name="imageFieldName"></param>
        /// <returns></returns>
        protected virtual string BuildSelectCommandForPhotoExits(string keyFieldName, string tableName, string imageFieldName
            , QueryContext context
            , long startxId
            , long pageSize
            , bool photoDoesNotExistQuery)
        {
            // The context and paging arguments do not change the text here: the result is the key
            // of every row in the table whose image column is null, or not null when
            // photoDoesNotExistQuery is false.
            if (photoDoesNotExistQuery)
            {
                return string.Format(
                            "SELECT {0} "
                            + "FROM {1} "
                            + "WHERE {2} IS NULL",
                            QuoteColumnName(keyFieldName),
                            QuoteTableName(tableName),
                            QuoteColumnName(imageFieldName));
            }
            else
            {
                return string.Format(
                            "SELECT {0} "
                        + "FROM {1} "
                        + "WHERE {2} IS NOT NULL",
                            QuoteColumnName(keyFieldName),
                            QuoteTableName(tableName),
                            QuoteColumnName(imageFieldName));
            }
        }

        /// <summary>
        /// UpdateData: saves changes back to the underlying database.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isKeyProvider"></param>
        public void UpdateData(DataSet data, bool isKeyProvider)
        {
            // Runs the update without a transaction.
            this.UpdateData(data, null, isKeyProvider);
        }
        /// <summary>
        /// UpdateData: saves changes back to the underlying database.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="transaction"></param>
        /// <param name="isKeyProvider"></param>
        public void UpdateData(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
            // Nothing happens when the key field is not mapped; otherwise errors are translated:
            // concurrency failures become ProviderConcurrencyException, a null key is passed
            // through as raised, and everything else becomes ProviderUpdateException.
            if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(m_keyFieldName))
            {
                try
                {
                    Update( data, transaction, isKeyProvider);
                }
                catch (DBConcurrencyException ex)
                {
                    throw new ProviderConcurrencyException(ex.Message, ex);
                }
                catch (ProviderNullKeyException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new ProviderUpdateException("Database error occurred while updating a record.", ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// CreateValidDBName replaces invalid characters if the fieldName includes and invalid character
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns>Returns the name of a valid SQL column</returns>
        protected internal static string CreateValidDBName(string fieldName)
        {
            // Each character from 1 to 32 (control characters and space) and each listed
            // punctuation mark becomes an underscore, so "Card Record-1" becomes "Card_Record_1";
            // letters, digits and the NUL character are kept.
            StringBuilder sb = new StringBuilder();
            string invalidCharacters = "~`!@#$%^&*()-+=[]{}\\|\"':;<,>.?/";
            foreach (char c in fieldName.ToCharArray())
            {
                if ((c > '\0' && c <= ' ') || invalidCharacters.IndexOf(c) >= 0)
                {
                    sb.Append('_');
                }
                else
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Default quote pair is square brackets; derived classes override it to change how every
        /// column and table name is quoted.
        /// </summary>
        protected virtual char[] QuoteChar
        {
            get
            {
                return new char[] { '[', ']' };
            }
        }
        /// <summary>
        /// Default parameter prefix is "@"; PrepareCommand and the concurrency WHERE builder remove
        /// exactly one leading character, so an override should keep a one-character prefix.
        /// </summary>
        protected virtual string QuoteParameter(string parameterName)
        {
            return "@" + parameterName;
        }

        /// <summary>
        /// ModifyForPositionalParameter: This function is admitting that all DBMS will have a positional parameter equal to "?". If his change, then this function needs to adapt.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string ModifyForPositionalParameter(string parameterName)
        {
            // Names starting with "?" collapse to a bare "?", so "?parm0" becomes "?"; every other
            // name is returned unchanged.
            if (parameterName.StartsWith("?"))
            {
                return "?";
            }
            else
            {
                return parameterName;
            }
        }
        /// <summary>
        /// QuoteColumnName: Properly quotes a string representing a table's column name 
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected virtual string QuoteColumnName(string columnName)
        {
            // A name is wrapped only when it is not already wrapped at both ends, so "[Name]"
            // stays as is and "Name" becomes "[Name]".
            if (columnName.StartsWith(QuoteChar[0].ToString()) && columnName.EndsWith(QuoteChar[1].ToString()))
            {
                return columnName;
            }
            else
            {
                return string.Format("{0}{1}{2}", QuoteChar[0], columnName, QuoteChar[1]);
            }
        }
        /// <summary>
        /// QuoteTableName: Properly quotes a string representing a table name 
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected virtual string QuoteTableName(string tableName)
        {
            if (tableName.StartsWith(QuoteChar[0].ToString()) && tableName.EndsWith(QuoteChar[1].ToString()))
            {
                return tableName;
            }
            else
            {
                return string.Format("{0}{1}{2}", QuoteChar[0], tableName, QuoteChar[1]);
            }
        }
        /// <summary>
        /// QuoteColumnAndTable: Used to properly quote a table and a column name
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected virtual string QuoteColumnAndTable(string tableName, string columnName)
        {
            // Both parts are always wrapped, so ("Card", "ID") gives "[Card].[ID]".
            return string.Format("{0}{1}{2}.{0}{3}{2}", QuoteChar[0], tableName, QuoteChar[1], columnName);
        }
        #region BrowsingSection
        //Browsing functions
        /// <summary>
        /// BuildSortingForBrowsing: Function used to build the order by clause
        /// </summary>
        /// <param name="context"></param>
        protected virtual void BuildSortingForBrowsing(QueryContext context)
        {
            QueryContext ctx = context;
            StringBuilder sortStr = new StringBuilder("", 255);

            // The ORDER BY text is rebuilt only when sorting changed; each item is matched by
            // dataset column and quoted by that dataset column name, while filtering and grouping
            // use the source column. Items without a mapping are dropped.
            if (ctx.SortingHasChanged)
            {
                DataTableMapping tableMapping = m_selectAdapter.TableMappings[0];
                for (int i = 0; i < ctx.SortingItems.Count; i++)
                {
                    SortCriteria sortCriteria = ctx.SortingItems[i];

                    int idx = tableMapping.ColumnMappings.IndexOfDataSetColumn(sortCriteria.Field);
                    if (idx >= 0)
                    {
                        string columnName = QuoteColumnName(tableMapping.ColumnMappings[idx].DataSetColumn);
                        sortStr.AppendFormat("{0} {1} {2}", sortStr.Length > 0 ? "," : "", columnName, sortCriteria.Direction.ToString());
                    }
                }

                ctx.SortBy = sortStr.ToString();
            }
            else if (ctx.SortingItems.Count == 0)
            {
                ctx.SortBy = string.Empty;
            }
        }
        /// <summary>
        /// BuildFilterForBrowsing: Function used to build the where clause
        /// </summary>
        /// <param name="context"></param>
        protected virtual void BuildFilterForBrowsing(QueryContext context)
        {
            QueryContext ctx = context;
            StringBuilder filterStr = new StringBuilder("", 540);
            // FilterBy is rebuilt only when filtering changed; items are joined with OR when the
            // collection's type is Any and with AND otherwise.
            if (ctx.FilterHasChanged)
            {
                DataTableMapping tableMapping = m_selectAdapter.TableMappings[0];
                int paramId = 0;
                for (int i = 0; i < ctx.FilterItems.Count; i++)
                {
                    Filter filter = ctx.FilterItems[i];
                    string filterOperatorStr = filter.FilterOperatorStr;

                    int idx = tableMapping.ColumnMappings.IndexOfDataSetColumn(filter.Operand);
                    if (idx >= 0)
                    {
                        string columnName = tableMapping.ColumnMappings[idx].SourceColumn;
                        // Null tests need no value but still advance the parameter counter,
                        // keeping numbering in step with SetFilterParameters; filters with no
                        // mapping or an empty operator string consume no number.
                        if (filter.FilterOperator == Filter.Operator.IsNull || filter.FilterOperator == Filter.Operator.IsNotNull)
                        {
                            if (ctx.FilterItems.FilterType == FilterCollection.FilterCriteriaType.Any)
                            {
                                filterStr.AppendFormat("{0} ({1} {2})", filterStr.Length > 0 ? " OR" : "", QuoteColumnName(columnName), OverrideNullOperators(filterOperatorStr));
                            }
                            else
                            {
                                filterStr.AppendFormat("{0} ({1} {2})", filterStr.Length > 0 ? " AND" : "", QuoteColumnName(columnName), OverrideNullOperators(filterOperatorStr));
                            }
                            paramId++;
                        }
                        else if (filterOperatorStr.Length > 0)
                        {
                            // With the default prefix the names run "@parm0", "@parm1" and so on,
                            // so a null test on the first filter and "=" on the second yields "...
                            // AND ([Name] = @parm1)".
                            string parmeterName = string.Format("{0}{1}", QuoteParameter("parm"), paramId);
                            if (ctx.FilterItems.FilterType == FilterCollection.FilterCriteriaType.Any)
                            {
                                filterStr.AppendFormat("{0} ({1} {2} {3})", filterStr.Length > 0 ? " OR" : "", QuoteColumnName(columnName), filterOperatorStr, ModifyForPositionalParameter(parmeterName));
                            }
                            else
                            {
                                filterStr.AppendFormat("{0} ({1} {2} {3})", filterStr.Length > 0 ? " AND" : "", QuoteColumnName(columnName), filterOperatorStr, ModifyForPositionalParameter(parmeterName));
                            }
                            paramId++;
                        }
                    }
                }
                ctx.FilterBy = filterStr.ToString();
            }
        }
        /// <summary>
        /// Hook for dialects that spell null tests differently; the base version returns the
        /// operator text unchanged.
        /// </summary>
        protected virtual string OverrideNullOperators (String filterOperator)
        {
            return filterOperator;
        }
        /// <summary>
        /// BuildGroupingForBrowsing: Function used to build the group by clause.
        /// </summary>
        /// <param name="context"></param>
        protected virtual void BuildGroupingForBrowsing(QueryContext context)
        {
            QueryContext ctx = context;
            StringBuilder groupingStr = new StringBuilder("", 540);

            // GROUP BY uses the source column names as they stand, without quoting, and drops
            // items that have no mapping.
            if (ctx.GroupingHasChanged)
            {
                DataTableMapping tableMapping = m_selectAdapter.TableMappings[0];
                for (int i = 0; i < ctx.GroupingItems.Count; i++)
                {
                    int idx = tableMapping.ColumnMappings.IndexOfDataSetColumn(ctx.GroupingItems[i]);
                    if (idx >= 0)
                    {
                        string columnName = tableMapping.ColumnMappings[idx].SourceColumn;
                        groupingStr.AppendFormat("{0} {1}", groupingStr.Length > 0 ? "," : "", columnName);
                    }
                }

                ctx.GroupBy = groupingStr.ToString();
            }
            else if (ctx.GroupingItems.Count == 0)
            {
                ctx.GroupBy = string.Empty;
            }

        }
        #endregion BrowsingSection
        #region UpdatingSection
        //Updating Functions
        /// <summary>
        /// Insert: Function used to insert a new record to the database
        /// </summary>
        /// <param name="data"></param>
        /// <param name="transaction"></param>
        protected virtual void Insert(DataSet data, DbTransaction transaction)
        {
            // Tables are processed in sorted order so master rows are written before detail rows;
            // each table's insert parameters are bound, the insert runs, and for identity tables
            // the generated key is read in the same transaction.
            for (int i = 0; i < m_sortedTables.Count; i++)
            {
                DbDataAdapter adp;
                if (m_updateAdapters.TryGetValue(m_sortedTables[i], out adp))
                {
                    PrepareCommand(data, adp.InsertCommand, transaction, false);
                    adp.Update(data.Tables[0]);
                    if (IsIdentity(m_sortedTables[i]))
                    {
                        adp.SelectCommand.Transaction = transaction;
                        adp.SelectCommand.CommandText = BuildSelectIdentityCmd(m_sortedTables[i]);

                        object key = adp.SelectCommand.ExecuteScalar();
                        // Only the link table's key is written back into the first row; every
                        // identity key is kept in m_keyValues under its table name.
                        if (m_sortedTables[i] == m_linkTableName)
                        {
                            data.Tables[0].Rows[0][m_linkFieldName] = key;
                        }
                        m_keyValues[m_sortedTables[i]] = key;
                    }
                    // Autonumber values the database filled in are read back into the first row
                    // after each table's insert.
                    FillAutoNumbers(data, adp, transaction);
                }
            }
            // Accepting at the end marks every row unchanged once all tables have been written.
            data.AcceptChanges();
        }
        /// <summary>
        /// Update: Procedure used to update a record in the database
        /// </summary>
        /// <param name="data"></param>
        /// <param name="transaction"></param>
        /// <param name="isKeyProvider"></param>
        protected virtual void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
            // Set true as soon as one writable field is found; despite its name, true means the
            // update can go ahead.
            bool noColumnsAvailab = false;
            string keyValueFiel = m_linkFieldName;
            foreach (KeyValuePair<string, DbDataAdapter> pair in m_updateAdapters)
            {
                DbDataAdapter adp = pair.Value;
                // A read-only table ends the whole method, so tables that come after it in the
                // loop are not written either.
                if (Tables.ContainsKey(pair.Key) && Tables[pair.Key].IsReadOnly)
                {
                    return;
                }

                // With a card record set present, the method returns unless at least one field
                // definition is mapped in the select mapping and not read-only; an error during
                // the check is written to the console and the check is skipped.
                if (CardRecordSet != null)
                {
                    try
                    {
                        foreach (IDataFieldDefinition fieldDef in CardRecordSet.CardRecordDefinition.FieldDefinitions)
                        {
                            if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(fieldDef.Name) && !fieldDef.IsReadOnly)
                            {
                                noColumnsAvailab = true;
                                break;
                            }
                        }
                        if (!noColumnsAvailab) return;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }

                // Parameters of all three commands are tied to dataset columns before any row is
                // sent; only the UPDATE gets the Original row version on its "_Original" and
                // "_IsNull" parameters.
                PrepareCommand(data,adp.UpdateCommand, transaction, true);
                PrepareCommand(data,adp.InsertCommand, transaction, false);
                PrepareCommand(data,adp.DeleteCommand, transaction, false);
                // Without accepting changes during the update, rows keep their Added, Modified or
                // Deleted state, so the next table's adapter in the loop still sees them as
                // changed.
                adp.AcceptChangesDuringUpdate = false;
                DataRow[] rows = new DataRow[data.Tables[0].Rows.Count];
                data.Tables[0].Rows.CopyTo(rows, 0);
                foreach (DataRow row in rows)
                {
                    DataRowState rowState = row.RowState;
                    bool upateChildRecords = false;
                    // A key provider writes added and deleted rows always, and modified rows only
                    // when the UPDATE has a SET list; an attribute provider follows the Allow
                    // flags and never writes modified rows when the key is autoincrement.
                    if (IsKeyProvider)
                    {
                        switch (rowState)
                        {
                            case DataRowState.Added:
                            case DataRowState.Deleted:
                                upateChildRecords = true;
                                break;
                            case DataRowState.Modified:
                                if (m_updateCommandHasValues)
                                {
                                    upateChildRecords = true;
                                }
                                break;
                        }
                    }
                    else //is attribute provider
                    {
                        if ((rowState == DataRowState.Added && AllowInserts) || (rowState == DataRowState.Deleted && AllowDeletes) || (rowState == DataRowState.Modified && AllowModifies && !KeyIsAutoIncrement))
                        {
                            upateChildRecords = true;
                        }
                    }
                    if (upateChildRecords)
                    {
                        bool keyFieldIsNullOrEmptyOrZero = false;
                        Object tmpKey;
                        try
                        {
                            // A missing link column leaves null, which is neither DBNull nor an
                            // empty string and so counts as present; only DBNull and the empty
                            // string mark the key as missing.
                            tmpKey = row[keyValueFiel];
                        }
                        catch
                        {
                            tmpKey = null;
                        }

                        if (tmpKey == System.DBNull.Value)
                        {
                            keyFieldIsNullOrEmptyOrZero = true;
                        }
                        if ((tmpKey is String) && ((String)tmpKey == String.Empty))
                        {
                            keyFieldIsNullOrEmptyOrZero = true;
                        }

                        //Checking for null primary keys (unless key is autoincrement)
                        if (IsKeyProvider & keyFieldIsNullOrEmptyOrZero && !KeyIsAutoIncrement)
                        {
                            // Thrown for a key provider before this row is written; rows earlier
                            // in the array that were already written stay written.
                            throw new ProviderNullKeyException("The key value is null, zero or empty.  The database action is canceled.", null);
                        }

                        DataRow[] datarows = new DataRow[] { row };
                        try
                        {
                            if (IsKeyProvider) //Update all the fields if the DBMS supports multiple records for a key
                            {
                                // The row is written when it has a key or the key is generated; if
                                // the write left an added row Unchanged, it is put back to Added
                                // so adapters for later tables still insert it.
                                if (!keyFieldIsNullOrEmptyOrZero || KeyIsAutoIncrement)
                                {
                                    adp.Update(datarows);
                                    if (row.RowState == DataRowState.Unchanged)
                                    {
                                        if (rowState == DataRowState.Added)
                                        {
                                            row.SetAdded();
                                        }
                                    }
                                }
                            }
                            else //Update only the columns set
                            {
                                // An attribute provider writes the row only when it has a key,
                                // under the same Allow rules used to select it.
                                if ((rowState == DataRowState.Added && AllowInserts) || (rowState == DataRowState.Deleted && AllowDeletes) || (rowState == DataRowState.Modified && AllowModifies && !KeyIsAutoIncrement))
                                {
                                    if (!keyFieldIsNullOrEmptyOrZero)
                                    {
                                        adp.Update(datarows);
                                    }
                                }
                            }
                            if (rowState == DataRowState.Added)
                            {
                                if (!keyFieldIsNullOrEmptyOrZero || KeyIsAutoIncrement)
                                {
                                    try
                                    {
                                        // After an insert, the derived class is asked for the
                                        // newest generated key; a non-null result goes into the
                                        // link field, and any failure here is ignored.
                                        Object newKey = GetCurrentAutoIncrementNumber(adp, m_keyFieldName);
                                        if (newKey != null && newKey != DBNull.Value)
                                        {
                                            try
                                            {
                                                row[m_linkFieldName] = newKey;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            #region rebuild exists photo field
                            // For each added or modified row with a key, every exists flag is
                            // recomputed from the database: the flag is true when at least one row
                            // with this key has a non-null value in the image column.
                            if (rowState == DataRowState.Added || rowState == DataRowState.Modified)
                            {
                                if (!keyFieldIsNullOrEmptyOrZero)
                                {
                                    DbDataAdapter adapter = BuildDataAdapter(adp.UpdateCommand.Connection, AdapterType.Select);
                                    tmpKey = row[m_linkFieldName];
                                    foreach (DataColumn col in data.Tables[0].Columns)
                                    {
                                        if (col.ColumnName.Contains(BaseAdapter.IMAGE_EXITS_SUFFIX))
                                        {
                                            try
                                            {
                                                DataTable imageTable = new DataTable();
                                                string originalColName = this.RemoveImageExitsSuffix(col.ColumnName);
                                                string fullTableName = m_from.Replace("[", "").Replace("]", "");
                                                string keyParameterName = QuoteParameter("keyValue");
                                                adapter.SelectCommand.Parameters.Clear();
                                                // The dataset image column name is used directly as
                                                // the column in the WHERE, and the key goes in
                                                // through a "keyValue" parameter.
                                                adapter.SelectCommand.CommandText = string.Format(
                                                                                                "SELECT {0} "
                                                                                              + "FROM {1} "
                                                                                              + "WHERE ({0} = {2}) AND ({3} IS NOT NULL)",
                                                                                                this.QuoteColumnName(m_keyFieldName),
                                                                                                QuoteTableName(fullTableName),
                                                                                                ModifyForPositionalParameter(keyParameterName),
                                                                                                this.QuoteColumnName(originalColName));
                                                AddWithValue(adapter.SelectCommand, keyParameterName, tmpKey);
                                                adapter.Fill(imageTable);
                                                row[col] = imageTable.Rows.Count > 0;
                                            }
                                            catch { }
                                        }
                                    }
                                }

                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // A key provider rethrows the failure; an attribute provider instead
                            // retries with the opposite statement.
                            if (IsKeyProvider)
                            {
                                throw ex;
                            }
                            else
                            {//Attempting workarounds for single record update commands
                                try
                                {
                                    switch (rowState)
                                    {
                                        case DataRowState.Added:
                                            if (!keyFieldIsNullOrEmptyOrZero && AllowModifies)
                                            {
                                                // AcceptChanges comes first because SetModified and
                                                // SetAdded only work on Unchanged rows; marking the
                                                // failed added row Modified makes the adapter send
                                                // its UPDATE, and the Added state is restored
                                                // afterwards.
                                                row.AcceptChanges();
                                                row.SetModified();
                                                adp.Update(datarows);
                                                row.SetAdded();
                                            }
                                            break;
                                        case DataRowState.Modified:
                                            if (!keyFieldIsNullOrEmptyOrZero && AllowInserts)
                                            {
                                                // A failed modified row is sent as an INSERT when
                                                // inserts are allowed, then set back to Modified.
                                                row.AcceptChanges();
                                                row.SetAdded();
                                                adp.Update(datarows);
                                                row.SetModified();
                                            }
                                            break;
                                    }
                                }
                                catch (Exception exMod)
                                {
                                    throw exMod;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete Procedure: Used to delete the records
        /// </summary>
        /// <param name="data"></param>
        /// <param name="transaction"></param>
        protected virtual void Delete(DataSet data, DbTransaction transaction)
        {
            // Each table's adapter sends the deletes for the fields table, in the dictionary's
            // order rather than the sorted table order.
            foreach (KeyValuePair<string, DbDataAdapter> pair in m_updateAdapters)
            {
                DbDataAdapter adp = pair.Value;
                PrepareCommand(data,adp.DeleteCommand, transaction, false);
                adp.Update(data.Tables[0]);
            }
        }
        protected virtual void BuildSelectCommand(ProviderConfig baseConfig)
        {
            // Two column lists are built: one with every mapped column except photo and signature,
            // one that also leaves out columns whose DbType is Binary.
            StringBuilder selectList = new StringBuilder("", 1000);
            StringBuilder selectListWOImage = new StringBuilder("", 1000);

            for (int i = 0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++)
            {
                string columnName = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn; 
                string quotedColumnName = QuoteColumnName(columnName);
                string dataSetColumn = m_selectAdapter.TableMappings[0].ColumnMappings[i].DataSetColumn;
                string quotedDataSetColumnName = this.QuoteColumnName(dataSetColumn);
                if (columnName != BaseAdapter.PhotoFieldName && columnName != BaseAdapter.SignatureFieldName)
                {
                    selectListWOImage.AppendFormat("{0} {1}", selectListWOImage.Length > 0 ? "," : "", quotedColumnName);
                    if (m_dbTypes[dataSetColumn] != DbType.Binary)
                    {
                        selectList.AppendFormat("{0} {1}", selectList.Length > 0 ? "," : "", quotedColumnName);
                    }
                }
            }

            StringBuilder from = new StringBuilder("", 255);
            StringBuilder where = new StringBuilder("", 255);

            // Every bound table goes into a comma-separated FROM list, so the joins come entirely
            // from the WHERE conditions built next; the order is the current table order.
            for (int i = 0; i < m_sortedTables.Count; i++)
            {

                from.AppendFormat("{0} {1}", from.Length > 0 ? "," : "", QuoteTableName(m_sortedTables[i]));
            }
            foreach (KeyValuePair<string, List<TableRelationship>> item in m_tableRelationship)
            {
                foreach (TableRelationship relationship in item.Value)
                {
                    // Each relationship adds "([Master].[Col] = [Detail].[Col])", joined with AND.
                    string foreignKey = string.Format("{0}.{1}", this.QuoteTableName(relationship.DetailTable), this.QuoteColumnName(relationship.DetailColumn));
                    where.AppendFormat("{0} ({1}.{2} = {3})", where.Length > 0 ? " AND" : "", this.QuoteTableName(relationship.MasterTable), this.QuoteColumnName(relationship.MasterColumn), foreignKey);
                }
            }
            // Trimming removes the leading space the separator format leaves on the first item.
            this.m_from = from.ToString().Trim();
            this.m_where = where.ToString().Trim();
            this.m_select = selectList.ToString().Trim();
            this.m_selectWithImages = selectListWOImage.ToString().Trim();

            // An empty table list or an empty non-binary column list is fatal; an empty WHERE is
            // allowed for a single table.
            if (m_from.Length == 0 || m_select.Length == 0)
            {
                throw new ProviderException("A problem ocurred trying to build the select query. Items in the SELECT, From or WHERE statements are empty", null);
            }
        }

        /// <summary>
        /// BuildUpdateCommand: used to build the update command. This includes the Update, Delete and Insert commands
        /// </summary>
        /// <param name="baseConfig"></param>
        protected virtual void BuildUpdateCommand(ProviderConfig baseConfig)
        {
            // Each table's adapter gets its UPDATE, INSERT and DELETE text built from its own
            // column mappings, with parameters added as the text is built.
            foreach (KeyValuePair<string, DbDataAdapter> pair in m_updateAdapters)
            {
                string tableName = pair.Key;
                DbDataAdapter updateAdapter = pair.Value;
                DataTableMapping mapping = updateAdapter.TableMappings[0];
                // Every adapter's table must also be in the sorted table list.
                if (!m_sortedTables.Contains(tableName))
                {
                    throw new ProviderException(string.Format("The table {0} does not exist in the database", tableName), null);
                }

                StringBuilder setList = new StringBuilder("", 500);
                StringBuilder insertColumn = new StringBuilder("", 500);
                StringBuilder insertValue = new StringBuilder("", 500);
                for (int i = 0; i < mapping.ColumnMappings.Count; i++)
                {
                    DataColumnMapping mappedRelation = mapping.ColumnMappings[i];
                    string columnName = mappedRelation.SourceColumn;
                    if (columnName != BaseAdapter.PhotoFieldName && columnName != BaseAdapter.SignatureFieldName)
                    {

                        // The table's identity column is left out of all three statements and
                        // marks the key as autoincrement; source columns in the table's autonumber
                        // or computed lists are skipped as well.
                        if (!m_identityDic.ContainsKey(tableName) || (m_identityDic.ContainsKey(tableName) && !m_identityDic[tableName].Equals(columnName)))
                        {
                            if ((!m_autoNumbers.ContainsKey(tableName) || (m_autoNumbers.ContainsKey(tableName) && !m_autoNumbers[tableName].Contains(columnName))) &&
                                (!m_computes.ContainsKey(tableName) || (m_computes.ContainsKey(tableName) && !m_computes[tableName].Contains(columnName))))
                            {
                                BindingInfo bindingInfo;
                                string parameterName = String.Empty;
                                // A direct binding exists when the dataset column is one of this
                                // table's own bindings; its dataset column name is also the
                                // parameter name.
                                if (baseConfig.FolderLinkInfo[pair.Key].BindingInfo.TryGetValue(mappedRelation.DataSetColumn, out bindingInfo))
                                {
                                    parameterName = mappedRelation.DataSetColumn;
                                    AddUpdateParameters(bindingInfo, updateAdapter, mappedRelation, parameterName, tableName, setList, insertColumn, insertValue);
                                    DbType columnDbType;
                                    // For optimistic concurrency, "@X_Original" carries the old
                                    // value and "@X_IsNull" is an Int32 with
                                    // SourceColumnNullMapping, which ADO.NET sets to 1 when the
                                    // original value is null and 0 otherwise; binary columns and
                                    // the User table get neither.
                                    if (UseOptimisticConcurrency && m_from != "[User]" && m_from != "\"User\"" && m_from != "User" && m_dbTypes.TryGetValue(parameterName, out columnDbType) && columnDbType != DbType.Binary)
                                    {
                                        string originalParameterName = QuoteParameter(string.Format("{0}_Original", parameterName));
                                        updateAdapter.UpdateCommand.Parameters.Add(BuildParameter(originalParameterName, columnDbType));
                                        string isNullParameterName = QuoteParameter(string.Format("{0}_IsNull", parameterName));
                                        DbParameter isNullParameter = BuildParameter(isNullParameterName, DbType.Int32);
                                        isNullParameter.SourceColumnNullMapping = true;
                                        updateAdapter.UpdateCommand.Parameters.Add(isNullParameter);
                                    }
                                }
                                else
                                {
                                    //CRMasterDetail
                                    String dataSetColumn = mappedRelation.DataSetColumn;
                                    List<TableRelationship> relationship = null;

                                    // A dataset column named "Master.Column" is itself a
                                    // relationship key, so one parameter is built per relationship
                                    // stored under it and the column needs nothing more.
                                    if (m_tableRelationship.TryGetValue(dataSetColumn, out relationship))
                                    {
                                        foreach (TableRelationship link in relationship)
                                        {
                                            parameterName = BuildUpdateParameter(baseConfig, tableName, link.DetailTable, link.DetailColumn, ref bindingInfo);
                                            AddUpdateParameters(bindingInfo, updateAdapter, mappedRelation, parameterName, tableName, setList, insertColumn, insertValue);
                                        }
                                        continue;
                                    }
                                    // Otherwise every relationship is searched for one where this
                                    // table's source column is the master end or the detail end,
                                    // and the parameter is built from the other end.
                                    foreach (KeyValuePair<string, List<TableRelationship>> item in m_tableRelationship)
                                    {
                                        foreach (TableRelationship link in item.Value)
                                        {
                                            if (link.MasterTable == tableName && link.MasterColumn == mappedRelation.SourceColumn)
                                            {
                                                parameterName = BuildUpdateParameter(baseConfig, tableName, link.DetailTable, link.DetailColumn, ref bindingInfo);
                                                AddUpdateParameters(bindingInfo, updateAdapter, mappedRelation, parameterName, tableName, setList, insertColumn, insertValue);
                                            }
                                            else if (link.DetailTable == tableName && link.DetailColumn == mappedRelation.SourceColumn)
                                            {
                                                parameterName = BuildUpdateParameter(baseConfig, tableName, link.MasterTable, link.MasterColumn, ref bindingInfo);
                                                AddUpdateParameters(bindingInfo, updateAdapter, mappedRelation, parameterName, tableName, setList, insertColumn, insertValue);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            this.KeyIsAutoIncrement = true;
                        }
                    }
                }

                // When the UPDATE already sets the link column, "@Link_Original" is added so the
                // WHERE matches the old key; otherwise "@Link" is added for the WHERE. A link
                // field with no known DbType is fatal.
                string linkKeyParameterName = QuoteParameter(m_linkFieldName);
                string linkKeyOrignialParameterName = string.Empty;
                if (updateAdapter.UpdateCommand.Parameters.Contains(linkKeyParameterName))
                {
                    linkKeyOrignialParameterName = QuoteParameter(string.Format("{0}_Original", m_linkFieldName));
                    if (!updateAdapter.UpdateCommand.Parameters.Contains(linkKeyOrignialParameterName))
                    {
                        DbType dbType;
                        if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                        {
                            updateAdapter.UpdateCommand.Parameters.Add(BuildParameter(linkKeyOrignialParameterName, dbType));
                        }
                        else
                        {
                            throw new ProviderException(string.Format("The DbType of the parameter {0} is unspecified", linkKeyParameterName), null);
                        }
                    }
                }
                else
                {
                    DbType dbType;
                    if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                    {
                        updateAdapter.UpdateCommand.Parameters.Add(BuildParameter(linkKeyParameterName, dbType));
                    }
                    else
                    {
                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unspecified", linkKeyParameterName), null);
                    }

                }

                // The DELETE always needs the link parameter for its WHERE.
                if (!updateAdapter.DeleteCommand.Parameters.Contains(linkKeyParameterName))
                {
                    DbType dbType;
                    if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                    {
                        updateAdapter.DeleteCommand.Parameters.Add(BuildParameter(linkKeyParameterName, dbType));
                    }
                    else
                    {
                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unespecified", linkKeyParameterName), null);
                    }
                }

                string qtblname = QuoteTableName(tableName);
                String updateWhere = String.Empty;

                //Optimistic concurrency WHERE clause
                if (UseOptimisticConcurrency && (m_from != "[User]" && m_from != "\"User\"" && m_from != "User"))
                {
                    foreach (DbParameter parameter in updateAdapter.UpdateCommand.Parameters)
                    {
                        if (parameter.ParameterName.EndsWith("_Original"))
                        {
                            // The field name is recovered by dropping the one-character prefix and
                            // "_Original", trimming trailing whitespace and turning "_SPACE_" back
                            // into a space, so "@Last_SPACE_Name_Original" gives "Last Name".
                            string fieldName = parameter.ParameterName.Remove(0, 1).Replace("_Original", "").TrimEnd(new char[0]).Replace("_SPACE_", " ");
                            string originalParamName = parameter.ParameterName;
                            string isNullParamName = QuoteParameter(string.Format("{0}_IsNull", fieldName));

                            string p = QuoteColumnName(mapping.ColumnMappings.GetByDataSetColumn(fieldName).SourceColumn);
                            string isNullCondition = string.Format("({0} = 1 AND {1} IS NULL)", isNullParamName, p);
                            string whereCondition = string.Format("({0} = {1})", p, originalParamName);

                            updateWhere = updateWhere.Equals(string.Empty) ? string.Format("({0} OR {1})", isNullCondition, whereCondition) : updateWhere + string.Format(" AND ({0} OR {1})", isNullCondition, whereCondition);
                        }
                    }
                }

                // The key test is appended last: on the current link value normally, or on the
                // original one when the key itself is being changed.
                if (linkKeyOrignialParameterName == string.Empty)
                {
                    updateWhere = updateWhere.Equals(string.Empty) ? string.Format("{0} = {1}", m_fullKeyPath, ModifyForPositionalParameter(linkKeyParameterName))
                                                         : updateWhere + string.Format(" AND ({0} = {1})", m_fullKeyPath, ModifyForPositionalParameter(linkKeyParameterName));
                }
                else
                {
                    updateWhere = updateWhere.Equals(string.Empty) ? string.Format("{0} = {1}", m_fullKeyPath, ModifyForPositionalParameter(linkKeyOrignialParameterName))
                        : updateWhere + string.Format(" AND ({0} = {1})", m_fullKeyPath, ModifyForPositionalParameter(linkKeyOrignialParameterName));
                }

                // The DELETE matches on the current link value only.
                string deleteWhere = string.Format("{0} = {1}", m_fullKeyPath, ModifyForPositionalParameter(linkKeyParameterName));
                string from = qtblname;

                // Tables other than the link table get join conditions prefixed to both WHERE
                // clauses, so only rows connected to the link table's key are touched.
                if (tableName != m_linkTableName)
                {
                    updateWhere = string.Format("{0} AND ({1})", BuildJoinRestrictions(tableName, m_linkTableName, ref from), updateWhere);
                    deleteWhere = string.Format("{0} AND ({1})", BuildJoinRestrictions(tableName, m_linkTableName, ref from), deleteWhere);
                }

                // An empty SET list yields "UPDATE [T] WHERE ..." and clears the flag that Update
                // checks before writing modified rows.
                if (setList.ToString() == string.Empty)
                {
                    updateAdapter.UpdateCommand.CommandText = string.Format("UPDATE {0} WHERE {1}", qtblname, updateWhere);
                    m_updateCommandHasValues = false;
                }
                else
                {
                    updateAdapter.UpdateCommand.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}", qtblname, setList.ToString(), updateWhere);
                    m_updateCommandHasValues = true;
                }

                //Insert
                if (insertColumn.ToString() == string.Empty || insertValue.ToString() == string.Empty)
                {
                    // With no insertable columns the table is inserted with its default values.
                    updateAdapter.InsertCommand.CommandText = string.Format("INSERT INTO {0} DEFAULT VALUES", qtblname);
                }
                else
                {
                    updateAdapter.InsertCommand.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES({2})", qtblname, insertColumn.ToString(), insertValue);
                }
                //Delete
                updateAdapter.DeleteCommand.CommandText = string.Format("DELETE FROM {0} WHERE {1}", qtblname, deleteWhere);
            }
        }

        protected string BuildUpdateParameter(ProviderConfig baseConfig, string primaryTable, string foreignTable, string foreignColumn, ref BindingInfo bindingInfo)
        {
            // The binding "foreign.column" is looked for in the primary table's bindings, and
            // failing that "primary.column" in the foreign table's; a template-linked binding
            // returns its LinkName as parameter name, any other returns the "table.column" text.
            // If neither is found an exception is thrown and bindingInfo is left unchanged.
            string ret = null;
            string link = string.Format("{0}.{1}", foreignTable, foreignColumn);
            bool found = baseConfig.FolderLinkInfo[primaryTable].BindingInfo.ContainsKey(link);

            if (!found)
            {
                link = string.Format("{0}.{1}", primaryTable, foreignColumn);
                found = baseConfig.FolderLinkInfo[foreignTable].BindingInfo.ContainsKey(link);
            }
            else
            {
                foreignTable = primaryTable;
            }

            if (found)
            {
                bindingInfo = baseConfig.FolderLinkInfo[foreignTable].BindingInfo[link];
                if (bindingInfo.LinkedToTemplate)
                    ret = bindingInfo.LinkName;
                else
                    ret = link;
            }
            if (ret == null)
            {
                throw new ProviderException(
                    string.Format("An error was found trying to build the Update query for the table {0}", primaryTable), null);
            }

            return ret;
        }

        protected void AddUpdateParameters(BindingInfo bindingInfo, DbDataAdapter adapter, DataColumnMapping column, string paramName, string primaryTable, StringBuilder recordsUpdate, StringBuilder recordsInsert, StringBuilder valuesInsert)
        {
            // A missing binding means the dataset column cannot be placed in any statement, so it
            // is reported by name.
            if (bindingInfo == null)
            {
                throw new ProviderException(string.Format("The column '{0}' could not be found in the dataset", column.DataSetColumn), null);
            }

            bool linkedToTemplate = bindingInfo.LinkedToTemplate;
            string quotedColumnName = QuoteColumnName(column.SourceColumn);
            string parameter = QuoteParameter(paramName);
            string quotedTableName = QuoteTableName(primaryTable);
            DbType dbType;

            // The DbType is looked up by dataset column for template-linked bindings and by
            // parameter name otherwise; with no type found nothing is added.
            if (m_dbTypes.TryGetValue(linkedToTemplate ? column.DataSetColumn : paramName, out dbType))
            {
                // A SET entry is added only for a template-linked, writable, non-computed binding
                // whose parameter name is not in the table's autonumber list.
                if (bindingInfo.LinkedToTemplate && !bindingInfo.ReadOnly && !bindingInfo.Compute)
                {
                    if (!m_autoNumbers.ContainsKey(primaryTable) || (this.m_autoNumbers.ContainsKey(primaryTable) && !m_autoNumbers[primaryTable].Contains(paramName)))
                    {
                        recordsUpdate.AppendFormat("{0} {1} = {2}", recordsUpdate.Length > 0 ? "," : "", quotedColumnName, ModifyForPositionalParameter(parameter));
                        adapter.UpdateCommand.Parameters.Add(BuildParameter(parameter, dbType));
                    }
                }
                // An INSERT column is added for any template-linked binding, even a read-only or
                // computed one, and for writable non-computed master-detail bindings, again unless
                // the name is an autonumber.
                if (linkedToTemplate || (bindingInfo.MasterDetail && !bindingInfo.ReadOnly && !bindingInfo.Compute)) //CRMasterDetail: Changes for the masterdetail
                {
                    if (!m_autoNumbers.ContainsKey(primaryTable) || (this.m_autoNumbers.ContainsKey(primaryTable) && !m_autoNumbers[primaryTable].Contains(paramName)))
                    {
                        recordsInsert.AppendFormat("{0} {1}", recordsInsert.Length > 0 ? "," : "", quotedColumnName);
                        valuesInsert.AppendFormat("{0} {1}", valuesInsert.Length > 0 ? "," : "", ModifyForPositionalParameter(parameter));
                        adapter.InsertCommand.Parameters.Add(BuildParameter(parameter, dbType));
                    }
                }
            }            
        }
        protected void SetFilterParameters(QueryContext context, DbCommand command)
        {
            QueryContext ctx = context;
            // Numbering must match BuildFilterForBrowsing exactly, null tests skipping a number
            // included, so "@parmN" in the text gets the right value; for positional dialects each
            // name becomes "?" and the order of addition alone carries the match.
            int paramId = 0;
            for (int i = 0; i < ctx.FilterItems.Count; i++)
            {
                Filter filter = ctx.FilterItems[i];
                string filterOperatorStr = filter.FilterOperatorStr;

                int idx = m_selectAdapter.TableMappings[0].ColumnMappings.IndexOfDataSetColumn(filter.Operand);
                if (idx >= 0)
                {
                    if (filter.FilterOperator == Filter.Operator.IsNull || filter.FilterOperator == Filter.Operator.IsNotNull)
                    {
                        paramId++;
                    }
                    else if (filterOperatorStr.Length > 0)
                    {
                        string parameterName = string.Format("{0}{1}", QuoteParameter("parm"), paramId);
                        AddWithValue(command, string.Format("{0}", ModifyForPositionalParameter(parameterName)), filter.Value);

                        paramId++;
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// IsReadonly: function to check if a column is read only.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected bool IsReadOnly(string tableName, string columnName)
        {
            // A column counts as read-only when it is in the table's autonumber list or its
            // computed list.
            bool autoNum = m_autoNumbers.ContainsKey(tableName) && m_autoNumbers[tableName].Contains(columnName);
            bool computed = m_computes.ContainsKey(tableName) && m_computes[tableName].Contains(columnName);
            return autoNum | computed;
        }
        /// <summary>
        /// IsIdentity: function used to check if the table has an identity, used in sqlserver
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected bool IsIdentity(string tableName)
        {
            // A table has an identity only when Bind recorded a read-only key field for it.
            return m_identityDic.ContainsKey(tableName);
        }
        /// <summary>
        /// FillAutoNumbers: This function is used to fill the autonumbers after performing an insert
        /// </summary>
        /// <param name="data"></param>
        /// <param name="adapter"></param>
        /// <param name="transaction"></param>
        protected void FillAutoNumbers(DataSet data, DbDataAdapter adapter, DbTransaction transaction)
        {
            // The autonumber query reuses the WHERE of the table's UPDATE; its FROM is either the
            // text between "FROM " and " WHERE ", or the text after "UPDATE " up to " SET " or "
            // WHERE ". "UPDATE [Card] SET [A] = @A WHERE [Card].[ID] = @ID" gives FROM "[Card]"
            // and WHERE "[Card].[ID] = @ID".
            string autoNumbers = BuildQueryForAutonumber(adapter).Trim();
            if (autoNumbers.Length > 0)
            {
                string stmt = adapter.UpdateCommand.CommandText;
                int fromIdx = stmt.IndexOf("FROM ") + 5;
                int setIdx = stmt.IndexOf(" SET ");
                int whereIdx = stmt.IndexOf(" WHERE ");
                string selectValues = QuoteTableName(adapter.TableMappings[0].DataSetTable) + "." + autoNumbers;
                string where = stmt.Substring(whereIdx + 7);
                string from = fromIdx >= 5 ? stmt.Substring(fromIdx, whereIdx - fromIdx) : stmt.Substring(7, (setIdx >= 0 ? setIdx : whereIdx) - 7);
                m_selectAdapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", selectValues, from, where);
                m_selectAdapter.SelectCommand.Transaction = transaction;
                // The link parameter takes its value from the first row, updating an existing
                // parameter or adding one.
                string linkFieldNameParameterName = QuoteParameter(m_linkFieldName);
                if (m_selectAdapter.SelectCommand.Parameters.Contains(linkFieldNameParameterName))
                {
                    m_selectAdapter.SelectCommand.Parameters[linkFieldNameParameterName].Value = data.Tables[0].Rows[0][m_linkFieldName];
                }
                else
                {
                    AddWithValue(m_selectAdapter.SelectCommand, linkFieldNameParameterName, data.Tables[0].Rows[0][m_linkFieldName]);
                }

                // Every returned column whose name exists in the fields table is copied into the
                // first row, so the values always land there.
                DbDataReader reader = m_selectAdapter.SelectCommand.ExecuteReader();
                try
                {                   
                    while (reader.Read())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string colName = reader.GetName(i);
                            if (data.Tables[CardRecordTableName].Columns.Contains(colName))
                            {
                                data.Tables[0].Rows[0][colName] = reader[i];
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    new ProviderException(string.Format("An error occurred executing the query {0}", m_selectAdapter.SelectCommand.CommandText), ex);
                }
                finally
                {
                    // The reader is closed in finally so the connection is free for the next
                    // command even when reading fails.
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// PrepareCommand: Procedure used to update copy and set the correct DataSetVersion on the version
        /// </summary>
        /// <param name="data"></param>
        /// <param name="command"></param>
        /// <param name="transaction"></param>
        protected void PrepareCommand(DataSet data, DbCommand command, DbTransaction transaction, bool isUpdateCommand)
        {
            // Each parameter name loses its one-character prefix and gets "_SPACE_" turned back
            // into a space; "_Original" and "_IsNull" names bind to their base column, with the
            // Original version in an UPDATE, so "@First_SPACE_Name_Original" reads the old "First
            // Name".
            command.Transaction = transaction;
            for (int i = 0; i < command.Parameters.Count; i++)
            {
                string parameterName = command.Parameters[i].ParameterName.Substring(1);
                if (parameterName.Contains("_SPACE_"))
                {
                    parameterName = parameterName.Replace("_SPACE_", " ");
                }

                if (parameterName.EndsWith("_Original"))
                {
                    string columnName = parameterName.Replace("_Original", "");
                    if (data.Tables[CardRecordTableName].Columns.Contains(columnName))
                    {
                        command.Parameters[i].SourceColumn = columnName;
                        if (isUpdateCommand)
                        {
                            command.Parameters[i].SourceVersion = DataRowVersion.Original;
                        }
                    }
                }

                if (parameterName.EndsWith("_IsNull"))
                {
                    string columnName = parameterName.Replace("_IsNull", "");
                    if (data.Tables[CardRecordTableName].Columns.Contains(columnName))
                    {
                        command.Parameters[i].SourceColumn = columnName;
                        if (isUpdateCommand)
                        {
                            command.Parameters[i].SourceVersion = DataRowVersion.Original;
                        }
                    }
                }

                // A plain name binds to the same-named column, and failing that a name equal to
                // the key field's source column binds to the key-provider key column.
                if (data.Tables[CardRecordTableName].Columns.Contains(parameterName))
                {
                    command.Parameters[i].SourceColumn = parameterName;
                }
                else if (parameterName == m_keyFieldName)
                {
                    command.Parameters[i].SourceColumn = m_keyProviderKeyName;
                }
            }
        }

        /// <summary>
        /// BuildQueryForAutonumber: The portion of the select query that is used to get the autonumber is built here.
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        protected string BuildQueryForAutonumber(DbDataAdapter adapter)
        {
            DataColumnMapping mapping;
            string col;
            string name;
            // Each autonumber field of the table, other than the link field and present in the
            // adapter's mapping, becomes "[source] AS [dataset]" in a comma list.
            string tableName = adapter.TableMappings[0].DataSetTable;
            StringBuilder select = new StringBuilder("", 500);
            List<string> fields;
            if (m_autoNumbers.TryGetValue(adapter.TableMappings[0].DataSetTable, out fields))
            {
                foreach (string fieldName in fields)
                {
                    if (!fieldName.Equals(m_linkFieldName) && adapter.TableMappings[0].ColumnMappings.IndexOfDataSetColumn(fieldName) != -1)
                    {
                        mapping = adapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(fieldName);
                        if (mapping != null)
                        {
                            if (mapping.DataSetColumn != m_linkFieldName)
                            {

                                if (m_autoNumbers.ContainsKey(tableName) && m_autoNumbers[tableName].Contains(mapping.DataSetColumn))
                                {
                                    col = QuoteColumnName(mapping.SourceColumn);
                                    name = QuoteColumnName(mapping.DataSetColumn);
                                    select.AppendFormat("{0} {1} AS {2}", select.Length > 0 ? "," : "", col, name);
                                }
                            }
                        }
                    }
                }
            }
            // A computed field is added only when its name has no dot after the first character,
            // it is mapped, and it is also in the table's autonumber list.
            if (m_computes.TryGetValue(adapter.TableMappings[0].DataSetTable, out fields))
            {
                foreach (string fieldName in fields)
                {
                    if (fieldName.IndexOf(".") <= 0)
                    {
                        if (adapter.TableMappings[0].ColumnMappings.IndexOfDataSetColumn(fieldName) != -1)
                        {
                            mapping = adapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(fieldName);
                            if (mapping != null)
                            {
                                if (m_autoNumbers.ContainsKey(tableName) && m_autoNumbers[tableName].Contains(mapping.DataSetColumn))
                                {
                                    col = QuoteColumnName(mapping.SourceColumn);
                                    name = QuoteColumnName(mapping.DataSetColumn);
                                    select.AppendFormat("{0} {1} AS {2}", select.Length > 0 ? "," : "", col, name);
                                }
                            }
                        }
                    }
                }
            }

            return select.ToString();
        }
        /// <summary>
        /// BuildJoinRestrictions: This function is used to build the join properly when joining two tables
        /// </summary>
        /// <param name="masterTable"></param>
        /// <param name="detailTable"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        protected string BuildJoinRestrictions(string masterTable, string detailTable, ref string from)
        {
            // A direct relationship in either direction wins: the other table is appended to the
            // from list and one equality between the two ends is returned.
            foreach (KeyValuePair<string, List<TableRelationship>> item in m_tableRelationship)
            {
                foreach (TableRelationship relationship in item.Value)
                {
                    if (relationship.MasterTable == masterTable && relationship.DetailTable == detailTable)
                    {
                        from = string.Format("{0},{1}", from, QuoteTableName(relationship.DetailTable));
                        return string.Format("({0} = {1})", QuoteColumnAndTable(relationship.MasterTable, relationship.MasterColumn), QuoteColumnAndTable(relationship.DetailTable, relationship.DetailColumn));
                    }
                    else if (relationship.MasterTable == detailTable && relationship.DetailTable == masterTable)
                    {
                        from = string.Format("{0},{1}", from, QuoteTableName(relationship.MasterTable));
                        return string.Format("({0} = {1})", QuoteColumnAndTable(relationship.MasterTable, relationship.MasterColumn), QuoteColumnAndTable(relationship.DetailTable, relationship.DetailColumn));
                    }
                }
            }
            // Otherwise the first relationship touching the start table is followed and the search
            // recurses from its other end; for A–B and B–C, joining A to C gives "([B].[x] =
            // [C].[y]) AND ([A].[k] = [B].[k])". No path at all throws.
            foreach (KeyValuePair<string, List<TableRelationship>> item in m_tableRelationship)
            {
                foreach (TableRelationship relationship in item.Value)
                {
                    if (relationship.MasterTable == masterTable)
                    {
                        from = string.Format("{0},{1}", from, QuoteTableName(relationship.DetailTable));
                        return string.Format("{0} AND ({1} = {2})", BuildJoinRestrictions(relationship.DetailTable, detailTable, ref from), QuoteColumnAndTable(relationship.MasterTable, relationship.MasterColumn), QuoteColumnAndTable(relationship.DetailTable, relationship.DetailColumn));
                    }
                    else if (relationship.DetailTable == masterTable)
                    {
                        from = string.Format("{0},{1}", from, QuoteTableName(relationship.MasterTable));
                        return string.Format("{0} AND ({1} = {2})", BuildJoinRestrictions(relationship.MasterTable, detailTable, ref from), QuoteColumnAndTable(relationship.MasterTable, relationship.MasterColumn), QuoteColumnAndTable(relationship.DetailTable, relationship.DetailColumn));
                    }
                }
            }
            throw new ProviderException(string.Format("A relation between the tables {0} and {1} could not be found", masterTable, detailTable), null);
        }
        /// <summary>
        /// SortTables: This function is used to sort and determine the order in which the sql statements will run.
        /// </summary>
        /// <param name="baseConfig"></param>
        protected void SortTables(ProviderConfig baseConfig)
        {
            // Only read-only master-detail bindings affect the order: the detail table is the part
            // of the binding's LinkName before the first dot, and the master is the binding's
            // table.
            List<string> retList = new List<string>();

            for (int i = 0; i < m_sortedTables.Count; i++)
            {
                foreach (KeyValuePair<string, BindingInfo> pair in baseConfig.FolderLinkInfo[m_sortedTables[i]].BindingInfo)
                {
                    BindingInfo bindingInfo = pair.Value;
                    if (bindingInfo.MasterDetail)
                    {
                        string masterTable = bindingInfo.TableName;
                        string detailTable = bindingInfo.LinkName.Substring(0, bindingInfo.LinkName.IndexOf("."));

                        if (masterTable != m_sortedTables[i] && detailTable == m_sortedTables[i])
                        {
                            masterTable = detailTable;
                            detailTable = m_sortedTables[i];
                        }

                        if (bindingInfo.ReadOnly)
                        {
                            int masterIdx = retList.IndexOf(masterTable);
                            int detailIdx = retList.IndexOf(detailTable);
                            // New pairs append master then detail, a new master goes one slot
                            // before a known detail (slot 0 when the detail is first), and a new
                            // detail goes right after a known master; [A, B] with master C and
                            // detail B gives [C, A, B].
                            if (masterIdx == -1 && detailIdx == -1)
                            {
                                retList.Add(masterTable);
                                retList.Add(detailTable);
                            }
                            else if (masterIdx == -1 && detailIdx != -1)
                            {
                                retList.Insert(detailIdx == 0 ? 0 : detailIdx - 1, masterTable);
                            }
                            else if (masterIdx != -1 && detailIdx == -1)
                            {
                                retList.Insert(masterIdx + 1, detailTable);
                            }
                        }
                    }
                }
            }

            // The new order replaces the old only when it has exactly as many entries, so a
            // partial ordering leaves the table order as Bind added it.
            if (retList.Count == m_sortedTables.Count)
            {
                m_sortedTables = retList;
            }
        }
        /// <summary>
        /// CreateDbColumnName: function used to parse the linking Name
        /// </summary>
        /// <param name="linkingName"></param>
        /// <returns></returns>
        protected string CreateDbColumnName(string linkingName)
        {
            linkingName.Trim();

            int idx;
            // While a space sits after the first character, a space preceded by "_" is removed,
            // otherwise every space becomes "_": "First Name" gives "First_Name" and "First_ Name"
            // gives "First_Name". A space at index 0 ends the loop.
            while ((idx = linkingName.IndexOf(' ')) > 0)
            {
                if (idx > 0)
                {
                    if (linkingName[idx - 1] == '_')
                    {
                        linkingName = linkingName.Remove(idx, 1);
                    }
                    else
                    {
                        linkingName = linkingName.Replace(' ', '_');
                    }
                }
            }

            return linkingName;
        }
        #endregion
        #region Internal Methods
        //Internal Methods
        internal void Bind(ProviderConfig baseConfig, DbConnection connection)
        {
            try
            {
                // Bind must run before any browse or update: it creates the shared select adapter,
                // one update adapter per configured table, and all the lookups the builders and
                // the fill and update paths read.
                m_connectionString = baseConfig.ConnectionString;
                m_selectAdapter = BuildDataAdapter(connection);
                DataTableMapping selectMapping = m_selectAdapter.TableMappings.Add("Table", CardRecordTableName);
                foreach (KeyValuePair<string, FolderLinkInfo> item in baseConfig.FolderLinkInfo)
                {
                    try
                    {
                        // Foreign-key names come from the Tables entry of any table that names a
                        // foreign table; a missing entry throws and is swallowed, leaving the
                        // names as they were.
                        if (Tables.Count > 0 && Tables[item.Key].ForeignKeyTableName != string.Empty)
                        {
                            m_foreignKeyTableName = Tables[item.Key].ForeignKeyTableName;
                            m_foreignKeyColumnName = Tables[item.Key].ForeignKeyColumnName;
                            m_foreignKeyDataSetColumnName = Tables[item.Key].ForeignKeyColumnName;
                        }
                    }
                    catch { }
                    // Tables enter the list in configuration order; SortTables may reorder them
                    // once the commands are built.
                    m_sortedTables.Add(item.Key);

                    #region Check Existence of Table in DB
                    if (!baseConfig.Schema.ContainsKey(item.Key))
                    {
                        throw new ProviderException(string.Format("Binding Error: The table {0} could not be found in the database.", item.Key), null);
                    }
                    #endregion
                    // Each table gets its own adapter whose mapping uses the table name as its
                    // dataset table, which BuildQueryForAutonumber later reads.
                    DbDataAdapter updateAdapter = BuildDataAdapter(connection);
                    DataTableMapping updateMapping = updateAdapter.TableMappings.Add("Table", item.Key);
                    foreach (KeyValuePair<string, BindingInfo> pair in baseConfig.FolderLinkInfo[item.Key].BindingInfo)
                    {
                        if (pair.Key == DataViewTemplateName)
                        {
                            // Bindings after the template entry are not read for this table.
                            break;
                        }
                        #region Check Existence of Column in DB
                        if (pair.Value.FieldName == m_foreignKeyColumnName)
                        {
                            m_foreignKeyDataSetColumnName = pair.Value.LinkName;
                        }
                        string quotedTableName = QuoteColumnAndTable(pair.Value.TableName, pair.Value.FieldName);
                        // The binding marked as the key supplies the link field, table, quoted
                        // path and source key name; if several are marked, the last one read wins.
                        if (pair.Value.BindingToKey)
                        {
                            m_linkFieldName = pair.Value.LinkName;
                            m_linkTableName = item.Key;
                            m_fullKeyPath = quotedTableName;
                            m_keyFieldName = pair.Value.FieldName;
                        }

                        if (!(baseConfig.Schema[item.Key].DataFields.ContainsKey(pair.Value.FieldName)))
                        {
                            throw new ProviderException(string.Format("Binding Error: The column {0} in the table {1} could not be found in the database.", pair.Value.FieldName, item.Key), null);
                        }
                        #endregion
                        //Constructing the Lookup Dictionaries for ReadOnly fields and IdentityColumns
                        if (pair.Value.KeyField && pair.Value.ReadOnly)
                        {
                            // A read-only key field is treated as an identity column; only the
                            // first one per table is kept.
                            if (!m_identityDic.ContainsKey(pair.Value.TableName))
                            {
                                m_identityDic.Add(pair.Value.TableName, pair.Value.FieldName);
                            }
                        }
                        if (pair.Value.ReadOnly && !pair.Value.KeyField)
                        {
                            // Read-only non-key fields are recorded as autonumbers by their
                            // dataset name and computed fields in their own list; both lists are
                            // keyed by table.
                            if (!m_autoNumbers.ContainsKey(pair.Value.TableName))
                            {
                                m_autoNumbers.Add(pair.Value.TableName, new List<string>());
                            }
                            m_autoNumbers[pair.Value.TableName].Add(pair.Value.LinkName);
                        }
                        if (pair.Value.Compute)
                        {
                            if (!m_computes.ContainsKey(pair.Value.TableName))
                            {
                                m_computes.Add(pair.Value.TableName, new List<string>());
                            }
                            m_computes[pair.Value.TableName].Add(pair.Value.LinkName);
                        }
                        //Binding each field to the right DbType
                        if (!m_dbTypes.ContainsKey(pair.Value.LinkName))
                        {
                            // The first DbType seen for a dataset column name is kept.
                            m_dbTypes.Add(pair.Value.LinkName, pair.Value.DbType);
                        }
                        //Storing the relation between the linking table.field and binding table.field
                        if (!selectMapping.ColumnMappings.Contains(pair.Value.FieldName) && !pair.Value.MasterDetail && pair.Value.FieldName != BaseAdapter.DataViewTemplateName)
                        {
                            // The select mapping skips master-detail bindings and any source
                            // column already mapped, so when two tables share a column name the
                            // first table's binding wins.
                            selectMapping.ColumnMappings.Add(pair.Value.FieldName, pair.Value.LinkName);
                        }
                        // Update mappings take non-master-detail and read-only master-detail
                        // bindings; a writable master-detail binding replaces an existing mapping
                        // of the same source column.
                        if (!updateMapping.ColumnMappings.Contains(pair.Value.FieldName))
                        {
                            if ((!pair.Value.MasterDetail || (pair.Value.MasterDetail && pair.Value.ReadOnly)) && (pair.Value.FieldName != BaseAdapter.DataViewTemplateName))
                            {
                                updateMapping.ColumnMappings.Add(pair.Value.FieldName, pair.Value.LinkName);
                            }
                        }
                        else if (pair.Value.MasterDetail && !pair.Value.ReadOnly && (pair.Value.FieldName != BaseAdapter.DataViewTemplateName))
                        {
                            updateMapping.ColumnMappings.RemoveAt(pair.Value.FieldName);
                            updateMapping.ColumnMappings.Add(pair.Value.FieldName, pair.Value.LinkName);
                        }
                    }
                    m_updateAdapters.Add(item.Key, updateAdapter);
                }

                // Relationships are keyed by master table and then detail table, and are used only
                // when the detail table has an update adapter; both tables and both columns must
                // exist in the schema.
                foreach (KeyValuePair<string, MasterDetailDictionary> item in baseConfig.Relationship)
                {
                    Dictionary<string, MasterDetailInfo>.Enumerator masterDetail = item.Value.GetEnumerator();
                    while (masterDetail.MoveNext())
                    {
                        DbDataAdapter updateAdapter;
                        if (m_updateAdapters.TryGetValue(masterDetail.Current.Key, out updateAdapter))
                        {
                            string MasterColumnName = masterDetail.Current.Value.MasterColumnName;
                            string MasterTableName = item.Key;

                            string DetailColumnName = masterDetail.Current.Value.DetailColumnName;
                            string DetailTableName = masterDetail.Current.Key;

                            #region Check Existence of Tables & Columns for Relationship
                            if (!baseConfig.Schema.ContainsKey(MasterTableName))
                            {
                                throw new ProviderException(string.Format("Binding Error: The table {0} included in the relationships could not be found in the database.", MasterTableName, baseConfig), null);
                            }

                            if (!(baseConfig.Schema[MasterTableName].DataFields.ContainsKey(MasterColumnName)))
                            {
                                throw new ProviderException(string.Format("Binding Error: The column {0} in the table {1} included in the relationships could not be found exist.", MasterColumnName, MasterTableName, baseConfig), null);
                            }

                            if (!baseConfig.Schema.ContainsKey(DetailTableName))
                            {
                                throw new ProviderException(string.Format("Binding Error: The table {0} included in the relationships could not be found in the database.", DetailTableName, baseConfig), null);
                            }

                            if (!(baseConfig.Schema[DetailTableName].DataFields.ContainsKey(DetailColumnName)))
                            {
                                throw new ProviderException(string.Format("Binding Error: The column {0} in the table {1} included in the relationships could not be found exist.", DetailColumnName, DetailTableName), null);
                            }
                            #endregion
                            // The detail adapter maps the detail column to "Detail.Column" if it
                            // has no mapping for it yet.
                            if (!updateAdapter.TableMappings[0].ColumnMappings.Contains(DetailColumnName))
                            {
                                string masterColumn = string.Format("{0}.{1}", DetailTableName, DetailColumnName);
                                updateAdapter.TableMappings[0].ColumnMappings.Add(DetailColumnName, masterColumn);
                            }

                            string detailColumnName = string.Format("{0}.{1}", MasterTableName, MasterColumnName);

                            // The same variable is reused for the master table's adapter, which
                            // gets the master column mapped to "Master.Column"; that name is also
                            // the key the relationship is stored under.
                            if (m_updateAdapters.TryGetValue(item.Key, out updateAdapter) && !updateAdapter.TableMappings[0].ColumnMappings.Contains(MasterColumnName))
                            {
                                updateAdapter.TableMappings[0].ColumnMappings.Add(MasterColumnName, detailColumnName);
                            }

                            if (!m_tableRelationship.ContainsKey(detailColumnName))
                            {
                                List<TableRelationship> relationship = new List<TableRelationship>();
                                relationship.Add(new TableRelationship(MasterTableName, MasterColumnName, DetailTableName, DetailColumnName));
                                m_tableRelationship.Add(detailColumnName, relationship);
                            }
                            else
                            {
                                m_tableRelationship[detailColumnName].Add(new TableRelationship(MasterTableName, MasterColumnName, DetailTableName, DetailColumnName));
                            }
                        }
                    }
                }

                //Verify lists
                Dictionary<string, ListLinkInfo>.Enumerator listEnumerator = baseConfig.ListLinkInfo.GetEnumerator();
                // Every table a list points to must exist in the schema.
                while (listEnumerator.MoveNext())
                {
                    if (!baseConfig.Schema.ContainsKey(listEnumerator.Current.Value.FolderPath))
                    {
                        throw new ProviderException(string.Format("Binding Error: The table {0} linked to a list could not be found in the database.", listEnumerator.Current.Value.FolderPath), null);
                    }
                }
                // The SELECT is built from the configuration order of tables, the update commands
                // need every table in the sorted list, and sorting comes last so only Insert sees
                // the new order.
                BuildSelectCommand(baseConfig);
                BuildUpdateCommand(baseConfig);
                SortTables(baseConfig);
            }
            catch(ProviderException ex)
            {                
                // ProviderExceptions pass through as raised; any other error is wrapped as a
                // configuration error.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ProviderException("There was an error parsing the configuration.", ex);
            }
        }
        internal CardDBLink BuildLinkingInfo(DbConnection connection, ICardRecordDefinition cardRecordDefinition, string tableSchema)
        {
            // The card table is created only when the definition has a key field; the link object
            // is returned either way.
            CardDBLink cardTableLinkInfo = new CardDBLink(cardRecordDefinition);
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            if (cardRecordDefinition.KeyField != null)
            {
                string keyColumnName = this.CreateDbColumnName(cardRecordDefinition.KeyField.Name);
                this.CreateCardTable(cardTableLinkInfo, connection, tableName, keyColumnName, tableSchema);
            }
            return cardTableLinkInfo;
        }
        internal void RemoveCardRecordTable(DbConnection connection, ICardRecordDefinition cardRecordDefinition)
        {
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            this.RemoveCardTable(connection, tableName);
        }
        internal void AddCardRecordColumn(DbConnection connection, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition fieldDefinition)
        {
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            this.AddCardTableColumn(connection, tableName, fieldDefinition);
        }
        internal void RemoveCardRecordColumn(DbConnection connection, ICardRecordDefinition cardRecordDefinition, string columnName)
        {
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            this.RemoveCardTableColumn(connection, tableName, columnName);
        }
        internal void ModifyCardRecordColumn(DbConnection connection, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition)
        {
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            this.ModifyCardTableColumn(connection, tableName, oldFieldDefinition, newFieldDefinition);
        }
        internal bool CardTableExits(DbConnection connection, ICardRecordDefinition cardRecordDefinition)
        {
            CardDBLink linkingInfo = new CardDBLink(cardRecordDefinition);
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            return this.CardTableExists(connection, tableName);
        }
        internal bool CardTableColumnExits(DbConnection connection, ICardRecordDefinition cardRecordDefinition, string columnName)
        {
            CardDBLink linkingInfo = new CardDBLink(cardRecordDefinition);
            string tableName = CreateValidDBName(cardRecordDefinition.Name);
            // Unlike the other column wrappers, this one also passes the column name through
            // CreateValidDBName before checking.
            return this.CardTableColumnExists(connection, tableName,CreateValidDBName(columnName));
        }

        #endregion

        #region "Maintain Column name for update"
        public string RemoveImageExitsSuffix(string name)
        {
            // The first occurrence of the suffix is removed only when the name ends with it, so
            // "Photo_(Exists)" gives "Photo"; any other name gives an empty string.
            string returnString = string.Empty;
            if (name.EndsWith(BaseAdapter.IMAGE_EXITS_SUFFIX))
            {
                returnString = name.Remove(name.IndexOf(BaseAdapter.IMAGE_EXITS_SUFFIX), BaseAdapter.IMAGE_EXITS_SUFFIX.Length);
            }
            return returnString;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the first call does work; with managed disposal it clears the lookups and disposes
        /// the select adapter and every update adapter. The flag is set even when called with
        /// false.
        /// </summary>
        public virtual void Dispose(bool disposeManagedResources)
        {
            // process only if mananged and unmanaged resources have 
            // not been disposed of.
            if (!m_disposed)
            {
                if (disposeManagedResources)
                {
                    // dispose managed resources
                    m_tableRelationship.Clear();
                    m_autoNumbers.Clear();
                    m_computes.Clear();
                    m_identityDic.Clear();
                    m_selectAdapter.Dispose();
                    m_selectAdapter = null;
                    foreach (KeyValuePair<string, DbDataAdapter> pair in m_updateAdapters)
                    {
                        DbDataAdapter updateAdapter = pair.Value;
                        updateAdapter.Dispose();
                    }
                    m_updateAdapters.Clear();
                }
            }

            m_disposed = true;
        }
        /// <summary>
        /// The finalizer passes false, so only the disposed flag is set and no adapter is touched.
        /// </summary>
        ~BaseAdapter()
        {
            Dispose(false);
        }
        /// <summary>
        /// Suppressing finalization after a full dispose stops the finalizer from running later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected bool m_disposed = false;
        #endregion
        #region All the Variables
        //All the variables used in BaseAdapter and the derived classes
        protected BaseAdapter()
        {
        }   
        /// <summary>
        /// Relationships keyed by "MasterTable.MasterColumn", each key holding every relationship
        /// sharing that master column.
        /// </summary>
        protected TableRelationshipDic m_tableRelationship = new TableRelationshipDic();
        /// <summary>
        /// Table names in the order statements run; filled by Bind and reordered by SortTables.
        /// </summary>
        protected List<string> m_sortedTables = new List<string>();
        /// <summary>
        /// Per table: dataset names of autonumber fields, source name of the identity column,
        /// identity keys read by Insert, and dataset names of computed fields.
        /// </summary>
        protected StringMap m_autoNumbers = new StringMap();
        protected StringDictionary m_identityDic = new StringDictionary();
        protected Dictionary<string, Object> m_keyValues = new Dictionary<string, Object>();
        protected StringMap m_computes = new StringMap();
        /// <summary>
        /// Update adapter per table name, and DbType per dataset column name, both filled by Bind.
        /// </summary>
        protected AdapterDictionary m_updateAdapters = new AdapterDictionary();
        protected DbTypeDictionary m_dbTypes = new DbTypeDictionary();
        #endregion
    }
}
