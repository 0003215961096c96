/*
 * Builds and runs the Oracle-specific SQL for a provider adapter: paged and counted SELECTs,
 * identity-returning inserts, and DDL that creates, alters, probes and drops card tables along
 * with their sequences and triggers. Query methods combine the shared base fields m_where, m_from,
 * m_select and the table mappings of m_selectAdapter with filter, sort and group text taken from
 * an OracleQueryContext. Insert goes through the tables in m_sortedTables order and relies on
 * InsertHandler, registered through AddRowInsertEventHandler, to keep rows in the Added state
 * between tables. CreateCardTable names each sequence and trigger with a two-digit suffix, and
 * RemoveCardTable probes that same pattern to find what to drop. Auto-increment values are read
 * through sequence CURRVAL, using a column-to-sequence map loaded once per instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Data.OracleClient;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Oracle implementation of the BaseAdapter hooks, built on the System.Data.OracleClient types.
    /// </summary>
    internal class OracleAdapter : BaseAdapter
    {
        /// <summary>
        /// Provider key recorded in the ProviderLinkInfo and in every DataLinkInfo that
        /// CreateCardTable adds.
        /// </summary>
        const string ORACLE_PROVIDER = "OraOLEDB.Oracle";
        //Stores the name of the sequence used for autonumeric columns
        protected Dictionary<string, string> m_autoSeqInfo = null;

        #region BaseDataSource Overrides
        /// <summary>
        /// Identifiers are wrapped in double quotes on both sides, for example "Name".
        /// </summary>
        protected override char[] QuoteChar => new char[] { '\"', '\"' };

		/// <summary>
		/// Creates an adapter with all four commands bound to the connection and their text left
		/// empty; callers fill in the SQL later.
		/// </summary>
		protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            return new OracleDataAdapter
            {
                SelectCommand = new OracleCommand("", connection as OracleConnection),
                InsertCommand = new OracleCommand("", connection as OracleConnection),
                UpdateCommand = new OracleCommand("", connection as OracleConnection),
                DeleteCommand = new OracleCommand("", connection as OracleConnection)
            };
        }

        /// <summary>
        /// Creates an adapter with only the command for the requested operation; the other three
        /// command properties stay null.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType)
        {
            OracleDataAdapter dataAdapter = new OracleDataAdapter();

            switch (adapterType)
            {
                case AdapterType.SELECT:
                    dataAdapter.SelectCommand = new OracleCommand("", connection as OracleConnection);
                    break;
                case AdapterType.INSERT:
                    dataAdapter.InsertCommand = new OracleCommand("", connection as OracleConnection);
                    break;
                case AdapterType.UPDATE:
                    dataAdapter.UpdateCommand = new OracleCommand("", connection as OracleConnection);
                    break;
                case AdapterType.DELETE:
                    dataAdapter.DeleteCommand = new OracleCommand("", connection as OracleConnection);
                    break;
            }

            return dataAdapter;
        }

        /// <summary>
        /// Maps the generic DbType to the matching OracleType through OracleDBTypeConverter.
        /// </summary>
        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            return new OracleParameter(name, OracleDBTypeConverter.DbTypeToOracleDbType(dbType));
        }

        /// <summary>
        /// Turns the context's sort criteria into an ORDER BY list of quoted source column names,
        /// for example ' "LAST_NAME" ASC, "ID" DESC' (the direction text is whatever crit.Direction
        /// formats to).
        /// </summary>
        protected override void BuildSortingForBrowsing(QueryContext context)
        {
            OracleQueryContext oracleCtx = context as OracleQueryContext;
            oracleCtx.FixFilterValues();

            StringBuilder fieldList = new StringBuilder("", 255);

            // SortBy is rebuilt only when the sorting changed; otherwise the earlier value stays
            // in the context.
            if (oracleCtx.SortingHasChanged)
            {
                DataTableMapping tableMapping = m_selectAdapter.TableMappings[0];

                for (int i = 0; i < oracleCtx.SortingItems.Count; i++)
                {
                    SortCriteria crit = oracleCtx.SortingItems[i];

                    // Criteria are given as DataSet column names and are mapped back to database
                    // source columns; a criterion whose field has no mapping is skipped.
                    int j = tableMapping.ColumnMappings.IndexOfDataSetColumn(crit.Field);

                    if (j >= 0)
                    {
                        // Only entries after the first get a leading comma.
                        string separator = (fieldList.Length > 0 ? "," : "");
                        string fieldName = tableMapping.ColumnMappings[j].SourceColumn;

                        fieldList.AppendFormat("{0} {1} {2}", separator, QuoteColumnName(fieldName), crit.Direction);
                    }
                }

                oracleCtx.SortBy = fieldList.ToString();
            }
        }

        protected override void AddWithValue(DbCommand command, string paramName, object paramValue)
        {
            (command as OracleCommand).Parameters.AddWithValue(paramName, paramValue);
        }

        /// <summary>
        /// Builds a paged query from three nested SELECTs: the inner one filters, groups and sorts,
        /// the middle one numbers the sorted rows with rownum as r, and the outer one keeps rows r
        /// from startIdx to startIdx+pageSize-1. For example, startIdx 11 and pageSize 10 give
        /// 'WHERE r BETWEEN 11 AND 20'.
        /// </summary>
        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages)
        {
            // With no context, a fresh OracleQueryContext is used, so the default sort and no
            // filter apply.
            OracleQueryContext oracleCtx = new OracleQueryContext();

            if (context != null)
            {
                oracleCtx = context as OracleQueryContext;
                oracleCtx.FixFilterValues();
            }

            // A negative start index is turned positive, so -11 pages the same way as 11.
            if (startIdx < 0)
                startIdx = -startIdx;

            //Builds the statement components
            string orderByClause = "";

            // Without an explicit sort, rows are ordered by the key field, which keeps the rownum
            // paging stable.
            if (oracleCtx.SortBy.Length > 0)
                orderByClause = "ORDER BY " + oracleCtx.SortBy;
            else
                orderByClause = "ORDER BY " + QuoteColumnName(m_keyFieldName);

            string groupByClause = "";

            if (oracleCtx.GroupBy.Length > 0)
                groupByClause = "GROUP BY " + oracleCtx.GroupBy;

            // m_where and the filter are joined with AND only when both are not empty; the
            // result may be whitespace only, which the Trim checks below rely on.
            string whereClause = string.Format("{0} {1} {2}", m_where, m_where.Length > 0 && !string.IsNullOrWhiteSpace(oracleCtx.FilterBy) ? "AND " : "", oracleCtx.FilterBy);
            // Row numbers start at 1, so the first page is startIdx 1.
            string whereBrowse = string.Format("WHERE r BETWEEN {0} AND {1}", startIdx, startIdx + pageSize - 1);
            // Placeholders {6} (GROUP BY) and {5} (ORDER BY) are placed in that order so GROUP BY
            // comes before ORDER BY in the SQL; {3} is either ' WHERE ' or a blank.
            string mask = "SELECT {0} FROM(SELECT t.*, rownum as r FROM(SELECT {1} FROM {2} {3} {4} {6} {5}) t) {7}";

            //List of fields
            string fieldList;

            // The outer list picks the key column only, all columns, or every mapped non-binary
            // column, depending on keysOnly and includeImages.
            if (keysOnly)
            {
                fieldList = string.Format("{0}", QuoteColumnName(m_keyFieldName));
            }
            else
            {
                if (includeImages)
                {
                    fieldList = "*";
                }
                else
                {
                    StringBuilder sb = new StringBuilder(null, 1000);

                    //Loops over the datatable columns. Imagecolumns are not partof this loop
                    for (int i = 0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++)
                    {
                        string sourceField = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn;
                        string dataSetField = m_selectAdapter.TableMappings[0].ColumnMappings[i].DataSetColumn;

                        // Columns whose DbType is Binary are left out, so image data is not
                        // fetched when includeImages is false.
                        if (m_dbTypes[dataSetField] != DbType.Binary)
                            sb.AppendFormat("{0} {1}", sb.Length > 0 ? "," : "", QuoteColumnName(sourceField));
                    }

                    fieldList = sb.ToString().Trim();
                }
            }

            if (includeImages)
            {
                // For example, empty m_where and empty FilterBy give a whitespace-only
                // whereClause, so no WHERE keyword is emitted.
                if (whereClause.Trim().Length > 0)
                    return string.Format(mask, fieldList, m_selectWithImages, QuoteTableName(m_from), " WHERE ", whereClause, orderByClause, groupByClause, whereBrowse);
                else
                    return string.Format(mask, fieldList, m_selectWithImages, QuoteTableName(m_from), " ", whereClause, orderByClause, groupByClause, whereBrowse);
            }
            else
            {
                if (whereClause.Trim().Length > 0)
                    return string.Format(mask, fieldList, m_select, QuoteTableName(m_from), " WHERE ", whereClause, orderByClause, groupByClause, whereBrowse);
                else
                    return string.Format(mask, fieldList, m_select, QuoteTableName(m_from), " ", whereClause, orderByClause, groupByClause, whereBrowse);
            }
        }

		/// <summary>
		/// Counts the rows matched by m_where plus the context filter. It uses the same combination
		/// as browsing but no grouping or sorting; 'A=1' and 'B=2' give 'WHERE A=1 AND  B=2'.
		/// </summary>
		protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            OracleQueryContext oracleCtx = context as OracleQueryContext;
            oracleCtx.FixFilterValues();

            string whereClause = string.Format("{0} {1} {2}", m_where, m_where.Length > 0 && !string.IsNullOrWhiteSpace(oracleCtx.FilterBy) ? "AND " : "", oracleCtx.FilterBy);

            if (whereClause.Trim().Length > 0)
                return string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", QuoteTableName(m_from), whereClause);
            else
                return string.Format("SELECT COUNT(*) FROM {0}", QuoteTableName(m_from));
        }

        /// <summary>
        /// Builds the RETURNING clause for the table's registered identity column; for table T with
        /// column ID it yields ' RETURNING T.ID INTO :ret_val'. Tables missing from m_identityDic
        /// throw a ProviderException.
        /// </summary>
        protected override string BuildSelectIdentityCmd(string tableName)
        {
            if (!m_identityDic.ContainsKey(tableName))
                throw new ProviderException(string.Format("The table [{0}] does not contain an autoincrement column", tableName), null);

            string colName = string.Format("{0}.{1}", tableName, m_identityDic[tableName]);
            // The generated value is returned through the :ret_val output bound in Insert, where
            // this clause is appended to the InsertCommand text.
            return string.Format(" RETURNING {0} INTO :ret_val", colName);
        }

        /// <summary>
        /// Returns the current value of the sequence behind a column, or null when no sequence info
        /// exists or when any step fails. Failures include an unknown column, or a CURRVAL read
        /// before the sequence has produced a value in the session.
        /// </summary>
        protected override object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqColumnName)
        {
            try
            {
                //Initalizes the table schema only once
                if (m_autoSeqInfo == null)
                    m_autoSeqInfo = new OracleTableSchema(adapter.SelectCommand.Connection, m_from.Replace("\"", "")).GetAutoSeqInfo();

                //If there is no autosequence info the exits
                if (m_autoSeqInfo == null)
                    return null;

                //obtains the sequence name from the seqColumnName
                string seqName = m_autoSeqInfo[seqColumnName.ToUpper()];

                // The adapter's SelectCommand is reused, and its CommandText keeps the CURRVAL
                // query after this call returns.
                DbCommand cmd = adapter.SelectCommand;
                cmd.CommandText = string.Format("SELECT \"{0}\".CURRVAL FROM DUAL", seqName);

                return cmd.ExecuteScalar();
            }
            catch (Exception)
            {
                return null;
            }
        }

		/// <summary>
		/// Inserts the first DataTable's rows once per table in m_sortedTables that has an update
		/// adapter, then accepts all changes at the end. Identity tables are inserted directly so
		/// that the generated key can be read back.
		/// </summary>
		protected override void Insert(DataSet data, DbTransaction transaction)
        {
            for (int i = 0; i < m_sortedTables.Count; i++)
            {
                if (m_updateAdapters.TryGetValue(m_sortedTables[i], out DbDataAdapter adapter))
                {
                    PrepareCommand(data, adapter.InsertCommand, transaction, false);

                    //The OracleDataAdapter does not update the record after inserting it
                    //but it updates the first record retrieved when SelectCommand is executed
                    AddRowInsertEventHandler(adapter);

                    // For identity tables the insert runs once through ExecuteNonQuery. The key
                    // arrives in :ret_val typed after the link field, and is then written to the
                    // link field of the first row.
                    if (IsIdentity(m_sortedTables[i]))
                    {
                        // The return parameter needs the link field's DbType, so a missing type
                        // stops the insert with a ProviderException.
                        if (!m_dbTypes.TryGetValue(m_linkFieldName, out DbType linkType))
                            throw new ProviderException(string.Format("The DbType of the field {0} was not found", m_linkFieldName), null);

                        OracleParameter retParam = new OracleParameter(":ret_val", OracleDBTypeConverter.DbTypeToOracleDbType(linkType));
                        retParam.Direction = ParameterDirection.ReturnValue;

                        string insertText = adapter.InsertCommand.CommandText;
                        adapter.InsertCommand.Parameters.Add(retParam);
                        // The insert runs directly rather than through adapter.Update, with the
                        // RETURNING clause appended to the InsertCommand text for this call only,
                        // and :ret_val is read after it executes.
                        adapter.InsertCommand.CommandText += BuildSelectIdentityCmd(m_sortedTables[i]);

                        try
                        {
                            adapter.InsertCommand.ExecuteNonQuery();
                        }
                        finally
                        {
                            // The original text and parameter list are restored in the finally
                            // block, even when the insert fails, so the adapter's InsertCommand
                            // can be reused.
                            adapter.InsertCommand.CommandText = insertText;
                            adapter.InsertCommand.Parameters.Remove(retParam);
                        }

                        object selVal = retParam.Value;

                        // Only the generated key from the first sorted table is copied back into
                        // the row. Keys from later identity tables are read but not stored.
                        if (i == 0)
                            data.Tables[0].Rows[0][m_linkFieldName] = selVal;
                    }
                    else
                    {
                        // Non-identity tables insert through the adapter, which raises RowUpdated
                        // for each row so InsertHandler can run.
                        adapter.Update(data.Tables[0]);
                    }
				
					// Runs after each table's insert, so auto-number values are filled before the
					// next table is processed.
					FillAutoNumbers(data, adapter, transaction);
                }
            }

			// Changes are accepted.
			data.AcceptChanges();
		}

		/// <summary>
		/// Hooks UpdateHandler so updated rows stay Modified across several adapters.
		/// </summary>
		protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
            (adapter as OracleDataAdapter).RowUpdated += new OracleRowUpdatedEventHandler(UpdateHandler);
        }

        /// <summary>
        /// With FirstReturnedRecord, the values in the first record the insert command returns are
        /// copied back into the DataRow; InsertHandler then resets the row state.
        /// </summary>
        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
            OracleDataAdapter da = adapter as OracleDataAdapter;
            da.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            da.RowUpdated += new OracleRowUpdatedEventHandler(InsertHandler);
        }

        /// <summary>
        /// Prefixes parameter names with ':' and replaces spaces with _SPACE_, so 'first name'
        /// becomes ':first_SPACE_name'.
        /// </summary>
        protected override string QuoteParameter(string parameterName) {
			if (parameterName.Contains(" "))
				parameterName = parameterName.Replace(" ", "_SPACE_");
			return ":" + parameterName;
		}

		/// <summary>
		/// Creates the card table from the record definition, adds a sequence and a BEFORE INSERT
		/// trigger for each auto-increment field, and registers an Oracle provider link with one
		/// data link per field. Each data link's schema is read back from the new table.
		/// </summary>
		protected override void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, string tableName, string keyColumnName, string tableSchema)
        {
            List<IAutoIncDataFieldDef> autoIncrementCols = new List<IAutoIncDataFieldDef>();
            StringBuilder createStatement = new StringBuilder(1000);

            // Creates the statement for creating the Card Table
            foreach (IDataFieldDefinition fldDef in linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                // Column names come from CreateDbColumnName, and the same conversion is used again
                // when the data links are built.
                string fieldName = this.CreateDbColumnName(fldDef.Name);

                // A comma goes before every column definition except the first.
                if (createStatement.Length > 0)
                    createStatement.Append(string.Format(", {0}", QuoteColumnName(fieldName)));
                else
                    createStatement.Append(string.Format("{0}", QuoteColumnName(fieldName)));

                createStatement.Append(string.Format(" {0}", OracleDBTypeConverter.DbTypeToSqlStr(fldDef.PreferredDBType)));
                
                // Only string fields with a positive size get a length, for example '"Name" <type>
                // (50) NOT NULL UNIQUE'.
                if (fldDef.DataType == typeof(string) && fldDef.Size > 0)
                    createStatement.Append(string.Format(" ({0})", fldDef.Size));

                if (fldDef is IAutoIncDataFieldDef && (fldDef as IAutoIncDataFieldDef).AutoIncrement)
                    autoIncrementCols.Add(fldDef as IAutoIncDataFieldDef);

                // The column whose field name matches the record's key field becomes the primary
                // key.
                if (linkingInfo.CardRecordDefinition.KeyField.Name == fldDef.Name)
                    createStatement.Append(" PRIMARY KEY");

                if (fldDef.AllowNull)
                    createStatement.Append(" NULL");
                else
                    createStatement.Append(" NOT NULL");

                if (!fldDef.AllowDuplicates)
                    createStatement.Append(" UNIQUE");
            }

            // Replace the "tbl_" string in the tableName
            tableName = tableName.Replace("tbl_", "t");
            //Remove "-" from table names
            tableName = tableName.Replace("-", "");

            //Create the new table
            OracleCommand sqlCreateCmd = new OracleCommand(string.Format("CREATE TABLE {0} ({1})", QuoteTableName(tableName), createStatement.ToString()), connection as OracleConnection);
            // The table name has been shortened at this point, for example 'tbl_Cards-01' becomes
            // 'tCards01', and that shortened name is also used for the sequences, triggers and
            // data links.
            sqlCreateCmd.ExecuteNonQuery();

            //Searches for columns with Autoincrement flag
            //Creates builtin sequence objects and triggers for the autoincrement columns
            for (int i = 0; i < autoIncrementCols.Count; i++)
            {
                // The suffix is at least two digits: index 0 gives 'tCards01_SEQ00' and
                // 'tCards01_TRG00', and index 7 gives '_SEQ07'. RemoveCardTable looks for this
                // same pattern.
                string seqID = string.Format("{0:00}", i);
                string seqName = tableName + "_SEQ";
                string trigName = tableName + "_TRG";
                seqName += seqID;
                trigName += seqID;
                IAutoIncDataFieldDef autoIncFieldDef = autoIncrementCols[i];

                //Builds the sequence command
                sqlCreateCmd.CommandText = string.Format("CREATE SEQUENCE {0} START WITH {1} INCREMENT BY {2} NOMAXVALUE", QuoteColumnName(seqName),
                    autoIncFieldDef.AutoIncrementSeed, autoIncFieldDef.AutoIncrementStep);
                // The sequence starts at the field's seed and steps by its increment, with no
                // upper limit.
                sqlCreateCmd.ExecuteNonQuery();

                //Builds the trigger command
                sqlCreateCmd.CommandText = string.Format("CREATE TRIGGER {0} BEFORE INSERT ON {1} FOR EACH ROW BEGIN " +
                    "SELECT {2}.NEXTVAL INTO :NEW.{3} FROM DUAL; END;", QuoteColumnName(trigName), QuoteTableName(tableName), QuoteColumnName(seqName), QuoteColumnName(autoIncFieldDef.Name));
                // The trigger fills the column from the sequence's NEXTVAL on every inserted row,
                // so inserts do not need to supply it.
                sqlCreateCmd.ExecuteNonQuery();
            }

            // Adds the information about the new Oracle database to the existing link
            ProviderLinkInfo provLink = new ProviderLinkInfo(ORACLE_PROVIDER, new ProviderInfo(typeof(OracleProvider)));
            // The link stores the connection string of the connection the table was created on.
            provLink.ProviderConnString = connection.ConnectionString;
            linkingInfo.ProviderLinks.Add(provLink);

            // Fills the DataLinks collections
            foreach (IDataFieldDefinition fld in linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                string fieldName = this.CreateDbColumnName(fld.Name);
                string[] link = new string[] { ORACLE_PROVIDER, tableName, fieldName };

                DataFieldSchema fldSchema = new OracleTableSchema().GetItemSchema(connection, tableName, fieldName, tableSchema);

                // A field whose schema cannot be read back from the new table stops the linking
                // with an exception, after the table and sequences already exist.
                if (fldSchema == null)
                    throw new Exception(string.Format("The data schema information for {0}.{1} could not be found in the database", tableName, fieldName));

                provLink.DataLinks.Add(new DataLinkInfo(fld.Name, link, fldSchema));
            }
        }

        /// <summary>
        /// Drops the table, then drops sequences and triggers with suffixes 00, 01, 02 and so on,
        /// stopping at the first sequence that cannot be dropped.
        /// </summary>
        protected override void RemoveCardTable(DbConnection connection, string tableName)
        {
            OracleCommand dropCommand = new OracleCommand(string.Format("DROP TABLE {0}", QuoteTableName(tableName)), connection as OracleConnection);
            dropCommand.ExecuteNonQuery();

            //Search and drop underlying sequence and trigger objects
            for (int i = 0; i < int.MaxValue; i++)
            {
                string seqID = string.Format("{0:00}", i);
                string seqName = tableName + "_SEQ";
                string trigName = tableName + "_TRG";
                seqName += seqID;
                trigName += seqID;

                try
                {
                    dropCommand.CommandText = string.Format("DROP SEQUENCE {0}", QuoteColumnName(seqName));
                    dropCommand.ExecuteNonQuery();
                }
                catch (Exception) //No sequence found get out
                {
                    // The first failed sequence drop ends the search, so the suffixes are expected
                    // to be contiguous from 00.
                    break;
                }

                try
                {
                    dropCommand.CommandText = string.Format("DROP TRIGGER {0}", QuoteColumnName(trigName));
                    dropCommand.ExecuteNonQuery();
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a column using the same type, length and UNIQUE rules as CreateCardTable, then
        /// writes the field's default value into every existing row with an UPDATE.
        /// </summary>
        protected override void  AddCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinition)
        {
            string sqlCmd  = string.Format("ALTER TABLE {0} ADD {1}", QuoteTableName(tableName), QuoteColumnName(fieldDefinition.Name));
            sqlCmd += string.Format(" {0}", OracleDBTypeConverter.DbTypeToSqlStr(fieldDefinition.PreferredDBType));
            
            if (fieldDefinition.DataType == typeof(string) && fieldDefinition.Size > 0)
                sqlCmd += string.Format("({0})", fieldDefinition.Size);

            if (!fieldDefinition.AllowDuplicates)
                sqlCmd += " UNIQUE";

            OracleCommand alterCommand = new OracleCommand(sqlCmd, connection as OracleConnection);
            alterCommand.ExecuteNonQuery();

            //Oracle Applies default values not in the ADD statement but doing an update
            string updCmd = string.Empty;
            object updValue = null;
            bool needToUpdate = false;

            // Only string, long, bool and DateTime fields, including their nullable forms, get a
            // default written; other types and null defaults leave the new column empty.
            if (fieldDefinition.DataType == typeof(string))
            {
                if (fieldDefinition.DefaultValue != null)
                {
                    // String and date defaults are bound as a parameter, while number and bool
                    // defaults are written into the SQL text.
                    updCmd = string.Format("UPDATE {0} SET {1} = :defaultValue", QuoteTableName(tableName), QuoteColumnName(fieldDefinition.Name));
                    updValue = fieldDefinition.DefaultValue;
                    needToUpdate = true;
                }
            }
            else if (fieldDefinition.DataType == typeof(long) || fieldDefinition.DataType == typeof(long?))
            {
                if (fieldDefinition.DefaultValue != null)
                {
                    updCmd = string.Format("UPDATE {0} SET {1} = {2}", QuoteTableName(tableName), QuoteColumnName(fieldDefinition.Name), fieldDefinition.DefaultValue);
                    needToUpdate = true;
                }
            }
            else if (fieldDefinition.DataType == typeof(bool) || fieldDefinition.DataType == typeof(bool?))
            {
                if (fieldDefinition.DefaultValue != null)
                {
                    // Bool defaults are stored as 1 for true and 0 for false.
                    string boolToStr = (bool)fieldDefinition.DefaultValue ? "1" : "0";
                    updCmd = string.Format("UPDATE {0} SET {1} = {2}", QuoteTableName(tableName), QuoteColumnName(fieldDefinition.Name), boolToStr);
                    needToUpdate = true;
                }
            }
            else if (fieldDefinition.DataType == typeof(DateTime) || fieldDefinition.DataType == typeof(DateTime?))
            {
                // A DateTime default equal to default(DateTime) is treated as no default.
                if (fieldDefinition.DefaultValue != null && ((DateTime)fieldDefinition.DefaultValue) != default(DateTime))
                {
                    updCmd = string.Format("UPDATE {0} SET {1} = :defaultValue", QuoteTableName(tableName), QuoteColumnName(fieldDefinition.Name));
                    updValue = fieldDefinition.DefaultValue;
                    needToUpdate = true;
                }
            }

            if (needToUpdate)
            {
                OracleCommand updateCommand = new OracleCommand(updCmd, connection as OracleConnection);

                // The parameter is added only for the bound string and DateTime cases; the long
                // and bool statements have no placeholder to fill.
                if (updValue != null)
                    updateCommand.Parameters.AddWithValue("defaultValue", updValue);

                updateCommand.ExecuteNonQuery();
            }
        }

        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName)
        {
            OracleCommand cmd = new OracleCommand(string.Format("ALTER TABLE {0} DROP COLUMN {1}", QuoteTableName(tableName), QuoteColumnName(columnName)), connection as OracleConnection);
            cmd.ExecuteNonQuery();
        }

        protected override void ModifyCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition)
        {
        }

        /// <summary>
        /// Checks whether a table exists by running a one-row SELECT against it; any exception,
        /// whatever its cause, is reported as false.
        /// </summary>
        protected override bool CardTableExists(DbConnection connection, string tableName)
        {
            try
            {
                OracleCommand cmd = new OracleCommand(string.Format("SELECT * FROM {0} WHERE ROWNUM < 2", QuoteTableName(tableName)), connection as OracleConnection);
                cmd.ExecuteNonQuery();
                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same probe as CardTableExists but selecting the one column, so a missing table or a
        /// missing column both give false.
        /// </summary>
        protected override bool CardTableColumnExists(DbConnection connection, string tableName, string columnName)
        {
            try
            {
                OracleCommand cmd = new OracleCommand(string.Format("SELECT {0} FROM {1} WHERE ROWNUM < 2", QuoteColumnName(columnName), QuoteTableName(tableName)), connection as OracleConnection);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// After a successful insert the row is marked Added again instead of Unchanged, so the
        /// next table's adapter in Insert still sees it as new; Insert accepts all changes at the
        /// end. Rows with errors are left unchanged.
        /// </summary>
        private void InsertHandler(object adapter, OracleRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
                return;

            // SkipCurrentRow lets the adapter go on without applying its own AcceptChanges to this
            // row.
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetAdded();
        }

        /// <summary>
        /// Marks each updated row Modified again, so later adapters still write it, whatever the
        /// update status was.
        /// </summary>
        private void UpdateHandler(object adapter, OracleRowUpdatedEventArgs e)
        {
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetModified();
        }
        #endregion
    }
}
