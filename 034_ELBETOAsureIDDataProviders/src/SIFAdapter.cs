/*
 * Builds SQL Server command text for a column-mapped data adapter and uses it to read pages of
 * rows into a DataSet and to write changed rows back. Reading and writing share one crypto object.
 * FillData decrypts text columns after a fetch, and Update encrypts them just before each row is
 * written and decrypts them right after, so callers only ever see plain text.
 * BuildSortingForBrowsing stores sort strings on the SIFQueryContext, and
 * BuildSelectCommandForBrowsing later turns them into a nested TOP query for one page.
 * BuildUpdateCommand must run before Update, which depends on the command text it builds and on
 * the m_updateCommandHasValues flag it sets. Columns whose names carry the image-exists suffix are
 * derived flags, filled by extra queries rather than read from the main select.
 */
#region " IMPORTS "



using System;

using System.Text;

using System.Data;



using System.Data.SqlClient;

using System.Data.OleDb;

using System.Data.Common;

using System.Data.SqlTypes;

using ELBETO.AsureID.Data;

using ELBETO.AsureID.Data.Providers.Exceptions;

using ELBETO.Common.Crypto;

using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

#endregion



namespace ELBETO.AsureID.Data.Providers

{
   #region " SIFADAPTER "



    /// <summary>
    /// A SQL Server implementation of the BaseAdapter hooks. It quotes identifiers with brackets,
    /// prefixes parameters with '@' and builds SqlClient adapters, commands and parameters. It
    /// relies on the mapping and schema fields held by the base class, such as m_selectAdapter,
    /// m_updateAdapters, m_dbTypes and m_from.
    /// </summary>
    internal class SIFAdapter : BaseAdapter

    {

        #region " CONSTANTS "



        /// <summary>
        /// Marks a boolean dataset column that reports whether the image column named before the
        /// suffix holds data. For example, "Photo_(Exists)" pairs with "Photo".
        /// </summary>
        private const string IMAGE_EXITS_SUFFIX = "_(Exists)";

        private const string IMAGE_EXITS_DBNAME_SUFFIX = "(?)";



        private const string SIF_PROVIDER = "SIF";



        #endregion



       #region " PROTECTED PROPERTIES "

        #region " QuoteChar "

        /// <summary>
        /// SQL Server quotes identifiers with square brackets. A new array is returned on every
        /// call, so a caller that changes it cannot affect later calls.
        /// </summary>
        protected override char[] QuoteChar

        {

            get { return new char[] {'[', ']'}; }

        }

        #endregion

        #endregion

       

       #region " PRIVATE METHODS "



       #region " RemoveImageExitsSuffix "

        /// <summary>
        /// Returns the name with the image-exists suffix removed, for example "Photo_(Exists)"
        /// gives "Photo". A name that does not end with the suffix gives an empty string, not the
        /// original name. IndexOf finds the first occurrence, so a name that holds the suffix twice
        /// loses the earlier copy.
        /// </summary>
        private string RemoveImageExitsSuffix(string name)

        {

            var newname =  string.Empty;

            if(name.EndsWith(IMAGE_EXITS_SUFFIX))

            {

                newname = name.Remove(name.IndexOf(IMAGE_EXITS_SUFFIX), IMAGE_EXITS_SUFFIX.Length);

            }

               return newname; 

        }

        #endregion

       #endregion

       #region " PROTECTED PROPERTIES "



       #region " QuoteParameter "

        protected override string QuoteParameter(string parameterName)

        {

            if(parameterName.Contains(" "))

            {

                parameterName = parameterName.Replace(" ", "_SPACE_");

            }

           return "@" + parameterName; 

        }

        #endregion



        #region " BuildDataAdapter "

        /// <summary>
        /// All four commands start with empty text; BuildUpdateCommand and FillData fill it in
        /// later. If the connection is not a SqlConnection, the 'as' cast passes null, and the
        /// commands have no connection.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)

        {

            return new SqlDataAdapter

            {

                SelectCommand = new SqlCommand(string.Empty, connection as SqlConnection),

                InsertCommand = new SqlCommand(string.Empty, connection as SqlConnection),

                UpdateCommand = new SqlCommand(string.Empty, connection as SqlConnection),

                DeleteCommand = new SqlCommand(string.Empty, connection as SqlConnection),

            };

        }



        /// <summary>
        /// Only the command for the requested kind is created; the other three stay null. FillData
        /// uses this to get a second select adapter for side queries, so it does not overwrite the
        /// text of m_selectAdapter.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType)

        {

            SqlDataAdapter dataAdapter = new SqlDataAdapter();



            switch (adapterType)

            {

                case AdapterType.Select:

                    dataAdapter.SelectCommand = new SqlCommand(string.Empty, connection as SqlConnection);

                break;



                case AdapterType.Insert:

                    dataAdapter.InsertCommand = new SqlCommand(string.Empty, connection as SqlConnection);

                break;



                case AdapterType.Update:

                    dataAdapter.UpdateCommand = new SqlCommand(string.Empty, connection as SqlConnection);

                break;



                case AdapterType.Delete:

                    dataAdapter.DeleteCommand = new SqlCommand(string.Empty, connection as SqlConnection);

                break;

            }

            // An AdapterType value not listed above returns an adapter with no commands at all.
            return dataAdapter;

        }

        #endregion



        #region " BuildParameter "

        /// <summary>
        /// Only the name and the mapped SqlDbType are set here. Size, direction and source column
        /// are left at the SqlParameter defaults for the caller to change.
        /// </summary>
        protected override DbParameter BuildParameter(string name, DbType dbType)

        {

            return new SqlParameter(name, TypeConverters.DbTypeToSqlDbType(dbType));

        }

        #endregion



        #region " BuildSortingForBrowsing "

