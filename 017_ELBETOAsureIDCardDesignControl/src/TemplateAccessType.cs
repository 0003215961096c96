namespace ELBETO.AsureID.CardDesign.Control
{
    using System;

    /// <summary>
    /// Type of access to the template.
    /// </summary>
    internal enum TemplateAccessType
    {
        /// <summary>
        /// Whether the template is being opened or saved.
        /// </summary>
        Open,
        Save
    }
}
