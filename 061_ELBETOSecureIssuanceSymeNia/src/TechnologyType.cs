namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Enumerator of Technology Types
    /// </summary>
    public enum TechnologyType
    {
        /// <summary>
        /// Values are fixed explicitly; reordering members must not change these integers.
        /// </summary>
        iClass  = 0x00,
        MiFARE  = 0x01,
        Prox    = 0x02,
        DESFire = 0x03,
        Seos    = 0x04
    }
}
