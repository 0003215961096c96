/*
 * Creates MySqlDataAdapter instances bound to a given connection, either with all four commands or
 * with only the one command the adapter type calls for. Each command starts with empty SQL text,
 * so its text has to be set before the adapter runs it.
 */
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Builds a DataAdapter for this provider.  The adapter is created when accessing the
        /// database table for the first time and will be closed and disposed whenever the provider
        /// is closed by the user(probably when our IDMaker object is closed).
        /// Specific ADO.Net providers need to override this method in order to create the data
        /// adapter specific for the underlying database.
        /// </summary>
        /// <returns></returns>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            // All four commands share the one connection, so select, insert, update and delete all
            // run against it.
            adapter.SelectCommand = new MySqlCommand("", connection as MySqlConnection);
            adapter.InsertCommand = new MySqlCommand("", connection as MySqlConnection);
            adapter.UpdateCommand = new MySqlCommand("", connection as MySqlConnection);
            adapter.DeleteCommand = new MySqlCommand("", connection as MySqlConnection);
            return adapter;
        }
        
        /// <summary>
        /// Builds a DataAdapter for this provider.  
        /// Line overloads the above function. This one does however takes in an adapter type
        /// to define which command of the DataAdapter indeed gets populated. This reduces the
        /// overhead in creating a command object that is not really used.  
        /// </summary>
        /// <returns></returns>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, BaseAdapter.AdapterType adapterType)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            // Only the command matching adapterType is created and the other three stay unset. A
            // type outside these four cases returns an adapter with no commands.
            switch (adapterType)
            {
                case AdapterType.Select:
                    adapter.SelectCommand = new MySqlCommand("", connection as MySqlConnection);
                    // Only select commands get a 600-second timeout; the other commands keep the
                    // driver's default.
                    adapter.SelectCommand.CommandTimeout = 600;
                    break;
                case AdapterType.Insert:
                    adapter.InsertCommand = new MySqlCommand("", connection as MySqlConnection);
                    break;
                case AdapterType.Update:
                    adapter.UpdateCommand = new MySqlCommand("", connection as MySqlConnection);
                    break;
                case AdapterType.Delete:
                    adapter.DeleteCommand = new MySqlCommand("", connection as MySqlConnection);
                    break;
            }
            return adapter;
        }
    }
}
