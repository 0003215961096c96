/*
 * Boxes an OCTET STRING of zero or one byte for the org.bn coder as the ScAccessRights type.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// ScAccessRights ::= OCTET STRING (SIZE (0..1))
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "ScAccessRights")]
    public class ScAccessRights : global::org.bn.coders.IASN1PreparedElement {
        
        private byte[]  val;
        
        /// <summary>
        /// The Max = 1 constraint is declared for the coder, while the setter stores any length, so
        /// a two-byte array is kept unchanged.
        /// </summary>
        [global::org.bn.attributes.ASN1OctetString(Name = "ScAccessRights" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 1)]
        public byte[] Value {
            get {
                return val;
            }
            set {
                val = (byte[])value;
            }
        }

        
        public ScAccessRights()
        {
        }
        
        public ScAccessRights( byte[] value )
        {
            Value = value;
        }
        
        /// <summary>
        /// Uses the BitString's byte array directly; a null argument throws NullReferenceException.
        /// </summary>
        public ScAccessRights( global::org.bn.types.BitString value )
        {
            Value = value.Value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(ScAccessRights));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
