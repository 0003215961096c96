namespace ELBETO.AsureID.ReportsControl.Reports
{
	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports all of the data entry records for a template that do not have a photo.
	/// </summary>
	public class DataEntryTemplatePhotolessRecordsReport : DataEntryTemplateAllRecordsReport
	{
		#region Overrides

		/// <summary>
		/// Inherits columns, editors and naming from the all-records report; only the report type,
		/// icon, prefix and retrieval type differ.
		/// </summary>
		public override ReportType ReportType
		{
			get { return ReportsControl.ReportType.DataEntryNoPhoto; }
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.NoPhotosImage;
			}
		}

		public override string ReportUiPrefix
		{
			get { return Properties.Resources.ReportNameRecordsWithNoPhotos; }
		}

		/// <summary>
		/// Selection of photoless records happens in ReportData; no grid filter is added here.
		/// </summary>
		public override ReportData.RecordRetrievalType RecordRetrievalType
		{
			get
			{
				return ReportData.RecordRetrievalType.PhotolessRecords;
			}
		}
		#endregion
	}
}
