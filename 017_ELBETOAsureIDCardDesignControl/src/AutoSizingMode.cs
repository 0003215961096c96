namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Specifies the sizing mode of a text-based field.
    /// </summary>
    public enum AutoSizingMode
    {
        /// <summary>
        /// Size matches the size of the data
        /// </summary>
        AutoSize,
        /// <summary>
        /// Field size is fixed and the font is automatically
        /// reduced to fit
        /// </summary>
        ReduceToFit
    }
}
