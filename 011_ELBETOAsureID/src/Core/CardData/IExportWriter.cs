namespace ELBETO.AsureID.Core.CardData
{
    /// <summary>
    /// A record-by-record writer of exported card data (CsvExporter, ExcelExporter).
    /// </summary>
    public interface IExportWriter
    {
        void Open(string FileName);
        void Close();
        void StartRecord();
        void WriteField(string Value);
        void WriteField(object Value);
        void EndRecord();
    }
}
