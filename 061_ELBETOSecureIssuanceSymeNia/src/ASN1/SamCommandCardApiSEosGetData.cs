/*
 * Describes a SEOS GET DATA request as an ASN.1 SEQUENCE: a mandatory object tag and an optional
 * maximum length requested, filled by property assignment and read by the BinaryNotes coder.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandCardApiSEosGetData", IsSet = false)]
    public class SamCommandCardApiSEosGetData : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEosGetData));

        private byte[] objectTag_;

        /// <summary>
        /// A long defaults to 0, so maxLengthRequested_present is what separates an unset length
        /// from an explicit 0.
        /// </summary>
        private long maxLengthRequested_;

        bool maxLengthRequested_present = false;

        /// <summary>
        /// The 1..2 constraint is only declared on the attribute; the setter stores any array, null
        /// included, without checking it.
        /// </summary>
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

        [ASN1Integer(Name="")]
        [ASN1Element(Name="maxLengthRequested", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long MaxLengthRequested
        {
            get {
                return this.maxLengthRequested_;
            }
            set {
                this.maxLengthRequested_ = value;
                // Any assignment, including 0, marks the length present, and no member clears the
                // flag again.
                this.maxLengthRequested_present = true;
            }
        }

        public bool isMaxLengthRequestedPresent() {
            return this.maxLengthRequested_present;
        }

        /// <summary>
        /// Empty because neither field declares a default value.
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
