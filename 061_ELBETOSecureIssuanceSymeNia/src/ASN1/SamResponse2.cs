/*
 * Models a two-way CHOICE for the org.bn coder: an instance carries either a get-content response
 * or a set-content response, and two selected flags tell which one it is. Both property setters go
 * through the select methods, which set the chosen flag and clear the other, so at most one flag
 * is true. A fresh instance has neither flag set, since both bools start false.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponse2 ::= CHOICE {
    ///   responseGetContentElement2 [0] SamResponseGetContentElement2,
    ///   responseSetContentElement [1] SamResponseSetContentElement
    /// }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Choice( Name="SamResponse2" )]
    public class SamResponse2 : global::org.bn.coders.IASN1PreparedElement {
        
        
        /// <summary>
        /// Choosing the other alternative does not clear this field, so its getter can still return
        /// an old object. Check the is...Selected method before reading. Example: select a
        /// get-content element, then a set-content one; ResponseGetContentElement2 still returns
        /// the first object, but isResponseGetContentElement2Selected returns false.
        /// </summary>
        private SamResponseGetContentElement2  responseGetContentElement2_;
        private bool  responseGetContentElement2_selected;
        
        [global::org.bn.attributes.ASN1Element( Name="responseGetContentElement2", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false  )]
        public SamResponseGetContentElement2 ResponseGetContentElement2 {
            
            get {
                return responseGetContentElement2_;
            }
            
            set {
                selectResponseGetContentElement2(value);
            }
        }

        private SamResponseSetContentElement  responseSetContentElement_;
        private bool  responseSetContentElement_selected;
        
        [global::org.bn.attributes.ASN1Element( Name="responseSetContentElement", IsOptional=  false , HasTag=  true , Tag=1, HasDefaultValue=  false  )]
        public SamResponseSetContentElement ResponseSetContentElement {
            
            get {
                return responseSetContentElement_;
            }
            
            set {
                selectResponseSetContentElement(value);
            }
        }

        
        public bool isResponseGetContentElement2Selected() {
            return responseGetContentElement2_selected;
        }
        
        
        /// <summary>
        /// Marks this alternative as chosen even when val is null.
        /// </summary>
        public void selectResponseGetContentElement2( SamResponseGetContentElement2 val ) {
            responseGetContentElement2_ = val;
            responseGetContentElement2_selected = true;
            responseSetContentElement_selected = false;
        }
        
        public bool isResponseSetContentElementSelected() {
            return responseSetContentElement_selected;
        }
        
        
        public void selectResponseSetContentElement( SamResponseSetContentElement val ) {
            responseSetContentElement_ = val;
            responseSetContentElement_selected = true;
            responseGetContentElement2_selected = false;
        }
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponse2));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
