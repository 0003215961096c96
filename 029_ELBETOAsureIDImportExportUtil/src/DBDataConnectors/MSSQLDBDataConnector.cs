/*
 * MS SQL Server Connector
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.ImportExportUtil.Properties;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
    /// <summary>
    /// Connector for SQL Server through SqlClient. It lazily builds one SqlConnection and
    /// SqlCommand objects bound to it, schema-qualifies table names, and opens and closes the
    /// connection around each operation. Besides reading and writing rows, it lists tables, reads
    /// key values, adds missing target columns with ALTER TABLE, and reads templates from
    /// AS_Template.
    /// </summary>
    public class MSSQLDBDataConnector : DBDataConnector
    {
        /// <summary>
        /// Optional schema. When it is empty, TableName stays unqualified and GetTableNames does
        /// not filter by schema.
        /// </summary>
        private string m_SchemaName;
        public string SchemaName
        {
            get
            {
                return m_SchemaName;
            }
            set
            {
                this.m_SchemaName = value;
            }
        }

        /// <summary>
        /// With SchemaName "dbo" and base name "Cards", this gives "dbo.Cards", which QuoteString
        /// turns into "[dbo].[Cards]". The setter stores only the bare name, so reading the
        /// property back returns the qualified form.
        /// </summary>
        public override string TableName
        {
            get
            {
                return string.IsNullOrEmpty(this.SchemaName) ? base.TableName : (this.SchemaName + "." + base.TableName);
            }
            set
            {
                base.TableName = value;
            }
        }
        protected SqlCommand m_AlterTableCommand;

        /// <summary>
        /// A new array on each call; QuoteString below reads element 0 as the opening delimiter and
        /// element 1 as the closing one.
        /// </summary>
        internal override char[] QuoteCharacter
        {
            get
            {
                return new char[] { '[', ']' };
            }
        }

        /// <summary>
        /// Splits on every dot and brackets each part, doubling any ']' inside a part so it cannot
        /// close the identifier early. "dbo.My]Table" gives "[dbo].[My]]Table]", and "Cards" gives
        /// "[Cards]". A name that itself contains a dot is split as if it were qualified.
        /// </summary>
        protected override string QuoteString(string tableName)
        {
            if (tableName.Contains(".")) // it must be SchemaName.tablename, where tablename is inside sqlquotes but schemaname isn't
            {
                // [tablename]
                // [Schemaname].[tablename]
                // [](.)[](.)
                string[] tmparr = tableName.Split('.');
                StringBuilder retVal = new StringBuilder();
                for (int i = 0; i < tmparr.Length; i++)
                {
                    retVal.Append(QuoteCharacter[0].ToString() + tmparr[i].Replace("]", "]]") + QuoteCharacter[1].ToString());
                    if (i < (tmparr.Length - 1))
                        retVal.Append('.');
                }
                return retVal.ToString();
            }
            else
            {
                return QuoteCharacter[0].ToString() + tableName.Replace("]", "]]") + QuoteCharacter[1].ToString();
            }
        }


        /// <summary>
        /// Opens Connection, reads the "Tables" schema collection, and returns bare TABLE_NAME
        /// values without their schema. Any failure, including a failed open, is replaced by an
        /// exception carrying only the ErrorGettingTables text for this data source, so the
        /// original error is not kept.
        /// </summary>
        public override List<string> GetTableNames()
        {
            List<string> tablenames = new List<string>();
            try
            {
                if (Connection.State != ConnectionState.Open)
                    Connection.Open();
                foreach (DataRow row in Connection.GetSchema("Tables").Rows)
                {
                    // Only tables whose schema exactly matches SchemaName are returned. With no
                    // schema set, tables from every schema are returned.
                    if (string.IsNullOrEmpty(this.SchemaName) || row["TABLE_SCHEMA"].ToString() == this.SchemaName)
                        tablenames.Add(row["TABLE_NAME"].ToString());
                }
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            catch (Exception)
            {
                throw new Exception(string.Format(Resources.ErrorGettingTables, DataSourceName));
            }

            return tablenames;
        }

        /// <summary>
        /// Each command property creates its SqlCommand on first read and binds it to the
        /// Connection of that moment. A command assigned through the setter is returned as is.
        /// </summary>
        public override DbCommand InsertCommand
        {
            get
            {
                if (m_InsertCommand == null)
                {
                    m_InsertCommand = new SqlCommand();
                    m_InsertCommand.Connection = this.Connection;
                }

                return m_InsertCommand;
            }
            set { m_InsertCommand = value; }
        }

        public override DbCommand UpdateCommand
        {
            get
            {
                if (m_UpdateCommand == null)
                {
                    m_UpdateCommand = new SqlCommand();
                    m_UpdateCommand.Connection = this.Connection;
                }

                return m_UpdateCommand;
            }
            set { m_UpdateCommand = value; }
        }

        public override DbCommand DeleteCommand
        {
            get
            {
                if (m_DeleteCommand == null)
                {
                    m_DeleteCommand = new SqlCommand();
                    m_DeleteCommand.Connection = this.Connection;
                }

                return m_DeleteCommand;
            }
            set { m_DeleteCommand = value; }
        }

        /// <summary>
        /// Typed as SqlCommand so AddMissingTargetColumns can hand it straight to a SqlDataAdapter;
        /// the cast requires Connection to be a SqlConnection.
        /// </summary>
        public SqlCommand AlterTableCommand
        {
            get
            {
                if (m_AlterTableCommand == null)
                {
                    m_AlterTableCommand = new SqlCommand();
                    m_AlterTableCommand.Connection = (SqlConnection)this.Connection;
                }

                return m_AlterTableCommand;
            }
            set { m_AlterTableCommand = value; }
        }

        /// <summary>
        /// Returns the same SqlConnection each time. Whenever it is not open, its connection string
        /// is rebuilt from the current settings, so changes to the server, database or credentials
        /// apply at the next open. An open connection is never given a new string.
        /// </summary>
        public override DbConnection Connection
        {
            get
            {
                if (m_Connection == null)
                {
                    m_Connection = new SqlConnection();
                }

                if (m_Connection.State != ConnectionState.Open)
                    m_Connection.ConnectionString = BuildConnectionString();

                return m_Connection;
            }
        }

        /// <summary>
        /// Created on first read without any commands attached.
        /// </summary>
        public override DataAdapter Adapter
        {
            get
            {
                if (m_Adapter == null)
                {
                    m_Adapter = new SqlDataAdapter();
                }

                return m_Adapter;
            }
            set { m_Adapter = value; }
        }

        protected override void AddParameter(string ParameterName, DbType type, ref DbCommand command)
        {
            SqlParameter addedParameter;
            // http://msdn.microsoft.com/en-us/library/system.data.idatarecord.getbytes(VS.80).aspx - Need to use the SqlDbType here.
            if (type == DbType.Binary)
            {
                addedParameter = new SqlParameter(ParameterName, SqlDbType.Image);
            }
            else
            {
                addedParameter = new SqlParameter(ParameterName, type);
            }
            command.Parameters.Add(addedParameter);
        }

        /// <summary>
        /// Deletes one key at a time. For each value it opens the connection, rebuilds the delete
        /// statement, binds one parameter named after the primary-key link's source column, and
        /// lets the using block close the connection. DeletedRecords grows by one per key that
        /// removed at least one row, not by the row count: three keys where one matches two rows
        /// and one matches none add 2. A failing key raises two events and the loop goes on.
        /// </summary>
        public override void DeleteData(System.Collections.ArrayList KeyValues)
        {
            OnImportExportEvent(new ImportExportEventArgs("Removing Rows for Archive."));
            Linker keyLink = GetPKLink();
            foreach (object key in KeyValues)
            {
                // Cleared for each key so the previous key's parameter is not sent again.
                DeleteCommand.Parameters.Clear();
                using (this.Connection)
                {

                    try
                    {
                        this.Connection.Open();
                        DeleteCommand.CommandText = CreateDeleteStatement();
                        DeleteCommand.Parameters.Add(new SqlParameter(QuoteParameter(keyLink.SourceColumn.Name), key));
                        if (DeleteCommand.ExecuteNonQuery() > 0)
                            this.DeletedRecords++;
                    }
                    catch (Exception ex)
                    {
                        OnImportExportEvent(new ImportExportEventArgs("Error Deleting Data row"));
                        OnImportExportEvent(new ImportExportEventArgs(ex.Message));
                    }
                }
            }

            OnImportExportEvent(new ImportExportEventArgs(string.Format("Removed {0} Rows", this.DeletedRecords)));
        }

        /// <summary>
        /// Runs the delete-all statement on a connection of its own rather than the shared one.
        /// Errors are reported as events, not thrown, and the RemovedAllRecords event is raised
        /// after the try in either case.
        /// </summary>
        public override void DeleteAllData()
        {
            OnImportExportEvent(new ImportExportEventArgs(Resources.RemovingAllRecordsForArchive));
            DeleteCommand.Parameters.Clear();

            try
            {
                // A new SqlConnection starts closed, so the block below always sets the connection
                // string and opens it. This replaces whatever connection DeleteCommand held
                // before.
                DeleteCommand.Connection = new SqlConnection();

                if (DeleteCommand.Connection.State != ConnectionState.Open)
                {
                    DeleteCommand.Connection.ConnectionString = this.BuildConnectionString();
                    DeleteCommand.Connection.Open();
                }

                DeleteCommand.CommandText = this.CreateDeleteAllStatement();
                DeleteCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorRemovingAllRecords));
                OnImportExportEvent(new ImportExportEventArgs(ex.Message));
            }
            OnImportExportEvent(new ImportExportEventArgs(Resources.RemovedAllRecords));


        }

        /// <summary>
        /// Wraps the SELECT from CreateReadDataSelectStatement for TableName and keys in a
        /// SqlDataAdapter on this connector's Connection.
        /// </summary>
        protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
        {
            return new SqlDataAdapter(this.CreateReadDataSelectStatement(TableName, keys), (SqlConnection)this.Connection);
        }

        /// <summary>
        /// Loads only the column schema of the qualified table (names, types and keys, no rows)
        /// through FillSchema with SchemaType.Source. If anything fails, the empty or partly filled
        /// DataTable is still passed to the GetTableInfo(DataTable) overload.
        /// </summary>
        public override TableInfo GetTableInfo()
        {
            DataTable tmptable = new DataTable(TableName);
            try
            {
                using (this.Connection)
                {
                    string sqlstatement = string.Empty;
                    SqlDataAdapter araAdapter = new SqlDataAdapter(string.Format("Select * from {0}", QuoteString(this.TableName)), (SqlConnection)this.Connection);
                    if (this.Connection.State != ConnectionState.Open)
                        this.Connection.Open();
                    araAdapter.FillSchema(tmptable, SchemaType.Source);
                }
            }
            catch (Exception)
            {
                // we will just return what we can back. 
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return this.GetTableInfo(tmptable);
        }

        /// <summary>
        /// Trailing backslashes are stripped from the server name, so "MYSERVER\" becomes
        /// "MYSERVER" while "MYSERVER\SQLEXPRESS" is left alone. With integrated security, the user
        /// name and password are left out of the string.
        /// </summary>
        public override string BuildConnectionString()
        {
            System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            // http://www.connectionstrings.com/sql-server-2008 - Tip remoev trailing '\' if backslash
            const string BACKSLASH = "\\";
            builder.DataSource = this.DataSourceName.TrimEnd(BACKSLASH.ToCharArray());
            builder.InitialCatalog = this.DatabaseName;
            if (!this.UseIntegratedSecurity)
            {
                builder.UserID = this.UserName;
                builder.Password = this.Password;
            }
            else
            {
                builder.IntegratedSecurity = true;
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// Reads every value of the primary-key link's target column from the whole table, each
        /// turned into a string; ints 7 and 12 give "7" and "12". An empty table gives an empty
        /// list, and the connection is closed on every path.
        /// </summary>
        protected override List<string> GetKeys()
        {
            List<string> keys = new List<string>();
            DataTable keyTable = new DataTable(TableName);
            try
            {
                using (this.Connection)
                {
                    string sqlstatement = string.Empty;
                    SqlDataAdapter araAdapter = new SqlDataAdapter(string.Format("Select {0} from {1}", QuoteString(GetPKLink().TargetColumn.DBFieldName), QuoteString(this.TableName)), (SqlConnection)this.Connection);
                    if (this.Connection.State != ConnectionState.Open)
                        this.Connection.Open();
                    araAdapter.Fill(keyTable);
                    if (keyTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in keyTable.Rows)
                        {
                            keys.Add(row[0].ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A failure gives an event and stops the import, as the base class does.
                OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorRetrievingKeyValues));
                throw;
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return keys;
        }

        /// <summary>
        /// Creates the insert and update statements. Overloaded method.
        /// </summary>
        protected override string CreateInsertStatement()
        {
            // If any link targets a key column, a single SET IDENTITY_INSERT ... ON line is placed
            // before the INSERT, and the break keeps it to one, so explicit key values can be
            // written.
            StringBuilder insert = new StringBuilder();
            for(int x = 0;x<LinkArray.Length;x++)
            {
                if (LinkArray[x].TargetColumn.isKey)
                {
                    insert.AppendFormat("SET IDENTITY_INSERT {0} ON\n",QuoteString(TableName));
                    break;
                }
            }
            insert.AppendFormat("Insert into {0} ( ", QuoteString(TableName));

            List<string> fieldNames = new List<string>();
            string[] parametersPrepared = new string[LinkArray.Length];
            // insert in the non-file columns.
            for (int x = 0; x < LinkArray.Length; x++)
            {
                if (!LinkArray[x].IsFileImport)
                {
                    fieldNames.Add(LinkArray[x].TargetColumn.DBFieldName);
                }
            }

            // insert the file import columns after.
            for (int x = 0; x < LinkArray.Length; x++)
            {
                if (LinkArray[x].IsFileImport)
                {
                    fieldNames.Add(LinkArray[x].TargetColumn.DBFieldName);
                }
            }

            for (int x = 0; x < fieldNames.Count; x++)
            {
                insert.Append(QuoteString(fieldNames[x]));
                if (x != (fieldNames.Count - 1))
                    insert.Append(", ");
            }
            insert.Append(") VALUES (");
            for (int x = 0; x < fieldNames.Count; x++)
            {
                insert.Append(QuoteParameter(fieldNames[x]));
                if (x != (fieldNames.Count - 1))
                    insert.Append(", ");
            }
            insert.Append(")");
            return insert.ToString();
        }

        /// <summary>
        /// This method will add the missing columns as we need them. Call this method before your executing the insert/update and after you 
        /// make your mapping in the findimportmapping function.
        /// </summary>
        protected override void AddMissingTargetColumns()
        {
            // Reads the table's column list with a one-row schema query, then issues one ALTER
            // TABLE ADD for each link whose target ObjectName is not among those columns. If the
            // schema read fails, the column list is empty, so an ALTER is attempted for every
            // link. Failed ALTERs are ignored and the loop continues.
            using (SqlDataAdapter _adapter = new SqlDataAdapter(this.AlterTableCommand))
            {

                DataTable _metaTable = new DataTable(@"ImportTable");
                try
                {
                    this.AlterTableCommand.CommandText = string.Format(@"select TOP 1 * from {0}", QuoteString(TableName));
                    _adapter.FillSchema(_metaTable, SchemaType.Source);
                }
                catch
                {
                }

                for (int x = 0; x < LinkArray.Length; x++)
                {
                    // Int32 and Int64 become BIGINT, DateTime becomes DATETIME, Boolean becomes
                    // BIT, Object and Binary become IMAGE, and anything else becomes VARCHAR(255).
                    // A String column Dept on dbo.Cards gives "ALTER TABLE [dbo].[Cards] ADD
                    // [Dept] VARCHAR(255)".
                    if (!_metaTable.Columns.Contains(LinkArray[x].TargetColumn.ObjectName))
                    {
                        // we do not have this in the table. We need to alter it.
                        this.AlterTableCommand.CommandText = string.Format(@"ALTER TABLE {0} ADD {1} {2}",
                        QuoteString(TableName),
                        QuoteString(LinkArray[x].TargetColumn.DBFieldName),
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Int64 ||
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Int32 ||
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Int64 ? "BIGINT" :
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.DateTime ? "DATETIME" :
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Boolean ? "BIT" :
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Object ||
                        LinkArray[x].TargetColumn.DBDataType == System.Data.DbType.Binary ?
                        "IMAGE" : "VARCHAR(255)");


                        // The connection is opened by the first ALTER that needs it and is not
                        // closed inside this loop, so later ALTERs reuse it.
                        if (this.AlterTableCommand.Connection.State != ConnectionState.Open)
                        {
                            this.AlterTableCommand.Connection.Open();
                        }
                        try
                        {
                            this.AlterTableCommand.ExecuteNonQuery();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the AS_Template row whose AName equals templateName, passing the name as a
        /// parameter rather than as inlined text. Returns the TmpFile bytes of the first match, or
        /// null when nothing matches. Only SqlException is wrapped with the
        /// ErrorConnectingToDatabase message; other exceptions propagate unchanged. The connection
        /// is closed on every path.
        /// </summary>
        public override byte[] RetrieveAID5Template(string templateName)
        {
            byte[] fileData = null;
            using (this.Connection)
            {
                try
                {
                    DataTable tmpTable = new DataTable();
                    SqlCommand tmpCommand = new SqlCommand(string.Format("Select * FROM [AS_Template] where [AName]={0}", QuoteParameter(@"AName")),
                        (SqlConnection)this.Connection);
                    tmpCommand.Parameters.Add(new SqlParameter(QuoteParameter("AName"), templateName));

                    SqlDataAdapter adapter = new SqlDataAdapter(tmpCommand);

                    if (this.Connection.State != ConnectionState.Open)
                        this.Connection.Open();

                    adapter.Fill(tmpTable);

                    if (tmpTable.Rows.Count > 0)
                    {
                        fileData = (byte[])tmpTable.Rows[0]["TmpFile"];
                    }

                }
                catch (SqlException e)
                {
                    throw new Exception(Resources.ErrorConnectingToDatabase, e);
                }
                finally
                {
                    if (this.Connection.State != ConnectionState.Closed)
                        this.Connection.Close();
                }
            }

            return fileData;
        }

        /// <summary>
        /// Returns every AName in AS_Template as a string, in the order the reader yields them; an
        /// empty table gives an empty list. A SqlException is wrapped as in the other template
        /// methods.
        /// </summary>
        public override List<string> RetrieveAID5TemplateNames()
        {
            List<string> templates = new List<string>();
            using (this.Connection)
            {
                try
                {
                    SqlCommand Command = new SqlCommand();
                    Command.CommandText = @"Select AName from AS_Template";
                    Command.Connection = (SqlConnection)this.Connection;
                    if (this.Connection.State != ConnectionState.Open)
                        this.Connection.Open();
                    SqlDataReader resultReader = Command.ExecuteReader();
                    while (resultReader.Read())
                    {
                        templates.Add(resultReader[0].ToString());
                    }
                }
                catch (SqlException e)
                {
                    throw new Exception(Resources.ErrorConnectingToDatabase, e);
                }
                finally
                {
                    if (this.Connection.State != ConnectionState.Closed)
                        this.Connection.Close();
                }
            }

            return templates;
        }

        /// <summary>
        /// Runs the same lookup as RetrieveAID5Template but returns the TableName column of the
        /// first match, or an empty string when no template has that name.
        /// </summary>
        public override string RetrieveAID5TemplateTableName(string TemplateName)
        {
            string tmpName = string.Empty;
            using (this.Connection)
            {
                try
                {
                    DataTable tmpTable = new DataTable();
                    SqlCommand tmpCommand = new SqlCommand(string.Format("Select * FROM [AS_Template] where [AName]={0}", QuoteParameter(@"AName")),
                        (SqlConnection)this.Connection);
                    tmpCommand.Parameters.Add(new SqlParameter(QuoteParameter("AName"), TemplateName));

                    SqlDataAdapter adapter = new SqlDataAdapter(tmpCommand);

                    if (this.Connection.State != ConnectionState.Open)
                        this.Connection.Open();

                    adapter.Fill(tmpTable);

                    if (tmpTable.Rows.Count > 0)
                    {
                        tmpName = (string)tmpTable.Rows[0]["TableName"];
                    }

                }
                catch (SqlException e)
                {
                    throw new Exception(Resources.ErrorConnectingToDatabase, e);
                }
                finally
                {
                    if (this.Connection.State != ConnectionState.Closed)
                        this.Connection.Close();
                }
            }

            return tmpName;

        }
    }
}
