using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
         /// <summary>
        /// Calls a DbCommand's AddWithValue method.  Since DbCommand does not expose this method, it 
        /// needs to be called on a type specific to the data provider being used.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        protected override void AddWithValue(DbCommand command, string paramName, object paramValue) 
        {
            (command as MySqlCommand).Parameters.AddWithValue(paramName, paramValue);
        }       
    }
}
