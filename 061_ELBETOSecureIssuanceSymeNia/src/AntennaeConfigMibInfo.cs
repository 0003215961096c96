namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// The escape commands that turn polling for one RF protocol on (0xFF) or off (0x00) or read it
    /// back, and the OID that starts the reader's reply.
    /// </summary>
    public class AntennaeConfigMibInfo
    {
        public byte[] MibEnableApdu { get; set; }
        public byte[] MibDisableApdu { get; set; }
        public byte[] MibGetValueApdu { get; set; }
        public byte[] MibOid { get; set; }
    }
}
