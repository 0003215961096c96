namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Specifies the desired communication mode for each application to
    /// prepare our personalization request.
    /// </summary>
    public enum DESFireCommunicationMode : byte
    {
        Plain = 0x00,
        MAC = 0x01,
        /// <summary>
        /// Value 0x02 is not defined, so the values are not a plain sequence.
        /// </summary>
        Encrypted = 0x03,
    }

    /// <summary>
    /// Specifies the diversification method for the application key.
    /// </summary>
    public enum DESFireKeyDivAlgo : byte
    {
        NONE = 0x00,
        TDES = 0x01,
        TDES_2KEY = 0x02,
        TDES_3KEY = 0x03,
    }

}
