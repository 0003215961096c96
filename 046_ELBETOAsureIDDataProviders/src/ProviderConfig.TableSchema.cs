namespace ELBETO.AsureID.Data.Providers
{
    public partial class ProviderConfig
    {
        /// <summary>
        /// The layout of one table, used when a node binding names a table the schema does not
        /// hold yet. Each provider reads it from its own database; the base knows none and gives
        /// null, which SetNodeBinding reports as a missing table.
        /// </summary>
        public virtual DatabaseTableSchema GetTableSchema(string tableName)
        {
            return null;
        }
    }
}
