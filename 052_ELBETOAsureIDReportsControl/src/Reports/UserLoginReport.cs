/*
 * Defines the user login report, a HistoryReport in the User category that shows login and logout
 * entries from the activity log. GenerateReport passes ReportData.LoginLogoutDataAdapter to
 * ReportData.GetActivityLogDataSet, and the grouped and hidden column lists shape how the returned
 * rows are shown.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ELBETO.AsureID.ReportsControl.Properties;

namespace ELBETO.AsureID.ReportsControl.Reports
{
    public class UserLoginReport : HistoryReport
    {
        public override ReportCategory Category
        {
            get
            {
                return ReportCategory.User;
            }
        }

        public override ReportType ReportType
        {
            get
            {
                return ReportType.UserLogin;
            }
        }

        public override Image Icon32x32Image
        {
            get
            {
                return Resources.UserLoginImage;
            }
        }

        public override string GetReportUiName(params object[] args)
        {
            return Resources.ReportNameUserLogin;
        }

        public override ICollection<string> GroupedColumnNames
        {
            get
            {
                return new List<string>{"ActivityBy"};
            }
        }

        public override ICollection<string> HiddenColumnNames
        {
            get
            {
                // TemplateName, KeyName and KeyValue are named for hiding from this report's grid.
                return new List<string> {"TemplateName", "KeyName", "KeyValue"};
            }
        }

        public override DataSet GenerateReport(out string errorMsg, params object[] args)
        {
            errorMsg = string.Empty;
            // errorMsg is always empty and args are ignored; the login and logout rows come only
            // from the adapter passed in.
            return ReportData.GetActivityLogDataSet(ReportData.LoginLogoutDataAdapter);
        }
    }
}
