namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Specifies which template objects are selected
    /// </summary>
    public enum TemplateObjectSelectionMode
    {
        /// <summary>
        /// All objects
        /// </summary>
        AllObjects,
        /// <summary>
        /// All data objects
        /// </summary>
        AllDataObjects,
        /// <summary>
        /// Only the selected data objects
        /// </summary>
        OnlySelectedDataObjects
    }
}
