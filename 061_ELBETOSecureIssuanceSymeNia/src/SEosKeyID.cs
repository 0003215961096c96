namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// The available Key IDs to use for Seos.
    /// </summary>
    public enum SEosKeyID : byte
    {
        Key00 = 0x00,
        Key01 = 0x01,
        Key02 = 0x02,
        Key03 = 0x03,
        Key04 = 0x04,
        Key05 = 0x05,
        Key06 = 0x06,
        Key07 = 0x07,
        Key08 = 0x08,
        Key09 = 0x09,
        /// <summary>
        /// Member names count in decimal while values are hex, so Key10 is 0x0A; the byte values
        /// run only 0x00 to 0x0F.
        /// </summary>
        Key10 = 0x0A,
        Key11 = 0x0B,
        Key12 = 0x0C,
        Key13 = 0x0D,
        Key14 = 0x0E,
        Key15 = 0x0F
    }
}
