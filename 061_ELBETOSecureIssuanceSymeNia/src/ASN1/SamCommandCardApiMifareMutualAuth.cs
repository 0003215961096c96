/*
 * Models a MIFARE mutual-authentication command as an ASN.1 SEQUENCE that the BinaryNotes coder
 * encodes and decodes by reading the attributes on each property. The key reference octet string
 * is mandatory. The card random, block index and key type are optional, and each of their setters
 * also raises a matching presence flag that the is...Present methods report. Presence only ever
 * goes from false to true, so one instance cannot later mark an element absent again.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiMifareMutualAuth", IsSet=false)]
    public class SamCommandCardApiMifareMutualAuth : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory element with context tag 0. It has no presence flag, so nothing here records
        /// whether it was ever assigned before encoding.
        /// </summary>
        private byte[] keyReferenceOID_;
        
        private byte[] cardRandom_;
        
        /// <summary>
        /// Set to true by any assignment to CardRandom, including an assignment of null. Nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool cardRandom_present = false;
        
        /// <summary>
        /// A long that reads 0 when unset. Only blockIndex_present tells an absent index apart from
        /// an explicit 0.
        /// </summary>
        private long blockIndex_;
        
        private bool blockIndex_present = false;
        
        /// <summary>
        /// Same as blockIndex_: an unset key type reads 0, so the presence flag is the only way to
        /// tell absent from zero.
        /// </summary>
        private long keyType_;
        
        private bool keyType_present = false;
        
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="keyReferenceOID", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public byte[] KeyReferenceOID
        {
            get
            {
                return this.keyReferenceOID_;
            }
            set
            {
                this.keyReferenceOID_ = value;
            }
        }
        
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="cardRandom", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] CardRandom
        {
            get
            {
                return this.cardRandom_;
            }
            set
            {
                this.cardRandom_ = value;
                this.cardRandom_present = true;
            }
        }
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="blockIndex", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public long BlockIndex
        {
            get
            {
                return this.blockIndex_;
            }
            set
            {
                this.blockIndex_ = value;
                this.blockIndex_present = true;
            }
        }
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="keyType", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public long KeyType
        {
            get
            {
                return this.keyType_;
            }
            set
            {
                this.keyType_ = value;
                this.keyType_present = true;
            }
        }

        public bool isCardRandomPresent()
        {
            return this.cardRandom_present;
        }

        public bool isBlockIndexPresent()
        {
            return this.blockIndex_present;
        }

        public bool isKeyTypePresent()
        {
            return this.keyType_present;
        }
        
        /// <summary>
        /// Left empty because no element declares a default value (HasDefaultValue=false
        /// throughout).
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
        /// Created once per type, when the class is first used, and shared by every instance
        /// through PreparedData so the coder does not rebuild the metadata each time.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiMifareMutualAuth));
    }
}
