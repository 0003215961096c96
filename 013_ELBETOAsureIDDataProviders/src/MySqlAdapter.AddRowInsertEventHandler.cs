/*
 * Hooks the MySQL adapter's RowUpdated event to InsertHandler, so that rows written by the insert
 * command take values back from the first record that the insert returns.
 */
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;


namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Adds a table method that handles the table inserts event for when data rows
        /// are added to the database.  This method is overridden to attach
        /// a MySql specific data adapter event.
        /// </summary>
        /// <param name="adapter">A type of DbDataAdapter</param>
        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
            MySqlDataAdapter mysqlad = adapter as MySqlDataAdapter;
            // Copies the first returned row's values into the inserted DataRow.
            mysqlad.InsertCommand.UpdatedRowSource = 
            UpdateRowSource.FirstReturnedRecord;     
            mysqlad.RowUpdated += InsertHandler;
        }
    }      
}
