using System;
using System.Collections.Generic;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.AsureID.SDK.iClassSe
{
    /// <summary>
    /// The card technology an iCLASS SE call addresses; iClassSeEncoding.GetPluginIdForTechType maps
    /// each to its technology plug-in (iCLASS 1, MIFARE 2, DESFire 3, Prox 4, Seos 5).
    /// </summary>
    public enum iClassSeTechnology
    {
        iCLASS = 1,
        MiFARE = 2,
        DESFire = 3,
        Prox = 4,
        Seos = 5
    }

    /// <summary>
    /// The credential an iCLASS encode or read targets; mapped to the work instruction's credential
    /// type by iClassSeEncoding.GetInternalCredentialType.
    /// </summary>
    public enum CredentialType
    {
        iCLASS = 0,
        SE = 1,
        SR = 2
    }

    /// <summary>
    /// The encryption of the legacy iCLASS credential, written to the work instruction's memory map
    /// configuration by name.
    /// </summary>
    public enum iClassEncryptionType
    {
        None = 0,
        DES = 1,
        TripleDES = 2
    }

    /// <summary>
    /// An iCLASS page whose keys the custom application tables hold, in card order.
    /// </summary>
    public enum iClassPage
    {
        Book0_Page0 = 0,
        Book0_Page1 = 1,
        Book0_Page2 = 2,
        Book0_Page3 = 3,
        Book0_Page4 = 4,
        Book0_Page5 = 5,
        Book0_Page6 = 6,
        Book0_Page7 = 7,
        Book1_Page0 = 8
    }

    /// <summary>
    /// What iClassSeEncoderManager.ExportKeys writes into the key export package.
    /// </summary>
    [Flags]
    public enum ExportFlags
    {
        None = 0,
        CustomKeys = 1,
        KeySets = 2,
        EncoderAdminKeys = 4,
        All = CustomKeys | KeySets | EncoderAdminKeys
    }

    /// <summary>
    /// The encoder's SNMP admin keys and secure channel key, which key loading checks before it
    /// writes to the encoder.
    /// </summary>
    public class iClassSeEncoderSnmpAuthKeys
    {
        public string AuthenticationKey;
        public string PrivacyKey;
        public string SecureChannelKey;

        public iClassSeEncoderSnmpAuthKeys()
        {
        }

        public iClassSeEncoderSnmpAuthKeys(string authenticationKey, string privacyKey, string secureChannelKey)
        {
            AuthenticationKey = authenticationKey;
            PrivacyKey = privacyKey;
            SecureChannelKey = secureChannelKey;
        }
    }

    /// <summary>
    /// The OIDs of a Seos GDF key set: the integrator (admin 0) keys, the admin change key and the
    /// issuer keys. No file of the suite names the standard OIDs, so a new set holds none until the
    /// caller sets them.
    /// </summary>
    public class SeosGdfKeySet
    {
        public string gdfAdmin0AuthKeyOID;
        public string gdfAdmin0PrivacyEncKeyOID;
        public string gdfAdmin0PrivacyMacOID;
        public string gdfAdminChangeKey;
        public string gdfIssuerAuthKeyOID;
        public string gdfIssuerPrivacyEncKeyOID;
        public string gdfIssuerPrivacyMacOID;

        /// <summary>
        /// The standard GDF keys by key identifier, which every Seos encode and read adds as the
        /// "Standard" key set.
        /// </summary>
        public static Dictionary<KeyIdentifier, string> StandardSeosGdfKeyTable
        {
            get
            {
                var standard = new SeosGdfKeySet();
                return new Dictionary<KeyIdentifier, string>
                {
                    { KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF, standard.gdfAdmin0AuthKeyOID },
                    { KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_ADM0_PRIVACY, standard.gdfAdmin0PrivacyEncKeyOID },
                    { KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_ADM0_PRIVACY_MAC, standard.gdfAdmin0PrivacyMacOID },
                    { KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_CHANGE, standard.gdfAdminChangeKey },
                    { KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER, standard.gdfIssuerAuthKeyOID },
                    { KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER_PRIVACY, standard.gdfIssuerPrivacyEncKeyOID },
                    { KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER_PRIVACY_MAC, standard.gdfIssuerPrivacyMacOID }
                };
            }
        }
    }

    /// <summary>
    /// The OIDs of a Seos ADF key set with the SO encryption key. A new set holds only the default SO encryption key.
    /// </summary>
    public class SeosSoAdfKeySet
    {
        public string AdfOID;
        public string AdfPrivacyEncryptionKeyOID;
        public string AdfPrivacyMacOID;
        public string AdfReadKeyOID;
        public string AdfWriteKeyOID;
        public string AdfAdminKeyOID;
        public string SoEncryptionKeyOid = iClassEncodeParameters.DEFAULT_SO_ENCRYPTION_KEY;
    }

    /// <summary>
    /// What a Seos encode or read needs: the encoder, its secure channel key, the PACS bits to
    /// write and the key sets. The defaults match iClassEncodeParameters.
    /// </summary>
    public class SeosEncodeParameters
    {
        public string EncoderName = "ELBETO TORTENIX 5427 CK SC 0";
        public string SecureChannelKey = "<SECURE_CHANNEL_KEY>";
        public bool[] PacsBits = new bool[0];
        public SeosGdfKeySet GdfAuthKeySet;
        public SeosSoAdfKeySet SoAdfAuthKeySet = new SeosSoAdfKeySet();
    }
}
