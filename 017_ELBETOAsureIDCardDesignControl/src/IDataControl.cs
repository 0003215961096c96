namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface is implemented by data control properties pages
    /// </summary>
    internal interface IDataControl : ICancelablePropertiesControl
    {
        /// <summary>
        /// Data field properties edited by this page.
        /// </summary>
        DataFieldProperties DataFieldProps { get; set; }
        bool ReadOnlyStatus { get; set; }
        bool NumberSequenceExists { set; }
        /// <summary>
        /// Write-only; the page cannot read this value back.
        /// </summary>
        bool SuppportsUnique { get; }
    }
}
