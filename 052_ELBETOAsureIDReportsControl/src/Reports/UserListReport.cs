/*
 * Defines the user list report, a grid report over the "User" table in the User category.
 * GenerateReport hands back ReportData.UserDataSet as is, and the column lists and editor table
 * tell the grid how to show it.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.ReportsControl.Properties;

namespace ELBETO.AsureID.ReportsControl.Reports
{
    public class UserListReport : GridReportBase
    {
        public override ReportCategory Category => ReportCategory.User;
        public override ReportType ReportType => ReportType.UserList;
        public override Image Icon32x32Image => Resources.UserListImage;

        public override string GetReportUiName(params object[] args)
        {
            return Resources.ReportNameUserList;
        }

        public override string ReportTableName
        {
            get
            {
                return "User";
            }
        }

        public override ICollection<string> HiddenColumnNames
        {
            get
            {
                // Password and TemplateGroup are named for hiding, so those columns' values are
                // not meant to show in the grid.
                return new List<string> {"Password", "TemplateGroup"};
            }
        }

        public override IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg)
        {
            // The initial capacity of 1 is only a hint; the list grows when the second editor is
            // added, and its keys are kept sorted, so CreateDateTime comes before ModifyDateTime.
            var table = new SortedList<string, RepositoryItem>(1);
            errorMsg = string.Empty;

            var dateTimeEditor = new RepositoryItemTimeEdit();
            dateTimeEditor.DisplayFormat.FormatType = FormatType.DateTime;
            // "g" is the .NET general short date and short time pattern for the current culture,
            // for example 6/15/2009 1:45 PM in en-US.
            dateTimeEditor.DisplayFormat.FormatString = "g";

            // SortedList.Add throws on a duplicate key, so each column name may be added only
            // once.
            table.Add("CreateDateTime", dateTimeEditor);

            var modifyDateTimeEditor = new RepositoryItemTimeEdit();
            modifyDateTimeEditor.DisplayFormat.FormatType = FormatType.DateTime;
            modifyDateTimeEditor.DisplayFormat.FormatString = "g";

            table.Add("ModifyDateTime", modifyDateTimeEditor);

            return table;
        }

        public override DataSet GenerateReport(out string errorMsg, params object[] args)
        {
            errorMsg = string.Empty;
            // Nothing here can fail, so errorMsg is always empty, and args are ignored.
            return ReportData.UserDataSet;
        }
    }
}
