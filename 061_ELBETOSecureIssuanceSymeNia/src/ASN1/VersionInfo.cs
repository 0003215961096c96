/*
 * Represents a SEQUENCE for the org.bn coder with two mandatory octet strings: a version limited
 * to two bytes and a firmware identifier of any length.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// VersionInfo ::= SEQUENCE {
    ///   version [0] OCTET STRING (SIZE (2)),
    ///   firmwareId [1] OCTET STRING  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Sequence( Name = "VersionInfo", IsSet = false )]
    public class VersionInfo : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// The setter accepts any length; the Max = 2 size constraint on the property is declared
        /// for the coder.
        /// </summary>
        private byte[] version_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.constraints.ASN1SizeConstraint( Max = 2)]
        [global::org.bn.attributes.ASN1Element( Name="version", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false )]
        public byte[] Version {
            get {
                return version_;
            }
            set {
                version_ = value;
            }
        }

        
        /// <summary>
        /// Null until set; the array reference is kept without a copy.
        /// </summary>
        private byte[] firmwareId_;
        
        [global::org.bn.attributes.ASN1OctetString(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="firmwareId", IsOptional=  false , HasTag=  true , Tag=1, HasDefaultValue=  false )]
        public byte[] FirmwareId {
            get {
                return firmwareId_;
            }
            set {
                firmwareId_ = value;
            }
        }

        
        
        public void initWithDefaults()
        {
        }
        
        /// <summary>
        /// Built once per type and shared by every instance through PreparedData.
        /// </summary>
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(VersionInfo));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
