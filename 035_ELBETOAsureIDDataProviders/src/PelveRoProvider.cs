using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;


namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// The GUID identifies this provider to the host program and must stay the same for existing
    /// configurations to keep resolving to it.
    /// </summary>
    [AsureIDDataProvider("1AB4FCA0-59E5-47f9-816B-FA851A8A734D", DisplayName = "PelveRo Provider", Description = "PelveRo Provider")]
    
    public class PelveRoProvider : BaseProvider
    {
        /// <summary>
        /// These static values are the arguments of the field-list stored procedure and are shared
        /// by every instance of the provider.
        /// </summary>
        public static string AppID = "asureid";
        public static int TenantID = 0;
        public static string FormatName = string.Empty;

        public PelveRoProvider()
        {

        }

        protected override IProviderConfig CreateDataProviderConfig()
        {
            return new PelveRoProviderConfig();
        }

        public override QueryContext BuildQueryContext()
        {
            return new PelveRoQueryContext();
        }

        /// <summary>
        /// This will be called only if another provider calls Configure on "this" object
        /// with a providerConfiguration xml element (e.g for getting a default provider from config file...
        /// </summary>
        /// <returns>valid provider config object or null (subclasses MUST handle null!!!) </returns>
        protected override ProviderConfig BuildProviderConfig()
        {
            return new PelveRoProviderConfig();
        }


        // ++++++++ abstract methods from BaseProvider ++++++++ //

        public override DbConnection BuildConnection()
        {
            return new OdbcConnection();
        }

        /// <summary>
        /// Get the DbConnection object for this Data Provider.  Could be any type of DbConnection 
        /// (OleDBConnection, MySQLConnection, etc.)
        /// </summary>
        /// <param name="connectionString">The connection string to instantiate the connection object with</param>
        /// <returns>The DbConnection object</returns>
        public override DbConnection BuildConnection(string connectionString)
        {
            return new OdbcConnection(connectionString);
        }

        /// <summary>
        /// Get the DbDataAdapter object for this Data Provider.  Could be any type of DbCataAdapter 
        /// (OleDBDataAdapter, MySQLDataAdapter, etc.)
        /// </summary>
        /// <returns>The DbDataAdapter object</returns>
        public override DbDataAdapter BuildDataAdaptor()
        {
            return new OdbcDataAdapter();
        }

        /// <summary>
        /// Get the DbCommand object for this Data Provider.  Could be any type of DbCommand 
        /// (OleDBCommand, MySQLCommand, etc.)
        /// </summary>
        /// <returns>The DbCommand object</returns>
        public override DbCommand BuildCommand()
        {
            return new OdbcCommand();
        }

        /// <summary>
        /// Get the DbCommandBuilder object for this Data Provider.  Could be any type of DbCommandBuilder 
        /// (OleDBCommandBuilder, MySQLCommandBuilder, etc.)
        /// </summary>
        /// <returns>The DbCommandBuilder object</returns>

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return new OdbcCommandBuilder();
        }

        /// <summary>
        /// Create a DBAdapter for the Provider... Each provider implementation should have a basic and advanced data 
        /// adapters or perhaps just the one adpater for both basic and advanced...
        /// </summary>
        /// <returns></returns>
        protected override BaseAdapter BuildAdapter()
        {
            return new PelveRoAdapter();
        }

    }

     /// <summary>
     /// PelveRoProviderConfig extends the ProviderConfig class... 
     /// </summary>
     /// 
    class PelveRoProviderConfig : ProviderConfig
    {

        // Provider-specific handles for data types

        protected override DbType StrToDbType(string dbType)
        {
            return TypeConverters.SqlStrToDbType(dbType);
        }

        protected override string DbTypeToSqlStr(DbType dbType)
        {
            return TypeConverters.DbTypeToSqlStr(dbType);
        }

        /// <summary>
        /// Get the Schema of the Provider... This method is usually called on the Denormalized 
        /// schema (the real schema in the source database) to get all of the schema collection. 
        /// Later the mappings as defined in the config are run over this combined schema which 
        /// makes a superSchema (superSet of the database schema and the config's field schema)...
        /// </summary>
        /// <param name="schema"></param>
        /// <returns></returns>
        public override DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            // A config without a connection string cannot build a schema, so it fails before any
            // database work.
            if (m_connString == null) { throw new Exception(); }
            string dbUser = DbUser;
            return new PelveRoSchema().GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }

        public override DatabaseTableSchema GetTableSchema(string tableName)
        {
            return new PelveRoTableSchema(m_connString, tableName);
        }
    }

    class PelveRoTableSchema : DatabaseTableSchema
    {
        public PelveRoTableSchema() : base() 
        { 
            //nothing to do
        }

        public PelveRoTableSchema(string connString, string tableName) : base(connString, tableName) 
        { 
            //nothing to do
        }

        /// <summary>
        /// Execute the schema (list of columns, datatypes, etc.) 
        /// command of the database table and return the reader object
        /// </summary>
        /// <param name="tableSchema">
        /// Normally this string is a SQL alias (i.e. 'AS some_other_name') 
        /// when it's a table name (which would ignore the table name arg);
        /// however in cases where the query is not on a direct 
        /// database table, but a generated query (possibly a cross table query
        /// involving a UNION SQL statement) then the 
        /// query is returned rather than the table name (this example supports an 
        /// MultiFormat provider where a virtual "table" is built 
        /// from the UNIONS of two disparate tables)...
        /// </param>
        /// <returns>
        /// A DBDataReader object that can be messed. Usually the responsibility of 
        /// the caller to close the reader and the connection used to build the reader
        /// </returns>
        protected override DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
        {

            // The connection is created lazily and reused across calls; it is opened only when not
            // already open, since opening an open OdbcConnection throws.
            if (base.Connection == null)
            {
                base.Connection = new OdbcConnection(base.ConnString);
            }
            if (base.Connection.State != System.Data.ConnectionState.Open)
            {
                base.Connection.Open();
            }

            OdbcCommand command = new OdbcCommand(this.BuildColumnInfoQuery(folderName, tableSchema), base.Connection as OdbcConnection);
            // CloseConnection ties the connection's lifetime to the reader, so the caller closes
            // both by closing the reader; KeyInfo asks the driver for key column metadata along
            // with the rows.
            return command.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);
        }

       
        protected override String BuildColumnInfoQuery(string folderName, string tableSchema)
        {
           
            // The three values are spliced into SQL text rather than bound as parameters; the two
            // strings pass through EscapeLiteral so a quote inside them cannot close the literal
            // early, while TenantID is an int and is formatted without quotes.
            return string.Format("call sai.xmlapi_get_field_list('{0}', {1}, '{2}', 2)", EscapeLiteral(PelveRoProvider.AppID), PelveRoProvider.TenantID, EscapeLiteral(PelveRoProvider.FormatName));
        }

        private static string EscapeLiteral(string value)
        {
            // Doubling each single quote keeps it inside a SQL string literal, e.g. O'Neil becomes
            // O''Neil; a null value becomes an empty literal instead of throwing.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Item schemas are not looked up by this provider
        /// </summary>
        /// <param name="itemName">the name of the item</param>
        /// <returns>Always null</returns>
        public override DataFieldSchema GetItemSchema(DbConnection connection, string folderName, string itemName, string tableSchema)
        {
            // Single items are not looked up; callers must handle the null.
            return null;
        }

        public override DataFieldSchemaCollection GetDataFields(string tableSchema)
        {
            // lazy-fetch...
            if (_dataFields.Count > 0) { return _dataFields; }

            DbDataReader reader = null;

            try
            {
                reader = this.ExecuteSchemaCommand(_name, tableSchema);
                DataFieldSchema dataFieldSchema;
                while (reader.Read())
                {
                    dataFieldSchema = new DataFieldSchema();
                        // Every field from the stored procedure is exposed to .NET as a string,
                        // whatever its database domain.
                        dataFieldSchema.SystemType = typeof(String);
                    try
                    {
                        // An unknown or null domain makes the conversion or the cast throw, and
                        // the field then falls back to DbType.String rather than being dropped.
                        dataFieldSchema.DataType = TypeConverters.SqlStrToDbType((String)reader["domain"]); 

                    }
                    catch
                    {

                        dataFieldSchema.DataType = DbType.String;
                    }
                    try
                    {
                        // A duplicate or null field name throws here and is swallowed, so the
                        // first occurrence of a name wins and the rest are skipped.
                        _dataFields.Add((String)reader["field_names"], dataFieldSchema);
                    }
                    catch
                    {
                    }
                    
                }
                // The photo field is appended after the listed fields because the stored procedure
                // does not return it; it is added on every successful fetch, so the list always
                // ends with it.
                dataFieldSchema = new DataFieldSchema();
                dataFieldSchema.SystemType = typeof(byte[]);
                dataFieldSchema.DataType = DbType.Binary;
                _dataFields.Add(DatabaseTableSchema.PhotoFieldName, dataFieldSchema);
            }
            catch (ProviderException ex)
            {
                // Provider errors are passed on as they are so they are not wrapped twice by the
                // general handler below.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a connection or driver error, is wrapped with the
                // table name so the caller receives a single exception type.
                throw new ProviderException(String.Format("PelveRo Provider Error: " +
                    "An error occurred trying to get the schema of {0}", _name), ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }

            return _dataFields;
        }

    

    /// <summary>
    /// Each schema-table column is read on its own so that a missing or unconvertible value falls
    /// back to a default instead of failing the whole row.
    /// </summary>
    protected override DataFieldSchema FillSchema(DataRow row)
        {
            DataFieldSchema dbFieldData = new DataFieldSchema();
            dbFieldData.Name = row["ColumnName"].ToString();
            try { dbFieldData.KeyField = Convert.ToBoolean(row["IsKey"]); }
            catch { dbFieldData.KeyField = false; }
            try { dbFieldData.Identity = Convert.ToBoolean(row["IsIdentity"]); }
            catch { dbFieldData.Identity = false; }
            // The type is looked up only in the assembly that defines Int32, so types outside the
            // core library resolve to null and DataType then falls back to String.
            try { dbFieldData.SystemType = typeof(Int32).Assembly.GetType(row["DataType"].ToString()); }
            catch { dbFieldData.SystemType = typeof(System.Int32);}
            // This works only where the .NET type name matches a DbType member, e.g. Int32 or
            // String; other names such as Byte[] parse to nothing and fall back to String.
            try { dbFieldData.DataType = (System.Data.DbType)Enum.Parse(typeof(System.Data.DbType), dbFieldData.SystemType.Name); }
            catch { dbFieldData.DataType = System.Data.DbType.String; }
            // 100 characters and a precision of 10 are the defaults when the driver reports no
            // usable value.
            try { dbFieldData.MaxCharacters = Convert.ToInt32(row["ColumnSize"]); }
            catch { dbFieldData.MaxCharacters = 100; }
            try { dbFieldData.Size = Convert.ToInt32(row["NumericPrecision"]); }
            catch { dbFieldData.Size = 10; }
            try { dbFieldData.AllowDBNull = Convert.ToBoolean(row["AllowDBNull"]); }
            catch { dbFieldData.AllowDBNull = false; }
            try { dbFieldData.AutoIncrement = Convert.ToBoolean(row["IsAutoIncrement"]); }
            catch { dbFieldData.AutoIncrement = false; }
            try { dbFieldData.Compute = Convert.ToBoolean(row["IsExpression"]); }
            catch { dbFieldData.Compute = false; }
            try { dbFieldData.Long = Convert.ToBoolean(row["IsLong"]); }
            catch { dbFieldData.Long = false; }
            return dbFieldData;
        }
}


    /// <summary>
    /// This class is the Provider Schema... It wraps all of the SchemaTables
    /// in that is basically the schema of the provider...
    /// </summary>
    class PelveRoSchema : DatabaseSchema
    {
     

        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
        {
            // The provider exposes a single virtual table named after FormatName; the schema
            // argument is not used.
            PelveRoTableSchema tableSchema = new PelveRoTableSchema(connString, PelveRoProvider.FormatName);
            _databaseTables.Add(PelveRoProvider.FormatName, tableSchema);
        }


    }

    class PelveRoQueryContext : QueryContext
    {
        private string m_currentSort = "";
        private string m_reverseSort = "";
        public string CurrentSort
        {
            get { return m_currentSort; }
            set { 
                m_currentSort = value; 
            }
        }

        public string ReverseSort
        {
            get { return m_reverseSort; }
            set { 
                m_reverseSort = value; 
            }
        }

    }
}
