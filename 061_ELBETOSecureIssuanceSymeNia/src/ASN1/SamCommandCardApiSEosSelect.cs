/*
 * Represents the SEOS select command as an ASN.1 NULL: the type carries no fields, so only the
 * fact that it was chosen gets encoded.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Null(Name = "SamCommandCardApiSEosSelect")]
    public class SamCommandCardApiSEosSelect : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEosSelect));

        /// <summary>
        /// Nothing to initialise, as the type holds no data.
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
