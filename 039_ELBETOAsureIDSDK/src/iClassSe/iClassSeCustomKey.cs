/*
 * Holds a custom key's OID, value and description as strings.
 */
namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassSeCustomKey
    {
        public string OID;
        public string Value;
        public string Description;
    }
}
