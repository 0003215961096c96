/*
 * Creates MySQL prepared-statement parameters, translating the generic DbType into a MySqlDbType
 * so that the driver sees the MySQL-specific type.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Builds a Database parameter.  This parameter is used when creating prepared statements.
        /// This method is specific for each database type.  MySql explicitly differentiates between a string
        /// and unicode string(System.Data.DbType.String and System.Data.DbType.UnicodeString) and therefore
        /// we need to type map this DbType to the correct member of the MySqlDbType set.
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="dbType">Data type for the parameter</param>
        /// <returns></returns>
        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            // MySqlDBTypeConverter chooses the MySqlDbType. The parameter is returned with no
            // value and is not attached to any command, so the caller has to add it to a command
            // and set its value.
            return new MySqlParameter(name, MySqlDBTypeConverter.DbTypeToMySqlDbType(dbType));
        }       
    }
}
