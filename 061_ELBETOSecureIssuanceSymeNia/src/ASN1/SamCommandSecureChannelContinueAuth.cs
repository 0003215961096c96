/*
 * Carries a client cryptogram and a C-MAC as an ASN.1 SEQUENCE of two mandatory octet strings,
 * each declared with a size limit of 16 octets. Neither field has a present flag, so both stay
 * null until assigned.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandSecureChannelContinueAuth", IsSet = false)]
    public class SamCommandSecureChannelContinueAuth : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandSecureChannelContinueAuth));

        private byte[] clientCryptogram_ = null;

        /// <summary>
        /// The property name C_Mac maps to the ASN.1 element name c-Mac, because a hyphen is not
        /// allowed in a C# identifier.
        /// </summary>
        private byte[] c_Mac_ = null;

        [ASN1OctetString(Name = "")]
        [ASN1SizeConstraint(Max = 16L)]
        [ASN1Element(Name = "clientCryptogram", IsOptional = false, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public byte[] ClientCryptogram {
            get {
                return this.clientCryptogram_;
            }
            set {
                // The setter stores the array without checking its length against the 16-octet
                // limit.
                this.clientCryptogram_ = value;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1SizeConstraint(Max = 16L)]
        [ASN1Element(Name = "c-Mac", IsOptional = false, HasTag = true, Tag = 1, HasDefaultValue = false)]
        public byte[] C_Mac {
            get {
                return this.c_Mac_;
            }
            set {
                this.c_Mac_ = value;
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
