namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// An enum indicating the position of sequential text data when printed on the card.
    /// </summary>
    public enum TextPosition
    {
        /// <summary>
        /// The text will be printed on the lower left corner of the card (taking advantage
        /// of the canvas rotation property)
        /// </summary>
        LowerLeft,
        /// <summary>
        /// The text will be printed on the lower right corner of the card (taking advantage
        /// of the canvas rotation property)
        /// </summary>
        LowerRight,
        /// <summary>
        /// The text will be printed on the top left corner of the card (taking advantage
        /// of the canvas rotation property)
        /// </summary>
        TopLeft,
        /// <summary>
        /// The text will be printed on the top right corner of the card (taking advantage
        /// of the canvas rotation property)
        /// </summary>
        TopRight
    }
}
