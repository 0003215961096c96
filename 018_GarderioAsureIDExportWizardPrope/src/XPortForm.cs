/*
 * Runs a three-page wizard that writes a template's records to a file or a database and, for the
 * archive actions, deletes them afterwards. OnLoad fills the format list, opens the template named
 * by TemplateName and lists its non-internal fields. SelectedPageChanging stops forward moves
 * while no template is open or no field is checked. FinishClick collects the checked field names
 * and calls Export. Export picks the records through GetRecords and hands them to a CSV or Excel
 * writer, to WriteTable for Access or ODBC, or to WriteImages. _cardTemplate is the state they all
 * share and is set only in OnLoad, so Export needs the form loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Core.CardData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using Garderio.AsureID.ExportWizard.Properties;

namespace Garderio.AsureID.ExportWizard
{
    /// <summary>
    /// The export / archive wizard: writes the records of a template (all, the ones named by
    /// KeyValues, or the current one) as CSV, Excel, Access, ODBC or image files. The archive
    /// actions remove the written records from the template's database afterwards.
    /// </summary>
    public class XPortForm : XtraForm
    {
        /// <summary>
        /// What the wizard does with the records it is given.
        /// </summary>
        public enum ExportAction
        {
            /// <summary>
            /// ExAction decides only two things: whether image formats are offered and whether the
            /// written records are deleted afterwards. Which records are written depends on
            /// KeyValues alone, so ExportCurrent and ExportSelectedAction behave like ExportAction
            /// unless the caller also sets KeyValues.
            /// </summary>
            ExportAction,
            ExportSelectedAction,
            ExportCurrent,
            ArchiveAction,
            ArchiveSelectedAction
        }

        private WizardControl wizardControl1;
        private WizardPage pageExportType;
        private WizardPage pageFields;
        private CompletionWizardPage pageFile;
        private ListBoxControl listExportTypes;
        private CheckedListBoxControl listFields;
        private ButtonEdit txtFileName;
        private CheckEdit chkWriteHeader;

        /// <summary>
        /// Null until OnLoad. It stays null when TemplateName is empty or the template does not
        /// open, and the first page then refuses to move forward.
        /// </summary>
        private CardTemplate _cardTemplate;

        public XPortForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets what the wizard does (export or archive, of which records).
        /// </summary>
        public ExportAction ExAction { get; set; }

        /// <summary>
        /// Gets or sets the key values (display values of the key field) of the records to write;
        /// null means every record of the template.
        /// </summary>
        public ArrayList KeyValues { get; set; }

        /// <summary>
        /// Gets or sets the name of the template whose records are written.
        /// </summary>
        public string TemplateName { get; set; }

        private bool IsArchive
        {
            get { return ExAction == ExportAction.ArchiveAction || ExAction == ExportAction.ArchiveSelectedAction; }
        }

        /// <summary>
        /// The format list holds resource texts, and Export and the other handlers recognise a
        /// format only by equality with its resource string. The list order decides the order the
        /// user sees.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            listExportTypes.Items.Add(Resources.ExportTypeCSV);
            listExportTypes.Items.Add(Resources.ExportTypeXLSX);
            listExportTypes.Items.Add(Resources.ExportTypeXLS);
            listExportTypes.Items.Add(Resources.ExportTypeMDB);
            listExportTypes.Items.Add(Resources.ExportTypeODBC);
            if (LicenseTracker.Instance.SasiLicense)
                listExportTypes.Items.Add(Resources.ExportTypeSasi);
            // An archive must be readable back by the import wizard, so it offers no image formats.
            if (!IsArchive)
            {
                foreach (string imageType in new[] { Resources.ExportImageBMP, Resources.ExportImageGIF, Resources.ExportImageJPG,
                    Resources.ExportImagePNG, Resources.ExportImageTIFF })
                    listExportTypes.Items.Add(imageType);
            }
            // Index 0 makes CSV the selected format on entry.
            listExportTypes.SelectedIndex = 0;

            string errorMsg;
            // An empty or null name skips Open and goes straight to the error path below.
            _cardTemplate = String.IsNullOrEmpty(TemplateName) ? null : CardTemplate.Open(TemplateName, false, out errorMsg);
            if (_cardTemplate == null)
            {
                XtraMessageBox.Show(Resources.ErrorNoTemplatesFound, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves the field list empty and _cardTemplate null, so the wizard
                // cannot get past its first page and the user can only cancel.
                return;
            }
            // The wizard reads its own copy of the template's records.
            new CardDatabase(_cardTemplate).Open();
            // Internal fields are left out and every listed field starts checked. These names
            // later become the CSV/Excel header texts and the Access/ODBC column names.
            foreach (ITemplateField field in _cardTemplate.DataFieldManager)
            {
                if (!field.IsInternal)
                    listFields.Items.Add(field.Name, true);
            }
            // This is only a warning: the fields page itself refuses to move on while nothing is
            // checked.
            if (listFields.ItemCount == 0)
                XtraMessageBox.Show(Resources.ErrorNoDataFieldsFound, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Only forward moves are checked, so Back is always allowed. Each check is tied to the
        /// page being left.
        /// </summary>
        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Direction != Direction.Forward)
                return;
            if (e.PrevPage == pageExportType && _cardTemplate == null)
            {
                XtraMessageBox.Show(Resources.ErrorNoDatabaseExists, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
            else if (e.PrevPage == pageFields && listFields.CheckedItems.Count == 0)
            {
                XtraMessageBox.Show(Resources.SelectOneFieldforExport, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An ODBC target is a connection string typed by hand, so the browse button does nothing
        /// for it. Image formats fall to the catch-all filter.
        /// </summary>
        private void txtFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string type = (string)listExportTypes.SelectedItem;
            if (type == Resources.ExportTypeODBC)
                return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = type == Resources.ExportTypeCSV ? Resources.SaveFilterCSV
                    : type == Resources.ExportTypeXLSX ? Resources.SaveFilterXLSX
                    : type == Resources.ExportTypeXLS ? Resources.SaveFilterXLS
                    : type == Resources.ExportTypeMDB ? Resources.SaveFilterMDB
                    : Resources.SaveFilterAll;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// On any failure e.Cancel keeps the wizard on its last page, so the user can change the
        /// target and try again. DialogResult is set only after Export returns.
        /// </summary>
        private void wizardControl1_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (String.IsNullOrEmpty(txtFileName.Text))
            {
                XtraMessageBox.Show(Resources.EnterAFileNameToContinue, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            List<string> fieldNames = new List<string>();
            foreach (object item in listFields.CheckedItems)
                fieldNames.Add(item.ToString());
            try
            {
                Export((string)listExportTypes.SelectedItem, txtFileName.Text, fieldNames, chkWriteHeader.Checked);
                // The message shows TargetFile rather than the typed name, so an .xls entry is
                // reported under the .xlsx name that was actually written.
                XtraMessageBox.Show(String.Format(Resources.DataExportComplete, TargetFile((string)listExportTypes.SelectedItem, txtFileName.Text)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        private void wizardControl1_CancelClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (XtraMessageBox.Show(Resources.QuestionCancel, Resources.Cancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                DialogResult = DialogResult.Cancel;
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Writes the records the wizard was given, with the named fields, as exportType (one of
        /// the ExportType/ExportImage resource texts) to target: a file, or for ODBC a connection
        /// string. The archive actions then delete the written records.
        /// </summary>
        public void Export(string exportType, string target, IList<string> fieldNames, bool writeHeader)
        {
            // indexedRecords keeps each record's database index so the writers can revisit it.
            // records is the plain list the archive step deletes from.
            CardDatabase database = _cardTemplate.CardDatabase;
            List<KeyValuePair<int, CardRecord>> indexedRecords = GetRecords(database);
            List<CardRecord> records = indexedRecords.ConvertAll(r => r.Value);

            if (exportType == Resources.ExportTypeCSV || exportType == Resources.ExportTypeXLSX || exportType == Resources.ExportTypeXLS)
            {
                IExportWriter writer = exportType == Resources.ExportTypeCSV ? (IExportWriter)new CsvExporter() : new ExcelExporter();
                // Open runs before the try, so if it throws, Close is not called and the exception
                // goes straight to FinishClick.
                writer.Open(TargetFile(exportType, target));
                try
                {
                    // The header row is written only for CSV and Excel; chkWriteHeader has no
                    // effect on table or image targets.
                    if (writeHeader)
                    {
                        writer.StartRecord();
                        foreach (string name in fieldNames)
                            writer.WriteField(name);
                        writer.EndRecord();
                    }
                    foreach (KeyValuePair<int, CardRecord> record in indexedRecords)
                    {
                        // The returned record is discarded. The call is made for its effect on the
                        // database before this record's fields are written, as WriteTable and
                        // WriteImages also do.
                        database.GetRecordAt(record.Key);
                        writer.StartRecord();
                        foreach (string name in fieldNames)
                            writer.WriteField(FieldText(record.Value, name));
                        writer.EndRecord();
                    }
                }
                finally
                {
                    // Close runs even when a field write throws, so a partly written file is still
                    // released.
                    writer.Close();
                }
            }
            else if (exportType == Resources.ExportTypeMDB || exportType == Resources.ExportTypeODBC)
            {
                // For Access, target is the .mdb path placed into a Jet OLE DB connection string.
                // For ODBC, the typed text is the whole connection string.
                DbConnection connection = exportType == Resources.ExportTypeMDB
                    ? (DbConnection)new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + target)
                    : new System.Data.Odbc.OdbcConnection(target);
                using (connection)
                {
                    connection.Open();
                    WriteTable(connection, fieldNames, indexedRecords);
                }
            }
            else if (exportType == Resources.ExportTypeSasi)
            {
                // Throwing here, before the archive step, leaves every record in place.
                // FinishClick shows the message and keeps the wizard open.
                throw new NotSupportedException(Resources.FeatureNotAvailable);
            }
            else
            {
                // Every type not matched above is one of the image texts added in OnLoad.
                WriteImages(exportType, target, indexedRecords);
            }

            // This step is reached only when the write returned without an exception, so a failed
            // export deletes nothing.
            if (IsArchive)
            {
                // The rows go from the record set read last, which is then written back.
                foreach (CardRecord record in records)
                    record.AsCardRecord.CardRow.Delete();
                database.UpdateRecords(false);
            }
        }

        /// <summary>
        /// The file written for target: both Excel types are written as an OOXML workbook, so
        /// under the .xlsx name that content has.
        /// </summary>
        private static string TargetFile(string exportType, string target)
        {
            // For example, C:\out\cards.xls becomes C:\out\cards.xlsx, and a name with no
            // extension, such as cards, becomes cards.xlsx. CSV and every other type keep target
            // unchanged.
            return exportType == Resources.ExportTypeXLSX || exportType == Resources.ExportTypeXLS ? Path.ChangeExtension(target, ".xlsx") : target;
        }

        /// <summary>
        /// The records named by KeyValues (all records when it is null), with their indexes.
        /// </summary>
        private List<KeyValuePair<int, CardRecord>> GetRecords(CardDatabase database)
        {
            // The key is read from the template's field manager, not from record, so it reflects
            // whichever record GetRecordAt last brought up. ArrayList.Contains compares with
            // Equals, so KeyValues must hold values of the same type as the key's display value.
            // With KeyValues null every index is kept, in the order GetAllRecordsIndexList gives.
            List<KeyValuePair<int, CardRecord>> records = new List<KeyValuePair<int, CardRecord>>();
            foreach (int index in database.GetAllRecordsIndexList())
            {
                CardRecord record = database.GetRecordAt(index);
                if (KeyValues == null || KeyValues.Contains(_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(_cardTemplate.DataFieldManager)))
                    records.Add(new KeyValuePair<int, CardRecord>(index, record));
            }
            return records;
        }

        private static string FieldText(CardRecord record, string name)
        {
            // Binary values are written as Base64: the bytes 01 02 03 become AQID. A null value
            // becomes an empty string, and anything else is written through ToString.
            object value = record.Fields[name].Value;
            if (value is byte[])
                return Convert.ToBase64String((byte[])value);
            return value == null ? String.Empty : value.ToString();
        }

        /// <summary>
        /// Creates a table named after the template with "_Export" (the template's own name is its
        /// record table in the native database; an ODBC target's table of an earlier export is
        /// replaced) and inserts the records, every field as text: Access takes [names] and MEMO,
        /// an ODBC target names as its driver quotes them and TEXT.
        /// </summary>
        private void WriteTable(DbConnection connection, IList<string> fieldNames, List<KeyValuePair<int, CardRecord>> records)
        {
            // Access names are bracketed. For ODBC, the quote character is asked of the driver
            // through the connection, which Export has already opened.
            System.Data.Odbc.OdbcConnection odbc = connection as System.Data.Odbc.OdbcConnection;
            Func<string, string> quote = name => odbc == null ? "[" + name + "]" : new System.Data.Odbc.OdbcCommandBuilder().QuoteIdentifier(name, odbc);
            string textType = odbc == null ? " MEMO" : " TEXT";
            List<string> columns = new List<string>();
            foreach (string name in fieldNames)
                columns.Add(quote(name));
            // For a template named Cards, the table is Cards_Export, quoted the same way as the
            // columns.
            string table = quote(_cardTemplate.TemplateName + "_Export");
            if (odbc != null)
            {
                // An earlier export's table is replaced, as the file targets replace their file.
                using (DbCommand drop = connection.CreateCommand())
                {
                    drop.CommandText = "DROP TABLE IF EXISTS " + table;
                    drop.ExecuteNonQuery();
                }
            }
            // Access gets no drop, so when the table already exists this CREATE fails, the error
            // reaches FinishClick and nothing is archived.
            using (DbCommand create = connection.CreateCommand())
            {
                // With fields Name and Id on Access: Join gives "[Name] MEMO, [Id]", and the
                // trailing type completes it to CREATE TABLE [T_Export] ([Name] MEMO, [Id] MEMO).
                create.CommandText = "CREATE TABLE " + table + " (" + String.Join(textType + ", ", columns) + textType + ")";
                create.ExecuteNonQuery();
            }
            foreach (KeyValuePair<int, CardRecord> record in records)
            {
                _cardTemplate.CardDatabase.GetRecordAt(record.Key);
                using (DbCommand insert = connection.CreateCommand())
                {
                    // Three fields give the placeholders "?, ?, ?". The placeholders are
                    // positional, so the parameters must be added below in the same order as the
                    // columns.
                    insert.CommandText = "INSERT INTO " + table + " (" + String.Join(", ", columns) + ") VALUES (" + String.Join(", ", new string('?', fieldNames.Count).ToCharArray()) + ")";
                    foreach (string name in fieldNames)
                    {
                        DbParameter parameter = insert.CreateParameter();
                        // Every value goes in as text from FieldText, matching the all-text
                        // columns created above.
                        parameter.Value = FieldText(record.Value, name);
                        insert.Parameters.Add(parameter);
                    }
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Saves every image field of every record into the folder of target, named
        /// key_field.extension, in the format of exportType.
        /// </summary>
        private void WriteImages(string exportType, string target, List<KeyValuePair<int, CardRecord>> records)
        {
            // Any text not matched here, including the PNG one, gives PNG.
            ImageFormat format = exportType == Resources.ExportImageBMP ? ImageFormat.Bmp
                : exportType == Resources.ExportImageGIF ? ImageFormat.Gif
                : exportType == Resources.ExportImageJPG ? ImageFormat.Jpeg
                : exportType == Resources.ExportImageTIFF ? ImageFormat.Tiff
                : ImageFormat.Png;
            // The extension is the text after the last hyphen of the format's resource text. With
            // no hyphen, LastIndexOf gives -1 and the whole text is used.
            string extension = exportType.Substring(exportType.LastIndexOf('-') + 1);
            // An existing directory is used as it is. Otherwise only the folder of the given path
            // counts: C:\exp\pics.png writes into C:\exp and ignores the file name.
            string folder = Directory.Exists(target) ? target : Path.GetDirectoryName(Path.GetFullPath(target));
            DataFieldManager fields = _cardTemplate.DataFieldManager;
            foreach (KeyValuePair<int, CardRecord> record in records)
            {
                _cardTemplate.CardDatabase.GetRecordAt(record.Key);
                // Files are named key_field.extension, so two records with the same key display
                // value overwrite each other's images.
                string key = fields.KeyField.GetDisplayValue(fields).ToString();
                foreach (ITemplateField field in fields)
                {
                    FieldImage imageField = field as FieldImage;
                    Image image = imageField == null ? null : imageField.GetImage(fields);
                    if (image != null)
                    {
                        using (Bitmap bitmap = new Bitmap(image))
                            bitmap.Save(Path.Combine(folder, key + "_" + field.Name + "." + extension), format);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the three pages in the order type, fields, file and wires the page-change, finish
        /// and cancel handlers. The header check box starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            wizardControl1 = new WizardControl();
            pageExportType = new WizardPage();
            pageFields = new WizardPage();
            pageFile = new CompletionWizardPage();
            listExportTypes = new ListBoxControl();
            listFields = new CheckedListBoxControl();
            txtFileName = new ButtonEdit();
            chkWriteHeader = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)wizardControl1).BeginInit();
            SuspendLayout();

            listExportTypes.Dock = DockStyle.Fill;
            pageExportType.Text = "Export Type";
            pageExportType.DescriptionText = "Select the format the records are written in.";
            pageExportType.Controls.Add(listExportTypes);

            listFields.Dock = DockStyle.Fill;
            listFields.CheckOnClick = true;
            pageFields.Text = "Fields";
            pageFields.DescriptionText = "Select the fields to export.";
            pageFields.Controls.Add(listFields);

            txtFileName.Dock = DockStyle.Top;
            txtFileName.ButtonClick += txtFileName_ButtonClick;
            chkWriteHeader.Dock = DockStyle.Top;
            chkWriteHeader.Text = "Write the field names in the first row";
            chkWriteHeader.Checked = true;
            pageFile.Text = "File";
            pageFile.FinishText = "Enter the file (for ODBC, the connection string) to write to, then press Finish.";
            pageFile.Controls.Add(chkWriteHeader);
            pageFile.Controls.Add(txtFileName);

            wizardControl1.Dock = DockStyle.Fill;
            wizardControl1.Image = Resources.Side_Bar;
            wizardControl1.Pages.AddRange(new BaseWizardPage[] { pageExportType, pageFields, pageFile });
            wizardControl1.SelectedPageChanging += wizardControl1_SelectedPageChanging;
            wizardControl1.FinishClick += wizardControl1_FinishClick;
            wizardControl1.CancelClick += wizardControl1_CancelClick;

            ClientSize = new Size(560, 400);
            Controls.Add(wizardControl1);
            Text = "Export Wizard";
            ((System.ComponentModel.ISupportInitialize)wizardControl1).EndInit();
            ResumeLayout(false);
        }
    }
}
