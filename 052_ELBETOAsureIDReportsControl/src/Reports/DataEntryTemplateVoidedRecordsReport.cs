namespace ELBETO.AsureID.ReportsControl.Reports
{
	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports all of the data entry records for a template that are voided.
	/// </summary>
	public class DataEntryTemplateVoidedRecordsReport : DataEntryTemplateAllRecordsReport
	{
		#region Overrides

		public override ReportType ReportType
		{
			get { return ReportsControl.ReportType.DataEntryVoided; }
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.VoidedCard;
			}
		}

		public override string ReportUiPrefix
		{
			get { return Properties.Resources.ReportNameVoidedRecords; }
		}

		public override ReportData.RecordRetrievalType RecordRetrievalType
		{
			get
			{
				return ReportData.RecordRetrievalType.VoidedRecords;
			}
		}

		/// <summary>
		/// Applied on top of the VoidedRecords retrieval; the grid shows only rows where Voided is
		/// true, so null or false rows are hidden.
		/// </summary>
		public override string FilterString
		{
			get { return string.Format("[{0}] = true", SYSTEM_FIELD_NAME_VOIDED); }
		}
		#endregion
	}
}
