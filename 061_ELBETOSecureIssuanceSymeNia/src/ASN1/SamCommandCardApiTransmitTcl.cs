/*
 * Describes a raw transmit command as an ASN.1 SEQUENCE whose two fields, the data bytes and a
 * chaining flag, are both optional. Each setter marks its field present, and isDataPresent and
 * isChainingFlagPresent report those marks.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandCardApiTransmitTcl", IsSet = false)]
    public class SamCommandCardApiTransmitTcl : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiTransmitTcl));

        private byte[] data_ = null;

        bool data_present = false;

        /// <summary>
        /// Left unset, the value reads false and chainingFlag_present stays false; only
        /// isChainingFlagPresent tells this apart from an explicit false.
        /// </summary>
        private bool chainingFlag_;

        bool chainingFlag_present = false;

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "data", IsOptional = true, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public byte[] Data {
            get {
                return this.data_;
            }
            set {
                this.data_ = value;
                // The flag is set even when value is null, so a null assignment still counts as
                // present.
                this.data_present = true;
            }
        }

        [ASN1Boolean(Name="")]
        [ASN1Element(Name="chainingFlag", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
        public bool ChainingFlag
        {
            get {
                return this.chainingFlag_;
            }
            set {
                this.chainingFlag_ = value;
                this.chainingFlag_present = true;
            }
        }

        public bool isDataPresent() {
            return this.data_present;
        }

        public bool isChainingFlagPresent() {
            return this.chainingFlag_present;
        }

        public void initWithDefaults() {
        }

        public IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
}
