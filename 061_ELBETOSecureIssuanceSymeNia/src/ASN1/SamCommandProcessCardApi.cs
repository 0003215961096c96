/*
 * Models a card-API command as an ASN.1 CHOICE among seven alternatives: Picopass, Mifare,
 * DESFire, PC/SC contactless, transmit TCL, load key and SEOS, tagged 0 to 6. Each alternative has
 * a stored value and a selected flag. Every property setter forwards to its select method, which
 * stores the value, sets its own flag and clears the other six. A new object has no alternative
 * selected, and getters return whatever was last stored, so check isXSelected before reading a
 * value.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1 {
    using org.bn;
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn.coders;
    using org.bn.types;

    [org.bn.attributes.ASN1PreparedElement]
    [org.bn.attributes.ASN1Choice(Name="SamCommandProcessCardApi")]
    public class SamCommandProcessCardApi : IASN1PreparedElement {

        /// <summary>
        /// Static prepared metadata, built once for the type and returned by PreparedData for every
        /// instance.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandProcessCardApi));

        /// <summary>
        /// Selecting another alternative never resets this or any other value field; only the
        /// _selected flags say which alternative is current.
        /// </summary>
        private SamCommandCardApiPicopass samCommandCardApiPicopass_;

        bool samCommandCardApiPicopass_selected = false;

        private SamCommandCardApiMifare samCommandCardApiMifare_;

        bool samCommandCardApiMifare_selected = false;

        private SamCommandCardApiDesfire samCommandCardApiDesfire_;

        bool samCommandCardApiDesfire_selected = false;

        private SamCommandCardApiPcscContactless samCommandCardApiPcscContactless_;

        bool samCommandCardApiPcscContactless_selected = false;

        private SamCommandCardApiTransmitTcl samCommandCardApiTransmitTcl_;

        bool samCommandCardApiTransmitTcl_selected = false;

        private SamCommandCardApiLoadKey samCommandCardApiLoadKey_;

        bool samCommandCardApiLoadKey_selected = false;

        private SamCommandCardApiSEos samCommandCardApiSEos_;

        bool samCommandCardApiSEos_selected = false;

        /// <summary>
        /// IsOptional is false for every alternative because a CHOICE encodes exactly one of them;
        /// the distinct tags 0 to 6 let a decoder tell which one was sent.
        /// </summary>
        [ASN1Element(Name="samCommandCardApiPicopass", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public SamCommandCardApiPicopass SamCommandCardApiPicopass
        {
            get {
                return this.samCommandCardApiPicopass_;
            }
            set {
                // Goes through selectSamCommandCardApiPicopass, so property assignment and a
                // direct select call behave the same, and the other flags are cleared either way.
                this.selectSamCommandCardApiPicopass(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiMifare", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandCardApiMifare SamCommandCardApiMifare
        {
            get {
                return this.samCommandCardApiMifare_;
            }
            set {
                this.selectSamCommandCardApiMifare(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiDesfire", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public SamCommandCardApiDesfire SamCommandCardApiDesfire
        {
            get {
                return this.samCommandCardApiDesfire_;
            }
            set {
                this.selectSamCommandCardApiDesfire(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiPcscContactless", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public SamCommandCardApiPcscContactless SamCommandCardApiPcscContactless
        {
            get {
                return this.samCommandCardApiPcscContactless_;
            }
            set {
                this.selectSamCommandCardApiPcscContactless(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiTransmitTcl", IsOptional=false, HasTag=true, Tag=4, HasDefaultValue=false)]
        public SamCommandCardApiTransmitTcl SamCommandCardApiTransmitTcl
        {
            get {
                return this.samCommandCardApiTransmitTcl_;
            }
            set {
                this.selectSamCommandCardApiTransmitTcl(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiLoadKey", IsOptional=false, HasTag=true, Tag=5, HasDefaultValue=false)]
        public SamCommandCardApiLoadKey SamCommandCardApiLoadKey
        {
            get {
                return this.samCommandCardApiLoadKey_;
            }
            set {
                this.selectSamCommandCardApiLoadKey(value);
            }
        }

        [ASN1Element(Name="samCommandCardApiSEos", IsOptional=false, HasTag=true, Tag=6, HasDefaultValue=false)]
        public SamCommandCardApiSEos SamCommandCardApiSEos
        {
            get {
                return this.samCommandCardApiSEos_;
            }
            set {
                this.selectSamCommandCardApiSEos(value);
            }
        }

        /// <summary>
        /// Reads only the flag, so a true result paired with a null value is possible when null was
        /// selected.
        /// </summary>
        public bool isSamCommandCardApiPicopassSelected() {
            return this.samCommandCardApiPicopass_selected;
        }

        /// <summary>
        /// Worked case: call selectSamCommandCardApiMifare(m) and then
        /// selectSamCommandCardApiPicopass(p). Afterward isSamCommandCardApiPicopassSelected is
        /// true and isSamCommandCardApiMifareSelected is false, yet SamCommandCardApiMifare still
        /// returns m.
        /// </summary>
        public void selectSamCommandCardApiPicopass(SamCommandCardApiPicopass val) {
            this.samCommandCardApiPicopass_ = val;
            // Sets its own flag and then clears the six others, so afterward at most one flag is
            // true.
            this.samCommandCardApiPicopass_selected = true;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiMifareSelected() {
            return this.samCommandCardApiMifare_selected;
        }

        /// <summary>
        /// Follows the same pattern as the Picopass case: it stores val, marks Mifare and clears
        /// the six other flags; a null val still counts as selected.
        /// </summary>
        public void selectSamCommandCardApiMifare(SamCommandCardApiMifare val) {
            this.samCommandCardApiMifare_ = val;
            this.samCommandCardApiMifare_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiDesfireSelected() {
            return this.samCommandCardApiDesfire_selected;
        }

        /// <summary>
        /// Stores val as the DESFire alternative and clears the other six flags; the previously
        /// selected value object stays in its own field.
        /// </summary>
        public void selectSamCommandCardApiDesfire(SamCommandCardApiDesfire val) {
            this.samCommandCardApiDesfire_ = val;
            this.samCommandCardApiDesfire_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiPcscContactlessSelected() {
            return this.samCommandCardApiPcscContactless_selected;
        }

        /// <summary>
        /// Selects the PC/SC contactless alternative; like every select method here, it makes no
        /// check on val.
        /// </summary>
        public void selectSamCommandCardApiPcscContactless(SamCommandCardApiPcscContactless val) {
            this.samCommandCardApiPcscContactless_ = val;
            this.samCommandCardApiPcscContactless_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiTransmitTclSelected() {
            return this.samCommandCardApiTransmitTcl_selected;
        }

        /// <summary>
        /// Selects transmit TCL, whose payload is a SamCommandCardApiTransmitTcl carrying its own
        /// optional data and chaining flag.
        /// </summary>
        public void selectSamCommandCardApiTransmitTcl(SamCommandCardApiTransmitTcl val) {
            this.samCommandCardApiTransmitTcl_ = val;
            this.samCommandCardApiTransmitTcl_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiLoadKeySelected() {
            return this.samCommandCardApiLoadKey_selected;
        }

        /// <summary>
        /// Selects load key and clears the other six flags, leaving their stored values untouched.
        /// </summary>
        public void selectSamCommandCardApiLoadKey(SamCommandCardApiLoadKey val) {
            this.samCommandCardApiLoadKey_ = val;
            this.samCommandCardApiLoadKey_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiSEos_selected = false;
        }

        public bool isSamCommandCardApiSEosSelected() {
            return this.samCommandCardApiSEos_selected;
        }

        /// <summary>
        /// Selects SEOS, the alternative at tag 6, and clears the six other flags.
        /// </summary>
        public void selectSamCommandCardApiSEos(SamCommandCardApiSEos val) {
            this.samCommandCardApiSEos_ = val;
            this.samCommandCardApiSEos_selected = true;
            this.samCommandCardApiPicopass_selected = false;
            this.samCommandCardApiMifare_selected = false;
            this.samCommandCardApiDesfire_selected = false;
            this.samCommandCardApiPcscContactless_selected = false;
            this.samCommandCardApiTransmitTcl_selected = false;
            this.samCommandCardApiLoadKey_selected = false;
        }

        /// <summary>
        /// Empty because no alternative is chosen by default; none is selected until a select
        /// method or property setter runs.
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
