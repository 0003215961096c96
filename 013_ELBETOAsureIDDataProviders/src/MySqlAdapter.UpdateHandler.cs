using System.Data;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Handles the Row updated event for when adding or updating rows.
        /// </summary>
        /// <param name="adapter">Data adapter that fired this event</param>
        /// <param name="e">Database specific event args object</param>
        private void UpdateHandler(object adapter, MySqlRowUpdatedEventArgs e)
        {
            if (e.Errors != null)
                return;

            e.Status = UpdateStatus.SkipCurrentRow;

            e.Row.AcceptChanges();
            e.Row.SetModified();
        }
    }   
}
