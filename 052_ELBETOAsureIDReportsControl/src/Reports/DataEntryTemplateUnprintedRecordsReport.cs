namespace ELBETO.AsureID.ReportsControl.Reports
{
	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports all of the data entry records for a template that have not been printed.
	/// </summary>
	public class DataEntryTemplateUnprintedRecordsReport : DataEntryTemplateAllRecordsReport
	{
		#region Overrides

		public override ReportType ReportType
		{
			get { return ReportsControl.ReportType.DataEntryUnprinted; }
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.UnprintedImage;
			}
		}

		public override string ReportUiPrefix
		{
			get { return Properties.Resources.ReportNameUnprintedRecords; }
		}

		public override ReportData.RecordRetrievalType RecordRetrievalType
		{
			get
			{
				return ReportData.RecordRetrievalType.UnprintedRecords;
			}
		}

		/// <summary>
		/// On top of the UnprintedRecords retrieval, the grid keeps only rows whose Print Count is
		/// null or 0; a record printed once is hidden.
		/// </summary>
		public override string FilterString
		{
			// Brackets are needed because the column name contains a space: "[Print Count] IS NULL
			// OR [Print Count] = 0".
			get { return string.Format("[{0}] IS NULL OR [{0}] = 0", SYSTEM_FIELD_NAME_PRINT_COUNT); }
		}
		#endregion
	}
}
