/*
 * Loads one user or group row from a card record set. The row holds the login name and encoded
 * password, the group the user belongs to, whether Windows authentication is used, and one flag
 * per program area the user may open. It also holds the data entry and iCLASS SE levels and the
 * template and work order IDs the user may use. DataEntryAccessLevels names the values kept in
 * DataEntryAuthLevel.
 */
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A user, or a group (IsGroup), and the rights it has in each part of the program.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Values of DataEntryAuthLevel: view only, change records, or add them too.
        /// </summary>
        public enum DataEntryAccessLevels : long
        {
            /// <summary>
            /// The long base type matches DataEntryAuthLevel, so (long)DataEntryAccessLevels.Add
            /// gives 2 for a direct comparison. Each level is one above the last, so
            /// DataEntryAuthLevel &gt;= (long)DataEntryAccessLevels.Modify holds for both Modify
            /// and Add.
            /// </summary>
            View = 0,
            Modify = 1,
            Add = 2
        }

        /// <summary>
        /// The strings start empty, not null, so code reading the ID lists meets an empty string.
        /// Flags start false and DataEntryAuthLevel at 0, the same as View.
        /// </summary>
        public User()
        {
            UserID = string.Empty;
            Name = string.Empty;
            Password = string.Empty;
            GroupID = string.Empty;
            TemplateID = string.Empty;
            TemplateGroup = string.Empty;
            WorkOrderID = string.Empty;
        }

        /// <summary>
        /// Reads the row at recordIndex by column name. An index at or past the record count leaves
        /// the defaults: a user with no area rights and DataEntryAuthLevel 0 (View).
        /// </summary>
        public User(CardRecordSet cardRecordSet, int recordIndex) : this()
        {
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {
                UserID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "UserID");
                Name = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Name");
                Password = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Password");
                IsGroup = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "IsGroup");
                GroupID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "GroupID");
                UseWindowsAuthentication = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "UseWindowsAuthentication");
                CardDesignAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "CardDesignAuth");
                CardPrintingAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "CardPrintingAuth");
                LaserAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "LaserAuth");
                ProgramOptionsAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "ProgramOptionsAuth");
                ReportsAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "ReportsAuth");
                UserConfigAuth = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "UserConfigAuth");
                DataEntryAuthLevel = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "DataEntryAuthLevel");
                iClassSeAuthLevel = DA.GetFieldIntValue(cardRecordSet, recordIndex, "iClassSeAuthLevel");
                // Kept as the stored comma-separated text, for example "3,7" for templates 3 and
                // 7; nothing in this class splits it.
                TemplateID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "TemplateID");
                TemplateGroup = DA.GetFieldStringValue(cardRecordSet, recordIndex, "TemplateGroup");
                WorkOrderID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "WorkOrderID");
            }
        }

        public string UserID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// KeyEncoder-encoded (DA.User.GetEncodedPassword).
        /// </summary>
        public string Password { get; set; }
        public bool IsGroup { get; set; }
        public string GroupID { get; set; }
        public bool UseWindowsAuthentication { get; set; }
        public bool CardDesignAuth { get; set; }
        public bool CardPrintingAuth { get; set; }
        public bool LaserAuth { get; set; }
        public bool ProgramOptionsAuth { get; set; }
        public bool ReportsAuth { get; set; }
        public bool UserConfigAuth { get; set; }
        /// <summary>
        /// Stored as a long rather than the enum; compare it with DataEntryAccessLevels values cast
        /// to long.
        /// </summary>
        public long DataEntryAuthLevel { get; set; }
        public int iClassSeAuthLevel { get; set; }
        /// <summary>
        /// The ids of the templates the user may open, comma-separated.
        /// </summary>
        public string TemplateID { get; set; }
        public string TemplateGroup { get; set; }
        /// <summary>
        /// The ids of the work orders the user may run, comma-separated.
        /// </summary>
        public string WorkOrderID { get; set; }
    }
}
