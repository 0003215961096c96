/*
 * Models a Picopass block read as an ASN.1 SEQUENCE with a single mandatory integer element, the
 * block number, under tag 0. The Picopass choice reuses this same type for both its read-block and
 * read-four-block alternatives.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiPicopassReadBlock", IsSet=false)]
    public class SamCommandCardApiPicopassReadBlock : IASN1PreparedElement
    {
        
        /// <summary>
        /// A long with no presence flag, so an unset block number encodes as 0.
        /// </summary>
        private long blockNumber_;
        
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
        /// Empty because the only element has no declared default.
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
        /// Metadata built once for the type and shared through PreparedData.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopassReadBlock));
    }
}
