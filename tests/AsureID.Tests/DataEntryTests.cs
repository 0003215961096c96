using System.Collections.Generic;
using ELBETO.AsureID.DataEntry;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The Data Entry applet (049) and its control (014).</summary>
    public class DataEntryTests
    {
        [Fact]
        public void SelectRecordRangeGivesTheRowsOfTheRecordsNamed()
        {
            using (var form = new SelectRecordsForm())
            {
                form.RecordRange = "1-3, 5";
                Assert.Equal(new List<int> { 0, 1, 2, 4 }, form.GetRecordList());
            }
        }
    }
}
