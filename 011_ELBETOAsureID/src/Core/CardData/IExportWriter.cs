namespace ELBETO.AsureID.Core.CardData
{
    /// <summary>
    /// A file card records are exported to, written record by record and field by field.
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
