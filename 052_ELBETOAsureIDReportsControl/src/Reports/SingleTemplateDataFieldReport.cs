namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System;
	using System.Data;

	using DevExpress.XtraEditors.Repository;

	using ELBETO.AsureID.Template;
	using ELBETO.AsureID.Template.DataField;

	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports data fields of a single template.
	/// </summary>
	public class SingleTemplateDataFieldReport : GridReportBase
	{
		#region Overrides

		public override ReportCategory Category
		{
			get { return ReportCategory.CardDesign; }
		}

		public override ReportType ReportType
		{
			get
			{
				return ReportsControl.ReportType.SingleTemplateDataFields;
			}
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.DataFieldsImage;
			}
		}

		/// <summary>
		/// Callers must pass the template name as args[0] to both GetReportUiName and
		/// GenerateReport.
		/// </summary>
		public override bool ReportRequiresTemplateName
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// This function builds the report's name using the contents of <paramref name="args"/>[0].
		/// </summary>
		/// <param name="args">The first element of <paramref name="args"/> is expected to contain a valid template name.</param>
		/// <returns></returns>
		public override string GetReportUiName(params object[] args)
		{
			// With a non-null first argument the name is the resource text, " - " and the
			// template, e.g. args[0] = "Staff" gives "<text> - Staff"; with no usable argument
			// only the resource text is returned.
			return ((args != null && args.Length > 0 && args[0] != null) ? (string.Format("{0} - {1}", Properties.Resources.ReportNameSingleTemplateDataFields, args[0].ToString())) : Properties.Resources.ReportNameSingleTemplateDataFields);
		}

		public override string ReportTableName
		{
			get { return "TemplateDataFields"; }
		}

		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			errorMsg = string.Empty;

			// Unlike GetReportUiName, a missing or null template name is not tolerated here and
			// throws ArgumentException.
			if (args != null && args.Length > 0 && args[0] != null)
				return ReportData.GetSingleTemplateDataFieldsDataSet(args[0].ToString());
			else
				throw new ArgumentException("Report requires that a template name be passed as the first argument.");
		}
		#endregion	Overrides
	}
}
