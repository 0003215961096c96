/*
 * Holds one activity-log entry: the template, table and record an action touched, the key name and
 * value that identify the record, when the action happened, who did it, and what kind of action it
 * was. An entry is either built empty and filled through its properties, or read from one row of a
 * CardRecordSet through the DA field getters. ActivityType gives each action an integer code, and
 * several of its names are aliases that share the same code.
 */
using System;

namespace ELBETO.AsureID.AppData
{
    public class ActivityLog
    {
        #region ActivityType
        /// <summary>
        /// None is 0 and CardEntered is 1. Each later member without an initializer takes the
        /// previous value plus one, so CardModified is 2, CardPrinted 4 and Logout 9.
        /// </summary>
        public enum ActivityType : int
        {
            None = 0,
            CardEntered = 1,
            CardModified,
            CardDeleted,
            CardPrinted,
            ImportCreated,
            ImportUpdated,
            CardVoided,
            Login,
            Logout,
            /// <summary>
            /// These names reuse existing codes, so LoginSuccess == Login and SoftwareExit ==
            /// Logout hold. When a value has several names, the documentation does not fix which
            /// one Enum.ToString or Enum.GetName returns.
            /// </summary>
            CardRecordAdded = CardEntered,
            CardRecordModified = CardModified,
            CardRecordDeleted = CardDeleted,
            CardRecordPrinted = CardPrinted,
            Printed = CardPrinted,
            CardRecordVoided = CardVoided,
            InsertedData = ImportCreated,
            UpdatedData = ImportUpdated,
            LoginSuccess = Login,
            SoftwareExit = Logout
        }

        #endregion ActivityType

        #region ActivityLog

        #region members
        /// <summary>
        /// These defaults stay in place for an entry made with the empty constructor, or for a row
        /// index past the end of the record set: IDs 0, strings empty, date DateTime.MinValue, code
        /// None.
        /// </summary>
        private long _activityLogID = 0;
        private string _templateName = string.Empty;
        private string _tableName = string.Empty;
        private long _recordID = 0;
        private string _keyName = string.Empty;
        private string _keyValue = string.Empty;
        private DateTime _activityDateTime = DateTime.MinValue;
        private string _activityBy = string.Empty;
        private ActivityType _activityCode = ActivityType.None;
        #endregion members




        #region constructors
        public ActivityLog()
        {
        }

        /// <summary>
        /// Reads the entry from row recordIndex of cardRecordSet. An index equal to or above
        /// CardRecords.Count throws no exception and leaves every field at its default.
        /// </summary>
        public ActivityLog(ELBETO.AsureID.Data.CardRecordSet cardRecordSet, int recordIndex)
        {
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {

                _activityLogID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "ActivityLogID");
                _templateName = DA.GetFieldStringValue(cardRecordSet, recordIndex, "TemplateName");
                _tableName = DA.GetFieldStringValue(cardRecordSet, recordIndex, "TableName");
                _recordID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "RecordID");
                _keyName = DA.GetFieldStringValue(cardRecordSet, recordIndex, "KeyName");
                _keyValue = DA.GetFieldStringValue(cardRecordSet, recordIndex, "KeyValue");
                _activityDateTime = DA.GetFieldDateValue(cardRecordSet, recordIndex, "ActivityDateTime");
                _activityBy = DA.GetFieldStringValue(cardRecordSet, recordIndex, "ActivityBy");
                // The stored integer is cast without a check, so a code outside 0–9 becomes an
                // ActivityType value with no name.
                _activityCode = (ActivityType)DA.GetFieldIntValue(cardRecordSet, recordIndex, "ActivityCode");

            }
        }
        #endregion constructors



        #region Properties
        public long ActivityLogID
        {
            get
            {
                return _activityLogID;
            }
            set
            {
                _activityLogID = value;
            }
        }
        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                _templateName = value;
            }
        }
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }
        public long RecordID
        {
            get
            {
                return _recordID;
            }
            set
            {
                _recordID = value;
            }
        }
        public string KeyName
        {
            get
            {
                return _keyName;
            }
            set
            {
                _keyName = value;
            }
        }
        public string KeyValue
        {
            get
            {
                return _keyValue;
            }
            set
            {
                _keyValue = value;
            }
        }
        public DateTime ActivityDateTime
        {
            get
            {
                return _activityDateTime;
            }
            set
            {
                _activityDateTime = value;
            }
        }
        public string ActivityBy
        {
            get
            {
                return _activityBy;
            }
            set
            {
                _activityBy = value;
            }
        }
        public ActivityType ActivityCode
        {
            get
            {
                return _activityCode;
            }
            set
            {
                _activityCode = value;
            }
        }
        #endregion Properties
        #endregion ActivityLog
    }
}
