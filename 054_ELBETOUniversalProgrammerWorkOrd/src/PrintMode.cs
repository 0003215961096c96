namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// An enum indicating the manner in which work order data should be printed to the card
    /// </summary>
    public enum PrintMode
    {
        /// <summary>
        /// Do not print on the card
        /// </summary>
        DoNotPrint,
        /// <summary>
        /// Print the card number (that was encoded on the card) on the card
        /// </summary>
        PrintCardNumber,
        /// <summary>
        /// Print the CSN of the card (reported by CardEdge) on the card
        /// </summary>
        PrintCSN,
        /// <summary>
        /// The name the encoding path uses for DoNotPrint
        /// </summary>
        NoPrint = DoNotPrint
    }
}
