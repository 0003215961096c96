namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// String constants of the design control.
    /// </summary>
    internal static class StringUtility
    {
        /// <summary>
        /// The empty string (an unlinked field name).
        /// </summary>
        internal static readonly string StringEmpty = string.Empty;
    }
}
