/*
 * Writes chosen card database records to a CSV or spreadsheet file on a background thread, and
 * saves each record's image fields as JPEG files. Export copies the index list, picks a writer
 * from ExportFormat and starts a worker thread. The worker opens the writer and may write a header
 * row of field names. For each index it then loads that record as the database's current record
 * and writes one row. The worker reads the settings fields that the properties set, so set them
 * before calling Export; progress and completion events are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Drawing;

namespace ELBETO.AsureID.Core.CardData
{
    public class CardDataExporter
    {
        /// <summary>
        /// Raised before each record with a 1-based position, so for three indexes handlers see
        /// 1/3, 2/3, then 3/3.
        /// </summary>
        public event EventHandler<ExporterProgressEventArgs> ExporterProgressEvent;
        private void OnExporterProgressEvent(ExporterProgressEventArgs args)
        {
            // Without the null check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (ExporterProgressEvent != null) ExporterProgressEvent(this, args);
        }
        /// <summary>
        /// Raised once the writer has closed, whether the loop finished, was cancelled or stopped
        /// on a logged exception; it is not raised if opening the file throws, because Open sits
        /// outside the try.
        /// </summary>
        public event EventHandler ExportCompleteEvent;
        private void OnExportCompleteEvent()
        {
            if (ExportCompleteEvent != null) ExportCompleteEvent(this, new EventArgs());
        }

        protected IExportWriter _writer;
        protected string _fileName;
        protected ELBETO.AsureID.Template.CardTemplate _cardTemplate;
        protected ELBETO.AsureID.CardData.CardDatabase _cardDatabase;
        /// <summary>
        /// A copy of the caller's list, so changing that list after Export does not change the
        /// running export.
        /// </summary>
        protected List<int> _cardIndexs;
        protected Thread _workerThread;
        protected ExportFileFormat _exportFormat;
        protected PhotoNamingMode _photoMode;
        /// <summary>
        /// Record field whose value becomes the base name of every photo file; it is read for each
        /// exported image field whether or not ExportPhotoNames is set.
        /// </summary>
        protected string _photoKeyFieldName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public ExportFileFormat ExportFormat
        {
            get { return _exportFormat; }
            set { _exportFormat = value; }
        }
        /// <summary>
        /// When true, the first row holds field names, chosen and ordered the same way as the data
        /// cells so that columns line up.
        /// </summary>
        public bool WriteHeader
        {
            get { return _writeHeader; }
            set { _writeHeader = value; }
        }
        public bool IncludeSystemFields
        {
            get { return _includeSystemFields; }
            set { _includeSystemFields = value; }
        }
        public PhotoNamingMode PhotoMode
        {
            get { return _photoMode; }
            set { _photoMode = value; }
        }
        public string PhotoFolderPath
        {
            get { return _photoFolderPath; }
            set { _photoFolderPath = value; }
        }
        public string PhotoKeyFieldName
        {
            get { return _photoKeyFieldName; }
            set { _photoKeyFieldName = value; }
        }
        /// <summary>
        /// Controls only whether image columns appear in the output; photo files are still saved
        /// when this is false.
        /// </summary>
        public bool ExportPhotoNames
        {
            get { return _exportPhotoNames; }
            set { _exportPhotoNames= value; }
        }
 
        protected bool _includeSystemFields = false;
        /// <summary>
        /// Set by Export and cleared by CancelExport from another thread; the worker checks it only
        /// before each record, so a record already started is finished.
        /// </summary>
        protected bool _running = false;
        protected bool _writeHeader = false;
        protected string _photoFolderPath = "C:\\";
        protected bool _exportPhotoNames = true;

        /// <summary>
        /// The database is taken from the template here, so a template without one makes Export
        /// throw.
        /// </summary>
        public CardDataExporter(ELBETO.AsureID.Template.CardTemplate Template)
        {
            _cardTemplate = Template;
            _cardDatabase = Template.CardDatabase;
        }

        /// <summary>
        /// Stops at the next record boundary; rows written so far stay in the file, which is still
        /// closed, and ExportCompleteEvent still fires.
        /// </summary>
        public void CancelExport()
        {
            _running = false;
        }
        /// <summary>
        /// Returns at once while the work runs on a new thread; each call replaces the writer,
        /// thread and index list that the worker uses.
        /// </summary>
        public void Export(List<int> Indexes)
        {
            if (_cardDatabase == null) throw (new NullReferenceException("Card Database needed to export data"));
            _cardIndexs = new List<int>(Indexes);
            _workerThread = new Thread(new ThreadStart(ExportInternal));
            // Delimited has the same value as CSV, and any other value reaches the default label,
            // so both produce a CsvExporter.
            switch (_exportFormat)
            {
                case ExportFileFormat.CSV:
                default:
                    _writer = new CsvExporter();
                    break;
                case ExportFileFormat.Excel:
                    _writer = new ExcelExporter();
                    break;
            }
            // The flag is set before the thread starts so that the worker's first check cannot see
            // false.
            _running = true;
            _workerThread.Start();
        }
        private void ExportInternal()
        {
            _writer.Open(_fileName);
            try
            {
            if (_writeHeader)
            {
                _writer.StartRecord();
                // Header and data loops walk DataFieldManager in the same order with the same
                // filter, which keeps each name above its values.
                foreach (ELBETO.AsureID.Template.DataField.ITemplateField field in _cardTemplate.DataFieldManager)
                {
                    if (!field.IsInternal || _includeSystemFields)
                    {
                        // Field types not listed write no header cell, and the data loop writes no
                        // cell for them either.
                        switch (field.FieldType)
                        {
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Text:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Number32:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Date:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Bool:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Number64:
                                _writer.WriteField(field.Name);
                                break;
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Image:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Photo:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Signature:
                                if(_exportPhotoNames) _writer.WriteField(field.Name);
                                break;
                        }
                    }
                }
                _writer.EndRecord();
            }

            for (int i = 0; i < _cardIndexs.Count; i++)
            {
                if (!_running) break;
                OnExporterProgressEvent(new ExporterProgressEventArgs(i + 1, _cardIndexs.Count));
                // Loads the record into CurrentCardRecord, which every read below uses, so it must
                // come before the field loop.
                _cardDatabase.GetRecordAt(_cardIndexs[i]);
                _writer.StartRecord();

                //write fields

                //output actual value
                int imgX = 0;
                foreach (ELBETO.AsureID.Template.DataField.ITemplateField field in _cardTemplate.DataFieldManager)
                {
                    if (!field.IsInternal || _includeSystemFields)
                    {
                        switch (field.FieldType)
                        {
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Text:
                                _writer.WriteField(_cardDatabase.CurrentCardRecord.Fields[field.Name].Value);
                                break;
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Number32:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Date:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Bool:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Number64:
                                // Non-text values go through ToString, so dates and numbers appear
                                // in the current culture's default format.
                                _writer.WriteField(_cardDatabase.CurrentCardRecord.Fields[field.Name].Value.ToString());
                                break;
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Image:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Photo:
                            case ELBETO.AsureID.Template.DataField.DataFieldType.Signature:
                                // The key field is read once per photo field, so every photo of a
                                // record shares one base name; an empty key skips the file and
                                // leaves its column cell empty for this record.
                                string strKey = _cardDatabase.CurrentCardRecord.Fields[_photoKeyFieldName].Value.ToString();
                                string photoFile = String.Empty;
                                ELBETO.AsureID.Template.DataField.FieldImage imgField = field as ELBETO.AsureID.Template.DataField.FieldImage;
                                // The image is fetched before the key is checked, so it is loaded
                                // even when no file is written.
                                Image img = imgField.GetImage(_cardTemplate.DataFieldManager);
                                
                                if (!String.IsNullOrEmpty(strKey))
                                {
                                    // NumericExt example: key "1042" with three image fields gives
                                    // 1042.jpg, 1042_1.jpg and 1042_2.jpg.
                                    if (_photoMode == PhotoNamingMode.NumericExt)
                                    {
                                        if (imgX == 0)
                                        {
                                            photoFile = strKey;
                                        }
                                        else
                                        {
                                            photoFile = strKey + "_" + imgX.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // FieldNameExt example: key "1042" and field "Photo" give
                                        // 1042_Photo.jpg.
                                        photoFile = strKey + "_" + field.Name;
                                    }
                                    photoFile += ".jpg";
                                    // The column receives this full path, not just the file name.
                                    photoFile = Path.Combine(_photoFolderPath, photoFile);
                                    // Save errors are logged inside WritePhoto, so the path is
                                    // still written to the column even when no file was created.
                                    WritePhoto(img, photoFile);
                                    if (_exportPhotoNames) _writer.WriteField(photoFile);
                                }
                                else if (_exportPhotoNames)
                                {
                                    _writer.WriteField(String.Empty);
                                }
                                
                                imgX++;
                                break;
                        }
                    }
                }                
                //end record
                _writer.EndRecord();
                
            }
            }
            catch (Exception ex)
            {
                // Any exception ends the remaining records and is only logged; the caller learns
                // of it through the log, not through the complete event.
                ELBETO.AsureID.Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            finally
            {
                // Closing in finally flushes and completes the partial file even when a record
                // fails.
                _writer.Close();
            }

            OnExportCompleteEvent();
        }
        /// <summary>
        /// Does nothing for a null image; copies the image into a new Bitmap that is disposed after
        /// saving as JPEG, and logs then swallows save errors so that one bad photo does not stop
        /// the export.
        /// </summary>
        protected void WritePhoto(Image image, string FileName)
        {
            if (image != null)
            {
                try
                {
                    using (Bitmap output = new Bitmap(image))
                    {
                        output.Save(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
                catch (Exception ex)
                {
                    ELBETO.AsureID.Common.Logging.Instance.LogEvent(this, TraceEventType.Error, "Error Saving/Export Photo: {0}", FileName);
                    ELBETO.AsureID.Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }
        }

        public class ExporterProgressEventArgs : EventArgs
        {
            public int CurrentRecord { get; set; }
            public int TotalRecords { get; set; }
            public ExporterProgressEventArgs(int current, int total)
            {
                this.CurrentRecord = current;
                this.TotalRecords = total;
            }
        }


        /// <summary>
        /// Delimited is an alias whose value equals CSV, so the two cannot be told apart.
        /// </summary>
        public enum ExportFileFormat
        {
            CSV,
            Excel,
            Delimited = CSV
        }
        /// <summary>
        /// Chooses how each photo file name is built from the key value: by a running count or by
        /// field name.
        /// </summary>
        public enum PhotoNamingMode
        {
            NumericExt,
            FieldNameExt
        }



    }



    /// <summary>
    /// Writes one comma-separated line per record.
    /// </summary>
    internal class CsvExporter : IExportWriter
    {
        protected StreamWriter _streamWriter;
        /// <summary>
        /// Reset by StartRecord; it tells WriteField whether a leading comma is needed.
        /// </summary>
        protected int _fieldCounter;
        
        public CsvExporter()
        {
            
        }

        public void Open(string FileName)
        {
            // File.CreateText creates or overwrites the file and writes UTF-8 text.
            _streamWriter = File.CreateText(FileName);
        }
        public void Close()
        {
            // The null check lets Close run even if Open never assigned the stream.
            if (_streamWriter != null)
            {
                _streamWriter.Close();
                _streamWriter.Dispose();
            }
        }
        public void StartRecord()
        {
            _fieldCounter = 0;
        }
        public void WriteField(string Value)
        {
            if (_streamWriter != null)
            {
                // Fields after the first are preceded by a comma; a value holding a comma, a quote
                // or a line break is written in quotes, its quotes doubled.
                if (Value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                    Value = "\"" + Value.Replace("\"", "\"\"") + "\"";
                // Example: the fields a and b,c give the line a,"b,c".
                if (_fieldCounter == 0)
                    _streamWriter.Write(Value);
                else
                    _streamWriter.Write("," + Value);
                _fieldCounter++;
            }
        }
        public void WriteField(object Value)
        {
            // Value.ToString() is called directly, so a null value throws here.
            WriteField(Value.ToString());
        }
        public void EndRecord()
        {
            // Ends the record with the writer's newline sequence; a record with no fields still
            // produces an empty line.
            if (_streamWriter != null) _streamWriter.WriteLine();
        }

    }

    /// <summary>
    /// Builds a workbook with a single sheet in which each record is a row and each value is a text
    /// cell.
    /// </summary>
    internal class ExcelExporter : IExportWriter
    {
        protected DocumentFormat.OpenXml.Packaging.SpreadsheetDocument _spreadsheetDocument;
        protected DocumentFormat.OpenXml.Packaging.WorkbookPart _workbookPart;
        protected DocumentFormat.OpenXml.Packaging.WorksheetPart _worksheetPart;
        protected DocumentFormat.OpenXml.Spreadsheet.SheetData _sheetData;
        protected uint _rowIndex;
        protected DocumentFormat.OpenXml.Spreadsheet.Row _row;

        public ExcelExporter()
        {
            
        }
        
        /// <summary>
        /// Creates the package, workbook and one worksheet holding empty sheet data; the sheet is
        /// added to the workbook's sheet list only in Close.
        /// </summary>
        public void Open(string FileName)
        {
            _spreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(FileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
            _workbookPart = _spreadsheetDocument.AddWorkbookPart();
            _workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
            _worksheetPart = _workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();

            _worksheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet();
            _sheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
            _worksheetPart.Worksheet.AppendChild(_sheetData);
            
        }
        /// <summary>
        /// Saves the worksheet, then adds a Sheets list holding one sheet named "Export" that
        /// points at the first worksheet part, before saving the workbook and closing the package.
        /// </summary>
        public void Close()
        {
            _worksheetPart.Worksheet.Save();
            _spreadsheetDocument.WorkbookPart.Workbook.AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheets());
            _spreadsheetDocument.WorkbookPart.Workbook.GetFirstChild<DocumentFormat.OpenXml.Spreadsheet.Sheets>().AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheet()
            {
                Id = _spreadsheetDocument.WorkbookPart.GetIdOfPart(_spreadsheetDocument.WorkbookPart.WorksheetParts.First()),
                SheetId = 1,
                Name = "Export"
            });
            _workbookPart.Workbook.Save();
            _spreadsheetDocument.Close();
        }
        /// <summary>
        /// The row is attached as soon as it is created, so cells added later land in it;
        /// WriteField before the first StartRecord would find no row.
        /// </summary>
        public void StartRecord()
        {
            _row = new DocumentFormat.OpenXml.Spreadsheet.Row();
            _sheetData.Append(_row);
            _rowIndex++;
        }
        public void WriteField(string Value)
        {
            DocumentFormat.OpenXml.Spreadsheet.Cell cell = new DocumentFormat.OpenXml.Spreadsheet.Cell();
            cell.CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(Value);
            // Numbers and dates arrive here already as text and are stored as string cells, not
            // numeric cells.
            cell.DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.String;
            _row.AppendChild(cell);
        }
        public void WriteField(object Value)
        {
            WriteField(Value.ToString());
        }
        /// <summary>
        /// Nothing to do, because StartRecord has already attached the row to the sheet data.
        /// </summary>
        public void EndRecord()
        {
            
        }

    }


}
