namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Values 0 and 1 select key A or key B.
    /// </summary>
    public enum MiFareKey
    {
        /// <summary>
        /// Use the mifare application Key A
        /// </summary>
        KeyA = 0x00,
        /// <summary>
        /// Use the mifare application Key B
        /// </summary>
        KeyB = 0x01
    }
}
