using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Adds a Update table method that handles the table update event for when data rows
        /// are either added or updated to the database.  This method is overridden to attach
        /// a MySql specific data adapter event.
        /// </summary>
        /// <param name="adapter">A type of DbDataAdapter</param>
        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
            (adapter as MySqlDataAdapter).RowUpdated += UpdateHandler;
        }
    }      
}
