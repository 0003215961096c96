/*
 * Carries a SEOS PUT DATA request as an ASN.1 SEQUENCE of two mandatory octet strings, the object
 * tag and the data to write. Neither field has a present flag, so both stay null until assigned.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandCardApiSEosPutData", IsSet = false)]
    public class SamCommandCardApiSEosPutData : IASN1PreparedElement {

        /// <summary>
        /// Shared metadata, built once per type from this class's attributes.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEosPutData));

        private byte[] objectTag_;

        private byte[] data_;

        [ASN1OctetString(Name = "")]
        [ASN1ValueRangeConstraint(Min = 1L, Max = 2L)]
        [ASN1Element(Name = "objectTag", IsOptional = false, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public byte[] ObjectTag {
            get {
                return this.objectTag_;
            }
            set {
                this.objectTag_ = value;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "data", IsOptional = false, HasTag = true, Tag = 1, HasDefaultValue = false)]
        public byte[] Data {
            get {
                return this.data_;
            }
            // Stores the array reference as given, so changing the caller's array afterward
            // changes what this object holds.
            set {
                this.data_ = value;
            }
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
