namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Indicates the subset of records on which an operation will be performed
    /// </summary>
    public enum OperableRecords
    {
        /// <summary>
        /// The operation will be performed on the current record
        /// </summary>
        Current,

        /// <summary>
        /// The operation will be performed on selected records
        /// </summary>
        Selected,

        /// <summary>
        /// The operation will be performed on all records
        /// </summary>
        All
    }
}
