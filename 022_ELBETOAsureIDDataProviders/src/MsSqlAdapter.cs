/*
 * Builds and runs SQL Server statements for a data provider that works through ADO.NET data
 * adapters, covering paged browsing, counting, per-table update, insert and delete, identity
 * read-back and creating or altering card tables. BuildSelectCommand turns the select adapter's
 * column mappings and the table relationships into the m_select, m_selectWithImages, m_from and
 * m_where strings, which the browsing and counting builders later splice into their queries, so it
 * has to have run before them. BuildUpdateCommand fills the command text and parameters of each
 * per-table adapter in m_updateAdapters. Update then pushes DataSet rows through those adapters
 * one row at a time, writing back new identity values and image-existence flags. The table and
 * column methods build DDL under the dbo schema and run it on the connection they are given.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
	/// <summary>
	/// SQL Server specific adapter: the base class keeps the mappings, relationships, type tables
	/// and adapters, and this class turns them into bracket-quoted T-SQL with @-prefixed named
	/// parameters.
	/// </summary>
	internal class MsSqlAdapter : BaseAdapter
	{
        /// <summary>
        /// Provider key that CreateCardTable writes into the new ProviderLinkInfo and into every
        /// DataLinkInfo item reference, so later lookups for this provider match it.
        /// </summary>
        private const string MSSQL_PROVIDER = "MSSQL.1";

        public static int debugHelper = 0;

        /// <summary>
        /// Static, so one value is shared by every MsSqlAdapter instance rather than kept per
        /// provider.
        /// </summary>
        private static string m_previousSelect = null;

        // used to store the schema applied to all tables in a provider
        private string m_schema = null;

        #region Base Adapter overrides

        /// <summary>
        /// Implementation of quotes.
        /// </summary>
        protected override char[] QuoteChar
        {
            // SQL Server identifiers are wrapped in square brackets; a new two-element array is
            // returned on each call.
            get { return new char[] { '[', ']' }; }
        }

        /// <summary>
        /// Reads and writes the static m_previousSelect, so a value set through one adapter
        /// instance is seen by all the others.
        /// </summary>
        public override string PreviousSelect
        {
            get { return m_previousSelect; }
            set { m_previousSelect = value; }
        }

        /// <summary>
        /// Per-instance schema that the browsing and counting builders put in front of m_from when
        /// it is not already qualified.
        /// </summary>
        public override string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        protected override string QuoteParameter(string parameterName)
        {
            if (parameterName.Contains(" "))
            {
                parameterName = parameterName.Replace(" ", "_SPACE_");
            }
            return ("@" + parameterName);
        }
        /// <summary>
        /// Creates an adapter with all four commands bound to the connection; the cast yields null
        /// for a connection that is not a SqlConnection, leaving the commands without a connection.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            SqlDataAdapter da = new SqlDataAdapter()
            {
                // initial sql should not be empty
                SelectCommand = new SqlCommand("", (connection as SqlConnection)),
                InsertCommand = new SqlCommand("", (connection as SqlConnection)),
                UpdateCommand = new SqlCommand("", (connection as SqlConnection)),
                DeleteCommand = new SqlCommand("", (connection as SqlConnection))
            };

            return da;
        }
        /// <summary>
        /// Only the command for the requested operation is created and the other three stay null,
        /// so an adapter from this overload suits one kind of statement, such as the image-flag
        /// lookup in Update.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            switch (adapterType)
            {
                case AdapterType.atSelect:
                    da.SelectCommand = new SqlCommand("", (connection as SqlConnection));
                    break;
                case AdapterType.atInsert:
                    da.InsertCommand = new SqlCommand("", (connection as SqlConnection));
                    break;
                case AdapterType.atUpdate:
                    da.UpdateCommand = new SqlCommand("", (connection as SqlConnection));
                    break;
                case AdapterType.atDelete:
                    da.DeleteCommand = new SqlCommand("", (connection as SqlConnection));
                    break;
            }
            return da;
        }
        /// <summary>
        /// Builds parameter instance.
        /// </summary>
        /// <param name="name">parameter name.</param>
        /// <param name="dbType">database type.</param>
        /// <returns></returns>
        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            // The generic DbType is mapped to SqlDbType through TypeConverters so the parameter
            // carries the SQL Server type.
            return new SqlParameter(name, TypeConverters.DbTypeToSqlDbType(dbType));
        }

        /// <summary>
        /// Turns the context's sort criteria into three ORDER BY bodies: CurrentSort and
        /// ReverseSort use DataSet column names, SortBy uses source column names. The paging query
        /// in BuildSelectCommandForBrowsing uses all three. The context has to be an
        /// MsSqlQueryContext, because the cast otherwise yields null and FixFilterValues fails.
        /// </summary>
        protected override void BuildSortingForBrowsing(QueryContext context)
        {
            MsSqlQueryContext mQC = (context as MsSqlQueryContext);
            mQC.FixFilterValues();

            StringBuilder sbSort = new StringBuilder("", 255);
            StringBuilder sbReverse = new StringBuilder("", 255);
            StringBuilder sbSortBY = new StringBuilder("", 255);

            // Nothing is rebuilt when the sorting is unchanged, so the strings from an earlier
            // call stay in the context.
            if (mQC.SortingHasChanged)
            {
                // there's only one table mapping at this point
                DataTableMapping dtm = m_selectAdapter.TableMappings[0];

                // Criteria whose field has no column mapping are skipped without an error, and the
                // comma logic depends only on what has already been appended, so the skipped items
                // leave no stray separator.
                for (int ix = 0; ix < mQC.SortingItems.Count; ix++)
                {
                    SortCriteria sCri = mQC.SortingItems[ix];

                    int colix = dtm.ColumnMappings.IndexOfDataSetColumn(sCri.Field);
                    if (colix >= 0)
                    {
                        string strComma = ((sbSort.Length > 0) ? "," : "");
                        string colsource = dtm.ColumnMappings[colix].SourceColumn;
                        string colds = dtm.ColumnMappings[colix].DataSetColumn;
                        // The reverse direction feeds the middle query of the paging statement,
                        // which takes the last rows of a page by reading the window backwards.
                        SortDirection reverseDirection = ((sCri.Direction == SortDirection.Ascending) ? SortDirection.Descending : SortDirection.Ascending);

                        // Each item appends " [col] Direction" with a leading comma after the
                        // first, using the enum name of the direction; a criterion on Name
                        // ascending gives " [Name] Ascending" here and " [Name] Descending" in the
                        // reverse builder.
                        sbSort.AppendFormat("{0} [{1}] {2}", strComma, colds, sCri.Direction.ToString());
                        sbReverse.AppendFormat("{0} [{1}] {2}", strComma, colds, reverseDirection.ToString());
                        sbSortBY.AppendFormat("{0} [{1}] {2}", strComma, colsource, sCri.Direction.ToString());
                    }
                }

                // SortBy names the source columns because the innermost paging query selects from
                // the real tables, while the outer queries read from derived tables.
                mQC.SortBy = sbSortBY.ToString();
                mQC.CurrentSort = sbSort.ToString();
                mQC.ReverseSort = sbReverse.ToString();
            }
        }

        /// <summary>
        /// The command must be a SqlCommand; the parameter's SQL type is inferred from the value's
        /// .NET type.
        /// </summary>
        protected override void AddWithValue(DbCommand command, string paramName, object paramValue)
        {
            (command as SqlCommand).Parameters.AddWithValue(paramName, paramValue);
        }

        /// <summary>
        /// Builds the reusable pieces of the main SELECT from the single table mapping of
        /// m_selectAdapter, from m_sortedTables and from m_tableRelationship. Instead of returning
        /// a command it stores the m_select, m_selectWithImages, m_from and m_where strings, which
        /// the browsing and counting builders read later. It throws ProviderException when no table
        /// or no non-binary column is found.
        /// </summary>
        protected override void BuildSelectCommand(ProviderConfig baseConfig)
        {
            string tableSchema = null;

            string strOwnerPrefix = null;

            // Tables are qualified with the configured schema, or with dbo when none is set; for
            // example TableSchema "hr" gives the prefix "[hr].".
            if (!string.IsNullOrEmpty(baseConfig.TableSchema))
            {
                strOwnerPrefix = "[" + baseConfig.TableSchema + "].";
                tableSchema = baseConfig.TableSchema;
            }
            else
            {
                strOwnerPrefix = "[dbo].";
                tableSchema = "dbo";
            }

            // Two field lists are built: m_selectWithImages keeps binary columns for queries that
            // include images, and m_select drops them so ordinary browsing does not pull large
            // binary data.
            StringBuilder sbSelectFields = new StringBuilder("", 1000);
            StringBuilder sbSelectWithImages = new StringBuilder("", 1000);
            for (int i = 0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++)
            {
                string strField = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn;
                string strRealField = QuoteColumnName(strField);
                string strdsField = m_selectAdapter.TableMappings[0].ColumnMappings[i].DataSetColumn;
                string strRealdsField = QuoteColumnName(strdsField);

                // #PHOTO# and #SIGNATURE# are marker source columns, not real table columns, so
                // they are left out of both lists.
                if (!strField.Equals("#PHOTO#") && !strField.Equals("#SIGNATURE#"))
                {
                    sbSelectWithImages.AppendFormat("{0} {1}", ((sbSelectWithImages.Length > 0) ? "," : ""), strRealField);

                    if (m_dbTypes[strdsField] != DbType.Binary)
                    {
                        sbSelectFields.AppendFormat("{0} {1}", ((sbSelectFields.Length > 0) ? "," : ""), strRealField);
                    }
                }
            }

            StringBuilder sbTables = new StringBuilder("", 255);
            StringBuilder sbTableRelationships = new StringBuilder("", 255);
            
            // the following code builds a "FROM" clause that works for SQL Server
            for (int i = 0; i < m_sortedTables.Count; i++)
            {
                // Produces a comma-separated FROM list with every table prefixed by the owner;
                // after trimming, two tables give something like "[dbo].A, [dbo].B", depending on
                // QuoteTableName.
                sbTables.AppendFormat("{0} {1}{2}", ((sbTables.Length > 0) ? "," : ""), strOwnerPrefix, QuoteTableName(m_sortedTables[i]));
            }

            // iterate through all the foreign keys in all the tables
            foreach (KeyValuePair<string, List<TableRelationship>> kvpSecondary in m_tableRelationship)
            {
                // Each relationship becomes an equality between the master and detail columns, and
                // all of them are ANDed into m_where, which is how the comma-joined tables of the
                // FROM list are linked.
                foreach (TableRelationship relationship in kvpSecondary.Value)
                {
                    string strDetailField = string.Format("{0}{1}.{2}", strOwnerPrefix, QuoteTableName(relationship.DetailTable), QuoteColumnName(relationship.DetailColumn));

                    // With two relationships the result looks like "([dbo].M.C = [dbo].D.C) AND
                    // ([dbo].M2.C2 = [dbo].D2.C2)"; a single table with no relationships leaves
                    // m_where empty, which is allowed.
                    sbTableRelationships.AppendFormat("{0} ({1}{2}.{3} = {4})", (sbTableRelationships.Length > 0 ? " AND" : ""), strOwnerPrefix, QuoteTableName(relationship.MasterTable), QuoteColumnName(relationship.MasterColumn), strDetailField);
                }
            }

            m_from = sbTables.ToString().Trim();
            m_where = sbTableRelationships.ToString().Trim();
            m_select = sbSelectFields.ToString().Trim();
            m_selectWithImages = sbSelectWithImages.ToString().Trim();

            // An empty WHERE is acceptable; only an empty FROM list or a select list with no
            // non-binary column is treated as a failure.
            if (m_from.Length == 0 || m_select.Length == 0)
            {
                throw (new ProviderException("A problem ocurred trying to build the select query. Items in the SELECT, From or WHERE statements are empty", null));
            }
        }

        /// <summary>
        /// For each table adapter in m_updateAdapters, builds the UPDATE, INSERT and DELETE text
        /// and adds their parameters. Writable columns go into a SET clause and an insert column
        /// list through AddUpdateParameters. Columns linked by a relationship are resolved through
        /// BuildUpdateParameter. The WHERE clause is keyed on the link field, and with optimistic
        /// concurrency it also compares every original value. It also sets KeyIsAutoIncrement and
        /// m_updateCommandHasValues, which Update reads.
        /// </summary>
        protected override void BuildUpdateCommand(ProviderConfig baseConfig)
        {
            string tableSchema = null;

            string strOwnerPrefix = null;
            // Same owner prefix rule as the select builder: the configured schema, or dbo when it
            // is empty.
            if (!string.IsNullOrEmpty(baseConfig.TableSchema))
            {
                strOwnerPrefix = "[" + baseConfig.TableSchema + "].";
                tableSchema = baseConfig.TableSchema;
            }
            else
            {
                strOwnerPrefix = "[dbo].";
                tableSchema = "dbo";
            }

            // Each entry pairs a table name with its own adapter, so every table in a multi-table
            // provider gets separate commands.
            foreach (KeyValuePair<string, DbDataAdapter> kvp in m_updateAdapters)
            {
                string strTableName = kvp.Key;
                DbDataAdapter adapter = kvp.Value;
                
                // The names of ntext columns are needed later because such columns cannot be
                // compared with "=" in T-SQL; the concurrency WHERE casts them instead.
                MsSqlTableSchema mstschema = new MsSqlTableSchema(baseConfig.ConnectionString, strTableName);
                List<string> ntextcolumnlist = mstschema.GetListOfNtextColumn(strTableName, baseConfig.TableSchema);

                DataTableMapping dtm = adapter.TableMappings[0];

                // make sure the table exists in the database.  If it does not throw an exception.
                if (!m_sortedTables.Contains(strTableName))
                {
                    // A table with an update adapter that is missing from m_sortedTables stops the
                    // whole build before any command text is written for it.
                    throw new ProviderException(string.Format("The table {0} does not exist in the database", strTableName), null);
                }

                // stringbuilder for the "set [Field] = xx" section of the update command
                StringBuilder setClause = new StringBuilder("", 500);

                // stringbuilder for the "insert into [table] ([fields])" section of insert command
                StringBuilder fieldNames = new StringBuilder("", 500);

                // stringbuilder for the "values(param1, param2, ...)" section of the insert command
                StringBuilder paramNames = new StringBuilder("", 500);
                
                // loop thru all the fields in this table to build the sql string
                string colDataSetField, colParameter, colParameterOrigValue, tableParameter, 
                    whereClause, tableName, keyParameter, strKeyFullParam, strRKeyFullKeyParam;
                // Each mapped column is sorted into one of these cases: an image marker (skipped),
                // the identity column (marks the key as auto-increment), an autonumber or computed
                // column (skipped), a column with direct binding info, or a column reached only
                // through a table relationship.
                for (int i = 0; i < dtm.ColumnMappings.Count; i++)
                {
                    colDataSetField = null;
                    DataColumnMapping mapping = dtm.ColumnMappings[i];

                    // first check to see that the mapped field is not an image field.  If it is we will skip this field since it is not updatable.
                    if (!mapping.SourceColumn.Equals("#PHOTO#") && !mapping.SourceColumn.Equals("#SIGNATURE#"))
                    {
                        // don't update the field if it is being used as the identity field
                        if (!(m_identityDic.ContainsKey(strTableName) && m_identityDic[strTableName].Equals(mapping.SourceColumn)))
                        {
                            // this field cannot be autonumumber or computed
                            if ((!m_autoNumbers.ContainsKey(strTableName) || !m_autoNumbers.ContainsKey(strTableName) || !m_autoNumbers[strTableName].Contains(mapping.SourceColumn)) &&
                                (!m_computes.ContainsKey(strTableName) || !m_computes.ContainsKey(strTableName) || !m_computes[strTableName].Contains(mapping.SourceColumn)))
                            {
                                // check to see who is linked to this dataset field

                                BindingInfo bindingInfo;
                                // The folder link info for this table is looked up by DataSet
                                // column name; a hit means the field is bound directly and can be
                                // written as is.
                                if (baseConfig.FolderLinkInfo[kvp.Key].BindingInfo.TryGetValue(mapping.DataSetColumn, out bindingInfo))
                                {
                                    colDataSetField = mapping.DataSetColumn;

                                    this.AddUpdateParameters(bindingInfo, 
                                                              adapter, 
                                                              mapping, 
                                                              colDataSetField, 
                                                              strTableName, 
                                                              setClause,
                                                              fieldNames,
                                                              paramNames
                                                             );

                                    // if we are using optimistic concurrency we need to add an other original parameter for check when updating
                                    DbType dbType;
                                    // Original-value parameters are added only with optimistic
                                    // concurrency on, when m_from is not the User table in any of
                                    // its three quoting forms, and for a non-binary column of
                                    // known type.
                                    if (UseOptimisticConcurrency && m_from != "[User]" && m_from != "\"User\"" && m_from != "User" && m_dbTypes.TryGetValue(colDataSetField, out dbType) && dbType != DbType.Binary)
                                    {
                                        colParameterOrigValue = QuoteParameter(string.Format("{0}_Original", colDataSetField));
                                        
                                        // For a column "Name" this adds "@Name_Original"; its
                                        // presence is what later puts the column into the
                                        // concurrency WHERE clause.
                                        adapter.UpdateCommand.Parameters.Add(BuildParameter(colParameterOrigValue, dbType));

                                        // add the "_IsNull" parameter
                                        tableParameter = QuoteParameter(string.Format("{0}_IsNull", colDataSetField));
                                        // An Int32 parameter with SourceColumnNullMapping set
                                        // receives 1 when the original value is null, letting the
                                        // WHERE clause match a null column that "=" alone would
                                        // not match.
                                        DbParameter parameter = BuildParameter(tableParameter, DbType.Int32);
                                        parameter.SourceColumnNullMapping = true;
                                        adapter.UpdateCommand.Parameters.Add(parameter);
                                    }
                                }
                                else
                                {
                                    // Without direct binding info, the field can still be written
                                    // when a relationship links it to a bound column in another
                                    // table.
                                    string fieldColumn = mapping.DataSetColumn;
                                    List<TableRelationship> foreignKeyTables = null;
                                    // m_tableRelationship is keyed by the column name, so a hit
                                    // gives every relationship declared for this field, and each
                                    // is resolved to the bound field on the other side.
                                    if (m_tableRelationship.TryGetValue(fieldColumn, out foreignKeyTables))
                                    {
                                        foreach (TableRelationship trel in foreignKeyTables)
                                        {
                                            colDataSetField = BuildUpdateParameter(baseConfig, strTableName, trel.DetailTable, 
                                                                                    trel.DetailColumn, ref bindingInfo);

                                            this.AddUpdateParameters(bindingInfo,
                                                                      adapter,
                                                                      mapping,
                                                                      colDataSetField,
                                                                      strTableName,
                                                                      setClause,
                                                                      fieldNames,
                                                                      paramNames
                                                                     );
                                        }

                                        // Moves on to the next column mapping once the
                                        // relationships keyed by this field are handled, so the
                                        // full scan in the else branch runs only when there was no
                                        // keyed entry.
                                        continue;
                                    }
                                    else
                                    {
                                        // Scans every relationship for one in which this table and
                                        // source column appear as either master or detail, and
                                        // binds the field through the table on the opposite side.
                                        foreach (KeyValuePair<string, List<TableRelationship>> kvp2 in m_tableRelationship)
                                        {
                                            foreach (TableRelationship tr in kvp2.Value)
                                            {
                                                if (tr.MasterTable == strTableName && tr.MasterColumn == mapping.SourceColumn)
                                                {
                                                    colDataSetField = BuildUpdateParameter(baseConfig, strTableName, 
                                                                                            tr.DetailTable, tr.DetailColumn, 
                                                                                            ref bindingInfo);

                                                    this.AddUpdateParameters(bindingInfo,
                                                                              adapter,
                                                                              mapping,
                                                                              colDataSetField,
                                                                              strTableName,
                                                                              setClause,
                                                                              fieldNames,
                                                                              paramNames
                                                                             );
                                                }
                                                else if (tr.DetailTable == strTableName && tr.DetailColumn == mapping.SourceColumn)
                                                {
                                                    // When this table is the detail side, the binding is
                                                    // looked up through the master table and column
                                                    // instead.
                                                    colDataSetField = BuildUpdateParameter(baseConfig, strTableName,
                                                                                            tr.MasterTable, tr.MasterColumn,
                                                                                            ref bindingInfo);
                                                    this.AddUpdateParameters(bindingInfo,
                                                                              adapter,
                                                                              mapping,
                                                                              colDataSetField,
                                                                              strTableName,
                                                                              setClause,
                                                                              fieldNames,
                                                                              paramNames
                                                                             );
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A column listed as the table's identity is never written; seeing it
                            // marks the key as auto-increment, which lets Update accept rows with
                            // an empty key and stops card providers from writing modified rows.
                            KeyIsAutoIncrement = true;
                        }
                    }
                }

                // Both variables hold the same "@" parameter for the link field: strLinkField is
                // used in the WHERE text and colParameter in the parameter checks.
                string strLinkField = this.QuoteParameter(m_linkFieldName);
                string strLnkFldOrig = String.Empty;

                // add the "where" parameter at the last
                colParameter = this.QuoteParameter(m_linkFieldName);

                // add a DbParameter for the link field parameter
                if (!adapter.UpdateCommand.Parameters.Contains(colParameter))
                {
                    // The link field parameter must have a known DbType; without an entry in
                    // m_dbTypes the build fails instead of adding an untyped parameter.
                    DbType dbType;
                    if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                    {
                        adapter.UpdateCommand.Parameters.Add(BuildParameter(colParameter, dbType));
                    }
                    else
                    {
                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unspecified", colParameter), null);
                    }
                }
                else  // if the link field parameter is already there add the _Original parameter
                {
                    // The link field already has a parameter when it is itself an updatable
                    // column, so the WHERE clause uses a separate "_Original" parameter rather
                    // than the one in the SET clause.
                    strLnkFldOrig = QuoteParameter(string.Format("{0}_Original", m_linkFieldName));

                    if (!adapter.UpdateCommand.Parameters.Contains(strLnkFldOrig))
                    {
                        DbType dbType;
                        if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                        {
                            adapter.UpdateCommand.Parameters.Add(BuildParameter(strLnkFldOrig, dbType));
                        }
                        else
                        {
                            throw new ProviderException(string.Format("The DbType of the parameter {0} is unspecified", colParameter), null);
                        }
                    }
                }

                // add a DbParameter for the link field parameter for the delete command
                if (!adapter.DeleteCommand.Parameters.Contains(colParameter))
                {
                    // The delete command is matched only on the link field, so it gets its own
                    // parameter of the same type.
                    DbType dbType;
                    if (m_dbTypes.TryGetValue(m_linkFieldName, out dbType))
                    {
                        adapter.DeleteCommand.Parameters.Add(BuildParameter(colParameter, dbType));
                    }
                    else
                    {
                        throw new ProviderException(string.Format("The DbType of the parameter {0} is unespecified", colParameter), null);
                    }
                }

                // build the table section
                tableName = QuoteTableName(strTableName);
                // The WHERE clause is built in two steps: first the optimistic-concurrency
                // conditions, if any, then the key match is ANDed on.
                whereClause = string.Empty;

                // queries executed when UseOptimisticConcurrency is set to true
                if (UseOptimisticConcurrency && m_from != "[User]" && m_from != "\"User\"" && m_from != "User")
                {
                    // Every "_Original" parameter added during the column loop becomes one ANDed
                    // condition, so only non-binary, bound, writable columns take part in the
                    // concurrency check.
                    foreach (DbParameter p in adapter.UpdateCommand.Parameters)
                    {
                        // we'll use all Original parameters for the where clause
                        if (p.ParameterName.EndsWith("_Original"))
                        {
                            // extract the fieldname: remove the "@" character and the "_Original" suffix
                            string strReducedParamName = p.ParameterName.Remove(0, 1).Replace("_Original", "").TrimEnd(new char[] { }).Replace("_SPACE_", " ");
                            // The parameter name is turned back into the DataSet column name:
                            // "@First_SPACE_Name_Original" becomes "First Name", which is then
                            // looked up in the column mappings to get the source column.
                            string strORParamName = p.ParameterName;
                            string strAParam = QuoteParameter(string.Format("{0}_IsNull", strReducedParamName));
                            string strOColFld = QuoteColumnName(dtm.ColumnMappings.GetByDataSetColumn(strReducedParamName).SourceColumn);
                            // The first part matches when both the original value and the stored
                            // value are null, since a null never equals anything under "=".
                            string strAndpOFN_1 = string.Format("({0} = 1 AND {1} IS NULL)", strAParam, strOColFld);
                            string strAndpOFN_2 = null;
                            // for ntext columns use CAST
                            if (!ntextcolumnlist.Contains(dtm.ColumnMappings.GetByDataSetColumn(strReducedParamName).SourceColumn))
                            {
                                strAndpOFN_2 = string.Format("({0} = {1})", strOColFld, strORParamName);
                            }
                            else
                            {
                                // An ntext column is cast to VARCHAR(MAX) because SQL Server
                                // cannot compare ntext with the "=" operator.
                                strAndpOFN_2 = string.Format("(CAST({0} AS VARCHAR(MAX)) = {1})", strOColFld, strORParamName);
                            }
                            
                            // add the "(" and ")" around each condition
                            whereClause = whereClause.Equals(string.Empty) ? string.Format("({0} OR {1})", strAndpOFN_1, strAndpOFN_2) : whereClause + string.Format(" AND ({0} OR {1})", strAndpOFN_1, strAndpOFN_2);
                        }
                    }
                }

                // With no "_Original" link parameter the key is matched on the plain link
                // parameter; otherwise it is matched on the original one so an edited key still
                // finds the stored row.
                if (strLnkFldOrig == String.Empty)
                {
                    whereClause = whereClause.Equals(string.Empty) ? string.Format("{0} = {1}", strOwnerPrefix + m_fullKeyPath, ModifyForPositionalParameter(strLinkField)) : whereClause + string.Format(" AND ({0} = {1})", strOwnerPrefix + m_fullKeyPath, ModifyForPositionalParameter(strLinkField));
                }
                else
                {
                    whereClause = whereClause.Equals(string.Empty) ? string.Format("{0} = {1}", strOwnerPrefix + m_fullKeyPath, ModifyForPositionalParameter(strLnkFldOrig)) : whereClause + string.Format(" AND ({0} = {1})", strOwnerPrefix + m_fullKeyPath, ModifyForPositionalParameter(strLnkFldOrig));
                }

                // The delete condition keeps only the key match and skips the concurrency checks;
                // it always uses the plain link parameter.
                strKeyFullParam = string.Format("{0} = {1}",
                    strOwnerPrefix + m_fullKeyPath,
                    ModifyForPositionalParameter(strLinkField));

                strRKeyFullKeyParam = tableName;

                // For a table other than the link table, the join restrictions from
                // BuildJoinRestrictions are put in front of the update and delete conditions so
                // the key path through the link table can be evaluated.
                if (strTableName != m_linkTableName)
                {
                    whereClause = string.Format("{0} AND ({1})",
                        BuildJoinRestrictions(strTableName, m_linkTableName, ref strRKeyFullKeyParam),
                        whereClause);
                    strKeyFullParam = string.Format("{0} AND ({1})",
                        BuildJoinRestrictions(strTableName, m_linkTableName, ref strRKeyFullKeyParam),
                        strKeyFullParam);
                }

                // complete the strings
                if (setClause.ToString() == string.Empty)
                {
                    // With no writable columns the statement is written without a SET clause, and
                    // the flag tells Update to skip modified rows for key providers.
                    adapter.UpdateCommand.CommandText = string.Format("UPDATE {0} WHERE {1}",
                                                                      strOwnerPrefix + tableName,
                                                                      whereClause);
                    // This is a single field, so after the loop it holds the value for the last
                    // table built, and Update reads that one value for every adapter.
                    m_updateCommandHasValues = false;
                }
                else
                {
                    adapter.UpdateCommand.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}",
                                                                      strOwnerPrefix + tableName,
                                                                      setClause.ToString(),
                                                                      whereClause);
                    m_updateCommandHasValues = true;
                }

                // Most of the times when we are doing an Insert all fields will be read-only so all we will have left is the Link Field
                if (fieldNames.ToString() == string.Empty || paramNames.ToString() == string.Empty)
                {
                    // With no writable columns the insert falls back to DEFAULT VALUES, which lets
                    // SQL Server fill an identity key and column defaults.
                    adapter.InsertCommand.CommandText = string.Format("INSERT INTO {0} DEFAULT VALUES", strOwnerPrefix + tableName);
                }
                else
                {
                    adapter.InsertCommand.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES({2})",
                                                                       strOwnerPrefix + tableName,
                                                                       fieldNames.ToString(),
                                                                       paramNames);
                }

                // The delete targets rows by key only, with the join restrictions added for
                // non-link tables.
                adapter.DeleteCommand.CommandText = string.Format("DELETE FROM {0} WHERE {1}", strOwnerPrefix + tableName, strKeyFullParam);
            }
        }

        /// <summary>
        /// Finds the binding for a field that is linked across tables, trying both directions. For
        /// primary Person, foreign Card and column CardId, it first looks for "Card.CardId" in
        /// Person's bindings, and then for "Person.CardId" in Card's bindings. The return value is
        /// the binding's LinkName when it is linked to the template, or otherwise the
        /// "table.column" key that matched. The found binding is passed back through bindingInfo,
        /// and ProviderException is thrown when neither key exists.
        /// </summary>
        protected string BuildUpdateParameter(ProviderConfig baseConfig, string primaryTable, 
                                              string foreignTable, string foreignColumn, 
                                              ref BindingInfo bindingInfo)
        {
            string returnParam = null;
            
            string testFieldParameter = string.Format("{0}.{1}", foreignTable, foreignColumn);
            bool containsFieldParam = baseConfig.FolderLinkInfo[primaryTable].BindingInfo.ContainsKey(testFieldParameter);

            if (!containsFieldParam)
            {
                testFieldParameter = string.Format("{0}.{1}", primaryTable, foreignColumn);
                containsFieldParam = baseConfig.FolderLinkInfo[foreignTable].BindingInfo.ContainsKey(testFieldParameter);
            }
            else
            {
                // found the foreign key in the master table, so change foreignTable to the primaryTable name
                foreignTable = primaryTable;
            }

            if (containsFieldParam)
            {
                // foreignTable was switched to primaryTable when the first lookup hit, so this
                // reads from the same dictionary in which the key was found.
                bindingInfo = baseConfig.FolderLinkInfo[foreignTable].BindingInfo[testFieldParameter];

                if (bindingInfo.LinkedToTemplate)
                {
                    returnParam = bindingInfo.LinkName;
                }
                else
                {
                    returnParam = testFieldParameter;
                }
            }

            // Ideally this should never happen since all the tables should already be linked
            if (returnParam == null)
            {
                throw new ProviderException(string.Format("An error was found trying to build the Update query for the table {0}", primaryTable), null);
            }
            
            return returnParam;
        }
        
        /// <summary>
        /// Updates databse from a dataset supplied.
        /// </summary>
        /// <param name="data">Dataset containing data for an update operation.</param>
        /// <param name="transaction">Database transaction.</param>
        /// <param name="isKeyProvider">A value indicating whether the provider is a key provider or a card info provider.</param>
        protected override void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
            // Writes the DataSet's first table through every writable table adapter, one row at a
            // time, so each row can be checked, retried and given its new identity and image flags
            // individually. Key providers write Added and Deleted rows, and Modified rows only
            // when the update has a SET clause. Card providers follow the AllowInserts,
            // AllowDeletes and AllowModifies flags.
            try
            {
                // Declared outside the adapter loop, so once one adapter finds a writable field
                // the flag stays true for every later adapter.
                bool shouldUpdate = false;

                // store this provider's link name to use constantly in the loop below
                string AppField = m_linkFieldName;

                // loop through each of the Update commands we built (for multi-tables).
                foreach (KeyValuePair<string, DbDataAdapter> kvp in m_updateAdapters)
                {
                    // keep track of our current table
                    DbDataAdapter adapter = kvp.Value;

                    // only process tables that are not marked as "IsReadOnly".
                    if (Tables.ContainsKey(kvp.Key) && Tables[kvp.Key].IsReadOnly)
                    {
                        // Read-only tables are skipped, and the remaining adapters are still
                        // processed.
                        continue;
                    }

                    // check to see if the recordset has defined data that is not marked as ReadOnly.  If it does, then we need to perform an update.
                    // If all the data passed is ReadOnly (this occurs frequently with images and user/groups data) then we don't update the record.
                    if (CardRecordSet != null)
                    {
                        try
                        {
                            // A writable field defined in the record set and present in the select
                            // mappings is enough to require an update.
                            foreach (IDataFieldDefinition fd in CardRecordSet.CardRecordDefinition.FieldDefinitions)
                            {
                                if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(fd.Name))
                                {
                                    if (!fd.IsReadOnly)
                                    {
                                        shouldUpdate = true;
                                        break;
                                    }
                                }
                            }

                            // This return leaves Update completely, so no remaining adapter is
                            // processed when the record set has only read-only fields.
                            if (!shouldUpdate)
                            {
                                // there's nothing more to do for this adapter so we'll exit.
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while checking the field definitions is only written to
                            // the console; processing goes on as though an update is needed.
                            Console.WriteLine(ex.Message);
                        }
                    }

                    // Prepare the commands
                    PrepareCommand(data, adapter.UpdateCommand, transaction, true);   // Prepare update command.
                    // Only the update command is prepared with the final argument true; the insert
                    // and delete commands are prepared with false.
                    PrepareCommand(data, adapter.InsertCommand, transaction, false);  // Prepare insert command.
                    PrepareCommand(data, adapter.DeleteCommand, transaction, false);  // Prepare delete command.

                    // We do not want to accept changes in the Data Set until the update was successful.
                    adapter.AcceptChangesDuringUpdate = false;

                    // copy all the rows from the DataSet to an array.
                    DataRow[] temp = new DataRow[data.Tables[0].Rows.Count];
                    // The loop runs over a snapshot of the rows so that state changes made by the
                    // update and the retries do not disturb the enumeration.
                    data.Tables[0].Rows.CopyTo(temp, 0);

                    // loop through all the rows
                    foreach (DataRow eachRow in temp)
                    {
                        // get the row state.
                        DataRowState oldState = eachRow.RowState;
 
                        // set shouldWriteRow to false, then we'll walk through the decision tree below to see if we should write this row.
                        bool shouldWriteRow = false;
                        
                        // Rows that are Unchanged or Detached are never written, whichever kind of
                        // provider this is.
                        if (IsKeyProvider)	// if we are updating a key provider (persona)
                        {
                            switch (oldState)
                            {
                                // if the row is either added, deleted or it's modified and it has values
                                case DataRowState.Added:
                                case DataRowState.Deleted:
                                case DataRowState.Modified:
                                    // A modified row is written only when the update has a SET
                                    // clause, since an UPDATE without one has nothing to change.
                                    if (oldState == DataRowState.Modified)
                                    {
                                        if (m_updateCommandHasValues)
                                        {
                                            shouldWriteRow = true;
                                        }
                                    }
                                    else
                                    {
                                        shouldWriteRow = true;
                                    }
                                    break;
                            }
                        }
                        else	// if we are updating a card provider (recordset)
                        {
                            // For card providers every operation needs its Allow flag, and
                            // modified rows are never written when the key is auto-increment.
                            if (((oldState == DataRowState.Added) && this.AllowInserts) ||
                                ((oldState == DataRowState.Deleted) && this.AllowDeletes) ||
                                ((oldState == DataRowState.Modified) && this.AllowModifies && !KeyIsAutoIncrement))
                            {
                                shouldWriteRow = true;
                            }
                        }

                        if (shouldWriteRow)
                        {
                            // store whether the application link field is Null or not
                            bool linkIsNull = false;

                            object linkFieldData;
                            try
                            {
                                // Reading a column that is missing, or the current value of a
                                // Deleted row, throws; the empty catch then leaves linkIsNull
                                // false, so deleted rows count as having a key.
                                linkFieldData = eachRow[AppField];
                                if (linkFieldData == System.DBNull.Value)
                                {
                                    linkIsNull = true;
                                }
                                if (linkFieldData is string)
                                {
                                    if ((string)linkFieldData == string.Empty)
                                    {
                                        linkIsNull = true;
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // A key provider row with no key can only be written when the database
                            // generates the key, so it stops the whole update with
                            // ProviderNullKeyException.
                            if ((IsKeyProvider) && (linkIsNull) && (!KeyIsAutoIncrement))
                            {
                                // this is a critical error.  The linking key field is null, or empty.
                                // this problem is only prevented if the Key is auto-increment.
                                throw new ProviderNullKeyException("The key value is null, zero or empty.  The database action is canceled.", null);
                            }

                            // make an array that has this one row.
                            DataRow[] oneRow = new DataRow[] { eachRow };
                            try
                            {
                                // The Allow flags are checked a second time here, and card rows
                                // additionally need a non-empty link value before they are
                                // written.
                                if (IsKeyProvider)
                                {
                                    if ((!linkIsNull) || (KeyIsAutoIncrement))
                                    {
                                        // this does the update for the row
                                        adapter.Update(oneRow);

                                        // After a successful insert, an Added row that the adapter
                                        // left Unchanged is marked Added again so callers can
                                        // still tell it was new.
                                        if ((eachRow.RowState == DataRowState.Unchanged) && (oldState == DataRowState.Added))
                                        {
                                            eachRow.SetAdded();
                                        }
                                    }
                                }
                                else    // update a card provider
                                {
                                    if (((oldState == DataRowState.Added) && this.AllowInserts) ||
                                        ((oldState == DataRowState.Deleted) && this.AllowDeletes) ||
                                        ((oldState == DataRowState.Modified) && this.AllowModifies && !KeyIsAutoIncrement))
                                    {
                                        if (!linkIsNull)
                                        {
                                            adapter.Update(oneRow);
                                        }
                                    }
                                }

                                // get the identity of the just-added record
                                if (oldState == DataRowState.Added)
                                {
                                    if (!linkIsNull || KeyIsAutoIncrement)
                                    {
                                        try
                                        {
                                            // Reads @@IDENTITY through the adapter's select
                                            // command; a null or DBNull result, or any error,
                                            // leaves the row's link value untouched.
                                            object objNewID = GetCurrentAutoIncrementNumber(adapter, this.m_keyFieldName);
                                            
                                            // if there was a valid value returned, then set the id of the row to this value.
                                            if (objNewID != null && objNewID != System.DBNull.Value)
                                            {
                                                try
                                                {
                                                    // set the row's ID to the just-added ID
                                                    eachRow[m_linkFieldName] = objNewID;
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

                                // we must refresh the row's picture flags after an add or update is performed
                                if ((oldState == DataRowState.Added) || (oldState == DataRowState.Modified))
                                {
                                    if (!linkIsNull)
                                    {
                                        // A select-only adapter on the same connection is used to
                                        // check, for each image flag column, whether the stored
                                        // image is not null.
                                        DbDataAdapter imageFlagAdapter = BuildDataAdapter(adapter.UpdateCommand.Connection, AdapterType.atSelect);
                                        
                                        // Retrieve the link field for the row
                                        linkFieldData = eachRow[m_linkFieldName];
                                        // The link value is read after the identity write-back, so
                                        // a just-inserted row is looked up by its new key.
                                        AddWithValue(imageFlagAdapter.SelectCommand, "@LinkValue", linkFieldData);

                                        // Loop through all the columns in the table
                                        foreach (DataColumn eachColumn in data.Tables[0].Columns)
                                        {
                                            // If the field contains an image flag...
                                            if (eachColumn.ColumnName.Contains("_(Exists)"))
                                            {
                                                try
                                                {
                                                    // For each "_(Exists)" column, the image column
                                                    // named without that suffix is tested with "key =
                                                    // @LinkValue AND column IS NOT NULL" against m_from
                                                    // with its brackets stripped, and the flag is set to
                                                    // true when a row comes back. Errors are ignored, so
                                                    // a flag can be left unchanged.
                                                    DataTable dummyDataTable = new DataTable();

                                                    // remove the "_(Exists)" portion of the field name
                                                    string strCardField = RemoveImageExitsSuffix(eachColumn.ColumnName);

                                                    // get the card name to query the db
                                                    string strCardName = this.m_from.Replace("[", "").Replace("]", "");

                                                    // build a query that will check if the Image field is not null.
                                                    imageFlagAdapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE ({0} = @LinkValue) AND ({2} IS NOT NULL)", QuoteColumnName(this.m_keyFieldName), QuoteTableName(strCardName), QuoteColumnName(strCardField));

                                                    // execute the query and fill out a dummy table
                                                    imageFlagAdapter.Fill(dummyDataTable);
                                                    
                                                    // set the value of the image flag (If the dummy table has a row in it, it means that we found a record.)
                                                    eachRow[eachColumn] = (dummyDataTable.Rows.Count > 0);
                                                }
                                                catch
                                                {
                                                    // probably happened because the image flag field was not selected.
                                                }
                                            }

                                        }//end for each column
                                    }//end load image flags
                                }
                            }
                            catch (Exception e)
                            {
                                // Key provider failures are rethrown right away; card provider
                                // failures get one retry with the opposite operation.
                                if (IsKeyProvider)
                                {
                                    throw e;
                                }
                                else    // for card infos only
                                {
                                    // if the row could not be updated then we retry the opposite operation
                                    try
                                    {
                                        // A failed insert is retried as an update and a failed
                                        // update as an insert, and the row state is set back
                                        // afterwards. For a Deleted row, or when the needed Allow
                                        // flag is off or the link is empty, nothing is retried and
                                        // the original exception is not rethrown, so the loop goes
                                        // on with the next row.
                                        switch (oldState)
                                        {
                                            case DataRowState.Added:
                                                // AcceptChanges clears the Added state so
                                                // SetModified can be applied, which makes the
                                                // adapter issue its UPDATE for this row.
                                                if (!linkIsNull && this.AllowModifies)
                                                {
                                                    // clear the previous
                                                    eachRow.AcceptChanges();
                                                    eachRow.SetModified();
                                                    // retry the update
                                                    adapter.Update(oneRow);
                                                    // set Added
                                                    eachRow.SetAdded();
                                                }
                                                break;
                                            case DataRowState.Modified:
                                                // AcceptChanges clears the Modified state so
                                                // SetAdded can be applied, which makes the adapter
                                                // issue its INSERT instead.
                                                if (!linkIsNull && this.AllowInserts)
                                                {
                                                    // clear the previous
                                                    eachRow.AcceptChanges();
                                                    eachRow.SetAdded();
                                                    // retry this update
                                                    adapter.Update(oneRow);
                                                    // set to Modified
                                                    eachRow.SetModified();
                                                }
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        // we tried and were not able to update
                                        throw e;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // the default behavior is to throw the exception
                throw e;
            }
        }

        /// <summary>
        /// Builds paging select command.
        /// </summary>
        /// <param name="startIdx">Starting item position.</param>
        /// <param name="pageSize">Number of items in a page.</param>
        /// <param name="context">Query context.</param>
        /// <param name="keysOnly">Flag to indicate whether to retrieve only primary key fields.</param>
        /// <param name="includeImages">Flag to indicate whether to retrieve images.</param>
        /// <returns>SQL string.</returns>
        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, 
                                                                QueryContext context, 
                                                                bool keysOnly, bool includeImages)
        {
            // Builds one page of rows with three nested TOP queries. The inner query takes the
            // first startIdx+pageSize-1 rows in SortBy order, the middle query keeps the last
            // pageSize of them by reading in ReverseSort order, and the outer query puts them back
            // in CurrentSort order. For example, start 21 and size 10 give TOP 30, then the last
            // 10, which are rows 21 to 30. When the table has fewer rows the window shifts back:
            // with 25 rows the page holds rows 16 to 25.
            string strOwnerPrefix = null;
            if (!String.IsNullOrEmpty(this.Schema) && !m_from.Contains("].["))
            {
                strOwnerPrefix = "[" + Schema + "]." + m_from;
            }
            else
            {
                strOwnerPrefix = m_from;
            }

            // Without a context a new default context is used; when one is given it must be an
            // MsSqlQueryContext, because the cast otherwise yields null and FixFilterValues fails.
            MsSqlQueryContext mQC = new MsSqlQueryContext();
            if (context != null)
            {
                mQC = (context as MsSqlQueryContext);
                mQC.FixFilterValues();
            }

            // A negative start index is flipped to its absolute value, so -5 is treated as 5.
            if (startIdx < 0)
            {
                startIdx = -startIdx;
            }

#region CurrentSort ReverseSort SortByCode
            // Without sort criteria all three orderings fall back to the key field: ascending for
            // the inner and outer queries and descending for the reverse middle query, which keeps
            // the paging window consistent.
            string strCurrentSort = "";
            if (mQC.CurrentSort.Length > 0)
            {
                strCurrentSort = "ORDER BY " + mQC.CurrentSort;
            }
            else
            {
                // the default order is by the key field
                strCurrentSort = "ORDER BY " + QuoteColumnName(m_keyFieldName);
            }

            string strReverseSort = "";
            if (mQC.ReverseSort.Length > 0)
            {
                strReverseSort = "ORDER BY " + mQC.ReverseSort;
            }
            else
            {
                strReverseSort = "ORDER BY " + QuoteColumnName(m_keyFieldName) + " DESC";
            }

            string strSortField = "";
            if (mQC.SortBy.Length > 0)
            {
                strSortField = "ORDER BY " + mQC.SortBy;
            }
            else
            {
                strSortField = "ORDER BY " + QuoteColumnName(m_keyFieldName) + " ASC";
            }

#endregion

            // GROUP BY is put in front of the inner query's ORDER BY through placeholder {8},
            // ahead of {7}, so the clauses come out in valid T-SQL order.
            string strGroupBy = "";
            if(mQC.GroupBy.Length > 0)
            {
                strGroupBy = "GROUP BY " + mQC.GroupBy;
            }

            // The relationship joins in m_where are ANDed with the context filter; "AND " is
            // inserted only when both are present, and when both are empty the result is only
            // spaces, so no WHERE keyword is added.
            string strFilterBy = string.Format("{0} {1} {2}", m_where, ((m_where.Length > 0 && mQC.FilterBy.Trim().Length > 0) ? "AND " : ""), mQC.FilterBy);            
            
            // Placeholders: {0} outer fields, {1} page size, {2} inner TOP count, {3} inner field
            // list, {4} FROM list, {5} WHERE keyword or blank, {6} filter, {8} GROUP BY, {7} inner
            // order, {9} reverse order, {10} final order.
            string strOuterQueryFormat = "SELECT {0} FROM (SELECT TOP {1} * FROM (SELECT TOP {2} {3} FROM {4} {5} {6} {8} {7}) AS foo {9} ) AS bar {10}";
 
            string strSelectFields;

            // keysOnly returns only the key column from the outer query, and includeImages returns
            // every column of the inner query through "*".
            if (keysOnly)
            {
                // We are asking for only the key field
                strSelectFields = string.Format ("{0}", QuoteColumnName(m_keyFieldName));
            }
            else if (includeImages)
            {
                strSelectFields = "*";
            }
            else
            {
                // This list rebuilds the non-binary fields without the image-marker check; it only
                // names columns selected by the outer query, which must be present in the inner
                // list.
                StringBuilder sbSelectFields = new StringBuilder("", 1000);

                for (int i = 0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++)
                {
                    string strField = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn;
                    string strdsField = m_selectAdapter.TableMappings[0].ColumnMappings[i].DataSetColumn;

                    if (m_dbTypes[strdsField] != DbType.Binary)
                    {
                        sbSelectFields.AppendFormat("{0} {1}", ((sbSelectFields.Length > 0) ? "," : ""), QuoteColumnName(strField));
                    }
                }

                strSelectFields = sbSelectFields.ToString().Trim();
            }

            // includeImages only changes the inner field list, from m_select to
            // m_selectWithImages, so that binary columns are available to the outer "*".
            if (includeImages)
            {
                if (strFilterBy.Trim().Length > 0)
                {
                    return string.Format(strOuterQueryFormat, strSelectFields, pageSize, (startIdx + pageSize - 1), m_selectWithImages, strOwnerPrefix, " WHERE ", strFilterBy, strSortField, strGroupBy, strReverseSort, strCurrentSort);
                }
                else
                {
                    return string.Format(strOuterQueryFormat, strSelectFields, pageSize, (startIdx + pageSize - 1), m_selectWithImages, strOwnerPrefix, " ", strFilterBy, strSortField, strGroupBy, strReverseSort, strCurrentSort);
                }
            }
            else
            {
                if (strFilterBy.Trim().Length > 0)
                {
                    return string.Format(strOuterQueryFormat, strSelectFields, pageSize, (startIdx + pageSize - 1), m_select, strOwnerPrefix, " WHERE ", strFilterBy, strSortField, strGroupBy, strReverseSort, strCurrentSort);
                }
                else
                {
                    return string.Format(strOuterQueryFormat, strSelectFields, pageSize, (startIdx + pageSize - 1), m_select, strOwnerPrefix, " ", strFilterBy, strSortField, strGroupBy, strReverseSort, strCurrentSort);
                }
            }
        }

        /// <summary>
        /// Builds select command for photo existence.
        /// </summary>
        /// <param name="keyFieldName">key field to retrieve.</param>
        /// <param name="tableName">Table to select from.</param>
        /// <param name="imageFieldName">Image field to filter on.</param>
        /// <param name="context">Query context.</param>
        /// <param name="startIdx">Starting item position.</param>
        /// <param name="pageSize">Number of items in a page.</param>
        /// <param name="photoDoesNotExistQuery">Whether this is a photo does or does not exist query.</param>
        /// <returns>SQL string.</returns>
        protected override string BuildSelectCommandForPhotoExits(string keyFieldName, 
                                                                  string tableName, 
                                                                  string imageFieldName,
                                                                  QueryContext context, 
                                                                  long startIdx, 
                                                                  long pageSize,
                                                                  bool photoDoesNotExistQuery)
        {
            // Each dot-separated part of the table name is bracketed separately, so "dbo.Person"
            // becomes "[dbo].[Person]".
            string[] tables = tableName.Split('.');
            StringBuilder sbTableName = new StringBuilder();
            for (int i = 0; i < tables.Length; i++)
            {
                sbTableName.Append("[" + tables[i] + "]");
                if (i < tables.Length - 1)
                {
                    sbTableName.Append('.');
                }
            }

            // Returns the key column of every row whose image column is null, or not null when
            // photoDoesNotExistQuery is false; the context and paging arguments are not used.
            string strFrontQuery_Post = "SELECT " + this.QuoteColumnName(keyFieldName) + 
                                        " FROM " + sbTableName.ToString().Trim() +
                                        " WHERE " + this.QuoteColumnName(imageFieldName);
            
            string strBackQuery;
            if (photoDoesNotExistQuery)
            {
                strBackQuery = strFrontQuery_Post + " IS NULL";
            }
            else
            {
                strBackQuery = strFrontQuery_Post + " IS NOT NULL";
            }

            return (strBackQuery);
        }

        /// <summary>
        /// Builds count query with the supplied query context.
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <returns>SQL string.</returns>
        protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            // Uses the same schema prefix rule and the same join-plus-filter WHERE as the browsing
            // query, so the count matches the rows that browsing can page through.
            string strOwnerPrefix = null;
            if (!string.IsNullOrEmpty(Schema) && !m_from.Contains("].["))
            {
                strOwnerPrefix = "[" + Schema + "]." + m_from;
            }
            else
            {
                strOwnerPrefix = m_from;
            }

            // The context must be an MsSqlQueryContext; the cast otherwise yields null and
            // FixFilterValues fails.
            MsSqlQueryContext mQC = context as MsSqlQueryContext;
            mQC.FixFilterValues();

            string strFilterBy = string.Format("{0} {1} {2}", m_where, ((m_where.Length > 0 && mQC.FilterBy.Trim().Length > 0) ? "AND " : ""), mQC.FilterBy);

            if (strFilterBy.Trim().Length > 0)
            {
                return string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", strOwnerPrefix, strFilterBy);
            }
            else
            {
                return string.Format("SELECT COUNT(*) FROM {0}", strOwnerPrefix);
            }
        }
        
        protected override string BuildSelectIdentityCmd(string tableName)
        {
            string owner = "dbo";
            if (!m_identityDic.ContainsKey(tableName))
            {
                throw new ProviderException(String.Format("The table [{0}] does not contain an autoincrement column", tableName), null);
            }
            
            string identity = String.Format("[{0}].[{1}]", tableName, m_identityDic[tableName]);
            return String.Format("SELECT {0} FROM [{1}].[{2}] WHERE ({3} = @@IDENTITY)", identity, owner, tableName, identity);
        }

        /// <summary>
        /// Overwrites the adapter's select command text, so that command can no longer be used for
        /// its earlier query; seqColumnName is not used.
        /// </summary>
        protected override object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqColumnName)
        {
            DbCommand cmd = adapter.SelectCommand;
            // @@IDENTITY returns the last identity value created on the connection in any scope,
            // and NULL when none has been created, which Update treats as no new key.
            cmd.CommandText = "SELECT @@IDENTITY";
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// UpdateHandler runs after each row the adapter sends and leaves that row in the Modified
        /// state.
        /// </summary>
        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
            (adapter as SqlDataAdapter).RowUpdated += new SqlRowUpdatedEventHandler(UpdateHandler);
        }
        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
            SqlDataAdapter da = adapter as SqlDataAdapter;
            // FirstReturnedRecord copies the first row returned by the insert statement back into
            // the DataRow, and InsertHandler then leaves the row in the Added state.
            da.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            da.RowUpdated += new SqlRowUpdatedEventHandler(InsertHandler);
        }

        /// <summary>
        /// Drops any existing table of that name under dbo, creates it from the record definition's
        /// fields, and then registers a provider link on linkingInfo. The link has the connection
        /// string and one data link per field, built from the schema read back from the new table.
        /// The tableSchema argument is not used, so the table always goes under dbo.
        /// </summary>
        protected override void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, 
                                                string tableName, string keyColumnName,
                                                string tableSchema)
        {
            StringBuilder sb = new StringBuilder(1000);

            foreach (IDataFieldDefinition fd in linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                // The column name comes from CreateDbColumnName, and the same call is repeated in
                // the link loop below so that the DDL and the registered item references agree.
                string columnName = CreateDbColumnName(fd.Name);
                
                if (sb.Length > 0)
                {
                    sb.Append(String.Format(", [{0}]", columnName));
                }
                else
                {
                    sb.Append(String.Format("[{0}]", columnName));
                }

                // Each column becomes "[Name] [type]", plus "(size)" for strings with a positive
                // size, then an optional IDENTITY, then the key or UNIQUE constraint.
                sb.Append(String.Format(" [{0}]", TypeConverters.DbTypeToSqlStr(fd.PreferredDBType)));

                // if it's a data type string, add the "size"
                if (fd.DataType == typeof(String) && fd.Size > 0)
                {
                    sb.Append(String.Format("({0})", fd.Size));
                }

                if (fd is IAutoIncDataFieldDef)
                {
                    if ((fd as IAutoIncDataFieldDef).AutoIncrement)
                    {
                        IAutoIncDataFieldDef aiFD = (fd as IAutoIncDataFieldDef);

                        // A seed or step of zero is replaced by 1, so seed 0 and step 5 give
                        // "IDENTITY (1, 5)".
                        long seed = aiFD.AutoIncrementSeed;
                        long step = aiFD.AutoIncrementStep;
                        if (seed == 0) seed = 1;
                        if (step == 0) step = 1;
                        sb.Append(String.Format(" IDENTITY ({0}, {1})", seed, step));
                    }
                }

                // The key field gets PRIMARY KEY NOT NULL, which is already unique, so UNIQUE is
                // added only to non-key fields that disallow duplicates.
                if (linkingInfo.CardRecordDefinition.KeyField == fd)
                {
                    sb.Append(" PRIMARY KEY NOT NULL");
                }
                else if (!fd.AllowDuplicates)
                {
                    sb.Append(" UNIQUE");
                }
            }

            // the table is always created under the dbo schema
            string owner = "dbo";

            // The existence check reads dbo.sysobjects and tests IsUserTable, so only a user table
            // with that name is dropped, together with its data, before the new one is created.
            string strDropTableCmdPattern = "IF EXISTS(SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[{0}].[{1}]') AND OBJECTPROPERTY(id, N'IsUserTable')=1) DROP TABLE [{0}].[{1}];";
            string strDropTableCmd = String.Format(strDropTableCmdPattern, owner, tableName);

            string strCreateTableCmdPattern = "CREATE TABLE [{0}].[{1}] ({2}) ON [PRIMARY]";
            string strCreateTableCmd = String.Format(strCreateTableCmdPattern, owner, tableName,
                                                      sb.ToString());

            // The drop and the create run as a single batch through one command.
            SqlCommand cmd = new SqlCommand(strDropTableCmd + strCreateTableCmd, connection as SqlConnection);
            cmd.ExecuteNonQuery();

            // The link is added to linkingInfo before the field links are filled, so a schema
            // lookup failure below leaves a partly filled link in place.
            ProviderLinkInfo pli = new ProviderLinkInfo(MSSQL_PROVIDER, new ProviderInfo(typeof(MsSqlProvider)));
            pli.ProviderConnString = connection.ConnectionString;
            linkingInfo.ProviderLinks.Add(pli);

            foreach (IDataFieldDefinition fd in linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                string columnName = CreateDbColumnName(fd.Name);
                string[] itemRef = new string[] { MSSQL_PROVIDER, tableName, columnName };
                // The column schema is read back from the database; a column that cannot be found
                // throws and stops the registration.
                DataFieldSchema dfs = new MsSqlTableSchema().GetItemSchema(connection, tableName, columnName, owner);

                if (dfs == null)
                {
                    throw new Exception(String.Format("The data schema information for {0}.{1}.{2} could not be found in the database", owner, tableName, columnName));
                }

                pli.DataLinks.Add(new DataLinkInfo(fd.Name, itemRef, dfs));
            }
        }
        /// <summary>
        /// Drops the dbo table of that name directly, without an existence check, so a missing
        /// table makes ExecuteNonQuery throw.
        /// </summary>
        protected override void RemoveCardTable(DbConnection connection, string tableName)
        {
            string owner = "dbo";
            string cmd = String.Format("DROP TABLE [{0}].[{1}]", owner, tableName);

            SqlCommand dbOper = new SqlCommand(cmd, connection as SqlConnection);
            dbOper.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds one column to a dbo table using the same type, size, IDENTITY and UNIQUE rules as
        /// CreateCardTable, then writes the field's default value into the existing rows, where the
        /// new column starts out as NULL.
        /// </summary>
        protected override void AddCardTableColumn(DbConnection connection,
                                                   string tableName, IDataFieldDefinition fieldDefinition)
        {
            string owner = "dbo";
            string sql = string.Format("ALTER TABLE [{0}].[{1}] ADD {2}", owner, tableName, QuoteColumnName(fieldDefinition.Name));

            // The column name is quoted by QuoteColumnName here, whereas CreateCardTable brackets
            // the CreateDbColumnName result.
            sql += string.Format(" {0}", TypeConverters.DbTypeToSqlStr(fieldDefinition.PreferredDBType));

            // if it's a data type string, add the "size"
            if (fieldDefinition.DataType == typeof(String) && fieldDefinition.Size > 0)
            {
                sql += String.Format("({0})", fieldDefinition.Size);
            }

            if (fieldDefinition is IAutoIncDataFieldDef)
            {
                if ((fieldDefinition as IAutoIncDataFieldDef).AutoIncrement)
                {
                    IAutoIncDataFieldDef aiFD = (fieldDefinition as IAutoIncDataFieldDef);

                    // A seed or step of zero is replaced by 1, as in CreateCardTable.
                    long seed = aiFD.AutoIncrementSeed;
                    long step = aiFD.AutoIncrementStep;
                    if (seed == 0) seed = 1;
                    if (step == 0) step = 1;
                    sql += String.Format(" IDENTITY ({0}, {1})", seed, step);
                }
            }

            if (!fieldDefinition.AllowDuplicates)
            {
                sql += " UNIQUE";
            }

            SqlCommand cmd = new SqlCommand(sql, connection as SqlConnection);
            cmd.ExecuteNonQuery();

            // Only string, long, bool and DateTime fields, together with their nullable forms, get
            // a default written; other types are left NULL.
            string defaultValueUpdateSql = string.Empty;
            bool applyDefValUpdate = false;

            // apply the default value to the existing rows of the new column
            if (fieldDefinition.DataType == typeof(string))
            {
                if (fieldDefinition.DefaultValue != null)
                {
                    defaultValueUpdateSql = string.Format("UPDATE  [{0}].[{1}] SET {2} = @DefaultValue",
                                                 owner, tableName,
                                                 QuoteColumnName(fieldDefinition.Name));
                    applyDefValUpdate = true;
                }
            }
            else if ((fieldDefinition.DataType == typeof(long)) ||
                     fieldDefinition.DataType == typeof(Nullable<long>))
            {
                // A long default is written into the SQL text as its string form, for example 5
                // gives "SET [col] = 5".
                if (fieldDefinition.DefaultValue != null)
                {
                    defaultValueUpdateSql = string.Format("UPDATE [{0}].[{1}] SET {2} = {3}",
                                                 owner, tableName,
                                                 QuoteColumnName(fieldDefinition.Name),
                                                 fieldDefinition.DefaultValue);
                    applyDefValUpdate = true;
                }
            }
            else if ((fieldDefinition.DataType == typeof(bool)) ||
                     (fieldDefinition.DataType == typeof(Nullable<bool>)))
            {
                if (fieldDefinition.DefaultValue != null)
                {
                    // A bool default is written as a bit literal, 1 or 0; the cast requires
                    // DefaultValue to hold a bool.
                    string defaultValBit = (((bool)fieldDefinition.DefaultValue) ? "1" : "0");
                        defaultValueUpdateSql = string.Format("UPDATE [{0}].[{1}] SET {2} = {3}",
                                                 owner, tableName,
                                                 QuoteColumnName(fieldDefinition.Name),
                                                 defaultValBit);
                    applyDefValUpdate = true;
                }
            }
            else if ((fieldDefinition.DataType == typeof(DateTime)) ||
                     (fieldDefinition.DataType == typeof(Nullable<DateTime>)))
            {
                // DateTime.MinValue counts as no default, and a DateTime default is sent through
                // @DefaultValue rather than written into the SQL text.
                if (fieldDefinition.DefaultValue != null && (DateTime)fieldDefinition.DefaultValue != DateTime.MinValue)
                {
                    defaultValueUpdateSql = string.Format("UPDATE [{0}].[{1}] SET {2} = @DefaultValue",
                                                 owner, tableName,
                                                 QuoteColumnName(fieldDefinition.Name));
                    applyDefValUpdate = true;
                }
            }

            // The @DefaultValue parameter is always added, but only the string and DateTime
            // statements refer to it.
            if (applyDefValUpdate)
            {
                cmd = new SqlCommand(defaultValueUpdateSql, connection as SqlConnection);
                cmd.Parameters.AddWithValue("@DefaultValue", fieldDefinition.DefaultValue);
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Drops the named dbo column with the name bracketed as given; the statement fails on a
        /// column that has constraints.
        /// </summary>
        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName)
        {
            string owner = "dbo";
            string sql = String.Format("ALTER TABLE [{0}].[{1}] DROP COLUMN [{2}]", owner, tableName, columnName);

            SqlCommand cmd = new SqlCommand(sql, connection as SqlConnection);
            cmd.ExecuteNonQuery();
        }

        protected override void ModifyCardTableColumn(DbConnection connection, string tableName,
                                                      IDataFieldDefinition oldFieldDefinition,
                                                      IDataFieldDefinition newFieldDefinition)
        {
        }
        /// <summary>
        /// Reports whether a one-row select on the dbo table succeeds; any failure, not only a
        /// missing table, yields false.
        /// </summary>
        protected override bool CardTableExists(DbConnection connection, string tableName)
        {
            string owner = "dbo";
            
            try
            {

                // ExecuteNonQuery still runs the SELECT, which is enough to find out whether the
                // object can be read.
                SqlCommand cmd = new SqlCommand(String.Format("SELECT TOP 1 * FROM [{0}].[{1}]", owner, tableName),
                                                connection as SqlConnection);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
            }

            return false;
        }
        /// <summary>
        /// Same approach as CardTableExists, selecting only the named column, so a missing table
        /// and a missing column both give false.
        /// </summary>
        protected override bool CardTableColumnExists(DbConnection connection, string tableName, string columnName)
        {
            string owner = "dbo";

            try
            {
                SqlCommand cmd = new SqlCommand(String.Format("SELECT TOP 1 [{0}] FROM [{1}].[{2}]",
                                                              columnName, owner, tableName),
                                                connection as SqlConnection);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles RowUpdated event
        /// </summary>
        /// <param name="adapter">Data adapter</param>
        /// <param name="e">SqlRowUpdatedEventArgs argument</param>
        private void InsertHandler(object adapter, SqlRowUpdatedEventArgs e)
        {
            // SkipCurrentRow stops the adapter's own post-update handling of the row, and the row
            // is then reset so its current values become originals while it stays Added. The
            // handler does not check e.StatementType, so it acts on every row the adapter reports.
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetAdded();
        }

        /// <summary>
        /// Handles RowUpdated event
        /// </summary>
        /// <param name="adapter">Data adapter</param>
        /// <param name="e">SqlRowUpdatedEventArgs argument</param>
        private void UpdateHandler(object adapter, SqlRowUpdatedEventArgs e)
        {
            // Same pattern as InsertHandler, leaving the row Modified with its current values
            // accepted as originals, whatever statement produced the event.
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetModified();
        }

        #endregion
	}
}