        /// <summary>
        /// Turns the context's sort criteria into three ORDER BY bodies, which
        /// BuildSelectCommandForBrowsing reads later. The context must be a SIFQueryContext; any
        /// other type makes the cast give null, and the next call throws NullReferenceException.
        /// </summary>
        protected override void BuildSortingForBrowsing(QueryContext context) {

            SIFQueryContext sifContext = context as SIFQueryContext;



            sifContext.FixFilterValues();



            StringBuilder orderBy = new StringBuilder(string.Empty, 255);

            StringBuilder reverseOrder = new StringBuilder(string.Empty, 255);

            StringBuilder sortByField = new StringBuilder(string.Empty, 255);

            // When the sorting has not changed, the strings stored on the context by an earlier
            // call are kept as they are.
            if (sifContext.SortingHasChanged)

            {

                DataTableMapping cmap = m_selectAdapter.TableMappings[0];

                for(int i=0; i< sifContext.SortingItems.Count; i++)

                {

                    SortCriteria crit = sifContext.SortingItems[i];

                    // A criterion whose field has no column mapping is skipped without any error,
                    // so the result may cover fewer fields than were requested.
                    int index = cmap.ColumnMappings.IndexOfDataSetColumn(crit.Field);

                    if(index >= 0)

                    {

                        // The comma is added only after the first column that really matched, so
                        // skipped criteria never leave a stray comma at the start.
                        string sep = orderBy.Length > 0 ? "," : "";

                        string sourceField = cmap.ColumnMappings[index].SourceColumn;

                        string schemaField = cmap.ColumnMappings[index].DataSetColumn;

                        // The opposite direction is used by the middle query of the paging SELECT,
                        // which takes the last rows of the inner result. The outer query then puts
                        // them back in the requested order.
                        SortDirection reverse = crit.Direction == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;



                        // CurrentSort and ReverseSort name the dataset column, because they sort
                        // the outer derived tables. SortBy names the source column, because it
                        // sorts the innermost query on the base table. With two matched criteria,
                        // the second entry is appended after a ", " separator.
                        orderBy.AppendFormat("{0} [{1}] {2}", sep, schemaField, crit.Direction);

                        reverseOrder.AppendFormat("{0} [{1}] {2}", sep, schemaField, reverse);

                        sortByField.AppendFormat("{0} [{1}] {2}", sep, sourceField, crit.Direction);

                    }

                }

                sifContext.SortBy = sortByField.ToString();

                sifContext.CurrentSort = orderBy.ToString();

                sifContext.ReverseSort = reverseOrder.ToString();

            }

        }

        #endregion



        #region " AddWithValue "

        /// <summary>
        /// SqlParameterCollection.AddWithValue works out the SQL type from the runtime type of the
        /// value. This is how FillData binds key values whose type is known only when the query
        /// runs.
        /// </summary>
        protected override void AddWithValue(DbCommand command, string paramName, object paramValue)

        {

            (command as SqlCommand).Parameters.AddWithValue(paramName, paramValue);

        }

        #endregion



        #region " BuildSelectCommandForBrowsing "

        /// <summary>
        /// Builds one page with three nested queries. The innermost takes TOP (startIdx + pageSize
        /// - 1) rows in SortBy order. The middle one takes TOP pageSize of those in reverse order,
        /// and the outer one restores the forward order. For example, startIdx 11 and pageSize 10
        /// give an inner TOP 20 and a reverse TOP 10, which is rows 11 to 20. The start index is
        /// therefore 1-based.
        /// </summary>
        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages) {

            // Used when no context is passed, so the sort, group and filter strings below come
            // from a fresh context instead of a caller's.
            SIFQueryContext sifContext = new SIFQueryContext();



            if(context != null) {

                sifContext = context as SIFQueryContext;

                sifContext.FixFilterValues();

            }



            // FillData passes a negative start index to mean "include images". Only the size of
            // the number matters for paging, so the sign is dropped here.
            if(startIdx < 0)

            {

                startIdx = -startIdx;

            }



            string orderBy = "";

            if(sifContext.CurrentSort.Length > 0) {

                orderBy = "ORDER BY " + sifContext.CurrentSort;

            }



            string reverseOrder = "";

            if(sifContext.ReverseSort.Length > 0) {

                reverseOrder = "ORDER BY " + sifContext.ReverseSort;

            }



            string sortBy = "";

            if (sifContext.SortBy.Length > 0) {

                sortBy = "ORDER BY " + sifContext.SortBy;

            }



            string groupBy = "";

            if (sifContext.GroupBy.Length > 0) {

                groupBy = "GROUP BY " + sifContext.GroupBy;

            }



            // Joins the adapter's fixed m_where with the caller's filter using AND. For example,
            // "A=1" and "B=2" give "A=1 AND  B=2". When both are empty the result is only spaces,
            // and the Trim checks below treat it as no filter.
            string filterBy = string.Format("{0} {1} {2}", m_where, m_where.Length > 0 ? "AND " : "", sifContext.FilterBy);



            // The placeholders are: {0} the outer column list, {1} the page size, {2} the inner
            // row limit, {3} the inner select list, {4} the FROM source, {5} the WHERE keyword or
            // a blank, {6} the filter, {7} the inner ORDER BY, {8} the GROUP BY, {9} the reverse
            // ORDER BY and {10} the final ORDER BY.
            string selectForBrowsing =

                @"SELECT {0} FROM (SELECT TOP {1} * FROM (SELECT TOP {2} {3} FROM {4} {5} {6} {7} {8}) AS foo {9} ) AS bar {10}";



            string columnSel;



            // Picks the outer column list in one of three ways: only the quoted key column, every
            // column ('*') when images are wanted, or every mapped column that is not Binary.
            if(keysOnly) 

            {

                columnSel = string.Format("{0}", QuoteColumnName(m_keyFieldName));

            }

            else if(includeImages) {

                columnSel = "*";

            }

            else 

            {

                // Binary columns such as images are left out of the outer list, so a normal page
                // does not move image data. m_dbTypes is looked up by dataset column name.
                StringBuilder columnBuilder = new StringBuilder((string)null, 1000);



                for(int i=0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++) 

                {

                    string sourceColumn = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn;

                    string dataSetColumn = m_selectAdapter.TableMappings[0].ColumnMappings[i].DataSetColumn;

                    if(m_dbTypes[dataSetColumn] != DbType.Binary)

                    {

                        columnBuilder.AppendFormat("{0} {1}", columnBuilder.Length > 0 ? "," : "", QuoteColumnName(sourceColumn));

                    }

                }

                columnSel = columnBuilder.ToString().Trim();

            }



            // The image flag also chooses the inner select list: m_selectWithImages or m_select.
            // The WHERE keyword is written only when the joined filter has real content, so an
            // empty filter never produces a bare "WHERE".
            if(includeImages) {

                if(filterBy.Trim().Length>0)

                {

                    return string.Format(

                        selectForBrowsing, columnSel, pageSize, startIdx + pageSize - 1, m_selectWithImages,

                        m_from, " WHERE ", filterBy, sortBy, groupBy, reverseOrder, orderBy);

                }

                else 

                {    

                    return string.Format(

                        selectForBrowsing, columnSel, pageSize, startIdx + pageSize - 1, m_selectWithImages,

                        m_from, " ", filterBy, sortBy, groupBy, reverseOrder, orderBy);

                }

            }

            else 

            {

                if(filterBy.Trim().Length>0)

                {

                    return string.Format(

                        selectForBrowsing, columnSel, pageSize, startIdx + pageSize - 1, m_select,

                        m_from, " WHERE ", filterBy, sortBy, groupBy, reverseOrder, orderBy);

                }

                else 

                {    

                    return string.Format(

                        selectForBrowsing, columnSel, pageSize, startIdx + pageSize - 1, m_select,

                        m_from, " ", filterBy, sortBy, groupBy, reverseOrder, orderBy);

                }

            }

        }

