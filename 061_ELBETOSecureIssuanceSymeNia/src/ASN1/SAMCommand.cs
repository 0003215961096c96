/*
 * Models one SAM command as an ASN.1 CHOICE for the org.bn coders, with eighteen context-tagged
 * alternatives: some carry a structured payload, some an octet string and some an ASN.1 NULL
 * marker. Each alternative has a value field and a selection flag. Its property setter and its
 * select method store the value, raise that flag and lower the flags of the other seventeen, so at
 * most one flag is true when only these methods change state. The is...Selected methods report
 * which alternative is current, and the static PreparedData gives the coder the metadata built
 * from this class's attributes.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <remarks>
    /// asn1 ChoiceElement SAMCommand
    /// </remarks>
    [ASN1PreparedElement]
    [ASN1Choice(Name="SAMCommand")]
    public class SAMCommand : IASN1PreparedElement
    {
        /// <summary>
        /// Payload of the tag-1 alternative. Like every value field here, it keeps its content
        /// after another alternative is selected, because the select methods only lower flags.
        /// </summary>
        private SamCommandGetContentElement samCommandGetContentElement_;
        /// <summary>
        /// True only while tag 1 is the current alternative. Every select method apart from
        /// selectSamCommandGetContentElement sets it to false.
        /// </summary>
        private bool samCommandGetContentElement_selected;
        /// <summary>
        /// Context tag 1 is what separates this alternative on the wire from
        /// samCommandGetContentElement2. That alternative has the same payload type but tag 30.
        /// </summary>
        [ASN1Element(Name="samCommandGetContentElement", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandGetContentElement SamCommandGetContentElement {
            // Returns the stored field even when another alternative is selected, so check
            // isSamCommandGetContentElementSelected first; on a fresh instance this is null.
            get {
                return samCommandGetContentElement_;
            }
            // Assigning the property switches the whole choice to this alternative. Assigning null
            // still marks it as selected, with a null payload.
            set {
                selectSamCommandGetContentElement(value);
            }
        }
        
        /// <summary>
        /// Holds the NullObject for the tag-2 alternative; a NULL alternative carries no data, so
        /// only the selection flag gives it meaning.
        /// </summary>
        private org.bn.types.NullObject samCommandGetVersionInfo_;
        private bool samCommandGetVersionInfo_selected;
        /// <summary>
        /// ASN1Null tells the coder to treat this alternative as the ASN.1 NULL type rather than as
        /// an ordinary object.
        /// </summary>
        [ASN1Null(Name="samCommandGetVersionInfo")]
        [ASN1Element(Name="samCommandGetVersionInfo", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandGetVersionInfo {
            get {
                return samCommandGetVersionInfo_;
            }
            set {
                selectSamCommandGetVersionInfo(value);
            }
        }

        /// <summary>
        /// Payload for tag 5. The tag numbers in this choice are not consecutive, and each one has
        /// to stay as declared to match the encoded form.
        /// </summary>
        private SamCommandProcessCardApi samCommandProcessCardApi_;
        private bool samCommandProcessCardApi_selected;
        [ASN1Element(Name="samCommandProcessCardApi", IsOptional=false, HasTag=true, Tag=5, HasDefaultValue=false)]
        public SamCommandProcessCardApi SamCommandProcessCardApi {
            get {
                return samCommandProcessCardApi_;
            }
            set {
                selectSamCommandProcessCardApi(value);
            }
        }

        /// <summary>
        /// NullObject for tag 11. Select it through selectSamCommandRestoreInternalStore() with no
        /// argument to get a fresh NullObject.
        /// </summary>
        private org.bn.types.NullObject samCommandRestoreInternalStore_;
        private bool samCommandRestoreInternalStore_selected;
        [ASN1Null(Name="samCommandRestoreInternalStore")]
        [ASN1Element(Name="samCommandRestoreInternalStore", IsOptional=false, HasTag=true, Tag=11, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandRestoreInternalStore {
            get {
                return samCommandRestoreInternalStore_;
            }
            set {
                selectSamCommandRestoreInternalStore(value);
            }
        }

        /// <summary>
        /// Structured payload for tag 13. The getter returns whatever was last stored, whichever
        /// alternative is current.
        /// </summary>
        private SamCommandSetDetectedCardInfo samCommandSetDetectedCardInfo_;
        private bool samCommandSetDetectedCardInfo_selected;
        [ASN1Element(Name="samCommandSetDetectedCardInfo", IsOptional=false, HasTag=true, Tag=13, HasDefaultValue=false)]
        public SamCommandSetDetectedCardInfo SamCommandSetDetectedCardInfo {
            get {
                return samCommandSetDetectedCardInfo_;
            }
            set {
                selectSamCommandSetDetectedCardInfo(value);
            }
        }

        /// <summary>
        /// Payload for tag 15. It follows the same field-plus-flag pattern as every other
        /// alternative in this choice.
        /// </summary>
        private SamCommandSecureChannelInitAuth samCommandSecureChannelInitAuth_;
        private bool samCommandSecureChannelInitAuth_selected;
        [ASN1Element(Name="samCommandSecureChannelInitAuth", IsOptional=false, HasTag=true, Tag=15, HasDefaultValue=false)]
        public SamCommandSecureChannelInitAuth SamCommandSecureChannelInitAuth {
            get {
                return samCommandSecureChannelInitAuth_;
            }
            set {
                selectSamCommandSecureChannelInitAuth(value);
            }
        }
        
        /// <summary>
        /// Payload for tag 16. Selecting it lowers the tag-15 flag, so only one of the two
        /// secure-channel authentication steps can be current.
        /// </summary>
        private SamCommandSecureChannelContinueAuth samCommandSecureChannelContinueAuth_;
        private bool samCommandSecureChannelContinueAuth_selected;
        [ASN1Element(Name="samCommandSecureChannelContinueAuth", IsOptional=false, HasTag=true, Tag=16, HasDefaultValue=false)]
        public SamCommandSecureChannelContinueAuth SamCommandSecureChannelContinueAuth {
            get {
                return samCommandSecureChannelContinueAuth_;
            }
            set {
                selectSamCommandSecureChannelContinueAuth(value);
            }
        }

        /// <summary>
        /// NullObject for tag 17. Like the other NULL alternatives, it has a parameterless select
        /// overload.
        /// </summary>
        private org.bn.types.NullObject samCommandSecureChannelTerminate_;
        private bool samCommandSecureChannelTerminate_selected;
        [ASN1Null(Name="samCommandSecureChannelTerminate")]
        [ASN1Element(Name="samCommandSecureChannelTerminate", IsOptional=false, HasTag=true, Tag=17, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandSecureChannelTerminate {
            get {
                return samCommandSecureChannelTerminate_;
            }
            set {
                selectSamCommandSecureChannelTerminate(value);
            }
        }

        /// <summary>
        /// NullObject for tag 18. Only samCommandTrackCard_selected decides whether it is encoded
        /// as the chosen alternative.
        /// </summary>
        private org.bn.types.NullObject samCommandTrackCard_;
        private bool samCommandTrackCard_selected;
        [ASN1Null(Name="samCommandTrackCard")]
        [ASN1Element(Name="samCommandTrackCard", IsOptional=false, HasTag=true, Tag=18, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandTrackCard {
            get {
                return samCommandTrackCard_;
            }
            set {
                selectSamCommandTrackCard(value);
            }
        }
        
        /// <summary>
        /// Raw octets for tag 20, kept as the caller's byte array. The select method stores the
        /// reference it is given.
        /// </summary>
        private byte[] samCommandProcessSNMPMessage_;
        private bool samCommandProcessSNMPMessage_selected;
        /// <summary>
        /// Marks the payload as an ASN.1 OCTET STRING, so the coder writes the byte array's
        /// contents as the alternative's value.
        /// </summary>
        [ASN1OctetString(Name="")]
        [ASN1Element(Name="samCommandProcessSNMPMessage", IsOptional=false, HasTag=true, Tag=20, HasDefaultValue=false)]
        public byte[] SamCommandProcessSNMPMessage {
            get {
                return samCommandProcessSNMPMessage_;
            }
            set {
                selectSamCommandProcessSNMPMessage(value);
            }
        }

        /// <summary>
        /// NullObject for tag 21. It is set through selectSamCommandBackupInternalStore or the
        /// matching property setter.
        /// </summary>
        private org.bn.types.NullObject samCommandBackupInternalStore_;
        private bool samCommandBackupInternalStore_selected;
        [ASN1Null(Name="samCommandBackupInternalStore")]
        [ASN1Element(Name="samCommandBackupInternalStore", IsOptional=false, HasTag=true, Tag=21, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandBackupInternalStore {
            get {
                return samCommandBackupInternalStore_;
            }
            set {
                selectSamCommandBackupInternalStore(value);
            }
        }

        /// <summary>
        /// NullObject for tag 22. Reading the property without checking the flag can return a stale
        /// or null object.
        /// </summary>
        private org.bn.types.NullObject samCommandGetSerialNumber_;
        private bool samCommandGetSerialNumber_selected;
        [ASN1Null(Name="samCommandGetSerialNumber")]
        [ASN1Element(Name="samCommandGetSerialNumber", IsOptional=false, HasTag=true, Tag=22, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandGetSerialNumber {
            get {
                return samCommandGetSerialNumber_;
            }
            set {
                selectSamCommandGetSerialNumber(value);
            }
        }
        
        /// <summary>
        /// Payload for tag 23 is an HFScanParameters value, not a type named after the command, so
        /// assigning it is how this alternative is chosen.
        /// </summary>
        private HFScanParameters samCommandPerformAnticollision_;
        private bool samCommandPerformAnticollision_selected;
        [ASN1Element(Name="samCommandPerformAnticollision", IsOptional=false, HasTag=true, Tag=23, HasDefaultValue=false)]
        public HFScanParameters SamCommandPerformAnticollision {
            get {
                return samCommandPerformAnticollision_;
            }
            set {
                selectSamCommandPerformAnticollision(value);
            }
        }
        
        /// <summary>
        /// NullObject for tag 26. The value carries no content; selecting the alternative is the
        /// whole message.
        /// </summary>
        private org.bn.types.NullObject samCommandProcessConfigCard_;
        private bool samCommandProcessConfigCard_selected;
        [ASN1Null(Name="samCommandProcessConfigCard")]
        [ASN1Element(Name="samCommandProcessConfigCard", IsOptional=false, HasTag=true, Tag=26, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandProcessConfigCard {
            get {
                return samCommandProcessConfigCard_;
            }
            set {
                selectSamCommandProcessConfigCard(value);
            }
        }

        /// <summary>
        /// NullObject for tag 27, held and switched the same way as the tag-26 alternative.
        /// </summary>
        private org.bn.types.NullObject samCommandProcessFirmwareCard_;
        private bool samCommandProcessFirmwareCard_selected;
        [ASN1Null(Name="samCommandProcessFirmwareCard")]
        [ASN1Element(Name="samCommandProcessFirmwareCard", IsOptional=false, HasTag=true, Tag=27, HasDefaultValue=false)]
        public org.bn.types.NullObject SamCommandProcessFirmwareCard {
            get {
                return samCommandProcessFirmwareCard_;
            }
            set {
                selectSamCommandProcessFirmwareCard(value);
            }
        }
        
        /// <summary>
        /// Octet payload for tag 28. It sits beside its flag like the other byte-array alternative.
        /// </summary>
        private byte[] samCommandGetRandomNumber_;
        private bool samCommandGetRandomNumber_selected;
        /// <summary>
        /// Together with ASN1SizeConstraint(Max=2), this declares an OCTET STRING of at most two
        /// octets for the coder's constraint handling; for example, a three-byte array exceeds that
        /// declared size.
        /// </summary>
        [ASN1OctetString(Name="")]
        [ASN1SizeConstraint(Max=2)]
        [ASN1Element(Name="samCommandGetRandomNumber", IsOptional=false, HasTag=true, Tag=28, HasDefaultValue=false)]
        public byte[] SamCommandGetRandomNumber {
            get {
                return samCommandGetRandomNumber_;
            }
            set {
                selectSamCommandGetRandomNumber(value);
            }
        }

        /// <summary>
        /// Payload for tag 29. It is independent of the two GetContentElement fields even though
        /// the names are similar.
        /// </summary>
        private SamCommandSetContentElement samCommandSetContentElement_;
        private bool samCommandSetContentElement_selected;
        [ASN1Element(Name="samCommandSetContentElement", IsOptional=false, HasTag=true, Tag=29, HasDefaultValue=false)]
        public SamCommandSetContentElement SamCommandSetContentElement {
            get {
                return samCommandSetContentElement_;
            }
            set {
                selectSamCommandSetContentElement(value);
            }
        }
        
        /// <summary>
        /// Second field of type SamCommandGetContentElement, held separately from the tag-1 field.
        /// Selecting either one lowers the other's flag.
        /// </summary>
        private SamCommandGetContentElement samCommandGetContentElement2_;
        private bool samCommandGetContentElement2_selected;
        [ASN1Element(Name="samCommandGetContentElement2", IsOptional=false, HasTag=true, Tag=30, HasDefaultValue=false)]
        public SamCommandGetContentElement SamCommandGetContentElement2 {
            get {
                return samCommandGetContentElement2_;
            }
            set {
                selectSamCommandGetContentElement2(value);
            }
        }
             
        /// <summary>
        /// Selection test for tag 1. It is the reliable way to tell which alternative a decoded or
        /// built command holds.
        /// </summary>
        public bool isSamCommandGetContentElementSelected ()
        {
            return this.samCommandGetContentElement_selected;
        }
        
        /// <summary>
        /// Stores val, then raises this flag and lowers all seventeen others. The property setter
        /// routes here, so both paths leave the same state.
        /// </summary>
        public void selectSamCommandGetContentElement (SamCommandGetContentElement val)
        {
            this.samCommandGetContentElement_ = val;
            // Setting this flag first and then clearing the rest ensures that exactly this
            // alternative is marked, whatever was selected before.
            this.samCommandGetContentElement_selected = true;
            
            // The other alternatives' value fields are left untouched here; only their flags drop.
            // If a new alternative is added, its flag must be cleared in this list and in every
            // other select method.
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether the NULL alternative with tag 2 is current.
        /// </summary>
        public bool isSamCommandGetVersionInfoSelected ()
        {
            return this.samCommandGetVersionInfo_selected;
        }
        
        
        /// <summary>
        /// Convenience overload for a NULL alternative: it creates a new NullObject and delegates
        /// to the overload that does the flag bookkeeping.
        /// </summary>
        public void selectSamCommandGetVersionInfo ()
        {
            this.selectSamCommandGetVersionInfo(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Same flag pattern as the other select methods. The NullObject itself has no content; the
        /// raised flag is what the coder acts on.
        /// </summary>
        public void selectSamCommandGetVersionInfo (org.bn.types.NullObject val)
        {
            this.samCommandGetVersionInfo_ = val;
            this.samCommandGetVersionInfo_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Selection test for tag 5. It returns false on a freshly constructed instance, as every
        /// flag does.
        /// </summary>
        public bool isSamCommandProcessCardApiSelected ()
        {
            return this.samCommandProcessCardApi_selected;
        }
        
        /// <summary>
        /// Stores the card API payload for tag 5 and makes it the only alternative whose flag is
        /// true.
        /// </summary>
        public void selectSamCommandProcessCardApi (SamCommandProcessCardApi val)
        {
            this.samCommandProcessCardApi_ = val;
            this.samCommandProcessCardApi_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether tag 11 is current. A false result does not mean
        /// samCommandRestoreInternalStore_ is null.
        /// </summary>
        public bool isSamCommandRestoreInternalStoreSelected ()
        {
            return this.samCommandRestoreInternalStore_selected;
        }
        
        
        /// <summary>
        /// Creates the NullObject so callers can select tag 11 without building one themselves.
        /// </summary>
        public void selectSamCommandRestoreInternalStore ()
        {
            this.selectSamCommandRestoreInternalStore(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Records the NullObject and clears the seventeen other flags, the same as every select
        /// method in this class.
        /// </summary>
        public void selectSamCommandRestoreInternalStore (org.bn.types.NullObject val)
        {
            this.samCommandRestoreInternalStore_ = val;
            this.samCommandRestoreInternalStore_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Selection test for tag 13.
        /// </summary>
        public bool isSamCommandSetDetectedCardInfoSelected ()
        {
            return this.samCommandSetDetectedCardInfo_selected;
        }
        
        /// <summary>
        /// Makes tag 13 current. Passing null still selects it, leaving a null payload for the
        /// coder to handle.
        /// </summary>
        public void selectSamCommandSetDetectedCardInfo (SamCommandSetDetectedCardInfo val)
        {
            this.samCommandSetDetectedCardInfo_ = val;
            this.samCommandSetDetectedCardInfo_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Selection test for tag 15.
        /// </summary>
        public bool isSamCommandSecureChannelInitAuthSelected ()
        {
            return this.samCommandSecureChannelInitAuth_selected;
        }
        
        /// <summary>
        /// Stores the tag-15 payload and lowers every other flag, including the tag-16 flag for the
        /// continuing authentication step.
        /// </summary>
        public void selectSamCommandSecureChannelInitAuth (SamCommandSecureChannelInitAuth val)
        {
            this.samCommandSecureChannelInitAuth_ = val;
            this.samCommandSecureChannelInitAuth_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Selection test for tag 16.
        /// </summary>
        public bool isSamCommandSecureChannelContinueAuthSelected ()
        {
            return this.samCommandSecureChannelContinueAuth_selected;
        }
        
        /// <summary>
        /// Makes tag 16 current. The tag-15 field keeps its old value but is no longer marked
        /// selected.
        /// </summary>
        public void selectSamCommandSecureChannelContinueAuth (SamCommandSecureChannelContinueAuth val)
        {
            this.samCommandSecureChannelContinueAuth_ = val;
            this.samCommandSecureChannelContinueAuth_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether tag 17 is current.
        /// </summary>
        public bool isSamCommandSecureChannelTerminateSelected ()
        {
            return this.samCommandSecureChannelTerminate_selected;
        }
        
        
        /// <summary>
        /// Parameterless form: it builds a NullObject and hands it to the two-step select below.
        /// </summary>
        public void selectSamCommandSecureChannelTerminate ()
        {
            this.selectSamCommandSecureChannelTerminate(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Stores the NullObject for tag 17 and lowers the other flags, so this NULL marker becomes
        /// the message's only content.
        /// </summary>
        public void selectSamCommandSecureChannelTerminate (org.bn.types.NullObject val)
        {
            this.samCommandSecureChannelTerminate_ = val;
            this.samCommandSecureChannelTerminate_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 18 is current.
        /// </summary>
        public bool isSamCommandTrackCardSelected ()
        {
            return this.samCommandTrackCard_selected;
        }
        
        
        /// <summary>
        /// Builds the NullObject for tag 18 and delegates to the overload that updates the flags.
        /// </summary>
        public void selectSamCommandTrackCard ()
        {
            this.selectSamCommandTrackCard(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Selects tag 18. Its value carries nothing, so selecting it is the entire effect.
        /// </summary>
        public void selectSamCommandTrackCard (org.bn.types.NullObject val)
        {
            this.samCommandTrackCard_ = val;
            this.samCommandTrackCard_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 20 is current.
        /// </summary>
        public bool isSamCommandProcessSNMPMessageSelected ()
        {
            return this.samCommandProcessSNMPMessage_selected;
        }
        
        /// <summary>
        /// Stores the byte array by reference, so later changes to the caller's array show up in
        /// what is encoded. It then makes tag 20 the only flag that is raised.
        /// </summary>
        public void selectSamCommandProcessSNMPMessage (byte[] val)
        {
            this.samCommandProcessSNMPMessage_ = val;
            this.samCommandProcessSNMPMessage_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether tag 21 is current.
        /// </summary>
        public bool isSamCommandBackupInternalStoreSelected ()
        {
            return this.samCommandBackupInternalStore_selected;
        }
        
        
        /// <summary>
        /// Creates the NullObject for tag 21 and passes it on.
        /// </summary>
        public void selectSamCommandBackupInternalStore ()
        {
            this.selectSamCommandBackupInternalStore(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Selects tag 21 with the usual store, raise and clear-others sequence.
        /// </summary>
        public void selectSamCommandBackupInternalStore (org.bn.types.NullObject val)
        {
            this.samCommandBackupInternalStore_ = val;
            this.samCommandBackupInternalStore_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 22 is current.
        /// </summary>
        public bool isSamCommandGetSerialNumberSelected ()
        {
            return this.samCommandGetSerialNumber_selected;
        }
        
        
        /// <summary>
        /// Creates the NullObject for tag 22 and passes it on.
        /// </summary>
        public void selectSamCommandGetSerialNumber ()
        {
            this.selectSamCommandGetSerialNumber(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Selects tag 22, so the message holds only this NULL marker.
        /// </summary>
        public void selectSamCommandGetSerialNumber (org.bn.types.NullObject val)
        {
            this.samCommandGetSerialNumber_ = val;
            this.samCommandGetSerialNumber_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 23 is current.
        /// </summary>
        public bool isSamCommandPerformAnticollisionSelected ()
        {
            return this.samCommandPerformAnticollision_selected;
        }
        
        /// <summary>
        /// Stores the HFScanParameters value as the tag-23 payload and lowers every other flag.
        /// </summary>
        public void selectSamCommandPerformAnticollision (HFScanParameters val)
        {
            this.samCommandPerformAnticollision_ = val;
            this.samCommandPerformAnticollision_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether tag 26 is current.
        /// </summary>
        public bool isSamCommandProcessConfigCardSelected ()
        {
            return this.samCommandProcessConfigCard_selected;
        }
        
        
        /// <summary>
        /// Creates the NullObject for tag 26 and delegates to the select overload below.
        /// </summary>
        public void selectSamCommandProcessConfigCard ()
        {
            this.selectSamCommandProcessConfigCard(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Selects tag 26. The store, raise and clear-others order matches the other select
        /// methods.
        /// </summary>
        public void selectSamCommandProcessConfigCard (org.bn.types.NullObject val)
        {
            this.samCommandProcessConfigCard_ = val;
            this.samCommandProcessConfigCard_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 27 is current.
        /// </summary>
        public bool isSamCommandProcessFirmwareCardSelected ()
        {
            return this.samCommandProcessFirmwareCard_selected;
        }
        
        
        /// <summary>
        /// Creates the NullObject for tag 27 and delegates to the select overload below.
        /// </summary>
        public void selectSamCommandProcessFirmwareCard ()
        {
            this.selectSamCommandProcessFirmwareCard(new org.bn.types.NullObject());
        }
        
        /// <summary>
        /// Selects tag 27 and lowers the tag-26 flag along with the rest.
        /// </summary>
        public void selectSamCommandProcessFirmwareCard (org.bn.types.NullObject val)
        {
            this.samCommandProcessFirmwareCard_ = val;
            this.samCommandProcessFirmwareCard_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }        
        /// <summary>
        /// Reports whether tag 28 is current.
        /// </summary>
        public bool isSamCommandGetRandomNumberSelected ()
        {
            return this.samCommandGetRandomNumber_selected;
        }
        
        /// <summary>
        /// Stores the byte array without checking its length here. Any check against the declared
        /// two-octet maximum is left to the coder's constraint handling.
        /// </summary>
        public void selectSamCommandGetRandomNumber (byte[] val)
        {
            this.samCommandGetRandomNumber_ = val;
            this.samCommandGetRandomNumber_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandSetContentElement_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Reports whether tag 29 is current.
        /// </summary>
        public bool isSamCommandSetContentElementSelected ()
        {
            return this.samCommandSetContentElement_selected;
        }
        
        /// <summary>
        /// Makes tag 29 current and lowers both GetContentElement flags with the rest.
        /// </summary>
        public void selectSamCommandSetContentElement (SamCommandSetContentElement val)
        {
            this.samCommandSetContentElement_ = val;
            this.samCommandSetContentElement_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandGetContentElement2_selected = false;
        }
        /// <summary>
        /// Selection test for tag 30, kept apart from the tag-1 test even though the payload type
        /// is the same.
        /// </summary>
        public bool isSamCommandGetContentElement2Selected ()
        {
            return this.samCommandGetContentElement2_selected;
        }
        
        /// <summary>
        /// Stores val under tag 30 and lowers the tag-1 flag. This is the only way to choose
        /// between the two alternatives that share SamCommandGetContentElement as their type.
        /// </summary>
        public void selectSamCommandGetContentElement2 (SamCommandGetContentElement val)
        {
            this.samCommandGetContentElement2_ = val;
            this.samCommandGetContentElement2_selected = true;
            
            this.samCommandGetContentElement_selected = false;
            this.samCommandGetVersionInfo_selected = false;
            this.samCommandProcessCardApi_selected = false;
            this.samCommandRestoreInternalStore_selected = false;
            this.samCommandSetDetectedCardInfo_selected = false;
            this.samCommandSecureChannelInitAuth_selected = false;
            this.samCommandSecureChannelContinueAuth_selected = false;
            this.samCommandSecureChannelTerminate_selected = false;
            this.samCommandTrackCard_selected = false;
            this.samCommandProcessSNMPMessage_selected = false;
            this.samCommandBackupInternalStore_selected = false;
            this.samCommandGetSerialNumber_selected = false;
            this.samCommandPerformAnticollision_selected = false;
            this.samCommandProcessConfigCard_selected = false;
            this.samCommandProcessFirmwareCard_selected = false;
            this.samCommandGetRandomNumber_selected = false;
            this.samCommandSetContentElement_selected = false;
        }
        /// <summary>
        /// Part of IASN1PreparedElement. The body is empty, so it leaves every flag false and every
        /// field unchanged.
        /// </summary>
        public void initWithDefaults()
        {
        }

        /// <summary>
        /// Built once per type when the class is initialized, from this class's ASN.1 attributes,
        /// and shared by every instance.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SAMCommand));
        /// <summary>
        /// Returns the shared prepared metadata so the coder can use it instead of reading the
        /// attributes again on each call.
        /// </summary>
        public IASN1PreparedElementData PreparedData
        {
           // Always returns the same static object, whichever alternative this instance holds.
           get { return preparedData; }
        }
    }
}
