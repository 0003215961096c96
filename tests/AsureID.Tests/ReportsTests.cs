/*
 * Seeds rows into the database, runs reports through the report classes or a ReportGridControl,
 * and checks the DataSets, exported CSV and PDF files, printed pages and dialog layouts that
 * result. The seeded rows are activity log entries, card templates with record tables, groups and
 * users, and saved custom reports. When a report call opens a dialog, a Windows Forms timer is
 * started just before that call; its ticks run while the dialog's message loop runs, find the open
 * form, then answer or close it, and the call returns after that. Names and key values carry a
 * per-instance suffix, and facts that create templates, reports or sign-ins undo them in finally
 * blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.ReportsControl;
using ELBETO.AsureID.ReportsControl.Reports;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The reports (052) on the MariaDB native database: their DataSets, the grid's export and custom reports.
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID; xUnit builds a new instance for every fact, so each
        /// fact's key values, report names, groups and users differ from those of other facts and
        /// earlier runs, and assertions can pick out their own rows among everything the shared
        /// database holds.
        /// </summary>
        private readonly string _unique = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Runs before every fact: EnsureReady first, then PreOpen and Open only while IsOpen is
        /// false, so later facts in the same process skip the open step.
        /// </summary>
        public ReportsTests()
        {
            NativeDatabase.EnsureReady();
            if (!DA.Database.IsOpen)
            {
                DA.Database.PreOpen();
                DA.Database.Open();
            }
        }

        /// <summary>
        /// True when any row of the DataSet's ActivityLog table has exactly keyValue in KeyValue; a
        /// DBNull KeyValue makes the string cast throw, and a DataSet without that table throws
        /// before any row is read.
        /// </summary>
        private static bool Holds(DataSet dataSet, string keyValue)
        {
            return dataSet.Tables["ActivityLog"].Rows.Cast<DataRow>().Any(r => (string)r["KeyValue"] == keyValue);
        }

        /// <summary>
        /// Logs one login and one card print under this fact's suffix, then checks that each report
        /// keeps only its own kind: with suffix 1a2b3c4d, login1a2b3c4d must be in the login report
        /// but not in print history or user activity, and printed1a2b3c4d the other way round.
        /// </summary>
        [Fact]
        public void ActivityReportsSplitTheLogByActivityCode()
        {
            // Add must return true, or the Holds checks below would fail for a reason other than
            // the report's filtering.
            Assert.True(DA.ActivityLog.Add("Rpt" + _unique, 1, "ID", "login" + _unique, ActivityLog.ActivityType.Login));
            Assert.True(DA.ActivityLog.Add("Rpt" + _unique, 2, "ID", "printed" + _unique, ActivityLog.ActivityType.CardPrinted));
            string errorMsg;

            // errorMsg is overwritten by each report and never checked; the assertions rest only
            // on the rows returned.
            DataSet logins = new UserLoginReport().GenerateReport(out errorMsg);
            Assert.True(Holds(logins, "login" + _unique));
            Assert.False(Holds(logins, "printed" + _unique));

            DataSet prints = new PrintHistoryReport().GenerateReport(out errorMsg);
            Assert.True(Holds(prints, "printed" + _unique));
            Assert.False(Holds(prints, "login" + _unique));

            // User activity is expected to show the printed entry and leave out the login, just as
            // print history does.
            DataSet activity = new UserActivityReport().GenerateReport(out errorMsg);
            Assert.True(Holds(activity, "printed" + _unique));
            Assert.False(Holds(activity, "login" + _unique));
        }

        /// <summary>
        /// Adds one card print, runs the print-history report in the grid, exports it as CSV to a
        /// temp file named with the suffix, and requires both strings passed to Add to appear in
        /// the file.
        /// </summary>
        [Fact]
        public void GridExportsTheReportRowsToCsv()
        {
            Assert.True(DA.ActivityLog.Add("Csv" + _unique, 3, "ID", "csv" + _unique, ActivityLog.ActivityType.CardPrinted));
            string path = Path.Combine(Path.GetTempPath(), "report" + _unique + ".csv");
            using (ReportGridControl grid = new ReportGridControl())
            {
                // As the next assertion checks, this report type includes the CardPrinted entry
                // just added.
                grid.RunReport(ReportType.DataEntryRecordPrintHistory);
                Assert.True(Holds(grid.ReportDataSet, "csv" + _unique));
                // The export happens while the grid is still alive; the file is read only after
                // the using block disposes it.
                grid.ExportReport(ReportExportType.Csv, path);
            }
            // The file is read and deleted before any assertion, so a failed assertion still
            // leaves nothing in the temp folder.
            string text = File.ReadAllText(path);
            File.Delete(path);
            Assert.Contains("Csv" + _unique, text);
            Assert.Contains("csv" + _unique, text);
        }

        [Fact]
        public void GridExportsTheWholeCellTextToPdf()
        {
            // A value long enough that it cannot fit in its column on the page, so the PDF must
            // either wrap it or lose part of it.
            string value = "pdf" + _unique + "-a-key-value-longer-than-its-column";
            Assert.True(DA.ActivityLog.Add("Pdf" + _unique, 3, "ID", value, ActivityLog.ActivityType.CardPrinted));
            string path = Path.Combine(Path.GetTempPath(), "report" + _unique + ".pdf");
            using (ReportGridControl grid = new ReportGridControl())
            {
                grid.RunReport(ReportType.DataEntryRecordPrintHistory);
                grid.ExportReport(ReportExportType.Pdf, path);
            }
            // Code page 1252 maps every byte to one character, so the PDF operators and the Latin
            // text inside the strings read back as they were written.
            string text = File.ReadAllText(path, System.Text.Encoding.GetEncoding(1252));
            File.Delete(path);
            // The text shown in each column, top to bottom: a cell's text as it reads there.
            var columns = System.Text.RegularExpressions.Regex.Matches(text, @"Tf (\d+) -?\d+ Td \((.*?)\) Tj").Cast<System.Text.RegularExpressions.Match>()
                .GroupBy(m => m.Groups[1].Value, m => m.Groups[2].Value).Select(g => string.Concat(g));
            // The regex takes each text run written as "Tf x y Td (text) Tj", groups runs by their
            // x offset and joins each group's strings in file order; a value wrapped as
            // "pdf1a2b3c4d-a-key-" and "value-longer-than-its-column" at the same x joins back
            // whole, so Contains passes only if no part of the text was dropped.
            Assert.Contains(columns, column => column.Contains(value));
        }

        /// <summary>The report's first page as printing draws it, and the page's pixels per hundredth of an inch.</summary>
        private static System.Drawing.Bitmap PrintedPage(ReportGridControl grid, out float scale)
        {
            // Makes sure a print queue exists before the grid opens its preview.
            PrintQueue.EnsureReady();
            // The preview holds the document that printing sends to the printer.
            System.Drawing.Printing.PrintDocument document = null;
            // The grid's PrintPreview call does not return while the preview is open, so the ticks
            // run inside it; the first tick that finds a PrintPreviewDialog stops the timer, keeps
            // its Document and closes it, which lets PrintPreview return with document set.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var preview = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.PrintPreviewDialog>().FirstOrDefault();
                    if (preview == null) return;
                    timer.Stop();
                    document = preview.Document;
                    preview.Close();
                };
                timer.Start();
                grid.PrintPreview();
            }
            // PreviewPrintController draws each page into an image instead of sending it to a
            // printer; printing the kept document again renders exactly what a real print would
            // draw.
            var controller = new System.Drawing.Printing.PreviewPrintController();
            document.PrintController = controller;
            document.Print();
            // Only the first page image is returned; later pages are ignored.
            var page = (System.Drawing.Bitmap)controller.GetPreviewPageInfo()[0].Image;
            // Page height in pixels over page bounds in hundredths of an inch: a page 1100
            // hundredths high drawn 2200 pixels tall gives 2, so a pixel distance divided by scale
            // is in hundredths of an inch.
            scale = page.Height / (float)document.DefaultPageSettings.Bounds.Height;
            return page;
        }

        /// <summary>
        /// The report's preview, titled Print Preview, prints the report to the printer its Print
        /// button asks for (Mono's preview left that button unimplemented).
        /// </summary>
        [Fact]
        public void PreviewPrintPrintsTheReportToTheChosenPrinter()
        {
            // The timer below steps through the dialogs: step 0 waits for the preview and clicks
            // Print, step 1 waits for the print dialog and clicks OK, step 2 closes the preview
            // once that dialog has gone.
            PrintQueue.EnsureReady();
            // Set by timer and EndPrint callbacks and read after the using block; previewed stays
            // null if printing never ends, which fails the assertion on it.
            string title = null, printer = null;
            bool? previewed = null;
            int step = 0;
            // Once thirty seconds pass, a tick closes the preview even if the steps stalled, so
            // PrintPreview returns and the assertions report how far things got.
            DateTime end = DateTime.Now.AddSeconds(30);
            using (ReportGridControl grid = new ReportGridControl())
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                grid.RunReport(ReportType.UserList);
                timer.Tick += (s, e) =>
                {
                    // One snapshot per tick, so the preview and the OK button are both looked up
                    // from the same set of open forms.
                    var forms = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray();
                    var preview = forms.OfType<System.Windows.Forms.PrintPreviewDialog>().FirstOrDefault();
                    // The first button captioned OK among the direct child controls of any open
                    // form other than the preview; nested controls are not searched.
                    var ok = forms.Where(f => f != preview).SelectMany(f => f.Controls.Cast<System.Windows.Forms.Control>()).OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text == "OK");
                    // Step 0 acts only once: the preview's title is kept and its Print button
                    // pressed.
                    if (preview != null && step == 0)
                    {
                        step = 1;
                        title = preview.Text;
                        // The Print button as a click raises it.
                        var toolBar = preview.Controls.OfType<System.Windows.Forms.ToolBar>().Single();
                        // The Print button is the only button of the preview's single ToolBar
                        // whose Tag is 0; Single throws if there are none or several.
                        var print = toolBar.Buttons.Cast<System.Windows.Forms.ToolBarButton>().Single(b => Equals(b.Tag, 0));
                        // The protected OnButtonClick is called through reflection as a real click
                        // would call it, and posted with BeginInvoke so this tick returns first;
                        // the print dialog it opens runs its own message loop, where later ticks
                        // find its OK button.
                        preview.BeginInvoke((Action)(() => typeof(System.Windows.Forms.ToolBar).GetMethod("OnButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(toolBar, new object[] { new System.Windows.Forms.ToolBarButtonClickEventArgs(print) })));
                    }
                    else if (ok != null && step == 1)
                    {
                        // Step 1 runs once the print dialog's OK button is present after the Print
                        // click.
                        step = 2;
                        // The print dialog (Mono's form keeps it as its owner) prints its document where it says.
                        var dialog = (System.Windows.Forms.PrintDialog)ok.FindForm().GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ok.FindForm());
                        // The handler runs when printing finishes and records whether the
                        // controller was only a preview and which printer was used; the assertions
                        // expect a real print to PrintQueue.Name.
                        dialog.Document.EndPrint += (s2, e2) => { previewed = dialog.Document.PrintController.IsPreview; printer = dialog.Document.PrinterSettings.PrinterName; };
                        // PerformClick closes the print dialog and starts printing the document it
                        // holds.
                        ok.PerformClick();
                    }
                    else if (preview != null && ok == null && (step == 2 || DateTime.Now > end))
                    {
                        // Stops only when the preview is open with no OK dialog left, after step 2
                        // or past the deadline; closing the preview lets PrintPreview return.
                        timer.Stop();
                        preview.Close();
                    }
                };
                timer.Start();
                grid.PrintPreview();
            }
            // The title must be exactly Print Preview, and printing must have gone to a real
            // printer, not a preview.
            Assert.Equal("Print Preview", title);
            Assert.Equal(false, previewed);
            Assert.Equal(PrintQueue.Name, printer);
        }

        [Fact]
        public void PrintedReportWrapsACellWiderThanItsColumn()
        {
            using (ReportGridControl grid = new ReportGridControl())
            {
                grid.RunReport(ReportType.UserList);
                // The number of user rows, the number of lines the printed table needs at least.
                int rows = grid.ReportDataSet.Tables["User"].Rows.Count;
                float scale;
                var page = PrintedPage(grid, out scale);
                // top starts at the page height and bottom at 0, so the first inked row sets both;
                // a blank page leaves bottom - top negative and the assertion fails.
                int top = page.Height, bottom = 0;
                // Scans each pixel row, every second column, for a pixel with red below 200; break
                // moves on to the next row, so bottom ends at the last inked row and top at the
                // first.
                for (int y = 0; y < page.Height; y++)
                    for (int x = 0; x < page.Width; x += 2)
                        if (page.GetPixel(x, y).R < 200) { top = Math.Min(top, y); bottom = y; break; }
                // Twenty-odd columns: headers such as "Windows authentication" take more than one
                // line of their row, so the table is taller than one line per row.
                float rowHeight;
                // One line of the printed table: the Arial 8 line height at 100 per inch, in
                // hundredths of an inch, plus 4.
                using (var font = new System.Drawing.Font("Arial", 8))
                    rowHeight = font.GetHeight(100) + 4;
                // The inked span in hundredths must exceed the user rows plus one header row plus
                // half a row; with 3 users and rowHeight 17 it must pass 76.5, which a table of
                // one line per row cannot reach, so some line must have wrapped.
                Assert.True((bottom - top) / scale > (rows + 1.5f) * rowHeight, (bottom - top) / scale + " for " + (rows + 1) + " rows");
            }
        }

        /// <summary>
        /// A report printed to the printer its print dialog asks for fills its black text as the
        /// preview shows it, without outlining the letters a point wide.
        /// </summary>
        [Fact]
        public void PrintedReportTextIsNotOutlinedWiderThanAPrinterDot()
        {
            PrintQueue.EnsureReady();
            // One second before now, handed to the check below together with the two operator
            // tests that pick out the gray line strokes and the black text.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (ReportGridControl grid = new ReportGridControl())
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                grid.RunReport(ReportType.UserList);
                // The print dialog's OK prints to the default printer, the PDF queue.
                timer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().SelectMany(f => f.Controls.Cast<System.Windows.Forms.Control>())
                    .OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
                // Every tick clicks the first OK button on any open form; the null-conditional
                // makes ticks without a dialog do nothing, and the timer keeps running until Print
                // returns and the timer is disposed.
                timer.Start();
                grid.Print();
            }
            // The page stroking the grid's gray lines; its text is black.
            PrintingTests.AssertTextIsNotOutlinedWiderThanADot(start, (ops, i) => ops[i] == "G" && ops[i - 1] == "0.501953", (ops, i) => ops[i] == "G" && ops[i - 1] == "0");
        }

        [Fact]
        public void SaveCustomReportDialogReadsFromTheNameDownToOkThenCancel()
        {
            // Filled by the tick: each control's bounds under its Name, and the form's client area
            // under "form".
            var bounds = new System.Collections.Generic.Dictionary<string, System.Drawing.Rectangle>();
            using (ReportGridControl grid = new ReportGridControl())
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                grid.RunReport(ReportType.UserList);
                timer.Tick += (s, e) =>
                {
                    var form = System.Windows.Forms.Application.OpenForms.OfType<SaveCustomReportForm>().FirstOrDefault();
                    if (form == null) return;
                    timer.Stop();
                    bounds["form"] = form.ClientRectangle;
                    foreach (System.Windows.Forms.Control control in form.Controls)
                        bounds[control.Name] = control.Bounds;
                    // Setting DialogResult on the dialog closes it so SaveCustomReport returns,
                    // and Cancel means no report is saved.
                    form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                };
                timer.Start();
                grid.SaveCustomReport();
            }
            // Each control in this list must end at or above the top of the next one: a label
            // ending at 20 and a text box starting at 24 passes, one starting at 18 fails.
            string[] topDown = { "labelControl1", "reportNameTextEdit", "privateReportCheckEdit", "publicReportCheckEdit", "okButton" };
            for (int i = 1; i < topDown.Length; i++)
                Assert.True(bounds[topDown[i - 1]].Bottom <= bounds[topDown[i]].Top, topDown[i - 1] + " is not above " + topDown[i]);
            // Cancel sits on OK's row, its left edge at or after OK's right edge.
            Assert.Equal(bounds["okButton"].Top, bounds["cancelButton"].Top);
            Assert.True(bounds["okButton"].Right <= bounds["cancelButton"].Left);
            // The union spans from the label's top-left to Cancel's bottom-right, so the whole
            // block of controls must fit inside the client area.
            Assert.True(bounds["form"].Contains(System.Drawing.Rectangle.Union(bounds["labelControl1"], bounds["cancelButton"])));
        }

        /// <summary>
        /// A single-template report run with no template chosen asks for one under a caption
        /// saying so, above the template list.
        /// </summary>
        [Fact]
        public void TemplatePickerIsCaptionedAboveItsList()
        {
            string caption = null;
            bool above = false;
            using (ReportGridControl grid = new ReportGridControl())
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The picker is found by its type and its caption; other open XtraForms are
                    // skipped.
                    var form = System.Windows.Forms.Application.OpenForms.OfType<DevExpress.XtraEditors.XtraForm>().FirstOrDefault(f => f.Text == "Select a template");
                    if (form == null) return;
                    timer.Stop();
                    var label = form.Controls.OfType<DevExpress.XtraEditors.LabelControl>().FirstOrDefault();
                    caption = label?.Text;
                    // above needs a caption label whose bottom is at or above the top of the
                    // form's only ComboBoxEdit; Single throws if the form holds none or several.
                    above = label != null && label.Bottom <= form.Controls.OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single().Top;
                    form.Close();
                };
                timer.Start();
                // No template name is given, so running this report opens the picker the ticks
                // look for.
                grid.RunReport(ReportType.SingleTemplateDataFields);
            }
            Assert.Equal("Select a template", caption);
            Assert.True(above);
        }

        [Fact]
        public void CustomReportSurvivesSaveRenameAndReload()
        {
            using (ReportGridControl grid = new ReportGridControl())
            {
                grid.RunReport(ReportType.UserList);
                // Saved as Public so it appears in GetPublicList, which the checks below read.
                grid.SaveCustomReport("Pub" + _unique, CustomReportAccessLevel.Public);
                grid.RenameCustomReport("Pub" + _unique, "Ren" + _unique);
            }
            // After the rename no public report may keep the old name.
            Assert.DoesNotContain(DA.Report.GetPublicList(), r => r.Name == "Pub" + _unique);
            using (ReportGridControl grid = new ReportGridControl())
            {
                // A new grid loads the report by its new name only, so the user list it reruns
                // must have come from the saved report.
                grid.LoadCustomReport("Ren" + _unique);
                Assert.Contains(grid.ReportDataSet.Tables["User"].Rows.Cast<DataRow>(), r => (string)r["UserID"] == "admin");
            }
            // Single requires exactly one report with the new name, and Delete must succeed so no
            // saved report is left behind.
            Assert.True(DA.Report.Delete(DA.Report.GetPublicList().Single(r => r.Name == "Ren" + _unique).ReportID));
        }

        [Fact]
        public void VoidedRecordsReportShowsOnlyVoidedRecords()
        {
            // The same suffix names the template and its record table, and later the CSV file.
            string name = "RptTemplate" + _unique;
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            // Voided is a Boolean field beside the BadgeID key; the report below is expected to
            // filter on it.
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Boolean, "Voided");
            template.Save();
            string error;
            // The object is not kept; the insert below relies on the record table named after the
            // template existing once this constructor has run.
            new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error));
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                // One voided record, V1, and one kept record, K2.
                new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, Voided) VALUES ('V1', 1), ('K2', 0)", connection).ExecuteNonQuery();
            }
            string path = Path.Combine(Path.GetTempPath(), name + ".csv");
            using (ReportGridControl grid = new ReportGridControl())
            {
                grid.RunReport(ReportType.DataEntryVoided, name);
                // The grid's table still holds both rows; only the exported CSV is expected to
                // leave out K2.
                Assert.Equal(2, grid.ReportDataSet.Tables[0].Rows.Count);
                grid.ExportReport(ReportExportType.Csv, path);
            }
            string text = File.ReadAllText(path);
            File.Delete(path);
            Assert.Contains("V1", text);
            Assert.DoesNotContain("K2", text);
        }

        /// <summary>
        /// Creates and saves a one-sided CR80 landscape template with key field BadgeID and one
        /// field per given type, named after that type: Picture gives PictureField. Every call gets
        /// a new GUID suffix, so one fact can make several templates.
        /// </summary>
        private string SaveTemplate(params DataFieldType[] otherFields)
        {
            string name = "RptTemplate" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            foreach (DataFieldType type in otherFields)
                template.DataFieldManager.CreateAndAddDataField(type, type + "Field");
            template.Save();
            return name;
        }

        /// <summary>The report as the grid shows it, in a shown window.</summary>
        private static System.Windows.Forms.DataGridView Shown(ReportGridControl grid, System.Windows.Forms.Form form)
        {
            // The grid fills the form, the form is shown and pending messages are processed so
            // layout and data binding take place before the table is returned and read.
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            form.Controls.Add(grid);
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return TableOf(grid);
        }

        /// <summary>The table a report grid shows its rows in.</summary>
        private static System.Windows.Forms.DataGridView TableOf(System.Windows.Forms.Control grid) => grid.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c.Controls.Cast<System.Windows.Forms.Control>().Concat(new[] { c })).OfType<System.Windows.Forms.DataGridView>().First();

        /// <summary>
        /// Finds the single row whose keyColumn cell equals key and returns the text column shows
        /// in that row; Single throws on no match or duplicates, and a formatted value that isn't a
        /// string gives null.
        /// </summary>
        private static string Shows(System.Windows.Forms.DataGridView table, string keyColumn, string key, string column)
        {
            var row = table.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(r => (string)r.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == keyColumn).Value == key);
            return row.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == column).FormattedValue as string;
        }

        /// <summary>
        /// Hosts one applet the way the suite does: a single Reports group holding it, the applet
        /// made current and no active template, so reports ask for one unless a fact sets
        /// ActiveTemplate.
        /// </summary>
        private sealed class Suite : ELBETO.RibbonApp.SuiteRibbonForm
        {
            public Suite(ELBETO.RibbonApp.IRibbonApplet applet)
            {
                AppletGroups = new[] { new ELBETO.RibbonApp.RibbonAppletGroup(null, "Reports", new[] { applet }, null) };
                CurrentApplet = applet;
                Globals["ActiveTemplate"] = null;
            }
        }

        [Fact]
        public void ASavedCustomReportIsListedWhenReportsOpens()
        {
            using (ReportGridControl grid = new ReportGridControl())
            {
                grid.RunReport(ReportType.UserList);
                // Saved as Public so the applet, once selected, can list it.
                grid.SaveCustomReport("Xml" + _unique, CustomReportAccessLevel.Public);
            }
            try
            {
                using (var applet = new ELBETO.AsureID.Reports.ReportsApplet())
                using (var suite = new Suite(applet))
                {
                    // Selecting the applet builds its ribbon items, among them one per saved
                    // custom report.
                    applet.AppletSelectionNotification(true);
                    Assert.Contains(applet.Ribbon.Items.Cast<DevExpress.XtraBars.BarItem>(), item => item.Caption == "Xml" + _unique);
                }
            }
            finally
            {
                // Deletes the saved report whether or not the assertion passed; Single throws if
                // none or several have the name.
                DA.Report.Delete(DA.Report.GetPublicList().Single(r => r.Name == "Xml" + _unique).ReportID);
            }
        }

        /// <summary>
        /// Makes the group RptG and its user RptU, the group given the templates named, and signs
        /// the user in; gives the user signed in before.
        /// </summary>
        private string SignInAsGroupUser(params string[] templates)
        {
            // Adds the group row to the full table and writes the table back, so existing groups
            // stay as read.
            DataTable groups = DA.Group.GetDataTable();
            DataRow group = groups.NewRow();
            group["User ID"] = "RptG" + _unique;
            group["Name"] = "RptG" + _unique;
            // Template IDs joined by commas: IDs 4 and 9 give "4,9", and no templates give an
            // empty string.
            group["TemplateID"] = string.Join(",", templates.Select(t => DA.Template.GetIDByName(t)));
            groups.Rows.Add(group);
            DA.Group.UpdateRecords(groups);
            DataTable users = DA.User.GetDataTable();
            DataRow user = users.NewRow();
            user["User ID"] = "RptU" + _unique;
            user["Name"] = "RptU" + _unique;
            // The user belongs to the group through the group's User ID value.
            user["GroupID"] = "RptG" + _unique;
            users.Rows.Add(user);
            DA.User.UpdateRecords(users);
            // The previous user is returned so callers can restore it in finally.
            string current = ELBETO.AsureID.Common.Global.CurrentUserID;
            ELBETO.AsureID.Common.Global.CurrentUserID = "RptU" + _unique;
            return current;
        }

        /// <summary>
        /// All records from the Reports applet, for a user whose group has no template assigned:
        /// the template picked is refused with the program's message and the applet stays; with
        /// the template assigned to the group the records are listed.
        /// </summary>
        [Fact]
        public void AllRecordsTellsAGroupUserWithoutTheTemplateItIsRefused()
        {
            string name = SaveTemplate();
            string error;
            var cards = new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error));
            // The group gets no templates, so access to the new template must be refused.
            string current = SignInAsGroupUser();
            var messages = new System.Collections.Generic.List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            using (var applet = new ELBETO.AsureID.Reports.ReportsApplet())
            using (var suite = new Suite(applet))
            {
                timer.Tick += (s, e) =>
                {
                    // Every modal form per tick: the template picker gets the new template's name
                    // and OK, any other is taken as a message box whose text is read from its
                    // private msgbox_text field (null when absent) and which is then closed.
                    foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                    {
                        if (box.Text == "Select a template")
                        {
                            box.Controls.OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single().Text = name;
                            box.DialogResult = System.Windows.Forms.DialogResult.OK;
                            continue;
                        }
                        messages.Add(box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string);
                        box.Close();
                    }
                };
                timer.Start();
                try
                {
                    applet.AppletSelectionNotification(true);
                    // Messages raised while the applet opened are dropped, so only the click's
                    // messages are checked.
                    messages.Clear();
                    // The All records item is the single ribbon item whose Tag is that report
                    // type.
                    var allRecords = applet.Ribbon.Items.Cast<DevExpress.XtraBars.BarItem>().Single(item => ReportType.DataEntryAllRecords.Equals(item.Tag));
                    allRecords.PerformClick();
                    // Exactly one message, trailing space included; the applet itself stays open
                    // for the second click.
                    Assert.Equal(new[] { "User RptU" + _unique + " doesn't have access to " + name + " Template. " }, messages);

                    DataTable groups = DA.Group.GetDataTable();
                    // The group now lists only this template's ID, written back through
                    // UpdateRecords.
                    groups.Rows.Cast<DataRow>().Single(r => (string)r["User ID"] == "RptG" + _unique)["TemplateID"] = DA.Template.GetIDByName(name).ToString();
                    DA.Group.UpdateRecords(groups);
                    messages.Clear();
                    allRecords.PerformClick();
                    Assert.Empty(messages);
                    var grid = applet.Controls.Find("reportGridControl1", true).OfType<ReportGridControl>().Single();
                    // With access granted the records table must carry the template's key column.
                    Assert.True(grid.ReportDataSet.Tables["RecordsTable"].Columns.Contains("BadgeID"));
                }
                finally
                {
                    // Restores the signed-in user and removes the record table and the template
                    // even when an assertion fails.
                    ELBETO.AsureID.Common.Global.CurrentUserID = current;
                    cards.RemoveCardRecordTable();
                    DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
                }
            }
        }

        [Fact]
        public void AllRecordsShowsAndPrintsTheRecordsPhoto()
        {
            string name = SaveTemplate(DataFieldType.Picture);
            string error;
            var cards = new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error));
            byte[] png;
            // An 8 by 8 all-red PNG, small enough to check both its size in the grid and its
            // pixels on the page.
            using (var bitmap = new System.Drawing.Bitmap(8, 8))
            using (var stream = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.Red);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }
            try
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, PictureField) VALUES ('P1', @photo)", connection);
                    // The PNG bytes are bound as a parameter into the picture column.
                    insert.Parameters.AddWithValue("@photo", png);
                    insert.ExecuteNonQuery();
                }
                using (var form = new System.Windows.Forms.Form())
                {
                    // Not in a using block: disposing the form disposes the grid with its other
                    // child controls.
                    var grid = new ReportGridControl();
                    var table = Shown(grid, form);
                    grid.RunReport(ReportType.DataEntryAllRecords, name);
                    System.Windows.Forms.Application.DoEvents();
                    var cell = table.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "PictureField");
                    // The picture cell's formatted value must be an Image of the stored 8 by 8
                    // size.
                    Assert.Equal(new System.Drawing.Size(8, 8), Assert.IsAssignableFrom<System.Drawing.Image>(cell.FormattedValue).Size);
                    float scale;
                    var page = PrintedPage(grid, out scale);
                    // Some pixel of the first printed page must be exactly the stored red, so the
                    // photo was drawn into the print.
                    Assert.Contains(Enumerable.Range(0, page.Width * page.Height), i => page.GetPixel(i % page.Width, i / page.Width).ToArgb() == System.Drawing.Color.Red.ToArgb());
                }
            }
            finally
            {
                cards.RemoveCardRecordTable();
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// All records sorted by a click on a field's column header, then User list from the
        /// Reports applet: the user list shows its rows (the field's sort stayed with the grid,
        /// "Cannot find column", and the program ended).
        /// </summary>
        [Fact]
        public void UserListAfterAllRecordsSortedByAFieldShowsItsRows()
        {
            // The template's second field is named TextField.
            string name = SaveTemplate(DataFieldType.Text), field = DataFieldType.Text + "Field";
            string error;
            var cards = new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error));
            using (var applet = new ELBETO.AsureID.Reports.ReportsApplet())
            using (var suite = new Suite(applet))
            {
                try
                {
                    using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                    {
                        connection.Open();
                        // S1 holds B and S2 holds A, so an ascending sort on TextField puts S2
                        // first while unsorted order puts S1 first.
                        new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, " + field + ") VALUES ('S1', 'B'), ('S2', 'A')", connection).ExecuteNonQuery();
                    }
                    // With an active template set, All records runs on it without asking for one.
                    suite.Globals["ActiveTemplate"] = name;
                    applet.AppletSelectionNotification(true);
                    applet.Show();
                    // The same table is used after switching reports, so it is found once, before
                    // the first report runs.
                    var table = TableOf(applet.Controls.Find("reportGridControl1", true).Single());
                    applet.Ribbon.Items.Cast<DevExpress.XtraBars.BarItem>().Single(item => ReportType.DataEntryAllRecords.Equals(item.Tag)).PerformClick();
                    System.Windows.Forms.Application.DoEvents();
                    // Row index -1 gives the header cell of the TextField column; the click goes
                    // to its centre.
                    var header = table.GetCellDisplayRectangle(table.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().Single(c => c.DataPropertyName == field).Index, -1, false);
                    LaserTests.Click(table, header.Left + header.Width / 2, header.Top + header.Height / 2);
                    // S2 first shows the click sorted by TextField.
                    Assert.Equal("S2", table.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "BadgeID").Value);

                    applet.Ribbon.Items.Cast<DevExpress.XtraBars.BarItem>().Single(item => ReportType.UserList.Equals(item.Tag)).PerformClick();
                    System.Windows.Forms.Application.DoEvents();
                    // After the switch the table must still show its rows, with admin among them.
                    Assert.Equal("admin", Shows(table, "UserID", "admin", "UserID"));
                }
                finally
                {
                    cards.RemoveCardRecordTable();
                    DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
                }
            }
        }

        [Fact]
        public void TemplateListShowsTheCardAndWhoCreatedIt()
        {
            // The template is saved as admin, so CreateBy must read admin, and the earlier user is
            // restored at once.
            string user = ELBETO.AsureID.Common.Global.CurrentUserID;
            ELBETO.AsureID.Common.Global.CurrentUserID = "admin";
            string name = SaveTemplate();
            ELBETO.AsureID.Common.Global.CurrentUserID = user;
            try
            {
                using (var form = new System.Windows.Forms.Form())
                {
                    var grid = new ReportGridControl();
                    var table = Shown(grid, form);
                    grid.RunReport(ReportType.TemplateList);
                    System.Windows.Forms.Application.DoEvents();
                    // The orientation shows as the report's resource text for landscape, and the
                    // card side as 1.
                    Assert.Equal(ELBETO.AsureID.ReportsControl.Properties.Resources.OrientationLandscape, Shows(table, "Name", name, "CardOrientation"));
                    Assert.Equal("1", Shows(table, "Name", name, "CardSide"));
                    Assert.Equal("CR80", Shows(table, "Name", name, "CardSize"));
                    Assert.Equal("None", Shows(table, "Name", name, "CardTechnology"));
                    Assert.Equal("admin", Shows(table, "Name", name, "CreateBy"));
                }
            }
            finally
            {
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        [Fact]
        public void AllTemplatesDataFieldsNameTheTypesAsTheTemplatesOwnReport()
        {
            // Three fields: the BadgeID key plus a Date and a Picture field.
            string name = SaveTemplate(DataFieldType.Date, DataFieldType.Picture);
            try
            {
                string error;
                DataTable own = new SingleTemplateDataFieldReport().GenerateReport(out error, name).Tables[0];
                DataRow all = new MultiTemplateDataFieldReport().GenerateReport(out error).Tables[0].Rows.Cast<DataRow>().Single(r => (string)r[0] == name);
                // Column 1 of the template's own report lists one value per field; the
                // all-templates row must hold the same values in columns 2, 4 and 6, in that
                // order.
                Assert.Equal(own.Rows.Cast<DataRow>().Select(r => r[1]), new[] { all[2], all[4], all[6] });
            }
            finally
            {
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// All templates data fields lists a group user the group's templates and leaves out the
        /// others (it ended the program at the first template the group lacks); admin gets all.
        /// </summary>
        [Fact]
        public void AllTemplatesDataFieldsListsAGroupUserTheGroupsTemplates()
        {
            // Two templates, with only allowed given to the group.
            string allowed = SaveTemplate(), refused = SaveTemplate();
            string current = SignInAsGroupUser(allowed);
            try
            {
                using (ReportGridControl grid = new ReportGridControl())
                {
                    grid.RunReport(ReportType.MultiTemplateDataFields);
                    var names = grid.ReportDataSet.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[0]).ToList();
                    Assert.Contains(allowed, names);
                    Assert.DoesNotContain(refused, names);
                    // Still inside the try, so finally restores the original user after admin's
                    // run.
                    ELBETO.AsureID.Common.Global.CurrentUserID = "admin";
                    grid.RunReport(ReportType.MultiTemplateDataFields);
                    Assert.Contains(grid.ReportDataSet.Tables[0].Rows.Cast<DataRow>(), r => (string)r[0] == refused);
                }
            }
            finally
            {
                ELBETO.AsureID.Common.Global.CurrentUserID = current;
                DA.Template.Delete(DA.Template.GetByName(allowed).TemplateID);
                DA.Template.Delete(DA.Template.GetByName(refused).TemplateID);
            }
        }

        [Fact]
        public void UserListChecksDataEntryForReadWrite()
        {
            string error;
            DataRow admin = new UserListReport().GenerateReport(out error).Tables["User"].Rows.Cast<DataRow>().Single(r => (string)r["UserID"] == "admin");
            // The admin row's DataEntryAuth must be the boolean true.
            Assert.Equal(true, admin["DataEntryAuth"]);
        }

        /// <summary>
        /// Running the user list, the template list and the print history again and again holds
        /// no more database connections than running them once (each report left its connection
        /// open).
        /// </summary>
        [Fact]
        public void ReportsLeaveNoConnectionOpen()
        {
            // Counts the sessions on the current database, this counting connection included; it
            // is opened for both counts, so it cancels out.
            Func<long> connections = () =>
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    return Convert.ToInt64(new MySql.Data.MySqlClient.MySqlCommand("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE DB = DATABASE()", connection).ExecuteScalar());
                }
            };
            string error;
            Action run = () =>
            {
                new UserListReport().GenerateReport(out error);
                new TemplateListReport().GenerateReport(out error);
                new PrintHistoryReport().GenerateReport(out error);
            };
            // The first run sets the baseline, including any connections kept open after it.
            run();
            long once = connections();
            // Five more runs must leave the count where one run left it.
            for (int i = 0; i < 5; i++)
                run();
            Assert.Equal(once, connections());
        }
    }
}
