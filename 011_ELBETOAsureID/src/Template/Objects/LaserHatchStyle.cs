namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// Enumeration that represents the available options for hatch style.
    /// </summary>
    public enum LaserHatchStyle
    {
        /// <summary>
        /// Used to represent hatch lines that appear visually as a solid block.
        /// </summary>
        Continous,

        /// <summary>
        /// Used to represent hatch lines that appear visually as individual modules.
        /// </summary>
        Minimal,
    }
}
