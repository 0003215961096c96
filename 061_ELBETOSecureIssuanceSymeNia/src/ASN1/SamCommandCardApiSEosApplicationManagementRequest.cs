/*
 * Holds the fields of one SEOS application-management request as an ASN.1 SEQUENCE that the
 * BinaryNotes coder reads and writes through the attributes on each property. adfOID and
 * diversifier are mandatory octet strings. The boolean, the two access lists and the two SET OF
 * octet-string collections are optional. Each optional setter records a present flag that the
 * matching is...Present method returns, so a caller fills the object by property assignment before
 * encoding it.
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
    [org.bn.attributes.ASN1Sequence(Name = "SamCommandCardApiSEosApplicationManagementRequest", IsSet = false)]
    public class SamCommandCardApiSEosApplicationManagementRequest : IASN1PreparedElement {

        /// <summary>
        /// Built once, the first time the type is used, from this class's attributes, and shared by
        /// every instance through PreparedData, so the metadata is gathered per type rather than
        /// per object.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEosApplicationManagementRequest));

        private byte[] adfOID_ = null;

        private byte[] diversifier_ = null;

        /// <summary>
        /// A bool cannot be null, so useSP800108_present, not this value, tells whether the
        /// optional field was given; an unset field reads false, the same as an explicit false.
        /// </summary>
        private bool useSP800108_;

        bool useSP800108_present = false;

        private byte[] getDataAccessList_ = null;

        bool getDataAccessList_present = false;

        private byte[] putDataAccessList_ = null;

        bool putDataAccessList_present = false;

        /// <summary>
        /// The object keeps whatever collection reference is assigned, so later changes made
        /// through that reference show up here.
        /// </summary>
        private ICollection<byte[]> keysObjects_ = null;

        bool keysObjects_present = false;

        private ICollection<byte[]> userDataObjects_ = null;

        bool userDataObjects_present = false;

        /// <summary>
        /// Tags 0 to 6 follow declaration order and are all distinct, which lets a decoder identify
        /// each optional field even when earlier ones are left out.
        /// </summary>
        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "adfOID", IsOptional = false, HasTag = true, Tag = 0, HasDefaultValue = false)]
        public byte[] AdfOID {
            get {
                return this.adfOID_;
            }
            set {
                this.adfOID_ = value;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "diversifier", IsOptional = false, HasTag = true, Tag = 1, HasDefaultValue = false)]
        public byte[] Diversifier {
            get {
                return this.diversifier_;
            }
            set {
                this.diversifier_ = value;
            }
        }

        [ASN1Boolean(Name="")]
        [ASN1Element(Name="useSP800108", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public bool UseSP800108
        {
            get {
                return this.useSP800108_;
            }
            // This setter is the only place the flag becomes true, and nothing resets it, so once
            // assigned, even to false, the field counts as present for the life of the object.
            set {
                this.useSP800108_ = value;
                this.useSP800108_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "getDataAccessList", IsOptional = true, HasTag = true, Tag = 3, HasDefaultValue = false)]
        public byte[] GetDataAccessList {
            get {
                return this.getDataAccessList_;
            }
            set {
                this.getDataAccessList_ = value;
                // Assigning null still sets the flag, so "present" and "non-null" are separate
                // questions for callers.
                this.getDataAccessList_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1Element(Name = "putDataAccessList", IsOptional = true, HasTag = true, Tag = 4, HasDefaultValue = false)]
        public byte[] PutDataAccessList {
            get {
                return this.putDataAccessList_;
            }
            set {
                this.putDataAccessList_ = value;
                this.putDataAccessList_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1SequenceOf(Name = "keysObjects", IsSetOf = true)]
        [ASN1Element(Name = "keysObjects", IsOptional = true, HasTag = true, Tag = 5, HasDefaultValue = false)]
        public ICollection<byte[]> KeysObjects {
            get {
                return this.keysObjects_;
            }
            set {
                this.keysObjects_ = value;
                this.keysObjects_present = true;
            }
        }

        [ASN1OctetString(Name = "")]
        [ASN1SequenceOf(Name = "userDataObjects", IsSetOf = true)]
        [ASN1Element(Name = "userDataObjects", IsOptional = true, HasTag = true, Tag = 6, HasDefaultValue = false)]
        public ICollection<byte[]> UserDataObjects {
            get {
                return this.userDataObjects_;
            }
            set {
                this.userDataObjects_ = value;
                this.userDataObjects_present = true;
            }
        }

        /// <summary>
        /// The five is...Present methods report only whether a setter has run; they never look at
        /// the stored values.
        /// </summary>
        public bool isUseSP800108Present() {
            return this.useSP800108_present;
        }

        public bool isGetDataAccessListPresent() {
            return this.getDataAccessList_present;
        }

        public bool isPutDataAccessListPresent() {
            return this.putDataAccessList_present;
        }

        public bool isKeysObjectsPresent() {
            return this.keysObjects_present;
        }

        public bool isUserDataObjectsPresent() {
            return this.userDataObjects_present;
        }

        /// <summary>
        /// Empty because no field declares a default value; a new object starts with null arrays, a
        /// false bool and every present flag false.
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
