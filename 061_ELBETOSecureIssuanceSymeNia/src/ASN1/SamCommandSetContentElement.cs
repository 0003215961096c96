/*
 * Describes a request to write one content element as an ASN.1 SEQUENCE. Three fields are
 * mandatory: the ContentElementTag, newData and the soRootOIDLen integer. Three are optional:
 * detected card info, an SO OID and an exit RF action, each with a present flag set by its setter.
 * Tags run 0, 2, 3, 4, 5 and 9.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandSetContentElement", IsSet = false)]
    public class SamCommandSetContentElement : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandSetContentElement));

        private ContentElementTag contentElementTag_;

        private CardInfo detectedCardInfo_;

        bool detectedCardInfo_present = false;

        /// <summary>
        /// Mandatory octet string with no flag; it stays null until assigned.
        /// </summary>
        private byte[] newData_ = null;

        private byte[] soOID_;

        bool soOID_present = false;

        /// <summary>
        /// Mandatory long with no present flag, so an unset length cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private long soRootOIDLen_;

        private ExitRfAction exitRfAction_;

        bool exitRfAction_present = false;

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
                // The flag is set regardless of value, null included.
                this.detectedCardInfo_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "newData", IsOptional = false, HasTag = true, Tag = 3, HasDefaultValue = false)]
        public byte[] NewData {
            get {
                return this.newData_;
            }
            set {
                this.newData_ = value;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "soOID", IsOptional = true, HasTag = true, Tag = 4, HasDefaultValue = false)]
        public byte[] SoOID {
            get {
                return this.soOID_;
            }
            set {
                this.soOID_ = value;
                // Once set, no member clears soOID_present again.
                this.soOID_present = true;
            }
        }

        [ASN1Integer(Name="")]
        [ASN1Element(Name="soRootOIDLen", IsOptional=false, HasTag=true, Tag=5, HasDefaultValue=false)]
        public long SoRootOIDLen
        {
            get {
                return this.soRootOIDLen_;
            }
            set {
                this.soRootOIDLen_ = value;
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

        /// <summary>
        /// The three is...Present methods read only the flags, so they say nothing about whether
        /// the stored value is null.
        /// </summary>
        public bool isDetectedCardInfoPresent() {
            return this.detectedCardInfo_present;
        }

        public bool isSoOIDPresent() {
            return this.soOID_present;
        }

        public bool isExitRfActionPresent() {
            return this.exitRfAction_present;
        }

        /// <summary>
        /// Empty because no field declares a default value, so a new object starts with every
        /// present flag false.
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
