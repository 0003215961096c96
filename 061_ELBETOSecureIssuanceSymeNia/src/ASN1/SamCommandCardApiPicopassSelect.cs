/*
 * Models a Picopass select command as an ASN.1 SEQUENCE of two mandatory integers: a book number
 * under tag 0 and a page number under tag 1. Neither element has a presence flag, so both are
 * encoded as whatever the longs hold, which is 0 when unset.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiPicopassSelect", IsSet=false)]
    public class SamCommandCardApiPicopassSelect : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory, so an unassigned book number is sent as 0.
        /// </summary>
        private long bookNumber_;
        
        /// <summary>
        /// Mandatory like bookNumber_. It is stored as a long, and this class applies no range
        /// check.
        /// </summary>
        private long pageNumber_;
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="bookNumber", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long BookNumber
        {
            get
            {
                return this.bookNumber_;
            }
            set
            {
                this.bookNumber_ = value;
            }
        }
        
        [ASN1Integer(Name="")]
        [ASN1Element(Name="pageNumber", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long PageNumber
        {
            get
            {
                return this.pageNumber_;
            }
            set
            {
                this.pageNumber_ = value;
            }
        }

        /// <summary>
        /// Empty because neither element has a declared default.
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
        /// Metadata built once at type initialisation and returned by PreparedData.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopassSelect));
    }
}
