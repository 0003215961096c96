/*
 * Holds the settings for reading a credential from an iClass card. Its key OID fields default to
 * the same constants as iClassEncodeParameters, and it has no change-key or SO encryption OID.
 */
namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassReadParameters
    {
        public CredentialType CredentialType;

        public string EncoderName = "ELBETO TORTENIX 5427 CK SC 0";
        public string SecureChannelKey = "<SECURE_CHANNEL_KEY>";
        public iClassEncryptionType EncryptionType = iClassEncryptionType.TripleDES;

        public string LegacyAuthenticationKeyOID = iClassEncodeParameters.DEFAULT_ICLASS_LEGACY_APP_AUTHENTICATION_KEY;
        public string LegacyEncryptionKeyOID = iClassEncodeParameters.DEFAULT_ICLASS_LEGACY_ENCRYPTION_KEY;

        public string SOAuthenticationKeyOID = iClassEncodeParameters.DEFAULT_ICLASS_SO_ONLY_AUTHENTICATION_KEY;
    }
}
