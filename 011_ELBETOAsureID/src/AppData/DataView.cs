/*
 * Builds one data view from a single row of a CardRecordSet by copying the row's ID, its name and
 * its three byte-array columns into plain properties.
 */
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// One stored data view: its design (the joined tables) and the data entry layouts.
    /// </summary>
    public class DataView
    {
        public DataView()
        {
            // The name starts as an empty string rather than null. The row constructor chains here
            // first, so a view built from an out-of-range index also ends with an empty name.
            DataViewName = string.Empty;
        }

        public DataView(CardRecordSet cardRecordSet, int recordIndex) : this()
        {
            // Only an index below the record count is read. Otherwise the view keeps ID 0, the
            // empty name and null arrays.
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {
                DataViewID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "DataViewID");
                DataViewName = DA.GetFieldStringValue(cardRecordSet, recordIndex, "DataViewName");
                Design = DA.GetFieldByteValue(cardRecordSet, recordIndex, "Design");
                Layout = DA.GetFieldByteValue(cardRecordSet, recordIndex, "Layout");
                GridLayout = DA.GetFieldByteValue(cardRecordSet, recordIndex, "GridLayout");
            }
        }

        public long DataViewID { get; set; }
        public string DataViewName { get; set; }
        public byte[] Design { get; set; }
        public byte[] Layout { get; set; }
        public byte[] GridLayout { get; set; }
    }
}
