namespace ELBETO.QuantrakServerUtility
{
    /// <summary>
    /// The server utility's name for <see cref="ELBETO.AsureID.License.KeyEncoder"/>: the same
    /// static Encode/Decode members. Files that import both namespaces resolve the bare name
    /// KeyEncoder through the alias in KeyEncoderAlias.cs.
    /// </summary>
    public class KeyEncoder : ELBETO.AsureID.License.KeyEncoder
    {
        private KeyEncoder()
        {
        }
    }
}
