/*
 * Boxes an OCTET STRING of at most 32 bytes for the org.bn coder as the
 * SamResponseSecureChannelInitAuth type.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseSecureChannelInitAuth ::= OCTET STRING (SIZE (0..32))
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "SamResponseSecureChannelInitAuth")]
    public class SamResponseSecureChannelInitAuth : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Null until set; the array reference is kept without a copy.
        /// </summary>
        private byte[]  val;
        
        /// <summary>
        /// The Max = 32 constraint is declared for the coder only. The setter stores any length, so
        /// a 40-byte array is accepted here unchanged.
        /// </summary>
        [global::org.bn.attributes.ASN1OctetString(Name = "SamResponseSecureChannelInitAuth" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 32)]
        public byte[] Value {
            get {
                return val;
            }
            set {
                val = (byte[])value;
            }
        }

        
        public SamResponseSecureChannelInitAuth()
        {
        }
        
        public SamResponseSecureChannelInitAuth( byte[] value )
        {
            Value = value;
        }
        
        /// <summary>
        /// Uses the BitString's byte array directly; a null argument throws NullReferenceException.
        /// </summary>
        public SamResponseSecureChannelInitAuth( global::org.bn.types.BitString value )
        {
            Value = value.Value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseSecureChannelInitAuth));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
