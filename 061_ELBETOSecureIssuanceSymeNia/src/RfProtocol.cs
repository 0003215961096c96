namespace ELBETO.SecureIssuance.SymeNia
{
    public enum RfProtocol
    {
        ElbetoProx = 0x00,
        iClass15693 = 0x01,
        /// <summary>
        /// Leading underscore because a C# name cannot start with a digit.
        /// </summary>
        _14443A = 0x02,
        _14443B = 0x03,
        Felica = 0x04,
        JCOP = 0x05,
        // Names of the MIB configuration table for the members above.
        ProxAcsIso = ElbetoProx,
        ISO15693 = iClass15693,
        ISO14443A = _14443A,
        ISO14443BCLASSIC = _14443B,
        ISO14443ASTCNFC = JCOP
    }
}
