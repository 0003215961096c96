/*
 * Holds the settings for encoding a credential on an iClass card. Its key OID defaults come from
 * the constants declared here, which iClassReadParameters and the page configuration classes also
 * reuse.
 */
namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassEncodeParameters
    {
        internal const string ICLASS_DEFAULT_INSIDE_TRANSPORT_DEBIT_KEY = "2B0601040181E43801010201070301";
        internal const string ICLASS_DEFAULT_INSIDE_TRANSPORT_CREDIT_KEY = "2B0601040181E43801010201070302";
        /// <summary>
        /// iClassCardConfiguration uses this as the debit key for every book 1 page. The custom
        /// application tables use it as the key for book 1 page 0.
        /// </summary>
        internal const string ICLASS_BOOK1_PAGE0_DEBIT_KEY = "2B0601040181E438010102010714";
        public const string DEFAULT_ICLASS_LEGACY_APP_AUTHENTICATION_KEY = "2B0601040181E438010102010701";
        public const string DEFAULT_ICLASS_LEGACY_ENCRYPTION_KEY = "2B0601040181E43801010201090501";
        public const string DEFAULT_ICLASS_SO_ONLY_AUTHENTICATION_KEY = "2B0601040181E438010102010721";
        public const string DEFAULT_SO_ENCRYPTION_KEY = "2B0601040181E438010102010C0301";

        public CredentialType CredentialType;
        public bool OverwriteExistigCredential;


        public string EncoderName = "ELBETO TORTENIX 5427 CK SC 0";
        public string SecureChannelKey = "<SECURE_CHANNEL_KEY>";
        public bool[] PacsBits = new bool[0];
        public string PIN = string.Empty;
        public iClassEncryptionType EncryptionType = iClassEncryptionType.TripleDES;

        public string LegacyAuthenticationKeyOID = DEFAULT_ICLASS_LEGACY_APP_AUTHENTICATION_KEY;
        /// <summary>
        /// Empty by default, unlike the authentication and encryption key OIDs, which start at the
        /// constants above.
        /// </summary>
        public string LegacyAuthenticationChangeKeyOID = string.Empty;
        public string LegacyEncryptionKeyOID = DEFAULT_ICLASS_LEGACY_ENCRYPTION_KEY;

        public string SOAuthenticationKeyOID = DEFAULT_ICLASS_SO_ONLY_AUTHENTICATION_KEY;
        public string SOAuthenticationChangeKeyOID = string.Empty;
        public string SOEncryptionKeyOID = DEFAULT_SO_ENCRYPTION_KEY;
    }
}
