/*
 * Plugs MySQL into the AsureID provider framework. MySqlProvider is a factory: its overrides give
 * BaseProvider MySql.Data connections, commands, adapters and command builders, plus
 * MySQL-specific config, query-context and adapter objects. MySqlProviderConfig sends type-name
 * conversions to MySqlDBTypeConverter and creates the schema objects. MySqlSchema lists the tables
 * through GetSchema("Tables") and creates one MySqlTableSchema per distinct name. Each
 * MySqlTableSchema supplies a reader and a per-row field mapping to the base DatabaseTableSchema.
 * The config's connection string must be set before GetProviderSchema runs.
 */
using System;
using System.Data;
using System.Data.Common;

using MySql.Data.MySqlClient;


namespace ELBETO.AsureID.Data.Providers
{

    [AsureIDDataProviderAttribute("FBDD3164-E59E-4378-AD02-5A0A14F7DAB6", 
        DisplayName="AsureID MySQL Data Provider", 
        Description="AsureID Data Provider for MySQL Servers")
    ]
    public class MySqlProvider : BaseProvider
    {
        /// <summary>
        /// Both this method and BuildProviderConfig create a new MySqlProviderConfig on each call,
        /// so callers never share a config instance through these methods.
        /// </summary>
        protected override IProviderConfig CreateDataProviderConfig (  )
        {
            return( new MySqlProviderConfig() );
        }

        public override QueryContext BuildQueryContext (  )
        {
            return ( new MySqlQueryContext() );
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            return ( new MySqlProviderConfig() );
        }

        /// <summary>
        /// The connection is returned unopened; opening it is up to the caller.
        /// </summary>
        public override DbConnection BuildConnection( )
        {
            return new MySqlConnection();
        }

        public override DbConnection BuildConnection( string connectionString )
        {
            return new MySqlConnection( connectionString );
        }

        public override DbDataAdapter BuildDataAdaptor()
        {
            return new MySqlDataAdapter();
        }

        public override DbCommand BuildCommand()
        {
            return new MySqlCommand();
        }

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return new MySqlCommandBuilder();
        }

