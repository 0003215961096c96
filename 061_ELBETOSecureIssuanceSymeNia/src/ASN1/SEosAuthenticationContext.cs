/*
 * Holds five required context-tagged octet strings, tags 0 to 4, in a class whose attributes tell
 * the org.bn ASN.1 coder how to encode or decode it as a SEQUENCE. The coder reads and writes each
 * element through the public properties, so the private fields are the only per-instance state.
 * The referenceDataQualifier property also carries a size constraint of at most one byte. All
 * instances share one static prepared-data object, which CoderFactory creates when the type is
 * first used.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SEosAuthenticationContext ::= SEQUENCE {
    ///   adfOID [0] OCTET STRING,
    ///   privEncKeyOid [1] OCTET STRING,
    ///   privMacKeyOid [2] OCTET STRING,
    ///   authKeyOid [3] OCTET STRING,
    ///   referenceDataQualifier [4] OCTET STRING (SIZE (1))  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Sequence( Name = "SEosAuthenticationContext", IsSet = false )]
    public class SEosAuthenticationContext : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Holds whatever array the setter received, with no copy, so if a caller later changes its
        /// array, what gets encoded changes too. Stays null until set, although every element here
        /// is mandatory.
        /// </summary>
        private byte[] adfOID_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="adfOID", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false )]
        public byte[] AdfOID {
            get {
                return adfOID_;
            }
            set {
                adfOID_ = value;
            }
        }

        
        private byte[] privEncKeyOid_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="privEncKeyOid", IsOptional=  false , HasTag=  true , Tag=1, HasDefaultValue=  false )]
        public byte[] PrivEncKeyOid {
            get {
                return privEncKeyOid_;
            }
            set {
                privEncKeyOid_ = value;
            }
        }

        
        private byte[] privMacKeyOid_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="privMacKeyOid", IsOptional=  false , HasTag=  true , Tag=2, HasDefaultValue=  false )]
        public byte[] PrivMacKeyOid {
            get {
                return privMacKeyOid_;
            }
            set {
                privMacKeyOid_ = value;
            }
        }

        
        private byte[] authKeyOid_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="authKeyOid", IsOptional=  false , HasTag=  true , Tag=3, HasDefaultValue=  false )]
        public byte[] AuthKeyOid {
            get {
                return authKeyOid_;
            }
            set {
                authKeyOid_ = value;
            }
        }

        
        /// <summary>
        /// The Max = 1 size constraint on the property below is declared for the coder; the setter
        /// stores an array of any length.
        /// </summary>
        private byte[] referenceDataQualifier_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 1)]
        [global::org.bn.attributes.ASN1Element( Name="referenceDataQualifier", IsOptional=  false , HasTag=  true , Tag=4, HasDefaultValue=  false )]
        public byte[] ReferenceDataQualifier {
            get {
                return referenceDataQualifier_;
            }
            set {
                referenceDataQualifier_ = value;
            }
        }

        
        
        /// <summary>
        /// Does nothing: no element has a default, so all five fields stay null until assigned.
        /// </summary>
        public void initWithDefaults()
        {
        }
        
        /// <summary>
        /// Runs once per type in the static initializer, so every instance returns this same object
        /// from PreparedData.
        /// </summary>
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SEosAuthenticationContext));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
