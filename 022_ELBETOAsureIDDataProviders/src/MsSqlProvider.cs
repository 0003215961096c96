/*
 * Supplies the SQL Server versions of the base provider's factory methods: connections, commands,
 * data adapters, command builders, query contexts, configs and adapters. MsSqlProviderConfig
 * converts type names through TypeConverters and builds schema objects from its stored connection
 * string. MsSqlSchema opens a connection, reads table and view metadata for one database schema
 * and registers an MsSqlTableSchema under each name. MsSqlTableSchema runs a one-row SELECT with
 * key info to read column metadata, for example to list ntext columns. MsSqlQueryContext turns
 * True and False literals in simple filter text into 1 and 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Common;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Provides the Microsoft SQL database objects.
    /// </summary>
    [AsureIDDataProvider("39E77661-AD97-4761-AE58-63334A2EC97B",
        DisplayName="AsureID MS SQL Provider", Description="AsureID Data Provider for Microsoft SQL Server version 7 or later")]
    public class MsSqlProvider : BaseProvider
    {
        public MsSqlProvider()
        {
        }

        /// <summary>
        /// Both config factories return a new MsSqlProviderConfig, so each call yields a separate
        /// instance.
        /// </summary>
        protected override IProviderConfig CreateDataProviderConfig()
        {
            return new MsSqlProviderConfig();
        }

        public override QueryContext BuildQueryContext()
        {
            return new MsSqlQueryContext();
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            return new MsSqlProviderConfig();
        }

        public override DbConnection BuildConnection()
        {
            return new SqlConnection();
        }

        public override DbConnection BuildConnection(string connectionString)
        {
           return new SqlConnection(connectionString);
        }

        public override DbDataAdapter BuildDataAdaptor()
        {
            return new SqlDataAdapter();
        }

        public override DbCommand BuildCommand()
        {
            return new SqlCommand();
        }

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return new SqlCommandBuilder();
        }

        protected override BaseAdapter BuildAdapter()
        {
            return new MsSqlAdapter();
        }
    }

    
    internal class MsSqlProviderConfig : ProviderConfig
    {
        protected override DbType StrToDbType(string dbType)
        {
            return TypeConverters.SqlStrToDbType(dbType);
        }

        protected override string DbTypeToSqlStr(DbType dbType)
        {
            return TypeConverters.DbTypeToSqlStr(dbType);
        }

        public override DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            // The connection string must be set before a schema is requested; otherwise a plain
            // Exception with no message is thrown.
            if (m_connString == null)
            {
                throw new Exception();
            }
            // A new MsSqlSchema is created on each call and given the stored connection string,
            // user and requested schema.
            return new MsSqlSchema().GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
            
        }

        public override DatabaseTableSchema GetTableSchema(string tableName)
        {
            return new MsSqlTableSchema(m_connString, tableName);
        }
       
    }

    internal class MsSqlTableSchema : DatabaseTableSchema
    {
        public MsSqlTableSchema()
        {
        }

        public MsSqlTableSchema(string connString, string tableName)
            : 
            base(connString, tableName)
        {
        }

        protected override DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
        {             
            // The connection is created lazily from ConnString and reused on later calls while the
            // property still holds it.
            if (Connection == null)
            {
                Connection = new SqlConnection(ConnString);
            }
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
          
            SqlCommand com = new SqlCommand(BuildColumnInfoQuery(folderName, tableSchema), Connection as SqlConnection);
            // KeyInfo adds key column details to the reader's schema table, and CloseConnection
            // closes the connection when the reader is closed, so callers must dispose the reader.
            return com.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);  

        }

        protected override string BuildColumnInfoQuery(string folderName, string tableSchema)
        {
            // A null or empty schema falls back to dbo.
            string schema = "dbo";
            if (!string.IsNullOrEmpty(tableSchema))
            {
                schema = tableSchema;
            }
            // TOP 1 keeps the data read small, since only the column metadata is used; for
            // example, table a]b in schema dbo gives SELECT top 1 * FROM [dbo].[a]]b].
            return string.Format("SELECT top 1 * FROM [{0}].[{1}]", QuoteName(schema), QuoteName(folderName));
        }

        private static string QuoteName(string name)
        {
            // Doubling ] escapes it inside a bracket-quoted name; null passes through and
            // string.Format renders it as empty brackets.
            return name == null ? null : name.Replace("]", "]]");
        }

        public List<string> GetListOfNtextColumn(string folderName, string tableSchema)
        {
            List<string> nTextCulumnNameList = new List<string>();
            using (DbDataReader reader = ExecuteSchemaCommand(folderName, tableSchema))
            {
                DataRowCollection drc = reader.GetSchemaTable().Rows;
                foreach (DataRow dr in drc)
                {
                    // ProviderType holds the SqlDbType value for each column, so comparing it with
                    // NText picks out ntext columns by name.
                    if ((SqlDbType)dr["ProviderType"] == SqlDbType.NText) nTextCulumnNameList.Add(dr["ColumnName"].ToString());
                }
            }
            // An empty list is returned when the table has no ntext columns.
            return nTextCulumnNameList;
        }
    }

    internal class MsSqlSchema : DatabaseSchema
    {
        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
        {
            SqlConnection conn = new SqlConnection(connString);
            //Need to grab info on tables/views here, and get info on filds.
            if (string.IsNullOrEmpty(schema))
            {
                schema = "dbo";
            }
            try
            {
                conn.Open();
                DataTable AllTableTable = conn.GetSchema(SqlClientMetaDataCollectionNames.Tables);
                // Tables are registered before views, so a view whose name matches an already
                // registered table is skipped; the schema match is exact string equality.
                foreach (DataRow dr in AllTableTable.Rows)
                {
                    //we only get the tables of the requested schema
                    if (!_databaseTables.ContainsKey(dr["table_name"].ToString()) && (dr["TABLE_SCHEMA"].ToString() == schema))
                    {
                        MsSqlTableSchema tableSchema = new MsSqlTableSchema(connString, dr["table_name"].ToString());
                        _databaseTables.Add(dr["table_name"].ToString(), tableSchema);
                    }
                }

                // Views go through the same schema filter and duplicate-name check as tables.
                DataTable AllViewTable = conn.GetSchema(SqlClientMetaDataCollectionNames.Views);
                foreach (DataRow dr in AllViewTable.Rows)
                {
                    if (!_databaseTables.ContainsKey(dr["table_name"].ToString()) && (dr["TABLE_SCHEMA"].ToString() == schema))
                    {
                        MsSqlTableSchema tableSchema = new MsSqlTableSchema(connString, dr["table_name"].ToString());
                        _databaseTables.Add(dr["table_name"].ToString(), tableSchema);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The connection is closed in every case, and any error is rethrown unchanged by
                // the catch above.
                conn.Close();
            }
        }
        
    }

    internal class MsSqlQueryContext : QueryContext
    {

        public string CurrentSort
        {
            get { return m_currentSort; }
            set { m_currentSort = value; }
        }

        public string ReverseSort
        {
            get { return m_reverseSort; }
            set { m_reverseSort = value; }
        }

        #region QueryContext Members

        public override void FixFilterValues()
        {
            // The rewrite runs only when there are no structured filter items; for example, Active
            // = True becomes Active = 1, while =True without a space is left unchanged.
            if (FilterItems.Count == 0) 
            { // if filter is simple, replace the boolean literals
                string from = "= True";
                this.FilterBy = this.FilterBy.Replace(from, "= 1");
                from = "= False";
                this.FilterBy = this.FilterBy.Replace(from, "= 0");
            }
        }      
        /// <summary>
        /// Both sort fields start as empty strings rather than null.
        /// </summary>
        private string m_currentSort = "";
        private string m_reverseSort = "";
       

        #endregion
    }
    
}
