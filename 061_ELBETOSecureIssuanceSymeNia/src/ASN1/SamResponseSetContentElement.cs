/*
 * Wraps a one-element SEQUENCE for the org.bn coder, mapping its success INTEGER to a C# long
 * under context tag 0.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseSetContentElement ::= SEQUENCE {
    ///   success INTEGER  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Sequence( Name = "SamResponseSetContentElement", IsSet = false )]
    public class SamResponseSetContentElement : global::org.bn.coders.IASN1PreparedElement {
        
        /// <summary>
        /// Starts at 0 on a new instance, so a success value never assigned reads as 0.
        /// </summary>
        private long success_;
        
        [global::org.bn.attributes.ASN1Integer(Name="" )]
        [global::org.bn.attributes.ASN1Element( Name="success", IsOptional=  false , HasTag=  true , Tag=0, HasDefaultValue=  false )]
        public long Success {
            get {
                return success_;
            }
            set {
                // The cast from long to long changes nothing, and any long value, negative
                // included, is stored.
                success_ = (long)value;
            }
        }

        
        
        public void initWithDefaults()
        {
        }
        
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseSetContentElement));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
