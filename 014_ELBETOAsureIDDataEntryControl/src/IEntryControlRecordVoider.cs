using System;
using System.Linq;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Indicates that records can be voided from the database
    /// </summary>
    public interface IEntryControlRecordVoider 
    {
        /// <summary>
        /// Void the current focused record index
        /// </summary>
        void VoidFocusedRecord( );

        /// <summary>
        /// Void the selected records
        /// </summary>
        void VoidSelectedRecords();

        /// <summary>
        /// Occurs when a record has ben voided
        /// </summary>
        event EventHandler NotifyRecordVoidComplete;

        /// <summary>
        /// Occurs when the database is updating while a record is being voided
        /// </summary>
        event EventHandler<ProgressNotificationEventArgs> RecordVoidProgressNotification;
    }
}
