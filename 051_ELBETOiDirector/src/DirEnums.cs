namespace ELBETO.iDirector
{
    /// <summary>
    /// The kind of access asked of an object. Application-level kinds (SetReadWrite, LL_*, Change...)
    /// are brought down to Read and Write on the device objects by <see cref="DirProtectedObject"/>.
    /// </summary>
    public enum AccessType
    {
        Normal,
        Read,
        Write,
        ReadWrite,
        Admin,
        Select,
        Format,
        Purge,
        Other,
        Change,
        SetReadWrite,
        LL_Block_ReadWrite,
        LL_Sector_ReadWrite,
        LL_Sectors,
        LL_Sectors_ChangePassWord,
        LL_Blocks,
        LL_Blocks_ChangePassWord,
        Apply,
        Clear,
        Create,
        Modify,
        Enroll,
        Enumerate,
        Management,
        ReadOnly,
        ACCESS = ReadWrite,
        AUTHENTICATE = Change,
        // Writing an application (adding or removing its fields): the drivers' SetReadWrite.
        WRITE = SetReadWrite
    }

    /// <summary>
    /// Whether an object may be used now.
    /// </summary>
    public enum AccessStatus
    {
        Granted,
        AuthenNeeded,
        Denied,
        Fail,
        FailedAuth,
        ValidAuthFailed,
        Allow = Granted,
        READY = Granted,
        PIN_REQUIRED = AuthenNeeded
    }

    /// <summary>
    /// What an access asks for: nothing (Free), a password (the same key for the whole object), or
    /// it is never given.
    /// </summary>
    public enum AccessLevel
    {
        Free,
        BasedOnHash_SameKey,
        FORMAT,
        Denied,
        ACCESSLEVEL_AUTHENTICATE = BasedOnHash_SameKey,
        ACCESSLEVEL_NEVER = Denied,
        NO_ACCESS = Denied,
        Unreadable = Denied
    }

    /// <summary>
    /// How far a device's configuration fits a wanted one; two member sets name the same ladder.
    /// </summary>
    public enum CompatibleLevel
    {
        CompatibleLevel_None,
        Incompatible = CompatibleLevel_None,
        NotCompatible = CompatibleLevel_None,
        Confirmable,
        Connectable,
        TypeAndParamsAreCompatible,
        IdenticallyCompatible,
        CompatibleLevel_7 = IdenticallyCompatible
    }

    public enum DataRangeMode
    {
        None,
        Unknown,
        MinMax,
        List,
        ListSingle,
        ListExtendable,
        Multiple,
        LimitedMultiple,
        Array_Fixed,
        Array_Editable
    }

    /// <summary>
    /// Kind of object a driver is asked to add (none is refused).
    /// </summary>
    public enum ObjectType
    {
        none,
        Data
    }

    /// <summary>
    /// Kind of the driver location written in the registry (uriType).
    /// </summary>
    public enum UriType
    {
        Any,
        ENC14425,
        ENC14443,
        ENC7811,
        VC
    }

    public enum DirEventArgType
    {
        PropertyChanged,
        PreviewValueChange,
        TreeChanged,
        CardChanged,
        ReaderChanged
    }
}
