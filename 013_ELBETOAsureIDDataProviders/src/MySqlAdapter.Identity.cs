using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Constructs a select query for obtaining current autoincrement number for the last update
        /// of a table.  Microsoft ADO.Net does not provide a simple standard way of obtaining autoincrement
        /// numbers for different providers.  We will have to study this issue further to determine whether
        /// multiple query statements must be run against the database in order to obtain identity value's.
        /// This method is overridden for this MySql provider and basically filters on the identity 
        /// variable.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override string BuildSelectIdentityCmd(string tableName)
        {
            if (!m_identityDic.ContainsKey(tableName))
                throw new ProviderException(
                    string.Format("The table [{0}] does not contain an autoincrement column", tableName), null);

            string identity = string.Format("`{0}`.`{1}`", tableName, m_identityDic[tableName]);            
            return string.Format(
                "SELECT {0} FROM `{1}` WHERE ({2} = @@IDENTITY)", identity, tableName, identity);
        }

        /// <summary>
        /// Returns the seed value of the specified column definition.
        /// </summary>
        /// <param name="adapter"></param>
        protected override object GetCurrentAutoIncrementNumber(System.Data.Common.DbDataAdapter adapter, string seqColumnName)
        {
            // MariaDB's @@IDENTITY keeps the session's last id (0 at first) when the insert generated
            // none, where the other providers answer null; the insert command's own id tells.
            long id = ((MySql.Data.MySqlClient.MySqlCommand)adapter.InsertCommand).LastInsertedId;
            return id > 0 ? (object)id : null;
        }        
    }
}
