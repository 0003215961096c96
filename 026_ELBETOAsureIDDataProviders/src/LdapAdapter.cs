/*
 * Reads records from an LDAP directory through LDAPInterface and fits them to the shared adapter
 * contract, in place of SQL commands. GetKeys reads every matching entry and appends it to the
 * first table of the caller's DataSet. FillData, given a zero or negative start index, re-reads
 * one entry by key and overwrites the row it belongs to. Both methods map LDAP attributes to
 * DataSet columns through the first table mapping of m_selectAdapter, so that mapping must exist
 * before either is called. GetRecordCount only reports the row count stored by whichever of the
 * two ran last, and the SQL-building overrides return empty text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

using ELBETO.AsureID.Data.Providers.Exceptions;


namespace ELBETO.AsureID.Data.Providers
{
    internal class LdapAdapter : BaseAdapter
    {
        #region Constants
        private const string LDAP_PROVIDER = "LDAP";
        #endregion

        #region Private Member(s)
        /// <summary>
        /// Copy of the provider's settings taken at construction; LdapParms is a struct, so later
        /// changes to the provider's own copy do not reach this adapter.
        /// </summary>
        private LdapParms _ldapParms;
        /// <summary>
        /// Row count of ds.Tables[0] stored by the last successful GetKeys or FillData; stays 0
        /// until one of them completes.
        /// </summary>
        private int _recordCount;
        #endregion

        #region Protected Properties
        /// <summary>
        /// Opening and closing identifier quote characters, '[' and ']'; a new array is returned on
        /// every read.
        /// </summary>
        protected override char[] QuoteChar
        {
            get { return new char[] { '[', ']' }; }
        }
        #endregion

        #region Ctor
        public LdapAdapter(LdapParms ldapParms)
		{
            _ldapParms = ldapParms;
		}
        #endregion

        #region Protected Methods

        #region BuildDataAdapter
        /// <summary>
        /// Builds an OleDb adapter whose four commands hold empty text and are bound to the
        /// connection. The connection is cast with 'as', so a connection that is not an
        /// OleDbConnection leaves each command's Connection null instead of throwing.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter();

            dataAdapter.SelectCommand = new OleDbCommand("", connection as OleDbConnection);
            dataAdapter.InsertCommand = new OleDbCommand("", connection as OleDbConnection);
            dataAdapter.UpdateCommand = new OleDbCommand("", connection as OleDbConnection);
            dataAdapter.DeleteCommand = new OleDbCommand("", connection as OleDbConnection);

            return dataAdapter;
        }

        /// <summary>
        /// Same as the one-argument overload, but only the command for adapterType is created and
        /// the other three stay null; a value outside the four cases yields an adapter with no
        /// commands at all.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType)
        {
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter();

            switch (adapterType)
            {
                case AdapterType.Select:
                    dataAdapter.SelectCommand = new OleDbCommand("", connection as OleDbConnection);
                    break;
                case AdapterType.Insert:
                    dataAdapter.InsertCommand = new OleDbCommand("", connection as OleDbConnection);
                    break;
                case AdapterType.Update:
                    dataAdapter.UpdateCommand = new OleDbCommand("", connection as OleDbConnection);
                    break;
                case AdapterType.Delete:
                    dataAdapter.DeleteCommand = new OleDbCommand("", connection as OleDbConnection);
                    break;
            }

            return dataAdapter;
        }
        #endregion

        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            return new OleDbParameter(name, TypeConverters.DbTypeToSqlDbType(dbType));
        }

        protected override void BuildSortingForBrowsing(QueryContext context)
        {
        }

        protected override void BuildFilterForBrowsing(QueryContext context)
        {
        }

        protected override void BuildGroupingForBrowsing(QueryContext context)
        {
        }

        protected override void AddWithValue(System.Data.Common.DbCommand command, string paramName, object paramValue)
        {
            (command as OleDbCommand).Parameters.AddWithValue(paramName, paramValue);
        }

        /// <summary>
        /// No select text is produced for browsing; records are read through LDAPInterface in
        /// GetKeys and FillData.
        /// </summary>
        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages)
        {
            return string.Empty;
        }

        protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            LdapQueryContext qCtx = context as LdapQueryContext;
            string whereClause = string.Format("{0} {1} {2}", m_where, m_where.Length > 0 ? "AND " : "", qCtx.FilterBy);

            return string.Empty;
        }
        
        /// <summary>
        /// Does not query the directory: returns the count stored by the last GetKeys or FillData
        /// call, or 0 before either has run.
        /// </summary>
        public override long GetRecordCount(DbConnection connection, QueryContext context)
        {
            return _recordCount;
        }

        #region GetKeys
        /// <summary>
        /// Stores the paging arguments and context in the base fields, reads the directory entries
        /// and appends each one as a new row of ds.Tables[0].
        /// </summary>
        public override void GetKeys(DataSet ds, DbConnection connection, long startIdx, long pageSize, QueryContext context, bool keysOnly)
        {
            List<string> selectFields = new List<string>();

            m_startIndex = startIdx;
            m_pageSize = pageSize;
            m_context = context;

            KeyProviderKeyName = m_keyFieldName;

            try
            {
                // Source column names are collected in mapping order. The copy loop below reads
                // row[i] by position, so it relies on the LDAP result's columns coming back in
                // this same order.
                foreach (DataColumnMapping col in m_selectAdapter.TableMappings[0].ColumnMappings)
                {
                    selectFields.Add(col.SourceColumn);
                }

                // A new LDAPInterface is built on every call from the stored settings, and
                // MaxRecords becomes its PageSize.
                LDAPInterface ldap = new LDAPInterface(_ldapParms.SearchRoot, _ldapParms.UserName, 
                    _ldapParms.Password, _ldapParms.AuthType, _ldapParms.ObjectClass, _ldapParms.PrimaryKey);

                ldap.PageSize = _ldapParms.MaxRecords;

                DataTable data = new DataTable("LDAPRecords");

                // Both calls receive the same table, first with false and then with true; every
                // row it holds afterwards is copied below.
                ldap.GetRecordAll(false, selectFields, data);
                ldap.GetRecordAll(true, selectFields, data);

                {//only for logging
                    string selectItems = string.Empty;

                    selectItems = "Class: LDAPProvider, Method: GetKeys" + Environment.NewLine;

                    selectItems += "DataTable Row Count: " + data.Rows.Count + Environment.NewLine;
                    DataLogging.StartLogging(selectItems);
                }

                foreach (DataRow row in data.Rows)
                {
                    int i = 0;
                    
                    // One slot per DataSet column, indexed by ordinal; columns with no mapping
                    // stay null and are written as DBNull. Example: with five DataSet columns and
                    // mapped fields cn and mail landing on ordinals 1 and 3, slots 0, 2 and 4 stay
                    // null.
                    Object[] items = new object[(ds.Tables[0].Columns.Count )];
                    
                    foreach (string colName in selectFields)
                    {
                        // Translates the LDAP attribute name to its DataSet column through the
                        // mapping, then to that column's ordinal; a missing mapping or column
                        // throws and ends in the catch below.
                        string dest = m_selectAdapter.TableMappings[0].ColumnMappings[colName].DataSetColumn;
                        int idx = ds.Tables[0].Columns[dest].Ordinal;

                        items[idx] = row[i];

                        i++;
                    }

                    DataRow newRow = ds.Tables[0].NewRow();

                    int arrayCount = 0;
                    
                    foreach (object o in items)
                    {
                        if (o == null)
                        {
                            newRow[arrayCount] = DBNull.Value;
                        }
                        else if (newRow.Table.Columns[arrayCount].DataType == typeof(byte[]))
                        {
                            // Binary columns accept only a non-empty byte array; an empty array or
                            // a value of any other type is stored as DBNull.
                            if (o is byte[] && ((byte[])o).Length > 0)
                                newRow[arrayCount] = o;
                            else
                                newRow[arrayCount] = DBNull.Value;
                        }
                        else
                        {
                            newRow[arrayCount] = o;
                        }
                        arrayCount++;
                    }
                    // Rows are appended, so rows already in the table are kept and a repeated call
                    // appends the entries again.
                    ds.Tables[0].Rows.Add(newRow);
                }

                {
                    string selectItems = string.Empty;

                    selectItems = "Line: 543" + "ds.Tables[0].Rows.Count: " + ds.Tables[0].Rows.Count + Environment.NewLine;

                    // The count covers every row in the table, including any that were present
                    // before this call.
                    _recordCount = ds.Tables[0].Rows.Count;

                    selectItems += "Record Count: " + _recordCount;

                    DataLogging.StartLogging(selectItems);
                }
            }
            catch (Exception exc)
            {
                // Any failure is rethrown as ProviderException with the attribute list added to
                // the message, e.g. "Timeout; cn, mail", and the original exception kept as the
                // inner one.
                throw new ProviderException(string.Format("{0}; {1}", exc.Message, string.Join(", ", selectFields.ToArray())), exc);
            }
        }
        #endregion

        /// <summary>
        /// Throws ProviderException when tableName has no entry in m_identityDic; otherwise it
        /// returns empty text.
        /// </summary>
        protected override string BuildSelectIdentityCmd(string tableName)
        {
            if (!m_identityDic.ContainsKey(tableName))
                throw new ProviderException(
                    string.Format("The table [{0}] does not contain an autoincrement column", tableName), null);

            return string.Empty;
        }

        protected override Object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqFieldName)
        {
            return null;
        }

        protected override void BuildSelectCommand(ProviderConfig baseConfig)
        {
        }

        /// <summary>
        /// Forwards to the six-argument overload with performPhotoExistsQuery set to true.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider)
        {
            FillData(data, startIdx, pageSize, context, isKeyProvider, true);
        }

        #region Server based provider methods
        #region FillData
        /// <summary>
        /// Refreshes one row already in ds.Tables[0] from the directory. The row position is the
        /// negated start index, so startIdx -3 refreshes row 3; a positive start index returns
        /// without touching the DataSet.
        /// </summary>
        public override void FillData(DataSet ds, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)
        {
            if (startIdx <= 0)
            {
                List<string> selectFields = new List<string>();

                m_startIndex = startIdx;
                m_pageSize = pageSize;
                m_context = context;

                KeyProviderKeyName = m_keyFieldName;

                try
                {
                    foreach (DataColumnMapping col in m_selectAdapter.TableMappings[0].ColumnMappings)
                    {
                        selectFields.Add(col.SourceColumn);
                    }

                    LDAPInterface ldap = new LDAPInterface(_ldapParms.SearchRoot, _ldapParms.UserName, 
                        _ldapParms.Password, _ldapParms.AuthType, _ldapParms.ObjectClass, _ldapParms.PrimaryKey);

                    ldap.PageSize = _ldapParms.MaxRecords;

                    int idx = (int)-startIdx;
                    string guid = null;

                    // The entry key is read from the KeyProviderKeyName column; if that read
                    // throws, for instance because the column is absent, the m_linkFieldName
                    // column is used instead. A row position past the end of the table throws in
                    // both reads and ends in the outer catch.
                    try
                    {
                        //Editing Fix
                        guid = ds.Tables[0].Rows[idx][KeyProviderKeyName].ToString();
                    }
                    catch (Exception)
                    {
                        //RetrievingRecord For Viewing
                        guid = ds.Tables[0].Rows[idx][m_linkFieldName].ToString();
                    }

                    // Fetches the entry whose key equals guid; its columns are read by position
                    // against selectFields below.
                    DataTable data = ldap.GetRecordSingle(selectFields, guid);

                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        
                        Object[] items = new object[(ds.Tables[0].Columns.Count)];
                        
                        foreach (string colName in selectFields)
                        {
                            string dest = m_selectAdapter.TableMappings[0].ColumnMappings[colName].DataSetColumn;
                            // idx is reused here for column ordinals, which is why the target row
                            // is located again from startIdx below.
                            idx = ds.Tables[0].Columns[dest].Ordinal;

                            items[idx] = row[i];

                            i++;
                        }

                        // The existing row is overwritten in place rather than a new one being
                        // added; if the lookup returns several rows, each one overwrites this same
                        // row and the last one wins.
                        DataRow newRow = ds.Tables[0].Rows[(int)(-startIdx)];

                        int arrayCount = 0;

                        foreach (object o in items)
                        {
                            if (o == null)
                            {
                                newRow[arrayCount] = DBNull.Value;
                            }
                            else if (newRow.Table.Columns[arrayCount].DataType == typeof(byte[]))
                            {
                                // Binary columns follow the same rule as in GetKeys: only a
                                // non-empty byte array is stored, anything else becomes DBNull.
                                if (startIdx <= 0)
                                {
                                    if (o is byte[] && ((byte[])o).Length > 0)
                                        newRow[arrayCount] = o;
                                    else
                                        newRow[arrayCount] = DBNull.Value;
                                }
                            }
                            else
                            {
                               newRow[arrayCount] = o;
                            }
                       
                            arrayCount++;
                        }
                    }

                    // A refresh adds no rows, so this records the table's current size.
                    _recordCount = ds.Tables[0].Rows.Count;
                }
                catch (Exception exc)
                {
                    throw new ProviderException(string.Format("{0}; {1}", exc.Message, string.Join(", ", selectFields.ToArray())), exc);
                }
            }
        }
        #endregion

        protected override void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
        }
        
        /// <summary>
        /// The adapter must be an OleDbDataAdapter; for any other type the cast yields null and
        /// attaching the handler throws.
        /// </summary>
        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
            (adapter as OleDbDataAdapter).RowUpdated += new OleDbRowUpdatedEventHandler(UpdateHandler);
        }

        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
            OleDbDataAdapter dataAdapter = adapter as OleDbDataAdapter;

            // FirstReturnedRecord copies the first row returned by the insert command back into
            // the DataRow; InsertCommand must already exist, as the BuildDataAdapter overloads
            // create it.
            dataAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            dataAdapter.RowUpdated += new OleDbRowUpdatedEventHandler(InsertHandler);
        }

        protected override void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, string tableName, string keyColumnName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("CreateCardTable: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void RemoveCardTable(DbConnection connection, string tableName)
        {
            throw new NotImplementedException(string.Format("RemoveCardTable: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void AddCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinition)
        {
            throw new NotImplementedException(string.Format("AddCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName)
        {
            throw new NotImplementedException(string.Format("RemoveCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void ModifyCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition)
        {
            throw new NotImplementedException(string.Format("ModifyCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override bool CardTableExists(DbConnection connection, string tableName)
        {
            throw new NotImplementedException(string.Format("CardTableExists: Connection={0}; Table={1}", connection, tableName));
        }

        protected override bool CardTableColumnExists(DbConnection connection, string tableName, string columnName)
        {
            throw new NotImplementedException(string.Format("CardTableColumnExists: Connection={0}; Table={1}", connection, tableName));
        }
        #endregion

        #endregion

        #region Private Helper Method
        /// <summary>
        /// SkipCurrentRow keeps the adapter from accepting the row itself. AcceptChanges then
        /// SetAdded leaves the row in the Added state with its current values as originals;
        /// SetAdded is only allowed on an Unchanged row, so AcceptChanges must come first.
        /// </summary>
        private void InsertHandler(object adapter, OleDbRowUpdatedEventArgs e)
        {
            /* Prevent AcceptChanges() + ContinueUpdateOnError = true
               Issues with identity feild after insert */
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetAdded();
        }

        /// <summary>
        /// Same sequence as InsertHandler, but it ends in SetModified, so the row still reads as
        /// Modified after the update; SetModified likewise requires an Unchanged row.
        /// </summary>
        private void UpdateHandler(object adapter, OleDbRowUpdatedEventArgs e)
        {
            /* Prevent AcceptChanges() + ContinueUpdateOnError = true
               Issues with identity feild after insert */
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetModified();
        }
        #endregion
    }
}
