/*
 * Boxes an OCTET STRING that the schema limits to zero bytes, so the empty array is the only value
 * the constraint admits; the attributes mark it as a boxed type for the org.bn coder.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseAcknowledge ::= OCTET STRING (SIZE (0))
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "SamResponseAcknowledge")]
    public class SamResponseAcknowledge : global::org.bn.coders.IASN1PreparedElement {
        
        private byte[]  val;
        
        /// <summary>
        /// The setter checks no length; the Max = 0 constraint is declared for the coder.
        /// </summary>
        [global::org.bn.attributes.ASN1OctetString(Name = "SamResponseAcknowledge" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 0)]
        public byte[] Value {
            get {
                return val;
            }
            set {
                val = (byte[])value;
            }
        }

        
        public SamResponseAcknowledge()
        {
        }
        
        public SamResponseAcknowledge( byte[] value )
        {
            Value = value;
        }
        
        /// <summary>
        /// Copies the reference to the BitString's byte array; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public SamResponseAcknowledge( global::org.bn.types.BitString value )
        {
            Value = value.Value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseAcknowledge));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
