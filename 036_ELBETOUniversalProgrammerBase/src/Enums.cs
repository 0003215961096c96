namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// What kind of data a work instruction writes or reads.
    /// </summary>
    public enum DataType
    {
        PACS = 0,
        Custom = 1,
        ElbetoAccessApp = 2,
        Credential = 3,
        CustomData = Custom,
        ElbetoAccessFormat = ElbetoAccessApp,
        PACSBits = PACS,
        FormatData = PACS,
        Corporate = 4,
        Dynamic = 5,
        Inline = 6,
        Composite = 7,
        Simple = 8
    }

    /// <summary>
    /// Which credential a work instruction targets on the card.
    /// </summary>
    public enum CredentialType
    {
        Legacy = 0,
        SecureObject = 1,
        LegacyAndSecureObject = 2,
        SIO = SecureObject,
        SIOAndLegacy = LegacyAndSecureObject,
        SE = SecureObject,
        SR = LegacyAndSecureObject,
        Card = Legacy,
        CARD_CREDENTIAL_TYPE_ICLASS = Legacy,
        CARD_CREDENTIAL_TYPE_SE = SecureObject,
        CARD_CREDENTIAL_TYPE_SR = LegacyAndSecureObject
    }

    /// <summary>
    /// The type of a custom-data field: 036's plug-in kinds (from the plug-in ID) and the field
    /// kinds of the card templates (011).
    /// </summary>
    public enum CustomDataType
    {
        Unique = 1,
        ActivID = 2,
        DiscoverFasCard = 3,
        AdvantFasCard = 4,
        Raw = 5,
        Hex = 6,
        Numeric = 7,
        Unicode = 8,
        Sector3RFU = 9
    }

    /// <summary>
    /// The encoder hardware a dispatcher talks to.
    /// </summary>
    public enum DispatcherType
    {
        Tortenix5427 = 0
    }
}
