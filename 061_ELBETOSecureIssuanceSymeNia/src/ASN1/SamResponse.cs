/*
 * Boxes a single OCTET STRING of any length so the org.bn coder can encode and decode it as the
 * SamResponse type; the value comes in through Value or either constructor.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponse ::= OCTET STRING
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "SamResponse")]
    public class SamResponse : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Null until set; the constructors and the setter keep the caller's array reference rather
        /// than a copy.
        /// </summary>
        private byte[]  val;
        
        [global::org.bn.attributes.ASN1OctetString(Name = "SamResponse")]
        public byte[] Value {
            get {
                return val;
            }
            set {
                val = (byte[])value;
            }
        }

        
        public SamResponse()
        {
        }
        
        public SamResponse( byte[] value )
        {
            Value = value;
        }
        
        /// <summary>
        /// Takes only the byte array inside the BitString; a null argument throws
        /// NullReferenceException before anything is stored.
        /// </summary>
        public SamResponse( global::org.bn.types.BitString value )
        {
            Value = value.Value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponse));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
