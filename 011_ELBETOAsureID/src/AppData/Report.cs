/*
 * Loads one saved report row from a card record set into plain properties: the report's name, its
 * stored definition text, the owning user's ID and the public flag.
 */
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A custom report: its definition, its owner, and whether every user sees it.
    /// </summary>
    public class Report
    {
        public Report()
        {
            Name = string.Empty;
            ReportInfo = string.Empty;
            UserID = string.Empty;
        }

        /// <summary>
        /// Fills the properties from the row at recordIndex by column name. An index at or past the
        /// record count keeps the empty strings set by the default constructor, with ReportID 0 and
        /// IsPublic false.
        /// </summary>
        public Report(CardRecordSet cardRecordSet, int recordIndex) : this()
        {
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {
                ReportID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "ReportID");
                Name = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Name");
                ReportInfo = DA.GetFieldStringValue(cardRecordSet, recordIndex, "ReportInfo");
                UserID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "UserID");
                IsPublic = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "IsPublic");
            }
        }

        public long ReportID { get; set; }
        public string Name { get; set; }
        public string ReportInfo { get; set; }
        public string UserID { get; set; }
        public bool IsPublic { get; set; }
    }
}