        #endregion



        #region " BuildSelectCommandForCounting "

        /// <summary>
        /// Counts the rows that match the same fixed and caller filters as the browsing query. It
        /// has no ordering and no paging. The context must be a SIFQueryContext, for the same
        /// reason as in BuildSortingForBrowsing.
        /// </summary>
        protected override string BuildSelectCommandForCounting(QueryContext context)

        {

            SIFQueryContext sifContext = context as SIFQueryContext;



            sifContext.FixFilterValues();



            string filterBy = string.Format("{0} {1} {2}", m_where, m_where.Length > 0 ? "AND " : "", sifContext.FilterBy);



            if(filterBy.Trim().Length > 0)

            {

                return string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", m_from, filterBy);

            }

            else 

            {

                return string.Format("SELECT COUNT(*) FROM {0}", m_from);

            }

        }

        #endregion



        #region " BuildSelectIdentityCmd "

        protected override string BuildSelectIdentityCmd(string tableName)

        {

            if(!m_identityDic.ContainsKey(tableName)) 

            {

                // A table with no entry in m_identityDic cannot supply a newly generated key, so
                // the request is rejected here instead of producing SQL that cannot work.
                throw new ProviderException(string.Format("The table [{0}] does not contain an autoincrement column", tableName), null);

            }



            string fieldName = string.Format("[{0}].[{1}]", tableName, m_identityDic[tableName]);

            return string.Format(

                "SELECT {0} FROM [{1}] WHERE ({2} = @@IDENTITY)", 

                fieldName, tableName, fieldName);

        }

        #endregion



        #region " BuildUpdateCommand "

