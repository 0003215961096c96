/*
 * Provider config for the directory source. Type conversions go through the shared SQL type string
 * mappings. GetProviderSchema builds an ADSchema from the stored settings and the base connection
 * string, and GetTableSchema returns a directory table schema for any table name.
 */
using System;
using System.Data.Common;
using System.Data;

namespace ELBETO.AsureID.Data.Providers
{
    class ActiveDirectoryProviderConfig : ProviderConfig
    {
        ActiveDirectoryParms _activeDirectoryParms;

        public ActiveDirectoryProviderConfig(ActiveDirectoryParms activeDirectoryParms)
            : base()
        {
            _activeDirectoryParms = activeDirectoryParms;
        }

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
            // A null connection string throws a plain Exception with no message.
            if (m_connString == null) 
                throw new Exception();

            string dbUser = base.DbUser;

            ADSchema adSchema = new ADSchema(_activeDirectoryParms);

            return adSchema.GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }

        // define the schema for ActiveDirectory
        public override DatabaseTableSchema GetTableSchema( string tableName )
        {
            return new ActiveDirectoryTableSchema(_activeDirectoryParms);
        }
    }
}
