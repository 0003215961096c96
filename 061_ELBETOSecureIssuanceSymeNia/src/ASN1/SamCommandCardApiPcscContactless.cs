/*
 * Wraps a single ASN.1 octet string as a boxed type, so that PC/SC contactless command bytes
 * travel as a named value of their own rather than as a bare octet string. The constructors let
 * the bytes come from a raw array or from a BitString.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1BoxedType(Name="SamCommandCardApiPcscContactless")]
    public class SamCommandCardApiPcscContactless : IASN1PreparedElement
    {
        
        /// <summary>
        /// The wrapped bytes. It is null after the parameterless constructor until Value is
        /// assigned.
        /// </summary>
        private byte[] val;
        
        [ASN1OctetString(Name="SamCommandCardApiPcscContactless")]
        public byte[] Value
        {
            get
            {
                return this.val;
            }
            set
            {
                this.val = value;
            }
        }
        
        public SamCommandCardApiPcscContactless()
        {
        }
        
        /// <summary>
        /// Stores the array reference through the Value setter. No copy is made here.
        /// </summary>
        public SamCommandCardApiPcscContactless(byte[] value)
        {
            this.Value = value;
        }
        
        /// <summary>
        /// Keeps only the BitString's byte array, so any count of unused trailing bits is not
        /// carried over. A null argument throws NullReferenceException.
        /// </summary>
        public SamCommandCardApiPcscContactless(BitString value)
        {
            this.Value = value.Value;
        }

        public void initWithDefaults()
        {
        }

        public IASN1PreparedElementData PreparedData
        {
            get
            {
                return preparedData;
            }
        }
        
        /// <summary>
        /// Per-type metadata built once and shared by every instance.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPcscContactless));
    }
}
