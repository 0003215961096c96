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
        LoadTemplateGallery,
        /// <summary>
        /// A blank template bound to no data source (e.g. after closing a template)
        /// </summary>
        BindStandAlone,
        /// <summary>
        /// Alias of CreateNew
        /// </summary>
        Create = CreateNew
    }
}
