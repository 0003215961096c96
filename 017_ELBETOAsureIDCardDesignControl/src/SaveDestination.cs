namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Where a template is saved to.
    /// </summary>
    internal enum SaveDestination
    {
        Database,
        Stream
    }
}
