/*
 * Models a Picopass block write as an ASN.1 SEQUENCE with a mandatory block number (tag 0) and
 * mandatory data bytes (tag 1). The data element carries a declared size constraint of at most 8
 * octets, which the coder takes from the attribute. The setter itself does not check the length.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiPicopassWriteBlock", IsSet=false)]
    public class SamCommandCardApiPicopassWriteBlock : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory long with no presence flag, so it is encoded as 0 when unset.
        /// </summary>
        private long blockNumber_;
        
        /// <summary>
        /// Holds the array reference passed to the Data setter. The setter applies no length check.
        /// </summary>
        private byte[] data_;
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="blockNumber", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long BlockNumber
        {
            get
            {
                return this.blockNumber_;
            }
            set
            {
                this.blockNumber_ = value;
            }
        }
        
        /// <summary>
        /// The size bound lives only in ASN1SizeConstraint(Max=8); nothing else in this class
        /// enforces it.
        /// </summary>
        [ASN1OctetString(Name="")]
        [ASN1SizeConstraint(Max=8)]
        [ASN1Element(Name="data", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] Data
        {
            get
            {
                return this.data_;
            }
            set
            {
                this.data_ = value;
            }
        }

        /// <summary>
        /// Empty because no element has a declared default.
        /// </summary>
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
        /// Built once per type and shared by every instance.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopassWriteBlock));
    }
}
