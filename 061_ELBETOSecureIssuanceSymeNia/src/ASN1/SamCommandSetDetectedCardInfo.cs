/*
 * Wraps the detected card info in an ASN.1 SEQUENCE with that single mandatory field at tag 0.
 * Because the field is mandatory it has no present flag, and it keeps its initial value until
 * DetectedCardInfo is assigned.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandSetDetectedCardInfo", IsSet = false)]
    public class SamCommandSetDetectedCardInfo : IASN1PreparedElement {

        /// <summary>
        /// Metadata built once per type from this class's attributes and shared by all instances.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandSetDetectedCardInfo));

        private CardInfo detectedCardInfo_;

        [ASN1Element(Name = "detectedCardInfo", IsOptional = false, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public CardInfo DetectedCardInfo {
            get {
                return this.detectedCardInfo_;
            }
            set {
                this.detectedCardInfo_ = value;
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
