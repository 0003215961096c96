/*
 * Wraps a single SET OF SEOS authentication contexts as a boxed ASN.1 type, so the encoded value
 * is just the collection. The collection starts null, so initValue must run, or Value must be
 * assigned, before Add is called.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using System.Collections;
    using System.Collections.Generic;
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1BoxedType(Name = "SamCommandCardApiSEosAuthenticate")]
    public class SamCommandCardApiSEosAuthenticate : IASN1PreparedElement {

        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEosAuthenticate));

        private ICollection<SEosAuthenticationContext> val = null;

        [ASN1SequenceOf(Name = "SamCommandCardApiSEosAuthenticate", IsSetOf = true)]
        public ICollection<SEosAuthenticationContext> Value {
            get {
                return this.val;
            }
            set {
                this.val = value;
            }
        }

        /// <summary>
        /// Replaces any existing collection with a new empty list, dropping items that were added
        /// earlier.
        /// </summary>
        public void initValue() {
            this.Value = new List<SEosAuthenticationContext>();
        }

        /// <summary>
        /// Add goes through Value, so on an object that was never initialised it throws
        /// NullReferenceException.
        /// </summary>
        public void Add(SEosAuthenticationContext item) {
            this.Value.Add(item);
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
