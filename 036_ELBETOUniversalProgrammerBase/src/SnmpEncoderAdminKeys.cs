using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The encoder's SNMP administrator keys (hex), and the passphrase check of an export package.
    /// </summary>
    [Serializable]
    public class SnmpEncoderAdminKeys
    {
        public string AuthKey { get; set; }
        public string PrivacyKey { get; set; }
        public string SecureChannelKey { get; set; }
        public string CheckHash { get; set; }
    }
}
