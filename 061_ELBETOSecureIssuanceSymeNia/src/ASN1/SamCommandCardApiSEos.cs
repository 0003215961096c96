/*
 * Models a SEOS card command as an ASN.1 CHOICE among five alternatives: select, authenticate, get
 * data, put data and application management request, tagged 0 to 4. Every property setter calls
 * the matching select method. That method stores the value, sets its own selected flag and clears
 * the other four, so after any select exactly one alternative is selected; before the first
 * select, none is. Earlier values are not cleared when another alternative is chosen, so callers
 * should check the is...Selected methods rather than test getters for null.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Choice(Name="SamCommandCardApiSEos")]
    public class SamCommandCardApiSEos : IASN1PreparedElement
    {
        
        /// <summary>
        /// Each alternative keeps a value field and a _selected flag. The value can outlive its
        /// selection.
        /// </summary>
        private SamCommandCardApiSEosSelect samCommandCardApiSEosSelect_;
        
        /// <summary>
        /// Set only by selectSamCommandCardApiSEosSelect and cleared by each of the other four
        /// select methods.
        /// </summary>
        private bool samCommandCardApiSEosSelect_selected = false;
        
        private SamCommandCardApiSEosAuthenticate samCommandCardApiSEosAuthenticate_;
        
        private bool samCommandCardApiSEosAuthenticate_selected = false;
        
        private SamCommandCardApiSEosGetData samCommandCardApiSEosGetData_;
        
        private bool samCommandCardApiSEosGetData_selected = false;
        
        private SamCommandCardApiSEosPutData samCommandCardApiSEosPutData_;
        
        private bool samCommandCardApiSEosPutData_selected = false;
        
        private SamCommandCardApiSEosApplicationManagementRequest samCommandCardApiSEosApplicationManagementRequest_;
        
        private bool samCommandCardApiSEosApplicationManagementRequest_selected = false;
        
        /// <summary>
        /// Tag 0 marks this alternative on the wire. Because this is a CHOICE, only the selected
        /// alternative is encoded, whatever IsOptional says.
        /// </summary>
        [ASN1Element(Name="samCommandCardApiSEosSelect", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public SamCommandCardApiSEosSelect SamCommandCardApiSEosSelect
        {
            get
            {
                return this.samCommandCardApiSEosSelect_;
            }
            set
            {
                // Assigning the property switches the choice to this alternative through the
                // select method, not just storing the value.
                this.selectSamCommandCardApiSEosSelect(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiSEosAuthenticate", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandCardApiSEosAuthenticate SamCommandCardApiSEosAuthenticate
        {
            get
            {
                return this.samCommandCardApiSEosAuthenticate_;
            }
            set
            {
                this.selectSamCommandCardApiSEosAuthenticate(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiSEosGetData", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public SamCommandCardApiSEosGetData SamCommandCardApiSEosGetData
        {
            get
            {
                return this.samCommandCardApiSEosGetData_;
            }
            set
            {
                this.selectSamCommandCardApiSEosGetData(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiSEosPutData", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public SamCommandCardApiSEosPutData SamCommandCardApiSEosPutData
        {
            get
            {
                return this.samCommandCardApiSEosPutData_;
            }
            set
            {
                this.selectSamCommandCardApiSEosPutData(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiSEosApplicationManagementRequest", IsOptional=false, HasTag=true, Tag=4, HasDefaultValue=false)]
        public SamCommandCardApiSEosApplicationManagementRequest SamCommandCardApiSEosApplicationManagementRequest
        {
            get
            {
                return this.samCommandCardApiSEosApplicationManagementRequest_;
            }
            set
            {
                this.selectSamCommandCardApiSEosApplicationManagementRequest(value);
            }
        }

        /// <summary>
        /// Answers only which alternative was chosen last, not whether samCommandCardApiSEosSelect_
        /// holds a value.
        /// </summary>
        public bool isSamCommandCardApiSEosSelectSelected()
        {
            return this.samCommandCardApiSEosSelect_selected;
        }

        /// <summary>
        /// Assigning null still marks the select alternative as chosen, since the flag is set
        /// unconditionally.
        /// </summary>
        public void selectSamCommandCardApiSEosSelect(SamCommandCardApiSEosSelect val)
        {
            this.samCommandCardApiSEosSelect_ = val;
            this.samCommandCardApiSEosSelect_selected = true;
            this.samCommandCardApiSEosAuthenticate_selected = false;
            this.samCommandCardApiSEosGetData_selected = false;
            this.samCommandCardApiSEosPutData_selected = false;
            this.samCommandCardApiSEosApplicationManagementRequest_selected = false;
        }

        public bool isSamCommandCardApiSEosAuthenticateSelected()
        {
            return this.samCommandCardApiSEosAuthenticate_selected;
        }

        /// <summary>
        /// Clears the select, get-data, put-data and application-management flags so that
        /// authenticate becomes the only selection.
        /// </summary>
        public void selectSamCommandCardApiSEosAuthenticate(SamCommandCardApiSEosAuthenticate val)
        {
            this.samCommandCardApiSEosAuthenticate_ = val;
            this.samCommandCardApiSEosAuthenticate_selected = true;
            this.samCommandCardApiSEosSelect_selected = false;
            this.samCommandCardApiSEosGetData_selected = false;
            this.samCommandCardApiSEosPutData_selected = false;
            this.samCommandCardApiSEosApplicationManagementRequest_selected = false;
        }

        public bool isSamCommandCardApiSEosGetDataSelected()
        {
            return this.samCommandCardApiSEosGetData_selected;
        }

        /// <summary>
        /// Leaves the other four value fields as they were; only their flags change.
        /// </summary>
        public void selectSamCommandCardApiSEosGetData(SamCommandCardApiSEosGetData val)
        {
            this.samCommandCardApiSEosGetData_ = val;
            this.samCommandCardApiSEosGetData_selected = true;
            this.samCommandCardApiSEosSelect_selected = false;
            this.samCommandCardApiSEosAuthenticate_selected = false;
            this.samCommandCardApiSEosPutData_selected = false;
            this.samCommandCardApiSEosApplicationManagementRequest_selected = false;
        }

        public bool isSamCommandCardApiSEosPutDataSelected()
        {
            return this.samCommandCardApiSEosPutData_selected;
        }

        /// <summary>
        /// Same store-then-flag pattern. Adding a sixth alternative requires clearing its flag here
        /// and in every other select method.
        /// </summary>
        public void selectSamCommandCardApiSEosPutData(SamCommandCardApiSEosPutData val)
        {
            this.samCommandCardApiSEosPutData_ = val;
            this.samCommandCardApiSEosPutData_selected = true;
            this.samCommandCardApiSEosSelect_selected = false;
            this.samCommandCardApiSEosAuthenticate_selected = false;
            this.samCommandCardApiSEosGetData_selected = false;
            this.samCommandCardApiSEosApplicationManagementRequest_selected = false;
        }

        public bool isSamCommandCardApiSEosApplicationManagementRequestSelected()
        {
            return this.samCommandCardApiSEosApplicationManagementRequest_selected;
        }

        /// <summary>
        /// The last of the five select methods. Like the others, it writes only fields and reads
        /// none, so the order of the assignments does not matter.
        /// </summary>
        public void selectSamCommandCardApiSEosApplicationManagementRequest(SamCommandCardApiSEosApplicationManagementRequest val)
        {
            this.samCommandCardApiSEosApplicationManagementRequest_ = val;
            this.samCommandCardApiSEosApplicationManagementRequest_selected = true;
            this.samCommandCardApiSEosSelect_selected = false;
            this.samCommandCardApiSEosAuthenticate_selected = false;
            this.samCommandCardApiSEosGetData_selected = false;
            this.samCommandCardApiSEosPutData_selected = false;
        }
        
        /// <summary>
        /// Empty: nothing is selected until a select method or setter runs.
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
        /// Created once per type and shared through PreparedData by all instances.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiSEos));
    }
}
