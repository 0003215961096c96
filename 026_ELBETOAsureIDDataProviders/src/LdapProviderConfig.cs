using System;
using System.Data;

namespace ELBETO.AsureID.Data.Providers
{
    internal class LdapProviderConfig : ProviderConfig
    {
        private LdapParms _ldapParms;

        /// <summary>
        /// Provider to use for retrieving/storing cardholder keys from/to Microsoft Active Directory Service.
        /// </summary>
        /// <param name="ldapParms">LDAP connection parameters.</param>
        public LdapProviderConfig(LdapParms ldapParms)
        {
            _ldapParms = ldapParms;
        }

        protected override DbType StrToDbType(string dbType)
        {
            return TypeConverters.SqlStrToDbType(dbType);
        }

        protected override string DbTypeToSqlStr(DbType dbType)
        {
            return TypeConverters.DbTypeToSqlStr(dbType);
        }

        /// <summary>
        /// Requires a connection string; the schema is built from both it and the stored
        /// parameters.
        /// </summary>
        public override DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            if (m_connString == null)
            {
                throw new Exception();
            }

            string db_user = DbUser;
            
            // The table name comes from the connection string, while the fields come from
            // _ldapParms.
            return new LdapSchema(_ldapParms).GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }

        public override DatabaseTableSchema GetTableSchema(string tableName)
        {
            // Built from _ldapParms as LdapSchema builds its table, so GetDataFields has the
            // search root and credentials to use.
            return new LdapTableSchema(_ldapParms);
        }
    }
}
