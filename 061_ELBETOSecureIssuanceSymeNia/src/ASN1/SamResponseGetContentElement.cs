/*
 * Boxes a BIT STRING for the org.bn coder as the SamResponseGetContentElement type, holding an
 * org.bn BitString rather than a byte array.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseGetContentElement ::= BIT STRING
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1BoxedType (Name = "SamResponseGetContentElement")]
    public class SamResponseGetContentElement : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Null until set through Value or the constructor.
        /// </summary>
        private global::org.bn.types.BitString  val;
        
        [global::org.bn.attributes.ASN1BitString(Name = "SamResponseGetContentElement" )]
        public global::org.bn.types.BitString Value {
            get {
                return val;
            }
            set {
                val = (global::org.bn.types.BitString)value;
            }
        }

        
        public SamResponseGetContentElement()
        {
        }
        
        /// <summary>
        /// Stores the BitString reference as given; unlike the octet-string wrappers, this type has
        /// no byte-array overload.
        /// </summary>
        public SamResponseGetContentElement( global::org.bn.types.BitString value )
        {
            Value = value;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseGetContentElement));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