        /// <summary>
        /// For each table that has an update adapter, walks its column mappings and adds parameters
        /// and clause text through the base helpers. It then adds the link key parameter, builds
        /// the WHERE clause and sets the UPDATE, INSERT and DELETE text. m_updateCommandHasValues
        /// is set once per table, so after the loop it holds the value for the last table
        /// processed.
        /// </summary>
        protected override void BuildUpdateCommand(ProviderConfig baseConfig) {

            foreach(KeyValuePair<string, DbDataAdapter> adapter in m_updateAdapters) {

                string tableName = adapter.Key;

                DbDataAdapter dataAdapter = adapter.Value;

                DataTableMapping map = dataAdapter.TableMappings[0];



                // Every table that has an update adapter must appear in m_sortedTables; otherwise
                // the whole build stops.
                if(!m_sortedTables.Contains(tableName))

                {

                    throw new ProviderException(string.Format("The table {0} does not exist in the database", tableName), null);

                }



                // parentsClause collects the SET list for UPDATE, childsClause the column list for
                // INSERT, and valuesClause the matching INSERT values. Each one is filled by
                // base.AddUpdateParameters.
                StringBuilder parentsClause = new StringBuilder("", 500);

                StringBuilder childsClause = new StringBuilder("", 500);

                StringBuilder valuesClause = new StringBuilder("", 500);



                string paramName;

                for(int i=0; i < map.ColumnMappings.Count; i++) {

                    paramName = null;

                    DataColumnMapping cmap = map.ColumnMappings[i];

					

                    // The server generates identity values, so this column is never written.
                    // Finding it also records that the key is auto-increment, which lets Update
                    // accept rows whose key is still empty.
                    if(m_identityDic.ContainsKey(tableName) && m_identityDic.ContainsKey(tableName) && m_identityDic[tableName].Equals(cmap.SourceColumn)) {

                        this.KeyIsAutoIncrement = true;

                        continue;

                    }

					

                    // Auto-number columns listed for this table are also generated outside this
                    // code, so they get no parameter and no clause.
                    if(m_autoNumbers.ContainsKey(tableName) && m_autoNumbers.ContainsKey(tableName) && m_autoNumbers[tableName].Contains(cmap.SourceColumn))

                    {

                        continue;

                    }



                    // Computed columns cannot be assigned, so they are left out of both SET and
                    // INSERT.
                    if(m_computes.ContainsKey(tableName) && m_computes.ContainsKey(tableName) && m_computes[tableName].Contains(cmap.SourceColumn))

                    {

                        continue;

                    }





                    BindingInfo info;

                    // When the folder link configuration has binding information for this dataset
                    // column, the column is written directly, through a parameter named after the
                    // dataset column.
                    if(baseConfig.FolderLinkInfo[adapter.Key].BindingInfo.TryGetValue(cmap.DataSetColumn, out info))

                    {

                        paramName = cmap.DataSetColumn;

                        base.AddUpdateParameters(info, dataAdapter, cmap, paramName, tableName, parentsClause, childsClause, valuesClause);

                        // With optimistic concurrency, each non-Binary column gets an "_Original"
                        // parameter and an Int32 "_IsNull" parameter. SourceColumnNullMapping
                        // makes ADO.NET set the "_IsNull" parameter to 1 when the original value
                        // was null and to 0 otherwise. The table named User is left out of this
                        // check.
                        if(this.UseOptimisticConcurrency && m_from != "[User]" && m_from != "User") {

                            DbType type;

                            if(m_dbTypes.TryGetValue(paramName, out type))

                            {

                                if(type != DbType.Binary) 

                                {

                                    string origName = QuoteParameter(paramName + "_Original");

                                    dataAdapter.UpdateCommand.Parameters.Add(this.BuildParameter(origName, type));



                                    string isNullName = QuoteParameter(paramName + "_IsNull");

                                    DbParameter parameter = this.BuildParameter(isNullName, DbType.Int32);

                                    parameter.SourceColumnNullMapping = true;

                                    dataAdapter.UpdateCommand.Parameters.Add(parameter);

                                }

                            }

                        }

                    }

                    else 

                    {

                        // A column with no direct binding is written through table relationships.
                        // It is first looked up using its dataset column name as the key; if
                        // found, a parameter is added for each related link, and the column needs
                        // no further search.
                        string sourceField = cmap.DataSetColumn;



                        List<TableRelationship> links = null;

                        if(this.m_tableRelationship.TryGetValue(sourceField, out links))

                        {

                            foreach(TableRelationship link in links)

                            {

                                paramName = base.BuildUpdateParameter(baseConfig, tableName, link.DetailTable, link.DetailColumn, ref info);

                                base.AddUpdateParameters(info, dataAdapter, cmap, paramName, tableName, parentsClause, childsClause, valuesClause);

                            }

                            continue;

                        }



                        // Otherwise every relationship is scanned. When this table and column form
                        // the master side, the parameter is built from the detail side; when they
                        // form the detail side, it is built from the master side.
                        foreach(KeyValuePair<string, List<TableRelationship>> entry in m_tableRelationship) {

                            foreach(TableRelationship link in entry.Value) {

                                if(link.MasterTable == tableName && link.MasterColumn == cmap.SourceColumn) {

                                    paramName = base.BuildUpdateParameter(baseConfig, tableName, link.DetailTable, link.DetailColumn, ref info);

                                    base.AddUpdateParameters(info, dataAdapter, cmap, paramName, tableName, parentsClause, childsClause, valuesClause);

                                }

                                else if(link.DetailTable == tableName && link.DetailColumn == cmap.SourceColumn) {

                                    paramName = base.BuildUpdateParameter(baseConfig, tableName, link.MasterTable, link.MasterColumn, ref info);

                                    base.AddUpdateParameters(info, dataAdapter, cmap, paramName, tableName, parentsClause, childsClause, valuesClause);

                                }

                            }

                        }

                    }

                }



                // The key parameter must be on both the UPDATE and the DELETE command, because
                // both WHERE clauses compare against it. If it was not already added as a column
                // parameter, it is added here, with its DbType taken from m_dbTypes.
                paramName = QuoteParameter(m_linkFieldName);

                string alternativeLink = string.Empty;



                if(!dataAdapter.UpdateCommand.Parameters.Contains(paramName))

                {

                    DbType dbType;

                    if(m_dbTypes.TryGetValue(m_linkFieldName, out dbType)) {

                        dataAdapter.UpdateCommand.Parameters.Add(BuildParameter(paramName, dbType));

                    }

                    else 

                    {

                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unspecified", paramName), null);

                    }

                }



                if(!dataAdapter.DeleteCommand.Parameters.Contains(paramName)) {

                    DbType dbType;

                    if(m_dbTypes.TryGetValue(m_linkFieldName, out dbType)) {

                        dataAdapter.DeleteCommand.Parameters.Add(BuildParameter(paramName, dbType));

                    }

                    else 

                    {

                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unespecified", paramName), null);

                    }

                }



                // With concurrency, each "_Original" parameter adds a condition of the form
                // "((@X_IsNull = 1 AND [X] IS NULL) OR ([X] = @X_Original))", joined with AND. For
                // example, "@Name_Original" loses its '@' and its suffix to give "Name", and then
                // "@Name_IsNull". The update then matches only when the stored value has not
                // changed since it was read.
                string quotedTable = QuoteTableName(tableName);

                string where = string.Empty;

                if(this.UseOptimisticConcurrency && m_from != "[User]" && m_from != "User") {

                    foreach(DbParameter parameter in dataAdapter.UpdateCommand.Parameters) {

                        if(parameter.ParameterName.EndsWith("_Original")) {

                            string modName = parameter.ParameterName.Remove(0,1).Replace("_Original","").TrimEnd(new char[0]);

                            string origName = parameter.ParameterName;

                            string nullName = QuoteParameter(modName + "_IsNull");

                            string quotedName = QuoteColumnName(modName);

                            string nullField = string.Format("({0} = 1 AND {1} IS NULL)", nullName, quotedName);

                            string origField = string.Format("({0} = {1})", quotedName, origName);



                            where = where.Equals(string.Empty) ? 

                                string.Format("({0} OR {1})", nullField, origField) :

                                where + string.Format(" AND ({0} OR {1})", nullField, origField); 

                        }

                    }

                }



                // The key condition m_fullKeyPath = key parameter is always added, either as the
                // whole WHERE clause or as the last condition joined with AND.
                if(alternativeLink == string.Empty) {

                    where = where.Equals(string.Empty) ? 

                        string.Format("{0} = {1}", m_fullKeyPath, paramName) :

                        where + string.Format(" AND ({0} = {1})", m_fullKeyPath, paramName);

                }

                else 

                {

                    where = where.Equals(string.Empty) ? 

                        string.Format("{0} = {1}", m_fullKeyPath, alternativeLink) :

                        where + string.Format(" AND ({0} = {1})", m_fullKeyPath, alternativeLink);

                }



                // DELETE matches on the key alone and ignores the concurrency conditions, so a
                // changed row can still be deleted.
                string whereKeyOnly = string.Format("{0} = {1}", m_fullKeyPath, paramName);



                string joinTable = quotedTable;



                // A table that is not the link table is reached through a join.
                // BuildJoinRestrictions supplies the join conditions, which are put in front of
                // both the update and the delete conditions.
                if(tableName != m_linkTableName)

                {

                    where = string.Format("{0} AND ({1})", this.BuildJoinRestrictions(tableName, m_linkTableName, ref joinTable), where);

                    whereKeyOnly = string.Format("{0} AND ({1})", this.BuildJoinRestrictions(tableName, m_linkTableName, ref joinTable), whereKeyOnly);

                }



                // With no assignable columns, the UPDATE text has no SET list.
                // m_updateCommandHasValues is then set to false, and Update uses it to skip
                // Modified rows, so this command is never run.
                if(parentsClause.ToString() == string.Empty)

                {

                    dataAdapter.UpdateCommand.CommandText = string.Format(

                        "UPDATE {0} WHERE {1}", quotedTable, where);

                    m_updateCommandHasValues = false;

                }

                else 

                {

                    dataAdapter.UpdateCommand.CommandText = string.Format(

                        "UPDATE {0} SET {1} WHERE {2}", quotedTable, parentsClause.ToString(), where);

                    m_updateCommandHasValues = true;

                }



                // When either the column list or the values list is empty, the row is inserted
                // with the table defaults. This keeps the INSERT valid even when the table has
                // only generated columns.
                if(childsClause.ToString() == string.Empty || valuesClause.ToString() == string.Empty)

                {

                    dataAdapter.InsertCommand.CommandText = string.Format(

                        "INSERT INTO {0} DEFAULT VALUES", quotedTable);

                }

                else 

                {

                    dataAdapter.InsertCommand.CommandText = string.Format(

                        "INSERT INTO {0} ({1}) VALUES({2})", quotedTable, childsClause.ToString(), valuesClause);

                }



                // Each row is deleted by its key, within the same join restrictions as the update.
                dataAdapter.DeleteCommand.CommandText = string.Format(

                    "DELETE FROM {0} WHERE {1}", quotedTable, whereKeyOnly);

            }

        }

        #endregion



        #region " FillData "

        /// <summary>
        /// Delegates to the full overload with the last argument set to true.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider) {

