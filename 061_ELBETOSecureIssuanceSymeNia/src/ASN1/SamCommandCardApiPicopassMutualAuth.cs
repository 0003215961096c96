/*
 * Models a Picopass mutual-authentication command as an ASN.1 SEQUENCE for the BinaryNotes coder.
 * The debit-key flag and key reference are mandatory elements with tags 0 and 1. An optional
 * previous key reference (tag 2) has a presence flag that its setter raises.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Sequence(Name="SamCommandCardApiPicopassMutualAuth", IsSet=false)]
    public class SamCommandCardApiPicopassMutualAuth : IASN1PreparedElement
    {
        
        /// <summary>
        /// Mandatory boolean, so false is encoded whenever it is not set. Nothing records whether
        /// it was assigned.
        /// </summary>
        private bool isDebitKey_;
        
        private byte[] keyReferenceOID_;
        
        /// <summary>
        /// Optional octet string. Whether it is encoded depends on previousKeyReferenceOID_present,
        /// not on whether this field is null.
        /// </summary>
        private byte[] previousKeyReferenceOID_;
        
        /// <summary>
        /// Set to true by any assignment to PreviousKeyReferenceOID, including null, and never
        /// reset.
        /// </summary>
        private bool previousKeyReferenceOID_present = false;
        
        [ASN1Boolean(Name="")]
        [ASN1Element(Name="isDebitKey", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public bool IsDebitKey
        {
            get
            {
                return this.isDebitKey_;
            }
            set
            {
                this.isDebitKey_ = value;
            }
        }
        
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="keyReferenceOID", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] KeyReferenceOID
        {
            get
            {
                return this.keyReferenceOID_;
            }
            set
            {
                this.keyReferenceOID_ = value;
            }
        }
        
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="previousKeyReferenceOID", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public byte[] PreviousKeyReferenceOID
        {
            get
            {
                return this.previousKeyReferenceOID_;
            }
            set
            {
                this.previousKeyReferenceOID_ = value;
                this.previousKeyReferenceOID_present = true;
            }
        }

        public bool isPreviousKeyReferenceOIDPresent()
        {
            return this.previousKeyReferenceOID_present;
        }
        
        /// <summary>
        /// Empty because no element declares a default value.
        /// </summary>
        public void initWithDefaults()
        {
        }
        
        public IASN1PreparedElementData PreparedData
        {
            get
            {
                return preparedData;
            }
        }
        
        /// <summary>
        /// Per-type metadata built once and shared by all instances.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopassMutualAuth));
    }
}
