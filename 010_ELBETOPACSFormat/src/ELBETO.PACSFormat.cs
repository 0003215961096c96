namespace ELBETO.PACSFormat
{
    /// <summary>
    /// AutoIncrement is fixed at 0. ReadXml parses these names from text, so renaming a member
    /// breaks saved formats.
    /// </summary>
    public enum FormatParamType { AutoIncrement = 0, Static, Manual, PreviousWorkInstruction };

    public enum FormatInstallResult { Success, Failure, UserCancelled };

    /// <summary>
    /// These choose the byte order of the integer conversions in HexConverter.
    /// </summary>
    public enum ByteOrdering { BigEndian, LittleEndian }

    public enum BitOrdering { BigEndian, LittleEndian }
}
