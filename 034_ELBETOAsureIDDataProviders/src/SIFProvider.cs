/*
 * Plugs SQL Server client objects into the AsureID provider framework. The provider hands out
 * SqlClient connections, adapters, commands and command builders, plus the SIF config, adapter and
 * query context. Once a connection string is set, the config builds a schema collection from the
 * database's views. Each view becomes a table schema whose columns are read by selecting one row
 * with key info. The query context rewrites boolean literals in a plain filter string before use.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ELBETO.AsureID.Data;
using System.Data.Common;

namespace ELBETO.AsureID.Data.Providers
{
	[AsureIDDataProvider("2C1298AE-8081-4c94-83E2-6E18413B2C35", DisplayName="AsureID SIF Provider", Description="AsureID Data Provider for SIF")]
	public class SIFProvider : ELBETO.AsureID.Data.Providers.BaseProvider
	{
        public SIFProvider()
		{
        }

        protected override IProviderConfig CreateDataProviderConfig()
        {
            return new SIFProviderConfig();
        }

        public override QueryContext BuildQueryContext()
        {
            return new SIFQueryContext();
        }

        /// <summary>
        /// Returns the same config type as CreateDataProviderConfig, so both base-class paths get
        /// the SIF type conversions and schema lookup.
        /// </summary>
        protected override ELBETO.AsureID.Data.Providers.ProviderConfig BuildProviderConfig()
        {
            return new SIFProviderConfig();
        }

        public override System.Data.Common.DbConnection BuildConnection()
        {
            // The connection has no connection string, so the caller must set ConnectionString
            // before opening it.
            return new System.Data.SqlClient.SqlConnection();
        }

        public override System.Data.Common.DbConnection BuildConnection(string connectionString)
        {
            return new System.Data.SqlClient.SqlConnection(connectionString);
        }

        public override System.Data.Common.DbDataAdapter BuildDataAdaptor()
        {
            return new System.Data.SqlClient.SqlDataAdapter();
        }

        public override System.Data.Common.DbCommand BuildCommand()
        {
            return new System.Data.SqlClient.SqlCommand();
        }

        public override System.Data.Common.DbCommandBuilder BuildCommandBuilder()
        {
            return new System.Data.SqlClient.SqlCommandBuilder();
        }

        protected override ELBETO.AsureID.Data.Providers.BaseAdapter BuildAdapter()
        {
            return new SIFAdapter();
        }
	 
    }

    internal class SIFProviderConfig : ProviderConfig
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
            // A missing connection string fails here with a bare Exception that has no message.
            if (m_connString == null)
            {
                throw new Exception();
            }

            return new SIFSchema().GetDatabaseTableSchemaCollection(this.m_connString, this.m_dbUser, schema);
        }

        public override DatabaseTableSchema GetTableSchema(string tableName)
        {
            // No null check here: the connection string is only used when the schema command runs.
            return new SIFTableSchema(m_connString, tableName);
        }

    }

    internal class SIFTableSchema : DatabaseTableSchema
    {
        public SIFTableSchema()
        {
        }

        public SIFTableSchema(string connString, string tableName)
            : base(connString, tableName)
        {
        }

        protected override System.Data.Common.DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
        {
            // The connection is created lazily from ConnString and kept on the schema object for
            // reuse across calls.
            if (Connection == null)
            {
                Connection = new System.Data.SqlClient.SqlConnection(ConnString);

            }

            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(BuildColumnInfoQuery(folderName, tableSchema), Connection as System.Data.SqlClient.SqlConnection);
            // CloseConnection closes the shared Connection when the reader is closed, so the next
            // call reopens it through the state check above. KeyInfo makes the reader return key
            // and column metadata.
            return cmd.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);
        }

        protected override string BuildColumnInfoQuery(string folderName, string tableSchema)
        {
            // Doubling closing brackets keeps the name quoted, so a]b becomes [a]]b]. A null
            // folder name yields "SELECT top 1 * FROM []".
            string safeName = folderName == null ? null : folderName.Replace("]", "]]");
            return string.Format("SELECT top 1 * FROM [{0}]", safeName);
        }
    }

    internal class SIFSchema : DatabaseSchema
    {
        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connString);

            try
            {
                conn.Open();
                // Only views are listed, not base tables.
                DataTable views = conn.GetSchema(System.Data.SqlClient.SqlClientMetaDataCollectionNames.Views);

                foreach (DataRow row in views.Rows)
                {
                    // If a view name repeats, for example under two schemas, the first entry is
                    // kept and later ones are skipped.
                    if (!_databaseTables.ContainsKey(row["table_name"].ToString()))
                    {

                        SIFTableSchema schemaTable = new SIFTableSchema(connString, row["table_name"].ToString());
                        _databaseTables.Add(row["table_name"].ToString(), schemaTable);
                    }
                }
                

            }
            catch
            {
                // The rethrow keeps the original stack trace, and the finally block closes the
                // connection on success and on failure.
                throw;
            }
            finally
            {

                conn.Close();
            }
        }
    }

    internal class SIFQueryContext : QueryContext
    {
        /// <summary>
        /// Both sort strings default to empty rather than null, so readers can use them without a
        /// null check.
        /// </summary>
        private string m_currentSort = "";
        private string m_reverseSort = "";

        public string CurrentSort { get { return m_currentSort; } set { m_currentSort = value; } }
        public string ReverseSort { get { return m_reverseSort; } set { m_reverseSort = value; } }

        public override void FixFilterValues()
        {
            // The rewrite runs only when there are no structured filter items. For example,
            // "Active = True" becomes "Active = 1". Only the exact spacing "= True" or "= False"
            // is matched.
            if(this.FilterItems.Count == 0)
            {
                this.FilterBy = this.FilterBy.Replace("= True", "= 1");
                this.FilterBy = this.FilterBy.Replace("= False", "= 0");
            }
        }

    }

}
