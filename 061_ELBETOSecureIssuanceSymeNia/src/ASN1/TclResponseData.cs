/*
 * Represents a SEQUENCE for the org.bn coder made of required response bytes and an optional
 * BOOLEAN chaining flag, whose presence is tracked apart from its value.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// TclResponseData ::= SEQUENCE {
    ///   responseData [0] OCTET STRING,
    ///   chainingFlag [1] BOOLEAN OPTIONAL  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Sequence( Name = "TclResponseData", IsSet = false )]
    public class TclResponseData : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// A mandatory element that stays null until set; the array is stored without a copy.
        /// </summary>
        private byte[] responseData_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="responseData", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false )]
        public byte[] ResponseData {
            get {
                return responseData_;
            }
            set {
                responseData_ = value;
            }
        }

        
        /// <summary>
        /// A bool cannot be null, so the separate present flag records absence. An untouched
        /// instance reads ChainingFlag as false while isChainingFlagPresent returns false;
        /// assigning false makes the flag present.
        /// </summary>
        private bool chainingFlag_;
        private bool chainingFlag_present = false;
        [global::org.bn.attributes.ASN1Boolean(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="chainingFlag", IsOptional=  true , HasTag=  true , Tag=1, HasDefaultValue=  false )]
        public bool ChainingFlag {
            get {
                return chainingFlag_;
            }
            set {
                chainingFlag_ = value;
                chainingFlag_present = true;
            }
        }

        /// <summary>
        /// Always check this before reading ChainingFlag, because false alone cannot tell an
        /// omitted flag from an explicit false.
        /// </summary>
        public bool isChainingFlagPresent() {
            return chainingFlag_present;
        }
        
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(TclResponseData));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
