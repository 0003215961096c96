namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Where a template is saved to.
    /// </summary>
    internal enum SaveDestination
    {
        Database,
        Stream,
        /// <summary>
        /// Alias of Database: the local (native) template database
        /// </summary>
        LocalFile = Database
    }
}
