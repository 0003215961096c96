namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Direction of a zoom step.
    /// </summary>
    public enum ZoomDirection
    {
        In,
        Out
    }
}
