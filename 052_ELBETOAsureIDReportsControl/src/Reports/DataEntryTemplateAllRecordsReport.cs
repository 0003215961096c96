/*
 * Reports the data entry records of one card template as a grid data set, and builds grid editors
 * that match that template's field types. GenerateReport stores the template name from args[0],
 * and ReportData returns the key column through an out parameter. GetColumnEditorTable reopens the
 * stored template, so it returns an empty table until GenerateReport has succeeded. Derived
 * reports change which records are fetched, and how the report is named, by overriding the virtual
 * RecordRetrievalType and ReportUiPrefix.
 */
namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System;
    using System.Collections.Generic;
    using System.Data;

	using DevExpress.Utils;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;


	using ELBETO.AsureID.Common;
	using ELBETO.AsureID.Template;
	using ELBETO.AsureID.Template.DataField;

	/// <summary>
	/// <see cref="IGridReport"/> implementation that reports all of the data entry records for a template.
	/// </summary>
	public class DataEntryTemplateAllRecordsReport : GridReportBase
	{
		#region system field names

		/// <summary>
		/// Matched against template field names in GetColumnEditorTable, and protected so derived
		/// reports can build grid filter strings on the same column.
		/// </summary>
		protected const string SYSTEM_FIELD_NAME_PRINT_COUNT = "Print Count";
		/// <summary>
		/// Not read in this class; protected so derived reports can filter on this column.
		/// </summary>
		protected const string SYSTEM_FIELD_NAME_VOIDED = "Voided";

		#endregion


		#region public Overrides

		public override ReportCategory Category
		{
			get { return ReportCategory.DataEntry; }
		}

		public override ReportType ReportType
		{
			get { return ReportsControl.ReportType.DataEntryAllRecords; }
		}

		public override bool ReportRequiresTemplateName
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Virtual so a derived report changes the base display name without overriding
		/// GetReportUiName.
		/// </summary>
		public virtual string ReportUiPrefix
		{
			get { return Properties.Resources.ReportNameAllRecordsForTemplate; }
		}

		/// <summary>
		/// Passed to ReportData.GetRecordsForTemplate to choose which records are fetched; derived
		/// reports override it to narrow the set.
		/// </summary>
		public virtual ReportData.RecordRetrievalType RecordRetrievalType
		{
			get
			{
				return ReportData.RecordRetrievalType.AllRecords;
			}
		}

		public override string ReportTableName
		{
			get { return "RecordsTable"; }
		}

		public override System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.AllRecordsImage;
			}
		}

		/// <summary>
		/// This function builds the report's name based on the contents of <paramref name="args"/>[0].
		/// </summary>
		/// <param name="args">The first element of <paramref name="args"/> is expected to contain the name of a valid template.</param>
		/// <returns></returns>
		public override string GetReportUiName(params object[] args)
		{
			// Example: args {"Badges"} gives "<prefix> - Badges"; null args, an empty array or a
			// null first element gives the prefix alone.
			return ((args != null && args.Length > 0 && args[0] != null) ? (string.Format("{0} - {1}", ReportUiPrefix, args[0].ToString())) : ReportUiPrefix);
		}

		public override string KeyFieldColumn
		{
			get
			{
				// Empty until GenerateReport succeeds, then holds the key column name that
				// ReportData wrote into the backing field.
				return _keyFieldColumn;
			}
		}
		#endregion


		#region GridReportBase revival :)

		/// <summary>
		/// Editors are keyed by field name for the template of the last GenerateReport call, not
		/// for any template passed in here.
		/// </summary>
		public override IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg)
		{
			errorMsg = string.Empty;

			// SortedList.Add throws on a duplicate key, so two template fields with the same name
			// would make this method throw.
			IDictionary<string, RepositoryItem> columnEditorTable = new SortedList<string, RepositoryItem>();

            // Return empty list if no template has been reported yet
            if (_lastGeneratedTemplateName == null)
                return columnEditorTable;

            CardTemplate template;
            try {
                // Open may set errorMsg itself; if it throws instead, errorMsg is replaced by a
                // generic message naming the template.
                template = CardTemplate.Open(_lastGeneratedTemplateName, false, true, out errorMsg, false);
            } catch {
                errorMsg = string.Format("Error opening template \"{0}\".", _lastGeneratedTemplateName);
                return columnEditorTable;
            }
            // A null template without an exception returns an empty table and keeps whatever
            // errorMsg Open set.
            if (template == null)
                return columnEditorTable;

            foreach (ITemplateField field in template.DataFieldManager) {
                switch (field.FieldType) {
                    case DataFieldType.Boolean:
                        RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
                        // Null cells show as unchecked rather than as the indeterminate state.
                        checkEdit.NullStyle = StyleIndeterminate.Unchecked;
                        columnEditorTable.Add(field.Name, checkEdit);
                        break;

                    case DataFieldType.Integer:
                    case DataFieldType.Numeric:
                        // Only the print count field gets an editor, so null counts read as 0;
                        // other numeric fields keep the grid's default editor.
                        if (field.Name == SYSTEM_FIELD_NAME_PRINT_COUNT) {
                            RepositoryItemTextEdit printCountEdit = new RepositoryItemTextEdit();
                            printCountEdit.NullText = "0";
                            columnEditorTable.Add(field.Name, printCountEdit);
                        }
                        break;

                    case DataFieldType.Picture:
                    case DataFieldType.Photo:
                    case DataFieldType.Signature:
                    case DataFieldType.Fingerprint:
                        // Image-type fields are squeezed to fit the cell, with no context menu or
                        // drop-down.
                        RepositoryItemImageEdit imageEdit = new RepositoryItemImageEdit();
                        imageEdit.NullText = "<NULL>";
                        imageEdit.SizeMode = PictureSizeMode.Squeeze;
                        imageEdit.ShowMenu = false;
                        imageEdit.ShowDropDown = ShowDropDown.Never;
                        columnEditorTable.Add(field.Name, imageEdit);
                        break;

                    case DataFieldType.Date:
                        RepositoryItemDateEdit dateEdit = new RepositoryItemDateEdit();
                        dateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        // "g" is the general pattern: short date followed by short time. Field
                        // types with no case here get no entry and use the grid default.
                        dateEdit.DisplayFormat.FormatString = "g";
                        columnEditorTable.Add(field.Name, dateEdit);
                        break;
                }
            }

            return columnEditorTable;
		}

		#endregion

		#region IGridReport implementation.

		public override DataSet GenerateReport(out string errorMsg, params object[] args)
		{
			// The name is stored before the fetch so that GetColumnEditorTable can reopen the
			// template; it is cleared when the argument is missing, so later editor requests
			// return an empty table.
			if (args != null && args.Length > 0 && args[0] != null) {
				_lastGeneratedTemplateName = args[0].ToString();

				// Because RecordRetrievalType is virtual, this one call also serves the derived
				// reports.
				return ReportData.GetRecordsForTemplate(_lastGeneratedTemplateName, this.RecordRetrievalType, out _keyFieldColumn, out errorMsg);
			}
			else {
				_lastGeneratedTemplateName = null;
				throw new ArgumentException("Report requires that a template name be passed as the first argument.");
			}
		}

		#endregion


		#region private

		/// <summary>
		/// Starts as an empty string, not null, so KeyFieldColumn is safe to read before any report
		/// is generated.
		/// </summary>
		private string _keyFieldColumn = string.Empty;
        private string _lastGeneratedTemplateName;

        #endregion
    }
}
