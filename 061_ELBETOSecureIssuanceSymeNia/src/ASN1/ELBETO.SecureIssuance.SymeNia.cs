/*
 * Declares ASN.1 message types for card and key commands, each mapped to an ASN.1 SEQUENCE or
 * CHOICE through org.bn attributes that the org.bn coders read when encoding and decoding. Two
 * CHOICE classes hold one slot per alternative, each with a paired "selected" flag. Their select
 * methods raise one flag and clear the rest, so exactly one alternative is marked after any select
 * call. SEQUENCE classes hold plain fields, and optional ones have "present" flags that their
 * setters raise. Each class builds its coder metadata once into a static field and returns it
 * through PreparedData, and the coder uses those flags to decide what to write.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    
    
    /// <summary>
    /// A CHOICE over five card commands, told apart on the wire by context tags 0 to 4. A fresh
    /// instance has every selected flag false, so one select method or property setter must run
    /// before encoding for any alternative to be marked.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Choice(Name="SamCommandCardApiDesfire")]
    public class SamCommandCardApiDesfire : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Built once per type, when the type is first used, from the class's reflected attributes
        /// by the factory's shared instance. Every instance returns this same object, so it holds
        /// type metadata and no per-message data.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfire));
        
        /// <summary>
        /// Holds the alternative's value. Other select methods never clear it, so it can keep an
        /// old object after another alternative wins.
        /// </summary>
        private SamCommandCardApiDesfireSelectApp samCommandCardApiDesfireSelectApp_;
        
        /// <summary>
        /// Marks this alternative as the chosen one. Only the select methods change it, and each of
        /// them leaves at most this one or one sibling true.
        /// </summary>
        private bool samCommandCardApiDesfireSelectApp_selected;
        
        private SamCommandCardApiDesfireAuthNative samCommandCardApiDesfireAuthNative_;
        
        private bool samCommandCardApiDesfireAuthNative_selected;
        
        private SamCommandCardApiDesfireAuthIso samCommandCardApiDesfireAuthIso_;
        
        private bool samCommandCardApiDesfireAuthIso_selected;
        
        private SamCommandCardApiDesfireReadData samCommandCardApiDesfireReadData_;
        
        private bool samCommandCardApiDesfireReadData_selected;
        
        private SamCommandCardApiDesfireWriteData samCommandCardApiDesfireWriteData_;
        
        private bool samCommandCardApiDesfireWriteData_selected;
        
        /// <summary>
        /// The tag number is what tells the alternatives apart. Tags 0 to 4 must stay unique within
        /// this CHOICE, or a decoder could not tell which slot a received value belongs to.
        /// </summary>
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiDesfireSelectApp", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public SamCommandCardApiDesfireSelectApp SamCommandCardApiDesfireSelectApp {
            get {
                return this.samCommandCardApiDesfireSelectApp_;
            }
            set {
                // Going through the select method keeps the flags consistent. Assigning the field
                // directly would leave the previous alternative still marked as selected.
                selectSamCommandCardApiDesfireSelectApp(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiDesfireAuthNative", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandCardApiDesfireAuthNative SamCommandCardApiDesfireAuthNative {
            get {
                return this.samCommandCardApiDesfireAuthNative_;
            }
            set {
                selectSamCommandCardApiDesfireAuthNative(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiDesfireAuthIso", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public SamCommandCardApiDesfireAuthIso SamCommandCardApiDesfireAuthIso {
            get {
                return this.samCommandCardApiDesfireAuthIso_;
            }
            set {
                selectSamCommandCardApiDesfireAuthIso(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiDesfireReadData", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public SamCommandCardApiDesfireReadData SamCommandCardApiDesfireReadData {
            get {
                return this.samCommandCardApiDesfireReadData_;
            }
            set {
                selectSamCommandCardApiDesfireReadData(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiDesfireWriteData", IsOptional=false, HasTag=true, Tag=4, HasDefaultValue=false)]
        public SamCommandCardApiDesfireWriteData SamCommandCardApiDesfireWriteData {
            get {
                return this.samCommandCardApiDesfireWriteData_;
            }
            set {
                selectSamCommandCardApiDesfireWriteData(value);
            }
        }
        
        /// <summary>
        /// Callers should check this before reading the matching property. That property returns
        /// whatever was last stored, even after a different alternative has been selected.
        /// </summary>
        public bool isSamCommandCardApiDesfireSelectAppSelected() {
            return this.samCommandCardApiDesfireSelectApp_selected;
        }
        
        /// <summary>
        /// Stores the value and makes this the single selected alternative by clearing the other
        /// four flags. A null argument is stored as is and still marks the alternative selected.
        /// </summary>
        public void selectSamCommandCardApiDesfireSelectApp(SamCommandCardApiDesfireSelectApp val) {
            this.samCommandCardApiDesfireSelectApp_ = val;
            this.samCommandCardApiDesfireSelectApp_selected = true;
            // Only the flags are cleared, not the values. For example, after
            // selectSamCommandCardApiDesfireReadData(r) then
            // selectSamCommandCardApiDesfireSelectApp(s), the ReadData flag is false but its
            // getter still returns r.
            this.samCommandCardApiDesfireAuthNative_selected = false;
            this.samCommandCardApiDesfireAuthIso_selected = false;
            this.samCommandCardApiDesfireReadData_selected = false;
            this.samCommandCardApiDesfireWriteData_selected = false;
        }
        
        public bool isSamCommandCardApiDesfireAuthNativeSelected() {
            return this.samCommandCardApiDesfireAuthNative_selected;
        }
        
        /// <summary>
        /// Same pattern as the other select methods: store the value, set this flag, clear the
        /// other four. Adding a new alternative means adding a flag reset to every existing select
        /// method.
        /// </summary>
        public void selectSamCommandCardApiDesfireAuthNative(SamCommandCardApiDesfireAuthNative val) {
            this.samCommandCardApiDesfireAuthNative_ = val;
            this.samCommandCardApiDesfireAuthNative_selected = true;
            this.samCommandCardApiDesfireSelectApp_selected = false;
            this.samCommandCardApiDesfireAuthIso_selected = false;
            this.samCommandCardApiDesfireReadData_selected = false;
            this.samCommandCardApiDesfireWriteData_selected = false;
        }
        
        public bool isSamCommandCardApiDesfireAuthIsoSelected() {
            return this.samCommandCardApiDesfireAuthIso_selected;
        }
        
        /// <summary>
        /// Clears the SelectApp, AuthNative, ReadData and WriteData flags, so the ISO
        /// authentication alternative alone stays marked.
        /// </summary>
        public void selectSamCommandCardApiDesfireAuthIso(SamCommandCardApiDesfireAuthIso val) {
            this.samCommandCardApiDesfireAuthIso_ = val;
            this.samCommandCardApiDesfireAuthIso_selected = true;
            this.samCommandCardApiDesfireSelectApp_selected = false;
            this.samCommandCardApiDesfireAuthNative_selected = false;
            this.samCommandCardApiDesfireReadData_selected = false;
            this.samCommandCardApiDesfireWriteData_selected = false;
        }
        
        public bool isSamCommandCardApiDesfireReadDataSelected() {
            return this.samCommandCardApiDesfireReadData_selected;
        }
        
        /// <summary>
        /// Makes ReadData the chosen alternative. The values stored in the other four slots are
        /// left in place but stop being marked as selected.
        /// </summary>
        public void selectSamCommandCardApiDesfireReadData(SamCommandCardApiDesfireReadData val) {
            this.samCommandCardApiDesfireReadData_ = val;
            this.samCommandCardApiDesfireReadData_selected = true;
            this.samCommandCardApiDesfireSelectApp_selected = false;
            this.samCommandCardApiDesfireAuthNative_selected = false;
            this.samCommandCardApiDesfireAuthIso_selected = false;
            this.samCommandCardApiDesfireWriteData_selected = false;
        }
        
        public bool isSamCommandCardApiDesfireWriteDataSelected() {
            return this.samCommandCardApiDesfireWriteData_selected;
        }
        
        /// <summary>
        /// Makes WriteData the chosen alternative, tag 4, and clears the other four flags.
        /// </summary>
        public void selectSamCommandCardApiDesfireWriteData(SamCommandCardApiDesfireWriteData val) {
            this.samCommandCardApiDesfireWriteData_ = val;
            this.samCommandCardApiDesfireWriteData_selected = true;
            this.samCommandCardApiDesfireSelectApp_selected = false;
            this.samCommandCardApiDesfireAuthNative_selected = false;
            this.samCommandCardApiDesfireAuthIso_selected = false;
            this.samCommandCardApiDesfireReadData_selected = false;
        }
        
        /// <summary>
        /// Empty, so no field receives a default. Instances keep the C# defaults: null references,
        /// zero numbers and false flags.
        /// </summary>
        public void initWithDefaults() {
        }
        
        /// <summary>
        /// Hands the coder the static metadata built at type load. The coder reads fields and
        /// attributes through this metadata instead of reflecting on each call.
        /// </summary>
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE with three required fields, tags 0 to 2, and two optional ones, tags 3 and 4. It
    /// differs from the native variant only by the extra algorithm field, which moves that class's
    /// optional tags down by one.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiDesfireAuthIso", IsSet=false)]
    public class SamCommandCardApiDesfireAuthIso : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Built once when the type is first used and shared by all instances. No message values
        /// live here.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfireAuthIso));
        
        /// <summary>
        /// ASN.1 INTEGER mapped to a 64-bit long, so it only holds values in the long range. The
        /// value defaults to 0 until set.
        /// </summary>
        private long keyNo_;
        
        private byte[] keyOID_;
        
        private long algorithm_;
        
        private long keyDiversificationAlgo_;
        
        /// <summary>
        /// Starts false and is set to true only by the property setter. No method sets it back to
        /// false, so once set the field stays present for the life of the instance.
        /// </summary>
        private bool keyDiversificationAlgo_present = false;
        
        private byte[] diversificationData_;
        
        private bool diversificationData_present = false;
        
        /// <summary>
        /// Required element. Being a value type, it is always written, and an unset value goes out
        /// as 0.
        /// </summary>
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyNo", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long KeyNo {
            get {
                return this.keyNo_;
            }
            set {
                this.keyNo_ = value;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyOID", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] KeyOID {
            get {
                return this.keyOID_;
            }
            set {
                this.keyOID_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="algorithm", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public long Algorithm {
            get {
                return this.algorithm_;
            }
            set {
                this.algorithm_ = value;
            }
        }
        
        /// <summary>
        /// Optional INTEGER. Because a long cannot be null, the separate present flag is the only
        /// way to tell "unset" from a real 0.
        /// </summary>
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyDiversificationAlgo", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public long KeyDiversificationAlgo {
            get {
                return this.keyDiversificationAlgo_;
            }
            set {
                this.keyDiversificationAlgo_ = value;
                // Raised on every assignment, even one that stores 0, so assigning a value
                // explicitly still includes the element.
                this.keyDiversificationAlgo_present = true;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="diversificationData", IsOptional=true, HasTag=true, Tag=4, HasDefaultValue=false)]
        public byte[] DiversificationData {
            get {
                return this.diversificationData_;
            }
            set {
                // Also raised when the assigned array is null, so the flag records that an
                // assignment happened, not that the data is non-null.
                this.diversificationData_ = value;
                this.diversificationData_present = true;
            }
        }
        
        /// <summary>
        /// Reports whether the KeyDiversificationAlgo setter has run on this instance. It stays
        /// true once set, since nothing clears it.
        /// </summary>
        public bool isKeyDiversificationAlgoPresent() {
            return this.keyDiversificationAlgo_present;
        }
        
        public bool isDiversificationDataPresent() {
            return this.diversificationData_present;
        }
        
        /// <summary>
        /// Empty. Optional fields stay absent and required numbers stay at 0 unless they are
        /// assigned.
        /// </summary>
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE with required key number and key OID at tags 0 and 1, and optional
    /// diversification fields at tags 2 and 3. Its fields match the ISO variant's, minus the
    /// algorithm field.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiDesfireAuthNative", IsSet=false)]
    public class SamCommandCardApiDesfireAuthNative : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata for this type is built once when the type is first used and shared by every
        /// instance.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfireAuthNative));
        
        private long keyNo_;
        
        private byte[] keyOID_;
        
        private long keyDiversificationAlgo_;
        
        private bool keyDiversificationAlgo_present = false;
        
        private byte[] diversificationData_;
        
        private bool diversificationData_present = false;
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyNo", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long KeyNo {
            get {
                return this.keyNo_;
            }
            set {
                this.keyNo_ = value;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyOID", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] KeyOID {
            get {
                return this.keyOID_;
            }
            set {
                this.keyOID_ = value;
            }
        }
        
        /// <summary>
        /// Tag 2 here, while the same field is tag 3 in the ISO variant. The two types must not be
        /// assumed to share tag numbers.
        /// </summary>
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyDiversificationAlgo", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
        public long KeyDiversificationAlgo {
            get {
                return this.keyDiversificationAlgo_;
            }
            set {
                this.keyDiversificationAlgo_ = value;
                this.keyDiversificationAlgo_present = true;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="diversificationData", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public byte[] DiversificationData {
            get {
                return this.diversificationData_;
            }
            set {
                this.diversificationData_ = value;
                this.diversificationData_present = true;
            }
        }
        
        /// <summary>
        /// Becomes true after the first assignment to KeyDiversificationAlgo and never turns false
        /// again.
        /// </summary>
        public bool isKeyDiversificationAlgoPresent() {
            return this.keyDiversificationAlgo_present;
        }
        
        public bool isDiversificationDataPresent() {
            return this.diversificationData_present;
        }
        
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE of four required INTEGERs, tags 0 to 3, with no optional elements. All four are
    /// always encoded, and any left unset go out as 0.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiDesfireReadData", IsSet=false)]
    public class SamCommandCardApiDesfireReadData : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Shared metadata built once for this type when it is first used.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfireReadData));
        
        /// <summary>
        /// Each field is a long mapped from an ASN.1 INTEGER. No range check is made here, so
        /// negative values are accepted and passed to the coder.
        /// </summary>
        private long fileNo_;
        
        private long offset_;
        
        private long dataLength_;
        
        /// <summary>
        /// Carried as a bare number. Nothing in this class limits which values are allowed.
        /// </summary>
        private long mode_;
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="fileNo", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long FileNo {
            get {
                return this.fileNo_;
            }
            set {
                this.fileNo_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="offset", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long Offset {
            get {
                return this.offset_;
            }
            set {
                this.offset_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="dataLength", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public long DataLength {
            get {
                return this.dataLength_;
            }
            set {
                this.dataLength_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="mode", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public long Mode {
            get {
                return this.mode_;
            }
            set {
                this.mode_ = value;
            }
        }
        
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE with a single required OCTET STRING at tag 0.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiDesfireSelectApp", IsSet=false)]
    public class SamCommandCardApiDesfireSelectApp : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata built once for this type when it is first used.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfireSelectApp));
        
        private byte[] aid_;
        
        /// <summary>
        /// Declares an upper bound of 3 octets for the coder, with no lower bound. For example, a
        /// 2-byte array fits the declared size and a 4-byte one exceeds it.
        /// </summary>
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.constraints.ASN1SizeConstraint(Max=3)]
        [org.bn.attributes.ASN1Element(Name="aid", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public byte[] Aid {
            get {
                return this.aid_;
            }
            set {
                // The setter stores the array reference without checking its length or copying it,
                // so later changes to the caller's array show up here.
                this.aid_ = value;
            }
        }
        
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE with four required elements, tags 0 to 3, and an optional BOOLEAN at tag 4.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiDesfireWriteData", IsSet=false)]
    public class SamCommandCardApiDesfireWriteData : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata built once for this type when it is first used.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiDesfireWriteData));
        
        private long fileNo_;
        
        private long offset_;
        
        /// <summary>
        /// Stored by reference, so later changes to the caller's array show up in what gets
        /// encoded.
        /// </summary>
        private byte[] data_;
        
        private long mode_;
        
        /// <summary>
        /// Holds false until assigned. On its own it cannot tell an explicit false from an unset
        /// value.
        /// </summary>
        private bool commit_;
        
        /// <summary>
        /// Tracks whether Commit was assigned, so that an explicit false can be told apart from the
        /// default false. It never resets once set.
        /// </summary>
        private bool commit_present = false;
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="fileNo", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long FileNo {
            get {
                return this.fileNo_;
            }
            set {
                this.fileNo_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="offset", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long Offset {
            get {
                return this.offset_;
            }
            set {
                this.offset_ = value;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="data", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public byte[] Data {
            get {
                return this.data_;
            }
            set {
                this.data_ = value;
            }
        }
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="mode", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public long Mode {
            get {
                return this.mode_;
            }
            set {
                this.mode_ = value;
            }
        }
        
        /// <summary>
        /// Optional BOOLEAN. Whether it is included depends on the present flag, not on its value.
        /// </summary>
        [org.bn.attributes.ASN1Boolean(Name="")]
        [org.bn.attributes.ASN1Element(Name="commit", IsOptional=true, HasTag=true, Tag=4, HasDefaultValue=false)]
        public bool Commit {
            get {
                return this.commit_;
            }
            set {
                this.commit_ = value;
                // Set on every assignment, so writing Commit = false still marks the element
                // present.
                this.commit_present = true;
            }
        }
        
        /// <summary>
        /// True after any assignment to Commit, whatever value was assigned.
        /// </summary>
        public bool isCommitPresent() {
            return this.commit_present;
        }
        
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE with three required elements, tags 0 to 2, and two optional elements, tags 3 and
    /// 4. The optional ones are of the ScAccessRights and ScKeyRole types.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiLoadKey", IsSet=false)]
    public class SamCommandCardApiLoadKey : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata built once for this type when it is first used and shared by every instance.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiLoadKey));
        
        /// <summary>
        /// Required BOOLEAN. Since it defaults to false, an unset value is indistinguishable from
        /// an explicit false.
        /// </summary>
        private bool isPersistentKey_;
        
        private byte[] keyReferenceOID_;
        
        /// <summary>
        /// Stored by reference like the other byte arrays. The setter neither copies the array nor
        /// checks its length.
        /// </summary>
        private byte[] keyValue_;
        
        private ScAccessRights scAccessRights_;
        
        /// <summary>
        /// Raised by the ScAccessRights setter and never cleared. Assigning null still marks the
        /// element present.
        /// </summary>
        private bool scAccessRights_present = false;
        
        private ScKeyRole scKeyRole_;
        
        private bool scKeyRole_present = false;
        
        [org.bn.attributes.ASN1Boolean(Name="")]
        [org.bn.attributes.ASN1Element(Name="isPersistentKey", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public bool IsPersistentKey {
            get {
                return this.isPersistentKey_;
            }
            set {
                this.isPersistentKey_ = value;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyReferenceOID", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public byte[] KeyReferenceOID {
            get {
                return this.keyReferenceOID_;
            }
            set {
                this.keyReferenceOID_ = value;
            }
        }
        
        [org.bn.attributes.ASN1OctetString(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyValue", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public byte[] KeyValue {
            get {
                return this.keyValue_;
            }
            set {
                this.keyValue_ = value;
            }
        }
        
        /// <summary>
        /// Optional element at tag 3. No ASN.1 type attribute sits on it here, so the coder takes
        /// its encoding from the ScAccessRights type itself.
        /// </summary>
        [org.bn.attributes.ASN1Element(Name="scAccessRights", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
        public ScAccessRights ScAccessRights {
            get {
                return this.scAccessRights_;
            }
            set {
                this.scAccessRights_ = value;
                // Marks the element present whatever value is assigned, null included.
                this.scAccessRights_present = true;
            }
        }
        
        /// <summary>
        /// Optional element at tag 4. Like ScAccessRights, its presence depends only on whether the
        /// setter ran.
        /// </summary>
        [org.bn.attributes.ASN1Element(Name="scKeyRole", IsOptional=true, HasTag=true, Tag=4, HasDefaultValue=false)]
        public ScKeyRole ScKeyRole {
            get {
                return this.scKeyRole_;
            }
            set {
                this.scKeyRole_ = value;
                this.scKeyRole_present = true;
            }
        }
        
        /// <summary>
        /// True once ScAccessRights has been assigned, false on a fresh instance.
        /// </summary>
        public bool isScAccessRightsPresent() {
            return this.scAccessRights_present;
        }
        
        public bool isScKeyRolePresent() {
            return this.scKeyRole_present;
        }
        
        /// <summary>
        /// Empty, so both optional elements start absent and IsPersistentKey starts false.
        /// </summary>
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A CHOICE over six card commands, tags 0 to 5. It uses the same select pattern as the other
    /// CHOICE: each select call marks one alternative and clears the other five flags.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Choice(Name="SamCommandCardApiMifare")]
    public class SamCommandCardApiMifare : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata built once for this type when it is first used.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiMifare));
        
        private SamCommandCardApiMifareGetRandom samCommandCardApiMifareGetRandom_;
        
        private bool samCommandCardApiMifareGetRandom_selected;
        
        /// <summary>
        /// Uses the same SamCommandCardApiMifareGetRandom type as the tag 0 alternative. Only the
        /// tag, 1 here against 0, separates the two on the wire.
        /// </summary>
        private SamCommandCardApiMifareGetRandom samCommandCardApiMifareGetEncryptedRandom_;
        
        private bool samCommandCardApiMifareGetEncryptedRandom_selected;
        
        private SamCommandCardApiMifareReadBlock samCommandCardApiMifareReadBlock_;
        
        private bool samCommandCardApiMifareReadBlock_selected;
        
        private SamCommandCardApiMifareMutualAuth samCommandCardApiMifareMutualAuth_;
        
        private bool samCommandCardApiMifareMutualAuth_selected;
        
        /// <summary>
        /// A NULL alternative that carries no data. Selecting it is what counts, and the stored
        /// object only fills the slot.
        /// </summary>
        private org.bn.types.NullObject samCommandCardApiMifareHalt_;
        
        private bool samCommandCardApiMifareHalt_selected;
        
        private SamCommandCardApiMifareWriteBlock samCommandCardApiMifareWriteBlock_;
        
        private bool samCommandCardApiMifareWriteBlock_selected;
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareGetRandom", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public SamCommandCardApiMifareGetRandom SamCommandCardApiMifareGetRandom {
            get {
                return this.samCommandCardApiMifareGetRandom_;
            }
            set {
                selectSamCommandCardApiMifareGetRandom(value);
            }
        }
        
        /// <summary>
        /// Same content type as the tag 0 alternative. Choosing between the two is done by which
        /// select method is called, not by the value passed.
        /// </summary>
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareGetEncryptedRandom", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandCardApiMifareGetRandom SamCommandCardApiMifareGetEncryptedRandom {
            get {
                return this.samCommandCardApiMifareGetEncryptedRandom_;
            }
            set {
                selectSamCommandCardApiMifareGetEncryptedRandom(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareReadBlock", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public SamCommandCardApiMifareReadBlock SamCommandCardApiMifareReadBlock {
            get {
                return this.samCommandCardApiMifareReadBlock_;
            }
            set {
                selectSamCommandCardApiMifareReadBlock(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareMutualAuth", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public SamCommandCardApiMifareMutualAuth SamCommandCardApiMifareMutualAuth {
            get {
                return this.samCommandCardApiMifareMutualAuth_;
            }
            set {
                selectSamCommandCardApiMifareMutualAuth(value);
            }
        }
        
        /// <summary>
        /// ASN1Null tells the coder to write this alternative as an ASN.1 NULL, so only its tag
        /// identifies it.
        /// </summary>
        [org.bn.attributes.ASN1Null(Name="samCommandCardApiMifareHalt")]
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareHalt", IsOptional=false, HasTag=true, Tag=4, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandCardApiMifareHalt {
            get {
                return this.samCommandCardApiMifareHalt_;
            }
            set {
                selectSamCommandCardApiMifareHalt(value);
            }
        }
        
        [org.bn.attributes.ASN1Element(Name="samCommandCardApiMifareWriteBlock", IsOptional=false, HasTag=true, Tag=5, HasDefaultValue=false)]
        public SamCommandCardApiMifareWriteBlock SamCommandCardApiMifareWriteBlock {
            get {
                return this.samCommandCardApiMifareWriteBlock_;
            }
            set {
                selectSamCommandCardApiMifareWriteBlock(value);
            }
        }
        
        public bool isSamCommandCardApiMifareGetRandomSelected() {
            return this.samCommandCardApiMifareGetRandom_selected;
        }
        
        /// <summary>
        /// Marks the tag 0 alternative and clears the other five flags. Values already held in
        /// those slots are left in place.
        /// </summary>
        public void selectSamCommandCardApiMifareGetRandom(SamCommandCardApiMifareGetRandom val) {
            this.samCommandCardApiMifareGetRandom_ = val;
            this.samCommandCardApiMifareGetRandom_selected = true;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = false;
            this.samCommandCardApiMifareReadBlock_selected = false;
            this.samCommandCardApiMifareMutualAuth_selected = false;
            this.samCommandCardApiMifareHalt_selected = false;
            this.samCommandCardApiMifareWriteBlock_selected = false;
        }
        
        public bool isSamCommandCardApiMifareGetEncryptedRandomSelected() {
            return this.samCommandCardApiMifareGetEncryptedRandom_selected;
        }
        
        /// <summary>
        /// Takes the same parameter type as selectSamCommandCardApiMifareGetRandom but fills the
        /// tag 1 slot. Calling the wrong one of these two changes the tag that gets sent.
        /// </summary>
        public void selectSamCommandCardApiMifareGetEncryptedRandom(SamCommandCardApiMifareGetRandom val) {
            this.samCommandCardApiMifareGetEncryptedRandom_ = val;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = true;
            this.samCommandCardApiMifareGetRandom_selected = false;
            this.samCommandCardApiMifareReadBlock_selected = false;
            this.samCommandCardApiMifareMutualAuth_selected = false;
            this.samCommandCardApiMifareHalt_selected = false;
            this.samCommandCardApiMifareWriteBlock_selected = false;
        }
        
        public bool isSamCommandCardApiMifareReadBlockSelected() {
            return this.samCommandCardApiMifareReadBlock_selected;
        }
        
        public void selectSamCommandCardApiMifareReadBlock(SamCommandCardApiMifareReadBlock val) {
            this.samCommandCardApiMifareReadBlock_ = val;
            this.samCommandCardApiMifareReadBlock_selected = true;
            this.samCommandCardApiMifareGetRandom_selected = false;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = false;
            this.samCommandCardApiMifareMutualAuth_selected = false;
            this.samCommandCardApiMifareHalt_selected = false;
            this.samCommandCardApiMifareWriteBlock_selected = false;
        }
        
        public bool isSamCommandCardApiMifareMutualAuthSelected() {
            return this.samCommandCardApiMifareMutualAuth_selected;
        }
        
        public void selectSamCommandCardApiMifareMutualAuth(SamCommandCardApiMifareMutualAuth val) {
            this.samCommandCardApiMifareMutualAuth_ = val;
            this.samCommandCardApiMifareMutualAuth_selected = true;
            this.samCommandCardApiMifareGetRandom_selected = false;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = false;
            this.samCommandCardApiMifareReadBlock_selected = false;
            this.samCommandCardApiMifareHalt_selected = false;
            this.samCommandCardApiMifareWriteBlock_selected = false;
        }
        
        public bool isSamCommandCardApiMifareHaltSelected() {
            return this.samCommandCardApiMifareHalt_selected;
        }
        
        /// <summary>
        /// Convenience overload that supplies a new NullObject, since the NULL alternative needs no
        /// caller data.
        /// </summary>
        public void selectSamCommandCardApiMifareHalt() {
            selectSamCommandCardApiMifareHalt(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Marks Halt as the chosen alternative. The argument is stored as is, even null, because
        /// nothing about the value is encoded for a NULL.
        /// </summary>
        public void selectSamCommandCardApiMifareHalt(org.bn.types.NullObject val) {
            this.samCommandCardApiMifareHalt_ = val;
            this.samCommandCardApiMifareHalt_selected = true;
            this.samCommandCardApiMifareGetRandom_selected = false;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = false;
            this.samCommandCardApiMifareReadBlock_selected = false;
            this.samCommandCardApiMifareMutualAuth_selected = false;
            this.samCommandCardApiMifareWriteBlock_selected = false;
        }
        
        public bool isSamCommandCardApiMifareWriteBlockSelected() {
            return this.samCommandCardApiMifareWriteBlock_selected;
        }
        
        /// <summary>
        /// Marks the tag 5 alternative. A new alternative added here also needs a flag reset in all
        /// six existing select methods.
        /// </summary>
        public void selectSamCommandCardApiMifareWriteBlock(SamCommandCardApiMifareWriteBlock val) {
            this.samCommandCardApiMifareWriteBlock_ = val;
            this.samCommandCardApiMifareWriteBlock_selected = true;
            this.samCommandCardApiMifareGetRandom_selected = false;
            this.samCommandCardApiMifareGetEncryptedRandom_selected = false;
            this.samCommandCardApiMifareReadBlock_selected = false;
            this.samCommandCardApiMifareMutualAuth_selected = false;
            this.samCommandCardApiMifareHalt_selected = false;
        }
        
        /// <summary>
        /// Empty, so a fresh instance has no alternative selected until a select method runs.
        /// </summary>
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
    
    /// <summary>
    /// A SEQUENCE of two required INTEGERs at tags 0 and 1. The Mifare CHOICE uses it for both of
    /// its random alternatives.
    /// </summary>
    [org.bn.attributes.ASN1PreparedElement()]
    [org.bn.attributes.ASN1Sequence(Name="SamCommandCardApiMifareGetRandom", IsSet=false)]
    public class SamCommandCardApiMifareGetRandom : org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Metadata built once for this type when it is first used and shared by every instance.
        /// </summary>
        private static org.bn.coders.IASN1PreparedElementData preparedData = org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiMifareGetRandom));
        
        /// <summary>
        /// 64-bit INTEGER with no range check in this class. The value is 0 until assigned and is
        /// always encoded.
        /// </summary>
        private long blockIndex_;
        
        private long keyType_;
        
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="blockIndex", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public long BlockIndex {
            get {
                return this.blockIndex_;
            }
            set {
                this.blockIndex_ = value;
            }
        }
        
        /// <summary>
        /// Carried as a bare long. The meaning of each key type value lies outside this class.
        /// </summary>
        [org.bn.attributes.ASN1Integer(Name="")]
        [org.bn.attributes.ASN1Element(Name="keyType", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public long KeyType {
            get {
                return this.keyType_;
            }
            set {
                this.keyType_ = value;
            }
        }
        
        /// <summary>
        /// Empty, so both fields stay 0 unless assigned.
        /// </summary>
        public void initWithDefaults() {
        }
        
        public org.bn.coders.IASN1PreparedElementData PreparedData {
            get {
                return preparedData;
            }
        }
    }
}
