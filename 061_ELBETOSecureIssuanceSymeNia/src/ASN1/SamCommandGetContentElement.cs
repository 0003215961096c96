/*
 * Builds a request to read one content element as an ASN.1 SEQUENCE. It holds a mandatory
 * ContentElementTag plus five optional fields: the detected card info, PIN entry info, an SO root
 * OID, an exit RF action and a SEOS SO tag. Each optional setter records a present flag that the
 * matching is...Present method returns, and no member clears a flag once it is set. Tags run 0, 2,
 * 3, 4, 9 and 10, so each optional field keeps a fixed number whether or not the others are
 * included.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandGetContentElement", IsSet = false)]
    public class SamCommandGetContentElement : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandGetContentElement));

        /// <summary>
        /// Mandatory, so this field has no present flag.
        /// </summary>
        private ContentElementTag contentElementTag_;

        private CardInfo detectedCardInfo_;

        bool detectedCardInfo_present = false;

        private byte[] pinEntryInfo_;

        bool pinEntryInfo_present = false;

        private byte[] soRootOID_;

        bool soRootOID_present = false;

        private ExitRfAction exitRfAction_;

        bool exitRfAction_present = false;

        /// <summary>
        /// A long starts at 0, so seosSoTag_present is what distinguishes an unset tag from a tag
        /// of 0.
        /// </summary>
        private long seosSoTag_;

        bool seosSoTag_present = false;

        [ASN1Element(Name = "contentElementTag", IsOptional = false, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public ContentElementTag ContentElementTag {
            get {
                return this.contentElementTag_;
            }
            set {
                this.contentElementTag_ = value;
            }
        }

        [ASN1Element(Name="detectedCardInfo", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public CardInfo DetectedCardInfo
        {
            get {
                return this.detectedCardInfo_;
            }
            set {
                this.detectedCardInfo_ = value;
                // The flag is set whatever the value, null included.
                this.detectedCardInfo_present = true;
            }
        }

        [ASN1OctetString(Name="")]
        [ASN1Element(Name="pinEntryInfo", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public byte[] PinEntryInfo
        {
            get {
                return this.pinEntryInfo_;
            }
            set {
                this.pinEntryInfo_ = value;
                this.pinEntryInfo_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "soRootOID", IsOptional = true, HasTag = true, Tag = 4, HasDefaultValue = false)]
        public byte[] SoRootOID {
            get {
                return this.soRootOID_;
            }
            set {
                this.soRootOID_ = value;
                this.soRootOID_present = true;
            }
        }

        [ASN1Element(Name="exitRfAction", IsOptional=true, HasTag=true, Tag=9, HasDefaultValue=false)]
        public ExitRfAction ExitRfAction
        {
            get {
                return this.exitRfAction_;
            }
            set {
                this.exitRfAction_ = value;
                this.exitRfAction_present = true;
            }
        }

        [ASN1Integer(Name="")]
        [ASN1Element(Name="seosSoTag", IsOptional=true, HasTag=true, Tag=10, HasDefaultValue=false)]
        public long SeosSoTag
        {
            get {
                return this.seosSoTag_;
            }
            set {
                this.seosSoTag_ = value;
                this.seosSoTag_present = true;
            }
        }

        /// <summary>
        /// The five is...Present methods report only whether the setter ran, never the stored
        /// value.
        /// </summary>
        public bool isDetectedCardInfoPresent() {
            return this.detectedCardInfo_present;
        }

        public bool isPinEntryInfoPresent() {
            return this.pinEntryInfo_present;
        }

        public bool isSoRootOIDPresent() {
            return this.soRootOID_present;
        }

        public bool isExitRfActionPresent() {
            return this.exitRfAction_present;
        }

        public bool isSeosSoTagPresent() {
            return this.seosSoTag_present;
        }

        /// <summary>
        /// Empty because no field declares a default value, so a new object has every present flag
        /// false.
        /// </summary>
        public void initWithDefaults() {
        }

        public IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
}
