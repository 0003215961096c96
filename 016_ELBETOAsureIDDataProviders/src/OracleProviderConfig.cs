/*
 * Routes ProviderConfig's type-name hooks to OracleDBTypeConverter and passes schema lookups to
 * OracleSchema and OracleTableSchema, using the stored connection string and user.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace ELBETO.AsureID.Data.Providers
{
	class OracleProviderConfig : ProviderConfig
	{

		protected override DbType StrToDbType(string dbType)
		{
			return OracleDBTypeConverter.SqlStrToDbType(dbType);
		}

		protected override string DbTypeToSqlStr(DbType dbType)
		{
			return OracleDBTypeConverter.DbTypeToSqlStr(dbType);
		}

        public override DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            // With no connection string set, this throws an Exception that has no message.
            // GetTableSchema passes m_connString on as it is.
            if (m_connString == null)
            {
                throw(new Exception());
            }
            OracleSchema oracleSchema = new OracleSchema();
            return (oracleSchema.GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema));
        }

        public override DatabaseTableSchema GetTableSchema(string tableName)
        {
            return (new OracleTableSchema(m_connString, tableName));
        }
    }
}
