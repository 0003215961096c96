namespace ELBETO.PACSFormat
{
    /// <summary>
    /// AutoIncrement is fixed at 0. ReadXml parses these names from text, so renaming a member
    /// breaks saved formats.
    /// </summary>
    public enum FormatParamType
    {
        AutoIncrement = 0, Static, Manual, PreviousWorkInstruction,
        /// <summary>A field only read from the card (read-and-validate), never written.</summary>
        FieldOnly,
        // Names the callers use for the members above.
        CardId = AutoIncrement, ID = AutoIncrement, AutoNumber = AutoIncrement, RangedInt = AutoIncrement,
        NonCardIdList = Static, Int32 = Manual, Data = Manual
    };

    public enum FormatInstallResult { Success, Failure, UserCancelled, SUCCESSFUL = Success, FAILED = Failure, USER_CANCELLED = UserCancelled, Failed = Failure };

    /// <summary>
    /// These choose the byte order of the integer conversions in HexConverter.
    /// </summary>
    public enum ByteOrdering { BigEndian, LittleEndian }

    public enum BitOrdering { BigEndian, LittleEndian }
}
