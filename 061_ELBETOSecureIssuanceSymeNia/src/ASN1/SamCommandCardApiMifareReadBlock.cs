/*
 * Models a MIFARE block-read command as an ASN.1 SEQUENCE for the BinaryNotes coder. The starting
 * block index is mandatory. The block count and the two boolean options are optional, and each of
 * their setters also raises a presence flag. Code that decodes a message should test these flags
 * before trusting the values, because an unset long reads 0 and an unset bool reads false.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiMifareReadBlock", IsSet=false)]
    public class SamCommandCardApiMifareReadBlock : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory element with context tag 0. It has no presence flag, so a value of 0 is always
        /// treated as set.
        /// </summary>
        private long blockIndex_;
        
        private long numberOfBlocks_;
        
        /// <summary>
        /// Flipped to true by the NumberOfBlocks setter and never cleared. After a decode, it shows
        /// whether the element appeared on the wire.
        /// </summary>
        private bool numberOfBlocks_present = false;
        
        /// <summary>
        /// Reads false both when explicitly set to false and when never set. Check
        /// responseMac_present to tell the two cases apart.
        /// </summary>
        private bool responseMac_;
        
        private bool responseMac_present = false;
        
        /// <summary>
        /// Same ambiguity as responseMac_: a false value means either an explicit false or absence,
        /// depending on plainData_present.
        /// </summary>
        private bool plainData_;
        
        private bool plainData_present = false;
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="blockIndex", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long BlockIndex
        {
            get
            {
                return this.blockIndex_;
            }
            set
            {
                this.blockIndex_ = value;
            }
        }
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="numberOfBlocks", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long NumberOfBlocks
        {
            get
            {
                return this.numberOfBlocks_;
            }
            set
            {
                this.numberOfBlocks_ = value;
                this.numberOfBlocks_present = true;
            }
        }
        
        [ASN1Boolean(Name="")]
        [ASN1Element(Name="responseMac", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public bool ResponseMac
        {
            get
            {
                return this.responseMac_;
            }
            set
            {
                this.responseMac_ = value;
                this.responseMac_present = true;
            }
        }
        
        [ASN1Boolean(Name="")]
        [ASN1Element(Name="plainData", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public bool PlainData
        {
            get
            {
                return this.plainData_;
            }
            set
            {
                this.plainData_ = value;
                this.plainData_present = true;
            }
        }

        public bool isNumberOfBlocksPresent()
        {
            return this.numberOfBlocks_present;
        }

        public bool isResponseMacPresent()
        {
            return this.responseMac_present;
        }

        public bool isPlainDataPresent()
        {
            return this.plainData_present;
        }
        
        /// <summary>
        /// Left empty because none of the elements declares a default value.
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
        /// Shared metadata built once at type initialisation and returned by every instance's
        /// PreparedData.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiMifareReadBlock));
    }
}
