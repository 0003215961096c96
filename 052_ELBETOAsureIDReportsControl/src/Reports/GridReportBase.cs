/*
 * Gives IGridReport defaults so concrete reports override only what differs: no template name
 * needed, empty display and table names, no hidden or grouped columns, no custom editors, no
 * filter, and the generic report icon. Category, ReportType and GenerateReport are abstract and
 * must be supplied by each report.
 */
namespace ELBETO.AsureID.ReportsControl.Reports
{
	using System.Collections.Generic;
	using System.Data;

	using DevExpress.XtraEditors.Repository;

	using ELBETO.AsureID.Common;
	using ELBETO.AsureID.Template;
	using ELBETO.AsureID.Template.DataField;

	/// <summary>
	/// Base implementation of the <see cref="IGridReport"/> interface.
	/// </summary>
	public abstract class GridReportBase : IGridReport
	{
		#region IGridReport		implementation

		public abstract ReportCategory Category
		{
			get;
		}

		public abstract ReportType ReportType
		{
			get;
		}

		public abstract DataSet GenerateReport(out string errorMsg, params object[] args);

		public virtual bool ReportRequiresTemplateName
		{
			get
			{
				return false;
			}
		}
		public virtual string GetReportUiName(params object[] args)
		{
			return string.Empty;
		}

		public virtual string ReportTableName
		{
			get	{ return string.Empty; }
		}

		public virtual System.Drawing.Image Icon32x32Image
		{
			get
			{
				return Properties.Resources.ReportImage;
			}
		}

		/// <summary>
		/// A new list is returned on each get, so a caller can change it without affecting later
		/// calls.
		/// </summary>
		public virtual ICollection<string> HiddenColumnNames
		{
			get
			{
				return new List<string>(0);
			}
		}

		/// <summary>
		/// An empty table with an empty errorMsg means the grid uses its default editor for every
		/// column.
		/// </summary>
		public virtual IDictionary<string, RepositoryItem> GetColumnEditorTable(out string errorMsg)
		{
			errorMsg = string.Empty;

			return new SortedList<string, RepositoryItem>(0);
		}

        public virtual ICollection<string> GroupedColumnNames {
            get { return new List<string> (0); }
        }

		public virtual string FilterString
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual string TemplateNameColumn
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual string KeyFieldColumn
		{
			get
			{
				return string.Empty;
			}
		}
		#endregion
	}
}
