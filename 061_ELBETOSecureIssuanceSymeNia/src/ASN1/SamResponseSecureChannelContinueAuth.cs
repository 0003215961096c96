/*
 * Boxes an OCTET STRING of at most 16 bytes for the org.bn coder as the
 * SamResponseSecureChannelContinueAuth type.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseSecureChannelContinueAuth ::= OCTET STRING (SIZE (0..16))
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "SamResponseSecureChannelContinueAuth")]
    public class SamResponseSecureChannelContinueAuth : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Null until set; the array reference is kept without a copy.
        /// </summary>
        private byte[]  val;
        
        /// <summary>
        /// The Max = 16 constraint is declared for the coder only. The setter stores arrays of any
        /// length, so a 20-byte array is kept as is and nothing in this class rejects it.
        /// </summary>
        [global::org.bn.attributes.ASN1OctetString(Name = "SamResponseSecureChannelContinueAuth" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 16)]
        public byte[] Value {
            get {
                return val;
            }
            set {
                val = (byte[])value;
            }
        }

        
        public SamResponseSecureChannelContinueAuth()
        {
        }
        
        public SamResponseSecureChannelContinueAuth( byte[] value )
        {
            Value = value;
        }
        
        /// <summary>
        /// Uses the BitString's byte array directly; a null argument throws NullReferenceException.
        /// </summary>
        public SamResponseSecureChannelContinueAuth( global::org.bn.types.BitString value )
        {
            Value = value.Value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseSecureChannelContinueAuth));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
