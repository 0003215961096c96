/*
 * Models a three-way CHOICE for the org.bn coder: a data response, an RF status, or a bare
 * acknowledgement carried as ASN.1 NULL. Each alternative has a value field and a selected flag.
 * Every select method sets its own flag and clears the other two, so at most one flag is true, and
 * the property setters go through the same methods. A fresh instance has no alternative selected.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseTransmitTcl ::= CHOICE {
    ///   tclResponseData [0] TclResponseData,
    ///   tclResponseRfStatus [1] RfStatus,
    ///   tclResponseAck [2] NULL
    /// }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Choice( Name="SamResponseTransmitTcl" )]
    public class SamResponseTransmitTcl : global::org.bn.coders.IASN1PreparedElement {
        
        
        
        /// <summary>
        /// Not cleared when another alternative is chosen, so the getter can still return an old
        /// object.
        /// </summary>
        private TclResponseData  tclResponseData_;
        private bool  tclResponseData_selected;
        
        [global::org.bn.attributes.ASN1Element( Name="tclResponseData", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false  )]
        public TclResponseData TclResponseData {
            
            get {
                return tclResponseData_;
            }
            
            set {
                selectTclResponseData(value);
            }
        }

        private RfStatus  tclResponseRfStatus_;
        private bool  tclResponseRfStatus_selected;
        
        [global::org.bn.attributes.ASN1Element( Name="tclResponseRfStatus", IsOptional=  false , HasTag=  true , Tag=1, HasDefaultValue=  false  )]
        public RfStatus TclResponseRfStatus {
            
            get {
                return tclResponseRfStatus_;
            }
            
            set {
                selectTclResponseRfStatus(value);
            }
        }

        /// <summary>
        /// Holds the NullObject for the NULL alternative; only the selected flag shows whether the
        /// acknowledgement was chosen.
        /// </summary>
        private org.bn.types.NullObject  tclResponseAck_;
        private bool  tclResponseAck_selected;
        
        [global::org.bn.attributes.ASN1Null( Name="tclResponseAck" )]
        [global::org.bn.attributes.ASN1Element( Name="tclResponseAck", IsOptional=  false , HasTag=  true , Tag=2, HasDefaultValue=  false  )]
        public org.bn.types.NullObject TclResponseAck {
            
            get {
                return tclResponseAck_;
            }
            
            set {
                selectTclResponseAck(value);
            }
        }

        
        /// <summary>
        /// Always check the flags rather than the fields. Example: selectTclResponseData(d)
        /// followed by selectTclResponseAck() leaves this returning false and
        /// isTclResponseAckSelected returning true, while TclResponseData still returns d.
        /// </summary>
        public bool isTclResponseDataSelected() {
            return tclResponseData_selected;
        }
        
        
        public void selectTclResponseData( TclResponseData val ) {
            tclResponseData_ = val;
            tclResponseData_selected = true;
            tclResponseRfStatus_selected = false;
            tclResponseAck_selected = false;
        }
        
        public bool isTclResponseRfStatusSelected() {
            return tclResponseRfStatus_selected;
        }
        
        
        public void selectTclResponseRfStatus( RfStatus val ) {
            tclResponseRfStatus_ = val;
            tclResponseRfStatus_selected = true;
            tclResponseData_selected = false;
            tclResponseAck_selected = false;
        }
        
        public bool isTclResponseAckSelected() {
            return tclResponseAck_selected;
        }
        
        /// <summary>
        /// Sets the TclResponseAck to null.
        /// </summary>
        public void selectTclResponseAck() {
            // Creates a new NullObject on each call, so callers do not have to supply one.
            selectTclResponseAck(new global::org.bn.types.NullObject());
        }
        
        
        
        /// <summary>
        /// Also accepts null, which still marks the acknowledgement as selected.
        /// </summary>
        public void selectTclResponseAck( org.bn.types.NullObject val ) {
            tclResponseAck_ = val;
            tclResponseAck_selected = true;
            tclResponseData_selected = false;
            tclResponseRfStatus_selected = false;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseTransmitTcl));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
