/*
 * Lists data field information for all templates under the card design category. GenerateReport
 * takes no arguments, sets errorMsg to empty, and returns
 * ReportData.MultiTemplateDataFieldsDataSet, with the grid reading its table named
 * TemplateDataFields. All other members keep the GridReportBase defaults, so no columns are hidden
 * or grouped and no custom editors are used.
 */
namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System.Data;

	using DevExpress.XtraEditors.Repository;

	using ELBETO.AsureID.Template;
	using ELBETO.AsureID.Template.DataField;

	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports data field information for all templates.
	/// </summary>
	public class MultiTemplateDataFieldReport : GridReportBase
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
				return ReportsControl.ReportType.MultiTemplateDataFields;
			}
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.DataFieldsImage;
			}
		}

		public override string GetReportUiName(params object[] args)
		{
			return Properties.Resources.ReportNameTemplateDataFields;
		}

		public override string ReportTableName
		{
			get { return "TemplateDataFields"; }
		}

		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			errorMsg = string.Empty;
			return ReportData.MultiTemplateDataFieldsDataSet;
		}
		#endregion
	}
}
