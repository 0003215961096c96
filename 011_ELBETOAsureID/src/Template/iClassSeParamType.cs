namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Kinds of parameter for an iClass SE encoding.
    /// </summary>
    public enum iClassSeParamType
    {
        Format, Custom, PIN, CSN
    }
}
