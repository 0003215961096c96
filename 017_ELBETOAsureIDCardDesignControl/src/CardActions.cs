namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Indicates actions that could have happened to a card
    /// </summary>
    internal enum CardActions
    {
        /// <summary>
        /// An object was added
        /// </summary>
        Added,
        /// <summary>
        /// An object was deleted
        /// </summary>
        Deleted,
        /// <summary>
        /// An object was modified
        /// </summary>
        Modified
    }
}
