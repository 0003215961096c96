namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Indicates what part of a font is to be modified
    /// </summary>
    public enum FontAttribute
    {
        /// <summary>
        /// Font name
        /// </summary>
        Name,
        /// <summary>
        /// Font height
        /// </summary>
        Height,
        /// <summary>
        /// Font color
        /// </summary>
        Color,
        /// <summary>
        /// Font weight, such as bolding
        /// </summary>
        Bold,
        /// <summary>
        /// Italic attribute
        /// </summary>
        Italic,
        /// <summary>
        /// Underline attribute
        /// </summary>
        Underline,
        /// <summary>
        /// Strikeout attribute
        /// </summary>
        Strikeout
    }
}
