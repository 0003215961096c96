/*
 * Shows activity log entries grouped by template name. GenerateReport ignores its arguments and
 * fills the data set through ReportData.GetActivityLogDataSet with the activity log adapter.
 * GetColumnEditorTable renders the ActivityCode column as localized text through
 * ActivityCodeFormatter and ActivityDateTime in short date-time form. ActivityCodeFormatter turns
 * a numeric code into a resource string, and falls back to the enum member's name.
 */
namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System;
    using System.Collections.Generic;
    using System.Data;

    using DevExpress.Utils;
	using DevExpress.XtraEditors.Repository;

	using ELBETO.AsureID.Template;

	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports entries from the <see cref="Configuration.LogDatabase.ActivityLogTable"/>.
	/// </summary>
	public class HistoryReport : GridReportBase
	{
		#region IGridReport		overrides

		public override ReportCategory Category
		{
			get { return ReportCategory.DataEntry; }
		}

		public override ReportType ReportType
		{
			get
			{
				return ReportsControl.ReportType.DataEntryRecordHistory;
			}
		}

        public override System.Drawing.Image Icon32x32Image {
            get { return Properties.Resources.HistoryImage; }
		}

        public override string GetReportUiName (params object[] args) {
			return Properties.Resources.ReportNameTemplateHistory;
		}

        public override string ReportTableName {
            get { return "ActivityLog"; }
        }

        public override ICollection<string> GroupedColumnNames {
            get { return new List<string> (new string[] { "TemplateName" }); }
        }
		
		public override IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg)
		{
			// The capacity of 2 matches the two editors added below.
			IDictionary<string, RepositoryItem> columnEditorTable = new SortedList<string, RepositoryItem>(2);
            errorMsg = string.Empty;

			RepositoryItemTextEdit textEdit = new RepositoryItemTextEdit();
			// With FormatType.Custom, the cell's display text comes from
			// ActivityCodeFormatter.Format instead of the value's own ToString.
			textEdit.DisplayFormat.Format = new ActivityCodeFormatter();
			textEdit.DisplayFormat.FormatType = FormatType.Custom;
			columnEditorTable.Add("ActivityCode", textEdit);

			// Only the display format of this editor is set; "g" shows short date plus short time.
			RepositoryItemTextEdit repositoryItemDateTimeEdit = new RepositoryItemTimeEdit();
			repositoryItemDateTimeEdit.DisplayFormat.FormatType = FormatType.DateTime;
			repositoryItemDateTimeEdit.DisplayFormat.FormatString = "g";
			columnEditorTable.Add("ActivityDateTime", repositoryItemDateTimeEdit);

			return columnEditorTable;
		}

		/// <summary>
		/// Arguments are ignored and errorMsg is always empty; failures in the data layer are not
		/// turned into an error message here.
		/// </summary>
		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			errorMsg = string.Empty;

			return ReportData.GetActivityLogDataSet(ReportData.ActivityLogDataAdapter);
		}

		#endregion
	}
	
	#region	ActivityCodeFormatter
	
	public class ActivityCodeFormatter : IFormatProvider, ICustomFormatter {
	    /// <summary>
	    /// Returns itself for any requested type, so one object serves as both the format provider
	    /// and the custom formatter.
	    /// </summary>
	    public object GetFormat(Type formatType) {
			return this;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider) {
			try
			{
				// The cell value is converted to an int and then to the enum; a defined member
				// without a case below is shown by its enum name.
				AppData.ActivityLog.ActivityType activityType = (AppData.ActivityLog.ActivityType) Enum.ToObject(typeof(AppData.ActivityLog.ActivityType), Convert.ToInt32(arg));
				switch (activityType)
				{
					case AppData.ActivityLog.ActivityType.CardRecordDeleted: return Properties.Resources.ActivityLogCardRecordDeleted;
					case AppData.ActivityLog.ActivityType.CardRecordAdded: return Properties.Resources.ActivityLogCardRecordAdded;
					case AppData.ActivityLog.ActivityType.CardRecordModified: return Properties.Resources.ActivityLogCardRecordModified;
					case AppData.ActivityLog.ActivityType.CardRecordPrinted: return Properties.Resources.ActivityLogCardRecordPrinted;
					case AppData.ActivityLog.ActivityType.CardRecordVoided: return Properties.Resources.ActivityLogCardRecordVoided;
					case AppData.ActivityLog.ActivityType.ImportCreated: return Properties.Resources.ActivityLogImportCreated;
					case AppData.ActivityLog.ActivityType.ImportUpdated: return Properties.Resources.ActivityLogImportUpdated;
					case AppData.ActivityLog.ActivityType.Login: return Properties.Resources.ActivityLogLogin;
					case AppData.ActivityLog.ActivityType.Logout: return Properties.Resources.ActivityLogLogout;
					default: return Enum.GetName(typeof(AppData.ActivityLog.ActivityType), activityType);
				}
			}
			catch (Exception e)	{
				// A value that cannot convert, such as DBNull or a non-numeric string, throws; the
				// exception is logged and the cell shows empty text.
				ELBETO.AsureID.Common.Logging.Instance.LogException(typeof(ActivityCodeFormatter).ToString(),System.Diagnostics.TraceEventType.Error, e);
			}
			return string.Empty;
		}
	}
	#endregion
}
