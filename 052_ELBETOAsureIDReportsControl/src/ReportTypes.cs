namespace ELBETO.AsureID.ReportsControl
{
	using System;
	using System.Collections.Generic;
	using System.Data;

	using DevExpress.XtraEditors.Repository;

	/// <summary>
	/// A report the grid control can run: it builds a DataSet and says how its columns are shown.
	/// </summary>
	public interface IGridReport
	{
		ReportCategory Category { get; }
		ReportType ReportType { get; }
		DataSet GenerateReport(out string errorMsg, params object[] args);
		bool ReportRequiresTemplateName { get; }
		string GetReportUiName(params object[] args);
		string ReportTableName { get; }
		System.Drawing.Image Icon32x32Image { get; }
		ICollection<string> HiddenColumnNames { get; }
		IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg);
		ICollection<string> GroupedColumnNames { get; }
		string FilterString { get; }
		string TemplateNameColumn { get; }
		string KeyFieldColumn { get; }
	}

	/// <summary>
	/// Every report the control knows; the name is stored as the last report run.
	/// </summary>
	public enum ReportType
	{
		UserList,
		UserLogin,
		UserActivity,
		DataEntryRecordHistory,
		DataEntryRecordPrintHistory,
		DataEntryAllRecords,
		DataEntryNoPhoto,
		DataEntryUnprinted,
		DataEntryVoided,
		TemplateList,
		SingleTemplateDataFields,
		MultiTemplateDataFields,
	}

	/// <summary>
	/// The ribbon group a report lands in. The reports and the applet name the groups differently.
	/// </summary>
	public enum ReportCategory
	{
		UserReports,
		DataEntry,
		Template,
		User = UserReports,
		CardDesign = Template,
	}

	/// <summary>
	/// Activity-log codes the reports filter on, equal to the activity log's own codes.
	/// </summary>
	public enum AcceptRuleCode
	{
		Login = AppData.ActivityLog.ActivityType.Login,
		Logout = AppData.ActivityLog.ActivityType.Logout,
		IDCreation = AppData.ActivityLog.ActivityType.CardPrinted,
	}

	public enum CustomReportAccessLevel
	{
		Private,
		Public,
	}

	public enum CustomReportModifier
	{
		Save,
		Delete,
		Rename,
	}

	public enum ReportExportType
	{
		Pdf,
		Excel,
		Rtf,
		Csv,
	}

	/// <summary>
	/// What a custom report keeps: the report it runs, its template and the grid's filter.
	/// Stored as XML in the Report table.
	/// </summary>
	public class ReportInfo
	{
		public ReportType ReportType { get; set; }
		public string TemplateName { get; set; }
		public string FilterString { get; set; }
	}

	/// <summary>
	/// Raised by <see cref="ReportGridControl"/> when a custom report is saved, deleted or renamed.
	/// </summary>
	public class CustomReportEventArgs : EventArgs
	{
		public CustomReportModifier CustomReportAction { get; set; }
		public string ReportName { get; set; }
		public string RenamedReportName { get; set; }
		public ReportType ReportType { get; set; }
		public CustomReportAccessLevel ReportAccess { get; set; }
	}
}

namespace ELBETO.AsureID.ReportsControl.DataSets
{
	using System.Data;

	/// <summary>
	/// The typed DataSets of the reports: each holds its table, filled by the report's adapter.
	/// </summary>
	public class ActivityLogDataSet : DataSet
	{
		public ActivityLogDataSet() : base("ActivityLogDataSet")
		{
			Tables.Add("ActivityLog");
		}
	}

	public class TemplateDataSet : DataSet
	{
		public TemplateDataSet() : base("TemplateDataSet")
		{
			Tables.Add("Template");
		}
	}

	public class UserDataSet : DataSet
	{
		public UserDataSet() : base("UserDataSet")
		{
			Tables.Add("User");
		}
	}
}
