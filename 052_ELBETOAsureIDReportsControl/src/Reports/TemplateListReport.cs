/*
 * Lists general template information with the TemplateID column hidden. GetColumnEditorTable pairs
 * six column names with editors: two date-time columns in "g" form, and four columns whose display
 * text comes from the custom formatters below. Each formatter compares the cell's string with the
 * ToString of an enum member, captured once in a static field. Each formatter shows empty text for
 * non-string values such as DBNull.
 */
namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System;
    using System.Collections.Generic;
    using System.Data;

	using DevExpress.Utils;
	using DevExpress.XtraEditors.Repository;

	using ELBETO.AsureID.Template;

	using ELBETO.AsureID.Common;

	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports general template information.
	/// </summary>
	public class TemplateListReport : GridReportBase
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
				return ReportsControl.ReportType.TemplateList;
			}
		}

		public override string GetReportUiName(params object[] args)
		{
			return Properties.Resources.ReportNameTemplateList;
		}

		public override string ReportTableName
		{
			get { return "Template"; }
		}

		public override ICollection<string> HiddenColumnNames
		{
			get
			{
				return new List<string>(new string[] { "TemplateID" });
			}
		}

		public override IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg)
		{
			// A capacity of 1 is only the starting size; the list grows as the six editors are
			// added.
			IDictionary<string, RepositoryItem> columnEditorTable = new SortedList<string, RepositoryItem>(1);
			errorMsg = string.Empty;

			// A new editor is created for each column so that display formats are not shared
			// between columns.
			RepositoryItemTextEdit textEdit = new RepositoryItemTimeEdit();
			textEdit.DisplayFormat.FormatType = FormatType.DateTime;
			textEdit.DisplayFormat.FormatString = "g";
			columnEditorTable.Add("CreateDateTime", textEdit);

			textEdit = new RepositoryItemTimeEdit();
			textEdit.DisplayFormat.FormatType = FormatType.DateTime;
			textEdit.DisplayFormat.FormatString = "g";
			columnEditorTable.Add("ModifyDateTime", textEdit);

			textEdit = new RepositoryItemTextEdit();
			textEdit.DisplayFormat.Format = new OrientationFormatter();
			textEdit.DisplayFormat.FormatType = FormatType.Custom;
			columnEditorTable.Add("CardOrientation", textEdit);

			textEdit = new RepositoryItemTextEdit();
			textEdit.DisplayFormat.Format = new NumSidesFormatter();
			textEdit.DisplayFormat.FormatType = FormatType.Custom;
			columnEditorTable.Add("CardSide", textEdit);

			textEdit = new RepositoryItemTextEdit();
			textEdit.DisplayFormat.Format = new CardSizeFormatter();
			textEdit.DisplayFormat.FormatType = FormatType.Custom;
			columnEditorTable.Add("CardSize", textEdit);

			textEdit = new RepositoryItemTextEdit();
			textEdit.DisplayFormat.Format = new TechnologyFormatter();
			textEdit.DisplayFormat.FormatType = FormatType.Custom;
			columnEditorTable.Add("CardTechnology", textEdit);

			return columnEditorTable;
		}

		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			errorMsg = string.Empty;
			return ReportData.TemplateListDataSet;
		}

		#endregion
	}


	#region Orientation / size / technology formatters

	public class OrientationFormatter : IFormatProvider, ICustomFormatter {
		/// <summary>
		/// Compared by exact, case-sensitive string equality with the stored cell text.
		/// </summary>
		internal static string ORIENTATION_LANDSCAPE = CardOrientation.Landscape.ToString();

		public object GetFormat(Type formatType) { return this; }
		public string Format(string format, object arg, IFormatProvider formatProvider)	{
			if (arg is string) {
				// Any string other than the landscape name, including an empty string, is shown as
				// portrait.
				if(arg.ToString() == ORIENTATION_LANDSCAPE)
					return Properties.Resources.OrientationLandscape;
				else
					return Properties.Resources.OrientationPortrait;
			}
			return string.Empty;
		}
	}

	public class NumSidesFormatter : IFormatProvider, ICustomFormatter {
		internal static string NUM_SIDES_ONE = CardNumberOfSides.One.ToString();

		public object GetFormat(Type formatType) { return this; }
		public string Format(string format, object arg, IFormatProvider formatProvider)	{
			if (arg is string) {
				// Only text equal to the One member name shows "1"; any other string shows "2".
				if(arg.ToString() == NUM_SIDES_ONE)
					return (1).ToString();
				else
					return (2).ToString();
			}
			return string.Empty;
		}
	}

	public class CardSizeFormatter : IFormatProvider, ICustomFormatter {
		internal static string CardSizeCustom = CardSize.Custom.ToString();
		
		public object GetFormat(Type formatType) { return this; }
		public string Format(string format, object arg, IFormatProvider formatProvider)	{
			if (arg is string) {
				string cardSizeText = arg as string;
				// Only the Custom size is replaced by a localized string; every other size shows
				// its stored text.
				if(cardSizeText == CardSizeCustom)
					return Properties.Resources.CardSizeCustom;
				else
					return cardSizeText;
			}
			return string.Empty;
		}
	}

	public class TechnologyFormatter : IFormatProvider, ICustomFormatter {
		internal static string TECH_MAGSTRIPE = TechnologyType.Magnetic.ToString();
		internal static string TECH_NONE = TechnologyType.None.ToString();
		
		public object GetFormat(Type formatType) { return this; }
		public string Format(string format, object arg, IFormatProvider formatProvider)	{
			// Both matched branches return the same text they compared against, so every string
			// cell shows its stored text.
			if (arg is string) {
				string lowLevelText = arg as string;
				if (lowLevelText == TECH_MAGSTRIPE)
					return TECH_MAGSTRIPE;
				else if (lowLevelText == TECH_NONE)
					return TECH_NONE;
				else
					return lowLevelText;
			}
			// Non-string values, including DBNull, display as empty text.
			return string.Empty;
		}
	}

	#endregion
}
