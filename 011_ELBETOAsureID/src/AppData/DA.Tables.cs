/*
 * Provides data access to the application's own tables in the native database: settings,
 * templates, users and groups, data views, printers and their keywords, reports, and the iCLASS SE
 * key and configuration tables. Every table is a NativeTable, a fixed list of column names and
 * types with the key first. It is opened against the native data source, read by filters and a
 * sort column, and written through dictionaries from column name to value. Each static accessor
 * class wraps one table and turns rows into its own record type with ReadRows and First. After an
 * add, the accessor reads the new key back by finding the row again, since adding returns only
 * success. A table must be opened before use: until then it has no CardDB to run queries or writes
 * on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.License;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// Raised when a Config value is written, so other parts of the program can read it again.
    /// </summary>
    public delegate void ConfigValueUpdated(string keyName, string value);

    /// <summary>
    /// Receives the errors of a database update.
    /// </summary>
    public delegate void ErrorMessageHandler(string errorMsg);

    public static partial class DA
    {
        #region Native table

        /// <summary>
        /// One application table, bound as ActivityLog binds its own: a field manager over a copy
        /// of the native data source (every field's name is its column), a CardDB linked through
        /// SetProviderLinkInfo, queries by filter and sort, and writes through the record set. The
        /// first column is the key.
        /// </summary>
        internal class NativeTable
        {
            /// <summary>
            /// The native table that every field is bound to.
            /// </summary>
            private readonly string _tableName;
            /// <summary>
            /// Parallel to _types: entry i is the name of column i, and entry 0 is the key.
            /// </summary>
            private readonly string[] _names;
            private readonly DataFieldType[] _types;
            /// <summary>
            /// Rebuilt by every Open; its record definition gives every record set of this table
            /// its columns.
            /// </summary>
            private DataFieldManager _dataFieldManager;
            /// <summary>
            /// Null until Open succeeds. IsOpen tests it, and every query and write goes through
            /// it.
            /// </summary>
            private CardDB _cardDB;

            /// <param name="columns">Pairs of column name and DataFieldType, key first.</param>
            internal NativeTable(string tableName, params object[] columns)
            {
                _tableName = tableName;
                // Arguments come in pairs, so 2n arguments make n columns. Example: ("ConfigName",
                // Text, "ConfigValue", Text) gives names [ConfigName, ConfigValue] and types
                // [Text, Text].
                _names = new string[columns.Length / 2];
                _types = new DataFieldType[columns.Length / 2];
                for (int i = 0; i < _names.Length; i++)
                {
                    // A misordered list fails these casts at construction; for the static tables
                    // that happens while their class initializes.
                    _names[i] = (string)columns[2 * i];
                    _types[i] = (DataFieldType)columns[2 * i + 1];
                }
            }

            /// <summary>
            /// The first column. Queries sort on it when no sort is given, and Update finds rows by
            /// it.
            /// </summary>
            internal string KeyName
            {
                get { return _names[0]; }
            }

            internal bool IsOpen
            {
                get { return _cardDB != null; }
            }

            /// <summary>
            /// Every call builds a new field manager and CardDB, replacing any from an earlier
            /// Open. Record sets fetched before a reopen belong to the old CardDB.
            /// </summary>
            internal bool Open()
            {
                DataSource nativeDataSource = new DataSource(DA.Database.NativeDataSource);
                _dataFieldManager = new DataFieldManager(true);
                for (int i = 0; i < _names.Length; i++)
                    _dataFieldManager.CreateAndAddDataField(_types[i], _names[i], null, nativeDataSource, _tableName, _names[i], i == 0);
                CardDBLink cardDBLink = new CardDBLink(_dataFieldManager.CardRecordDefinition);
                // Passed by ref, so the call may replace the link object before the CardDB is
                // built from it.
                DA.SetProviderLinkInfo(_dataFieldManager, ref cardDBLink);
                _cardDB = new CardDB(_dataFieldManager.CardRecordDefinition as CardRecordDefinition, cardDBLink);
                // Exceptions from opening propagate to the caller. True is returned only after
                // CardDB.Open has completed.
                _cardDB.Open();
                return true;
            }

            /// <summary>
            /// The rows matching every filter, sorted ascending on sortField (the key if null),
            /// at most Global.MaxRecords. Binary columns are left out of lists, as ActivityLog's
            /// GetList does.
            /// </summary>
            internal CardRecordSet Query(string sortField, params Filter[] filters)
            {
                // Start index 1 reads from the first row without the binary columns. All the given
                // filters must match together.
                return Query(1, sortField, filters);
            }

            /// <summary>
            /// A negative startIdx reads the binary columns too (see BaseAdapter.FillData).
            /// </summary>
            private CardRecordSet Query(long startIdx, string sortField, Filter[] filters)
            {
                // A fresh query context per call, so the filters of one query never carry into the
                // next.
                QueryContext queryContext = _cardDB.NewQueryContext();
                queryContext.FilterItems.AddRange(filters);
                // A null sortField sorts on the key. Find results therefore come in key order, and
                // First picks the lowest key among the matches.
                queryContext.SortingItems.Add(new SortCriteria(sortField ?? KeyName, SortDirection.ASC));
                // Every list and find is capped at Global.MaxRecords rows.
                return _cardDB.QueryDB(startIdx, Global.MaxRecords, queryContext);
            }

            /// <summary>
            /// The rows whose column holds value, with their binary columns.
            /// </summary>
            internal CardRecordSet Find(string column, object value)
            {
                // Start index -1 brings the binary columns back with the rows. Operator.Is asks
                // for an exact match on the one column.
                return Query(-1, null, new[] { new Filter(column, Filter.Operator.Is, value) });
            }

            /// <summary>
            /// An empty record set of this table, for adding rows.
            /// </summary>
            internal CardRecordSet NewRecordSet()
            {
                // Built from the CardDB's own definition and link info, so its data set has this
                // table's columns in the data set's own order.
                CardRecordSet cardRecordSet = new CardRecordSet(_cardDB.CardRecordDefinition);
                cardRecordSet.CreateDataSet(_cardDB.LinkingInfo);
                return cardRecordSet;
            }

            /// <summary>
            /// Adds one row; values are by column name, columns not given stay null.
            /// </summary>
            internal bool Add(Dictionary<string, object> values)
            {
                CardRecordSet cardRecordSet = NewRecordSet();
                // Column positions are taken from the data set, not from _names, so each value
                // lands in its column whatever the order.
                DataColumnCollection columns = cardRecordSet.CardDataSet.Tables[0].Columns;
                object[] items = new object[columns.Count];
                foreach (KeyValuePair<string, object> value in values)
                    items[columns.IndexOf(value.Key)] = value.Value ?? DBNull.Value;
                return AddRecord(_cardDB, cardRecordSet, items);
            }

            /// <summary>
            /// Writes the given values into the row whose key is keyValue; a key among them is
            /// written too (the row is updated where its key was keyValue).
            /// </summary>
            internal bool Update(object keyValue, Dictionary<string, object> values)
            {
                // The key is found together with the binary columns, so the row is complete when
                // written back. With no row, nothing is written and false is returned.
                CardRecordSet cardRecordSet = Find(KeyName, keyValue);
                if (cardRecordSet.CardRecords.Count == 0)
                    return false;
                foreach (KeyValuePair<string, object> value in values)
                    cardRecordSet.CardRecords[0].Fields[value.Key].Value = value.Value;
                // Written back through the CardDB that produced the record set.
                _cardDB.Update(cardRecordSet);
                return true;
            }

            /// <summary>
            /// Writes values over the row whose key is id; when id is 0 or no row has it, adds
            /// them instead. True when a row was added, so the caller can read its new key back.
            /// </summary>
            internal bool AddOrUpdate(long id, Dictionary<string, object> values)
            {
                // An id of 0 means the item was never saved. A non-zero id whose row is gone falls
                // through to Add as well. Example: id 7 after row 7 was deleted elsewhere, so
                // Update returns false, the values are added under a new key, and true is
                // returned.
                if (id != 0 && Update(id, values))
                    return false;
                // Callers then read the new key back by their own lookup and use 0 when it finds
                // nothing.
                Add(values);
                return true;
            }

            /// <summary>
            /// Deletes every row whose column holds value.
            /// </summary>
            internal bool Delete(string column, object value)
            {
                // Matching is exact on any column, so deleting by a non-key column such as
                // PrinterID or KeyWord removes every row that matches.
                CardRecordSet cardRecordSet = Find(column, value);
                if (cardRecordSet.CardRecords.Count == 0)
                    return false;
                // Select() with no filter returns the rows as an array, so marking them deleted
                // doesn't disturb the loop.
                foreach (DataRow row in cardRecordSet.CardDataSet.Tables[0].Select())
                    row.Delete();
                // All the deletions are written by one update of the record set.
                _cardDB.Update(cardRecordSet);
                return true;
            }

            /// <summary>
            /// Every row as a DataTable whose columns are renamed by displayNames (database column
            /// to shown name); columns not in the map keep their names.
            /// </summary>
            internal DataTable GetDataTable(Dictionary<string, string> displayNames, params Filter[] filters)
            {
                // Copy detaches the table from the record set, so grid edits reach the database
                // only through UpdateRecords. Query caps the rows at MaxRecords and leaves out the
                // binary columns.
                DataTable table = Query(null, filters).CardDataSet.Tables[0].Copy();
                foreach (DataColumn column in table.Columns)
                {
                    string displayName;
                    if (displayNames.TryGetValue(column.ColumnName, out displayName))
                        column.ColumnName = displayName;
                }
                // Marks every row Unchanged, so UpdateRecords later sees only the grid's own edits
                // as Added, Modified or Deleted.
                table.AcceptChanges();
                return table;
            }

            /// <summary>
            /// Writes the added, changed and deleted rows of a table from GetDataTable back.
            /// </summary>
            internal void UpdateRecords(DataTable table, Dictionary<string, string> displayNames)
            {
                // The key may be shown under a display name, as UserID is shown as "User ID".
                string keyColumn = displayNames.ContainsKey(KeyName) ? displayNames[KeyName] : KeyName;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // A deleted row's current values can't be read, so its key is taken from
                        // the Original version.
                        Delete(KeyName, row[keyColumn, DataRowVersion.Original]);
                        continue;
                    }
                    // Unchanged rows need no write.
                    if (row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified)
                        continue;
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    // Values are gathered under database names from the display-named columns.
                    // Stored columns that the table lacks are left out, so Update keeps their
                    // stored values and Add leaves them null. Extra grid-only columns are never
                    // read, because only _names is walked.
                    foreach (string name in _names)
                    {
                        string column = displayNames.ContainsKey(name) ? displayNames[name] : name;
                        if (table.Columns.Contains(column))
                            values[name] = row[column];
                    }
                    // Added rows always go to Add, and a modified row whose original key no longer
                    // matches a row is added too. Example: a user's ID edited from "a" to "b" is
                    // found by the Original key "a" and gets "b" written over it.
                    if (row.RowState == DataRowState.Added || !Update(row[keyColumn, DataRowVersion.Original], values))
                        Add(values);
                }
                // Marks the rows as saved, so calling UpdateRecords again on the same table writes
                // nothing.
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// One item per row of the record set, each read by readRow from its row index.
        /// </summary>
        private static List<T> ReadRows<T>(CardRecordSet cardRecordSet, Func<int, T> readRow)
        {
            // readRow is called once per row index, in record-set order.
            List<T> list = new List<T>();
            for (int i = 0; i < cardRecordSet.CardRecords.Count; i++)
                list.Add(readRow(i));
            return list;
        }

        /// <summary>
        /// The first item of a list read from a table, or null when it is empty.
        /// </summary>
        private static T First<T>(List<T> list) where T : class
        {
            // Any matches after the first are read and dropped.
            return list.Count > 0 ? list[0] : null;
        }

        #endregion

        #region Config

        public static class Config
        {
            /// <summary>
            /// The key is ConfigName itself, so Update and Find locate a setting by its name.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("Config",
                "ConfigName", DataFieldType.Text,
                "ConfigValue", DataFieldType.Text);

            /// <summary>
            /// The settings whose values are stored KeyEncoder-encoded: the install date that
            /// LicenseTracker keeps in the settings file.
            /// </summary>
            public static readonly List<string> Encrypted = new List<string> { "InstallDate" };

            /// <summary>
            /// Raised once per successful write, whether Update wrote the row or fell back to Add,
            /// with the value as it was stored.
            /// </summary>
            public static event ConfigValueUpdated ConfigValueInternallyUpdated;

            // why the last Open failed (the connection, as a rule): the reads that follow report it
            private static Exception _openFailure;

            internal static bool Open()
            {
                try
                {
                    // Cleared first, so a later successful Open lets Get work again.
                    _openFailure = null;
                    return _table.Open();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException("ELBETO.AsureID.AppData.DA.Config", System.Diagnostics.TraceEventType.Error, ex);
                    // Kept so that Get can throw with the reason instead of failing on an unopened
                    // table.
                    _openFailure = ex;
                    return false;
                }
            }

            /// <summary>
            /// The setting; one with an empty value when there is none, as the callers that read
            /// its ConfigValue at once (a user's first Data Entry font, custom filters) expect.
            /// </summary>
            public static AppData.Config Get(string configName)
            {
                // Reports the open failure's inner exception when it has one, otherwise the
                // failure itself.
                if (_openFailure != null)
                    throw new InvalidOperationException("The native database cannot be opened", _openFailure.InnerException ?? _openFailure);
                CardRecordSet cardRecordSet = _table.Find("ConfigName", configName);
                // With no row, a Config with an empty value is returned, never null.
                if (cardRecordSet.CardRecords.Count == 0)
                    return new AppData.Config(configName, string.Empty);
                // Only the first match's value is read.
                return new AppData.Config(configName, GetFieldStringValue(cardRecordSet, 0, "ConfigValue"));
            }

            public static bool Find(string configName)
            {
                return _table.Find("ConfigName", configName).CardRecords.Count > 0;
            }

            public static bool Add(string configName, string configValue)
            {
                // Add doesn't check whether the name exists; Update is the method that looks
                // first.
                bool added = _table.Add(new Dictionary<string, object> { { "ConfigName", configName }, { "ConfigValue", configValue } });
                if (added && ConfigValueInternallyUpdated != null)
                    ConfigValueInternallyUpdated(configName, configValue);
                return added;
            }

            /// <summary>
            /// Writes the value, adding the setting when it is not there yet.
            /// </summary>
            public static bool Update(string configName, string configValue)
            {
                // The row is found by ConfigName as the key, and only ConfigValue is written. No
                // row means the setting is new, and it is added instead.
                if (!_table.Update(configName, new Dictionary<string, object> { { "ConfigValue", configValue } }))
                    return Add(configName, configValue);
                if (ConfigValueInternallyUpdated != null)
                    ConfigValueInternallyUpdated(configName, configValue);
                return true;
            }

            public static bool Update(string configName, bool configValue)
            {
                // Stored as "True" or "False", which GetBoolValue parses back.
                return Update(configName, configValue.ToString());
            }

            public static bool Update(string configName, int configValue)
            {
                return Update(configName, configValue.ToString());
            }

            public static bool Update(string configName, long configValue)
            {
                // A value outside int range is stored, but GetIntValue reads it back as 0 because
                // int.TryParse fails on it.
                return Update(configName, configValue.ToString());
            }

            /// <summary>
            /// Stores an enum by its member name, so it reads back with Enum.Parse.
            /// </summary>
            public static bool Update(string configName, Enum configValue)
            {
                return Update(configName, configValue.ToString());
            }

            public static bool Update(string configName, byte[] configValue)
            {
                // A null array is stored as empty, which GetByteArrayValue reads back as a
                // zero-length array.
                return Update(configName, configValue == null ? string.Empty : Convert.ToBase64String(configValue));
            }

            /// <summary>
            /// The value, decoded when the setting is stored encoded; empty when there is none.
            /// </summary>
            public static string GetStringValue(string configName)
            {
                AppData.Config config = Get(configName);
                // Empty values are returned without being passed to KeyEncoder.Decode.
                if (config == null || config.ConfigValue.Length == 0)
                    return string.Empty;
                // Only names in Encrypted are decoded. List.Contains compares names
                // case-sensitively.
                return Encrypted.Contains(configName) ? KeyEncoder.Decode(config.ConfigValue) : config.ConfigValue;
            }

            /// <summary>
            /// The value as a whole number; 0 when there is none or it is not one.
            /// </summary>
            public static int GetIntValue(string configName)
            {
                int value;
                // Example: "42" gives 42, while "", "abc" and "3000000000" all give 0.
                return int.TryParse(GetStringValue(configName), out value) ? value : 0;
            }

            /// <summary>
            /// True only for a stored "True" (any case).
            /// </summary>
            public static bool GetBoolValue(string configName)
            {
                bool value;
                // Example: "true" and "TRUE" give true, while "1", "yes" and "" give false.
                return bool.TryParse(GetStringValue(configName), out value) && value;
            }

            /// <summary>
            /// The values of the settings whose names start with the prefix, in name order.
            /// </summary>
            public static string[] Search(string configNamePrefix)
            {
                // A Like filter with % after the prefix matches names that start with it. The
                // prefix goes into the pattern unescaped.
                CardRecordSet cardRecordSet = _table.Query("ConfigName", new Filter("ConfigName", Filter.Operator.Like, configNamePrefix + "%"));
                // Only the values are returned, in ConfigName order; the names themselves are
                // dropped.
                string[] values = new string[cardRecordSet.CardRecords.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = GetFieldStringValue(cardRecordSet, i, "ConfigValue");
                return values;
            }

            /// <summary>
            /// A value stored by Update(string, byte[]); an empty array when there is none.
            /// </summary>
            public static byte[] GetByteArrayValue(string configName)
            {
                try
                {
                    // A value that isn't valid base64, such as text written through Update(string,
                    // string), yields an empty array.
                    return Convert.FromBase64String(GetStringValue(configName));
                }
                catch (FormatException)
                {
                    return new byte[0];
                }
            }
        }

        #endregion

        #region ActivityLog

        public static partial class ActivityLog
        {
            private static DataFieldManager _dataFieldManager = new DataFieldManager(true);

            /// <summary>
            /// Records one activity on a template's table, stamped now and by the current user.
            /// </summary>
            public static bool Add(string templateName, long recordID, string keyName, string keyValue, AsureID.AppData.ActivityLog.ActivityType activityCode)
            {
                // A fresh record set for each add, kept in the class field, holding only this one
                // row.
                _cardRecordSet = new CardRecordSet(_cardDB.CardRecordDefinition);
                _cardRecordSet.CreateDataSet(_cardDB.LinkingInfo);
                DataColumnCollection columns = _cardRecordSet.CardDataSet.Tables[0].Columns;
                object[] items = new object[columns.Count];
                // The log's key is left null, as NativeTable.Add leaves an omitted key.
                items[columns.IndexOf("ActivityLogID")] = DBNull.Value;
                // TemplateName gets spaces turned into underscores while TableName keeps the text
                // as given, and null becomes empty in both. Example: "Staff Badge" is written as
                // "Staff_Badge" and "Staff Badge".
                items[columns.IndexOf("TemplateName")] = (templateName ?? string.Empty).Replace(' ', '_');
                items[columns.IndexOf("TableName")] = templateName ?? string.Empty;
                items[columns.IndexOf("RecordID")] = recordID;
                items[columns.IndexOf("KeyName")] = keyName ?? string.Empty;
                items[columns.IndexOf("KeyValue")] = keyValue ?? string.Empty;
                // Stamped with local time at the moment of the call.
                items[columns.IndexOf("ActivityDateTime")] = DateTime.Now;
                items[columns.IndexOf("ActivityBy")] = Global.CurrentUserID ?? string.Empty;
                // The activity is stored by its numeric value, widened to long.
                items[columns.IndexOf("ActivityCode")] = (long)activityCode;
                return AddRecord(_cardDB, _cardRecordSet, items);
            }

            /// <summary>
            /// Records one activity on a card record: its template, "Record ID" and key.
            /// </summary>
            public static bool Add(CardData.CardRecord cardRecord, AsureID.AppData.ActivityLog.ActivityType activityCode)
            {
                CardTemplate cardTemplate = cardRecord.CardDatabase.CardTemplate;
                // The key field's name comes from the template's field manager, so the log records
                // whichever column is the key.
                string keyName = cardTemplate.DataFieldManager.KeyField.Name;
                IDataField keyField = cardRecord.Fields[keyName];
                IDataField recordIDField = cardRecord.Fields["Record ID"];
                long recordID = 0;
                // A record without a "Record ID" field, or with one that doesn't parse as a long,
                // is logged with record ID 0.
                if (recordIDField != null)
                    long.TryParse(recordIDField.Value.ToString(), out recordID);
                // The template's TableName is what fills both the TemplateName and TableName
                // columns; a missing key field is logged as an empty key value.
                return Add(cardTemplate.TableName, recordID, keyName, keyField == null ? string.Empty : keyField.Value.ToString(), activityCode);
            }
        }

        #endregion

        #region Template

        public static class Template
        {
            /// <summary>
            /// Design, Layout and GridLayout are binary columns, so only Get and GetByName, which
            /// read through Find, bring them back.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("Template",
                "TemplateID", DataFieldType.Number64,
                "Name", DataFieldType.Text,
                "Design", DataFieldType.Image,
                "Layout", DataFieldType.Image,
                "GridLayout", DataFieldType.Image,
                "CardTechnology", DataFieldType.Number64,
                "CardSize", DataFieldType.Number64,
                "CardSide", DataFieldType.Number64,
                "CardOrientation", DataFieldType.Number64,
                "DataViewID", DataFieldType.Number64,
                "CreateBy", DataFieldType.Text,
                "CreateDateTime", DataFieldType.Date,
                "ModifyBy", DataFieldType.Text,
                "ModifyDateTime", DataFieldType.Date);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<AppData.Template> ToList(CardRecordSet cardRecordSet)
            {
                // Each template is built from its row index in the record set.
                return ReadRows<AppData.Template>(cardRecordSet, i => new AppData.Template(cardRecordSet, i));
            }

            private static Dictionary<string, object> Values(AppData.Template template)
            {
                // TemplateID is left out, so Add leaves the key to the database and Update never
                // rewrites it. Enums are widened to long for the Number64 columns. A date still at
                // DateTime.MinValue is stamped with now when written, and any other date is
                // written as the caller set it.
                return new Dictionary<string, object>
                {
                    { "Name", template.Name },
                    { "Design", template.Design },
                    { "Layout", template.Layout },
                    { "GridLayout", template.GridLayout },
                    { "CardTechnology", (long)template.CardTechnology },
                    { "CardSize", (long)template.CardSize },
                    { "CardSide", (long)template.CardSide },
                    { "CardOrientation", (long)template.CardOrientation },
                    { "DataViewID", template.DataViewID },
                    { "CreateBy", template.CreateBy },
                    { "CreateDateTime", template.CreateDateTime == DateTime.MinValue ? DateTime.Now : template.CreateDateTime },
                    { "ModifyBy", template.ModifyBy },
                    { "ModifyDateTime", template.ModifyDateTime == DateTime.MinValue ? DateTime.Now : template.ModifyDateTime },
                };
            }

            /// <summary>
            /// Every template, by name.
            /// </summary>
            public static List<AppData.Template> GetList()
            {
                // Rows come from Query, so these templates are read without their binary columns.
                return ToList(_table.Query("Name"));
            }

            public static List<AppData.Template> GetListByDataViewName(string dataViewName)
            {
                // The data view's name is resolved to its ID first; an unknown name yields an
                // empty list without querying templates.
                AppData.DataView dataView = DataView.GetByName(dataViewName);
                if (dataView == null)
                    return new List<AppData.Template>();
                return ToList(_table.Query("Name", new Filter("DataViewID", Filter.Operator.Is, dataView.DataViewID)));
            }

            public static AppData.Template Get(long templateID)
            {
                // Find reads the binary columns as well, so a template from Get carries its design
                // and layouts.
                return First(ToList(_table.Find("TemplateID", templateID)));
            }

            public static AppData.Template GetByName(string name)
            {
                return First(ToList(_table.Find("Name", name)));
            }

            /// <summary>
            /// The template's id, or 0 when there is no template of that name.
            /// </summary>
            public static long GetIDByName(string name)
            {
                AppData.Template template = GetByName(name);
                return template == null ? 0 : template.TemplateID;
            }

            public static bool Find(long templateID)
            {
                return Get(templateID) != null;
            }

            public static bool FindByName(string name)
            {
                return GetByName(name) != null;
            }

            /// <summary>
            /// Adds the template; its TemplateID is set to the id the database gave it.
            /// </summary>
            public static bool Add(AppData.Template template)
            {
                // Created by the current user, as the activity log stamps its rows.
                if (template.CreateBy == string.Empty)
                    template.CreateBy = Global.CurrentUserID ?? string.Empty;
                // When the row can't be added, TemplateID is left untouched.
                if (!_table.Add(Values(template)))
                    return false;
                // Read back by name; GetIDByName gives 0 if the new row can't be found.
                template.TemplateID = GetIDByName(template.Name);
                return true;
            }

            public static bool Update(AppData.Template template)
            {
                // Matches by TemplateID. An ID of 0, or one whose template was deleted, gives
                // false and adds nothing.
                return _table.Update(template.TemplateID, Values(template));
            }

            public static bool Delete(long templateID)
            {
                return _table.Delete("TemplateID", templateID);
            }

            /// <summary>
            /// Every template row, in a data set.
            /// </summary>
            public static DataSet GetDataSet()
            {
                // Read by Query, so the binary columns are absent, as in GetList.
                return _table.Query("Name").CardDataSet;
            }
        }

        #endregion

        #region User and Group

        /// <summary>
        /// Users and groups share the User table; a group is a row with IsGroup set. The grids
        /// show the columns under these names (the users and groups grids leave out the four that
        /// tell who created and last changed a row, by these names).
        /// </summary>
        private static readonly Dictionary<string, string> UserDisplayNames = new Dictionary<string, string>
        {
            { "UserID", "User ID" },
            { "TemplateGroup", "Template Group" },
            { "UseWindowsAuthentication", "Use Windows Authentication" },
            { "CardDesignAuth", "Card Design" },
            { "CardPrintingAuth", "Card Printing" },
            { "LaserAuth", "Laser Engraving" },
            { "ProgramOptionsAuth", "Program Options" },
            { "ReportsAuth", "Reports" },
            { "UserConfigAuth", "User Config" },
            { "DataEntryAuthLevel", "Data Entry" },
            { "iClassSeAuthLevel", "iCLASS SE" },
            { "CreateBy", "Create By" },
            { "CreateDateTime", "Create Date Time" },
            { "ModifyBy", "Modify By" },
            { "ModifyDateTime", "Modify Date Time" },
        };

        /// <summary>
        /// One table holds both users and groups. UserID is the key for both kinds, and IsGroup
        /// tells them apart.
        /// </summary>
        private static readonly NativeTable _userTable = new NativeTable("User",
            "UserID", DataFieldType.Text,
            "Name", DataFieldType.Text,
            "Password", DataFieldType.Text,
            "IsGroup", DataFieldType.Bool,
            "GroupID", DataFieldType.Text,
            "UseWindowsAuthentication", DataFieldType.Bool,
            "CardDesignAuth", DataFieldType.Bool,
            "CardPrintingAuth", DataFieldType.Bool,
            "LaserAuth", DataFieldType.Bool,
            "ProgramOptionsAuth", DataFieldType.Bool,
            "ReportsAuth", DataFieldType.Bool,
            "UserConfigAuth", DataFieldType.Bool,
            "DataEntryAuthLevel", DataFieldType.Number64,
            "iClassSeAuthLevel", DataFieldType.Number64,
            "TemplateID", DataFieldType.Text,
            "TemplateGroup", DataFieldType.Text,
            "WorkOrderID", DataFieldType.Text,
            "CreateBy", DataFieldType.Text,
            "CreateDateTime", DataFieldType.Date,
            "ModifyBy", DataFieldType.Text,
            "ModifyDateTime", DataFieldType.Date);

        private static AppData.User GetUserRow(string userID, bool isGroup)
        {
            // Both the ID and the kind must match, so a group's ID asked for as a user gives null.
            CardRecordSet cardRecordSet = _userTable.Query(null,
                new Filter("UserID", Filter.Operator.Is, userID), new Filter("IsGroup", Filter.Operator.Is, isGroup));
            return cardRecordSet.CardRecords.Count > 0 ? new AppData.User(cardRecordSet, 0) : null;
        }

        /// <summary>
        /// The users (or groups) of that name.
        /// </summary>
        private static CardRecordSet GetRowsByName(string name, bool isGroup)
        {
            return _userTable.Query(null, new Filter("Name", Filter.Operator.Is, name), new Filter("IsGroup", Filter.Operator.Is, isGroup));
        }

        private static bool IsOtherRowWithTheSameName(string id, string name, bool isGroup)
        {
            // A row of the same kind and name counts when its ID differs without regard to case;
            // the row being edited, with the same ID, doesn't count. Example: renaming user "ab"
            // to "Sam" while user "x1" is already "Sam" gives true.
            foreach (DataRow row in GetRowsByName(name, isGroup).CardDataSet.Tables[0].Rows)
            {
                if (!row["UserID"].ToString().Equals(id, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private static DataTable GetUserDataTable(bool isGroup)
        {
            // Only rows of the asked kind, with columns renamed to their display names.
            DataTable table = _userTable.GetDataTable(UserDisplayNames, new Filter("IsGroup", Filter.Operator.Is, isGroup));
            // Rows added to the table are users, or groups, as the table's rows are.
            table.Columns["IsGroup"].DefaultValue = isGroup;
            // A new group card is committed before ManageGroup gives it its ID from the name.
            table.Columns["User ID"].AllowDBNull = true;
            // Users get an extra "Group Name" column that isn't stored; UpdateRecords never writes
            // it because it isn't among the table's columns.
            if (!isGroup)
            {
                table.Columns.Add("Group Name", typeof(string));
                // Rows stay Unchanged, so only later grid edits count as changes.
                table.AcceptChanges();
            }
            return table;
        }

        /// <summary>
        /// Writes the rows of a table from GetUserDataTable back, stamped as the Template table
        /// stamps its own: a row added by the current user now, a row whose values changed as
        /// last changed by them now (the users grid fills a member's rights and group name in
        /// from its group, which alone changes nothing).
        /// </summary>
        private static void UpdateUserRecords(DataTable table)
        {
            // Stamps are written into the display-named columns before the rows are saved, so
            // UpdateRecords picks them up as ordinary values.
            foreach (DataRow row in table.Rows)
            {
                // The RowState test comes first, so deleted rows are skipped before their current
                // values are read, which would throw. Equals on boxed values compares by value, so
                // a field set back to its original value leaves the row unstamped.
                if (row.RowState == DataRowState.Added)
                {
                    // An added row gets the create stamp and then falls through to the modify
                    // stamp, so it is also marked as modified by the same user at about the same
                    // time.
                    row["Create By"] = Global.CurrentUserID ?? string.Empty;
                    row["Create Date Time"] = DateTime.Now;
                }
                else if (row.RowState != DataRowState.Modified || table.Columns.Cast<DataColumn>().All(c => c.ColumnName == "Group Name" || Equals(row[c, DataRowVersion.Original], row[c])))
                    continue;
                row["Modify By"] = Global.CurrentUserID ?? string.Empty;
                row["Modify Date Time"] = DateTime.Now;
            }
            // Deleted rows get no stamp but are still removed here.
            _userTable.UpdateRecords(table, UserDisplayNames);
        }

        public static class User
        {
            internal static bool Open()
            {
                return _userTable.Open();
            }

            public static AppData.User Get(string userID)
            {
                return GetUserRow(userID, false);
            }

            /// <summary>
            /// Every user (not groups), with the grid's column names and an empty "Group Name";
            /// rows added to it are users.
            /// </summary>
            public static DataTable GetDataTable()
            {
                return GetUserDataTable(false);
            }

            public static void UpdateRecords(DataTable table)
            {
                UpdateUserRecords(table);
            }

            public static bool IsName(string name)
            {
                return GetRowsByName(name, false).CardRecords.Count > 0;
            }

            public static bool IsOtherUserWithTheSameName(string userID, string name)
            {
                return IsOtherRowWithTheSameName(userID, name, false);
            }

            public static string GetEncodedPassword(string password)
            {
                // Passwords are kept in the KeyEncoder encoding that GetDecodedPassword reverses.
                return KeyEncoder.Encode(password);
            }

            public static string GetDecodedPassword(string encodedPassword)
            {
                // Null or empty stored passwords decode to empty without calling Decode.
                return string.IsNullOrEmpty(encodedPassword) ? string.Empty : KeyEncoder.Decode(encodedPassword);
            }
        }

        public static class Group
        {
            internal static bool Open()
            {
                // Nothing to open, because groups live in the User table. User.Open must run
                // before any group call.
                return true;
            }

            public static AppData.User Get(string groupID)
            {
                return GetUserRow(groupID, true);
            }

            /// <summary>
            /// Every group, with the grid's column names; rows added to it are groups.
            /// </summary>
            public static DataTable GetDataTable()
            {
                return GetUserDataTable(true);
            }

            public static void UpdateRecords(DataTable table)
            {
                UpdateUserRecords(table);
            }

            public static bool IsId(string groupID)
            {
                // The filter has no IsGroup test, so an existing user with that ID counts as well.
                return _userTable.Find("UserID", groupID).CardRecords.Count > 0;
            }

            public static bool IsName(string name)
            {
                return GetRowsByName(name, true).CardRecords.Count > 0;
            }

            public static bool IsOtherGroupWithTheSameName(string groupID, string name)
            {
                return IsOtherRowWithTheSameName(groupID, name, true);
            }

            /// <summary>
            /// The users that belong to the group.
            /// </summary>
            public static DataTable GetUserFromByGroup(string groupID)
            {
                // Matches users by GroupID. The table belongs to the record set Find built, so it
                // has the stored column names rather than display names, and it holds at most
                // MaxRecords rows.
                return _userTable.Find("GroupID", groupID).CardDataSet.Tables[0];
            }
        }

        #endregion

        #region DataView

        public static class DataView
        {
            /// <summary>
            /// Design, Layout and GridLayout are binary columns; Get and GetByName read them
            /// through Find.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("DataView",
                "DataViewID", DataFieldType.Number64,
                "DataViewName", DataFieldType.Text,
                "Design", DataFieldType.Image,
                "Layout", DataFieldType.Image,
                "GridLayout", DataFieldType.Image);

            internal static bool Open()
            {
                return _table.Open();
            }

            public static AppData.DataView GetByName(string dataViewName)
            {
                CardRecordSet cardRecordSet = _table.Find("DataViewName", dataViewName);
                return cardRecordSet.CardRecords.Count > 0 ? new AppData.DataView(cardRecordSet, 0) : null;
            }

            public static AppData.DataView Get(long dataViewID)
            {
                CardRecordSet cardRecordSet = _table.Find("DataViewID", dataViewID);
                return cardRecordSet.CardRecords.Count > 0 ? new AppData.DataView(cardRecordSet, 0) : null;
            }

            public static List<string> GetNameList()
            {
                List<string> names = new List<string>();
                // Read by Query in name order; each name is taken from its row by column.
                CardRecordSet cardRecordSet = _table.Query("DataViewName");
                for (int i = 0; i < cardRecordSet.CardRecords.Count; i++)
                    names.Add(GetFieldStringValue(cardRecordSet, i, "DataViewName"));
                return names;
            }

            private static Dictionary<string, object> Values(AppData.DataView dataView)
            {
                // The key DataViewID is left out, so Add leaves it to the database and Update
                // never rewrites it.
                return new Dictionary<string, object>
                {
                    { "DataViewName", dataView.DataViewName },
                    { "Design", dataView.Design },
                    { "Layout", dataView.Layout },
                    { "GridLayout", dataView.GridLayout },
                };
            }

            /// <summary>
            /// Adds the data view; its DataViewID is set to the id the database gave it.
            /// </summary>
            public static bool Add(AppData.DataView dataView)
            {
                if (!_table.Add(Values(dataView)))
                    return false;
                // Adding returns only success, so the new key is read back by name.
                dataView.DataViewID = GetByName(dataView.DataViewName).DataViewID;
                return true;
            }

            public static bool Update(AppData.DataView dataView)
            {
                return _table.Update(dataView.DataViewID, Values(dataView));
            }

            public static bool Delete(long dataViewID)
            {
                return _table.Delete("DataViewID", dataViewID);
            }
        }

        #endregion

        #region Printer

        public static class Printer
        {
            /// <summary>
            /// The feed and eject commands are binary columns. Get reads them through Find, while
            /// GetList's rows come from Query, which leaves them out.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("Printer",
                "PrinterID", DataFieldType.Number64,
                "Name", DataFieldType.Text,
                "EjectCmd", DataFieldType.Image,
                "PrintFeedCmd", DataFieldType.Image,
                "ContactFeedCmd", DataFieldType.Image,
                "ContactlessFeedCmd", DataFieldType.Image,
                "MifareFeedCmd", DataFieldType.Image,
                "ProxFeedCmd", DataFieldType.Image,
                "MagTrack1StartCmd", DataFieldType.Text,
                "MagTrack1EndCmd", DataFieldType.Text,
                "MagTrack2StartCmd", DataFieldType.Text,
                "MagTrack2EndCmd", DataFieldType.Text,
                "MagTrack3StartCmd", DataFieldType.Text,
                "MagTrack3EndCmd", DataFieldType.Text,
                "MagTildaOnBack", DataFieldType.Bool,
                "EncodeAsync", DataFieldType.Bool,
                "EncodeDelay", DataFieldType.Number64,
                "LaserSupport", DataFieldType.Number64,
                "KpanelSupport", DataFieldType.Bool);

            internal static bool Open()
            {
                return _table.Open();
            }

            /// <summary>
            /// EncodeDelay and LaserSupport are widened to long for their Number64 columns.
            /// PrinterID is never written.
            /// </summary>
            private static Dictionary<string, object> Values(AppData.Printer printer)
            {
                return new Dictionary<string, object>
                {
                    { "Name", printer.Name },
                    { "EjectCmd", printer.EjectCmd },
                    { "PrintFeedCmd", printer.PrintFeedCmd },
                    { "ContactFeedCmd", printer.ContactFeedCmd },
                    { "ContactlessFeedCmd", printer.ContactlessFeedCmd },
                    { "MifareFeedCmd", printer.MifareFeedCmd },
                    { "ProxFeedCmd", printer.ProxFeedCmd },
                    { "MagTrack1StartCmd", printer.MagTrack1StartCmd },
                    { "MagTrack1EndCmd", printer.MagTrack1EndCmd },
                    { "MagTrack2StartCmd", printer.MagTrack2StartCmd },
                    { "MagTrack2EndCmd", printer.MagTrack2EndCmd },
                    { "MagTrack3StartCmd", printer.MagTrack3StartCmd },
                    { "MagTrack3EndCmd", printer.MagTrack3EndCmd },
                    { "MagTildaOnBack", printer.MagTildaOnBack },
                    { "EncodeAsync", printer.EncodeAsync },
                    { "EncodeDelay", (long)printer.EncodeDelay },
                    { "LaserSupport", (long)printer.LaserSupport },
                    { "KpanelSupport", printer.KpanelSupport },
                };
            }

            public static List<AppData.Printer> GetList()
            {
                List<AppData.Printer> list = new List<AppData.Printer>();
                CardRecordSet cardRecordSet = _table.Query("Name");
                for (int i = 0; i < cardRecordSet.CardRecords.Count; i++)
                    list.Add(new AppData.Printer(cardRecordSet, i));
                return list;
            }

            public static AppData.Printer Get(long printerID)
            {
                CardRecordSet cardRecordSet = _table.Find("PrinterID", printerID);
                return cardRecordSet.CardRecords.Count > 0 ? new AppData.Printer(cardRecordSet, 0) : null;
            }

            /// <summary>
            /// Adds the printer; its PrinterID is set to the id the database gave it.
            /// </summary>
            public static bool Add(AppData.Printer printer)
            {
                if (!_table.Add(Values(printer)))
                    return false;
                // Find sorts by key ascending and the last row is taken, so with several printers
                // of one name the highest PrinterID is used.
                CardRecordSet cardRecordSet = _table.Find("Name", printer.Name);
                printer.PrinterID = GetFieldInt64Value(cardRecordSet, cardRecordSet.CardRecords.Count - 1, "PrinterID");
                return true;
            }

            public static bool Update(AppData.Printer printer)
            {
                return _table.Update(printer.PrinterID, Values(printer));
            }

            public static bool Delete(long printerID)
            {
                // Only the printer row goes; PrinterKeyWord.Delete(long) removes the keywords that
                // point at it.
                return _table.Delete("PrinterID", printerID);
            }
        }

        public static class PrinterKeyWord
        {
            /// <summary>
            /// Keywords point at printers through PrinterID, and one printer can have several
            /// keywords.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("PrinterKeyWord",
                "PrinterKeyWordID", DataFieldType.Number64,
                "PrinterID", DataFieldType.Number64,
                "KeyWord", DataFieldType.Text);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<AppData.PrinterKeyWord> ToList(CardRecordSet cardRecordSet)
            {
                // Only PrinterID and KeyWord are read, so the keyword row's own key isn't carried.
                return ReadRows<AppData.PrinterKeyWord>(cardRecordSet, i => new AppData.PrinterKeyWord(GetFieldInt64Value(cardRecordSet, i, "PrinterID"), GetFieldStringValue(cardRecordSet, i, "KeyWord")));
            }

            public static List<AppData.PrinterKeyWord> GetList()
            {
                return ToList(_table.Query("KeyWord"));
            }

            public static List<AppData.PrinterKeyWord> GetList(long printerID)
            {
                return ToList(_table.Query("KeyWord", new Filter("PrinterID", Filter.Operator.Is, printerID)));
            }

            public static bool Add(string keyWord, long printerID)
            {
                // No duplicate check, so the same keyword can be added for two printers.
                return _table.Add(new Dictionary<string, object> { { "PrinterID", printerID }, { "KeyWord", keyWord } });
            }

            public static bool Delete(string keyWord)
            {
                // Removes this keyword for every printer, matching it exactly.
                return _table.Delete("KeyWord", keyWord);
            }

            /// <summary>
            /// Deletes every keyword of the printer.
            /// </summary>
            public static bool Delete(long printerID)
            {
                return _table.Delete("PrinterID", printerID);
            }
        }

        #endregion

        #region Report

        public static class Report
        {
            private static readonly NativeTable _table = new NativeTable("Report",
                "ReportID", DataFieldType.Number64,
                "Name", DataFieldType.Text,
                "ReportInfo", DataFieldType.Text,
                "UserID", DataFieldType.Text,
                "IsPublic", DataFieldType.Bool);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<AppData.Report> ToList(CardRecordSet cardRecordSet)
            {
                return ReadRows<AppData.Report>(cardRecordSet, i => new AppData.Report(cardRecordSet, i));
            }

            /// <summary>
            /// The reports the user keeps for himself.
            /// </summary>
            public static List<AppData.Report> GetPrivateListByUser(string userID)
            {
                // The user's public reports are excluded here; GetPublicList returns them.
                return ToList(_table.Query("Name", new Filter("UserID", Filter.Operator.Is, userID), new Filter("IsPublic", Filter.Operator.Is, false)));
            }

            public static List<AppData.Report> GetPublicList()
            {
                return ToList(_table.Query("Name", new Filter("IsPublic", Filter.Operator.Is, true)));
            }

            public static bool Add(AppData.Report report)
            {
                // ReportID is left out, so the database assigns the key.
                return _table.Add(new Dictionary<string, object>
                {
                    { "Name", report.Name }, { "ReportInfo", report.ReportInfo }, { "UserID", report.UserID }, { "IsPublic", report.IsPublic },
                });
            }

            public static bool Update(AppData.Report report)
            {
                // Matches by ReportID and writes all four values, owner and visibility included.
                return _table.Update(report.ReportID, new Dictionary<string, object>
                {
                    { "Name", report.Name }, { "ReportInfo", report.ReportInfo }, { "UserID", report.UserID }, { "IsPublic", report.IsPublic },
                });
            }

            public static bool Delete(long reportID)
            {
                return _table.Delete("ReportID", reportID);
            }
        }

        #endregion

        #region iCLASS SE tables

        // These tables open with the database; their records are read and written by the
        // iCLASS SE data managers through the Universal Programmer types.

        public static partial class SamAuthData
        {
            /// <summary>
            /// SamAuthID is the key, and Save and Delete match entries by it.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("SamAuthentication",
                "SamAuthID", DataFieldType.Number64,
                "EngineID", DataFieldType.Text,
                "Username", DataFieldType.Text,
                "AuthKey", DataFieldType.Text,
                "PrivacyKey", DataFieldType.Text,
                "SecureChannelKey", DataFieldType.Text,
                "Dirty", DataFieldType.Bool);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.ISamAuthEntry> ToList(CardRecordSet cardRecordSet)
            {
                // Each entry is an AppData.SamAuthData built from its row and returned as the
                // interface.
                return ReadRows<UniversalProgrammer.Base.ISamAuthEntry>(cardRecordSet, i => new AppData.SamAuthData(cardRecordSet, i));
            }

            public static List<UniversalProgrammer.Base.ISamAuthEntry> GetList()
            {
                return ToList(_table.Query("EngineID"));
            }

            public static List<UniversalProgrammer.Base.ISamAuthEntry> GetByEngineID(string engineID)
            {
                // Sorted by user name within the one engine.
                return ToList(_table.Query("Username", new Filter("EngineID", Filter.Operator.Is, engineID)));
            }

            public static List<UniversalProgrammer.Base.ISamAuthEntry> GetByUser(string username)
            {
                return ToList(_table.Query("EngineID", new Filter("Username", Filter.Operator.Is, username)));
            }

            internal static CardRecordSet Find(string engineID, string username)
            {
                // Both engine and user name must match; rows come in key order.
                return _table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("Username", Filter.Operator.Is, username));
            }

            /// <summary>
            /// Adds the entry, or writes it over the stored one of its id.
            /// </summary>
            internal static void Save(AppData.SamAuthData entry)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "EngineID", entry.EngineID }, { "Username", entry.Username }, { "AuthKey", entry.AuthKey },
                    { "PrivacyKey", entry.PrivacyKey }, { "SecureChannelKey", entry.SecureChannelKey }, { "Dirty", entry.Dirty },
                };
                // An ID of 0 adds a row. Any other ID overwrites that row, or adds a new one when
                // that row is gone.
                _table.AddOrUpdate(entry.ID, values);
            }

            internal static void Delete(AppData.SamAuthData entry)
            {
                _table.Delete("SamAuthID", entry.ID);
            }
        }

        public static partial class iClassSeCustomKey
        {
            private static readonly NativeTable _table = new NativeTable("CustomKey",
                "CustomKeyID", DataFieldType.Number64,
                "EngineID", DataFieldType.Text,
                "OID", DataFieldType.Text,
                "Label", DataFieldType.Text,
                "KeyLength", DataFieldType.Number64,
                "EncryptedKey", DataFieldType.Text,
                "KeyLoaded", DataFieldType.Bool);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.ICustomKey> ToList(CardRecordSet cardRecordSet)
            {
                // KeyLength is read as an int from its Number64 column.
                return ReadRows<UniversalProgrammer.Base.ICustomKey>(cardRecordSet, i => new iClassSeCustomKeyData
                {
                    ID = GetFieldInt64Value(cardRecordSet, i, "CustomKeyID"),
                    EngineID = GetFieldStringValue(cardRecordSet, i, "EngineID"),
                    OID = GetFieldStringValue(cardRecordSet, i, "OID"),
                    Label = GetFieldStringValue(cardRecordSet, i, "Label"),
                    KeyLength = GetFieldIntValue(cardRecordSet, i, "KeyLength"),
                    EncryptedKey = GetFieldStringValue(cardRecordSet, i, "EncryptedKey"),
                    KeyLoaded = GetFieldBoolValue(cardRecordSet, i, "KeyLoaded"),
                });
            }

            public static List<UniversalProgrammer.Base.ICustomKey> GetList()
            {
                return ToList(_table.Query("Label"));
            }

            public static List<UniversalProgrammer.Base.ICustomKey> GetList(string engineID)
            {
                return ToList(_table.Query("Label", new Filter("EngineID", Filter.Operator.Is, engineID)));
            }

            public static List<UniversalProgrammer.Base.ICustomKey> GetList(string engineID, int keyLength)
            {
                // KeyLength is widened to long so that the filter compares against a Number64
                // value.
                return ToList(_table.Query("Label", new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("KeyLength", Filter.Operator.Is, (long)keyLength)));
            }

            public static UniversalProgrammer.Base.ICustomKey Get(string engineID, string oid)
            {
                // Engine and OID together pick the key; when several match, the lowest key wins.
                return First(ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("OID", Filter.Operator.Is, oid))));
            }

            public static UniversalProgrammer.Base.ICustomKey GetByName(string engineID, string label)
            {
                return First(ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("Label", Filter.Operator.Is, label))));
            }

            internal static void Save(iClassSeCustomKeyData key)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "EngineID", key.EngineID }, { "OID", key.OID }, { "Label", key.Label }, { "KeyLength", (long)key.KeyLength },
                    { "EncryptedKey", key.EncryptedKey }, { "KeyLoaded", key.KeyLoaded },
                };
                // True only when a row was added; the new ID is then read back by engine and OID,
                // or set to 0 when that finds nothing.
                if (_table.AddOrUpdate(key.ID, values))
                {
                    // The cast holds because ToList builds every key as iClassSeCustomKeyData.
                    iClassSeCustomKeyData stored = (iClassSeCustomKeyData)Get(key.EngineID, key.OID);
                    key.ID = stored == null ? 0 : stored.ID;
                }
            }

            internal static void Delete(iClassSeCustomKeyData key)
            {
                _table.Delete("CustomKeyID", key.ID);
            }
        }

        public static partial class iClassSeKnownKey
        {
            private static readonly NativeTable _table = new NativeTable("KnownKey",
                "KnownKeyID", DataFieldType.Number64,
                "EngineID", DataFieldType.Text,
                "OID", DataFieldType.Text,
                "Configuration", DataFieldType.Text,
                "DisplayName", DataFieldType.Text,
                "Value", DataFieldType.Text,
                "Type", DataFieldType.Text,
                "KeyID", DataFieldType.Text,
                "IsLoadedOnEncoder", DataFieldType.Bool,
                "DeleteKeySnmpMessage", DataFieldType.Text,
                "CreateKeySnmpMessage", DataFieldType.Text);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.IKnownKey> ToList(CardRecordSet cardRecordSet)
            {
                // IsNew is false for keys read from the table, as Save sets it after writing.
                return ReadRows<UniversalProgrammer.Base.IKnownKey>(cardRecordSet, i => new iClassSeKnownKeyData
                {
                    ID = GetFieldInt64Value(cardRecordSet, i, "KnownKeyID"),
                    IsNew = false,
                    EngineID = GetFieldStringValue(cardRecordSet, i, "EngineID"),
                    OID = GetFieldStringValue(cardRecordSet, i, "OID"),
                    Configuration = GetFieldStringValue(cardRecordSet, i, "Configuration"),
                    DisplayName = GetFieldStringValue(cardRecordSet, i, "DisplayName"),
                    Value = GetFieldStringValue(cardRecordSet, i, "Value"),
                    Type = GetFieldStringValue(cardRecordSet, i, "Type"),
                    KeyID = GetFieldStringValue(cardRecordSet, i, "KeyID"),
                    IsLoadedOnEncoder = GetFieldBoolValue(cardRecordSet, i, "IsLoadedOnEncoder"),
                    DeleteKeySnmpMessage = GetFieldStringValue(cardRecordSet, i, "DeleteKeySnmpMessage"),
                    CreateKeySnmpMessage = GetFieldStringValue(cardRecordSet, i, "CreateKeySnmpMessage"),
                });
            }

            public static List<UniversalProgrammer.Base.IKnownKey> GetList(string engineID)
            {
                return ToList(_table.Query("KeyID", new Filter("EngineID", Filter.Operator.Is, engineID)));
            }

            /// <summary>
            /// The keys of the encoder that are not loaded on it yet.
            /// </summary>
            public static List<UniversalProgrammer.Base.IKnownKey> GetUnloadedKeysForEngineID(string engineID)
            {
                // Filtered in memory after every key of the engine has been read.
                return GetList(engineID).FindAll(key => !key.IsLoadedOnEncoder);
            }

            public static UniversalProgrammer.Base.IKnownKey Get(string engineID, string configuration, string keyID)
            {
                // Engine, configuration and key ID together pick one key; when several match, the
                // lowest key wins.
                return First(ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID),
                    new Filter("Configuration", Filter.Operator.Is, configuration), new Filter("KeyID", Filter.Operator.Is, keyID))));
            }

            /// <summary>
            /// The keys of that key id in every configuration of the encoder.
            /// </summary>
            public static List<UniversalProgrammer.Base.IKnownKey> Get(string engineID, string keyID)
            {
                return ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("KeyID", Filter.Operator.Is, keyID)));
            }

            /// <summary>
            /// Adds the key, or writes it over the stored one of its id.
            /// </summary>
            internal static void Save(iClassSeKnownKeyData key)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "EngineID", key.EngineID }, { "OID", key.OID }, { "Configuration", key.Configuration }, { "DisplayName", key.DisplayName },
                    { "Value", key.Value }, { "Type", key.Type }, { "KeyID", key.KeyID }, { "IsLoadedOnEncoder", key.IsLoadedOnEncoder },
                    { "DeleteKeySnmpMessage", key.DeleteKeySnmpMessage }, { "CreateKeySnmpMessage", key.CreateKeySnmpMessage },
                };
                if (_table.AddOrUpdate(key.ID, values))
                {
                    // An added key's ID is read back by engine, configuration and key ID, or set
                    // to 0 when that finds nothing.
                    iClassSeKnownKeyData stored = (iClassSeKnownKeyData)Get(key.EngineID, key.Configuration, key.KeyID);
                    key.ID = stored == null ? 0 : stored.ID;
                }
                // A saved key is no longer new, whether it was added or updated.
                key.IsNew = false;
            }

            public static bool Delete(iClassSeKnownKeyData key)
            {
                // A null key gives false without touching the table.
                return key != null && _table.Delete("KnownKeyID", key.ID);
            }
        }

        public static partial class iClassSeKeySetItem
        {
            /// <summary>
            /// The items of one key set share a KeySetName, and KeyTypeValue names the key within
            /// the set.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("KeySetItem",
                "KeySetItemID", DataFieldType.Number64,
                "EngineID", DataFieldType.Text,
                "KeySetName", DataFieldType.Text,
                "KeySetTypeName", DataFieldType.Text,
                "KeyTypeValue", DataFieldType.Text,
                "KeyOID", DataFieldType.Text);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.IKeySetItem> ToList(CardRecordSet cardRecordSet)
            {
                List<UniversalProgrammer.Base.IKeySetItem> list = new List<UniversalProgrammer.Base.IKeySetItem>();
                for (int i = 0; i < cardRecordSet.CardRecords.Count; i++)
                {
                    // Engine, set name and type name go through the constructor, and the remaining
                    // fields are assigned after it.
                    iClassSeKeySetItemData item = new iClassSeKeySetItemData(GetFieldStringValue(cardRecordSet, i, "EngineID"),
                        GetFieldStringValue(cardRecordSet, i, "KeySetName"), GetFieldStringValue(cardRecordSet, i, "KeySetTypeName"));
                    item.ID = GetFieldInt64Value(cardRecordSet, i, "KeySetItemID");
                    item.KeyTypeValue = GetFieldStringValue(cardRecordSet, i, "KeyTypeValue");
                    item.KeyOID = GetFieldStringValue(cardRecordSet, i, "KeyOID");
                    list.Add(item);
                }
                return list;
            }

            public static List<UniversalProgrammer.Base.IKeySetItem> GetList(string engineID)
            {
                return ToList(_table.Query("KeySetName", new Filter("EngineID", Filter.Operator.Is, engineID)));
            }

            public static List<UniversalProgrammer.Base.IKeySetItem> GetListByName(string engineID, string keySetName)
            {
                return ToList(_table.Query("KeySetName", new Filter("EngineID", Filter.Operator.Is, engineID), new Filter("KeySetName", Filter.Operator.Is, keySetName)));
            }

            public static List<UniversalProgrammer.Base.IKeySetItem> GetListByName(string keySetName)
            {
                return ToList(_table.Query("EngineID", new Filter("KeySetName", Filter.Operator.Is, keySetName)));
            }

            /// <summary>
            /// The items, of any key set, for that key (KeyTypeValue).
            /// </summary>
            public static List<UniversalProgrammer.Base.IKeySetItem> GetListByKeyIdentifier(string keyID)
            {
                // Searches across all engines, sorted by set name.
                return ToList(_table.Query("KeySetName", new Filter("KeyTypeValue", Filter.Operator.Is, keyID)));
            }

            /// <summary>
            /// The item of the encoder's key set (configuration) for that key.
            /// </summary>
            public static UniversalProgrammer.Base.IKeySetItem Get(string engineID, string configuration, string keyID)
            {
                // The configuration is matched against KeySetName.
                return First(ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID),
                    new Filter("KeySetName", Filter.Operator.Is, configuration), new Filter("KeyTypeValue", Filter.Operator.Is, keyID))));
            }

            public static List<string> ListKeySetNames(string engineID)
            {
                List<string> names = new List<string>();
                // Distinct names in first-seen order, which is KeySetName order from the query.
                // Example: rows A, A, B give [A, B].
                foreach (UniversalProgrammer.Base.IKeySetItem item in GetList(engineID))
                {
                    if (!names.Contains(item.KeySetName))
                        names.Add(item.KeySetName);
                }
                return names;
            }

            public static List<string> ListKeySetNamesForAllEngineIDs()
            {
                List<string> names = new List<string>();
                // Every row of every engine is read to collect the names, capped at MaxRecords
                // like every query.
                foreach (UniversalProgrammer.Base.IKeySetItem item in ToList(_table.Query("KeySetName")))
                {
                    if (!names.Contains(item.KeySetName))
                        names.Add(item.KeySetName);
                }
                return names;
            }

            internal static void Save(iClassSeKeySetItemData item)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "EngineID", item.EngineID }, { "KeySetName", item.KeySetName }, { "KeySetTypeName", item.KeySetTypeName },
                    { "KeyTypeValue", item.KeyTypeValue }, { "KeyOID", item.KeyOID },
                };
                // An added item's ID is read back by engine, set name and key value, or set to 0
                // when that finds nothing.
                if (_table.AddOrUpdate(item.ID, values))
                {
                    iClassSeKeySetItemData stored = (iClassSeKeySetItemData)Get(item.EngineID, item.KeySetName, item.KeyTypeValue);
                    item.ID = stored == null ? 0 : stored.ID;
                }
            }

            internal static void Delete(iClassSeKeySetItemData item)
            {
                _table.Delete("KeySetItemID", item.ID);
            }
        }

        public static partial class iClassSeWorkOrders
        {
            /// <summary>
            /// WorkOrderData is a text column that Query returns, while GridLayout is binary and is
            /// read only through Find.
            /// </summary>
            private static readonly NativeTable _table = new NativeTable("WorkOrders",
                "WorkOrderID", DataFieldType.Number64,
                "Name", DataFieldType.Text,
                "LastOpenedDate", DataFieldType.Date,
                "WorkOrderData", DataFieldType.Text,
                "GridLayout", DataFieldType.Image);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.WorkOrderRecord> ToList(CardRecordSet cardRecordSet, bool retrieveWorkOrderData)
            {
                // The ID is read as an int, and the XML is read only when retrieveWorkOrderData is
                // set.
                return ReadRows<UniversalProgrammer.Base.WorkOrderRecord>(cardRecordSet, i => new UniversalProgrammer.Base.WorkOrderRecord
                {
                    ID = GetFieldIntValue(cardRecordSet, i, "WorkOrderID"),
                    Name = GetFieldStringValue(cardRecordSet, i, "Name"),
                    LastOpenedDate = GetFieldDateValue(cardRecordSet, i, "LastOpenedDate"),
                    WorkOrderData = retrieveWorkOrderData ? GetFieldStringValue(cardRecordSet, i, "WorkOrderData") : null,
                    GridLayout = GetFieldByteValue(cardRecordSet, i, "GridLayout"),
                });
            }

            /// <summary>
            /// A LastOpenedDate still at DateTime.MinValue is written as now. The key is left out.
            /// </summary>
            private static Dictionary<string, object> Values(UniversalProgrammer.Base.WorkOrderRecord workOrder)
            {
                return new Dictionary<string, object>
                {
                    { "Name", workOrder.Name },
                    { "LastOpenedDate", workOrder.LastOpenedDate == DateTime.MinValue ? DateTime.Now : workOrder.LastOpenedDate },
                    { "WorkOrderData", workOrder.WorkOrderData },
                    { "GridLayout", workOrder.GridLayout },
                };
            }

            /// <summary>
            /// Every work order, by name; their XML only when asked for.
            /// </summary>
            public static List<UniversalProgrammer.Base.WorkOrderRecord> GetList(bool retrieveWorkOrderData)
            {
                // Lists come from Query, which leaves out the binary GridLayout.
                return ToList(_table.Query("Name"), retrieveWorkOrderData);
            }

            public static UniversalProgrammer.Base.WorkOrderRecord Get(int workOrderID)
            {
                // The int ID is widened to long to match the Number64 key.
                return First(ToList(_table.Find("WorkOrderID", (long)workOrderID), true));
            }

            public static UniversalProgrammer.Base.WorkOrderRecord GetByName(string name)
            {
                return First(ToList(_table.Find("Name", name), true));
            }

            /// <summary>
            /// Adds the work order; its ID is set to the id the database gave it.
            /// </summary>
            public static bool Add(UniversalProgrammer.Base.WorkOrderRecord workOrder)
            {
                if (!_table.Add(Values(workOrder)))
                    return false;
                // Adding returns only success, so the new ID is read back by name; GetByName also
                // reads the XML and the layout.
                workOrder.ID = GetByName(workOrder.Name).ID;
                return true;
            }

            public static bool Update(UniversalProgrammer.Base.WorkOrderRecord workOrder)
            {
                return _table.Update((long)workOrder.ID, Values(workOrder));
            }

            public static bool Delete(int workOrderID)
            {
                return _table.Delete("WorkOrderID", (long)workOrderID);
            }

            /// <summary>
            /// Every work order row (without its XML), in a data set.
            /// </summary>
            public static DataSet GetDataSet()
            {
                return _table.Query("Name").CardDataSet;
            }
        }

        public static partial class iClassSeReaderConfig
        {
            private static readonly NativeTable _table = new NativeTable("ReaderConfiguration",
                "ReaderConfigID", DataFieldType.Number64,
                "ConfigName", DataFieldType.Text,
                "FullClassName", DataFieldType.Text,
                "ConfigData", DataFieldType.Text);

            internal static bool Open()
            {
                return _table.Open();
            }

            private static List<UniversalProgrammer.Base.IConfigCard> ToList(CardRecordSet cardRecordSet)
            {
                return ReadRows<UniversalProgrammer.Base.IConfigCard>(cardRecordSet, i => new iClassSeReaderConfigData
                {
                    ID = GetFieldInt64Value(cardRecordSet, i, "ReaderConfigID"),
                    ConfigName = GetFieldStringValue(cardRecordSet, i, "ConfigName"),
                    FullClassName = GetFieldStringValue(cardRecordSet, i, "FullClassName"),
                    ConfigData = GetFieldStringValue(cardRecordSet, i, "ConfigData"),
                });
            }

            public static List<UniversalProgrammer.Base.IConfigCard> GetList()
            {
                return ToList(_table.Query("ConfigName"));
            }

            public static UniversalProgrammer.Base.IConfigCard Get(string configName)
            {
                // Exact match on ConfigName; when several match, the lowest key wins.
                return First(ToList(_table.Find("ConfigName", configName)));
            }

            internal static void Save(iClassSeReaderConfigData config)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "ConfigName", config.ConfigName }, { "FullClassName", config.FullClassName }, { "ConfigData", config.ConfigData },
                };
                // An added record's ID is read back by ConfigName, or set to 0 when that finds
                // nothing.
                if (_table.AddOrUpdate(config.ID, values))
                {
                    iClassSeReaderConfigData stored = (iClassSeReaderConfigData)Get(config.ConfigName);
                    config.ID = stored == null ? 0 : stored.ID;
                }
            }

            internal static void Delete(iClassSeReaderConfigData config)
            {
                _table.Delete("ReaderConfigID", config.ID);
            }
        }

        /// <summary>
        /// Encoder configuration records (EncoderConfiguration table); opened by their data
        /// manager before each use.
        /// </summary>
        public static class iClassSeEncoderConfig
        {
            private static readonly NativeTable _table = new NativeTable("EncoderConfiguration",
                "EncoderConfigID", DataFieldType.Number64,
                "EngineID", DataFieldType.Text,
                "Description", DataFieldType.Text,
                "SnmpCreate", DataFieldType.Text);

            public static bool Open()
            {
                // The table opens once, and later calls reuse it; the other tables' Open methods
                // rebuild theirs on every call.
                return _table.IsOpen || _table.Open();
            }

            private static List<UniversalProgrammer.Base.IEncoderConfig> ToList(CardRecordSet cardRecordSet)
            {
                return ReadRows<UniversalProgrammer.Base.IEncoderConfig>(cardRecordSet, i => new iClassSeEncoderConfigData
                {
                    EncoderConfigID = GetFieldInt64Value(cardRecordSet, i, "EncoderConfigID"),
                    EngineID = GetFieldStringValue(cardRecordSet, i, "EngineID"),
                    Description = GetFieldStringValue(cardRecordSet, i, "Description"),
                    SnmpCreate = GetFieldStringValue(cardRecordSet, i, "SnmpCreate"),
                });
            }

            public static List<UniversalProgrammer.Base.IEncoderConfig> GetListForEngineID(string engineID)
            {
                return ToList(_table.Query(null, new Filter("EngineID", Filter.Operator.Is, engineID)));
            }

            /// <summary>
            /// The record of the encoder with exactly this SNMP create message, or null.
            /// </summary>
            public static UniversalProgrammer.Base.IEncoderConfig GetEngineIdAndSnmpCreateMessage(string engineID, string snmpCreate)
            {
                // Compared with ==, which is exact and case-sensitive.
                return GetListForEngineID(engineID).Find(config => config.SnmpCreate == snmpCreate);
            }

            internal static bool Save(iClassSeEncoderConfigData config)
            {
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "EngineID", config.EngineID }, { "Description", config.Description }, { "SnmpCreate", config.SnmpCreate },
                };
                // An ID of 0, or one whose row is gone, falls through to Add.
                if (config.EncoderConfigID != 0 && _table.Update(config.EncoderConfigID, values))
                    return true;
                if (!_table.Add(values))
                    return false;
                // Read back by engine ID and SNMP message, taking the first such record in key
                // order.
                config.EncoderConfigID = GetEngineIdAndSnmpCreateMessage(config.EngineID, config.SnmpCreate).EncoderConfigID;
                return true;
            }

            internal static bool Delete(iClassSeEncoderConfigData config)
            {
                return _table.Delete("EncoderConfigID", config.EncoderConfigID);
            }
        }

        /// <summary>
        /// Installed iCLASS SE format files (Format table); opened by the format manager.
        /// </summary>
        public static class iClassSeFormat
        {
            private static readonly NativeTable _table = new NativeTable("Format",
                "FormatID", DataFieldType.Number64,
                "Name", DataFieldType.Text,
                "EncryptedBytes", DataFieldType.Image);

            public static bool Open()
            {
                // Opens only once, like the encoder configuration table.
                return _table.IsOpen || _table.Open();
            }

            private static List<iClassSeFormatData> ToList(CardRecordSet cardRecordSet)
            {
                return ReadRows<iClassSeFormatData>(cardRecordSet, i => new iClassSeFormatData
                {
                    ID = GetFieldInt64Value(cardRecordSet, i, "FormatID"),
                    Name = GetFieldStringValue(cardRecordSet, i, "Name"),
                    EncryptedBytes = GetFieldByteValue(cardRecordSet, i, "EncryptedBytes"),
                });
            }

            /// <summary>
            /// Every installed format, by name (without the file bytes).
            /// </summary>
            public static List<iClassSeFormatData> GetList()
            {
                return ToList(_table.Query("Name"));
            }

            public static iClassSeFormatData Get(string name)
            {
                // Find reads EncryptedBytes as well, so a format from Get carries its file bytes.
                return First(ToList(_table.Find("Name", name)));
            }

            internal static void Save(iClassSeFormatData format)
            {
                Dictionary<string, object> values = new Dictionary<string, object> { { "Name", format.Name }, { "EncryptedBytes", format.EncryptedBytes } };
                // An added format's ID is read back by name, or set to 0 when that finds nothing.
                if (_table.AddOrUpdate(format.ID, values))
                {
                    iClassSeFormatData stored = Get(format.Name);
                    format.ID = stored == null ? 0 : stored.ID;
                }
            }

            internal static void Delete(iClassSeFormatData format)
            {
                _table.Delete("FormatID", format.ID);
            }
        }

        #endregion
    }
}
