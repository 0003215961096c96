/*
 * Models a MIFARE block-write command as an ASN.1 SEQUENCE for the BinaryNotes coder. The block
 * index and the block data are mandatory elements with tags 0 and 1. The two boolean options are
 * optional, and their setters also set presence flags that the is...Present methods expose. Set
 * both mandatory properties before encoding, since no presence flag tracks them.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiMifareWriteBlock", IsSet=false)]
    public class SamCommandCardApiMifareWriteBlock : IASN1PreparedElement
    {
        
        private long blockIndex_;
        
        /// <summary>
        /// Mandatory octet string with tag 1. Unlike the Picopass write, no size constraint is
        /// declared here, so the coder imposes no length bound on it.
        /// </summary>
        private byte[] blockData_;
        
        private bool responseMac_;
        
        /// <summary>
        /// Becomes true on the first assignment to ResponseMac and stays true, even if false is
        /// assigned later.
        /// </summary>
        private bool responseMac_present = false;
        
        private bool plainData_;
        
        /// <summary>
        /// Mirrors responseMac_present for PlainData. An unset flag means the element is left out
        /// of the encoded SEQUENCE.
        /// </summary>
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
        
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="blockData", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] BlockData
        {
            get
            {
                return this.blockData_;
            }
            set
            {
                this.blockData_ = value;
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

        public bool isResponseMacPresent()
        {
            return this.responseMac_present;
        }

        public bool isPlainDataPresent()
        {
            return this.plainData_present;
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
        /// Built once for this type and returned unchanged by PreparedData for all instances.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiMifareWriteBlock));
    }
}
