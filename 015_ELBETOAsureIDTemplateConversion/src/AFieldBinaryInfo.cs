namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// WCad BinaryData
    /// </summary>
    public class AFieldBinaryInfo : AFieldInfo
    {
    }
}
