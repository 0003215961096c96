/*
 * Holds a secure-channel authentication request as an ASN.1 SEQUENCE. It has a mandatory version
 * number, master key reference and client random, plus an optional boolean whose setter records
 * presence. The mandatory fields have no present flags, so the version stays 0 and the arrays stay
 * null unless assigned.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using System;
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandSecureChannelInitAuth", IsSet = false)]
    public class SamCommandSecureChannelInitAuth : IASN1PreparedElement {

        /// <summary>
        /// Shared metadata, built once per type from this class's attributes.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandSecureChannelInitAuth));

        /// <summary>
        /// Mandatory and without a present flag, so an unset version simply stays 0.
        /// </summary>
        private long version_;

        private byte[] masterKeyReference_ = null;

        private byte[] clientRandom_ = null;

        private bool startTransactionForCardAPI_;

        bool startTransactionForCardAPI_present = false;

        [ASN1Integer(Name="")]
        [ASN1Element(Name="version", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long Version {
            get {
                return this.version_;
            }
            set {
                this.version_ = value;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "masterKeyReference", IsOptional = false, HasTag = true, Tag = 1, HasDefaultValue = false)]
        public byte[] MasterKeyReference {
            get {
                return this.masterKeyReference_;
            }
            set {
                this.masterKeyReference_ = value;
            }
        }

        /// <summary>
        /// Declared as at most 8 octets; the setter stores any array unchanged.
        /// </summary>
        [ASN1OctetString(Name = "")]
        [ASN1SizeConstraint(Max = 8L)]
        [ASN1Element(Name = "clientRandom", IsOptional = false, HasTag = true, Tag = 2, HasDefaultValue = false)]
        public byte[] ClientRandom {
            get {
                return this.clientRandom_;
            }
            set {
                this.clientRandom_ = value;
            }
        }

        [ASN1Boolean(Name="")]
        [ASN1Element(Name="startTransactionForCardAPI", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public bool StartTransactionForCardAPI
        {
            get {
                return this.startTransactionForCardAPI_;
            }
            set {
                this.startTransactionForCardAPI_ = value;
                // Assigning false still marks the field present, which differs from leaving it
                // unset.
                this.startTransactionForCardAPI_present = true;
            }
        }

        public bool isStartTransactionForCardAPIPresent() {
            return this.startTransactionForCardAPI_present;
        }

        /// <summary>
        /// Empty because no field declares a default value.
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