            FillData(data, startIdx, pageSize, context, isKeyProvider, true);

        }



        /// <summary>
        /// Runs in one of two modes. A key provider loads one page of rows into the first table of
        /// data. Any other provider looks up the detail row for each row already in the "fields"
        /// table. Both modes decrypt text for the Student table and set the image-exists flag
        /// columns.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)

        {

            // The NullImage is turned into bytes once. When an image is known to exist but was not
            // selected, these bytes fill the image column, so the row shows that a picture exists
            // without loading the real one.
            MemoryStream memoryStream = new MemoryStream();

            NullImage.Save(memoryStream, NullImage.RawFormat);

            byte[] bytes = memoryStream.ToArray();



            if(isKeyProvider)

            {

                // Nothing is loaded unless the key field is mapped. The key is needed both for
                // merging rows and for matching image keys.
                if(m_selectAdapter.TableMappings[0].ColumnMappings.Contains(m_keyFieldName))

                {

                    string sourceField = m_selectAdapter.TableMappings[0].ColumnMappings[m_keyFieldName].DataSetColumn;



                    // A temporary primary key makes Fill with LoadOption.Upsert merge rows that
                    // have the same key into existing rows, instead of adding duplicates. It is
                    // removed again right after the fill.
                    data.Tables[0].PrimaryKey = new DataColumn[] { data.Tables[0].Columns[sourceField] };



                    bool fillWithImages = false;

                    string cmdText;



                    // A negative start index asks for image columns as well;
                    // BuildSelectCommandForBrowsing drops the sign.
                    if(startIdx < 0)

                    {

                        cmdText = BuildSelectCommandForBrowsing(-startIdx, pageSize, context, false, true);

                    }

                    else if(fillWithImages)

                    {

                        cmdText = BuildSelectCommandForBrowsing(startIdx, pageSize, context, false, true);

                    }

                    else

                    {

                        cmdText = BuildSelectCommandForBrowsing(startIdx, pageSize, context, false, false);

                    }



                    m_selectAdapter.SelectCommand.CommandText = cmdText;

                    try

                    {

                        // Ignoring missing mappings and schema means the fill writes only the
                        // columns the dataset already defines. Any other columns the query returns
                        // are dropped.
                        m_selectAdapter.MissingMappingAction = MissingMappingAction.Ignore;

                        m_selectAdapter.MissingSchemaAction = MissingSchemaAction.Ignore;

                        m_selectAdapter.FillLoadOption = LoadOption.Upsert;

                        m_selectAdapter.Fill(data, m_selectAdapter.TableMappings[0].SourceTable);

                    }

                    catch(Exception ex)

                    {

                        throw ex;

                    }

                    data.Tables[0].PrimaryKey = new DataColumn[0];

                    // Student values are stored encrypted. Every column except those ending in
                    // "RefId" or "DateTime" and the "Photo" column is decrypted in place. Values
                    // that are not strings, or that cannot be decrypted, keep the value that was
                    // read.
                    if (m_from == "[Student]")

                    {

                        for(int rIdx=0; rIdx < data.Tables[0].Rows.Count; rIdx++)

                        {

                            for(int cIdx=0; cIdx < data.Tables[0].Columns.Count; cIdx++) 

                            {

                                string dataSetColumn = data.Tables[0].Columns[cIdx].ColumnName;



                                if(!dataSetColumn.EndsWith("RefId") && !dataSetColumn.EndsWith("DateTime") && !dataSetColumn.Equals("Photo")) {

                                    if(data.Tables[0].Rows[rIdx][dataSetColumn] != DBNull.Value)

                                    {

                                        try

                                        {

                                            string orig = (string)data.Tables[0].Rows[rIdx][dataSetColumn];

                                            orig = crypto.DecryptString(orig, GetIV());

                                            data.Tables[0].Rows[rIdx][dataSetColumn] = orig;

                                        }

                                        catch {}

                                    }

                                }

                            }

                        }

                    }



                    // Side queries run on a separate select adapter that shares the connection, so
                    // the page query text in m_selectAdapter stays as it is.
                    DbDataAdapter adapter = BuildDataAdapter(m_selectAdapter.SelectCommand.Connection, AdapterType.Select);



                    foreach(DataColumn col in data.Tables[0].Columns)

                    {

                        // For each image-exists column, the keys of all base rows whose image is
                        // not null are read and each one is decrypted. A row is flagged true when
                        // one of these keys equals its link field value; otherwise it stays false.
                        // Each row is compared with every key read, so the work grows with rows
                        // times keys.
                        if(col.ColumnName.Contains(IMAGE_EXITS_SUFFIX))

                        {

                            try

                            {

                                DataTable photoData = new DataTable();

                                string photoField = RemoveImageExitsSuffix(col.ColumnName);

                                string photoSourceField = m_selectAdapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(photoField).SourceColumn;

                                // The brackets are removed here because QuoteTableName adds its
                                // own.
                                string baseTable = m_from.Replace("[","").Replace("]","");

                                

                                adapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} IS NOT NULL", QuoteColumnName(m_keyFieldName), QuoteTableName(baseTable), QuoteColumnName(photoSourceField));

                                adapter.Fill(photoData);

                                foreach(DataRow row in data.Tables[0].Rows)

                                {

                                    string key = Convert.ToString(row[m_linkFieldName]);

                                    row[col] = false;

                                    foreach(DataRow origRow in photoData.Rows)

                                    {

                                        string origKey = Convert.ToString(origRow[m_keyFieldName]);

                                        origKey = crypto.DecryptString(origKey, GetIV());

                                        if(key == origKey)

                                        {

                                            row[col] = true;

                                            // An image that was already loaded is kept; only an
                                            // empty image column gets the placeholder bytes.
                                            if(row[photoField] != DBNull.Value)

                                            {

                                                break;

                                            }

                                            row[photoField] = bytes;

                                            break;

                                        }

                                    }

                                }

                            }

                            catch(Exception) 

                            {

                                //Ignore exception. 

                            }

                        }



                        // Columns whose names contain this marker are cleared to empty strings in
                        // every row. Their stored contents are never shown.
                        if(col.ColumnName.Contains("#TEMPLATE#NAME#"))

                        {

                            foreach(DataRow row in data.Tables[0].Rows) {

                                row[col] = string.Empty;

                            }

                        }

                    }

                }

            }

            else

            {

                // A scratch DataSet receives the result of one lookup at a time; the matching
                // values are then copied into the caller's "fields" rows.
                DataSet dataFields = new DataSet();

                dataFields.Tables.Add("fields");



                string paramName = QuoteParameter(m_linkFieldName);

                // Uses the fixed filter plus one key equality, for example "<m_where> AND
                // (<m_fullKeyPath> = @<link>)". Trim removes the leading spaces when m_where is
                // empty.
                string where = string.Format(

                    "{0} {1} ({2} = {3})",

                    m_where, m_where.Length > 0 ? " AND" : "", m_fullKeyPath, paramName).Trim();



                if(m_selectAdapter.TableMappings[0].ColumnMappings.Contains(m_keyFieldName))

                {

                    string cmdText;

                    // The lookup key comes from the key provider's key column, or from the foreign
                    // key's dataset column when a foreign key is set.
                    string sourceField = m_keyProviderKeyName;



                    if(m_foreignKeyColumnName != string.Empty)

                    {

                        sourceField = m_foreignKeyDataSetColumnName;

                    }



                    int upper;

                    int lower;



                    // A start index that is zero or negative selects one page of rows, with
                    // images. For example, -5 with page size 10 covers rows 5 to 14. A positive
                    // start index covers every row without images. Here "upper" is the first index
                    // and "lower" the last.
                    if(startIdx <= 0)

                    {

                        upper = 0 - (int)startIdx;

                        lower = 0 - (int)startIdx + (int)pageSize - 1;



                        cmdText = string.Format(

                            "SELECT {0} FROM {1} WHERE {2}",

                            m_selectWithImages, QuoteTableName(m_from), where);

                        

                    }

                    else

                    {

                        upper = 0;

                        lower = data.Tables[0].Rows.Count - 1;



                        cmdText = string.Format(

                            "SELECT {0} FROM {1} WHERE {2}",

                            m_select, QuoteTableName(m_from), where);

                    }



                    for(int i = upper; i <= lower; i++) 

                    {

                        object param = data.Tables["fields"].Rows[i][sourceField];



                        try

                        {

                            // The key is encrypted before the lookup so it matches the stored
                            // text. A fixed IV gives the same output for the same input every
                            // time. If the key is not a string, the cast fails, and the raw value
                            // is used instead.
                            param = crypto.EncryptString((string)param, GetIV());

                        }

                        catch {}



                        // Old parameters and old scratch rows are cleared on each pass. The
                        // scratch table then holds only the row for the current key, and Rows[0]
                        // below refers to that row.
                        m_selectAdapter.SelectCommand.Parameters.Clear();

                        m_selectAdapter.SelectCommand.CommandText = cmdText;

                        this.AddWithValue(m_selectAdapter.SelectCommand, paramName, param);

                        if(dataFields.Tables[0].Rows.Count>0) {

                            dataFields.Tables[0].Rows.Clear();

                            dataFields.AcceptChanges();

                        }



                        // Passthrough and Add let the scratch table take every column the query
                        // returns, even when the dataset does not define it.
                        m_selectAdapter.MissingMappingAction = MissingMappingAction.Passthrough;

                        m_selectAdapter.MissingSchemaAction = MissingSchemaAction.Add;

                        m_selectAdapter.FillLoadOption = LoadOption.OverwriteChanges;

                        

                        m_selectAdapter.Fill(dataFields, m_selectAdapter.TableMappings[0].SourceTable);



                        // Only the first returned row is used. Each of its columns that also
                        // exists in "fields" is copied into row i.
                        if(dataFields.Tables[0].Rows.Count > 0)

                        {

                            for(int f=0; f < dataFields.Tables[0].Columns.Count; f++)

                            {

                                string dataSetColumn = dataFields.Tables[0].Columns[f].ColumnName;

                                if(data.Tables["fields"].Columns.Contains(dataSetColumn))

                                {

                                    // For Student, text columns are decrypted using the same
                                    // column rules as the page fill. If decryption fails, the raw
                                    // stored value is copied instead.
                                    if (m_from.Equals("[Student]") && !dataSetColumn.EndsWith("RefId") && !dataSetColumn.EndsWith("DateTime")  && !dataSetColumn.Equals("Photo"))

                                    {

                                        if (data.Tables[0].Rows[0][dataSetColumn] != DBNull.Value)

                                        {

                                            try

                                            {

                                                string orig = (string)dataFields.Tables[0].Rows[0][f];

                                                orig = crypto.DecryptString(orig, GetIV());

                                                data.Tables["fields"].Rows[i][dataSetColumn] = orig;

                                            }

                                            catch

                                            {

                                                data.Tables["fields"].Rows[i][dataSetColumn] = dataFields.Tables[0].Rows[0][f];

                                            }

                                        }

                                        else 

                                        {

                                            data.Tables["fields"].Rows[i][dataSetColumn] = dataFields.Tables[0].Rows[0][f];

                                        }

                                    }

                                    else 

                                    {

                                        data.Tables["fields"].Rows[i][dataSetColumn] = dataFields.Tables[0].Rows[0][f];

                                    }

                                }

                            }

                        }

                        

                        // The image-exists check runs separately for each row. It uses a
                        // parameterized query, with @PhotoKey bound to the same encrypted key used
                        // for the lookup.
                        DbDataAdapter adapter = BuildDataAdapter(m_selectAdapter.SelectCommand.Connection, AdapterType.Select);



                        foreach(DataColumn col in data.Tables["fields"].Columns)

                        {

                            if(col.ColumnName.Contains(IMAGE_EXITS_SUFFIX))

                            {

                                try

                                {

                                    DataTable photoData = new DataTable();

                                    string photoField = RemoveImageExitsSuffix(col.ColumnName);

                                    string photoSourceField = m_selectAdapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(photoField).SourceColumn;



                                    adapter.SelectCommand.Parameters.Clear();

                                    adapter.SelectCommand.CommandText = string.Format(

                                        "SELECT {0} FROM {1} WHERE ({0} = @PhotoKey) AND ({2} IS NOT NULL)",

                                        QuoteColumnName(m_keyFieldName), m_from, QuoteColumnName(photoSourceField));

                                    this.AddWithValue(adapter.SelectCommand, "@PhotoKey", param);



                                    adapter.Fill(photoData);



                                    if(photoData.Rows.Count > 0)

                                    {

                                        data.Tables["fields"].Rows[i][col] = true;

                                        if(data.Tables["fields"].Rows[i][photoField] == DBNull.Value)

                                        {

                                            data.Tables["fields"].Rows[i][photoField] = bytes;

                                        }

                                    }

                                    else 

                                    {

                                        data.Tables["fields"].Rows[i][col] = false;

                                    }

                                    // Accepting changes on the row means the flag and placeholder
                                    // values set here count as loaded data. Update skips rows in
                                    // the Unchanged state, so these values are never written back.
                                    data.Tables["fields"].Rows[i].AcceptChanges();

                                }

                                catch(Exception) 

                                {

                                    //Ignore exception. 

                                }

                            }

                        }



                    }

                }

            }

        }

        #endregion



        #region " Update "

        /// <summary>
        /// For each table's adapter, every Added, Deleted or Modified row is encrypted, written,
        /// and decrypted again. This happens one row at a time, inside the caller's transaction.
        /// For key providers it also copies any photo into StudentPicture as base64 JPEG.
        /// </summary>
        protected override void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)

        {

            try

            {

                string linkFieldName = m_linkFieldName;



                foreach(KeyValuePair<string, DbDataAdapter> entry in m_updateAdapters)

                {

                    DbDataAdapter adapter = entry.Value;



                    // PrepareCommand is called for all three commands before any row is sent, so
                    // whichever command the row state needs is ready. Only the update command is
                    // called with true.
                    PrepareCommand(data, adapter.UpdateCommand, transaction, true);

                    PrepareCommand(data, adapter.InsertCommand, transaction, false);

                    PrepareCommand(data, adapter.DeleteCommand, transaction, false);



                    // With this off, a saved row keeps its Added or Modified state. The adapters
                    // for later tables in m_updateAdapters then still see the row as changed.
                    adapter.AcceptChangesDuringUpdate = false;



// KEEP THE PHOTO ON A DIFFERENT TABLE





                    SqlParameter lpp_param = new SqlParameter("@LocalId", SqlDbType.VarChar, 50);

                    // Finds the RefId of a StudentPersonal row from its LocalId, so that the photo
                    // update can address the matching StudentPicture row.
                    SqlCommand lpp_cmd = new SqlCommand("Select [RefId] From [StudentPersonal] Where [LocalId] = @LocalId", adapter.UpdateCommand.Connection as SqlConnection);

                    lpp_cmd.Parameters.Add(lpp_param);



                    

                    SqlParameter photo_param1 = new SqlParameter("@StudentPersonalRefId", SqlDbType.Char, 32);

                    SqlParameter photo_param2 = new SqlParameter("@PictureSource", SqlDbType.VarChar);

                    SqlParameter photo_param3 = new SqlParameter("@PictureType", SqlDbType.VarChar, 50);

                    SqlParameter photo_param4 = new SqlParameter("@ModifiedDateTime", SqlDbType.DateTime);

                    SqlParameter photo_param5 = new SqlParameter("@ModifiedByAsureID", SqlDbType.Bit);

                    

                    // Replaces the picture fields of an existing StudentPicture row. A student
                    // with no picture row has zero rows updated.
                    SqlCommand photo_cmd = new SqlCommand("Update [StudentPicture] Set [PictureSource] = @PictureSource, [PictureType] = @PictureType, [ModifiedDateTime] = @ModifiedDateTime, [ModifiedByAsureID] = @ModifiedByAsureID Where [StudentPersonalRefId] = @studentPersonalRefId", adapter.UpdateCommand.Connection as SqlConnection);

                    photo_cmd.Parameters.Add(photo_param1);

                    photo_cmd.Parameters.Add(photo_param2);

                    photo_cmd.Parameters.Add(photo_param3);

                    photo_cmd.Parameters.Add(photo_param4);

                    photo_cmd.Parameters.Add(photo_param5);



                    

                    // The rows are copied into an array, so the loop works on a fixed set even
                    // while row states change during it.
                    DataRow[] rows = new DataRow[data.Tables[0].Rows.Count];

                    data.Tables[0].Rows.CopyTo(rows, 0);

                    foreach(DataRow row in rows) {

                        DataRowState currentState = row.RowState;

                        // Added and Deleted rows are always sent. Modified rows are sent only when
                        // the UPDATE text has a SET list. Rows in any other state are skipped.
                        switch (currentState) {

                            case DataRowState.Added:

                            case DataRowState.Deleted:

                            break;



                            case DataRowState.Modified:



                                if (m_updateCommandHasValues == false) continue;



                            break;



                            default: continue;

                        }



                        // A DBNull or empty string key counts as empty. Reading any column of a
                        // Deleted row throws, and the outer catch ends the try. A Deleted row
                        // therefore keeps emptyLinkField false, and its values are not encrypted.
                        bool emptyLinkField = false;

                        object val;

                        try {

                            val = row[linkFieldName];

                            if(val == DBNull.Value) {

                                emptyLinkField = true;

                            }

                            if(val is string) {

                                if((string)val == string.Empty) {

                                    emptyLinkField = true;

                                }

                            }

                            // Uses the same column rules as FillData, so the text written here is
                            // the encrypted form that FillData decrypts.
                            for (int cIdx=0; cIdx < data.Tables[0].Columns.Count; cIdx++) 

                            {

                                string dataSetColumn = data.Tables[0].Columns[cIdx].ColumnName;



                                if (!dataSetColumn.EndsWith("RefId") && !dataSetColumn.EndsWith("DateTime") && !dataSetColumn.Equals("Photo"))

                                {

                                    if(row[dataSetColumn] != DBNull.Value)

                                    {

                                        try

                                        {

                                            string orig = (string)row[dataSetColumn];

                                            orig = crypto.EncryptString(orig, GetIV());

                                            row[dataSetColumn] = orig;

                                        }

                                        catch {}

                                    }

                                }

                            }

                        }

                        catch  {}



                        // A key provider must not write a row with no key unless the database
                        // generates the key.
                        if(this.IsKeyProvider & emptyLinkField && !KeyIsAutoIncrement)

                        {

                            throw new ProviderNullKeyException("The key value is null, zero or empty.  The database action is canceled.", null);

                        }



                        // Each row is sent alone, so it is encrypted just before its own write and
                        // decrypted just after.
                        DataRow[] updateRows = new DataRow[1] { row };

                        try

                        {

                            if(IsKeyProvider)

                            {

                                if(!emptyLinkField || KeyIsAutoIncrement)

                                {

                                    adapter.Update(updateRows);

                                    // When an Added row comes back Unchanged after the insert,
                                    // SetAdded restores the Added state. The adapter for the next
                                    // table then inserts it as well.
                                    if(row.RowState == DataRowState.Unchanged && currentState == DataRowState.Added)

                                    {

                                        row.SetAdded();

                                    }

                                }



                                //Photo now save to another Table

                                if (data.Tables[0].Columns.Contains("Photo") && row["Photo"]!=DBNull.Value)

                                {

                                    try

                                    {

                                        // Any image format that Image can read is re-encoded as
                                        // JPEG and stored as base64 text. The StudentPersonal
                                        // RefId is found from the row's link field value. Any
                                        // failure in this step leaves the main row write as it
                                        // was.
                                        Image img = Image.FromStream(new MemoryStream((byte[])row["Photo"]));

                                        MemoryStream croppedStream = new MemoryStream();

                                        img.Save(croppedStream, System.Drawing.Imaging.ImageFormat.Jpeg);

                                        string saveValue = Convert.ToBase64String(croppedStream.ToArray());



                                        lpp_cmd.Parameters["@LocalId"].Value = row[linkFieldName];

                                        string STUDENT_personal_RefId = (string)lpp_cmd.ExecuteScalar();



                                        photo_cmd.Parameters["@StudentPersonalRefId"].Value = STUDENT_personal_RefId;

                                        photo_cmd.Parameters["@PictureSource"].Value = saveValue;

                                        photo_cmd.Parameters["@PictureType"].Value = "JPEG";

                                        photo_cmd.Parameters["@ModifiedDateTime"].Value = DateTime.Now;

                                        photo_cmd.Parameters["@ModifiedByAsureID"].Value = (object)true;





                                        photo_cmd.ExecuteNonQuery();

                                    }

                                    catch

                                    {

                                    }

                                }



                            }

                        }

                        catch (Exception ex)

                        {

                            // Key providers pass write failures on to the caller; other providers
                            // ignore them and go on to the next row.
                            if(IsKeyProvider)

                            {

                                throw ex;

                            }

                        }

                        // Decrypting after the write puts plain text back in the caller's DataSet.
                        // A failed write therefore still leaves readable values.
                        for (int cIdx=0; cIdx < data.Tables[0].Columns.Count; cIdx++) 

                        {

                            string dataSetColumn = data.Tables[0].Columns[cIdx].ColumnName;



                            if (!dataSetColumn.EndsWith("RefId") && !dataSetColumn.EndsWith("DateTime") && !dataSetColumn.Equals("Photo"))

                            {

                                if(row[dataSetColumn] != DBNull.Value)

                                {

                                    try

                                    {

                                        string orig = (string)row[dataSetColumn];

                                        orig = crypto.DecryptString(orig, GetIV());

                                        row[dataSetColumn] = orig;

                                    }

                                    catch {}

                                }

                            }

                        }

                    }

                }



            }



            catch(Exception ex) {

                throw ex;

            }

        }

        #endregion



        #region " GetCurrentAutoIncrementNumber "

        /// <summary>
        /// Reuses the adapter's select command to read the last identity value made on its
        /// connection. When no identity value exists, ExecuteScalar returns DBNull.Value.
        /// </summary>
        protected override object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqColumnName) {

            DbCommand cmd = adapter.SelectCommand;

            cmd.CommandText = "SELECT @@IDENTITY";

            return cmd.ExecuteScalar();

        }

        #endregion



        #region " AddRowUpdateEventHandler "

        /// <summary>
        /// UpdateHandler keeps each updated row in the Modified state, so later adapters can send
        /// it too.
        /// </summary>
        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter) {

            (adapter as SqlDataAdapter).RowUpdated += new SqlRowUpdatedEventHandler(UpdateHandler);

        }

        #endregion



        #region " AddRowInsertEventHandler "

        /// <summary>
        /// FirstReturnedRecord copies the first row returned by the insert command back into the
        /// DataRow, which brings back values the server generated. InsertHandler then keeps the row
        /// in the Added state.
        /// </summary>
        protected override void AddRowInsertEventHandler(DbDataAdapter adapter) {

            SqlDataAdapter sqlAdapter = adapter as SqlDataAdapter;

            sqlAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;

            sqlAdapter.RowUpdated += new SqlRowUpdatedEventHandler(InsertHandler);

        }

        #endregion



        #region " CreateCardTable "

        protected override void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, string tableName, string keyColumnName, string tableSchema) {

            throw new NotImplementedException(string.Format("CreateCardTable: Connection={0}; Table={1}", connection, tableName)); 

        }

        #endregion



        #region " RemoveCardTable "

        protected override void RemoveCardTable(DbConnection connection, string tableName) {

            throw new NotImplementedException(string.Format("RemoveCardTable: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



        #region " AddCardTableColumn "

        protected override void AddCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinition) {

            throw new NotImplementedException(string.Format("AddCardTableColumn: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



        #region " RemoveCardTableColumn "

        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName) {

            throw new NotImplementedException(string.Format("RemoveCardTableColumn: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



        #region " ModifyCardTableColumn "

        protected override void ModifyCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition) {

            throw new NotImplementedException(string.Format("ModifyCardTableColumn: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



        #region " CardTableExists "

        protected override bool CardTableExists(DbConnection connection, string tableName) {

            throw new NotImplementedException(string.Format("CardTableExists: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



        #region " CardTableColumnExists "

        protected override bool CardTableColumnExists(DbConnection connection, string tableName, string columnName) {

            throw new NotImplementedException(string.Format("CardTableColumnExists: Connection={0}; Table={1}", connection, tableName));

        }

        #endregion



       #endregion

       #region " PRIVATE METHODS "



       #region " InsertHandler "

        /// <summary>
        /// Skipping the row stops the adapter's own handling of it. SetAdded is allowed only on
        /// Unchanged rows, so AcceptChanges must come first. After both calls the row is Added
        /// again for the next table's adapter.
        /// </summary>
        private void InsertHandler(

            object adapter,

            SqlRowUpdatedEventArgs e) {



            e.Status = UpdateStatus.SkipCurrentRow;

            e.Row.AcceptChanges();

            e.Row.SetAdded();

        }

        #endregion



        #region " UpdateHandler "

        /// <summary>
        /// Follows the same order as InsertHandler. AcceptChanges makes the row Unchanged, which
        /// SetModified needs, so the row goes back to Modified.
        /// </summary>
        private void UpdateHandler(

            object adapter,

            SqlRowUpdatedEventArgs e) {



            e.Status = UpdateStatus.SkipCurrentRow;

            e.Row.AcceptChanges();

            e.Row.SetModified();

        }

        #endregion



       #region GetKey

        /// <summary>
        /// Returns the key text given to the crypto object. The ASCII round trip leaves ASCII
        /// characters unchanged and turns any other character into '?'.
        /// </summary>
        private static string GetKey()

        {

            byte[] key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER!");



            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

            return ascii.GetString(key);

        }

        #endregion



        #region GetIV

        private static string GetIV()

        {

            byte[] iv = System.Text.Encoding.ASCII.GetBytes("IV_PLACE");



            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

            return ascii.GetString(iv);

        }



        #endregion

       #endregion

       #region " PRIVATE PROPERTIES "



       #region " crypto objecet allocation "

       /// <summary>
       /// One crypto object per adapter instance, built from GetKey. FillData and Update both use
       /// it, with the IV from GetIV.
       /// </summary>
       RabbitCryptoAscii crypto = new RabbitCryptoAscii(GetKey());

       #endregion

        #endregion

        #endregion

     }

}
