namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Status codes of the smart card service (the PC/SC SCARD_* values).
    /// </summary>
    public enum ErrorType : uint
    {
        Success = 0x00000000,
        SCARD_S_SUCCESS = Success,
        None = Success,
        SCARD_E_INVALID_HANDLE = 0x80100003,
        SCARD_E_UNKNOWN_READER = 0x80100009,
        SCARD_E_TIMEOUT = 0x8010000A,
        SCARD_E_NO_SERVICE = 0x8010001D,
        SCARD_E_NO_READERS_AVAILABLE = 0x8010002E
    }
}
