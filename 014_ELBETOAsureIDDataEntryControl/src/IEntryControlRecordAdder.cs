using System;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Indicates that a record can be added to the database
    /// </summary>
    public interface IEntryControlRecordAdder
    {
        /// <summary>
        /// Add (a) new record(s) to the database
        /// </summary>
        /// <param name="numberRecords">Number of records to be added</param>
        void AddRecords(int numberRecords);

        /// <summary>
        /// Occurs when a record has been added
        /// </summary>
        event EventHandler NotifyRecordAddComplete;

        /// <summary>
        /// Occurs when the database is updating while a record is being added
        /// </summary>
        event EventHandler<ProgressNotificationEventArgs> RecordAddProgressNotification;
    }
}
