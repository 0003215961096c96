using System;
using System.Linq;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Indicates that records can be deleted from the database
    /// </summary>
    public interface IEntryControlRecordDeleter
    {
        /// <summary>
        /// Hard delete the current focused record index
        /// </summary>
        void DeleteFocusedRecord();

        /// <summary>
        /// Hard delete the selected records
        /// </summary>
        void DeleteSelectedRecords();

        /// <summary>
        /// Occurs when a record has ben deleted
        /// </summary>
        event EventHandler NotifyRecordDeleteComplete;

        /// <summary>
        /// Occurs when the database is updating while a record is being deleted
        /// </summary>
        event EventHandler<ProgressNotificationEventArgs> RecordDeleteProgressNotification;
    }
}
