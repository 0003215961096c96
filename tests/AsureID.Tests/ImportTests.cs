/*
 * Drives the data import wizards and their data connectors against temporary CSV, spreadsheet and
 * .mdb files and the native database. Each template gets a unique name, so each test works on its
 * own record table. The wizard is shown as a real form, given its source and options through
 * private fields reached by Field, and stepped page by page with SetNextPage and SetPreviousPage.
 * Steps that open modal message boxes run under WhileClosingMessages, whose timer closes the boxes
 * and collects their text. An import is awaited by pumping messages until the Import button is
 * enabled again, and results are checked in the import log, in the wizard's state or by querying
 * the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common.Controls.WizardControls;
using ELBETO.AsureID.DataImportWizard;
using ELBETO.AsureID.FiveXImportWizard;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The import wizard (050) over the text connector and the native MariaDB database (029).</summary>
    public class ImportTests
    {
        internal static T Field<T>(object owner, string name)
        {
            // Same lookup as in the image tests: the private field must be declared on the runtime
            // type itself, because private fields of base classes are not found.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Runs a step of a wizard, closing each message box it shows; gives their texts.</summary>
        private static List<string> WhileClosingMessages(Action step)
        {
            var shown = new List<string>();
            // The timer's ticks are delivered by whatever message loop is running, including the
            // loop of a modal box, so boxes are closed while step is still blocked in one.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Mono's message box paints its text, which it keeps in msgbox_text.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                // The timer is disposed even when step throws, so no later tick closes a dialog
                // that belongs to another step.
                timer.Dispose();
            }
            // The texts are in the order in which the boxes were closed, and the list is empty if
            // none appeared.
            return shown;
        }

        /// <summary>
        /// Steps the wizard as Data Entry starts it (template given) through a CSV import with the
        /// option named, and gives the import log.
        /// </summary>
        private static List<string> ImportCsv(string template, string file, string option)
        {
            using (var wizard = new XtraImportWizForm())
            {
                wizard.TemplateName = template;
                wizard.LaunchedFromDataEntry = true;
                wizard.Show();
                Field<ListBoxControl>(wizard, "listboxDataSources").SelectedItem = "CSV File";
                var csv = Field<TextFileConnection>(wizard, "textFileConnection1");
                csv.FileName = file;
                // The comma delimiter and the header row give the source columns the names that
                // the wizard links to template fields.
                csv.TextFileDelimiter = ',';
                csv.ContainsHeaderRow = true;
                var pages = Field<WizardControl>(wizard, "DataImportWizard");
                // Next is pressed until the options page is reached, so the count of pages before
                // it does not matter, provided the pages do lead there.
                while (pages.SelectedPage != Field<WizardPage>(wizard, "pageImportOptions"))
                    pages.SetNextPage();
                // The option is the private field name of a check box, such as
                // checkEditInsertNewRecords or checkEditUpdateExistingOnly.
                Field<CheckEdit>(wizard, option).Checked = true;
                pages.SetNextPage();
                var import = Field<SimpleButton>(wizard, "btnImport");
                import.PerformClick();
                // The import runs while the button is disabled; messages are pumped until it is
                // enabled again or 60 seconds pass, and after a timeout the log is read as it then
                // stands.
                DateTime end = DateTime.Now.AddSeconds(60);
                while (!import.Enabled && DateTime.Now < end)
                    Application.DoEvents();
                var log = new List<string>();
                // The status list holds the import log lines in the order they were added.
                foreach (object line in Field<ListBoxControl>(wizard, "listboxStatus").Items)
                    log.Add(line.ToString());
                return log;
            }
        }

        /// <summary>
        /// A saved template with the key field BadgeID and the text fields named, opened, with its
        /// record table made.
        /// </summary>
        private static CardTemplate CreateTemplate(params string[] fields)
        {
            NativeDatabase.EnsureReady();
            // Eight hex digits of a GUID make a unique template and table name, such as ImportTest
            // followed by 3f2a9c01.
            string name = "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            // One single-sided card is added before any data field is created.
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            // BadgeID is created and made the key field, so an import can find existing rows by
            // it.
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            foreach (string field in fields)
                template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, field);
            template.Save();
            string error;
            // The saved template is loaded back by name, and the error text becomes the failure
            // message when loading gives null.
            CardTemplate opened = CardTemplate.Open(name, false, out error);
            Assert.True(opened != null, "open: " + error);
            // Only the construction is needed here; the CardDatabase instance is not kept.
            new CardDatabase(opened);
            return opened;
        }

        [Fact]
        public void CsvImportInsertsThenUpdatesOnTheKeyFieldLeavingAnUnmappedFieldEmpty()
        {
            CardTemplate opened = CreateTemplate("LastName", "Title");
            string name = opened.TemplateName;

            string dir = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(dir);
            try
            {
                // The file has no Title column: that field is mapped to nothing.
                string first = Path.Combine(dir, "people.csv");
                // The quoted value "Brown, Jr" checks that a comma inside quotes stays in its
                // field, so the file gives two records of two columns each.
                File.WriteAllLines(first, new[] { "BadgeID,LastName", "A1,Adams", "B2,\"Brown, Jr\"" });
                // The insert pass must report both rows in its log.
                Assert.Contains("Inserted 2 Records.", ImportCsv(name, first, "checkEditInsertNewRecords"));

                string second = Path.Combine(dir, "changes.csv");
                File.WriteAllLines(second, new[] { "BadgeID,LastName", "B2,Baker", "C3,Clark" });
                // Updates only: B2 is found by the key field and updated, C3 is not inserted.
                ImportCsv(name, second, "checkEditUpdateExistingOnly");

                var rows = new Dictionary<string, string>();
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    using (var reader = new MySql.Data.MySqlClient.MySqlCommand("SELECT BadgeID, LastName, Title FROM `" + opened.TableName + "`", connection).ExecuteReader())
                        while (reader.Read())
                        {
                            // Title is unmapped, so it must be null or empty in every row.
                            Assert.True(reader.IsDBNull(2) || reader.GetString(2) == string.Empty);
                            // Dictionary.Add throws on a repeated BadgeID, so a duplicate row
                            // fails the test here as well.
                            rows.Add(reader.GetString(0), reader.GetString(1));
                        }
                }
                // A1 is kept, B2 is changed from Brown, Jr to Baker, and C3 is absent, so exactly
                // two rows remain; the comparison ignores row order.
                Assert.Equal(new Dictionary<string, string> { { "A1", "Adams" }, { "B2", "Baker" } }, rows);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ACsvRowWithAnEmptyKeyIsRefused()
        {
            string name = CreateTemplate("LastName").TemplateName;
            string file = Path.Combine(Path.GetTempPath(), name + ".csv");
            // The first data row has an empty BadgeID and the second is a valid record.
            File.WriteAllLines(file, new[] { "BadgeID,LastName", ",Nobody", "A1,Adams" });
            try
            {
                List<string> log = ImportCsv(name, file, "checkEditInsertNewRecords");
                // The empty key is expected to reach the database as null, and the database's
                // rejection must appear in the log.
                Assert.Contains(log, line => line.Contains("Column 'BadgeID' cannot be null"));
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    // No row may have an empty-string key either; COUNT(*) comes back as a long,
                    // hence 0L.
                    Assert.Equal(0L, new MySql.Data.MySqlClient.MySqlCommand("SELECT COUNT(*) FROM `" + name + "` WHERE BadgeID = ''", connection).ExecuteScalar());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A CSV source whose one file-name column names both the photo and the signature files,
        /// and is mapped to nothing else: reading it gives the row with both images.
        /// </summary>
        [Fact]
        public void APhotoAndASignatureNamedByOneCsvColumnAreBothRead()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The photo and signature files go into separate folders but share the name a1.jpg.
            Directory.CreateDirectory(Path.Combine(dir, "Photos"));
            Directory.CreateDirectory(Path.Combine(dir, "Signatures"));
            try
            {
                string file = Path.Combine(dir, "people.csv");
                // The ImageName column gives a1 for the only row, and the test expects the
                // connector to find both files from that value.
                File.WriteAllLines(file, new[] { "BadgeID,ImageName", "A1,a1" });
                using (var image = new System.Drawing.Bitmap(4, 3))
                {
                    image.Save(Path.Combine(dir, "Photos", "a1.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    image.Save(Path.Combine(dir, "Signatures", "a1.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                var csv = new ELBETO.AsureID.ImportExportUtil.DBDataConnectors.TextDataConnector { DataSourceName = file };
                // Only the first link has a source column; the other two name a folder and the
                // source column whose value names the file in that folder.
                csv.LinkArray = new[]
                {
                    new ELBETO.AsureID.ImportExportUtil.Linker(new ELBETO.AsureID.ImportExportUtil.ColumnInfo("BadgeID", 202, true),
                        new ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo("BadgeID", typeof(string), "BadgeID", true, false, System.Data.DbType.String)),
                    new ELBETO.AsureID.ImportExportUtil.Linker { TargetColumn = new ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo("Photo", typeof(byte[]), "Photo", false, false, System.Data.DbType.Binary),
                        FileImportPath = Path.Combine(dir, "Photos"), FileImportColumnForName = "ImageName" },
                    new ELBETO.AsureID.ImportExportUtil.Linker { TargetColumn = new ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo("Signature", typeof(byte[]), "Signature", false, false, System.Data.DbType.Binary),
                        FileImportPath = Path.Combine(dir, "Signatures"), FileImportColumnForName = "ImageName" }
                };
                // ReadData is called on the connector alone, with no wizard or database involved.
                System.Data.DataTable data = csv.ReadData();
                Assert.Equal("A1", data.Rows.Cast<System.Data.DataRow>().Single()["BadgeID"]);
                // The image bytes are looked up in columns File1 and File2 and not under the field
                // names Photo and Signature, and both must hold data.
                Assert.NotEmpty((byte[])data.Rows[0]["File1"]);
                Assert.NotEmpty((byte[])data.Rows[0]["File2"]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A link of a source column to an export column reads as the two names (it threw for want of a template field).</summary>
        [Fact]
        public void AnExportLinkReadsAsItsTwoColumns()
        {
            var link = new ELBETO.AsureID.ImportExportUtil.Linker(new ELBETO.AsureID.ImportExportUtil.ColumnInfo("BadgeID", 202, true),
                new ELBETO.AsureID.ImportExportUtil.ColumnInfo("Badge", 202, true)) { IsUnique = true };
            // DisplayInfo joins the source and target names with an arrow and adds the unique flag
            // in brackets.
            Assert.Equal("BadgeID -> Badge (Unique)", link.DisplayInfo);
        }

        /// <summary>
        /// An ODBC source that can't be reached gives its error when the table's columns are read
        /// (it gave a table of no columns, as if the table had none).
        /// </summary>
        [Fact]
        public void AnOdbcSourceThatCannotBeReachedGivesItsErrorForTheColumns()
        {
            var odbc = new ELBETO.AsureID.ImportExportUtil.DBDataConnectors.ODBCDBDataConnector { DataSourceName = "NoSuchSource", TableName = "people" };
            // The connection error must propagate from GetTableInfo as an OdbcException.
            Assert.Throws<System.Data.Odbc.OdbcException>(() => odbc.GetTableInfo());
        }

        [Fact]
        public void AfterAFailedSourceTheTablePageOfTheRightSourceAllowsNext()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            try
            {
                string bad = Path.Combine(dir, "bad.xlsx"), good = Path.Combine(dir, "people.xlsx");
                File.WriteAllText(bad, "not a workbook");
                // The good workbook has one sheet, People, with an empty first row.
                WriteWorkbook(good, new[] { "People" });
                using (var wizard = new XtraImportWizForm())
                {
                    wizard.Show();
                    Field<ListBoxControl>(wizard, "listboxDataSources").SelectedItem = "MS Excel";
                    var pages = Field<WizardControl>(wizard, "DataImportWizard");
                    var excel = Field<ExcelFileConnection>(wizard, "excelFileConnection1");
                    // Two Next presses reach the page where the workbook file is given, and that
                    // page is where both file names are set.
                    pages.SetNextPage();
                    pages.SetNextPage();
                    excel.FileName = bad;
                    // The bad file makes Next show one or more message boxes, which are closed;
                    // their texts are not checked.
                    WhileClosingMessages(pages.SetNextPage);
                    // Back returns to the file page so the good workbook can be given.
                    pages.SetPreviousPage();
                    excel.FileName = good;
                    pages.SetNextPage();
                    // The good file must lead to the table page, and the earlier failure must not
                    // have left Next disabled there.
                    Assert.Same(Field<WizardPage>(wizard, "pageSelectTable"), pages.SelectedPage);
                    // The Next button is a private field of the wizard control, so it is read by
                    // reflection.
                    Assert.True(Field<Button>(pages, "nextButton").Enabled);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>An Excel workbook with a sheet for each array given: its name, then the columns of its first row.</summary>
        private static void WriteWorkbook(string path, params string[][] sheets)
        {
            using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart book = doc.AddWorkbookPart();
                // The Sheets element must exist before any sheet can be appended to it.
                book.Workbook = new Workbook(new Sheets());
                uint id = 1;
                foreach (string[] sheet in sheets)
                {
                    WorksheetPart part = book.AddNewPart<WorksheetPart>();
                    // The sheet's first row holds one inline-string cell for each entry after the
                    // name, so no shared string table is needed; an array holding only the name
                    // gives an empty row.
                    part.Worksheet = new Worksheet(new SheetData(new Row(sheet.Skip(1).Select(column => new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(column)) }))));
                    // Each sheet is tied to its part by relationship id and numbered from 1 in the
                    // order given.
                    book.Workbook.Sheets.AppendChild(new Sheet { Id = book.GetIdOfPart(part), SheetId = id++, Name = sheet[0] });
                }
            }
        }

        /// <summary>
        /// Back from the field links to the table page and another sheet picked there: the fields
        /// are linked anew, to that sheet's columns.
        /// </summary>
        [Fact]
        public void AnotherSheetPickedAfterGoingBackIsLinkedByItsOwnColumns()
        {
            string name = CreateTemplate("LastName", "Title").TemplateName;
            string file = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            // The two sheets share BadgeID but differ in their second column: Staff has LastName
            // and Guests has Title.
            WriteWorkbook(file, new[] { "Staff", "BadgeID", "LastName" }, new[] { "Guests", "BadgeID", "Title" });
            try
            {
                using (var wizard = new XtraImportWizForm())
                {
                    wizard.TemplateName = name;
                    wizard.LaunchedFromDataEntry = true;
                    wizard.Show();
                    Field<ListBoxControl>(wizard, "listboxDataSources").SelectedItem = "MS Excel";
                    var pages = Field<WizardControl>(wizard, "DataImportWizard");
                    var excel = Field<ExcelFileConnection>(wizard, "excelFileConnection1");
                    var tables = Field<ListBoxControl>(wizard, "listBoxTables");
                    pages.SetNextPage();
                    pages.SetNextPage();
                    excel.FileName = file;
                    excel.ContainsHeaderRow = true;
                    pages.SetNextPage();
                    // Sheet names are listed with a trailing $, so Staff appears as Staff$.
                    tables.SelectedItem = "Staff$";
                    pages.SetNextPage();
                    // Back leads to the workbook page, Next to its sheets again.
                    pages.SetPreviousPage();
                    pages.SetNextPage();
                    tables.SelectedItem = "Guests$";
                    pages.SetNextPage();
                    Assert.Same(Field<WizardPage>(wizard, "pageFieldLinks"), pages.SelectedPage);
                    // The links must name exactly BadgeID and Title, the Guests columns, and any
                    // LastName link left over from Staff fails the comparison; the names are
                    // sorted so that link order does not matter.
                    Assert.Equal(new[] { "BadgeID", "Title" }, Field<System.ComponentModel.BindingList<ELBETO.AsureID.ImportExportUtil.Linker>>(wizard, "Links").Select(link => link.SourceColumn.Name).OrderBy(n => n));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The table list shows a name with an underscore whole: its row is high enough for the font,
        /// so the underscore is not cut and no gap is left between the name's parts on screen.
        /// </summary>
        [Fact]
        public void TheTableListShowsTheUnderscoreOfATableName()
        {
            NativeDatabase.EnsureReady();
            // The database is opened only when it is not already open, with PreOpen called before
            // Open.
            if (!ELBETO.AsureID.AppData.DA.Database.IsOpen)
            {
                ELBETO.AsureID.AppData.DA.Database.PreOpen();
                ELBETO.AsureID.AppData.DA.Database.Open();
            }
            string file = Path.Combine(Path.GetTempPath(), "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xlsx");
            try
            {
                // The sheet's name holds an underscore, the case under check, and it has no
                // columns.
                WriteWorkbook(file, new[] { "IM8_src" });
                using (var wizard = new XtraImportWizForm())
                {
                    wizard.Show();
                    Field<ListBoxControl>(wizard, "listboxDataSources").SelectedItem = "MS Excel";
                    var pages = Field<WizardControl>(wizard, "DataImportWizard");
                    pages.SetNextPage();
                    pages.SetNextPage();
                    Field<ExcelFileConnection>(wizard, "excelFileConnection1").FileName = file;
                    pages.SetNextPage();
                    var tables = Field<ListBoxControl>(wizard, "listBoxTables");
                    // The trailing $ is added to the sheet name in the table list.
                    Assert.Equal("IM8_src$", tables.GetItemText(0));
                    // Column 0 is skipped, where the edge of the row may be drawn.
                    AssertRowShownWhole(tables.Controls.OfType<ListBox>().Single(), 0, 1);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The row of a list shows its text whole from the pixel column given on: no gap of more than
        /// three blank columns, as where an underscore is cut.
        /// </summary>
        internal static void AssertRowShownWhole(ListBox list, int index, int from)
        {
            list.Refresh();
            // Refresh and DoEvents make sure the current paint is on screen before it is copied.
            Application.DoEvents();
            // the row as far as it shows in its window
            System.Drawing.Rectangle row = list.RectangleToScreen(list.GetItemRectangle(index));
            // Both rectangles are in screen coordinates, and CopyFromScreen reads whatever is
            // displayed there, so the form must be uncovered when this runs.
            row.Intersect(list.FindForm().RectangleToScreen(list.FindForm().ClientRectangle));
            using (var shown = new System.Drawing.Bitmap(row.Width, row.Height))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(shown))
                    graphics.CopyFromScreen(row.Location, System.Drawing.Point.Empty, row.Size);
                // The columns with text in them, against the row's background, its commonest colour
                // (inside the outer pixels, where a focus rectangle may be drawn).
                int back = Enumerable.Range(0, row.Width).SelectMany(x => Enumerable.Range(0, row.Height).Select(y => shown.GetPixel(x, y).ToArgb())).GroupBy(c => c).OrderByDescending(g => g.Count()).First().Key;
                // For a 120 x 17 row with from = 1, columns 1 to 118 and rows 1 to 15 are scanned,
                // and a column counts as text if any of its pixels differs from the background.
                List<int> text = Enumerable.Range(from, row.Width - 1 - from).Where(x => Enumerable.Range(1, row.Height - 2).Any(y => shown.GetPixel(x, y).ToArgb() != back)).ToList();
                Assert.NotEmpty(text);
                // The steps between consecutive text columns must be 3 at most; text at columns
                // 10, 11, 12 and 17 gives steps 1, 1 and 5, and fails.
                Assert.True(text.Zip(text.Skip(1), (a, b) => b - a).Max() <= 3, "a gap in the shown name: columns " + string.Join(",", text));
            }
        }

        [Fact]
        public void AFailedAccessSourceNamesItsFileInTheTablesError()
        {
            string file = Path.Combine(Path.GetTempPath(), "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".mdb");
            // An empty file with the .mdb extension gives a source that cannot be opened.
            File.WriteAllText(file, "");
            try
            {
                using (var wizard = new XtraImportWizForm())
                {
                    wizard.Show();
                    Field<ListBoxControl>(wizard, "listboxDataSources").SelectedItem = "MS Access";
                    var pages = Field<WizardControl>(wizard, "DataImportWizard");
                    pages.SetNextPage();
                    pages.SetNextPage();
                    Field<MSACCESSConnection>(wizard, "msaccessConnection1").FileName = file;
                    // The message must give the full path of the file, followed by a full stop.
                    Assert.Contains("Error retrieving tables from " + file + ".", WhileClosingMessages(pages.SetNextPage));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheFiveXWizardReportsAFailedDatabaseSourceAndStaysOnItsPage()
        {
            string file = Path.Combine(Path.GetTempPath(), "ImportTest" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".mdb");
            File.WriteAllText(file, "");
            try
            {
                using (var wizard = new XtraAID5ImportForm())
                {
                    wizard.Show();
                    var pages = Field<WizardControl>(wizard, "AID5ImportWizard");
                    // Next is pressed until the page where the import source type is chosen.
                    while (pages.SelectedPage != Field<WizardPage>(wizard, "pageImportDatabaseOrFile"))
                        pages.SetNextPage();
                    // Index 1 selects the second choice of the radio group, after which the
                    // database connection pages follow.
                    Field<RadioGroup>(wizard, "radioGroup1").SelectedIndex = 1;
                    pages.SetNextPage();
                    pages.SetNextPage();
                    Field<MSACCESSConnection>(wizard, "msaccessConnection1").FileName = file;
                    // Exactly one message, with this text, is expected; the wizard must stay on
                    // the connection page and remain open instead of moving on or closing.
                    List<string> shown = WhileClosingMessages(pages.SetNextPage);
                    Assert.Equal(new[] { "OleDb is not implemented." }, shown);
                    Assert.Same(Field<WizardPage>(wizard, "pageAccessDBConnection"), pages.SelectedPage);
                    Assert.True(wizard.Visible);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
