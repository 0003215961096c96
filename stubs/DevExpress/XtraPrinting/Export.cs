// Stand-in for DevExpress XtraPrinting (not the real library): export of a grid's rows to CSV, text, HTML, RTF, PDF and XLSX files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    /// <summary>
    /// These option classes only store their settings here, since TableExporter takes no options
    /// object. For example, the XLSX sheet is always named Sheet1 and the PDF gets no title, author
    /// or page range from these options, whereas in DevExpress the options given to an export
    /// decide such things.
    /// </summary>
    public class ExportOptionsBase { }

    public class TextExportOptions : ExportOptionsBase
    {
        public TextExportOptions() : this("\t") { }
        public TextExportOptions(string separator) : this(separator, Encoding.UTF8) { }
        public TextExportOptions(string separator, Encoding encoding) : this(separator, encoding, TextExportMode.Text) { }
        public TextExportOptions(string separator, Encoding encoding, TextExportMode mode) { Separator = separator; Encoding = encoding; TextExportMode = mode; }
        public string Separator { get; set; }
        public Encoding Encoding { get; set; }
        public TextExportMode TextExportMode { get; set; }
        public bool QuoteStringsWithSeparators { get; set; } = true;
    }

    public class CsvExportOptions : TextExportOptions
    {
        public CsvExportOptions() : base(",") { }
    }

    public class PdfDocumentOptions
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Application { get; set; }
    }

    public class PdfExportOptions : ExportOptionsBase
    {
        public PdfDocumentOptions DocumentOptions { get; } = new PdfDocumentOptions();
        public bool Compressed { get; set; }
        public string PageRange { get; set; }
    }

    public class XlsExportOptions : ExportOptionsBase
    {
        public string SheetName { get; set; }
        public bool ShowGridLines { get; set; }
        public TextExportMode TextExportMode { get; set; }
    }

    public class XlsxExportOptions : XlsExportOptions { }
    public class HtmlExportOptions : ExportOptionsBase { public string Title { get; set; } }
    public class RtfExportOptions : ExportOptionsBase { }

    /// <summary>A table of display texts: the column captions and one string per cell, and the cells' pictures.</summary>
    public class TableData
    {
        public TableData(string[] columns) { Columns = columns; }
        public string[] Columns { get; private set; }
        public List<string[]> Rows { get; } = new List<string[]>();
        /// <summary>Each row's pictures by column: what a picture cell shows, null for a text cell (printing draws them).</summary>
        public List<System.Drawing.Image[]> Pictures { get; } = new List<System.Drawing.Image[]>();
        public string Title { get; set; }
    }

    /// <summary>Something that hands its rows to printing and export (grid, tree list).</summary>
    public interface ITableDataSource
    {
        TableData GetExportData();
    }

    /// <summary>Writes a TableData to the export formats.</summary>
    public static class TableExporter
    {
        public static void ExportToCsv(TableData data, string path, string separator) { ExportToText(data, path, separator, new UTF8Encoding(false)); }

        public static void ExportToText(TableData data, string path, string separator, Encoding encoding)
        {
            Func<string, string> quote = s => s.Contains(separator) || s.Contains("\"") || s.Contains("\n") ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            using (var w = new StreamWriter(path, false, encoding ?? new UTF8Encoding(false)))
            {
                w.WriteLine(string.Join(separator, data.Columns.Select(quote)));
                foreach (var row in data.Rows) w.WriteLine(string.Join(separator, row.Select(c => quote(c ?? string.Empty))));
            }
        }

        public static void ExportToHtml(TableData data, string path)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>").AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(data.Title ?? string.Empty) + "</title></head><body>");
            sb.AppendLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
            sb.Append("<tr>").Append(string.Concat(data.Columns.Select(c => "<th>" + WebUtility.HtmlEncode(c) + "</th>"))).AppendLine("</tr>");
            foreach (var row in data.Rows) sb.Append("<tr>").Append(string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c ?? string.Empty) + "</td>"))).AppendLine("</tr>");
            sb.AppendLine("</table></body></html>");
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Rtf(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s ?? string.Empty)
            {
                if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
                else if (ch == '\n') sb.Append("\\line ");
                else if (ch > 127) sb.Append("\\u").Append((int)(short)ch).Append('?');
                else if (ch != '\r') sb.Append(ch);
            }
            return sb.ToString();
        }

        public static void ExportToRtf(TableData data, string path)
        {
            var sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\fs18\n");
            int width = 9000 / Math.Max(1, data.Columns.Length);
            Action<string[], bool> row = (cells, bold) =>
            {
                sb.Append("\\trowd\\trgaph60");
                for (int i = 1; i <= cells.Length; i++) sb.Append("\\clbrdrt\\brdrs\\clbrdrb\\brdrs\\clbrdrl\\brdrs\\clbrdrr\\brdrs\\cellx").Append(i * width);
                sb.Append('\n');
                foreach (var c in cells) sb.Append("\\pard\\intbl ").Append(bold ? "\\b " : "").Append(Rtf(c)).Append(bold ? "\\b0" : "").Append("\\cell\n");
                sb.Append("\\row\n");
            };
            row(data.Columns, true);
            foreach (var r in data.Rows) row(r, false);
            sb.Append("}");
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
        }

        /// <summary>An .xlsx workbook with one sheet: a header row, then the rows as text cells.</summary>
        public static void ExportToXlsx(TableData data, string path)
        {
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbook = doc.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                var sheetPart = workbook.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();
                Func<string[], uint, Row> makeRow = (cells, index) =>
                {
                    var r = new Row { RowIndex = index };
                    foreach (var c in cells)
                    {
                        double number;
                        bool isNumber = double.TryParse(c, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && c.Trim().Length > 0 && !c.StartsWith("0") || c == "0";
                        r.Append(isNumber
                            ? new Cell { DataType = CellValues.Number, CellValue = new CellValue(number.ToString(CultureInfo.InvariantCulture)) }
                            : new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(c ?? string.Empty)) });
                    }
                    return r;
                };
                sheetData.Append(makeRow(data.Columns, 1));
                uint i = 2;
                foreach (var row in data.Rows) sheetData.Append(makeRow(row, i++));
                sheetPart.Worksheet = new Worksheet(sheetData);
                var sheets = workbook.Workbook.AppendChild(new Sheets());
                sheets.Append(new Sheet { Id = workbook.GetIdOfPart(sheetPart), SheetId = 1, Name = "Sheet1" });
                workbook.Workbook.Save();
            }
        }

        /// <summary>A plain PDF (Helvetica, A4 landscape) listing the table's rows, columns at fixed widths.</summary>
        public static void ExportToPdf(TableData data, string path)
        {
            const int pageWidth = 842, pageHeight = 595, margin = 36, lineHeight = 12, fontSize = 9;
            int usable = pageWidth - 2 * margin;
            int colWidth = usable / Math.Max(1, data.Columns.Length);
            int maxChars = Math.Max(3, colWidth / 5);
            var lines = new List<System.Tuple<string[], bool>>();
            // A cell wider than its column goes on over further lines of its row.
            foreach (var row in new[] { System.Tuple.Create(data.Columns, true) }.Concat(data.Rows.Select(r => System.Tuple.Create(r, false))))
            {
                var cells = row.Item1.Select(t => t ?? string.Empty).ToArray();
                int count = Math.Max(1, cells.Select(t => (t.Length + maxChars - 1) / maxChars).DefaultIfEmpty(1).Max());
                for (int k = 0; k < count; k++)
                    lines.Add(System.Tuple.Create(cells.Select(t => t.Length > k * maxChars ? t.Substring(k * maxChars, Math.Min(maxChars, t.Length - k * maxChars)) : string.Empty).ToArray(), row.Item2));
            }
            int perPage = (pageHeight - 2 * margin - (data.Title != null ? 2 * lineHeight : 0)) / lineHeight;
            var pages = new List<string>();
            for (int start = 0; start < lines.Count || pages.Count == 0; start += perPage)
            {
                var content = new StringBuilder();
                int y = pageHeight - margin;
                if (!string.IsNullOrEmpty(data.Title))
                {
                    content.AppendFormat(CultureInfo.InvariantCulture, "BT /F2 12 Tf {0} {1} Td ({2}) Tj ET\n", margin, y - 12, Pdf(data.Title));
                    y -= 2 * lineHeight;
                }
                foreach (var line in lines.Skip(start).Take(perPage))
                {
                    y -= lineHeight;
                    for (int c = 0; c < line.Item1.Length; c++)
                    {
                        var text = line.Item1[c];
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1} Tf {2} {3} Td ({4}) Tj ET\n", line.Item2 ? "F2" : "F1", fontSize, margin + c * colWidth, y, Pdf(text));
                    }
                }
                pages.Add(content.ToString());
                if (lines.Count == 0) break;
            }

            var objects = new List<string>();
            int pagesObj = 2, font1 = 3, font2 = 4, first = 5;
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (first + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add("<< /Type /Page /Parent " + pagesObj + " 0 R /MediaBox [0 0 " + pageWidth + " " + pageHeight + "] /Resources << /Font << /F1 " + font1 + " 0 R /F2 " + font2 + " 0 R >> >> /Contents " + (first + 2 * i + 1) + " 0 R >>");
                var bytes = Encoding.GetEncoding(1252).GetByteCount(pages[i]);
                objects.Add("<< /Length " + bytes + " >>\nstream\n" + pages[i] + "endstream");
            }
            var enc = Encoding.GetEncoding(1252);
            using (var stream = File.Create(path))
            {
                var offsets = new List<long>();
                Action<string> write = s => { var b = enc.GetBytes(s); stream.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var o in offsets) write(o.ToString("D10") + " 00000 n \n");
                write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static string Pdf(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s)
            {
                if (ch == '(' || ch == ')' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch == '\r' || ch == '\n' || ch == '\t') sb.Append(' ');
                else sb.Append(ch > 255 ? '?' : ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The title argument is not used by either method, and the preview or print is built from
        /// data alone.
        /// </summary>
        public static void ShowPreview(TableData data, string title) { var link = new PrintableComponentLink(new PrintingSystem()) { Data = data }; link.ShowPreviewDialog(); }
        public static void Print(TableData data, string title) { var link = new PrintableComponentLink(new PrintingSystem()) { Data = data }; link.PrintDlg(); }
    }
}
