// Stand-in for the encoder SDK's iCLASS (Picopass) programmer (QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer):
// the names the technology plug-ins use. The programmer talks to the card through the encoder's SAM,
// a device not attached here: every card command goes to the SAM and fails there.
using System;
using System.Collections.Generic;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer
{
    public enum PicopassConfiguration
    {
        Unconfigured = 0,
        ARTEMIS_16K_16K_2K = 1,
        ARTEMIS_16K_2K = 2,
        ARTEMIS_33K_16K_2K = 3,
        ARTEMIS_33K_2K = 4,
        ARTEMIS_MINI2_33K_16K_2K = 5,
        ARTEMIS_MINI2_33K_2K = 6,
        Book0PlusBook1 = 7,
        Book0PlusBook1_16KBits = 8,
        Book0PlusBook1_16KBitsBook2Only = 9,
        Book0PlusBook1_16KBitsBook2Only_SoOnly = 10,
        Book0PlusBook1_16KBits_SoOnly = 11,
        Book0PlusBook1_2x16KBits = 12,
        Book0PlusBook1_2x16KBitsBook2Only = 13,
        Book0PlusBook1_2x16KBitsBook2Only_SoOnly = 14,
        Book0PlusBook1_2x16KBits_2x16KBitsBook2 = 15,
        Book0PlusBook1_2x16KBits_2x16KBitsBook2_SoOnly = 16,
        Book0PlusBook1_2x16KBits_SoOnly = 17,
        Book0PlusBook1_2x16Kbits_2x16KbitsBook2 = 18,
        Book0PlusBook1_2x16Kbits_2x16KbitsBook2_SoOnly = 19,
        Book0PlusBook1_SoOnly = 20,
        CP01_SECURE_16K_ICLASS = 21,
        CP01_SECURE_HI = 22,
        CP01_SECURE_LO = 23,
        CP2_HIGH_16K_2K = 24,
        CP2_HIGH_ELITE_16K_2K = 25,
        CP2_MEDIUM_16K_2K = 26,
        CP2_MEDIUM_ELITE_16K_2K = 27,
        CP2_MEDIUM_ICLASS = 28,
        CP2_SECURE_HIGH = 29,
        CP2_SECURE_LOW = 30,
        High16K = 31,
        High2K = 32,
        HighSecurity = 33,
        HighSecurity16K = 34,
        HighSecurity6XTransportKeyChange = 35,
        HighSecurityExchangeReadabilityTransportKeyChange16K = 36,
        HighSecurityExchangeReadabledTransportKeyChange16K = 37,
        HighSecurityTransportKeyChange6X = 38,
        OBCM_16k_iCLASS = 39,
        OBCM_SECURE_HI = 40,
        OBCM_SECURE_LO = 41,
        Standard16K = 42,
        Standard2K = 43,
        Standard6X = 44,
        StandardSecurity = 45,
        StandardSecurity16K = 46,
        StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange = 47,
        StandardSecurity16KTransportKeyChange = 48,
        StandardSecurity6X = 49,
        StandardSecurityExchangeReadabilityTransportKeyChangeSpark2 = 50,
        StandardSecurityTransportKeyChange16K = 51,
        TORTENIX_ELBETO_HICO_16KB_HI = 52,
        TORTENIX_ELBETO_HICO_16KB_LO = 53,
        TORTENIX_HICO_16k_ICLASS = 54,
        Type_16k16 = 55,
        Type_16k16_16k1 = 56,
        Type_16k16_16k16 = 57,
        Type_16k16_16k16_SoOnly = 58,
        Type_16k16_16k1_SoOnly = 59,
        Type_16k16_16k2 = 60,
        Type_16k16_16k2_SoOnly = 61,
        Type_16k16_SoOnly = 62,
        Type_16k2 = 63,
        Type_16k2_16k1 = 64,
        Type_16k2_16k16 = 65,
        Type_16k2_16k16_SoOnly_NonSo = 66,
        Type_16k2_16k1_SoOnly = 67,
        Type_16k2_16k1_SoOnly_NonSo = 68,
        Type_16k2_16k2 = 69,
        Type_16k2_SoOnly = 70,
        Type_2k2 = 71,
        Type_2k2_SoOnly = 72
    }
    public enum PicopassPageIndex
    {
        Page0 = 0,
        Page1 = 1,
        Page2 = 2,
        Page3 = 3,
        Page4 = 4,
        Page5 = 5,
        Page6 = 6,
        Page7 = 7,
        Page_0 = Page0,
        Page_1 = Page1,
        Page_2 = Page2,
        Page_3 = Page3,
        Page_4 = Page4,
        Page_5 = Page5,
        Page_6 = Page6,
        Page_7 = Page7
    }
    public enum PicopassBookIndex
    {
        Book0 = 0,
        Book1 = 1,
        Book_0 = Book0,
        Book_1 = Book1
    }
    public enum PicopassAppAreaIndex
    {
        AppArea_0 = 0,
        AppArea_1 = 1,
        AppArea_2 = 2
    }
    public enum PicopassProgrammerStatus
    {
        Success = 0,
        AlreadyConfigured = 1,
        BadSecureObjectCredit = 2,
        BadSecureObjectCredit1 = 3,
        ConfigBlankMediaNotAllowed = 4,
        FailedAuthenticationError = 5,
        NotEnoughLegacyCredits = 6,
        NotEnoughLegacyCredits1 = 7,
        NotEnoughSecureObjectCredits = 8,
        NotEnoughSecureObjectCredits1 = 9,
        PICOPASS_ALREADY_CONFIGURED = 10,
        PICOPASS_NOT_CONFIGURED = 11
    }

    public class PicopassKeyPairInfo
    {
        public string KdOID { get; set; }
        public string KcOID { get; set; }
    }

    public class PicopassPage
    {
        public PicopassPageIndex PageIndex { get; set; }
        public bool IsConfigured { get; set; }
        public bool IsFused { get; set; }
        public byte[] ConfigurationBlock { get; set; }
    }

    public class PicopassBook
    {
        public PicopassBookIndex BookIndex { get; set; }
        public List<PicopassPage> Pages { get; set; }
    }

    public class PicopassELBETOConfigurationParameters
    {
        public PicopassConfiguration Configuration { get; set; }
        public Dictionary<PicopassPageIndex, PicopassKeyPairInfo> Book0KeyPairs { get; set; }
        public PicopassKeyPairInfo Book1Page0KeyPair { get; set; }
        public string DefaultTransportDebitKeyOID { get; set; }
        public string DefaultTransportCreditKeyOID { get; set; }
    }

    public class PicopassPageConfigurationParameters
    {
        public PicopassBookIndex Book { get; set; }
        public PicopassPageIndex Page { get; set; }
        public int AppArea1Limit { get; set; }
        public bool ShouldFuse { get; set; }
        public string CurrentAuthenticationKeyOID { get; set; }
    }

    public class PicopassKeyChangeParameters
    {
        public PicopassBookIndex Book { get; set; }
        public PicopassPageIndex Page { get; set; }
        public bool IsDebit { get; set; }
        public string CurrentMediaAuthenitcationKeyOID { get; set; }
        public string NewMediaAuthenicationKeyOID { get; set; }
    }

    public class PicopassKeyRollingParameters
    {
        public string ObjectIdentifier { get; set; }
        public string CurrentEncryptionKeyOID { get; set; }
        public string CurrentMediaAuthenitcationKeyOID { get; set; }
        public string NewEncryptionKeyOID { get; set; }
        public string NewMediaAuthenicationKeyOID { get; set; }
        public string SOEncryptionKeyOID { get; set; }
    }

    public class PicopassCustomDataParameters
    {
        public PicopassBookIndex BookNumber { get; set; }
        public PicopassPageIndex PageNumber { get; set; }
        public int StartBlock { get; set; }
        public int NumberOfBlocksToRead { get; set; }
        public bool IsDebit { get; set; }
        public string AuthenticationKeyOID { get; set; }
        public string EncryptionKeyOID { get; set; }
        public byte[] Data { get; set; }
    }

    public class PicopassWriteELBETOAppParameters
    {
        public string TransportAuthenticationKeyOID { get; set; }
        public string EncryptionKeyOID { get; set; }
        public bool[] PAC { get; set; }
        public bool ShouldOverwrite { get; set; }
        public int EncryptionType { get; set; }
        public string PIN { get; set; }
    }

    public class PicopassWriteSOParameters
    {
        public string MediaAuthenticationKeyOID { get; set; }
        public string SOEncryptionKeyOID { get; set; }
        public bool[] PAC { get; set; }
        public string ObjectIdentifier { get; set; }
        public bool ShouldOverwrite { get; set; }
    }

    public class PicopassProgrammerException : Exception
    {
        public PicopassProgrammerStatus Status { get; private set; }

        public PicopassProgrammerException(PicopassProgrammerStatus status) : base(status.ToString())
        {
            Status = status;
        }
    }

    public class PicopassProgrammer : BaseProgrammer.BaseProgrammer, IDisposable
    {
        public PicopassProgrammer(ArtemisSam artemisSAM) : base(artemisSAM)
        {
        }

        public override string AppDomainName
        {
            get { return "PicopassProgrammerApp_app"; }
        }

        /// <summary>
        /// Sends one programmer command to the SAM and returns its answer.
        /// </summary>
        private string Send(string command, params object[] args)
        {
            return artemisSAM.Exchange(string.Format("PICOPASS " + command, args));
        }

        public CardInfo ScanFieldForCard()
        {
            return artemisSAM.ScanFieldForCard(FrameProtocol.EnumType.ISO15693);
        }

        public List<PicopassBook> GetCurrentChipConfiguration(out PicopassConfiguration configuration)
        {
            configuration = (PicopassConfiguration)Enum.Parse(typeof(PicopassConfiguration), Send("CONFIGURATION"));
            return new List<PicopassBook>();
        }

        public bool IsSOOnly()
        {
            return bool.Parse(Send("ISSOONLY"));
        }

        public bool IsGenuineELBETOCard(string authenticationKeyOID)
        {
            return bool.Parse(Send("GENUINE {0}", authenticationKeyOID));
        }

        public void Authenticate(PicopassBookIndex book, PicopassPageIndex page, string keyOID, bool isDebit)
        {
            Send("AUTH {0} {1} {2} {3}", book, page, keyOID, isDebit);
        }

        public void ConfigureMedia(PicopassELBETOConfigurationParameters parameters)
        {
            Send("CONFIGURE {0}", parameters.Configuration);
        }

        public void ConfigureMedia(PicopassPageConfigurationParameters parameters)
        {
            Send("CONFIGUREPAGE {0} {1} {2}", parameters.Book, parameters.Page, parameters.AppArea1Limit);
        }

        public void ConfigureBook1To8Pages(string authenticationKeyOID)
        {
            Send("CONFIGUREBOOK1 {0}", authenticationKeyOID);
        }

        public void PersonalizeMedia(PicopassWriteELBETOAppParameters legacyParameters, PicopassWriteSOParameters soParameters)
        {
            PersonalizeMedia(legacyParameters);
            PersonalizeMedia(soParameters);
        }

        public void PersonalizeMedia(PicopassWriteELBETOAppParameters parameters)
        {
            Send("WRITEAPP {0}", parameters.TransportAuthenticationKeyOID);
        }

        public void PersonalizeMedia(PicopassWriteSOParameters parameters)
        {
            Send("WRITESO {0}", parameters.ObjectIdentifier);
        }

        public void PersonalizeMedia(PicopassCustomDataParameters parameters)
        {
            Send("WRITEDATA {0} {1} {2}", parameters.BookNumber, parameters.PageNumber, parameters.StartBlock);
        }

        public byte[] ReadCustomData(PicopassCustomDataParameters parameters)
        {
            return Util.HexStringToByteArray(Send("READDATA {0} {1} {2} {3}", parameters.BookNumber, parameters.PageNumber, parameters.StartBlock, parameters.NumberOfBlocksToRead));
        }

        public void ChangeKey(PicopassKeyChangeParameters parameters)
        {
            Send("CHANGEKEY {0} {1}", parameters.Book, parameters.Page);
        }

        public void PerformKeyRolling(PicopassKeyRollingParameters parameters)
        {
            Send("ROLLKEYS {0}", parameters.ObjectIdentifier);
        }

        public bool[] ReadSOCredentials(string authenticationKeyOID)
        {
            return ToBits(Send("READSO {0}", authenticationKeyOID));
        }

        public bool[] ReadLegacyCredentials(string authenticationKeyOID, string encryptionKeyOID)
        {
            return ToBits(Send("READAPP {0} {1}", authenticationKeyOID, encryptionKeyOID));
        }

        public string ReadLegacyPIN(string authenticationKeyOID, string encryptionKeyOID)
        {
            return Send("READPIN {0} {1}", authenticationKeyOID, encryptionKeyOID);
        }

        private static bool[] ToBits(string hex)
        {
            byte[] bytes = Util.HexStringToByteArray(hex);
            bool[] bits = new bool[bytes.Length * 8];
            for (int i = 0; i < bits.Length; i++)
                bits[i] = (bytes[i / 8] & (0x80 >> (i % 8))) != 0;
            return bits;
        }

        public void Dispose()
        {
            if (secClient != null)
                CloseSecureSession();
        }
    }
}
