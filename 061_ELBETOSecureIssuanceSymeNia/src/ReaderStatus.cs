namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// State of the card in a reader, as SCardStatus reports it.
    /// </summary>
    public enum ReaderStatus : uint
    {
        SCARD_UNKNOWN = 0,
        SCARD_ABSENT = 1,
        SCARD_PRESENT = 2,
        SCARD_SWALLOWED = 3,
        SCARD_POWERED = 4,
        SCARD_NEGOTIABLE = 5,
        SCARD_SPECIFIC = 6
    }
}
