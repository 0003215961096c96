namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Specifies the initial template operation
    /// </summary>
    public enum NewTemplateOperation
    {
        /// <summary>
        /// Create an new template
        /// </summary>
        CreateNew,
        /// <summary>
        /// Load a recent template
        /// </summary>
        LoadRecentTemplate,
        /// <summary>
        /// Load a template gallery instance
        /// </summary>
        LoadTemplateGallery
    }
}