        protected override BaseAdapter BuildAdapter()
        {
            return new MySqlAdapter();
            
        }
    }

    internal class MySqlProviderConfig : ProviderConfig
    {
        
        /// <summary>
        /// Unknown or differently cased names throw from the converter rather than returning a
        /// default DbType.
        /// </summary>
        protected override DbType StrToDbType(string dbType)
        {
            return MySqlDBTypeConverter.MySqlStrToDbType(dbType);
        }

        protected override string DbTypeToSqlStr(DbType dbType)
        {
            return  MySqlDBTypeConverter.DbTypeToMySqlStr(dbType);
        }

        /// <summary>
        /// A null connection string throws an Exception with no message. A new MySqlSchema, and so
        /// a new table listing, is built on every call.
        /// </summary>
        public override DatabaseTableSchemaCollection GetProviderSchema( string schema )
        {
            if ( m_connString == null )
                throw new Exception();
  
            MySqlSchema mydbSchema = new MySqlSchema();
            return mydbSchema.GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }

        /// <summary>
        /// No connection string check or database access happens here; the connection is opened
        /// only when the table schema's ExecuteSchemaCommand runs.
        /// </summary>
        public override DatabaseTableSchema GetTableSchema( string tableName )
        {
            return new MySqlTableSchema( m_connString, tableName );
        }
    }

    internal class MySqlTableSchema : DatabaseTableSchema
    {
        public MySqlTableSchema()
        {
        }

        public MySqlTableSchema(string connString, string tableName) : base(connString, tableName)
        {
        }

        /// <summary>
        /// Creates the connection lazily and reuses it across calls, opening it only when it is not
        /// already open.
        /// </summary>
        protected override DbDataReader ExecuteSchemaCommand( string folderName, string tableSchema)
        {
            if (Connection == null)
                Connection = new MySqlConnection( ConnString );

            if (Connection.State != ConnectionState.Open)
                Connection.Open();
          
            // KeyInfo asks for key and uniqueness metadata, which FillSchema reads as IsKey and
            // IsUnique. CloseConnection closes Connection when the reader closes, so the next call
            // reopens it through the state check above.
            return new MySqlCommand(BuildColumnInfoQuery(folderName, tableSchema), Connection as MySqlConnection).ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);

        }


        /// <summary>
        /// Maps one row of the reader's schema table, where each row describes a single column,
        /// onto a DataFieldSchema.
        /// </summary>
        protected override DataFieldSchema FillSchema(System.Data.DataRow row)
        {
            DataFieldSchema fieldSchema = new DataFieldSchema();

            //obtain some basic information from row 
            fieldSchema.Name = row["ColumnName"].ToString();
            // Convert.ToBoolean throws on DBNull, so IsKey, IsUnique, AllowDBNull, IsAutoIncrement
            // and IsLong must be non-null. Only IsExpression is checked for DBNull below.
            fieldSchema.KeyField = Convert.ToBoolean(row["IsKey"]);
            fieldSchema.Identity = Convert.ToBoolean(row["IsUnique"]);

            //these values need to be converted
            fieldSchema.SystemType = typeof(int).Assembly.GetType(row["DataType"].ToString());
            // The value of ProviderType is cast to MySqlDbType, then mapped. Column types the
            // converter does not list, such as Enum or Set, make this throw.
            fieldSchema.DataType = MySqlDBTypeConverter.MySqlDbTypeToDbType((MySqlDbType)row["ProviderType"]);

            // The character length comes from ColumnSize, and Size takes the numeric precision.
            fieldSchema.MaxCharacters = Convert.ToInt32(row["ColumnSize"]);
            fieldSchema.Size = Convert.ToInt32(row["NumericPrecision"]);
            fieldSchema.AllowDBNull = Convert.ToBoolean(row["AllowDBNull"]);
            fieldSchema.AutoIncrement = Convert.ToBoolean(row["IsAutoIncrement"]);

            // A DBNull IsExpression counts as not computed, rather than failing in
            // Convert.ToBoolean.
            if (row["IsExpression"] != DBNull.Value)
            {
                fieldSchema.Compute = Convert.ToBoolean(row["IsExpression"]);
            }
            else
            {
                fieldSchema.Compute = false;
            }

            fieldSchema.Long = Convert.ToBoolean(row["IsLong"]);

            return fieldSchema;
        }


        /// <summary>
        /// Only the result's column metadata is needed, so LIMIT 1 keeps the data read to at most
        /// one row. Embedded backticks are doubled so the name stays a single identifier: a`b
        /// becomes `a``b`. String.Format renders a null name as empty, giving an empty identifier.
        /// </summary>
        protected override string BuildColumnInfoQuery( string folderName, string tableSchema)
        {
            //because MySql is not using the schema things are kind of tricky..
            //also, we need to obtain the DataTable Schema outside of this class
           return string.Format("SELECT * FROM `{0}` LIMIT 1",
                folderName == null ? null : folderName.Replace("`", "``"));
        }
    }

    internal class MySqlSchema : DatabaseSchema
    {
        /// <summary>
        /// The using block disposes the connection even when GetSchema throws, and the catch
        /// rethrows the original exception unchanged.
        /// </summary>
        protected override void InitDatabaseTableSchemaCollection( string connString, string dbUser, string schema )
        {
            try
            {
                using( MySqlConnection sqlConnection = new MySqlConnection( connString ) )
                {
                    sqlConnection.Open();

                    DataTable dataTable = sqlConnection.GetSchema("Tables");

                    foreach( DataRow dataRow in dataTable.Rows )
                    {
                        // The ContainsKey check means a table name that appears twice, or is
                        // already in the collection, is added only once.
                        if ( !_databaseTables.ContainsKey(dataRow["TABLE_NAME"].ToString()) )
                        {
                            string tableName = dataRow["TABLE_NAME"].ToString();
                            MySqlTableSchema tableSchema = new MySqlTableSchema( connString, tableName );
                            _databaseTables.Add( tableName, tableSchema );
                        }
                    }

                    sqlConnection.Close();
                }


            }
            catch
            {
                throw;
            }
            
            
            
        }

    }
}
