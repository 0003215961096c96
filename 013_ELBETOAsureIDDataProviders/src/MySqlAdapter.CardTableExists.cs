using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Checks if a template table exists.
        /// MySql blows up if we try to start a transaction, try to catch 
        /// a failure and abort our current ado.net transaction.
        /// Otherwise we will not be able to use this connection for subsequent transactions.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override bool CardTableExists(DbConnection connection, string tableName)
        {
            try 
            {
                string sqlCmd = string.Format("SELECT * FROM `{0}` LIMIT 1", tableName);
                new MySqlCommand(sqlCmd, connection as MySqlConnection).ExecuteNonQuery();                
                return true;                
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if a template table column exists.
        /// MySql blows up if we try to start a transaction, try to catch 
        /// a failure and abort our current ado.net transaction.
        /// Otherwise we will not be able to use this connection for subsequent transactions.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected override bool CardTableColumnExists(
            DbConnection connection, string tableName, string columnName)
        {
            try
            {
                string sqlCmd = string.Format("SELECT `{0}` FROM `{1}` LIMIT 1", columnName, tableName);
                new MySqlCommand(sqlCmd, connection as MySqlConnection).ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }
           
    }
}
