/*
 * Represents a SEQUENCE of three optional tagged elements for the org.bn coder: raw content bytes,
 * an octet-string identifier and a SOMediaEdgeType. Each element pairs a value field with a
 * present flag, and each setter sets both. The is...Present methods let the coder and callers tell
 * an omitted element from one that was assigned.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseGetContentElement2 ::= SEQUENCE {
    ///   contentElementData [0] OCTET STRING OPTIONAL,
    ///   soOID [1] OCTET STRING OPTIONAL,
    ///   soMediaEdgeType [2] SOMediaEdgeType OPTIONAL  } 
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Sequence( Name = "SamResponseGetContentElement2", IsSet = false )]
    public class SamResponseGetContentElement2 : global::org.bn.coders.IASN1PreparedElement {
        
        private byte[] contentElementData_;
        /// <summary>
        /// Becomes true on any assignment, null included, and no member resets it, so once an
        /// element is set it stays present.
        /// </summary>
        private bool contentElementData_present = false;
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="contentElementData", IsOptional=  true , HasTag=  true , Tag=0, HasDefaultValue=  false )]
        public byte[] ContentElementData {
            get {
                return contentElementData_;
            }
            set {
                contentElementData_ = value;
                contentElementData_present = true;
            }
        }

        /// <summary>
        /// Check this before reading ContentElementData: an absent element reads as null, the same
        /// as one explicitly set to null.
        /// </summary>
        public bool isContentElementDataPresent() {
            return contentElementData_present;
        }
        
        private byte[] soOID_;
        private bool soOID_present = false;
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="soOID", IsOptional=  true , HasTag=  true , Tag=1, HasDefaultValue=  false )]
        public byte[] SoOID {
            get {
                return soOID_;
            }
            set {
                soOID_ = value;
                soOID_present = true;
            }
        }

        public bool isSoOIDPresent() {
            return soOID_present;
        }
        
        /// <summary>
        /// Holds a reference to an SOMediaEdgeType wrapper; the enum member itself is read through
        /// that object's Value.
        /// </summary>
        private SOMediaEdgeType soMediaEdgeType_;
        private bool soMediaEdgeType_present = false;
        [global::org.bn.attributes.ASN1Element( Name="soMediaEdgeType", IsOptional=  true , HasTag=  true , Tag=2, HasDefaultValue=  false )]
        public SOMediaEdgeType SoMediaEdgeType {
            get {
                return soMediaEdgeType_;
            }
            set {
                soMediaEdgeType_ = value;
                soMediaEdgeType_present = true;
            }
        }

        public bool isSoMediaEdgeTypePresent() {
            return soMediaEdgeType_present;
        }
        
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseGetContentElement2));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
