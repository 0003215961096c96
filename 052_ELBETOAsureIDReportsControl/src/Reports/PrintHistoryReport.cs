namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System.Collections.Generic;
	using System.Data;

	using ELBETO.AsureID.Template;

	/// <summary>
	/// <see cref="IGridReport"/> implementation pulls from the <see cref="Configuration.LogDatabase.PrintHistoryTable"/>.
	/// </summary>
	/// <remarks>
	/// Much of the required behavior of this class is already present in the parent class, <see cref="HistoryReport"/>.
	/// As such, the overriden members below are solely for the purpose of preventing duplication of code.
	/// </remarks>
	public class PrintHistoryReport : HistoryReport
	{
		#region IGridReport	overrides

		/// <summary>
		/// Table name "ActivityLog" and the ActivityCode and ActivityDateTime editors are
		/// inherited, so the print history data must use those same names.
		/// </summary>
		public override ReportCategory Category
		{
			get { return ReportCategory.DataEntry; }
		}

		public override ReportType ReportType
		{
			get
			{
				return ReportsControl.ReportType.DataEntryRecordPrintHistory;
			}
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.PrintHistory;
			}
		}

		public override string GetReportUiName(params object[] args)
		{
			return Properties.Resources.ReportNamePrintHistory;
		}

		/// <summary>
		/// Same TemplateName grouping as the parent.
		/// </summary>
		public override ICollection<string> GroupedColumnNames
		{
			get { return new List<string>(new string[] { "TemplateName" }); }
		}

		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			errorMsg = string.Empty;
			// Same loader as HistoryReport; only the adapter differs.
			return ReportData.GetActivityLogDataSet(ReportData.PrintHistoryDataAdapter);
		}

		#endregion
	}
}
