/*
 * Adapts the shared BaseAdapter machinery to a cardholder database reached over ODBC, where reads
 * and writes go through stored procedures in the sai schema instead of plain table SQL. Every
 * procedure call is built as text, with the provider's AppID, TenantID and FormatName spliced in.
 * The first row of each result carries a "return" code and "return_msg" text, and these decide
 * whether the call failed. FillData, GetKeys and GetRecordCount all reuse the one m_selectAdapter,
 * rewriting its command text and clearing its parameters before each fill, so their calls must not
 * overlap. FillData and Update run SetLicense on the connection before any procedure call, and
 * Update sends photos in a separate call after the cardholder row is written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Text;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Works only through fields it inherits from BaseAdapter (m_selectAdapter, m_updateAdapters,
    /// m_keyFieldName, m_linkFieldName, m_where, m_from, m_identityDic). It reads them and changes
    /// the commands they hold, but it never assigns the fields themselves.
    /// </summary>
    internal class PelveRoAdapter : BaseAdapter
    {
        #region Constants
        private const string PELVERO_PROVIDER = "ASAProv.90";
        #endregion Constants


        #region Overrides
        protected override char[] QuoteChar
        {
            // Square brackets quote identifiers, which matches the [table].[column] form that
            // BuildSelectIdentityCmd writes. Because a new array is returned on every get, no
            // caller can alter a shared copy.
            get { return new char[] { '[', ']' }; }
        }

        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            // All four commands start with empty text, and each method fills in the text before it
            // runs. The `as OdbcConnection` cast yields null for any other connection type, so the
            // commands would then have no connection.
            return new OdbcDataAdapter() {
                SelectCommand = new OdbcCommand(string.Empty, connection as OdbcConnection),
                InsertCommand = new OdbcCommand(string.Empty, connection as OdbcConnection),
                UpdateCommand = new OdbcCommand(string.Empty, connection as OdbcConnection),
                DeleteCommand = new OdbcCommand(string.Empty, connection as OdbcConnection)
            };
        }

        /// <summary>
        /// Creates only the command for the requested kind and leaves the other three null, so the
        /// adapter can run only that kind of statement. An adapterType outside the four cases
        /// leaves all four commands null.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, AdapterType adapterType)
        {
            var adapater = new OdbcDataAdapter();

            switch (adapterType)
            {
                case AdapterType.Select:
                    adapater.SelectCommand = new OdbcCommand(string.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Insert:
                    adapater.InsertCommand = new OdbcCommand(string.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Update:
                    adapater.UpdateCommand = new OdbcCommand(string.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Delete:
                    adapater.DeleteCommand = new OdbcCommand(string.Empty, connection as OdbcConnection);
                    break;
            }

            return adapater;
        }

        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            // Converts the generic DbType through TypeConverters.DbTypeToSqlDbType before it
            // builds the ODBC parameter.
            return new OdbcParameter(name, TypeConverters.DbTypeToSqlDbType(dbType));
        }

        /// <summary>
        /// The browsing sort, filter and grouping hooks do nothing here. FilterBy instead reaches
        /// the server as an argument of the cardholder procedure calls built in the methods below.
        /// </summary>
        protected override void BuildSortingForBrowsing(QueryContext context)
        {
        }

        protected override void BuildFilterForBrowsing(QueryContext context)
        {
        }

        protected override void BuildGroupingForBrowsing(QueryContext context)
        {
        }

        /// <summary>
        /// The cast expects an OdbcCommand. Any other command type gives null, and the Parameters
        /// access then throws NullReferenceException.
        /// </summary>
        protected override void AddWithValue(DbCommand command, string paramName, object paramValue)
        {
            (command as OdbcCommand).Parameters.AddWithValue(paramName, paramValue);
        }

        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context,
            bool keysOnly, bool includeImages)
        {
            // Ignores startIdx, pageSize, context, keysOnly and includeImages. It always returns
            // the same call, with a fixed 'EMPID IS NOT NULL' filter and -1 in the slot where the
            // other calls pass a row limit.
            return string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', 0, 'EMPID IS NOT NULL', -1, null, null, 1)",
                    PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName);
        }

        protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            // The context must be a PelveRoQueryContext. Any other type makes _context null, and
            // reading FilterBy then throws NullReferenceException.
            var _context = context as PelveRoQueryContext;

            // Filters that mention the #PHOTO# column are rejected before any SQL is built, the
            // same check every method here applies to FilterBy.
            if (_context.FilterBy.Contains("#PHOTO#"))
                throw new ProviderException("PelveRo Provider Error: Filter cannot be performed on the Photo field.");

            // For example, m_where "A = 1" and a filter of "B = 2" format to "A = 1 AND  B = 2".
            // The separator and the "AND " are each followed by the format's own space.
            var filterCriteria = string.Format("{0} {1} {2}", m_where, (m_where.Length > 0) ? "AND " : "", _context.FilterBy);

            // When both m_where and the filter are empty, the format still yields two spaces, so
            // Trim is what sends this case to the query without a WHERE clause.
            if (filterCriteria.Trim().Length > 0)
                return string.Format("SELECT COUNT(*) FROM sai.{0} WHERE {1}", m_from, filterCriteria);
            else
                return string.Format("SELECT COUNT(*) FROM sai.{0}", m_from);
        }

        /// <summary>
        /// Counts the rows in one of two ways. With no filter, it asks the id procedure for a COUNT
        /// and reads the total_records column. With a filter, it fetches matching EMPIDs and counts
        /// the rows returned. Known failures become ProviderException, and any other exception is
        /// wrapped in one.
        /// </summary>
        public override long GetRecordCount(DbConnection connection, QueryContext context)
        {
            var returnValue = 0;
            var returnMessage = string.Empty;
            var selectCmd = string.Empty;
            var dataSet = new DataSet();

            // An empty filter uses the dedicated 'COUNT' form of xmlapi_get_cardholder_ids, so no
            // cardholder rows have to be pulled just to count them.
            if (context.FilterBy == string.Empty)
                selectCmd = string.Format("call sai.xmlapi_get_cardholder_ids('{0}', {1}, '{2}', 'COUNT', 0, null, 1, null, 3)", PelveRoProvider.AppID,
                    PelveRoProvider.TenantID, PelveRoProvider.FormatName);
            else
            {
                if (context.FilterBy.Contains("#PHOTO#"))
                    throw new ProviderException("PelveRo Provider Error: Filter cannot be performed on the Photo field.");

                // Each quote in the filter is doubled so the filter stays inside its '...'
                // literal; for example, LAST = 'Smith' is sent as LAST = ''Smith''. The value
                // 500000 goes in the slot where GetKeys passes pageSize.
                selectCmd = string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', 1, '{3}', {4}, null, 'EMPID', 1)", PelveRoProvider.AppID,
                            PelveRoProvider.TenantID, PelveRoProvider.FormatName, context.FilterBy.Replace("'", "''"), 500000);
            }
            // m_selectAdapter is shared across calls, so parameters left by an earlier call are
            // cleared before the new text and connection are set. SetFilterParameters then gets
            // the bare command.
            m_selectAdapter.SelectCommand.Parameters.Clear();
            m_selectAdapter.SelectCommand.CommandText = selectCmd;
            m_selectAdapter.SelectCommand.Connection = connection;
            SetFilterParameters(context, m_selectAdapter.SelectCommand);

            try
            {
                if (context.FilterBy == string.Empty)
                {
                    // This result goes into a table named "Result", not a mapped table, and only
                    // total_records in its first row is read. An empty result counts as 0.
                    m_selectAdapter.Fill(dataSet, "Result");

                    if (dataSet.Tables["Result"].Rows.Count > 0)
                    {
                        var row = dataSet.Tables["Result"].Rows[0];
                        // Convert.ToInt64 accepts whichever boxed numeric type the driver returns
                        // for total_records.
                        return Convert.ToInt64(dataSet.Tables["Result"].Rows[0]["total_records"]);
                    }
                    else
                        return 0;
                }
                else
                {
                    // The fill uses the first table mapping's source table so the mapping's column
                    // names apply. Since dataSet started empty, Tables[0] is that filled table.
                    m_selectAdapter.Fill(dataSet, m_selectAdapter.TableMappings[0].SourceTable);

                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        if (dataSet.Tables[0].Rows[0]["return"] != DBNull.Value)
                        {
                            // Unboxing needs the exact boxed type, so short and int are tested
                            // apart. A "return" of any other type leaves returnValue at 0, and the
                            // call counts as a success.
                            if (dataSet.Tables[0].Rows[0]["return"] is short)
                                returnValue = (Int16)dataSet.Tables[0].Rows[0]["return"];
                            if (dataSet.Tables[0].Rows[0]["return"] is int)
                                returnValue = (Int32)dataSet.Tables[0].Rows[0]["return"];
                        }

                        if (dataSet.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                            returnMessage = (string)dataSet.Tables[0].Rows[0]["return_msg"];

                        // A return of -20 is handled as an empty result: the rows are cleared and
                        // the count becomes 0. Any other nonzero code throws with the server's
                        // return_msg. A return of 0 with 12 rows gives a count of 12.
                        if (returnValue != 0)
                            if (returnValue == -20)
                                dataSet.Tables[0].Rows.Clear();
                            else
                                throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));
                    }

                    return dataSet.Tables[0].Rows.Count;
                }
            }
            catch (ProviderException ex)
            {
                // ProviderExceptions, including the ones thrown just above, pass through without a
                // second wrapper. Every other exception is wrapped with a generic count message.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ProviderException("PelveRo Provider Error: An error occurred getting the record count.", ex);
            }
        }

        protected override string BuildSelectIdentityCmd(string tableName)
        {
            if (m_identityDic.ContainsKey(tableName) == false)
                throw new ProviderException(string.Format("PelveRo Provider Error: The table [{0}] does not contain an autoincrement column", tableName));

            var fieldName = string.Format("[{0}].[{1}]", tableName, m_identityDic[tableName]);
            return String.Format("SELECT {0} FROM [sai].[{1}] WHERE ({2} = @@IDENTITY)", fieldName, tableName, fieldName);
        }

        /// <summary>
        /// Left empty because every method here writes its own select text into m_selectAdapter
        /// just before it fills.
        /// </summary>
        protected override void BuildSelectCommand(ProviderConfig baseConfig)
        {
        }

        /// <summary>
        /// Loads the EMPIDs that match the filter into ds, fetching up to pageSize of them in one
        /// procedure call. An empty filter returns at once and leaves ds untouched. A -20 return
        /// clears the loaded rows, and any other nonzero return throws.
        /// </summary>
        public override void GetKeys(DataSet ds, DbConnection connection, long startIdx, long pageSize,
            QueryContext context, bool keysOnly)
        {
            int returnValue = 0;
            var returnMessage = string.Empty;
            var selectCmd = string.Empty;

            if (context.FilterBy == string.Empty) return;
            // Doubling quotes keeps the filter inside the '...' literal of the call below; for
            // example, a filter containing O'Neil is sent as O''Neil.
            var filterLiteral = context.FilterBy.Replace("'", "''");

            if (context.FilterBy.Contains("#PHOTO#"))
                throw new ProviderException("PelveRo Provider Error: Filter cannot be performed on the Photo field.");

            selectCmd = string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', 1, '{3}', {4}, null, 'EMPID', 1)", PelveRoProvider.AppID,
                            PelveRoProvider.TenantID, PelveRoProvider.FormatName, filterLiteral, pageSize);

            m_selectAdapter.SelectCommand.Parameters.Clear();
            m_selectAdapter.SelectCommand.CommandText = selectCmd;
            m_selectAdapter.SelectCommand.Connection = connection;
            SetFilterParameters(context, m_selectAdapter.SelectCommand);

            // ds must already hold a "fields" table, or this line throws. Calling AcceptChanges
            // after the clear drops the old rows outright, so none are left in a Deleted state for
            // a later update.
            if (ds.Tables["fields"].Rows.Count > 0)
            {
                ds.Tables["fields"].Rows.Clear();
                ds.AcceptChanges();
            }

            // Fills through the first mapping's source table name, so the rows land in the table
            // mapped to it.
            m_selectAdapter.Fill(ds, m_selectAdapter.TableMappings[0].SourceTable);

            // With no rows, returnValue stays 0 and the method ends quietly with nothing loaded.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["return"] != DBNull.Value)
                {
                    if (ds.Tables[0].Rows[0]["return"] is short)
                        returnValue = (Int16)ds.Tables[0].Rows[0]["return"];
                    if (ds.Tables[0].Rows[0]["return"] is int)
                        returnValue = (Int32)ds.Tables[0].Rows[0]["return"];
                }

                if (ds.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                    returnMessage = (string)ds.Tables[0].Rows[0]["return_msg"];
            }
            else
                returnValue = 0;

            // The same rule as GetRecordCount: -20 empties the loaded table without an error, and
            // any other nonzero code throws with return_msg.
            if (returnValue != 0)
                if (returnValue == -20)
                    ds.Tables[0].Rows.Clear();
                else
                    throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));
        }

        /// <summary>
        /// Forwards to the six-argument overload with performPhotoExistsQuery set to true.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider)
        {
            FillData(data, startIdx, pageSize, context, isKeyProvider, true);
        }

        /// <summary>
        /// Loads cardholder data in one of two modes, chosen by startIdx. A positive startIdx
        /// fetches a page of up to pageSize records in a single call. A startIdx of 0 or below
        /// refetches the existing rows of data's "fields" table one by one, and also loads each
        /// photo. Nothing is loaded unless m_keyFieldName is among the column mappings.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)
        {
            var returnValue = 0;
            var returnMessage = string.Empty;
            var selectCmd = string.Empty;
            var dataSet = new DataSet();
            var quotedLinkFieldName = QuoteParameter(m_linkFieldName);
            var columnList = string.Empty;
            var columnListTemp = string.Empty;
            var isSingleRecord = false;

            // Builds the procedure's field list from the mapped source columns and skips #PHOTO#,
            // because photos come only from the separate photo call. For example, mappings EMPID,
            // LAST and #PHOTO# give " EMPID, LAST".
            var columnListBuilder = new StringBuilder(string.Empty, 1000);
            for (var i = 0; i < m_selectAdapter.TableMappings[0].ColumnMappings.Count; i++)
            {
                var sourceColumn = m_selectAdapter.TableMappings[0].ColumnMappings[i].SourceColumn;
                if (sourceColumn == "#PHOTO#") continue;
                columnListBuilder.AppendFormat("{0} {1}", (columnListBuilder.Length > 0) ? "," : "", sourceColumn);
            }
            columnListTemp = columnListBuilder.ToString();


            // Sets the connection's authentication option before any procedure call.
            // ExecuteNonQuery needs the select command's connection to be open already.
            SetLicense(m_selectAdapter.SelectCommand.Connection);

            if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains(m_keyFieldName))
            {
                // Page mode. keyDataSetColumn is looked up here, but the merge below matches rows
                // through the EMPID mapping.
                if (startIdx > 0)
                {
                    var keyDataSetColumn = m_selectAdapter.TableMappings[0].ColumnMappings[m_keyFieldName].DataSetColumn;

                    dataSet = new DataSet();
                    dataSet.Tables.Add("fields");

                    // With no filter, the always-true ' 1 = 1 ' is sent so the procedure still
                    // gets a filter, and the page size goes in the limit slot.
                    if (context.FilterBy == string.Empty)
                        selectCmd = string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', 1, ' 1 = 1 ', {3}, null, '{4}', 1)", PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName, pageSize, columnListTemp);
                    else
                    {
                        if (context.FilterBy.Contains("#PHOTO#"))
                            throw new ProviderException("PelveRo Provider Error: Filter cannot be performed on the Photo field.");
                        selectCmd = string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', 1, '{3}', {4}, null, '{5}', 1)", PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName, context.FilterBy.Replace("'", "''"), pageSize, columnListTemp);
                    }

                    m_selectAdapter.SelectCommand.Parameters.Clear();
                    m_selectAdapter.SelectCommand.CommandText = selectCmd;

                    try
                    {
                        // With no filter, the result is filled straight into the caller's data,
                        // through the first mapping's source table.
                        if (context.FilterBy == string.Empty)
                        {
                            m_selectAdapter.Fill(data, m_selectAdapter.TableMappings[0].SourceTable);

                            if (data.Tables[0].Rows.Count > 0)
                            {
                                var row = data.Tables[0].Rows[0];
                                if (data.Tables[0].Rows[0]["return"] != DBNull.Value)
                                {
                                    if (data.Tables[0].Rows[0]["return"] is short)
                                        returnValue = (Int16)data.Tables[0].Rows[0]["return"];
                                    if (data.Tables[0].Rows[0]["return"] is int)
                                        returnValue = (Int32)data.Tables[0].Rows[0]["return"];
                                }

                                if (data.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                                    returnMessage = (string)data.Tables[0].Rows[0]["return_msg"];

                                // Besides 0, a return of -46 is also accepted without an error.
                                // Every other code throws with return_msg.
                                if (returnValue != 0 && returnValue != -46)
                                    throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));

                            }

                            // Drops columns the procedure returned that no mapping claims. An
                            // unmapped name makes the lookup fail, which lands in the catch. The
                            // columns are removed after the loop because a collection can't be
                            // changed while foreach walks it.
                            var columnsInExcess = new List<string>();
                            foreach (DataColumn dataSetColumn in data.Tables[0].Columns)
                            {
                                string sourceColumnName;
                                try
                                {
                                    sourceColumnName = m_selectAdapter.TableMappings[0].ColumnMappings.GetByDataSetColumn(dataSetColumn.ColumnName).SourceColumn;
                                }
                                catch
                                {
                                    columnsInExcess.Add(dataSetColumn.ColumnName);
                                }
                            }
                            foreach (var key in columnsInExcess)
                            {
                                data.Tables[0].Columns.Remove(key);
                            }
                        }
                        else
                        {
                            // With a filter, the result goes into a separate dataSet. Matching
                            // rows of data's "fields" table are then updated in place, and no new
                            // rows are appended.
                            m_selectAdapter.Fill(dataSet, m_selectAdapter.TableMappings[0].SourceTable);

                            // The return-code check and the merge run only when data's first table
                            // already holds rows.
                            if (data.Tables[0].Rows.Count > 0)
                            {
                                var row = dataSet.Tables[0].Rows[0];
                                if (dataSet.Tables[0].Rows[0]["return"] != DBNull.Value)
                                {
                                    if (dataSet.Tables[0].Rows[0]["return"] is short)
                                        returnValue = (Int16)dataSet.Tables[0].Rows[0]["return"];
                                    if (dataSet.Tables[0].Rows[0]["return"] is int)
                                        returnValue = (Int32)dataSet.Tables[0].Rows[0]["return"];
                                }

                                if (dataSet.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                                    returnMessage = (string)dataSet.Tables[0].Rows[0]["return_msg"];


                                if (returnValue != 0 && returnValue != -46)
                                    throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));

                                // For each fetched row, its EMPID is found in the "fields" rows,
                                // and every column present in both tables is copied into that row.
                                // Fetched rows with no matching EMPID are dropped.
                                for (var i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    var currentRow = dataSet.Tables[0].Rows[i];
                                    var sourceColumnName = m_selectAdapter.TableMappings[0].ColumnMappings["EMPID"].DataSetColumn;

                                    // The sentinels differ (-1 for a fetched row, -2 for an
                                    // existing row), so two rows whose EMPID is null never count
                                    // as a match.
                                    long currentEmpId = -1;
                                    if (currentRow[sourceColumnName] != DBNull.Value)
                                    {
                                        if (currentRow[sourceColumnName] is Int32)
                                            currentEmpId = (long)(Int32)currentRow[sourceColumnName];
                                        if (currentRow[sourceColumnName] is Int64)
                                            currentEmpId = (long)currentRow[sourceColumnName];
                                        // A string EMPID must parse as a long. Otherwise
                                        // long.Parse throws, and the exception is wrapped as a
                                        // failed cardholder fetch.
                                        if (currentRow[sourceColumnName] is string)
                                            currentEmpId = long.Parse((string)currentRow[sourceColumnName]);
                                    }

                                    for (var j = 0; j < data.Tables["fields"].Rows.Count; j++)
                                    {
                                        var tempRow = data.Tables["fields"].Rows[j];
                                        long tempEmpId = -2;
                                        if (tempRow[sourceColumnName] != DBNull.Value)
                                        {
                                            if (tempRow[sourceColumnName] is Int32)
                                                tempEmpId = (long)(Int32)tempRow[sourceColumnName];
                                            if (tempRow[sourceColumnName] is Int64)
                                                tempEmpId = (long)tempRow[sourceColumnName];
                                            if (tempRow[sourceColumnName] is string)
                                                tempEmpId = long.Parse((string)tempRow[sourceColumnName]);
                                        }

                                        // Only the first matching row is filled, because of the
                                        // break below. Any later duplicates of the same EMPID stay
                                        // unchanged.
                                        if (tempEmpId.Equals(currentEmpId))
                                        {
                                            for (var k = 0; k < dataSet.Tables[0].Columns.Count; k++)
                                            {
                                                var currentColumnName = dataSet.Tables[0].Columns[k].ColumnName;
                                                if (data.Tables["fields"].Columns.Contains(currentColumnName) == false) continue;
                                                data.Tables["fields"].Rows[j][currentColumnName] = dataSet.Tables[0].Rows[i][k];
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (ProviderException ex)
                    {
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw new ProviderException("PelveRo Provider Error: Get cardholder info failed.", ex);
                    }
                }
                else
                {
                    // Per-row mode uses -startIdx as the first row index. For example, startIdx -3
                    // with pageSize 2 gives rows 3 and 4, and startIdx 0 gives rows 0 to
                    // pageSize-1. Every index must exist in data's "fields" table.
                    var startRecord = -(int)startIdx;
                    var endRecord = (-(int)startIdx) + (int)pageSize - 1;
                    isSingleRecord = true;

                    var keyDataSetColumn = m_selectAdapter.TableMappings[0].ColumnMappings[m_keyFieldName].DataSetColumn;

                    for (var x = startRecord; x <= endRecord; x++)
                    {
                        // A fresh DataSet for each row keeps the previous record's table out of
                        // this fill.
                        dataSet = new DataSet();
                        dataSet.Tables.Add("fields");
                        // This read is outside the try below. An index beyond the table's rows
                        // throws IndexOutOfRangeException without the provider wrapper.
                        var empid = data.Tables["fields"].Rows[x][keyDataSetColumn];

                        // The key value is put in the fourth slot unquoted, with a null filter and
                        // a limit of 1, so the call fetches one cardholder by id.
                        selectCmd = string.Format("call sai.xmlapi_get_cardholder_info('{0}', {1}, '{2}', {3}, null, 1, null, '{4}', 1)", PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName, Convert.ToString(empid), columnListTemp);

                        m_selectAdapter.SelectCommand.Parameters.Clear();
                        m_selectAdapter.SelectCommand.CommandText = selectCmd;

                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            dataSet.Tables[0].Rows.Clear();
                            dataSet.AcceptChanges();
                        }
                        try
                        {
                            m_selectAdapter.Fill(dataSet, m_selectAdapter.TableMappings[0].SourceTable);

                            // Rows[0] is read without a count check. An empty result throws
                            // IndexOutOfRangeException, which the catch below wraps as a failed
                            // fetch.
                            var row = dataSet.Tables[0].Rows[0];
                            if (dataSet.Tables[0].Rows[0]["return"] != DBNull.Value)
                            {
                                if (dataSet.Tables[0].Rows[0]["return"] is short)
                                    returnValue = (Int16)dataSet.Tables[0].Rows[0]["return"];
                                if (dataSet.Tables[0].Rows[0]["return"] is int)
                                    returnValue = (Int32)dataSet.Tables[0].Rows[0]["return"];
                            }

                            if (dataSet.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                                returnMessage = (string)dataSet.Tables[0].Rows[0]["return_msg"];

                            if (returnValue != 0 && returnValue != -46)
                                throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));

                            // Copies only the columns that also exist in "fields" into row x, by
                            // name. Any extra columns in the result are ignored.
                            for (var i = 0; i < dataSet.Tables[0].Columns.Count; i++)
                            {
                                var currentColumnName = dataSet.Tables[0].Columns[i].ColumnName;
                                if (data.Tables["fields"].Columns.Contains(currentColumnName) == false) continue;
                                data.Tables["fields"].Rows[x][currentColumnName] = dataSet.Tables[0].Rows[0][i];
                            }
                        }
                        catch (ProviderException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            throw new ProviderException("PelveRo Provider Error: Get cardholder info failed.", ex);
                        }

                        // A photo is fetched only when #PHOTO# is mapped. isSingleRecord is always
                        // true in this branch.
                        if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains("#PHOTO#") && isSingleRecord)
                        {
                            try
                            {
                                // This command names the procedure and then lists its arguments,
                                // without "call" or parentheses. It sets a 300-second timeout, and
                                // that timeout stays on the shared select command for every later
                                // call.
                                selectCmd = string.Format("sai.xmlapi_get_cardholder_photo '{0}', {1}, '{2}', {3}, null, null, 'JPG', 1", PelveRoProvider.AppID,
                                                PelveRoProvider.TenantID, PelveRoProvider.FormatName, Convert.ToString(empid));

                                m_selectAdapter.SelectCommand.Parameters.Clear();
                                m_selectAdapter.SelectCommand.CommandText = selectCmd;
                                m_selectAdapter.SelectCommand.CommandTimeout = 300;

                                dataSet = new DataSet();
                                m_selectAdapter.Fill(dataSet);

                                // The photo result must have at least one row. A null IMAGE leaves
                                // the photo column unchanged, and otherwise the raw byte array is
                                // stored in it.
                                if (dataSet.Tables[0].Rows[0]["IMAGE"] != DBNull.Value)
                                {
                                    var photoBytes = Convert.ToBase64String((Byte[])dataSet.Tables[0].Rows[0]["IMAGE"]);
                                    var photoSourceColumn = m_selectAdapter.TableMappings[0].ColumnMappings["#PHOTO#"].DataSetColumn;

                                    data.Tables["fields"].Rows[x][photoSourceColumn] = dataSet.Tables[0].Rows[0]["IMAGE"];
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new ProviderException("PelveRo Provider Error: Get cardholder photo failed.", ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each Added or Modified row of data's first table to the server, one
        /// extapi_add_upd_cardholder call per row. Every adapter in m_updateAdapters walks all the
        /// rows using its own column mapping. The server's EMPID is then copied back into the row,
        /// and a mapped photo is uploaded after it. Any nonzero return code stops the run with a
        /// ProviderException.
        /// </summary>
        protected override void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
            var operationName = string.Empty;
            var returnValue = 0;
            var returnMessage = string.Empty;

            try
            {

                foreach (KeyValuePair<string, DbDataAdapter> pair in m_updateAdapters)
                {
                    var updateAdapter = pair.Value;
                    var tableMapping = updateAdapter.TableMappings[0];

                    // The authentication option is set on each adapter's connection before that
                    // adapter sends any row.
                    SetLicense(updateAdapter.SelectCommand.Connection);

                    foreach (DataRow dataRow in data.Tables[0].Rows)
                    {
                        // Unchanged and Detached rows are skipped. Deleted rows make the whole
                        // update throw, because this method has no delete call.
                        if (dataRow.RowState != DataRowState.Added && dataRow.RowState != DataRowState.Modified && dataRow.RowState != DataRowState.Deleted)
                            continue;

                        if (dataRow.RowState == DataRowState.Deleted)
                            throw new ProviderException("PelveRo Provider Error: Deleting cardholders is not supported.");

                        // Builds an assignment list of the form name = 'value'. For example, a new
                        // row with EMPID 5 and NAME O'Neil gives " EMPID = '-1', NAME =
                        // 'O''Neil'". Null values are left out, and #PHOTO# is sent through its
                        // own call.
                        var columnListBuilder = new StringBuilder(string.Empty, 500);
                        for (var i = 0; i < tableMapping.ColumnMappings.Count; i++)
                        {
                            var mapping = tableMapping.ColumnMappings[i];
                            if (mapping.SourceColumn == "#PHOTO#") continue;

                            var dataSetColumn = data.Tables[0].Columns[mapping.DataSetColumn];
                            if (dataRow[mapping.DataSetColumn] != DBNull.Value)
                            {
                                // For an Added row, a non-null EMPID is overwritten with -1 in the
                                // row itself before it is sent, so the server gets -1 instead of a
                                // client-side id. The real id is written back further down.
                                if (dataRow.RowState == DataRowState.Added && mapping.DataSetColumn == "EMPID")
                                    dataRow[mapping.DataSetColumn] = -1;

                                try
                                {
                                    // The EMP_STATUS mapping is sent under the name IN_STATUS,
                                    // with its value in upper case and its quotes doubled.
                                    if (mapping.SourceColumn == "EMP_STATUS")
                                        columnListBuilder.AppendFormat("{0} {1} = '{2}'", (columnListBuilder.Length > 0) ? "," : "",
                                            "IN_STATUS", dataRow[mapping.DataSetColumn].ToString().ToUpper().Replace("'", "''"));
                                    else
                                        if (dataSetColumn.DataType == typeof(DateTime))
                                            columnListBuilder.AppendFormat("{0} {1} = '{2}'", (columnListBuilder.Length > 0) ? "," : "",
                                                mapping.SourceColumn, ((DateTime)dataRow[mapping.DataSetColumn]).ToString("yyyy-MM-dd"));
                                        else
                                        {
                                            var strFieldValue = dataRow[mapping.DataSetColumn].ToString();
                                            strFieldValue = strFieldValue.Replace("'", "''");
                                            columnListBuilder.AppendFormat("{0} {1} = '{2}'", (columnListBuilder.Length > 0) ? "," : "",
                                                mapping.SourceColumn, strFieldValue);
                                        }

                                }
                                catch (Exception ex)
                                {
                                    throw new ProviderException("PelveRo Provider Error: Update cardholder info failed.", ex);
                                }
                            }
                        }

                        // Added rows are sent with "INS" and Modified rows with "UPD". Deleted
                        // rows never reach this point.
                        if (dataRow.RowState == DataRowState.Added)
                            operationName = "INS";
                        else operationName = "UPD";

                        var resultDataSet = new DataSet();
                        // The built list is spliced in unquoted as the procedure's last argument.
                        // The 300-second timeout covers slow writes.
                        updateAdapter.SelectCommand.CommandText = string.Format("call sai.extapi_add_upd_cardholder('{0}', {1}, '{2}', '{3}', {4})",
                        PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName, operationName, columnListBuilder);
                        updateAdapter.SelectCommand.CommandTimeout = 300;
                        updateAdapter.Fill(resultDataSet);

                        // The result must have a row, or the indexer throws. That exception is not
                        // wrapped in ProviderException.
                        var resultRow = resultDataSet.Tables[0].Rows[0];
                        if (resultDataSet.Tables[0].Rows[0]["return"] != DBNull.Value)
                        {
                            if (resultDataSet.Tables[0].Rows[0]["return"] is short)
                                returnValue = (Int16)resultDataSet.Tables[0].Rows[0]["return"];
                            if (resultDataSet.Tables[0].Rows[0]["return"] is int)
                                returnValue = (Int32)resultDataSet.Tables[0].Rows[0]["return"];
                        }

                        if (resultDataSet.Tables[0].Rows[0]["return_msg"] != DBNull.Value)
                            returnMessage = (string)resultDataSet.Tables[0].Rows[0]["return_msg"];

                        // Unlike the read paths, the write path tolerates no nonzero code at all.
                        if (returnValue != 0)
                            throw new ProviderException(string.Format("PelveRo Provider Error: {0}", returnMessage));

                        // The new EMPID is read from the result under the DataSet column name of
                        // the EMPID mapping, parsing a string if needed, and is written back into
                        // the row. For example, a result EMPID of "1042" sets the row's EMPID to
                        // 1042.
                        var newEMPID = 0L;
                        var newEMPIDColumn = tableMapping.ColumnMappings["EMPID"].DataSetColumn;

                        if (resultRow[newEMPIDColumn] != DBNull.Value)
                        {
                            if (resultRow[newEMPIDColumn] is Int32)
                                newEMPID = (Int32)resultRow[newEMPIDColumn];
                            if (resultRow[newEMPIDColumn] is Int64)
                                newEMPID = (Int64)resultRow[newEMPIDColumn];
                            if (resultRow[newEMPIDColumn] is string)
                                newEMPID = long.Parse((string)resultRow[newEMPIDColumn]);

                            dataRow[newEMPIDColumn] = newEMPID;
                        }

                        // The photo is uploaded only when #PHOTO# is mapped and the row holds
                        // bytes. It is sent as Base64 text inside the call, together with the
                        // EMPID the server just returned.
                        if (tableMapping.ColumnMappings.Contains("#PHOTO#"))
                        {
                            var photoDataSetColumn = tableMapping.ColumnMappings["#PHOTO#"].DataSetColumn;
                            try
                            {
                                // A null EMPID in the result leaves newEMPID at 0. That fails here
                                // with "Invalid EMPID number", wrapped as a failed photo update,
                                // even if the row has no photo.
                                if (newEMPID > 0)
                                {
                                    if (dataRow[photoDataSetColumn] != DBNull.Value)
                                    {
                                        var photoBytes = Convert.ToBase64String((Byte[])dataRow[photoDataSetColumn]);
                                        updateAdapter.SelectCommand.CommandText = string.Format("call sai.xmlapi_put_cardholder_photo('{0}', {1}, '{2}', {3}, '{4}', null, null, 'JPG', null, 1)",
                                        PelveRoProvider.AppID, PelveRoProvider.TenantID, PelveRoProvider.FormatName, newEMPID, photoBytes);
                                        updateAdapter.SelectCommand.CommandTimeout = 300;
                                        // The tables from the cardholder call are cleared so the
                                        // photo call's result fills a fresh table.
                                        resultDataSet.Tables.Clear();
                                        updateAdapter.Fill(resultDataSet);
                                    }
                                }
                                else
                                    throw new Exception("Invalid EMPID number.");
                            }
                            catch (Exception ex)
                            {
                                throw new ProviderException("PelveRo Provider Error: Update cardholder photo failed.", ex);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, whether ProviderException or not, leaves the method through
                // this rethrow.
                throw ex;
            }
        }

        protected override object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqFieldName)
        {
            // Returns null, so no auto-increment value is ever read back through this path.
            return null;
        }

        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
            (adapter as OdbcDataAdapter).RowUpdated += UpdateHandler;
        }

        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
            var _adapter = adapter as OdbcDataAdapter;
            // FirstReturnedRecord copies the first record an insert returns back into the DataRow
            // before InsertHandler runs.
            _adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            _adapter.RowUpdated += InsertHandler;
        }

        /// <summary>
        /// Every card-table schema operation throws NotImplementedException, with a message that
        /// names the operation, the connection and the table.
        /// </summary>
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
        #region Private Methods
        /// <summary>
        /// Skips the adapter's own processing of the row, then marks it Added again. AcceptChanges
        /// must come first, because SetAdded works only on an Unchanged row.
        /// </summary>
        private void InsertHandler(object adapter, OdbcRowUpdatedEventArgs e)
        {
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetAdded();
        }

        /// <summary>
        /// Same pattern as InsertHandler, but it marks the row Modified: AcceptChanges makes the
        /// row Unchanged so that SetModified is allowed.
        /// </summary>
        private void UpdateHandler(object adapter, OdbcRowUpdatedEventArgs e)
        {
            e.Status = UpdateStatus.SkipCurrentRow;
            e.Row.AcceptChanges();
            e.Row.SetModified();
        }

        /// <summary>
        /// Runs SET TEMPORARY OPTION CONNECTION_AUTHENTICATION, which applies only to this
        /// connection, so it is repeated for each connection before procedures are called. The cast
        /// needs an OdbcConnection, and ExecuteNonQuery needs that connection to be open.
        /// </summary>
        private void SetLicense(DbConnection connection)
        {
            var cmd = new OdbcCommand("SET TEMPORARY OPTION CONNECTION_AUTHENTICATION='Company=PelveRo;" +
            "Application=Longitude;Signature=YOUR_AUTHENTICATION_SIGNATURE'",
            connection as OdbcConnection);

            cmd.ExecuteNonQuery();
        }
        #endregion
    }
}
