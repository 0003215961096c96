/*
 * Runs one of a fixed set of grid reports, shows its data in a grid, and prints, previews or
 * exports what the grid shows. RunReport resolves the template a report needs, generates the
 * DataSet and hands it to ShowDataSet, which sets up columns, grouping and the report's default
 * filter. The report and template are kept so that refreshing and saving can repeat the run.
 * Custom reports store the report type, template and current filter as XML in a database record,
 * and loading one reruns the report and then reapplies the stored filter. Save, rename and delete
 * raise CustomReportEvent only when the database call succeeds.
 */
namespace ELBETO.AsureID.ReportsControl
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Serialization;

	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;

	using ELBETO.AsureID.CardData;
	using ELBETO.AsureID.Common;
	using ELBETO.AsureID.ReportsControl.Reports;

	/// <summary>
	/// Shows a report's DataSet in a grid and prints, previews and exports it. Saves the current
	/// report as a custom report (DA.Report) and loads, renames and deletes custom reports.
	/// </summary>
	public class ReportGridControl : XtraUserControl
	{
		/// <summary>
		/// Built on the first use of ReportList and shared by all instances.
		/// </summary>
		private static SortedList<ReportType, IGridReport> _reportList;

		private readonly GridControl _gridControl;
		private readonly GridView _gridView;
		private IGridReport _currentReport;
		private string _currentTemplateName;

		public ReportGridControl()
		{
			_gridControl = new GridControl();
			_gridView = new GridView();
			_gridControl.MainView = _gridView;
			_gridControl.Dock = DockStyle.Fill;
			Controls.Add(_gridControl);
		}

		/// <summary>
		/// Raised after a custom report is saved, deleted or renamed.
		/// </summary>
		public event EventHandler<CustomReportEventArgs> CustomReportEvent;

		/// <summary>
		/// Every report, by its type.
		/// </summary>
		public static SortedList<ReportType, IGridReport> ReportList
		{
			get
			{
				// Filled once. Entries are keyed by each report's own ReportType, so a later
				// report with the same type replaces an earlier one.
				if (_reportList == null)
				{
					_reportList = new SortedList<ReportType, IGridReport>();
					foreach (IGridReport report in new IGridReport[]
						{
							new UserListReport(), new UserLoginReport(), new UserActivityReport(), new HistoryReport(),
							new PrintHistoryReport(), new DataEntryTemplateAllRecordsReport(), new DataEntryTemplatePhotolessRecordsReport(),
							new DataEntryTemplateUnprintedRecordsReport(), new DataEntryTemplateVoidedRecordsReport(), new TemplateListReport(),
							new SingleTemplateDataFieldReport(), new MultiTemplateDataFieldReport(),
						})
					{
						_reportList[report.ReportType] = report;
					}
				}
				return _reportList;
			}
		}

		/// <summary>
		/// The template that reports needing one run for.
		/// </summary>
		public string UserSelectedTemplateName { get; set; }

		/// <summary>
		/// The DataSet the grid shows, or null before a report ran.
		/// </summary>
		public DataSet ReportDataSet { get; private set; }

		/// <summary>
		/// Throws KeyNotFoundException for a type that is not in ReportList.
		/// </summary>
		public void RunReport(ReportType reportType, params object[] args)
		{
			IGridReport report = ReportList[reportType];
			string templateName = null;
			if (report.ReportRequiresTemplateName)
			{
				// The template is chosen in this order: a string first argument, the template
				// chosen before, then a dialog. An empty or cancelled choice returns without
				// running the report or changing the grid.
				templateName = (args != null && args.Length > 0) ? args[0] as string : null;
				if (string.IsNullOrEmpty(templateName))
					templateName = string.IsNullOrEmpty(UserSelectedTemplateName) ? SelectTemplateName() : UserSelectedTemplateName;
				if (string.IsNullOrEmpty(templateName))
					return;
				// Remembered so the next report that needs a template runs for it without asking.
				UserSelectedTemplateName = templateName;
			}

			string errorMsg;
			Cursor = Cursors.WaitCursor;
			try
			{
				// The report and template are recorded only after generation returns, so a report
				// that throws leaves the previous report as current.
				DataSet dataSet = templateName == null ? report.GenerateReport(out errorMsg) : report.GenerateReport(out errorMsg, templateName);
				_currentReport = report;
				_currentTemplateName = templateName;
				ShowDataSet(report, dataSet, templateName);
			}
			finally
			{
				// The wait cursor is reset even when generation throws.
				Cursor = Cursors.Default;
			}
			// A message from the report is shown as a warning after the grid already shows
			// whatever came back.
			if (!string.IsNullOrEmpty(errorMsg))
				XtraMessageBox.Show(this, errorMsg, report.GetReportUiName(templateName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public void RefreshReport()
		{
			if (_currentReport != null)
			{
				// ShowDataSet replaces the filter with the report's default, so the user's filter
				// is saved here and put back after the rerun.
				string filter = _gridView.ActiveFilterString;
				RunReport(_currentReport.ReportType, _currentTemplateName);
				_gridView.ActiveFilterString = filter;
			}
		}

		private void ShowDataSet(IGridReport report, DataSet dataSet, string templateName)
		{
			ReportDataSet = dataSet;
			// The table is the report's named table if the DataSet has it, otherwise the first
			// table, otherwise null. Example: when the named table is absent and two tables are
			// present, Tables[0] is shown.
			DataTable table = string.IsNullOrEmpty(report.ReportTableName) || !dataSet.Tables.Contains(report.ReportTableName)
				? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null) : dataSet.Tables[report.ReportTableName];

			// Columns are cleared before rebinding so that PopulateColumns builds them fresh for
			// the new table instead of keeping the previous report's columns.
			_gridView.Columns.Clear();
			_gridControl.DataSource = table;
			_gridView.PopulateColumns();
			_gridView.ViewCaption = report.GetReportUiName(templateName);
			// With no table the grid stays empty and only the caption changes.
			if (table == null)
				return;

			string errorMsg;
			IDictionary<string, RepositoryItem> editors = report.GetColumnEditorTable(out errorMsg);
			ICollection<string> hidden = report.HiddenColumnNames;
			foreach (GridColumn column in _gridView.Columns)
			{
				DataColumn dataColumn = table.Columns[column.FieldName];
				if (dataColumn != null)
					column.Caption = dataColumn.Caption;
				// Visibility, caption and editor are set per field name; names the report lists
				// but the table lacks are ignored.
				column.Visible = !hidden.Contains(column.FieldName);
				if (editors.ContainsKey(column.FieldName))
					column.ColumnEdit = editors[column.FieldName];
			}
			// Group indexes count only columns that exist: with names A, X and B where X is
			// missing, A gets index 0 and B gets index 1.
			int groupIndex = 0;
			foreach (string name in report.GroupedColumnNames)
			{
				GridColumn column = _gridView.Columns[name];
				if (column != null)
					column.GroupIndex = groupIndex++;
			}
			_gridView.ActiveFilterString = report.FilterString;
			_gridView.BestFitColumns();
		}

		/// <summary>
		/// Asks for a template among those in the database; null when none is chosen.
		/// </summary>
		private string SelectTemplateName()
		{
			using (XtraForm form = new XtraForm())
			{
				ComboBoxEdit combo = new ComboBoxEdit { Dock = DockStyle.Top };
				combo.Properties.Items.AddRange(CardSearch.GetTemplateNameList().ToArray());
				SimpleButton okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				form.Text = Properties.Resources.SelectTemplate;
				form.Height = 110;
				form.Controls.Add(combo);
				form.Controls.Add(new LabelControl { Text = Properties.Resources.SelectTemplate, Dock = DockStyle.Top });
				form.Controls.Add(okButton);
				form.AcceptButton = okButton;
				form.StartPosition = FormStartPosition.CenterParent;
				// OK returns the combo text, which is empty when nothing was picked; RunReport
				// then treats it like a cancel.
				return form.ShowDialog(this) == DialogResult.OK ? combo.Text : null;
			}
		}

		private bool CheckReportLoaded()
		{
			if (_currentReport == null)
				XtraMessageBox.Show(this, Properties.Resources.NoReportLoaded, Properties.Resources.SelectAReport, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Shows a notice and returns false when no report has run yet. Every print, preview,
			// dialog export and save path starts here.
			return _currentReport != null;
		}

		public void Print()
		{
			if (!CheckReportLoaded())
				return;
			try
			{
				// Print failures are logged and shown to the user rather than thrown; preview has
				// no such handler.
				_gridControl.Print();
			}
			catch (Exception ex)
			{
				Logging.Instance.LogException(this, TraceEventType.Error, ex);
				XtraMessageBox.Show(this, string.Format(Properties.Resources.PrintError, ex.Message), Properties.Resources.PreviewDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void PrintPreview()
		{
			if (CheckReportLoaded())
				_gridControl.ShowPrintPreview();
		}

		/// <summary>
		/// Asks for a file and writes the report to it in the given format.
		/// </summary>
		public void ExportReport(ReportExportType exportType)
		{
			if (!CheckReportLoaded())
				return;
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = exportType == ReportExportType.Pdf ? Properties.Resources.PDFFilter
					: exportType == ReportExportType.Excel ? Properties.Resources.ExcelFilter : Properties.Resources.RTFFilter;
				// The suggested file name is the grid caption, which is the report's display name.
				dialog.FileName = _gridView.ViewCaption;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					ExportReport(exportType, dialog.FileName);
			}
		}

		public void ExportReport(ReportExportType exportType, string fileName)
		{
			// Writes what the grid shows, and a type that is not listed writes nothing. This
			// overload does not check that a report has been run.
			switch (exportType)
			{
				case ReportExportType.Pdf:
					_gridControl.ExportToPdf(fileName);
					break;
				case ReportExportType.Excel:
					_gridControl.ExportToXlsx(fileName);
					break;
				case ReportExportType.Rtf:
					_gridControl.ExportToRtf(fileName);
					break;
				case ReportExportType.Csv:
					_gridControl.ExportToCsv(fileName);
					break;
			}
		}

		#region Custom reports

		private static AppData.Report FindCustomReport(string reportName)
		{
			// The user's private reports come first, then the public ones. Find takes the first
			// exact, case-sensitive name match, so a private report hides a public one with the
			// same name.
			List<AppData.Report> reports = AppData.DA.Report.GetPrivateListByUser(Global.CurrentUserID);
			reports.AddRange(AppData.DA.Report.GetPublicList());
			return reports.Find(r => r.Name == reportName);
		}

		private void RaiseCustomReportEvent(CustomReportModifier action, AppData.Report report, ReportInfo info, string renamedName)
		{
			if (CustomReportEvent != null)
			{
				// ReportName comes from report.Name, which is why a rename restores the old name
				// before raising.
				CustomReportEvent(this, new CustomReportEventArgs
				{
					CustomReportAction = action, ReportName = report.Name, RenamedReportName = renamedName, ReportType = info.ReportType,
					ReportAccess = report.IsPublic ? CustomReportAccessLevel.Public : CustomReportAccessLevel.Private,
				});
			}
		}

		private static ReportInfo ReadReportInfo(AppData.Report report)
		{
			using (StringReader reader = new StringReader(report.ReportInfo))
			{
				// ReportInfo holds the XML written by SaveCustomReport; malformed XML makes
				// Deserialize throw InvalidOperationException.
				return (ReportInfo)new XmlSerializer(typeof(ReportInfo)).Deserialize(reader);
			}
		}

		/// <summary>
		/// Saves the current report, its template and filter under a name the user gives.
		/// </summary>
		public void SaveCustomReport()
		{
			if (!CheckReportLoaded())
				return;
			using (SaveCustomReportForm form = new SaveCustomReportForm())
			{
				if (form.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(form.ReportName))
					return;
				// The name is checked against both private and public reports so that
				// FindCustomReport can tell them apart later.
				if (FindCustomReport(form.ReportName) != null)
				{
					XtraMessageBox.Show(this, string.Format(Properties.Resources.ReportAlreadyExists, form.ReportName) + " " + Properties.Resources.ReportPleaseSelectDifferentReportName,
						Properties.Resources.Question, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				SaveCustomReport(form.ReportName, form.ReportAccessLevel);
			}
		}

		public void SaveCustomReport(string reportName, CustomReportAccessLevel accessLevel)
		{
			// A report must have run first, because _currentReport is read here without a check.
			// The live filter is saved, not the report's default.
			ReportInfo info = new ReportInfo { ReportType = _currentReport.ReportType, TemplateName = _currentTemplateName, FilterString = _gridView.ActiveFilterString };
			// The XML declares utf-8: the Reports applet reads it back as UTF-8 bytes.
			string xml;
			using (MemoryStream stream = new MemoryStream())
			{
				// No byte-order mark is written, so the decoded string starts with the
				// declaration. The writer is disposed before ToArray so that all output is flushed
				// into the stream.
				using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
					new XmlSerializer(typeof(ReportInfo)).Serialize(writer, info);
				xml = Encoding.UTF8.GetString(stream.ToArray());
			}
			AppData.Report report = new AppData.Report { Name = reportName, ReportInfo = xml, UserID = Global.CurrentUserID, IsPublic = accessLevel == CustomReportAccessLevel.Public };
			// The event fires only when the database accepted the record.
			if (AppData.DA.Report.Add(report))
				RaiseCustomReportEvent(CustomReportModifier.Save, report, info, null);
		}

		public void LoadCustomReport(string reportName)
		{
			AppData.Report report = FindCustomReport(reportName);
			if (report == null)
				return;
			ReportInfo info = ReadReportInfo(report);
			// A stored null template makes RunReport ask for one when the report needs it.
			RunReport(info.ReportType, info.TemplateName);
			// Set after the run, because ShowDataSet would otherwise replace it with the report's
			// default filter.
			_gridView.ActiveFilterString = info.FilterString;
		}

		public void RenameCustomReport(string reportName)
		{
			AppData.Report report = FindCustomReport(reportName);
			if (report == null)
				return;
			using (Common.Controls.TextEntryDialog dialog = new Common.Controls.TextEntryDialog())
			{
				// The dialog opens with the current name; an empty or cancelled entry renames
				// nothing.
				dialog.TextEntry = reportName;
				if (dialog.ShowDialog(this) == DialogResult.OK && !string.IsNullOrEmpty(dialog.TextEntry))
					RenameCustomReport(reportName, dialog.TextEntry);
			}
		}

		public void RenameCustomReport(string reportName, string newName)
		{
			AppData.Report report = FindCustomReport(reportName);
			// Does nothing when the old name is unknown or when the new name is already taken,
			// privately or publicly.
			if (report == null || FindCustomReport(newName) != null)
				return;
			report.Name = newName;
			if (AppData.DA.Report.Update(report))
			{
				// Only the in-memory object goes back to the old name, so the event carries both
				// the old and the new name; the stored record keeps the new one.
				report.Name = reportName;
				RaiseCustomReportEvent(CustomReportModifier.Rename, report, ReadReportInfo(report), newName);
			}
		}

		public void DeleteCustomReport(string reportName)
		{
			AppData.Report report = FindCustomReport(reportName);
			// The steps run in short-circuit order: look up, confirm, then delete. The event fires
			// only when all three succeed, and it uses the record read before deletion.
			if (report != null && XtraMessageBox.Show(this, string.Format(Properties.Resources.AreYouSureYouWantToDeleteCustomReport_0, reportName),
				Properties.Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && AppData.DA.Report.Delete(report.ReportID))
			{
				RaiseCustomReportEvent(CustomReportModifier.Delete, report, ReadReportInfo(report), null);
			}
		}

		#endregion
	}
}
