namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Result of an unbind; a save failure and an unbind failure are reported separately.
    /// </summary>
    internal enum UnbindResult
    {
        Success,
        SaveError,
        UnbindError,
        /// <summary>
        /// Alias of SaveError: the template could not be written to the database
        /// </summary>
        DbError = SaveError
    }
}
