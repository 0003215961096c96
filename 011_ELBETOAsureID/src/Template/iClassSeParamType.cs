namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Kinds of parameter for an iClass SE encoding.
    /// </summary>
    public enum iClassSeParamType
    {
        Format, Custom, PIN, CSN,
        /// <summary>
        /// Names the card designer uses: the user ID is a format parameter, custom data the custom one.
        /// </summary>
        USERID = Format,
        CUSTOMDATA = Custom
    }
}
