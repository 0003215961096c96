/*
 * Defines the user activity report as a HistoryReport in the User category, giving its icon,
 * display name and grouping column; report data comes from the inherited HistoryReport members,
 * since GenerateReport is not overridden here.
 */
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.ReportsControl.Properties;

namespace ELBETO.AsureID.ReportsControl.Reports
{
    public class UserActivityReport : HistoryReport
    {
        public override ReportCategory Category => ReportCategory.User;
        public override ReportType ReportType => ReportType.UserActivity;
        public override Image Icon32x32Image => Resources.UserActivityImage;

        public override string GetReportUiName(params object[] args)
        {
            return Resources.ReportNameUserActivity;
        }

        public override ICollection<string> GroupedColumnNames
        {
            get
            {
                // A new list is built on each read, so a caller that edits it does not change
                // later reads.
                return new List<string> {"ActivityBy"};
            }
        }
    }
}
