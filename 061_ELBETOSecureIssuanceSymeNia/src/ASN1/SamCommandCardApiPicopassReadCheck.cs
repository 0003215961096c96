/*
 * Models a Picopass read-check command as an ASN.1 SEQUENCE for the BinaryNotes coder. It has a
 * mandatory debit-key boolean under tag 0 and an optional block number under tag 1. The block
 * number's setter raises a presence flag, so callers can tell an omitted block number from block
 * 0.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiPicopassReadCheck", IsSet=false)]
    public class SamCommandCardApiPicopassReadCheck : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory boolean. Leaving it unset encodes false.
        /// </summary>
        private bool isDebitKey_;
        
        private long blockNumber_;
        
        /// <summary>
        /// Becomes true on the first BlockNumber assignment and is never cleared. While it is
        /// false, BlockNumber reads 0 but the element is not present.
        /// </summary>
        private bool blockNumber_present = false;
        
        [ASN1Boolean(Name="")]
        [ASN1Element(Name="isDebitKey", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public bool IsDebitKey
        {
            get
            {
                return this.isDebitKey_;
            }
            set
            {
                this.isDebitKey_ = value;
            }
        }
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="blockNumber", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long BlockNumber
        {
            get
            {
                return this.blockNumber_;
            }
            set
            {
                this.blockNumber_ = value;
                this.blockNumber_present = true;
            }
        }

        public bool isBlockNumberPresent()
        {
            return this.blockNumber_present;
        }
        
        /// <summary>
        /// Empty because no element declares a default.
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
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopassReadCheck));
    }
}
