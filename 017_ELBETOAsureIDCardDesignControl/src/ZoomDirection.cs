namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Direction of a zoom step.
    /// </summary>
    public enum ZoomDirection
    {
        In,
        Out,
        /// <summary>
        /// Alias of In
        /// </summary>
        ZoomUpOne = In,
        /// <summary>
        /// Alias of Out
        /// </summary>
        ZoomDownOne = Out
    }
}
