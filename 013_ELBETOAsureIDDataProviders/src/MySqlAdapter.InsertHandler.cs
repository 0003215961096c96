using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// MySql adds the inserted rows to the end of the table, no need to update sort orders
        private void InsertHandler(object adapter, MySqlRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
                return;

            e.Status = UpdateStatus.SkipCurrentRow;

            e.Row.AcceptChanges();
            e.Row.SetAdded();
        }
    }
}
